// Stand-in for the Unity engine (not the real engine): 2D colliders and the enter messages of triggers and
// collisions. No bodies, forces or blocking: boxes are only tested for overlap.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		internal virtual Vector2 Size => Vector2.zero;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal override Vector2 Size => size;
	}

	public class Collision2D
	{
		/// <summary>The other object's collider.</summary>
		public Collider2D collider { get; }
		public GameObject gameObject => collider.gameObject;

		internal Collision2D(Collider2D collider) { this.collider = collider; }
	}

	public static class Physics2D
	{
		/// <summary>Pairs that overlapped at the previous step.</summary>
		internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>After each FixedUpdate: enabled colliders of active objects whose boxes (position + offset, size)
		/// begin to overlap send OnTriggerEnter2D when either is a trigger, else OnCollisionEnter2D, to both objects.
		/// A pair that parts, or whose collider is off or inactive, is forgotten and can enter again.</summary>
		internal static void Step()
		{
			var cols = new List<Collider2D>();
			foreach (var go in EngineHost.live.ToArray())
				if (go.activeInHierarchy)
					foreach (var c in go.components)
						if (c is Collider2D col && col.enabled) cols.Add(col);
			var now = new HashSet<(Collider2D, Collider2D)>();
			var entered = new List<(Collider2D a, Collider2D b)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					var a = cols[i];
					var b = cols[j];
					if (ReferenceEquals(a.gameObject, b.gameObject) || !Overlap(a, b)) continue;
					now.Add((a, b));
					if (!contacts.Contains((a, b))) entered.Add((a, b));
				}
			contacts = now;
			foreach (var (a, b) in entered)
			{
				if (a.isTrigger || b.isTrigger)
				{
					EngineHost.SendTo(a.gameObject, m => m.OnTriggerEnter2D, b);
					EngineHost.SendTo(b.gameObject, m => m.OnTriggerEnter2D, a);
				}
				else
				{
					EngineHost.SendTo(a.gameObject, m => m.OnCollisionEnter2D, new Collision2D(b));
					EngineHost.SendTo(b.gameObject, m => m.OnCollisionEnter2D, new Collision2D(a));
				}
			}
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			Vector2 pa = (Vector2)a.transform.position + a.offset, pb = (Vector2)b.transform.position + b.offset;
			Vector2 sa = a.Size, sb = b.Size;
			return System.Math.Abs(pa.x - pb.x) * 2f < sa.x + sb.x && System.Math.Abs(pa.y - pb.y) * 2f < sa.y + sb.y;
		}
	}
}
