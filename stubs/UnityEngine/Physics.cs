// Stand-in for Unity's 2D physics (Rigidbody2D, colliders, Physics2D, LayerMask), plain:
// axis-aligned boxes and circles, queries by layer, bodies moved by their velocity and gravity
// that come to rest on the top of solid ground. Contacts are not computed: the host reports them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum ForceMode2D {
		Impulse
	}

	public enum CollisionDetectionMode2D {
		Discrete, Continuous
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	/// <summary>
	/// Unlike Unity's, this hit has no conversion to bool and no point or normal: a miss shows as a
	/// null collider.
	/// </summary>
	public struct RaycastHit2D {
		public Collider2D collider;
		public float distance;
	}

	public class Collision2D {
		public Collider2D collider;
		public GameObject gameObject => collider.gameObject;
	}

	public abstract class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 offset;

		internal Vector2 center => (Vector2)transform.position + offset;
		internal Vector3 scale {
			get {
				Vector3 s = transform.lossyScale;
				return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y));
			}
		}
		internal abstract float bottom { get; }
		internal abstract bool overlapsCircle(Vector2 point, float radius);
		// Distance along the ray to this collider, or -1 when the ray misses it.
		internal abstract float raycast(Vector2 origin, Vector2 direction);
		internal abstract bool spans(float x);

		internal bool live => enabled && !destroyed && gameObject.activeInHierarchy;
		public Rigidbody2D attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody2D>() is Rigidbody2D rb)
						return rb;
				return null;
			}
		}

		internal static IEnumerable<Collider2D> all(int layerMask) => Engine.objects.ToList()
			.Where(o => (layerMask & (1 << o.layer)) != 0).SelectMany(o => o.GetComponents<Collider2D>()).Where(c => c.live);
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);

		internal Vector2 min => center - new Vector2(size.x * scale.x, size.y * scale.y) / 2;
		internal Vector2 max => center + new Vector2(size.x * scale.x, size.y * scale.y) / 2;
		internal override float bottom => min.y;
		internal override bool spans(float x) => x >= min.x && x <= max.x;

		internal override bool overlapsCircle(Vector2 point, float radius) {
			Vector2 nearest = new Vector2(Mathf.Clamp(point.x, min.x, max.x), Mathf.Clamp(point.y, min.y, max.y));
			return Vector2.Distance(nearest, point) <= radius;
		}

		internal override float raycast(Vector2 origin, Vector2 direction) {
			float near = 0, far = float.MaxValue;
			float[] o = { origin.x, origin.y }, d = { direction.x, direction.y }, lo = { min.x, min.y }, hi = { max.x, max.y };
			for (int i = 0; i < 2; i++) {
				if (d[i] == 0) {
					if (o[i] < lo[i] || o[i] > hi[i])
						return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = System.Math.Max(near, System.Math.Min(t1, t2));
				far = System.Math.Min(far, System.Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;

		internal float worldRadius => radius * System.Math.Max(scale.x, scale.y);
		internal override float bottom => center.y - worldRadius;
		internal override bool spans(float x) => Mathf.Abs(x - center.x) <= worldRadius;
		internal override bool overlapsCircle(Vector2 point, float r) => Vector2.Distance(point, center) <= r + worldRadius;

		internal override float raycast(Vector2 origin, Vector2 direction) {
			Vector2 m = origin - center;
			float b = m.x * direction.x + m.y * direction.y;
			float c = m.x * m.x + m.y * m.y - worldRadius * worldRadius;
			if (c <= 0)
				return 0;
			float disc = b * b - c;
			return b > 0 || disc < 0 ? -1 : -b - System.MathF.Sqrt(disc);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		public bool isKinematic;
		/// <summary>
		/// Only stored: simulate moves every body the same way whatever the mode, whereas Unity's
		/// Continuous mode keeps fast bodies from passing through colliders.
		/// </summary>
		public CollisionDetectionMode2D collisionDetectionMode;
		private const float gravity = -9.81f;
		// How far a body may stand in the ground and still be put back on its top.
		private const float sinkTolerance = 0.1f;

		// An impulse: the body's mass is 1.
		public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;

		// One fixed step for every body: gravity, then the move, then rest on the ground beneath.
		internal static void simulate(float dt) {
			foreach (Rigidbody2D rb in Engine.objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Rigidbody2D>())) {
				if (rb.isKinematic) {
					rb.transform.position += (Vector3)(rb.velocity * dt);
					continue;
				}
				rb.velocity.y += gravity * rb.gravityScale * dt;
				List<Collider2D> own = rb.colliders();
				float before = own.Count > 0 ? own.Min(c => c.bottom) : rb.transform.position.y;
				rb.transform.position += (Vector3)(rb.velocity * dt);
				if (own.Count == 0 || rb.velocity.y > 0)
					continue;
				float after = own.Min(c => c.bottom);
				// Only the tops of box colliders stop a body, and only while it falls: walls,
				// ceilings and circles let it pass, unlike Unity, where any solid collider blocks
				// a dynamic body. Example: the lowest bottom is 1.05 before the step and 0.9 after
				// it, and a ground top of 1.0 lies in (0.9, 1.15]. The body is raised by 0.1 and
				// its fall stops.
				float[] tops = Collider2D.all(~0).Where(g => !g.isTrigger && g.attachedRigidbody != rb && g is BoxCollider2D && own.Any(c => c.spans(g.center.x) || g.spans(c.center.x)))
					.Select(g => ((BoxCollider2D)g).max.y).Where(top => top <= before + sinkTolerance && top > after).ToArray();
				if (tops.Length > 0) {
					rb.transform.position += new Vector3(0, tops.Max() - after);
					rb.velocity.y = 0;
				}
			}
		}

		private List<Collider2D> colliders() => gameObject.GetComponentsInChildren().Where(c => !c.isTrigger && c.live && c.attachedRigidbody == this).ToList();
	}

	public static class Physics2D {
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			RaycastHit2D hit = new RaycastHit2D();
			float best = float.MaxValue;
			Vector2 dir = direction / direction.magnitude;
			foreach (Collider2D c in Collider2D.all(layerMask)) {
				float d = c.raycast(origin, dir);
				if (d >= 0 && d <= distance && d < best) {
					best = d;
					hit = new RaycastHit2D { collider = c, distance = d };
				}
			}
			return hit;
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
			Collider2D.all(layerMask).FirstOrDefault(c => c.overlapsCircle(point, radius));
	}

	internal static class ColliderSearch {
		internal static IEnumerable<Collider2D> GetComponentsInChildren(this GameObject g) =>
			g.GetComponents<Collider2D>().Concat(g.transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren()));
	}
}
