// Stand-in for UnityEngine.UI: the widgets the scripts use, as plain data. Clicks come from the host
// through IPointerClickHandler, as Unity's EventSystem delivers them.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public class Graphic : MonoBehaviour {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic {
        public string text = "";
    }

    public class Selectable : MonoBehaviour {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler {
        public UnityEvent onClick = new UnityEvent();
        public void OnPointerClick(PointerEventData eventData) { if (interactable) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        // Setting a new value fires onValueChanged.
        public bool isOn { get => on; set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
        public void OnPointerClick(PointerEventData eventData) { if (interactable) isOn = !isOn; }
    }

    public class ToggleGroup : MonoBehaviour {
    }

    public class Slider : Selectable {
        float v;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        /// <summary>
        /// Any value is stored and passed to onValueChanged as given, unlike Unity's Slider, which
        /// first clamps it to minValue..maxValue (0 to 1 by default).
        /// </summary>
        public float value { get => v; set { if (v == value) return; v = value; onValueChanged.Invoke(value); } }
    }

    public class Dropdown : Selectable {
        public class DropdownEvent : UnityEvent<int> { }
        int v;
        public DropdownEvent onValueChanged = new DropdownEvent();
        public int value { get => v; set { if (v == value) return; v = value; onValueChanged.Invoke(value); } }
    }

    public class ScrollRect : MonoBehaviour {
    }

    public class GraphicRaycaster : MonoBehaviour {
    }
}
