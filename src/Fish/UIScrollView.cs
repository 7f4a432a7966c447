using UnityEngine;

namespace Fish
{
    /// <summary>
    /// A horizontal list of cells in slots spaced cellWidth apart: copies of its template, or
    /// prefabs loaded into a slot.
    /// </summary>
    public class UIScrollView : MonoBehaviour
    {
        public RectTransform content;
        public GameObject template;
        public float cellWidth = 260;

        void Awake()
        {
            template.SetActive(false);
        }

        public void Clear()
        {
            Utils.ClearChildren(content);
        }

        public GameObject Copy(int index)
        {
            GameObject cell = Instantiate(template, content);
            cell.SetActive(true);
            Place(cell, index);
            return cell;
        }

        public GameObject Load(string bundle, string name, int index)
        {
            GameObject cell = Asset.LoadPrefab(content, bundle, name);
            Place(cell, index);
            return cell;
        }

        private void Place(GameObject cell, int index)
        {
            cell.name = index.ToString();
            cell.transform.localPosition = new Vector3(index * cellWidth, 0, 0);
        }
    }
}
