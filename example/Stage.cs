using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// What a scene file would hold: objects by name, blank placeholders for art. A script's reference that the
    /// scene leaves empty gets a placeholder child named as the field, as a scene author would drag one in.
    /// </summary>
    public static class Stage
    {
        public const int DefaultArrayLength = 5;

        /// <summary>Parts a placeholder may carry besides the engine's: the plug-ins' widgets and the game's data holders.
        /// Any other script of the game is placed by the scene itself.</summary>
        static readonly Type[] Parts = { typeof(SpriteText), typeof(PackedSprite), typeof(UIButton), typeof(UIRadioBtn), typeof(UIScrollList), typeof(StarLogic), typeof(UpgradeBtnLogic) };

        /// <summary>A placeholder object with a blank Renderer.</summary>
        public static GameObject Obj(string name, Transform parent = null)
        {
            GameObject go = new GameObject(name);
            go.AddComponent<Renderer>();
            if (parent != null) go.transform.parent = parent;
            return go;
        }

        /// <summary>A placeholder object carrying the component; the setup runs, then empty references are filled.</summary>
        public static T Add<T>(string name, Transform parent = null, Action<T> setup = null, params string[] leaveEmpty) where T : Component
        {
            return (T)Add(typeof(T), name, parent, c => { if (setup != null) setup((T)c); }, leaveEmpty);
        }

        static Component Add(Type type, string name, Transform parent, Action<Component> setup, string[] leaveEmpty, int depth = 0)
        {
            GameObject go = Obj(name, parent);
            Component c = type == typeof(Renderer) ? go.GetComponent<Renderer>() : go.AddComponent(type);
            setup(c);
            Fill(c, depth, leaveEmpty);
            return c;
        }

        /// <summary>A prefab: kept out of the scene, copied by Instantiate.</summary>
        public static GameObject Prefab(string name, Action<GameObject> build = null)
        {
            GameObject go = Obj(name);
            if (build != null) build(go);
            return Host.Prefab(go);
        }

        public static T Prefab<T>(string name, Action<T> setup = null, params string[] leaveEmpty) where T : Component
        {
            T c = Add(name, null, setup, leaveEmpty);
            Host.Prefab(c.gameObject);
            return c;
        }

        static void Fill(Component c, int depth, string[] leaveEmpty)
        {
            if (!(c is MonoBehaviour) || depth > 3) return;
            for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (leaveEmpty.Contains(f.Name)) continue;
                    object v = f.GetValue(c);
                    Type ft = f.FieldType;
                    if (ft.IsArray && (v == null || ((Array)v).Length == 0))
                    {
                        Type et = ft.GetElementType();
                        Array a = Array.CreateInstance(et, DefaultArrayLength);
                        for (int i = 0; i < a.Length; i++) a.SetValue(Placeholder(et, f.Name + i, c.transform, depth), i);
                        f.SetValue(c, a);
                    }
                    else if (v == null || (v is UnityEngine.Object && !(UnityEngine.Object)v))
                    {
                        object p = Placeholder(ft, f.Name, c.transform, depth);
                        if (p != null) f.SetValue(c, p);
                    }
                }
        }

        static object Placeholder(Type type, string name, Transform parent, int depth)
        {
            if (type == typeof(GameObject)) return Obj(name, parent);
            if (type == typeof(Transform)) return Obj(name, parent).transform;
            if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && (type.Namespace == "UnityEngine" || Parts.Contains(type)))
                return Add(type, name, parent, x => { }, new string[0], depth + 1);
            if (type == typeof(string)) return string.Empty;
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        /// <summary>Panels a scene starts with hidden, by name or path.</summary>
        public static void Hide(params string[] names)
        {
            foreach (string n in names) Find(n).SetActiveRecursively(false);
        }

        /// <summary>The first object with this name (or path), active or not, in the scene.</summary>
        public static GameObject Find(string name)
        {
            return GameObject.Find(name) ?? Host.Objects().FirstOrDefault(g => g.name == name || g.transform.Path().EndsWith("/" + name));
        }
    }
}
