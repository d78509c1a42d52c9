// Stand-in for the Unity engine (UnityEngine): Transform, the object's pose in its hierarchy.
// Not Unity's code: world pose = the parent's pose applied to the local one (no scale).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.rotation * localPosition + _parent.position; }
            set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        /// <summary>Setting the parent keeps the world pose, as in Unity.</summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                bool was = gameObject.activeInHierarchy;
                Adopt(value);
                position = p;
                rotation = r;
                if (!was) Engine.Wake(gameObject);
            }
        }

        internal void Adopt(Transform parent)
        {
            if (_parent != null) _parent.children.Remove(this);
            _parent = parent;
            if (parent != null) parent.children.Add(this);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        /// <summary>Turns the forward axis toward the point, keeping the world up.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            double flat = System.Math.Sqrt(d.x * d.x + d.z * d.z);
            float pitch = (float)(-System.Math.Atan2(d.y, flat) * 180 / System.Math.PI);
            float yaw = (float)(System.Math.Atan2(d.x, d.z) * 180 / System.Math.PI);
            rotation = Quaternion.Euler(pitch, yaw, 0);
        }

        /// <summary>A direct child by name, active or not.</summary>
        public Transform FindChild(string name)
        {
            foreach (Transform child in children)
                if (child.name == name) return child;
            return null;
        }
    }
}
