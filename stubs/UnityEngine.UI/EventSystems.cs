// Stand-in for Unity's event system (UnityEngine.EventSystems): the pointer events an EventTrigger
// hands to its methods, which the host makes here.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        // Screen pixels.
        public Vector2 position { get; set; }
    }
}
