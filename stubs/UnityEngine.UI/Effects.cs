// Stand-in for Unity UI (UnityEngine.UI): masks, the shadow and outline effects and the canvas scaler, as plain components that draw nothing.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Mask : MonoBehaviour
    {
    }

    [RequireComponent(typeof(RectTransform))]
    public class RectMask2D : MonoBehaviour
    {
    }

    [RequireComponent(typeof(RectTransform))]
    public class Shadow : MonoBehaviour
    {
    }

    public class Outline : Shadow
    {
    }

    [RequireComponent(typeof(RectTransform))]
    public class CanvasScaler : MonoBehaviour
    {
    }
}
