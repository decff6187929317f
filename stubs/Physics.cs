// Stand-in for the Unity engine, not Unity's code: box colliders, triggers, raycasts and cameras.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        internal virtual Vector3 extents => Vector3.zero;
        internal Vector3 min => transform.position - extents;
        internal Vector3 max => transform.position + extents;

        internal bool Overlaps(Collider other)
        {
            for (int i = 0; i < 3; i++)
                if (min[i] > other.max[i] || other.min[i] > max[i]) return false;
            return true;
        }
    }

    /// <summary>An axis-aligned box of the given size, centred on its object.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
        internal override Vector3 extents => size * 0.5f;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest active collider along the ray; one that the ray starts inside is not hit.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (Collider c in Engine.Colliders())
            {
                float near = float.MinValue, far = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i];
                    if (MathF.Abs(d) < 1e-7f)
                    {
                        if (o < c.min[i] || o > c.max[i]) far = float.MinValue;
                        continue;
                    }
                    float a = (c.min[i] - o) / d, b = (c.max[i] - o) / d;
                    near = MathF.Max(near, MathF.Min(a, b));
                    far = MathF.Min(far, MathF.Max(a, b));
                }
                if (near > 0f && near <= far && near < hitInfo.distance) hitInfo = new RaycastHit { collider = c, distance = near };
            }
            return hitInfo.collider != null;
        }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    /// <summary>A perspective camera looking along its transform's forward (+z) axis.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        private float PixelScale => MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) / (Screen.height * 0.5f);

        public Ray ScreenPointToRay(Vector3 pos)
        {
            var local = new Vector3((pos.x - Screen.width * 0.5f) * PixelScale, (pos.y - Screen.height * 0.5f) * PixelScale, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }

        /// <summary>Pixels from the bottom left; z is the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x / local.z / PixelScale + Screen.width * 0.5f, local.y / local.z / PixelScale + Screen.height * 0.5f, local.z);
        }
    }
}
