// Stand-in for Unity's Transform and RectTransform: every object has one; UI space in pixels,
// a child's position is its parent's position plus its local position (2D: rotation about z only).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        float angle; // local rotation about z, degrees

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            // Only the parent's position is added: its rotation and scale neither move nor stretch
            // the child, unlike Unity, which applies both.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (parentTransform == null) return localScale;
                var p = parentTransform.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }

        float WorldAngle { get { return parentTransform == null ? angle : parentTransform.WorldAngle + angle; } }

        public Vector3 eulerAngles
        {
            get { return new Vector3(0, 0, Mathf.Repeat(WorldAngle, 360f)); }
            set { angle = value.z - (parentTransform == null ? 0 : parentTransform.WorldAngle); }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(0, 0, WorldAngle); }
            set { eulerAngles = value.eulerAngles; }
        }

        public Vector3 up
        {
            get
            {
                float r = WorldAngle * Mathf.Deg2Rad;
                return new Vector3(-Mathf.Sin(r), Mathf.Cos(r), 0);
            }
        }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self)
            {
                float r = WorldAngle * Mathf.Deg2Rad;
                translation = new Vector3(translation.x * Mathf.Cos(r) - translation.y * Mathf.Sin(r),
                                          translation.x * Mathf.Sin(r) + translation.y * Mathf.Cos(r), translation.z);
            }
            position += translation;
        }

        /// <summary>
        /// Only z is used and x and y are ignored, while Unity rotates about all three axes.
        /// </summary>
        public void Rotate(float x, float y, float z) { angle += z; }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool wasActive = gameObject.activeInHierarchy;
            var world = position;
            float worldAngle = WorldAngle;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
                angle = worldAngle - (p == null ? 0 : p.WorldAngle);
            }
            if (wasActive != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject, !wasActive);
        }

        public Transform GetChild(int index) { return children[index]; }
        public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            // A root object keeps its place, unlike Unity, which reorders the scene's root
            // objects.
            if (parentTransform == null) return;
            var list = parentTransform.children;
            list.Remove(this);
            list.Insert(Math.Clamp(index, 0, list.Count), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        internal void CopyTo(Transform other)
        {
            other.localPosition = localPosition;
            other.localScale = localScale;
            other.angle = angle;
            if (this is RectTransform from && other is RectTransform to) to.sizeDelta = from.sizeDelta;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            // Equals localPosition and ignores anchors and pivot, unlike Unity, where it is
            // measured from the anchors.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
