// Stand-in for Unity's UnityEngine.GameObject, Transform and RectTransform: the scene hierarchy,
// components, Find over active scene objects, positions (world = parent world + local).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool self = true, template;
        public string tag { get; set; } = "Untagged";
        public Transform transform => (Transform)comps[0];
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform, not only UI objects, unlike Unity, where a plain
            // GameObject gets a Transform.
            comps.Add(new RectTransform { go = this });
            Loop.objects.Add(this);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.p is null || transform.p.go.activeInHierarchy);
        internal bool InScene => !dead && !transform.Root.go.template;
        /// <summary>
        /// Only Awake follows activation here; OnEnable and OnDisable are never called, unlike
        /// Unity.
        /// </summary>
        public void SetActive(bool value) { self = value; Loop.Wake(this); }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            Loop.Wake(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T t && !c.dead) return t;
            return default;
        }
        // Self first, then depth-first; active objects only unless includeInactive.
        public T GetComponentInChildren<T>(bool includeInactive = false) => Collect<T>(includeInactive, true).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Collect<T>(includeInactive, false).ToArray();
        List<T> Collect<T>(bool inactive, bool first)
        {
            var found = new List<T>();
            if (inactive || activeInHierarchy) Collect(this, found, inactive, first);
            return found;
        }
        static bool Collect<T>(GameObject g, List<T> found, bool inactive, bool first)
        {
            foreach (var c in g.comps)
                if (c is T t && !c.dead) { found.Add(t); if (first) return true; }
            foreach (var k in g.transform.kids)
                if ((inactive || k.go.self) && Collect(k.go, found, inactive, first)) return true;
            return false;
        }

        // Calls the method of that name, public or not, on every MonoBehaviour of the object.
        public void SendMessage(string methodName, object value = null)
        {
            bool any = false;
            foreach (var c in comps.ToArray())
            {
                if (!(c is MonoBehaviour) || c.dead) continue;
                var m = Loop.Message(c.GetType(), methodName, value?.GetType()) ?? Loop.Message(c.GetType(), methodName);
                if (m == null) continue;
                any = true;
                Loop.Call(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!any) Loop.Report("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            string last = parts[parts.Length - 1];
            foreach (var g in Loop.objects)
                if (g.name == last && g.InScene && g.activeInHierarchy && PathMatches(g.transform, parts)) return g;
            return null;
        }
        static bool PathMatches(Transform t, string[] parts)
        {
            bool rooted = parts[0] == "";
            for (int i = parts.Length - 2; i >= (rooted ? 1 : 0); i--)
            {
                t = t.p;
                if (t is null || t.name != parts[i]) return false;
            }
            return !rooted || t.p is null;
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Loop.objects.FirstOrDefault(g => g.tag == tag && g.InScene && g.activeInHierarchy);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform p;
        internal readonly List<Transform> kids = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = Quaternion.identity;
        internal Transform Root => p is null ? this : p.Root;

        public Vector3 position
        {
            // Parent rotation and scale are ignored, so the world position is just the sum of
            // local positions up the chain, unlike Unity. Example: a parent at (1,0,0) with scale
            // 2 and a child at local (1,0,0) gives (2,0,0) here but (3,0,0) in Unity.
            get => p is null ? localPosition : p.position + localPosition;
            set => localPosition = p is null ? value : value - p.position;
        }
        public Transform parent { get => p; set => SetParent(value); }
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];
        public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
        public void Rotate(Vector3 eulers) => rotation = Quaternion.Euler(rotation.eulerAngles + eulers);

        // Keeps the world position, like Unity's one-argument SetParent.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            Detach();
            if (newParent != null) { p = newParent; newParent.kids.Add(this); }
            position = world;
            Loop.Wake(go);
        }
        internal void Detach()
        {
            if (p is null) return;
            p.kids.RemoveAt(p.kids.FindIndex(k => ReferenceEquals(k, this)));
            p = null;
        }
    }

    public class RectTransform : Transform { }
}
