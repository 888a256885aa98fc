// Stand-in for the Unity engine's object model (UnityEngine: Object, GameObject, Component, Behaviour, MonoBehaviour and the script attributes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string ownName;
        public virtual string name { get => ownName; set => ownName = value; }

        public static implicit operator bool(Object o) => !IsNull(o);
        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o is null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name ?? GetType().Name;

        /// <summary>Copies the object's hierarchy under parent, keeping the local values; references inside the copy point at the copies.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Unity also copies objects that are neither GameObjects nor Components, such as
            // assets; here they throw.
            if (source == null) throw new ArgumentException("Instantiate needs a GameObject or a Component");
            GameObject copy;
            using (Engine.Defer())
            {
                var map = new Dictionary<Object, Object>();
                copy = source.CloneTree(map);
                foreach (var pair in map) if (pair.Key is Component c) Cloner.CopyFields(c, (Component)pair.Value, map);
                copy.name = source.name + "(Clone)";
                copy.transform.SetParent(parent, false);
                if (parent == null) copy.sceneHandle = SceneManagement.SceneManager.CurrentHandle;
            }
            // With two components of the original's type on the object, this returns the copy of
            // the first even if the second was passed; Unity returns the copy of the one given.
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.GetComponent(original.GetType());
        }

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj) { if (obj) Engine.toDestroy.Add(obj); }
        public static void Destroy(Object obj, float delay) { if (delay <= 0) Destroy(obj); else Engine.StartRoutine(null, DestroyLater(obj, delay)); }
        static IEnumerator DestroyLater(Object obj, float delay) { yield return new WaitForSeconds(delay); Destroy(obj); }

        public static T FindObjectOfType<T>() where T : class => Engine.LiveObjects<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : class => Engine.LiveObjects<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal int sceneHandle;
        [NonSerialized] bool activeSelfValue = true;
        /// <summary>
        /// Any string is accepted here; Unity throws when a tag that is not defined in the project
        /// is set.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            sceneHandle = SceneManagement.SceneManager.CurrentHandle;
            Engine.allObjects.Add(this);
            AddComponentInternal(typeof(Transform));
            foreach (var type in components) AddComponent(type);
        }
        internal GameObject(string name, Type transformType)
        {
            this.name = name;
            sceneHandle = SceneManagement.SceneManager.CurrentHandle;
            Engine.allObjects.Add(this);
            AddComponentInternal(transformType);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy) && !destroyed;
        public SceneManagement.Scene scene => new SceneManagement.Scene(transform.root.gameObject.sceneHandle);

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            var before = transform.SelfAndDescendants().Where(t => t.gameObject.activeInHierarchy).ToList();
            activeSelfValue = value;
            if (value) Engine.Activate(this);
            else foreach (var t in before) Engine.Deactivated(t.gameObject);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type.IsSubclassOf(typeof(Transform)) && transform.GetType() == typeof(Transform))
            {
                // A UI object: the plain Transform becomes a RectTransform, as Unity does.
                var old = transform; var rt = (RectTransform)Activator.CreateInstance(type, true);
                rt.gameObjectRef = this; rt.CopyFrom(old); components[0] = rt;
                return rt;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type) == null) AddComponent(r.m_Type);
            var c = AddComponentInternal(type);
            Engine.Added(c);
            return c;
        }
        Component AddComponentInternal(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectRef = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => transform.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transform.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => transform.GetComponentInParent<T>();

        /// <summary>
        /// The name is matched whole here; Unity also takes a path with '/' through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.allObjects.FirstOrDefault(g => g && g.activeInHierarchy && g.name == name);
        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.allObjects.FirstOrDefault(g => g && g.activeInHierarchy && g.tag == tag);

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name, transform.GetType()) { tag = tag, activeSelfValue = activeSelfValue };
            map[this] = copy; map[transform] = copy.transform;
            foreach (var c in components.Skip(1).Where(c => !c.destroyed))
            {
                var cc = copy.AddComponentInternal(c.GetType());
                map[c] = cc;
                Engine.Added(cc);
            }
            foreach (var child in transform.children.ToList())
            {
                var childCopy = child.gameObject.CloneTree(map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject gameObjectRef;
        public GameObject gameObject => gameObjectRef;
        public Transform transform => gameObjectRef.transform;
        public override string name { get => gameObjectRef.name; set => gameObjectRef.name = value; }
        public string tag { get => gameObjectRef.tag; set => gameObjectRef.tag = value; }
        public T GetComponent<T>() => gameObjectRef.GetComponent<T>();
        public Component GetComponent(Type type) => gameObjectRef.GetComponent(type);
        public T[] GetComponents<T>() => gameObjectRef.GetComponents<T>();
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null && !c.Equals(null)) return c; }
            return default;
        }
    }

    public class Behaviour : Component
    {
        [NonSerialized] bool enabledValue = true;
        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy && mb.awoken)
                    if (value) Engine.Send(mb, "OnEnable"); else Engine.Send(mb, "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => Engine.coroutines.RemoveAll(c => c.owner == this && c.root == routine);
        public void StopCoroutine(Coroutine routine) => Engine.coroutines.Remove(routine);
        public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == this);
        /// <summary>Calls the method of that name (private ones too) after the delay.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time });
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class Tooltip : Attribute { public Tooltip(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteAlways : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public readonly Type m_Type; public RequireComponent(Type type) { m_Type = type; } }

    /// <summary>Copies a component's serialised state into its copy, pointing references at the copies.</summary>
    static class Cloner
    {
        public static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool script = from is MonoBehaviour;
            for (var type = from.GetType(); type != typeof(Object) && type != null; type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
                    // A script keeps only what Unity serialises: public and [SerializeField] fields.
                    if (script && type.Assembly != typeof(Object).Assembly && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
                // An array of a value type such as int[] passes neither test and falls to the
                // default, so the copy shares it with the original; Unity gives the copy its own
                // array.
                case Array a when a.GetType().GetElementType().IsSubclassOf(typeof(Object)) || !a.GetType().GetElementType().IsValueType:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
                    return arr;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var l = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) l.Add(Remap(item, map));
                    return l;
                // Other references, such as [Serializable] class instances or dictionaries, are
                // shared with the original; Unity deep-copies the first and gives unserialised
                // fields fresh initial values.
                default: return value;
            }
        }
    }
}
