// Stand-in for the Unity engine (UnityEngine): Camera, which keeps its projection and maps screen
// points into the world; it draws nothing. Only the orthographic projection is mapped.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private bool m_Orthographic;
        private float m_OrthographicSize = 5f;

        public bool orthographic
        {
            get { return m_Orthographic; }
            set { m_Orthographic = value; }
        }

        // Half the height of the view, in world units.
        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        // The screen's centre is the camera's position; z is the distance in front of it.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 origin = transform.position;
            return new Vector3(
                origin.x + (position.x / Screen.width * 2f - 1f) * m_OrthographicSize * aspect,
                origin.y + (position.y / Screen.height * 2f - 1f) * m_OrthographicSize,
                origin.z + position.z);
        }
    }
}
