// Stand-in for the Unity engine's prefab assets: builds a GameObject tree from a prefab description
// (src/Resources/Prefabs/<Name>.prefab: one line per object, its path, then its components with field values;
// the word `inactive` among them saves the object inactive, as a scene may hold it).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    internal static class PrefabBuilder
    {
        private static Dictionary<string, Type> _types;

        public static GameObject Build(string name, string[] lines)
        {
            var root = new GameObject(name, false);
            var pending = new List<(Component, string, string)>();
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int space = line.IndexOf(' ');
                string path = space < 0 ? line : line.Substring(0, space);
                GameObject node = Node(root, path);
                int i = space < 0 ? line.Length : space;
                while (i < line.Length)
                {
                    while (i < line.Length && line[i] == ' ') i++;
                    int start = i;
                    while (i < line.Length && line[i] != ' ' && line[i] != '(') i++;
                    if (i == start) break;
                    if (line.Substring(start, i - start) == "inactive") { node._activeSelf = false; continue; }
                    Type type = TypeOf(line.Substring(start, i - start));
                    Component component = node.GetComponent(type);
                    if (i < line.Length && line[i] == '(')
                    {
                        int close = line.IndexOf(')', i);
                        foreach (string assignment in line.Substring(i + 1, close - i - 1).Split(','))
                        {
                            int eq = assignment.IndexOf('=');
                            if (eq > 0) pending.Add((component, assignment.Substring(0, eq).Trim(), assignment.Substring(eq + 1).Trim()));
                        }
                        i = close + 1;
                    }
                }
            }
            foreach (var (component, member, value) in pending) Assign(root, component, member, value);
            return root;
        }

        private static GameObject Node(GameObject root, string path)
        {
            Transform current = root.transform;
            if (path == ".") return root;
            foreach (string part in path.Split('/'))
                current = current.Find(part) ?? new GameObject(part, current).transform;
            return current.gameObject;
        }

        private static Type TypeOf(string name)
        {
            if (_types == null)
            {
                _types = new Dictionary<string, Type>();
                foreach (Type t in typeof(PrefabBuilder).Assembly.GetTypes())
                {
                    if (!typeof(Component).IsAssignableFrom(t)) continue;
                    _types[t.FullName] = t;
                    if (!_types.ContainsKey(t.Name) || t.Namespace == null) _types[t.Name] = t;
                }
            }
            if (_types.TryGetValue(name, out Type type)) return type;
            throw new ArgumentException("Unknown component type in prefab: " + name);
        }

        private static void Assign(GameObject root, Component component, string member, string text)
        {
            for (Type t = component.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                PropertyInfo property = t.GetProperty(member, flags);
                if (property != null && property.CanWrite)
                {
                    property.SetValue(component, Value(root, component, member, property.PropertyType, text));
                    return;
                }
                FieldInfo field = t.GetField(member, flags);
                if (field != null)
                {
                    field.SetValue(component, Value(root, component, member, field.FieldType, text));
                    return;
                }
            }
            throw new ArgumentException("No member " + member + " on " + component.GetType().Name);
        }

        /// <summary>Reads a value by the member's type: number, true/false, enum name, text, a path under the root, a count of entries.</summary>
        private static object Value(GameObject root, Component owner, string member, Type type, string text)
        {
            if (type == typeof(string)) return text;
            if (type == typeof(Sprite)) return new Sprite(text);
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(GameObject)) return Node(root, text);
            if (typeof(Component).IsAssignableFrom(type)) return Node(root, text).GetComponent(type);
            Type element = type.IsArray ? type.GetElementType()
                : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                int count = int.Parse(text, CultureInfo.InvariantCulture);
                var items = new List<object>();
                Transform holder = null;
                for (int i = 0; i < count; i++)
                {
                    if (element == typeof(GameObject) || typeof(Component).IsAssignableFrom(element))
                    {
                        holder = holder ?? owner.transform.Find(member) ?? new GameObject(member, owner.transform).transform;
                        GameObject entry = new GameObject(element.Name, holder);
                        items.Add(element == typeof(GameObject) ? (object)entry : entry.GetComponent(element));
                    }
                    else if (element == typeof(Sprite)) items.Add(new Sprite(member + "_" + i));
                    else items.Add(element == typeof(string) ? "" : element.IsValueType ? Activator.CreateInstance(element) : null);
                }
                return Serialization.MakeCollection(type, element, items);
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
