// Stand-in for the Unity engine: Transform and RectTransform, a plain hierarchy with placement kept as values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> _children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // World position here is only the sum of local positions up the parent chain. Unlike
            // Unity, the parents' rotation and scale are not applied.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Quaternion rotation
        {
            // Returns the local rotation, unlike Unity, whose rotation is the world rotation
            // combined with every parent's.
            get { return localRotation; }
            set { localRotation = value; }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public int childCount { get { return _children.Count; } }

        /// <summary>Past the last child, blank children are added up to index, as a scene would have held them.</summary>
        public Transform GetChild(int index)
        {
            while (_children.Count <= index) new GameObject("GameObject", this);
            // Unity throws for an index past the last child, where this stub adds blank children
            // instead.
            return _children[index];
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays) { SetParent(parent, worldPositionStays, true); }

        internal void SetParent(Transform parent, bool worldPositionStays, bool notify)
        {
            if (parent == _parent) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (_parent != null) _parent._children.Remove(this);
            else Engine.RemoveRoot(gameObject);
            _parent = parent;
            if (parent != null)
            {
                parent._children.Add(this);
                MarkAsset(this, parent.gameObject._asset);
            }
            else if (!gameObject._asset) Engine.AddRoot(gameObject);
            // Only the position is kept here. Unlike Unity, worldPositionStays does not keep the
            // world rotation or scale.
            if (worldPositionStays) position = world;
            if (!notify) return;
            if (was && !gameObject.activeInHierarchy) Engine.Deactivate(gameObject);
            else if (!was && gameObject.activeInHierarchy) Engine.Activate(gameObject);
        }

        internal static void MarkAsset(Transform t, bool asset)
        {
            t.gameObject._asset = asset;
            foreach (Transform child in t._children) MarkAsset(child, asset);
        }

        /// <summary>
        /// A root gives 0 here, while Unity gives its order among the scene's root objects.
        /// SetSiblingIndex likewise does nothing for a root.
        /// </summary>
        public int GetSiblingIndex() { return _parent == null ? 0 : _parent._children.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            if (_parent == null) return;
            List<Transform> siblings = _parent._children;
            siblings.Remove(this);
            siblings.Insert(System.Math.Max(0, System.Math.Min(index, siblings.Count)), this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        /// <summary>A child by name, or a '/' path of names; null when absent.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current._children)
                    if (child.name == part) { next = child; break; }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        internal Transform FindDescendant(string name)
        {
            foreach (Transform child in _children)
                if (child.name == name) return child;
            foreach (Transform child in _children)
            {
                Transform found = child.FindDescendant(name);
                if (found != null) return found;
            }
            return null;
        }

        internal void CopyPlacement(Transform from)
        {
            localPosition = from.localPosition;
            localRotation = from.localRotation;
            localScale = from.localScale;
            if (this is RectTransform to && from is RectTransform rect)
            {
                to.offsetMin = rect.offsetMin;
                to.offsetMax = rect.offsetMax;
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
    }
}
