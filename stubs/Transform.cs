// Stand-in for the Unity engine's transforms (UnityEngine: Transform, RectTransform, RectTransformUtility): hierarchy, local and world values, UI rectangles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentRef;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPositionValue;
        public virtual Vector3 localPosition { get => localPositionValue; set => localPositionValue = value; }
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentRef; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentRef != null) t = t.parentRef; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parentRef == null ? gameObject.scene.Roots().IndexOf(gameObject) : parentRef.children.IndexOf(this);
        /// <summary>
        /// Does nothing for a transform without a parent, whereas Unity also reorders root objects
        /// within their scene; for a child the index is clamped after removal, so int.MaxValue
        /// places it last.
        /// </summary>
        public void SetSiblingIndex(int index) { if (parentRef == null) return; parentRef.children.Remove(this); parentRef.children.Insert(Math.Clamp(index, 0, parentRef.children.Count), this); }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        /// <summary>
        /// Only direct children are matched here, by exact name; Unity's Find also takes a
        /// slash-separated path such as "a/b" to reach deeper descendants.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetParent(Transform newParent) => SetParent(newParent, true);
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentRef) return;
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            parentRef?.children.Remove(this);
            parentRef = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            OnParentChanged();
            bool nowActive = gameObject.activeInHierarchy;
            if (!wasActive && nowActive) Engine.Activate(gameObject);
            else if (wasActive && !nowActive) foreach (var t in SelfAndDescendants().ToList()) Engine.Deactivated(t.gameObject);
        }
        static float Div(float a, float b) => MathF.Abs(b) < 1e-6f ? a : a / b;
        internal virtual void OnParentChanged() { }

        public Vector3 position
        {
            get => parentRef == null ? localPosition : parentRef.TransformPoint(localPosition);
            set => localPosition = parentRef == null ? value : parentRef.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentRef == null ? localRotation : parentRef.rotation * localRotation;
            set => localRotation = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value;
        }
        public Vector3 lossyScale => parentRef == null ? localScale : Vector3.Scale(parentRef.lossyScale, localScale);
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentRef == null ? inParent : parentRef.TransformPoint(inParent);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = parentRef == null ? p : parentRef.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 target) { if ((target - position).magnitude > 1e-6f) rotation = Quaternion.LookRotation(target - position); }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (var c in children.ToList()) foreach (var d in c.SelfAndDescendants()) yield return d;
        }
        internal void CopyFrom(Transform other)
        {
            localPosition = other.localPosition; localRotation = other.localRotation; localScale = other.localScale;
            parentRef = other.parentRef; children.AddRange(other.children);
            foreach (var c in children) c.parentRef = this;
            if (parentRef != null) parentRef.children[parentRef.children.IndexOf(other)] = this;
        }
    }

    /// <summary>A UI rectangle laid out from its parent's rectangle by anchors, pivot, anchored position and size delta.</summary>
    public class RectTransform : Transform
    {
        /// <summary>
        /// Anchors and pivot are plain fields here, so changing them sends no
        /// OnRectTransformDimensionsChange, unlike Unity, where a change in the resulting rectangle
        /// sends it; here only sizeDelta and reparenting notify.
        /// </summary>
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        Vector2 sizeDeltaValue = new Vector2(100, 100);
        Vector2 anchoredValue;
        float z;

        Rect ParentRect => parentRef is RectTransform p ? p.rect : new Rect(0, 0, 0, 0);
        Vector2 AnchorReference
        {
            get
            {
                Rect pr = ParentRect;
                return new Vector2(pr.x + pr.width * (anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x),
                                   pr.y + pr.height * (anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y));
            }
        }
        public Vector2 anchoredPosition { get => anchoredValue; set => anchoredValue = value; }
        public override Vector3 localPosition
        {
            get { Vector2 r = AnchorReference; return new Vector3(r.x + anchoredValue.x, r.y + anchoredValue.y, z); }
            set { Vector2 r = AnchorReference; anchoredValue = new Vector2(value.x - r.x, value.y - r.y); z = value.z; }
        }
        public Vector2 sizeDelta
        {
            get => sizeDeltaValue;
            set { sizeDeltaValue = value; NotifySize(); }
        }
        public Rect rect
        {
            get
            {
                Rect pr = ParentRect;
                float w = pr.width * (anchorMax.x - anchorMin.x) + sizeDeltaValue.x, h = pr.height * (anchorMax.y - anchorMin.y) + sizeDeltaValue.y;
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }
        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
            set { Vector2 d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
            set { Vector2 d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); }
        }


        internal override void OnParentChanged() => NotifySize();
        /// <summary>Sends OnRectTransformDimensionsChange to the scripts on this rectangle and the rectangles sized from it.</summary>
        internal void NotifySize()
        {
            if (gameObjectRef == null) return;
            foreach (var t in SelfAndDescendants().OfType<RectTransform>().ToList())
                foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().Where(m => m.awoken && m.gameObject.activeInHierarchy).ToList())
                    Engine.Send(mb, "OnRectTransformDimensionsChange");
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>Turns a screen point into a point in the rectangle's local space (screen-space overlay: world and screen are the same).</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // With a camera, Unity casts a ray through the point onto the rectangle's plane and
            // returns false when it misses; this stub converts the point with the camera's
            // ScreenToWorldPoint and always returns true.
            Vector3 world = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
    }
}
