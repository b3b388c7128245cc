// Stand-in for Unity's player loop (the driver the start and the tests call), Time, Input and
// coroutines with their yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Loop
    {
        public static readonly List<string> Errors = new List<string>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroys = new List<Object>();
        internal static readonly List<(Object obj, double at)> timed = new List<(Object, double)>();
        static readonly List<Component> starts = new List<Component>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> messages = new Dictionary<(Type, string, Type), MethodInfo>();
        internal static double now;
        internal static bool loaded, click;
        static int frame;

        public static GameObject Prefab(string name) => new GameObject(name) { template = true };
        public static IEnumerable<GameObject> Objects => objects.Where(g => g.InScene).ToArray();

        public static void Load()
        {
            loaded = true;
            foreach (var g in objects.ToArray())
                if (g.InScene && g.activeInHierarchy) WakeOne(g);
            RunStarts();
        }

        public static void Frame(float dt = 0.02f)
        {
            frame++;
            now += dt;
            Time.deltaTime = dt;
            Input.down = click;
            click = false;
            RunStarts();
            // FixedUpdate runs exactly once per frame with the same deltaTime as Update, unlike
            // Unity, which runs it on a fixed timestep zero or more times per frame with
            // fixedDeltaTime; LateUpdate is never sent.
            Send("FixedUpdate");
            RunStarts();
            Send("Update");
            foreach (var co in routines.ToArray())
            {
                if (co.done || co.frame == frame) continue;
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (now + 1e-6 < co.until || co.wait is Coroutine c && !c.done || co.wait is CustomYieldInstruction y && y.keepWaiting) continue;
                co.wait = null;
                Step(co);
            }
            routines.RemoveAll(co => co.done);
            destroys.AddRange(timed.Where(t => t.at <= now + 1e-6).Select(t => t.obj));
            timed.RemoveAll(t => t.at <= now + 1e-6);
            while (destroys.Count > 0)
            {
                var batch = destroys.ToArray();
                destroys.Clear();
                foreach (var o in batch) Kill(o);
            }
            objects.RemoveAll(g => g.dead);
            Input.down = false;
        }

        public static void Run(float seconds, float dt = 0.02f)
        {
            for (int i = (int)Math.Ceiling(seconds / dt - 1e-6); i > 0; i--) Frame(dt);
        }

        public static void Click(Vector3 screenPosition) { Input.mousePosition = screenPosition; click = true; }

        public static bool Press(Button b)
        {
            // Press invokes onClick directly, without the EventSystem raycast that Unity uses for
            // a real click, so nothing covering the button and no CanvasGroup's blocksRaycasts is
            // taken into account.
            if (b == null || !b.gameObject.activeInHierarchy || !b.gameObject.InScene || !b.enabled || !b.interactable) return false;
            b.onClick.Invoke();
            return true;
        }

        public static void PointerDown(GameObject go)
        {
            if (go == null) return;
            foreach (var c in go.comps.ToArray())
                if (c is IPointerDownHandler h && !c.dead)
                    try { h.OnPointerDown(new PointerEventData(null)); } catch (Exception e) { Report(e); }
        }

        public static void Reset()
        {
            foreach (var g in objects) { g.dead = true; foreach (var c in g.comps) c.dead = true; }
            objects.Clear(); destroys.Clear(); timed.Clear(); starts.Clear(); routines.Clear(); Errors.Clear();
            loaded = click = Input.down = false;
            Input.mousePosition = Vector3.zero;
            now = 0; frame = 0; Time.deltaTime = 0;
            PlayerPrefs.DeleteAll();
        }

        // Awake for every component not yet awoken in an active scene subtree; Start comes later.
        internal static void Wake(GameObject g)
        {
            if (!loaded || !g.InScene || !g.activeInHierarchy) return;
            WakeOne(g);
            foreach (var k in g.transform.kids.ToArray()) if (k.go.self) Wake(k.go);
        }
        static void WakeOne(GameObject g)
        {
            foreach (var c in g.comps.ToArray())
            {
                if (c.awoken || c.dead || !(c is MonoBehaviour) || !g.activeInHierarchy) continue;
                c.awoken = true;
                starts.Add(c);
                Invoke(c, "Awake");
            }
        }

        static void RunStarts()
        {
            for (bool progress = true; progress;)
            {
                progress = false;
                foreach (var c in starts.ToArray())
                {
                    if (c.started || c.dead || !c.go.activeInHierarchy || !((Behaviour)c).enabled) continue;
                    c.started = progress = true;
                    if (Invoke(c, "Start") is IEnumerator e) StartCoroutine((MonoBehaviour)c, e);
                }
                starts.RemoveAll(c => c.started || c.dead);
            }
        }

        // Each started, enabled behaviour's own method of that name, as a delegate found once.
        static void Send(string message)
        {
            foreach (var g in objects.ToArray())
            {
                if (g.dead || !g.activeInHierarchy || !g.InScene) continue;
                for (int i = 0; i < g.comps.Count; i++)
                {
                    var c = g.comps[i];
                    if (!c.started || c.dead || !((Behaviour)c).enabled || !g.activeInHierarchy) continue;
                    if (!c.sends.TryGetValue(message, out Action act))
                    {
                        var m = Message(c.GetType(), message);
                        c.sends[message] = act = m == null ? null : (Action)Delegate.CreateDelegate(typeof(Action), c, m);
                    }
                    if (act != null)
                        try { act(); } catch (Exception e) { Report(e); }
                }
            }
        }

        static object Invoke(Component c, string message)
        {
            var m = Message(c.GetType(), message);
            return m == null ? null : Call(c, m, null);
        }

        // The method of that name on the most derived type, public or not, walking up base classes.
        internal static MethodInfo Message(Type type, string name, Type arg = null)
        {
            if (messages.TryGetValue((type, name, arg), out var found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && (arg == null ? m.GetParameters().Length == 0
                        : m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsAssignableFrom(arg)));
            return messages[(type, name, arg)] = found;
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        internal static void Report(object error)
        {
            string s = error is Exception e ? e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace : error.ToString();
            Console.Error.WriteLine(s);
            Errors.Add(s);
        }

        internal static void Kill(Object o)
        {
            if (o.dead) return;
            // Destroying an object calls no OnDisable or OnDestroy here, unlike Unity.
            if (o is GameObject g) { g.transform.Detach(); KillTree(g); }
            else if (o is Transform) Report("Destroying the transform component is not allowed.");
            else if (o is Component c) { c.go.comps.Remove(c); c.dead = true; }
            else o.dead = true;
        }
        static void KillTree(GameObject g)
        {
            foreach (var k in g.transform.kids) KillTree(k.go);
            foreach (var c in g.comps) c.dead = true;
            g.dead = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Report("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, frame = frame };
            co.stack.Push(routine);
            Step(co);
            if (!co.done) routines.Add(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                var e = co.stack.Peek();
                try { if (!e.MoveNext()) { co.stack.Pop(); continue; } }
                catch (Exception x) { Report(x); break; }
                switch (e.Current)
                {
                    case WaitForSeconds w: co.until = now + w.seconds; return;
                    case IEnumerator n: co.stack.Push(n); continue;
                    case Coroutine _:
                    case CustomYieldInstruction _: co.wait = e.Current; return;
                    default: return;
                }
            }
            co.done = true;
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double until;
        internal object wait;
        internal bool done;
        internal int frame;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Loop.now;
    }

    public static class Input
    {
        internal static bool down;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 can read true, and only during the one frame after Click; Unity also
        /// reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }
}
