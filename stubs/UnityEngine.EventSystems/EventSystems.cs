// Stand-in for UnityEngine.EventSystems: EventSystem, EventTrigger, the event data and the pointer
// and drag handler interfaces. The host plays the input module: it sets what the pointer is over and
// calls the handlers of the object the player points at, clicks or drags.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems {
    public class BaseEventData {
    }

    public class PointerEventData : BaseEventData {
    }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public class EventSystem : MonoBehaviour {
        public static EventSystem current;
        // The UI object under the pointer, or null; set by the host (Host.PointerOver).
        internal GameObject pointerOver;
        void OnEnable() => current = this;
        public bool IsPointerOverGameObject() => pointerOver != null;
    }

    public enum EventTriggerType { PointerEnter, PointerExit, BeginDrag, Drag, EndDrag }

    // Hands each pointer event on to the entries registered for its type.
    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IBeginDragHandler,
        IDragHandler, IEndDragHandler {
        public class TriggerEvent : UnityEvent<BaseEventData> { }
        public class Entry {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }
        public List<Entry> triggers = new List<Entry>();

        void Run(EventTriggerType id, BaseEventData data) {
            foreach (Entry e in triggers.ToArray()) if (e.eventID == id) e.callback.Invoke(data);
        }
        public void OnPointerEnter(PointerEventData eventData) => Run(EventTriggerType.PointerEnter, eventData);
        public void OnPointerExit(PointerEventData eventData) => Run(EventTriggerType.PointerExit, eventData);
        public void OnBeginDrag(PointerEventData eventData) => Run(EventTriggerType.BeginDrag, eventData);
        public void OnDrag(PointerEventData eventData) => Run(EventTriggerType.Drag, eventData);
        public void OnEndDrag(PointerEventData eventData) => Run(EventTriggerType.EndDrag, eventData);
    }
}
