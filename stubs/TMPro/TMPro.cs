// Stand-in for TextMeshPro (TMPro): the text component, the dropdown and the input validator base.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro {
    public class TMP_Text : Graphic {
        public string text = "";
        public Mesh mesh = new Mesh();
        // There is no geometry here to rebuild.
        public void ForceMeshUpdate() { }
        public void UpdateGeometry(Mesh mesh, int index) { }
    }

    public class TextMeshProUGUI : TMP_Text {
    }

    public class TMP_Dropdown : Selectable {
        public int value;
    }

    public abstract class TMP_InputValidator : ScriptableObject {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
