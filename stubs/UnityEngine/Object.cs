// Stand-in for the Unity engine (UnityEngine.Object): names, null-on-destroy, Instantiate, Destroy, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        internal bool _destroyed;

        public string name
        {
            get { return this is Component c && !ReferenceEquals(c.gameObject, null) ? c.gameObject.name : _name; }
            set { if (this is Component c && !ReferenceEquals(c.gameObject, null)) c.gameObject.name = value; else _name = value; }
        }

        internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o._destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = Alive(a), aliveB = Alive(b);
            if (!aliveA || !aliveB) return aliveA == aliveB;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !Alive(this); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name; }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            GameObject copy = Cloner.Clone(source, parent);
            if (original is Component comp) return (T)(object)copy._components[source._components.IndexOf(comp)];
            return (T)(object)copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original, null);
            Transform t = copy is Component c ? c.transform : ((GameObject)(object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (!Alive(obj)) return;
            Engine.DestroyAtEndOfFrame(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.AllLiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go._components)
                    if (c is T t && Alive(c)) return t;
            }
            return null;
        }
    }

    /// <summary>Copies an object with its children and components, as Unity's Instantiate does.</summary>
    internal static class Cloner
    {
        public static GameObject Clone(GameObject source, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                    Serialization.CopyFields(from, (Component)pair.Value, map);
                else if (pair.Key is Transform ft)
                    ((Transform)pair.Value).CopyPlacement(ft);
            }
            Serialization.FillTree(copy);
            Transform.MarkAsset(copy.transform, false);
            if (parent == null) Engine.AddRoot(copy);
            else copy.transform.SetParent(parent, false, false);
            Engine.Activate(copy);
            return copy;
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            // The copy keeps the source's name, while Unity appends "(Clone)" to the name of the
            // instantiated root object.
            var copy = new GameObject(source.name, false);
            copy._activeSelf = source._activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source._components)
            {
                if (c is Transform) continue;
                map[c] = copy.AttachComponent(c.GetType(), false);
            }
            foreach (Transform child in source.transform._children.ToArray())
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false, false);
            }
            return copy;
        }
    }

    /// <summary>Serialized fields: which they are, filling the blank ones, copying them on Instantiate.</summary>
    internal static class Serialization
    {
        private static readonly Dictionary<Type, List<FieldInfo>> _fields = new Dictionary<Type, List<FieldInfo>>();
        private static int _depth;

        public static List<FieldInfo> Fields(Type type)
        {
            if (_fields.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.Name.Contains("<")) continue;
                    // Unity serializes no dictionaries or other generic collections than List<T>.
                    if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() != typeof(List<>) && !typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) list.Add(f);
                }
            }
            _fields[type] = list;
            return list;
        }

        public static void FillTree(GameObject go)
        {
            foreach (Component c in go._components.ToArray()) Fill(c);
            foreach (Transform child in go.transform._children.ToArray()) FillTree(child.gameObject);
        }

        /// <summary>Gives each blank serialized field what a scene would have held.</summary>
        public static void Fill(Component component)
        {
            if (_depth > 6) return;
            _depth++;
            try
            {
                foreach (FieldInfo f in Fields(component.GetType()))
                {
                    if (f.DeclaringType.Namespace != null && f.DeclaringType.Namespace.StartsWith("UnityEngine")) continue;
                    object value = f.GetValue(component);
                    if (value is Object o ? Object.Alive(o) : value != null) continue;
                    object filled = Blank(f.FieldType, f.Name, component.transform);
                    if (filled != null) f.SetValue(component, filled);
                }
            }
            finally { _depth--; }
        }

        private static object Blank(Type type, string name, Transform owner)
        {
            if (type == typeof(string)) return "";
            if (type == typeof(Sprite)) return new Sprite(name);
            if (type == typeof(AnimationClip)) return new AnimationClip();
            if (typeof(Events.UnityEventBase).IsAssignableFrom(type) && !type.IsAbstract) return Activator.CreateInstance(type, true);
            if (type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract))
            {
                // Unity leaves an unassigned object reference null; this stub uses a descendant
                // named after the field, or makes a new child of that name and returns it or its
                // component.
                Transform node = owner.FindDescendant(name);
                if (node == null) node = new GameObject(name, owner).transform;
                return type == typeof(GameObject) ? (object)node.gameObject : node.gameObject.GetComponent(type);
            }
            Type element = type.IsArray ? type.GetElementType()
                : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element == null) return null;
            Transform holder = owner.FindDescendant(name);
            var items = new List<object>();
            if (holder != null)
                foreach (Transform child in holder._children)
                    items.Add(Entry(element, child));
            return MakeCollection(type, element, items);
        }

        private static object Entry(Type element, Transform child)
        {
            if (element == typeof(GameObject)) return child.gameObject;
            if (typeof(Component).IsAssignableFrom(element) && !element.IsAbstract) return child.gameObject.GetComponent(element);
            if (element == typeof(Sprite)) return new Sprite(child.name);
            if (element == typeof(string)) return "";
            return element.IsValueType ? Activator.CreateInstance(element) : null;
        }

        public static object MakeCollection(Type type, Type element, List<object> items)
        {
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(element, items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                return array;
            }
            var list = (IList)Activator.CreateInstance(type);
            foreach (object item in items) list.Add(item);
            return list;
        }

        public static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Events.UnityEventBase) return Activator.CreateInstance(value.GetType(), true);
            if (value is IList list && (value is Array || value.GetType().IsGenericType))
            {
                Type type = value.GetType();
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = new List<object>();
                foreach (object item in list) items.Add(CopyValue(item, map));
                return MakeCollection(type, element, items);
            }
            // Values other than Unity objects, UnityEvents, arrays and generic lists are assigned
            // as they are, so an instance of a plain serializable class ends up shared by the
            // original and the copy, whereas Unity's Instantiate gives the copy its own instance.
            return value;
        }
    }
}
