using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GaltaZa
{
    /// <summary>
    /// Keeps the registered views by type and opens, closes and switches them. A type opened before
    /// it is registered is loaded from its prefab, Resources/Prefabs/&lt;type&gt;, under the scene's
    /// Canvas.
    /// </summary>
    public static class ViewController
    {
        private const string PREFAB_PATH = "Prefabs/";
        private const string CANVAS_NAME = "Canvas";

        private static Dictionary<ViewType, Base_View> _viewDic = new Dictionary<ViewType, Base_View>();
        // Every view already registered, typed or not, so registering again does nothing.
        private static HashSet<Base_View> _registered = new HashSet<Base_View>();

        /// <summary>
        /// Opens the view of this type, loading its prefab first when it is not registered yet.
        /// The parameter is not used.
        /// </summary>
        public static void OpenView(ViewType type, object param)
        {
            Base_View view = GetView(type);
            if (view == null)
            {
                view = LoadView(type);
            }
            if (view == null)
            {
                Debug.LogError(type + " view not be found.");
                return;
            }
            view.Open();
        }

        /// <summary>
        /// Closes the view of this type if it is registered.
        /// </summary>
        public static void CloseView(ViewType type)
        {
            Base_View view = GetView(type);
            if (view != null)
            {
                view.Close();
            }
        }

        public static void TranserView(ViewType from, ViewType to)
        {
            CloseView(from);
            OpenView(to, null);
        }

        /// <summary>
        /// Registers each view below root (root itself not included) by its type, lets each one
        /// that is an INotify register its messages, and closes it. A view registered before is
        /// left as it is.
        /// </summary>
        public static void RegisterAllViews(Transform root)
        {
            foreach (Base_View view in GetAllViews(root))
            {
                RegisterView(view, true);
            }
        }

        /// <summary>
        /// The views below root, root itself not included, active or not, in hierarchy order.
        /// </summary>
        public static List<Base_View> GetAllViews(Transform root)
        {
            List<Base_View> views = new List<Base_View>();
            foreach (Base_View view in root.GetComponentsInChildren<Base_View>(true))
            {
                if (view.gameObject != root.gameObject)
                {
                    views.Add(view);
                }
            }
            return views;
        }

        /// <summary>
        /// Forgets a view, so its type is loaded anew when it is next opened.
        /// </summary>
        public static void RemoveView(Base_View view)
        {
            _registered.Remove(view);
            if (view.InitViewType())
            {
                Base_View registered;
                if (_viewDic.TryGetValue(view.GetViewType(), out registered) && (object)registered == view)
                {
                    _viewDic.Remove(view.GetViewType());
                }
            }
        }

        private static Base_View GetView(ViewType type)
        {
            Base_View view;
            // A destroyed view compares equal to null and counts as not registered.
            if (_viewDic.TryGetValue(type, out view) && view != null)
            {
                return view;
            }
            return null;
        }

        private static void RegisterView(Base_View view, bool close)
        {
            if (_registered.Contains(view))
            {
                return;
            }
            _registered.Add(view);
            if (view.InitViewType())
            {
                _viewDic[view.GetViewType()] = view;
            }
            // One view that fails here must not stop the others from being registered.
            try
            {
                INotify notify = view as INotify;
                if (notify != null)
                {
                    notify.RegisterAllNotify();
                }
                if (close)
                {
                    view.Close();
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                if (close)
                {
                    view.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Puts a copy of Prefabs/&lt;type&gt; under the Canvas, named as the prefab, and registers
        /// the views in it: the copy itself when it is a view (left open), and those below it. The
        /// view of the type may sit on the copy or below it.
        /// </summary>
        private static Base_View LoadView(ViewType type)
        {
            GameObject prefab = Resources.Load<GameObject>(PREFAB_PATH + type);
            if (prefab == null)
            {
                Debug.LogError(PREFAB_PATH + type + " not be found in Resources.");
                return null;
            }
            GameObject canvas = GameObject.Find(CANVAS_NAME);
            Transform parent = canvas != null ? canvas.transform : null;
            GameObject go = Object.Instantiate(prefab, parent);
            go.name = prefab.name;
            foreach (Base_View view in go.transform.GetComponentsInChildren<Base_View>(true))
            {
                RegisterView(view, view.gameObject != go);
            }
            return GetView(type);
        }
    }
}
