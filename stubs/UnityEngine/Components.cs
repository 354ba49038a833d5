// Stand-in for Unity's built-in components: Camera (perspective over Screen's size), colliders and
// Physics queries in world space, Rigidbody, Animator (keeps its parameters), ParticleSystem (plays
// for its duration), AudioSource, renderers (rendering does nothing) and NavMeshAgent (moves straight
// to its destination).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public int cullingMask = -1;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.LiveObjects())
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        float HalfHeight(float depth) { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * depth; }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = HalfHeight(p.z);
            Vector3 local = new Vector3((2 * p.x / Screen.width - 1) * h * Aspect, (2 * p.y / Screen.height - 1) * h, p.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfHeight(local.z);
            return new Vector3((local.x / (h * Aspect) + 1) * Screen.width / 2, (local.y / h + 1) * Screen.height / 2, local.z);
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, 1));
            // The ray starts at the camera's own position, while Unity's ScreenPointToRay starts
            // it on the near clip plane.
            return new Ray(transform.position, near - transform.position);
        }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        internal virtual bool Raycast(Ray ray, out float distance) { distance = 0; return false; }
        internal virtual bool Overlaps(Vector3 point, float radius) { return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        // The box is tested in its own space, so rotation and scale are honoured.
        internal override bool Raycast(Ray ray, out float distance)
        {
            distance = 0;
            Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, hh = { size.x / 2, size.y / 2, size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-9) { if (Math.Abs(oo[i]) > hh[i]) return false; continue; }
                float t1 = (-hh[i] - oo[i]) / dd[i], t2 = (hh[i] - oo[i]) / dd[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            if (tmax < tmin || tmax < 0) return false;
            // A ray whose origin lies inside the box hits here at distance 0, whereas Unity's
            // Physics.Raycast ignores colliders that contain the origin.
            distance = Vector3.Distance(ray.origin, transform.TransformPoint(center + o + d * Math.Max(tmin, 0)));
            return true;
        }
        internal override bool Overlaps(Vector3 point, float radius)
        {
            Vector3 p = transform.InverseTransformPoint(point) - center;
            Vector3 s = transform.lossyScale;
            Vector3 q = new Vector3(Mathf.Clamp(p.x, -size.x / 2, size.x / 2), Mathf.Clamp(p.y, -size.y / 2, size.y / 2), Mathf.Clamp(p.z, -size.z / 2, size.z / 2));
            return Vector3.Scale(p - q, s).magnitude <= radius;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }

        internal override bool Raycast(Ray ray, out float distance)
        {
            Vector3 c = transform.TransformPoint(center);
            float r = WorldRadius;
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction);
            float disc = b * b - (Vector3.Dot(oc, oc) - r * r);
            distance = 0;
            if (disc < 0) return false;
            float t = -b - (float)Math.Sqrt(disc);
            // From inside the sphere the far intersection is taken, so a ray starting within it
            // still hits here, which Unity's Physics.Raycast does not report.
            if (t < 0) t = -b + (float)Math.Sqrt(disc);
            if (t < 0) return false;
            distance = t;
            return true;
        }
        internal override bool Overlaps(Vector3 point, float r)
        {
            return Vector3.Distance(point, transform.TransformPoint(center)) <= r + WorldRadius;
        }
    }

    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        static IEnumerable<Collider> Colliders(int layerMask)
        {
            foreach (Component c in Host.LiveComponents())
                if (c is Collider col && col.enabled && col.gameObject.activeInHierarchy && (layerMask & (1 << col.gameObject.layer)) != 0)
                    yield return col;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            foreach (Collider col in Colliders(layerMask))
            {
                float d;
                if (col.Raycast(ray, out d) && d <= maxDistance && d < best)
                {
                    best = d;
                    hitInfo = new RaycastHit { collider = col, distance = d, point = ray.GetPoint(d) };
                }
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider col in Colliders(~0)) if (col.Overlaps(position, radius)) list.Add(col);
            return list.ToArray();
        }
    }

    [Flags]
    public enum RigidbodyConstraints { None = 0 }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        public Vector3 velocity;

        // The push of an explosion, with the force falling off over its radius, becomes velocity.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 d = transform.position - explosionPosition;
            float falloff = 1 - Mathf.Clamp01(d.magnitude / explosionRadius);
            // The force goes straight into velocity with no mass. For example, force 10 and radius
            // 5 on a body 2.5 away adds 5 along the push, while Unity applies it as a force that
            // mass divides.
            velocity += d.normalized * explosionForce * falloff;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        /// <summary>
        /// A trigger stays true until ResetTrigger, since nothing here consumes it, unlike a Unity
        /// Animator, which clears it when a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters[name] = false; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool b && b; }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
        float played;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; played = 0; }
        public void Stop() { isPlaying = false; }
        internal override void EngineUpdate(float deltaTime)
        {
            if (!isPlaying) return;
            played += deltaTime;
            if (played >= duration) isPlaying = false;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Nothing here ends playback, so isPlaying stays true even for a non-looping clip, which
        /// Unity clears when the clip finishes.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
    }

    public class Renderer : Component
    {
        public Material material;
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class LineRenderer : Renderer
    {
        public float startWidth = 1, endWidth = 1;
        readonly List<Vector3> positions = new List<Vector3>();
        public int positionCount
        {
            get { return positions.Count; }
            set { while (positions.Count < value) positions.Add(Vector3.zero); if (positions.Count > value) positions.RemoveRange(value, positions.Count - value); }
        }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        public Vector3 destination { get; private set; }
        bool hasPath;
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }
        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, destination) : 0; } }
        internal override void EngineUpdate(float deltaTime)
        {
            // The agent moves straight toward its destination at full speed, with no NavMesh,
            // acceleration or stopping distance, unlike Unity's pathfinding agent.
            if (hasPath && !isStopped) transform.position = Vector3.MoveTowards(transform.position, destination, speed * deltaTime);
        }
    }
}
