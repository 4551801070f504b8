// A plain stand-in of the Unity engine (UnityEngine): a camera that maps one screen pixel to one
// world unit, and rays cast against box colliders. Not Unity's code.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Looks along +z from its own position; screen x and y are world x and y.
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// The first camera in the scene.
        /// </summary>
        public static Camera main
        {
            get { return (Camera)FindObjectOfType(typeof(Camera)); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
        }

        /// <summary>
        /// The screen point of a world point; z is its distance in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x, position.y, position.z - transform.position.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    /// <summary>
    /// A box, its centre and size in its object's own space, so it turns with the object.
    /// </summary>
    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size;

        /// <summary>
        /// How far along the ray it enters the box, or infinity when it misses.
        /// </summary>
        internal float Distance(Ray ray)
        {
            Quaternion back = Quaternion.Inverse(transform.rotation);
            Vector3 origin = back * (ray.origin - transform.position) - center;
            Vector3 direction = back * ray.direction;
            float near = 0;
            float far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float half = size[i] / 2;
                if (direction[i] == 0)
                {
                    if (Math.Abs(origin[i]) > half)
                    {
                        return float.PositiveInfinity;
                    }
                    continue;
                }
                float t1 = (-half - origin[i]) / direction[i];
                float t2 = (half - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : float.PositiveInfinity;
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Finds the nearest box collider that the ray enters within maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = float.PositiveInfinity;
            foreach (BoxCollider box in GameObject.LiveComponents().OfType<BoxCollider>())
            {
                float distance = box.Distance(ray);
                if (distance <= maxDistance && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.transform = box.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }
}
