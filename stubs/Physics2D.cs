// Stand-in for Unity's 2D physics, kept plain: bodies get gravity and forces and move by their
// velocity unless a joint holds them; every collider is a circle of its radius; overlaps send the
// trigger and collision messages; bodies pass through each other.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
		internal Vector2 force;
		public void AddForce(Vector2 addedForce) => force += addedForce;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		// CircleCollider2D's own member in Unity; every shape here is a circle of this radius.
		public float radius = 0.5f;
	}

	public sealed class CircleCollider2D : Collider2D
	{
	}

	public sealed class CapsuleCollider2D : Collider2D
	{
	}

	public sealed class HingeJoint2D : Behaviour
	{
	}

	public sealed class DistanceJoint2D : Behaviour
	{
	}

	public sealed class Collision2D
	{
		public GameObject gameObject { get; internal set; }
	}

	// The 3D collision; no 3D physics runs here, so it is never sent.
	public sealed class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public float distance;
	}

	public static class Physics2D
	{
		internal static readonly Vector2 gravity = new Vector2(0, -9.81f);
		internal static double accumulated;
		// Overlapping pairs of the last step, with whether they touched as triggers.
		internal static readonly Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

		static IEnumerable<T> Live<T>() where T : Component => Engine.objects
			.Where(o => o.activeInHierarchy && !o.isPrefab).SelectMany(o => o.components.OfType<T>());

		internal static void Step()
		{
			float dt = Time.fixedDeltaTime;
			foreach (Rigidbody2D body in Live<Rigidbody2D>().ToList())
			{
				bool held = body.GetComponent<HingeJoint2D>()?.enabled == true || body.GetComponent<DistanceJoint2D>()?.enabled == true;
				if (!held)
				{
					body.velocity += (gravity * body.gravityScale + body.force) * dt;
					body.transform.position += (Vector3)(body.velocity * dt);
				}
				body.force = new Vector2(0, 0);
			}
			List<Collider2D> colliders = Live<Collider2D>().Where(c => c.enabled).ToList();
			var now = new Dictionary<(Collider2D, Collider2D), bool>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject != b.gameObject && Overlap(a, b)
						&& (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null))
					{
						now[(a, b)] = a.isTrigger || b.isTrigger;
					}
				}
			}
			var messages = new List<(Collider2D, Collider2D, bool, string)>();
			foreach (var pair in contacts)
			{
				if (!now.TryGetValue(pair.Key, out bool trigger) || trigger != pair.Value)
				{
					messages.Add((pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit"));
				}
			}
			foreach (var pair in now)
			{
				bool known = contacts.TryGetValue(pair.Key, out bool trigger) && trigger == pair.Value;
				messages.Add((pair.Key.Item1, pair.Key.Item2, pair.Value, known ? "Stay" : "Enter"));
			}
			contacts.Clear();
			foreach (var pair in now)
			{
				contacts[pair.Key] = pair.Value;
			}
			foreach (var (a, b, trigger, phase) in messages)
			{
				Send(a, b, trigger, phase);
				Send(b, a, trigger, phase);
			}
		}

		static void Send(Collider2D to, Collider2D other, bool trigger, string phase)
		{
			if (!to.gameObject.destroyed && !other.gameObject.destroyed)
			{
				to.gameObject.Send(trigger ? "OnTrigger" + phase + "2D" : "OnCollision" + phase + "2D",
					trigger ? (object)other : new Collision2D { gameObject = other.gameObject });
			}
		}

		static bool Overlap(Collider2D a, Collider2D b) =>
			Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;

		// Every collider circle that the segment crosses, nearest first, with the distance from the
		// start to where the segment enters it.
		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end)
		{
			var hits = new List<RaycastHit2D>();
			Vector2 d = end - start;
			float length = d.magnitude;
			foreach (Collider2D c in Live<Collider2D>().Where(c => c.enabled))
			{
				Vector2 f = start - (Vector2)c.transform.position;
				float b = f.x * d.x + f.y * d.y, cc = f.x * f.x + f.y * f.y - c.radius * c.radius;
				if (cc <= 0)
				{
					hits.Add(new RaycastHit2D { collider = c, distance = 0 });
					continue;
				}
				float discriminant = b * b - length * length * cc;
				if (length == 0 || discriminant < 0)
				{
					continue;
				}
				float t = (-b - (float)Math.Sqrt(discriminant)) / (length * length);
				if (t >= 0 && t <= 1)
				{
					hits.Add(new RaycastHit2D { collider = c, distance = t * length });
				}
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}
}
