// Stand-in for UnityEngine's Collider, BoxCollider, SphereCollider, Physics, Camera and Screen. Colliders
// are seen in the x/y plane (a 2D game under a 3D camera); the camera is a perspective one looking
// along +z, mapping the screen at a depth from its field of view.
using System;

namespace UnityEngine {
    public class Collider : Component {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Vector3 Center => transform.position;
        internal virtual Vector2 Half => default;
        internal virtual float Radius => 0;

        // Boxes are axis-aligned rectangles, spheres circles; each may be rounded by the other's radius.
        internal static bool Overlap(Collider a, Collider b) => Near(a.Center - b.Center, a.Half + b.Half, a.Radius + b.Radius);
        internal bool Contains(Vector3 p) => Near(Center - p, Half, Radius);
        static bool Near(Vector3 d, Vector2 h, float r) {
            float x = Math.Max(Math.Abs(d.x) - h.x, 0), y = Math.Max(Math.Abs(d.y) - h.y, 0);
            return x * x + y * y <= r * r;
        }
    }

    public class BoxCollider : Collider {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 Center => transform.TransformPoint(center);
        internal override Vector2 Half {
            get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); }
        }
    }

    public class SphereCollider : Collider {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Vector3 Center => transform.TransformPoint(center);
        internal override float Radius {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }
    }

    public static class Physics {
        public static bool autoSyncTransforms;
    }

    public static class Screen {
        public static int width = 1920, height = 1080;
    }

    public class Camera : Behaviour {
        public float fieldOfView = 60;

        // The enabled camera of an active scene object tagged "MainCamera".
        public static Camera main {
            get {
                foreach (GameObject g in Host.objects)
                    if (g.tag == "MainCamera" && g.live && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        // Half the height seen at depth z.
        float Half(float z) => z * MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);

        // Screen x, y in pixels and z the depth in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position) {
            float h = Half(position.z), w = h * Screen.width / Screen.height;
            var local = new Vector3((2 * position.x / Screen.width - 1) * w, (2 * position.y / Screen.height - 1) * h, position.z);
            return transform.position + Transform.Rot(transform.rotation, local);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) {
            Quaternion q = transform.rotation;
            Vector3 l = Transform.Rot(new Quaternion(-q.x, -q.y, -q.z, q.w), position - transform.position);
            float h = Half(l.z), w = h * Screen.width / Screen.height;
            return new Vector3((l.x / w + 1) * Screen.width / 2, (l.y / h + 1) * Screen.height / 2, l.z);
        }
    }
}
