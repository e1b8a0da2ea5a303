// Stand-in for the Unity engine: touches, the camera and 2D raycasts against box colliders.
using System;

namespace UnityEngine
{
    public enum TouchPhase { Ended }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>The touches that the host set for this frame.</summary>
    public static class Input
    {
        public static Touch[] touches => Engine.touches;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public class Camera : Component
    {
        public static Camera main => FindObjectOfType<Camera>();

        /// <summary>Screen and world are one to one.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    /// <summary>A box of this size, centred on its object's position.</summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider?.transform;
    }

    public static class Physics2D
    {
        /// <summary>Hits the first active collider whose box holds the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (GameObject hit in Engine.Objects)
            {
                Collider2D box = hit.GetComponent<Collider2D>();
                if (box != null && hit.activeInHierarchy
                    && Math.Abs(origin.x - hit.transform.position.x) <= box.size.x / 2
                    && Math.Abs(origin.y - hit.transform.position.y) <= box.size.y / 2)
                    return new RaycastHit2D { collider = box };
            }
            return new RaycastHit2D();
        }
    }
}
