// Stand-in for the Unity engine API: the event system and its drag and drop handlers (UnityEngine.EventSystems).
using System.Linq;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;

        /// <summary>The one set last, else the first enabled one in the scene.</summary>
        public static EventSystem current
        {
            get
            {
                if (s_Current == null || !s_Current.isActiveAndEnabled)
                    s_Current = Engine.All<EventSystem>().FirstOrDefault(e => e.enabled);
                return s_Current;
            }
            set { s_Current = value; }
        }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The eventSystem argument is dropped in this stub. Unity's BaseEventData keeps it and
        /// uses it to reach the current input module and the selected object.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position { get; set; }
        public GameObject pointerDrag { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
}
