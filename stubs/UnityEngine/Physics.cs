// Stand-in for Unity's physics and camera: rays against sphere and box colliders, rigid bodies
// moved on the fixed step, hinge joints that hold until broken, a perspective camera. Plain and
// written from Unity's documented behaviour, not from its code.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, VelocityChange }

    public class Collider : Component
    {
        public bool enabled = true;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal virtual bool Hit(Ray ray, out float distance) { distance = 0; return false; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override bool Hit(Ray ray, out float distance)
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            Vector3 oc = ray.origin - transform.TransformPoint(center);
            float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r, disc = b * b - c;
            distance = 0;
            if (disc < 0) return false;
            float sq = (float)Math.Sqrt(disc);
            // A ray starting inside the sphere reports its exit point, unlike Unity, whose
            // Physics.Raycast does not detect colliders that contain the ray's origin.
            distance = -b - sq >= 0 ? -b - sq : -b + sq;
            return distance >= 0;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override bool Hit(Ray ray, out float distance)
        {
            Quaternion inv = Quaternion.Inverse(transform.rotation);
            Vector3 o = inv * (ray.origin - transform.TransformPoint(center)), d = inv * ray.direction;
            Vector3 half = Vector3.Scale(transform.lossyScale, size) * 0.5f;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float h = Math.Abs(i == 0 ? half.x : i == 1 ? half.y : half.z);
                if (Math.Abs(di) < 1e-8f) { if (oi < -h || oi > h) return false; continue; }
                float t1 = (-h - oi) / di, t2 = (h - oi) / di;
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            if (tmax < tmin || tmax < 0) return false;
            // As with the sphere, an origin inside the box gives the exit distance, where Unity
            // reports no hit.
            distance = tmin >= 0 ? tmin : tmax;
            return true;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
        public Transform transform => collider?.transform;
    }

    public struct LayerMask
    {
        public static int NameToLayer(string layerName) => Host.Layers.TryGetValue(layerName, out int l) ? l : -1;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            float best = maxDistance;
            bool found = false;
            foreach (var c in Host.FindObjects<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Hit(ray, out float d) && d <= best)
                {
                    best = d;
                    found = true;
                    hitInfo = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c };
                }
            }
            return found;
        }

        internal static void Step(float dt)
        {
            foreach (var body in Host.FindObjects<Rigidbody>().ToList())
            {
                var joint = body.GetComponent<HingeJoint>();
                if (joint != null)
                {
                    // A joint with a positive breakForce freezes the body in place, dropping its
                    // velocity and any queued force, and it never breaks under load. A breakForce
                    // of zero or below breaks it on the next step. Unity's hinge instead lets the
                    // body swing about the axis and breaks only when the joint force exceeds
                    // breakForce.
                    if (joint.breakForce > 0) { body.pending = body.velocity = Vector3.zero; continue; }
                    Object.Destroy(joint);
                    Host.SendTo(body.gameObject, "OnJointBreak");
                }
                if (body.isKinematic) { body.pending = Vector3.zero; continue; }
                if (body.useGravity) body.velocity += gravity * dt;
                body.velocity += body.pending / body.mass * dt;
                body.pending = Vector3.zero;
                // Bodies move straight along their velocity without meeting any collider, unlike
                // Unity, where rigid bodies collide and stop.
                body.position += body.velocity * dt;
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true;
        public bool isKinematic;
        internal Vector3 pending;
        public Vector3 position { get => transform.position; set => transform.position = value; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force) pending += force;
            else if (!isKinematic) velocity += force;
        }
    }

    public class HingeJoint : Component
    {
        public Vector3 anchor;
        public float breakForce = float.PositiveInfinity;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;

        public static Camera main => Host.FindObjects<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
        public static Camera current { get; internal set; }

        float Tan => (float)Math.Tan(fieldOfView * Math.PI / 360);
        float Aspect => (float)Screen.width / Screen.height;

        public Ray ViewportPointToRay(Vector3 p)
        {
            Vector3 local = new Vector3((2 * p.x - 1) * Tan * Aspect, (2 * p.y - 1) * Tan, 1);
            return new Ray(transform.position + transform.rotation * (local * nearClipPlane), transform.rotation * local);
        }
        public Ray ScreenPointToRay(Vector3 p) => ViewportPointToRay(new Vector3(p.x / Screen.width, p.y / Screen.height, 0));

        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            if (Math.Abs(l.z) < 1e-6f) l.z = 1e-6f;
            return new Vector3((l.x / (l.z * Tan * Aspect) + 1) / 2, (l.y / (l.z * Tan) + 1) / 2, l.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 v = WorldToViewportPoint(world);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float vx = p.x / Screen.width, vy = p.y / Screen.height;
            Vector3 local = new Vector3((2 * vx - 1) * Tan * Aspect * p.z, (2 * vy - 1) * Tan * p.z, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) =>
            cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);

        /// <summary>The point where the screen ray meets the rectangle's plane (a screen-space
        /// canvas without a camera lies on the screen, one unit a pixel).</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = screenPoint;
            if (cam == null || IsOverlay(rect)) return true;
            Ray ray = cam.ScreenPointToRay(screenPoint);
            Vector3 n = rect.rotation * Vector3.forward;
            float den = Vector3.Dot(n, ray.direction);
            if (Math.Abs(den) < 1e-6f) return false;
            float t = Vector3.Dot(rect.position - ray.origin, n) / den;
            worldPoint = ray.GetPoint(t);
            return t >= 0;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            bool ok = ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out var world);
            localPoint = rect.InverseTransformPoint(world);
            return ok;
        }

        static bool IsOverlay(RectTransform rect)
        {
            var canvas = rect.GetComponentInParent<Canvas>();
            return canvas != null && canvas.renderMode == RenderMode.ScreenSpaceOverlay;
        }
    }
}
