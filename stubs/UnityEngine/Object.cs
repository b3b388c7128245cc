// Stand-in for Unity's UnityEngine.Object, Component, Behaviour and MonoBehaviour: destroyed objects
// compare equal to null, Instantiate deep-copies a GameObject hierarchy, Destroy is deferred.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool dead;
        string objName = "";
        public virtual string name { get => objName; set => objName = value; }

        static bool Null(Object o) => o is null || o.dead;
        public static bool operator ==(Object a, Object b) => Null(a) || Null(b) ? Null(a) && Null(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Null(o);
        public override bool Equals(object o) => o is null ? Null(this) : o is Object x && this == x;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) { if (obj != null) Loop.destroys.Add(obj); }
        public static void Destroy(Object obj, float t) { if (obj != null) Loop.timed.Add((obj, Loop.now + t)); }
        public static void DestroyImmediate(Object obj) { if (obj != null) Loop.Kill(obj); }

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, position, rotation);

        static T Clone<T>(T original, Vector3? pos, Quaternion rot) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original is GameObject g ? g : (original as Component)?.gameObject;
            if (src == null) { var o = (Object)original.MemberwiseClone(); o.name = original.name + "(Clone)"; return (T)o; }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject copy = CopyTree(src, null, map, pairs);
            copy.name = src.name + "(Clone)";
            copy.transform.localPosition = pos ?? src.transform.position;
            copy.transform.rotation = pos.HasValue ? rot : src.transform.rotation;
            // Copies every instance field declared from the component's own type up to but not
            // including Component, private ones too; Unity copies only serialized fields and
            // leaves the others at their defaults.
            foreach (var (s, d) in pairs)
                for (Type t = s.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(d, Remap(f.GetValue(s), map));
            Loop.Wake(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject s, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(s.name) { tag = s.tag, self = s.self };
            Transform t = g.transform, st = s.transform;
            map[s] = g; map[st] = t;
            if (parent != null) { t.p = parent; parent.kids.Add(t); }
            t.localPosition = st.localPosition; t.localScale = st.localScale; t.rotation = st.rotation;
            foreach (var c in s.comps.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g; g.comps.Add(n); map[c] = n; pairs.Add((c, n));
            }
            foreach (var k in st.kids) CopyTree(k.gameObject, t, map, pairs);
            return g;
        }

        // References into the copied hierarchy point to the copy; arrays, lists and events are copied.
        // Lambdas added with AddListener are runtime listeners, which Unity does not copy.
        static object Remap(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var n) ? n : o;
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) list.Add(Remap(e, map));
                    return list;
                case UnityEvent ev: // like Unity's persistent calls: listeners on an engine object's method, remapped
                    var ne = (UnityEvent)Activator.CreateInstance(ev.GetType());
                    foreach (var d in ev.calls)
                        if (d.Target is Object t) ne.calls.Add((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), Remap(t, map), d.Method));
                    return ne;
                // Other reference values, such as plain serializable classes or dictionaries, are
                // shared between original and copy, where Unity gives the copy its own instance of
                // a serializable class.
                default: return v;
            }
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;
        internal readonly Dictionary<string, Action> sends = new Dictionary<string, Action>();
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A stored flag only: setting it calls no OnEnable or OnDisable, which Unity runs when
        /// enabled changes.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Loop.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Loop.Message(GetType(), methodName);
            if (m != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) return StartCoroutine((IEnumerator)m.Invoke(this, null));
            Loop.Report("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }
    }
}
