// Stand-in for the Unity engine's 2D physics, not the engine itself: boxes without rotation, bodies that
// fall and are set back on top of solid boxes that have no body, and enter messages for boxes that start
// to overlap. Joints hold nothing together.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Rigidbody2D : Component {
		public bool isKinematic;
		public float mass = 1;
		public Vector2 velocity;
		internal Vector2 force;

		public void AddForce(Vector2 force) {
			this.force += force;
		}

		/// <summary>Without rotation a force at a point moves the body as one at its centre does.</summary>
		public void AddForceAtPosition(Vector2 force, Vector2 position) {
			this.force += force;
		}
	}

	public class Collider2D : Component {
		public bool isTrigger;

		public Rigidbody2D attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody2D body = t.GetComponent<Rigidbody2D>();
					if (body != null) {
						return body;
					}
				}
				return null;
			}
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
	}

	/// <summary>
	/// Carries no data in this stub, unlike Unity's Collision2D, which holds the other collider,
	/// the contact points and the relative velocity.
	/// </summary>
	public class Collision2D {
	}

	public class HingeJoint2D : Component {
		public Vector2 anchor;
		public Vector2 connectedAnchor;
	}

	/// <summary>
	/// Holds only the collider in this stub, unlike Unity, whose RaycastHit2D also gives the point,
	/// normal and distance.
	/// </summary>
	public struct RaycastHit2D {
		public Collider2D collider;

		public static implicit operator bool(RaycastHit2D hit) {
			return hit.collider != null;
		}
	}

	public static class Physics2D {

		public static Vector2 gravity = new Vector2(0, -9.81f);
		internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>The nearest box on the mask's layers that the segment from origin crosses.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			// enter and exit are counted in lengths of direction, so distance is too: a direction
			// of length 2 reaches twice as far. Unity instead measures distance along the
			// normalized direction.
			RaycastHit2D hit = new RaycastHit2D();
			foreach (BoxCollider2D box in Engine.All<BoxCollider2D>()) {
				if ((layerMask & 1 << box.gameObject.layer) == 0) {
					continue;
				}
				Vector2 centre = box.transform.position;
				float enter = 0;
				float exit = distance;
				for (int axis = 0; axis < 2; axis++) {
					float o = axis == 0 ? origin.x : origin.y;
					float d = axis == 0 ? direction.x : direction.y;
					float c = axis == 0 ? centre.x : centre.y;
					float half = (axis == 0 ? box.size.x : box.size.y) / 2;
					if (d == 0) {
						exit = Math.Abs(o - c) > half ? -1 : exit;
						continue;
					}
					enter = Math.Max(enter, Math.Min((c - half - o) / d, (c + half - o) / d));
					exit = Math.Min(exit, Math.Max((c - half - o) / d, (c + half - o) / d));
				}
				if (enter <= exit) {
					distance = enter;
					hit.collider = box;
				}
			}
			return hit;
		}

		internal static void Step() {
			float dt = Time.fixedDeltaTime;
			foreach (Rigidbody2D body in Engine.All<Rigidbody2D>()) {
				if (!body.isKinematic) {
					body.velocity += (body.force / body.mass + gravity) * dt;
					body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
				}
				body.force = Vector2.zero;
			}

			List<BoxCollider2D> boxes = Engine.All<BoxCollider2D>();
			List<BoxCollider2D> moving = boxes.FindAll(b => b.isTrigger || b.attachedRigidbody != null);
			List<BoxCollider2D> solid = boxes.FindAll(b => !moving.Contains(b));
			foreach (BoxCollider2D box in moving) {
				Rigidbody2D body = box.attachedRigidbody;
				if (box.isTrigger || body.isKinematic) {
					continue;
				}
				foreach (BoxCollider2D ground in solid) {
					if (Overlap(box, ground, -0.001f)) {
						float sunk = ground.transform.position.y + ground.size.y / 2 - (box.transform.position.y - box.size.y / 2);
						body.transform.position = body.transform.position + new Vector3(0, sunk);
						body.velocity.y = Math.Max(body.velocity.y, 0);
					}
				}
			}

			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			foreach (BoxCollider2D a in moving) {
				foreach (BoxCollider2D b in boxes) {
					if (!Overlap(a, b, 0.001f) || now.Contains((b, a))) {
						continue;
					}
					now.Add((a, b));
					if (contacts.Contains((a, b)) || contacts.Contains((b, a))) {
						continue;
					}
					if (a.isTrigger || b.isTrigger) {
						a.gameObject.Send("OnTriggerEnter2D", b);
						b.gameObject.Send("OnTriggerEnter2D", a);
					}
					else {
						a.gameObject.Send("OnCollisionEnter2D", new Collision2D());
						b.gameObject.Send("OnCollisionEnter2D", new Collision2D());
					}
				}
			}
			contacts = now;
		}

		// Boxes of one object tree never touch each other.
		static bool Overlap(BoxCollider2D a, BoxCollider2D b, float margin) {
			Vector3 d = a.transform.position - b.transform.position;
			return a.transform.root != b.transform.root
				&& Math.Abs(d.x) < (a.size.x + b.size.x) / 2 + margin
				&& Math.Abs(d.y) < (a.size.y + b.size.y) / 2 + margin;
		}
	}
}
