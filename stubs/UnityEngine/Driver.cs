// Stand-in for what Unity's host does around the game: the player's input (click, drag, slide, type, send)
// and the screen (show), by object paths. The host program and the tests drive the game through it.
using System;
using System.Globalization;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Driver
    {
        /// <summary>Runs one host command line and returns what it prints.</summary>
        public static string Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            string Arg(int i) => words.Length > i ? words[i] : null;
            switch (words[0])
            {
                case "show": return Show(Arg(1) ?? "Canvas");
                case "click": return Click(Arg(1));
                case "drag": return Drag(Arg(1), Arg(2));
                case "slide": return Slide(Arg(1), float.Parse(Arg(2), CultureInfo.InvariantCulture));
                case "type":
                    string[] typed = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                    return Type(Arg(1), typed.Length > 2 ? typed[2] : "");
                case "send": return Send(Arg(1), Arg(2), words.Length > 3 ? words[3] : null);
                case "wait": Engine.Run(float.Parse(Arg(1), CultureInfo.InvariantCulture)); return "";
                default: return "unknown command: " + words[0];
            }
        }

        private static GameObject Target(string path, out string problem)
        {
            GameObject go = path == null ? null : Engine.FindPath(path);
            problem = go == null ? "no object at " + path : !go.activeInHierarchy ? path + " is not active: it gets no input" : null;
            return problem == null ? go : null;
        }

        private static T Handler<T>(GameObject go) where T : class
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                foreach (Component c in t.gameObject._components)
                    if (c is T handler && (!(c is Behaviour b) || b.enabled)) return handler;
            return null;
        }

        public static string Click(string path)
        {
            GameObject go = Target(path, out string problem);
            if (go == null) return problem;
            var data = new PointerEventData();
            // Only the first enabled handler gets pointer down and up. Unity's event system sends
            // them to every such component on that object.
            Handler<IPointerDownHandler>(go)?.OnPointerDown(data);
            Handler<IPointerUpHandler>(go)?.OnPointerUp(data);
            GameObject handlerObject = (Handler<IPointerClickHandler>(go) as Component)?.gameObject;
            if (handlerObject != null)
                foreach (Component c in handlerObject._components.ToArray())
                    if (c is IPointerClickHandler h) Guard(() => h.OnPointerClick(data));
            return "clicked " + path;
        }

        public static string Drag(string from, string to)
        {
            GameObject source = Target(from, out string problem);
            if (source == null) return problem;
            GameObject target = Target(to, out problem);
            if (target == null) return problem;
            var data = new PointerEventData { pointerDrag = source };
            Guard(() => Handler<IBeginDragHandler>(source)?.OnBeginDrag(data));
            Guard(() => Handler<IDragHandler>(source)?.OnDrag(data));
            Guard(() => Handler<IDropHandler>(target)?.OnDrop(data));
            Guard(() => Handler<IEndDragHandler>(source)?.OnEndDrag(data));
            return "dragged " + from + " to " + to;
        }

        public static string Slide(string path, float value)
        {
            GameObject go = Target(path, out string problem);
            if (go == null) return problem;
            Slider slider = go.GetComponent<Slider>();
            slider.value = value;
            return "slider " + path + " = " + slider.value.ToString(CultureInfo.InvariantCulture);
        }

        public static string Type(string path, string text)
        {
            GameObject go = Target(path, out string problem);
            if (go == null) return problem;
            InputField field = go.GetComponent<InputField>();
            field.text = text;
            field.onEndEdit.Invoke(text);
            return "typed into " + path;
        }

        public static string Send(string path, string method, string arg)
        {
            GameObject go = Engine.FindPath(path);
            if (go == null) return "no object at " + path;
            go.SendMessage(method, arg);
            return "sent " + method + " to " + path;
        }

        private static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>The active objects under path as an indented tree, with what a player can read on each.</summary>
        public static string Show(string path)
        {
            GameObject go = Engine.FindPath(path);
            if (go == null) return "no object at " + path;
            if (!go.activeInHierarchy) return path + " is not active";
            var sb = new StringBuilder();
            Show(go.transform, 0, sb);
            return sb.ToString().TrimEnd('\n');
        }

        private static void Show(Transform t, int depth, StringBuilder sb)
        {
            if (!t.gameObject.activeSelf) return;
            sb.Append(' ', depth * 2).Append(t.name);
            foreach (Component c in t.gameObject._components)
            {
                if (c is Text text) sb.Append(" text=\"").Append(text.text.Replace("\n", "\\n")).Append('"');
                else if (c is Button button) sb.Append(button.interactable ? " button=on" : " button=off");
                else if (c is Image image && Object.Alive(image.sprite)) sb.Append(" image=").Append(image.sprite.name);
                else if (c is Slider slider) sb.Append(" slider=").Append(slider.value.ToString(CultureInfo.InvariantCulture));
            }
            sb.Append('\n');
            foreach (Transform child in t._children) Show(child, depth + 1, sb);
        }
    }
}
