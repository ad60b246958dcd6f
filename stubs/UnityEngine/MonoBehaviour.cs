// Stand-in for UnityEngine.MonoBehaviour (its life cycle and coroutines), Coroutine and the yield
// instructions the scripts use. The player loop that drives them is in Host.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class MonoBehaviour : Behaviour {
        internal bool awake, live, started;

        // Brings Awake/OnEnable/OnDisable up to date with whether the object is active in the loaded
        // scene; leaving it stops the coroutines.
        internal void Sync(bool act) {
            if (act && !awake) { awake = true; Host.Send(this, "Awake"); act = gameObject.live; }
            bool s = act && en && !dead;
            if (s != live) { live = s; Host.Send(this, s ? "OnEnable" : "OnDisable"); }
            if (!act) foreach (Coroutine c in Host.routines) if (c.owner == this) c.done = true;
        }

        // Runs at once up to the first yield, then on in the player loop.
        public Coroutine StartCoroutine(IEnumerator routine) {
            if (!gameObject.activeInHierarchy) {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, root = routine };
            c.stack.Push(routine);
            Host.routines.Add(c);
            c.Advance();
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(IEnumerator routine) {
            foreach (Coroutine c in Host.routines) if (c.owner == this && c.root == routine) c.done = true;
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction {
    }

    public class WaitForSeconds : YieldInstruction {
        internal float s;
        public WaitForSeconds(float seconds) { s = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction {
        internal float s;
        public WaitForSecondsRealtime(float time) { s = time; }
    }

    public sealed class Coroutine : YieldInstruction {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        int frame;
        double until, untilReal;
        Coroutine wait;

        internal bool Ready => Host.frame >= frame && Time.t >= until && Time.rt >= untilReal && (wait == null || wait.done);

        // Steps the innermost enumerator until it yields something to wait for.
        internal void Advance() {
            while (!done) {
                if (stack.Count == 0) { done = true; return; }
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); } catch (System.Exception e) { Debug.LogError(e); done = true; return; }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator inner) { stack.Push(inner); continue; }
                frame = Host.frame + 1;
                until = y is WaitForSeconds w ? Time.t + w.s : 0;
                untilReal = y is WaitForSecondsRealtime r ? Time.rt + r.s : 0;
                wait = y as Coroutine;
                return;
            }
        }
    }
}
