// Stand-in for Unity's engine (not rebuilt): Object, GameObject, Component, Behaviour, MonoBehaviour and Transform,
// with Unity's life cycle (Awake, OnEnable, Start, OnDisable, OnDestroy), messages by name and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal bool keepOnLoad;
        public virtual string name { get; set; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Host.ScheduleDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
            // Here any object marks the root of its hierarchy to be kept, while Unity keeps only
            // root objects or components on them and logs a warning for any other.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object Instantiate(Object original) { return Instantiate(original, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, (Transform t) => { t.position = position; t.rotation = rotation; });
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }
        static Object Instantiate(Object original, Action<Transform> place)
        {
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            GameObject clone = Cloner.Clone(source, place);
            if (original is Component) return clone.GetComponent(original.GetType());
            return clone;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in GameObject.all.ToList())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool asset;
        /// <summary>
        /// A plain field, so any text can be stored, while Unity throws when a tag is set that is
        /// not defined in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            Attach(new Transform());
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && !asset && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        /// <summary>Old API: reads as active in the hierarchy, writes this object's own state.</summary>
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            List<Behaviour> before = Host.ActiveBehaviours(this);
            activeSelf = value;
            Host.ActiveChanged(this, before);
        }

        public void SetActiveRecursively(bool state)
        {
            List<Behaviour> before = Host.ActiveBehaviours(this);
            foreach (Transform t in transform.SelfAndDescendants()) t.gameObject.activeSelf = state;
            Host.ActiveChanged(this, before);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            Host.Added(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
            return null;
        }
        public T GetComponentInChildren<T>() where T : class
        {
            foreach (Transform t in transform.SelfAndDescendants())
                if (t.gameObject.activeInHierarchy)
                {
                    T c = t.gameObject.GetComponent<T>();
                    if (c != null) return c;
                }
            return null;
        }
        public T[] GetComponentsInChildren<T>() where T : class
        {
            // Components on inactive or destroyed objects are returned too, while Unity's overload
            // without includeInactive leaves out inactive objects.
            return transform.SelfAndDescendants().SelectMany(t => t.gameObject.components).OfType<T>().ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToList())
                if (c is MonoBehaviour && !c.destroyed) received |= Messages.Call(c, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in all.ToList())
            {
                if (!go.activeInHierarchy) continue;
                // A name with a slash matches any active object whose full path ends with that
                // text after its leading slashes are dropped, so "/a/b" also finds "x/a/b" and
                // "xa/b"; in Unity a leading slash anchors the path at a root object.
                if (name.Contains("/") ? go.transform.Path().EndsWith(name.TrimStart('/')) : go.name == name) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        internal bool awoken, started, live;
        /// <summary>
        /// Read-only here, so scripts cannot turn a behaviour off through enabled as they can in
        /// Unity.
        /// </summary>
        public bool enabled { get { return isEnabled; } }
        public bool isActiveAndEnabled { get { return isEnabled && go.activeInHierarchy; } }
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal bool done;
        internal int frame;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { Host.ScheduleInvoke(this, methodName, time); }
        public bool IsInvoking(string methodName) { return Host.IsInvoking(this, methodName); }
        public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, value != null);
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
            return StartCoroutine((IEnumerator)m.Invoke(this, args));
        }
    }

    public class Transform : Component
    {
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentT; }
            set
            {
                Vector3 p = position; Quaternion r = rotation; Vector3 s = lossyScale;
                if (parentT != null) parentT.children.Remove(this);
                parentT = value;
                if (value != null) value.children.Add(this);
                position = p; rotation = r;
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(s.x / NonZero(ps.x), s.y / NonZero(ps.y), s.z / NonZero(ps.z));
            }
        }
        internal void SetParentLocal(Transform p) { if (parentT != null) parentT.children.Remove(this); parentT = p; if (p != null) p.children.Add(this); }
        static float NonZero(float f) { return f == 0 ? 1 : f; }

        internal Transform root { get { return parentT == null ? this : parentT.root; } }
        internal Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(l.x / NonZero(s.x), l.y / NonZero(s.y), l.z / NonZero(s.z));
        }

        public int childCount { get { return children.Count; } }
        public int GetChildCount() { return children.Count; }
        public Transform GetChild(int index) { return children[index]; }
        public Transform Find(string n)
        {
            Transform cur = this;
            foreach (string part in n.Split('/'))
            {
                cur = cur.children.FirstOrDefault(c => c.name == part);
                if (cur == null) return null;
            }
            return cur;
        }
        public Transform FindChild(string n) { return Find(n); }

        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
        public void Translate(Vector3 t) { position += rotation * t; }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform c in children.ToList())
                foreach (Transform d in c.SelfAndDescendants()) yield return d;
        }
        public string Path() { return parentT == null ? name : parentT.Path() + "/" + name; }
    }

    /// <summary>Calls a method by name, as SendMessage, Invoke and iTween's callbacks do.</summary>
    static class Messages
    {
        static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();
        internal static MethodInfo Find(Type type, string name, bool withArg)
        {
            string key = type.FullName + ":" + name + ":" + withArg;
            MethodInfo found;
            if (cache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
                found = ms.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? ms.FirstOrDefault();
            }
            cache[key] = found;
            return found;
        }

        internal static bool Call(object target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name, arg != null);
            if (m == null) return false;
            object result;
            try { result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e)
            {
                // As in Unity: the exception is logged and the frame goes on.
                Debug.LogError("exception in " + target.GetType().Name + "." + name + ": " + e.InnerException);
                return true;
            }
            if (result is IEnumerator && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
            return true;
        }
    }

    /// <summary>Instantiate: copies a hierarchy and its components' serialized fields, pointing references inside it at the copy.</summary>
    static class Cloner
    {
        internal static GameObject Clone(GameObject source, Action<Transform> place)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> pairsFrom = new List<Component>();
            GameObject root = null;
            Host.Deferred(() =>
            {
                root = CopyTree(source.transform, null, map, pairsFrom).gameObject;
                root.name = source.name + "(Clone)";
                foreach (Component from in pairsFrom) CopyFields(from, (Component)map[from], map);
                if (place != null) place(root.transform);
                else { root.transform.localPosition = source.transform.position; root.transform.localRotation = source.transform.rotation; }
            });
            return root;
        }

        static Transform CopyTree(Transform from, Transform parent, Dictionary<Object, Object> map, List<Component> pairs)
        {
            GameObject go = new GameObject(from.name);
            go.tag = from.gameObject.tag;
            go.activeSelf = from.gameObject.activeSelf;
            Transform t = go.transform;
            t.SetParentLocal(parent);
            t.localPosition = from.localPosition; t.localRotation = from.localRotation; t.localScale = from.localScale;
            map[from.gameObject] = go; map[from] = t;
            foreach (Component c in from.gameObject.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(copy);
                map[c] = copy;
                pairs.Add(c);
                Host.Added(copy);
            }
            foreach (Transform child in from.children) CopyTree(child, t, map, pairs);
            return t;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour) ((Behaviour)to).isEnabled = ((Behaviour)from).isEnabled;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Public fields marked [NonSerialized] are still copied here, while Unity
                    // leaves them out of what Instantiate copies.
                    if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    object v = f.GetValue(from);
                    if (!Serializable(f.FieldType)) continue;
                    f.SetValue(to, Remap(v, map));
                }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
            if (typeof(Object).IsAssignableFrom(t) || t == typeof(Material)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            // Classes of the game's own land here and are not copied, so the clone keeps what its
            // constructor gave them, while Unity copies such classes when they are marked
            // [Serializable].
            return false;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object)
            {
                Object o;
                return map.TryGetValue((Object)v, out o) ? o : v;
            }
            if (v is Material) return ((Material)v).Copy();
            if (v is Array)
            {
                Array a = (Array)((Array)v).Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
                return a;
            }
            if (v is IList && v.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in (IList)v) copy.Add(Remap(e, map));
                return copy;
            }
            return v;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
