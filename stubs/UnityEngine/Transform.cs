// Stand-in for UnityEngine.Transform and RectTransform, kept plain for a 2D game: the world position is
// the parent's world position plus the local position scaled by the parent's scale; the rotation is
// kept per object (it turns the object's own axes, not its children).
using System.Collections.Generic;

namespace UnityEngine {
    public enum Space { World, Self }

    public class Transform : Component {
        internal Transform p;
        internal List<Transform> kids = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Transform parent => p;
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];

        internal Vector3 lossyScale => p == null ? localScale : Mul(p.lossyScale, localScale);
        public Vector3 position {
            get => p == null ? localPosition : p.position + Mul(p.lossyScale, localPosition);
            set => localPosition = p == null ? value : Div(value - p.position, p.lossyScale);
        }
        internal Vector3 TransformPoint(Vector3 v) => position + Mul(lossyScale, v);
        public Vector3 up => Rot(rotation, new Vector3(0, 1, 0));
        public Vector3 right => Rot(rotation, new Vector3(1, 0, 0));

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.World ? translation : Rot(rotation, translation);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

        // A path of child names, "a/b"; inactive children are found too.
        public Transform Find(string path) {
            Transform t = this;
            foreach (string n in path.Split('/')) if ((t = t.kids.Find(k => k.name == n)) == null) return null;
            return t;
        }

        public void SetParent(Transform parent, bool worldPositionStays = true) {
            Vector3 w = position, s = lossyScale;
            Link(parent);
            if (worldPositionStays) { position = w; localScale = parent == null ? s : Div(s, parent.lossyScale); }
            Host.SyncTree(gameObject);
        }
        internal void Link(Transform parent) {
            p?.kids.Remove(this);
            p = parent;
            p?.kids.Add(this);
        }

        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));
        internal static Vector3 Rot(Quaternion q, Vector3 v) {
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public class RectTransform : Transform {
        public Vector2 sizeDelta = new Vector2(100, 100);
        // The pivot is the centre.
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}
