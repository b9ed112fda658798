// Stand-in for the Unity engine: a plain library that lets the project's scripts run outside Unity.
// It is not Unity; it has only the members the scripts use, doing what Unity does with them.
// This file: Object, GameObject, Component, Transform, Camera, ScriptableObject, Sprite, attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public static void Destroy(Object obj) { EngineHost.QueueDestroy(obj); }

        // Keeps the root object of a component or GameObject across scene loads.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.Root.kept = true;
        }

        // GameObject: a clone with "(Clone)" added to the name; component: the matching component of a clone
        // of its GameObject; anything else: a shallow copy.
        public static T Instantiate<T>(T original) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return EngineHost.Clone(go) as T;
            if (original is Component c)
            {
                GameObject clone = EngineHost.Clone(c.gameObject);
                return clone.components[c.gameObject.components.IndexOf(c)] as T;
            }
            return (T)original.MemberwiseClone();
        }

        // Unity's fake null: a destroyed object compares equal to null.
        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, template;
        bool active = true;
        readonly RectTransform rect;

        public string name { get; set; }
        public string tag { get; set; } = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            rect = new RectTransform { go = this };
            components.Add(rect);
            EngineHost.Register(this);
        }

        public Transform transform { get { return rect; } }
        public GameObject gameObject { get { return this; } }
        internal GameObject Parent { get { return rect.parentT?.go; } }
        internal GameObject Root { get { GameObject g = this; while (g.Parent != null) g = g.Parent; return g; } }
        internal bool InTemplate { get { return Root.template; } }
        // Depth-first list of this object and all its descendants.
        internal List<GameObject> Subtree()
        {
            var list = new List<GameObject> { this };
            for (int i = 0; i < list.Count; i++) list.AddRange(list[i].rect.children.Select(t => t.go));
            return list;
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (Parent == null || Parent.activeInHierarchy); } }
        public void SetActive(bool value)
        {
            if (value != active) EngineHost.ChangeActivation(this, () => active = value);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t) { return AddComponent(t, true); }
        internal Component AddComponent(Type t, bool join)
        {
            if (typeof(Transform).IsAssignableFrom(t)) return rect;
            if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract)
                throw new ArgumentException("AddComponent: " + t + " is not a concrete Component type");
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            components.Add(c);
            if (join) EngineHost.Join(c);
            return c;
        }

        public Component[] GetComponents() { return components.ToArray(); }

        // No scene file says what an object holds, so a missing concrete component is added.
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        internal Component GetComponent(Type t)
        {
            Component found = components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
            if (found != null || t.IsAbstract || t.IsInterface || !typeof(Component).IsAssignableFrom(t)) return found;
            return AddComponent(t);
        }

        // This object, then its active descendants depth first; when none has one, a T is added to this object.
        public T GetComponentInChildren<T>()
        {
            foreach (GameObject g in Subtree())
            {
                if (g != this && !g.activeInHierarchy) continue;
                Component c = g.components.FirstOrDefault(x => x is T && !x.destroyed);
                if (c != null) return (T)(object)c;
            }
            return (T)(object)GetComponent(typeof(T));
        }

        public static GameObject Find(string name)
        {
            return EngineHost.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag)
        {
            return EngineHost.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component { }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform() { }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public void DetachChildren() { while (children.Count > 0) children[0].SetParent(null); }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public void SetParent(Transform parent) { SetParent(parent, true); }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == parentT) return;
            for (Transform p = parent; p != null; p = p.parentT)
                if (p == this) throw new InvalidOperationException("SetParent: a transform cannot become its own descendant");
            EngineHost.ChangeActivation(go, () =>
            {
                parentT?.children.Remove(this);
                parentT = parent;
                parent?.children.Add(this);
            });
        }
    }

    // Every GameObject's transform is a RectTransform, so GetComponent<RectTransform>() always finds it.
    public sealed class RectTransform : Transform { }

    public sealed class Camera : Behaviour
    {
        // The active object tagged MainCamera, with its Camera (one is added if it has none).
        public static Camera main { get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); } }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type t) { return (ScriptableObject)Activator.CreateInstance(t, true); }
    }

    // A blank placeholder, named after its entry in assets/: the stand-in draws nothing.
    public sealed class Sprite : Object
    {
        public string name;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
