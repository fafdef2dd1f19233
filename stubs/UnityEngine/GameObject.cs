// Stand-in for the Unity engine: GameObject, Component, Behaviour and MonoBehaviour (lifecycle by name, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _asset;
        private readonly RectTransform _transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool live)
        {
            this.name = name;
            _asset = !live;
            // Every object here gets a RectTransform, whereas Unity gives a GameObject a plain
            // Transform unless it is a UI object.
            _transform = (RectTransform)AttachComponent(typeof(RectTransform), false);
            if (live) Engine.AddRoot(this);
        }

        internal GameObject(string name, Transform parent) : this(name, false)
        {
            _transform.SetParent(parent, false, false);
        }

        public Transform transform { get { return _transform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get { return _activeSelf && !_asset && !_destroyed && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (was && !value) Engine.Deactivate(this);
            else if (!was && activeInHierarchy) Engine.Activate(this);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        /// <summary>An object with no such component gets a blank one, as a scene would have held it.</summary>
        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
                if (type.IsInstanceOfType(c) && Alive(c)) return c;
            if (type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type)) return null;
            // Unity's GetComponent returns null when no component matches; this stub attaches a
            // new one instead and fills its fields.
            return AddComponent(type);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = AttachComponent(type, true);
            if (activeInHierarchy) Engine.Activate(c);
            return c;
        }

        internal Component AttachComponent(Type type, bool fill)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!HasComponent(required.m_Type0)) AttachComponent(required.m_Type0, fill);
            var c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = this;
            _components.Add(c);
            if (fill && !_asset) Serialization.Fill(c);
            return c;
        }

        private bool HasComponent(Type type)
        {
            foreach (Component c in _components) if (type.IsInstanceOfType(c)) return true;
            return false;
        }

        /// <summary>A path from a scene root, or the first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.AllLiveObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            // The path lookup reads a name[i] suffix as an index, which Unity's GameObject.Find
            // does not do.
            return Engine.FindPath(name, false);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in _components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                MethodInfo m = Lifecycle.Method(c.GetType(), methodName);
                // A component with no method of that name is passed over silently, and so is an
                // object with no receiver at all, whereas Unity's SendMessage by default logs an
                // error when nothing receives the message.
                if (m == null) continue;
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { value == null ? null : Convert.ChangeType(value, ps[0].ParameterType) };
                Lifecycle.Call(c, m, args);
            }
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }

        public Transform transform { get { return _gameObject.transform; } }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }

        /// <summary>Those on this object and below it, in hierarchy order; adds none.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject._components)
                if (c is T item && Alive(c)) found.Add(item);
            foreach (Transform child in t._children) Collect(child, includeInactive, found);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (!(this is MonoBehaviour mb) || !gameObject.activeInHierarchy) return;
                if (value) Engine.Activate(mb);
                else Engine.Disable(mb);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;
        internal bool _onEnabled;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Lifecycle.Method(GetType(), methodName);
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
        }

        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, routine, null); }

        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, null, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour _owner;
        internal IEnumerator _routine;
        internal string _name;
        internal float _resumeAt;
    }

    /// <summary>Finds and calls the message methods (Awake, Start, Update...) by name, logging what they throw.</summary>
    internal static class Lifecycle
    {
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        public static MethodInfo Method(Type type, string name)
        {
            if (_methods.TryGetValue((type, name), out var found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            _methods[(type, name)] = found;
            return found;
        }

        public static void Invoke(Component c, string name, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m != null) Call(c, m, m.GetParameters().Length == 0 ? null : args);
        }

        public static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }
    }
}
