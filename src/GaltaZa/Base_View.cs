using System;
using UnityEngine;

namespace GaltaZa
{
    /// <summary>
    /// A screen or a part of one, on an object named after its ViewType. ViewController reads the
    /// type from that name when it registers the view; a view on an object with another name has no
    /// type and is never opened by type. No Awake here: subclasses declare their own.
    /// </summary>
    public class Base_View : MonoBehaviour
    {
        protected ViewType _viewType;

        /// <summary>
        /// Shows the view above its siblings.
        /// </summary>
        public virtual void Open()
        {
            gameObject.SetActive(true);
            transform.SetAsLastSibling();
        }

        public virtual void Close()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Unregisters the view and destroys its object; opening its type again loads it anew.
        /// </summary>
        public virtual void Delete()
        {
            ViewController.RemoveView(this);
            Destroy(gameObject);
        }

        /// <summary>
        /// Puts the view back to its starting state; nothing to do here.
        /// </summary>
        public virtual void Reset()
        {
        }

        protected void OpenView(ViewType type)
        {
            ViewController.OpenView(type, null);
        }

        protected void CloseView(ViewType type)
        {
            ViewController.CloseView(type);
        }

        /// <summary>
        /// Closes this view and opens the other.
        /// </summary>
        protected void TranserView(ViewType type)
        {
            ViewController.TranserView(_viewType, type);
        }

        /// <summary>
        /// Reads the view's type from the name of its object; false when the name is no ViewType.
        /// </summary>
        internal bool InitViewType()
        {
            string name = gameObject.name;
            if (!Enum.IsDefined(typeof(ViewType), name))
            {
                return false;
            }
            _viewType = (ViewType)Enum.Parse(typeof(ViewType), name);
            return true;
        }

        internal ViewType GetViewType()
        {
            return _viewType;
        }
    }
}
