// Stand-in for the Unity engine (UnityEngine), not the engine itself: Transform with its parent
// chain, RectTransform for UI objects on an overlay canvas, and the screen-to-world helper.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Quaternion rotationInParent = Quaternion.identity;
        Vector3? eulerAsSet;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                bool was = gameObject.activeInHierarchy;
                parentTransform?.children.Remove(this);
                // Local position and rotation stay as they are, so the world pose follows the new
                // parent. Unity's parent setter keeps the world position, rotation and scale
                // instead.
                parentTransform = value;
                value?.children.Add(this);
                if (was != gameObject.activeInHierarchy)
                    gameObject.HierarchyChanged(!was);
            }
        }

        public Transform GetChild(int index) => children[index];

        public Quaternion localRotation
        {
            get => rotationInParent;
            set { rotationInParent = value; eulerAsSet = null; }
        }

        /// <summary>Reads back what was last written, each angle in 0..360, as the engine keeps it.</summary>
        public Vector3 localEulerAngles
        {
            get => eulerAsSet ?? rotationInParent.eulerAngles;
            set
            {
                rotationInParent = Quaternion.Euler(value);
                eulerAsSet = new Vector3(Quaternion.Wrap(value.x), Quaternion.Wrap(value.y), Quaternion.Wrap(value.z));
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.ToWorld(localPosition);
            set => localPosition = parent == null ? value : parent.ToLocal(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        Vector3 ToWorld(Vector3 point)
        {
            var inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parent == null ? inParent : parent.ToWorld(inParent);
        }

        Vector3 ToLocal(Vector3 point)
        {
            var offset = Quaternion.Inverse(localRotation) * ((parent == null ? point : parent.ToLocal(point)) - localPosition);
            return new Vector3(offset.x / localScale.x, offset.y / localScale.y, offset.z / localScale.z);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            var turn = Quaternion.Euler(xAngle, yAngle, zAngle);
            if (relativeTo == Space.Self)
                localRotation = localRotation * turn;
            else
                rotation = turn * rotation;
        }
    }

    /// <summary>Anchors sit on the parent's pivot, so the anchored position is the local x and y.</summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>Overlay canvas: screen pixels are world units, so the point lands on the rectangle's plane.</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            // Ignores cam and the rectangle's rotation and always returns true, while Unity
            // intersects the screen ray with the rectangle's plane and returns false when it
            // misses.
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
    }
}
