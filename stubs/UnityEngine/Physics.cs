// Stand-in for Unity's 2D physics, kept plain: bodies move by their velocity under gravity, box
// colliders block bodies and report trigger overlaps; and a 3D Rigidbody for the joystick example.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public RigidbodyType2D bodyType;
        internal Vector2? moveTarget;
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public void MovePosition(Vector2 target) => moveTarget = target;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public virtual Vector2 Size => Vector2.one;
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.localScale;
                // Rotation is ignored, so the box stays axis-aligned at the scaled size, unlike
                // Unity, whose bounds enclose the rotated shape.
                return new Bounds(transform.position + new Vector3(offset.x * s.x, offset.y * s.y),
                    new Vector3(Size.x * Mathf.Abs(s.x), Size.y * Mathf.Abs(s.y)));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public override Vector2 Size => size;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static Collider2D[] Colliders() => Engine.Live().SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToArray();

        static bool Overlap(Bounds a, Bounds b)
            => a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y;

        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            var moved = new Bounds(origin + direction.normalized * distance, size);
            var start = new Bounds(origin, size);
            // angle is ignored, only the start and end boxes are tested, and the first match in
            // list order comes back with distance 0, unlike Unity, which sweeps the whole path and
            // returns the nearest hit with its distance.
            foreach (Collider2D c in Colliders())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && !c.isTrigger && (Overlap(moved, c.bounds) || Overlap(start, c.bounds)))
                    return new RaycastHit2D { collider = c, distance = 0 };
            return default;
        }

        internal static void Step(float dt)
        {
            Collider2D[] all = Colliders();
            foreach (Rigidbody2D rb in Engine.Live().Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null).ToArray())
            {
                if (rb.destroyed || rb.bodyType == RigidbodyType2D.Static) continue;
                if (rb.bodyType == RigidbodyType2D.Dynamic) rb.velocity += gravity * rb.gravityScale * dt;
                Vector2 from = rb.position;
                Vector2 to = rb.moveTarget ?? from + rb.velocity * dt;
                rb.moveTarget = null;
                Collider2D own = rb.GetComponent<Collider2D>();
                if (own != null && !own.isTrigger && rb.bodyType == RigidbodyType2D.Dynamic)
                {
                    rb.position = new Vector2(to.x, from.y);
                    if (Blocked(own, all)) { rb.position = from; to.x = from.x; rb.velocity = new Vector2(0, rb.velocity.y); }
                    rb.position = to;
                    if (Blocked(own, all)) { rb.position = new Vector2(to.x, from.y); rb.velocity = new Vector2(rb.velocity.x, 0); }
                }
                else
                {
                    rb.position = to;
                    if (own != null && !own.isTrigger) Carry(own, to - from, all);
                }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            all = Colliders();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    // Neither collider needs a Rigidbody2D and only OnTriggerEnter2D is sent,
                    // unlike Unity, which needs a body on one of the pair and also sends
                    // OnTriggerStay2D and OnTriggerExit2D.
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !Overlap(a.bounds, b.bounds)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (MonoBehaviour mb in a.GetComponents<MonoBehaviour>()) if (!a.destroyed && !b.destroyed) Engine.Call(mb, "OnTriggerEnter2D", b);
                    foreach (MonoBehaviour mb in b.GetComponents<MonoBehaviour>()) if (!a.destroyed && !b.destroyed) Engine.Call(mb, "OnTriggerEnter2D", a);
                }
            touching = now;
        }

        static bool Blocked(Collider2D own, Collider2D[] all)
            => all.Any(c => c != own && !c.isTrigger && c.gameObject != own.gameObject && c.GetComponent<Rigidbody2D>()?.bodyType != RigidbodyType2D.Dynamic && Overlap(own.bounds, c.bounds));

        /// A moving kinematic body pushes the dynamic bodies it runs into and carries those standing on it.
        static void Carry(Collider2D mover, Vector2 delta, Collider2D[] all)
        {
            if (delta == Vector2.zero) return;
            foreach (Collider2D c in all)
            {
                Rigidbody2D body = c.GetComponent<Rigidbody2D>();
                if (c.isTrigger || body == null || body.bodyType != RigidbodyType2D.Dynamic || c.gameObject == mover.gameObject) continue;
                Bounds lowered = c.bounds;
                lowered.center -= new Vector3(0, 0.05f);
                if (Overlap(lowered, mover.bounds)) body.position += delta;
            }
        }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.VelocityChange: velocity += force; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                default: velocity += force * Time.fixedDeltaTime / mass; break;
            }
        }
    }
}
