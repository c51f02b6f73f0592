// Stand-in for the Unity engine: Transform (the parent chain and world values) and RectTransform.
using System.Collections.Generic;

namespace UnityEngine {
    public class Transform : Component {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>Setting it keeps the world position, rotation and scale, as in Unity.</summary>
        public Transform parent {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public void SetParent(Transform newParent) {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            Link(newParent);
            position = worldPosition;
            rotation = worldRotation;
            Vector3 parentScale = newParent is null ? Vector3.one : newParent.lossyScale;
            localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
            Host.AwakeTree(gameObject);
        }

        /// <summary>Changes the parent without touching the local values.</summary>
        internal void Link(Transform newParent) {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Vector3 position {
            get { return parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation {
            get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        /// <summary>The world scale, ignoring the skew that rotated parents would give.</summary>
        public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        /// <summary>Setting it turns the object so that its forward is that direction.</summary>
        public Vector3 forward {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        internal Vector3 TransformPoint(Vector3 point) {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentTransform is null ? inParent : parentTransform.TransformPoint(inParent);
        }

        internal Vector3 InverseTransformPoint(Vector3 point) {
            Vector3 inParent = parentTransform is null ? point : parentTransform.InverseTransformPoint(point);
            Vector3 p = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        public void LookAt(Transform target) {
            Vector3 direction = target.position - position;
            if (direction.sqrMagnitude > 0f) {
                rotation = Quaternion.LookRotation(direction);
            }
        }

        /// <summary>A direct child by name, active or not; "a/b" walks down.</summary>
        public Transform Find(string path) {
            Transform found = this;
            foreach (string part in path.Split('/')) {
                found = found.children.Find(child => child.name == part);
                if (found is null) {
                    return null;
                }
            }
            return found;
        }

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws its own exception for a child out of bounds.
        /// </summary>
        public Transform GetChild(int index) => children[index];

        public int childCount => children.Count;

        public void DetachChildren() {
            foreach (Transform child in children.ToArray()) {
                child.parent = null;
            }
        }
    }

    /// <summary>A component of its own here, beside the object's Transform.</summary>
    public sealed class RectTransform : Component {
        public Vector2 sizeDelta { get; set; }
    }
}
