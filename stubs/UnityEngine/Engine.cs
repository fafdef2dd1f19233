// Stand-in for the Unity engine's player loop: scene roots, activation, Start/Update, coroutines,
// end-of-frame destruction and quitting, run in real time at about 30 frames a second.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameSeconds = 1f / 30f;

        private static readonly List<GameObject> _roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly Stopwatch _clock = Stopwatch.StartNew();
        private static double _lastFrame;

        internal static int FrameCount;

        internal static void AddRoot(GameObject go) { if (!_roots.Contains(go)) _roots.Add(go); }

        internal static void RemoveRoot(GameObject go) { _roots.Remove(go); }

        internal static IEnumerable<GameObject> AllLiveObjects()
        {
            var stack = new Stack<Transform>();
            for (int i = _roots.Count - 1; i >= 0; i--) stack.Push(_roots[i].transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (t.gameObject._destroyed) continue;
                yield return t.gameObject;
                for (int i = t._children.Count - 1; i >= 0; i--) stack.Push(t._children[i]);
            }
        }

        /// <summary>A '/'-separated path of names from a scene root; name[i] picks the i-th of that name.</summary>
        public static GameObject FindPath(string path, bool includeInactive = true)
        {
            List<Transform> level = new List<Transform>();
            foreach (GameObject root in _roots) level.Add(root.transform);
            Transform current = null;
            foreach (string part in path.Split('/'))
            {
                string name = part;
                int index = 0;
                int bracket = part.IndexOf('[');
                if (bracket > 0 && part.EndsWith("]"))
                {
                    name = part.Substring(0, bracket);
                    index = int.Parse(part.Substring(bracket + 1, part.Length - bracket - 2));
                }
                current = null;
                foreach (Transform t in level)
                    if (t.name == name && (includeInactive || t.gameObject.activeInHierarchy) && index-- == 0) { current = t; break; }
                if (current == null) return null;
                level = current._children;
            }
            return current == null ? null : current.gameObject;
        }

        internal static void Activate(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.gameObject._asset) return;
            if (!_behaviours.Contains(mb)) _behaviours.Add(mb);
            if (!mb._awoken)
            {
                mb._awoken = true;
                Lifecycle.Invoke(mb, "Awake");
            }
            if (!mb._onEnabled && mb.enabled && mb.gameObject.activeInHierarchy)
            {
                mb._onEnabled = true;
                Lifecycle.Invoke(mb, "OnEnable");
            }
        }

        /// <summary>Awake (first time) and OnEnable for every component that is now active in the hierarchy.</summary>
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go._components.ToArray())
                if (go.activeInHierarchy && Object.Alive(c)) Activate(c);
            foreach (Transform child in go.transform._children.ToArray())
                if (child.gameObject._activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
                if (c is MonoBehaviour mb) Disable(mb);
            foreach (Transform child in go.transform._children.ToArray())
                if (child.gameObject._activeSelf) Deactivate(child.gameObject);
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb._onEnabled) return;
            mb._onEnabled = false;
            Lifecycle.Invoke(mb, "OnDisable");
        }

        internal static void DestroyAtEndOfFrame(Object obj)
        {
            if (!_toDestroy.Contains(obj)) _toDestroy.Add(obj);
        }

        private static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj)) return;
            // Destroying a behaviour or its object sends OnDisable, but unlike Unity this stub
            // never calls OnDestroy.
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                go.transform.SetParent(null, false, false);
                _roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) Disable(mb);
                c.gameObject._components.Remove(c);
                c._destroyed = true;
            }
            else obj._destroyed = true;
        }

        private static void MarkDestroyed(GameObject go)
        {
            go._destroyed = true;
            foreach (Component c in go._components)
            {
                c._destroyed = true;
                if (c is MonoBehaviour mb) _behaviours.Remove(mb);
            }
            foreach (Transform child in go.transform._children) MarkDestroyed(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { _owner = owner, _routine = routine, _name = name };
            if (Step(co)) _coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine, string name)
        {
            _coroutines.RemoveAll(co => co._owner == owner && (routine != null ? co._routine == routine : co._name == name));
        }

        /// <summary>Runs a coroutine to its next yield; false when it has ended.</summary>
        private static bool Step(Coroutine co)
        {
            try
            {
                if (!co._routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            // Only WaitForSeconds delays a coroutine in this stub, and any other yielded value,
            // another Coroutine or IEnumerator included, resumes it on the next frame; Unity
            // instead waits until a yielded coroutine has finished.
            co._resumeAt = co._routine.Current is WaitForSeconds wait ? Time.time + wait.m_Seconds : 0f;
            return true;
        }

        /// <summary>One frame: Start for the new, Update for all, animation events, coroutines, then what was destroyed.</summary>
        public static void Frame()
        {
            double now = _clock.Elapsed.TotalSeconds;
            float real = FrameCount == 0 ? 0f : (float)(now - _lastFrame);
            _lastFrame = now;
            Time.Advance(real);
            FrameCount++;
            MonoBehaviour[] live = _behaviours.ToArray();
            foreach (MonoBehaviour mb in live)
            {
                if (!mb._started && Ready(mb))
                {
                    mb._started = true;
                    Lifecycle.Invoke(mb, "Start");
                }
            }
            // Each frame runs only Start and Update here; unlike Unity, this stub never calls
            // FixedUpdate or LateUpdate.
            foreach (MonoBehaviour mb in live)
                if (mb._started && Ready(mb)) Lifecycle.Invoke(mb, "Update");
            Animator.RunEvents();
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (!_coroutines.Contains(co)) continue;
                // A coroutine is dropped only when its owner is found inactive at this step, so an
                // object deactivated and reactivated between two frames keeps its coroutines;
                // Unity stops them as soon as the object is deactivated.
                if (!Object.Alive(co._owner) || !co._owner.gameObject.activeInHierarchy) { _coroutines.Remove(co); continue; }
                if (co._resumeAt > Time.time) continue;
                if (!Step(co)) _coroutines.Remove(co);
            }
            foreach (Object obj in _toDestroy.ToArray()) DestroyNow(obj);
            _toDestroy.Clear();
        }

        private static bool Ready(MonoBehaviour mb)
        {
            return Object.Alive(mb) && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        /// <summary>Runs frames in real time for that many seconds.</summary>
        public static void Run(float seconds)
        {
            double end = _clock.Elapsed.TotalSeconds + seconds;
            do
            {
                Frame();
                double wait = _lastFrame + FrameSeconds - _clock.Elapsed.TotalSeconds;
                if (wait > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(wait));
            }
            while (_clock.Elapsed.TotalSeconds < end);
        }

        /// <summary>OnApplicationPause(true) and OnApplicationQuit on every live behaviour, as the host quits.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in _behaviours.ToArray())
                if (Object.Alive(mb)) Lifecycle.Invoke(mb, "OnApplicationPause", true);
            foreach (MonoBehaviour mb in _behaviours.ToArray())
                if (Object.Alive(mb)) Lifecycle.Invoke(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
        }
    }
}
