// Stand-in for Unity's Transform: a hierarchy of local positions (no rotation or scale in it), and RectTransform's layout values.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized]
        internal Transform _parent;
        [NonSerialized]
        internal List<Transform> _children = new List<Transform>();

        internal Transform()
        {
        }

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        /// <summary>
        /// World position: the parent's world position plus the local one.
        /// </summary>
        public Vector3 position
        {
            get { return _parent is null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent is null ? value : value - _parent.position; }
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public Transform root => _parent is null ? this : _parent.root;

        public int childCount => _children.Count;

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        public void Translate(Vector3 translation)
        {
            localPosition += translation;
        }

        /// <summary>
        /// Runs the lifecycle calls when the move changes whether the object is active in the hierarchy.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            _parent?._children.Remove(this);
            _parent = parent;
            parent?._children.Add(this);
            if (worldPositionStays)
                position = world;
            gameObject.Sync();
        }

        public IEnumerator GetEnumerator()
        {
            return _children.ToArray().GetEnumerator();
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; }

        public Vector2 anchorMax { get; set; }

        public Vector2 offsetMin { get; set; }

        public Vector2 offsetMax { get; set; }

        public Vector2 sizeDelta { get; set; }

        public Vector2 anchoredPosition { get; set; }
    }
}
