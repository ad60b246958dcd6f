// Stand-in for DOTween (DG.Tweening): the local-move shortcuts on Transform. A tween is a component on
// the moved object that eases localPosition along one axis in its Update (DOTween's default OutQuad)
// and removes itself when done; a new tween on the same axis replaces the old one.
using System;
using UnityEngine;

namespace DG.Tweening {
    public class Tweener : MonoBehaviour {
        int axis;
        float from, to, duration, elapsed;
        bool snapping, independent, killed;

        internal static Tweener Move(Transform target, int axis, float to, float duration, bool snapping) {
            foreach (Tweener old in target.GetComponents<Tweener>()) if (old.axis == axis && !old.killed) old.Kill();
            Tweener t = target.gameObject.AddComponent<Tweener>();
            Vector3 p = target.localPosition;
            t.axis = axis; t.from = axis == 0 ? p.x : p.y; t.to = to; t.duration = duration; t.snapping = snapping;
            return t;
        }

        // true: the tween runs on unscaled time, so it moves while the game is paused.
        public Tweener SetUpdate(bool isIndependentUpdate) { independent = isIndependentUpdate; return this; }

        void Kill() { killed = true; Destroy(this); }

        void Update() {
            if (killed) return;
            elapsed += independent ? Time.unscaledDeltaTime : Time.deltaTime;
            float k = duration > 0 ? Mathf.Min(1, elapsed / duration) : 1;
            float v = from + (to - from) * k * (2 - k);
            if (snapping) v = MathF.Round(v);
            Vector3 p = transform.localPosition;
            if (axis == 0) p.x = v; else p.y = v;
            transform.localPosition = p;
            if (k >= 1) Kill();
        }
    }

    public static class ShortcutExtensions {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            Tweener.Move(target, 0, endValue, duration, snapping);
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            Tweener.Move(target, 1, endValue, duration, snapping);
    }
}
