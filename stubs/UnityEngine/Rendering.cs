// Stand-in for UnityEngine's Sprite, Mesh, Material, Renderer (Sprite/Mesh/Trail), Canvas, AudioSource and
// Animation, kept as plain data: the art, meshes, sounds and clips are missing.
using System.Collections.Generic;

namespace UnityEngine {
    // A blank placeholder; only its name (the path it was loaded from) is known.
    public class Sprite : Object {
    }

    // Empty: there is no geometry here.
    public class Mesh : Object {
    }

    public class Material : Object {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        internal Renderer owner;
        public Material() { }
        public Material(Material source) { name = source.name; colors = new Dictionary<string, Color>(source.colors); }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class Renderer : Behaviour {
        public Material sharedMaterial = new Material();
        // As in Unity, the first use of material gives this renderer its own copy of the shared one.
        public Material material {
            get {
                if (sharedMaterial.owner != this) sharedMaterial = new Material(sharedMaterial) { owner = this };
                return sharedMaterial;
            }
        }
    }

    public class MeshRenderer : Renderer {
    }

    public class SpriteRenderer : Renderer {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer {
        public Color startColor = Color.white;
    }

    public class Canvas : Behaviour {
        public bool overrideSorting;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class AudioSource : Behaviour {
        public float volume = 1;
    }

    public class Animation : Behaviour {
        // The clips are missing with the art, so there is nothing to play.
        public void Play() { }
    }
}
