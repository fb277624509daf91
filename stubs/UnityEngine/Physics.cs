// Stand-in for Unity's plain physics and cameras: rays against enabled BoxColliders (axis-aligned
// boxes from centre, size and scale), Rigidbody moving by its velocity once a frame, and
// CharacterController.Move, which lands on the top of a solid BoxCollider below it. No collision
// detection beyond that; the host sends trigger messages itself.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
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

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float d;
            if (!enabled || !gameObject.activeInHierarchy || !Intersect(ray, out d) || d > maxDistance) return false;
            hitInfo.collider = this; hitInfo.distance = d;
            return true;
        }

        internal virtual bool Intersect(Ray ray, out float distance) { distance = 0f; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.position + Vector3.Scale(s, center);
            Vector3 h = Vector3.Scale(s, size) * 0.5f;
            h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
            min = c - h; max = c + h;
        }

        internal override bool Intersect(Ray ray, out float distance)
        {
            Vector3 min, max;
            WorldBox(out min, out max);
            float near = 0f, far = float.MaxValue;
            distance = 0f;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2)); far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            // A ray that starts inside the box hits here at distance 0, whereas Unity's raycasts
            // don't detect a collider the ray starts inside.
            distance = near;
            return true;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            bool hit = false;
            // Only BoxColliders are tested and no layer is skipped, whereas Unity's default mask
            // leaves out Ignore Raycast.
            foreach (GameObject go in Host.Objects())
                foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                {
                    RaycastHit h;
                    if (box.Raycast(ray, out h, maxDistance) && (!hit || h.distance < hitInfo.distance)) { hitInfo = h; hit = true; }
                }
            return hit;
        }

        internal static void Simulate()
        {
            // No gravity: a body moves only by its velocity, while a Unity Rigidbody falls under
            // gravity by default.
            foreach (GameObject go in Host.Objects())
                if (go.activeInHierarchy)
                    foreach (Rigidbody body in go.GetComponents<Rigidbody>())
                        go.transform.position += body.velocity * Time.deltaTime;
        }
    }

    public enum ForceMode { VelocityChange = 2 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        // Moves by the motion; a downward move stops on the top of a solid BoxCollider under it.
        public void Move(Vector3 motion)
        {
            Vector3 from = transform.position, to = from + motion;
            isGrounded = false;
            // Unity's controller is blocked on every side; here sideways and upward moves pass
            // through everything, and only landing on a box top sets isGrounded.
            if (motion.y <= 0f)
            {
                foreach (GameObject go in Host.Objects())
                    foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                    {
                        if (!box.enabled || box.isTrigger || !go.activeInHierarchy || go == gameObject) continue;
                        Vector3 min, max;
                        box.WorldBox(out min, out max);
                        if (to.x < min.x || to.x > max.x || to.z < min.z || to.z > max.z) continue;
                        if (from.y >= max.y - 1e-3f && to.y <= max.y) { to.y = max.y; isGrounded = true; }
                    }
            }
            transform.position = to;
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public int cullingMask = -1;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // The enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.Objects())
                    if (go.activeInHierarchy && go.tag == "MainCamera")
                        foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) return c;
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float nx = pos.x / Screen.width * 2f - 1f, ny = pos.y / Screen.height * 2f - 1f;
            Transform t = transform;
            if (orthographic)
                return new Ray(t.position + t.right * (nx * orthographicSize * aspect) + t.up * (ny * orthographicSize), t.forward);
            float k = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Ray(t.position, t.forward + t.right * (nx * k * aspect) + t.up * (ny * k));
        }

        // Host-facing: the screen point a world position shows at, to aim a click.
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (world - t.position);
            float nx, ny;
            if (orthographic) { nx = local.x / (orthographicSize * aspect); ny = local.y / orthographicSize; }
            else
            {
                float k = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                nx = local.x / (local.z * k * aspect); ny = local.y / (local.z * k);
            }
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, local.z);
        }
    }
}
