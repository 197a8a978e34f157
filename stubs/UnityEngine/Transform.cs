// Stand-in for Unity's Transform and RectTransform: a position kept relative to the parent, scale,
// rotation and the hierarchy; nothing is laid out or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get => _parent; set => SetParent(value, true); }
        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // Unity applies the parent's rotation and scale to world position; this stub only adds
            // the parents' local positions.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public void SetParent(Transform newParent) => SetParent(newParent, true);
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            _parent?.children.Remove(this);
            _parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        /// <summary>
        /// Unity's Translate moves along the object's rotated axes; this stub adds the offset to
        /// localPosition as it is.
        /// </summary>
        public void Translate(Vector3 translation) => localPosition += translation;
        public void Translate(Vector2 translation) => Translate((Vector3)translation);

        internal virtual void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localScale = other.localScale;
            rotation = other.rotation;
        }

        internal void TakeOver(Transform old)
        {
            CopyFrom(old);
            foreach (Transform child in old.children.ToArray()) child.SetParent(this, false);
            if (old._parent != null) SetParent(old._parent, false);
            old._parent?.children.Remove(old);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
        public Vector2 anchorMin, anchorMax = Vector2.one;

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            if (other is RectTransform r)
            {
                anchoredPosition = r.anchoredPosition; sizeDelta = r.sizeDelta;
                anchorMin = r.anchorMin; anchorMax = r.anchorMax;
            }
        }
    }
}
