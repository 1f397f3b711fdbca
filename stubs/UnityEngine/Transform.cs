// Stand-in for UnityEngine.Transform and RectTransform: position is the parent's position plus
// localPosition (parent rotation and scale are not composed); euler angles are kept in [0,360).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Vector3 localPositionValue;
        Vector3 localEulerValue;
        Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localScale = Vector3.one;

        public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }

        public Vector3 position
        {
            get { return parentValue == null ? localPositionValue : parentValue.position + localPositionValue; }
            set { localPositionValue = parentValue == null ? value : value - parentValue.position; }
        }

        public Vector3 localEulerAngles { get { return localEulerValue; } set { localEulerValue = Wrap(value); } }

        public Vector3 eulerAngles
        {
            get { return parentValue == null ? localEulerValue : Wrap(parentValue.eulerAngles + localEulerValue); }
            set { localEulerAngles = parentValue == null ? value : value - parentValue.eulerAngles; }
        }

        public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }
        public Quaternion localRotation { get { return Quaternion.Euler(localEulerValue); } set { localEulerAngles = value.eulerAngles; } }

        static Vector3 Wrap(Vector3 v) { return new Vector3(Mathf.Repeat(v.x, 360f), Mathf.Repeat(v.y, 360f), Mathf.Repeat(v.z, 360f)); }

        public Transform parent { get { return parentValue; } set { SetParent(value, true); } }

        public Transform root { get { Transform t = this; while (t.parentValue != null) t = t.parentValue; return t; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            Vector3 worldEuler = eulerAngles;
            Adopt(newParent);
            if (worldPositionStays)
            {
                position = world;
                eulerAngles = worldEuler;
            }
            Engine.Refresh(gameObject);
        }

        internal void Adopt(Transform newParent)
        {
            if (parentValue != null) parentValue.children.Remove(this);
            else Engine.RemoveRoot(gameObject);
            parentValue = newParent;
            if (newParent != null) newParent.children.Add(this);
            else Engine.AddRoot(gameObject);
        }

        internal void Detach()
        {
            if (parentValue != null) parentValue.children.Remove(this);
            else Engine.RemoveRoot(gameObject);
            parentValue = null;
        }

        internal virtual void CopyFrom(Transform other)
        {
            localPositionValue = other.localPositionValue;
            localEulerValue = other.localEulerValue;
            localScale = other.localScale;
        }

        /// <summary>
        /// A root transform is left where it is, where Unity moves it first among the scene's
        /// roots.
        /// </summary>
        public void SetAsFirstSibling()
        {
            List<Transform> list = parentValue != null ? parentValue.children : null;
            if (list == null) return;
            list.Remove(this);
            list.Insert(0, this);
        }

        /// <summary>
        /// Adds the angles to the local Euler angles, where Unity composes the rotations about the
        /// object's own axes.
        /// </summary>
        public void Rotate(Vector3 eulers) { localEulerAngles = localEulerValue + eulers; }

        /// <summary>
        /// Adds to the local position without turning the step by the rotation, where Unity moves
        /// along the object's own axes by default.
        /// </summary>
        public void Translate(Vector3 translation) { localPosition = localPositionValue + translation; }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
            float pitch = -Mathf.Atan2(d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
            eulerAngles = new Vector3(pitch, yaw, 0f);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin;
        public Vector2 offsetMax;

        // Anchors are taken as centred, so the anchored position is the local x and y.
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            if (other is RectTransform r)
            {
                offsetMin = r.offsetMin;
                offsetMax = r.offsetMax;
            }
        }
    }
}
