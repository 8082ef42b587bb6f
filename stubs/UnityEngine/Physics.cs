// Stand-in for UnityEngine physics (Rigidbody, Collider, BoxCollider, Collision, RaycastHit, LayerMask, Physics):
// plain axis-aligned box physics, one pass per fixed step.
using System.Collections.Generic;

namespace UnityEngine {
	public class Rigidbody : Component {
		internal Vector3 v, force;
		internal bool sleeping;
		public Vector3 angularVelocity;
		/// <summary>
		/// There is no mass field, so a force changes velocity as it would for a body of mass one
		/// (Unity's default), whatever the body should weigh.
		/// </summary>
		public float drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic;
		public Vector3 velocity { get { return v; } set { v = value; if (value.sqrMagnitude > 0) sleeping = false; } }
		public void AddForce(Vector3 f) { force += f; sleeping = false; }
	}

	public class Collider : Component {
		public bool enabled = true, isTrigger;
		internal bool Live { get { return this && enabled && gameObject.activeInHierarchy; } }
		internal Rigidbody Body() {
			for (Transform t = transform; t != null; t = t.parent) {
				Rigidbody r = t.GetComponent<Rigidbody>();
				if (r) return r;
			}
			return null;
		}
		/// <summary>
		/// Every collider that is not a BoxCollider becomes a unit box scaled by the transform
		/// chain, so sphere, capsule and mesh colliders have no shape of their own here, unlike
		/// Unity.
		/// </summary>
		internal void Box(out Vector3 min, out Vector3 max) {
			Vector3 s = Vector3.one;
			for (Transform t = transform; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale);
			s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			BoxCollider b = this as BoxCollider;
			Vector3 c = transform.position + (b != null ? Vector3.Scale(b.center, s) : Vector3.zero);
			Vector3 e = Vector3.Scale(s, b != null ? b.size : Vector3.one) * 0.5f;
			min = c - e;
			max = c + e;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
	}

	public class Collision {
		internal Collider other;
		public GameObject gameObject { get { return other.gameObject; } }
		public Transform transform { get { return other.transform; } }
	}

	public struct RaycastHit {
		public float distance;
	}

	public struct LayerMask {
		public int value;
		/// <summary>
		/// Only the six built-in slots are listed, so user layers 6 to 31 give an empty string
		/// here, whereas Unity returns the names set for them in the project.
		/// </summary>
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] : ""; }
	}

	public static class Physics {
		/// <summary>
		/// Friction is one fixed coefficient for every contact, so no per-collider material changes
		/// how bodies slide here, unlike Unity.
		/// </summary>
		const float Skin = 0.005f, RestSpeed = 0.05f, Friction = 0.4f;
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly bool[,] ignored = new bool[32, 32];
		static Dictionary<(Rigidbody, Collider, bool), Collider> touching = new Dictionary<(Rigidbody, Collider, bool), Collider>();

		public static void IgnoreLayerCollision(int a, int b, bool ignore = true) { ignored[a, b] = ignored[b, a] = ignore; }

		internal static void Reset() {
			System.Array.Clear(ignored);
			touching.Clear();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) {
			return SphereCast(origin, 0f, direction, out hit, maxDistance, layerMask);
		}

		/// <summary>
		/// The sphere is approximated by growing each box by the radius on every axis, so box
		/// corners are hit sooner than by a real sphere, and the result fills in only distance,
		/// leaving point, normal and collider unset, unlike Unity.
		/// </summary>
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) {
			hit = new RaycastHit();
			Vector3 d = direction.normalized, r = Vector3.one * radius, min, max, n;
			float t, best = maxDistance;
			bool any = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>()) {
				if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				c.Box(out min, out max);
				if (RayBox(origin, d, min - r, max + r, out t, out n) && t <= best) {
					best = t;
					any = true;
					hit = new RaycastHit { distance = t };
				}
			}
			return any;
		}

		static float C(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
		static Vector3 Axis(int i, float s) { return new Vector3(i == 0 ? s : 0, i == 1 ? s : 0, i == 2 ? s : 0); }

		// slab test: t = entry distance along d (origin outside the box), n = the face entered
		static bool RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t, out Vector3 n) {
			float far = float.PositiveInfinity;
			t = float.NegativeInfinity;
			n = Vector3.zero;
			for (int i = 0; i < 3; i++) {
				float oi = C(o, i), di = C(d, i), lo = C(min, i), hi = C(max, i);
				if (Mathf.Abs(di) < 1e-9f) {
					if (oi < lo || oi > hi) return false;
					continue;
				}
				float a = (lo - oi) / di, b = (hi - oi) / di;
				if (a > b) { float s = a; a = b; b = s; }
				if (a > t) { t = a; n = Axis(i, di > 0 ? -1 : 1); }
				if (b < far) far = b;
			}
			return t >= 0 && t <= far;
		}

		static bool Overlap(Vector3 a0, Vector3 a1, Vector3 b0, Vector3 b1, float eps) {
			return a0.x < b1.x + eps && a1.x > b0.x - eps && a0.y < b1.y + eps && a1.y > b0.y - eps && a0.z < b1.z + eps && a1.z > b0.z - eps;
		}

		static bool Union(List<Collider> cs, bool solidOnly, out Vector3 min, out Vector3 max) {
			min = max = Vector3.zero;
			bool any = false;
			foreach (Collider c in cs) {
				if (solidOnly && c.isTrigger) continue;
				Vector3 a, b;
				c.Box(out a, out b);
				if (any) {
					min = new Vector3(Mathf.Min(min.x, a.x), Mathf.Min(min.y, a.y), Mathf.Min(min.z, a.z));
					max = new Vector3(Mathf.Max(max.x, b.x), Mathf.Max(max.y, b.y), Mathf.Max(max.z, b.z));
				} else { min = a; max = b; }
				any = true;
			}
			return any;
		}

		// a hit takes the speed into the surface n, and friction takes as much times Friction off the level speed
		// along it (a body still slides down a wall)
		static Vector3 Hit(Vector3 v, Vector3 n) {
			float vn = Vector3.Dot(v, n);
			if (vn >= 0f) return v;
			Vector3 t = v - n * vn;
			float s = new Vector2(t.x, t.z).magnitude, f = s > 0f ? Mathf.Max(0f, s + Friction * vn) / s : 0f;
			return new Vector3(t.x * f, t.y, t.z * f);
		}

		internal static void Simulate(float dt) {
			List<Collider> all = new List<Collider>();
			Dictionary<Collider, Rigidbody> owner = new Dictionary<Collider, Rigidbody>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>()) if (c.Live) { all.Add(c); owner[c] = c.Body(); }
			Dictionary<(Rigidbody, Collider, bool), Collider> now = new Dictionary<(Rigidbody, Collider, bool), Collider>();
			foreach (Rigidbody b in Object.FindObjectsOfType<Rigidbody>()) {
				if (!b || !b.gameObject.activeInHierarchy) continue;
				List<Collider> own = all.FindAll(c => owner[c] == b), others = all.FindAll(c => owner[c] != b && !ignored[b.gameObject.layer, c.gameObject.layer]);
				Vector3 min = Vector3.zero, max = Vector3.zero, a = Vector3.zero, z = Vector3.zero, n;
				bool solid = !b.isKinematic && Union(own, true, out min, out max), supported = false;
				if (!b.isKinematic && !b.sleeping) {
					Vector3 v = b.v;
					if (b.useGravity) v += gravity * dt;
					v = (v + b.force * dt) * Mathf.Max(0f, 1f - b.drag * dt);
					Vector3 move = v * dt;
					if (solid) {
						Vector3 c0 = (min + max) * 0.5f, h = (max - min) * 0.5f, hn = Vector3.zero;
						float t, first = 1f;
						foreach (Collider c in others) {
							if (c.isTrigger) continue;
							c.Box(out a, out z);
							if (RayBox(c0, move, a - h, z + h, out t, out n) && t < first) { first = t; hn = n; }
						}
						if (first < 1f) {
							Vector3 rest = move * (1f - first);
							move = move * first + rest - hn * Vector3.Dot(rest, hn);
							v = Hit(v, hn);
						}
						min += move;
						max += move;
					}
					b.transform.position += move;
					Vector3 w = b.angularVelocity;
					if (w.sqrMagnitude > 0) {
						b.transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w.normalized) * b.transform.rotation;
						b.angularVelocity = w * Mathf.Max(0f, 1f - b.angularDrag * dt);
					}
					b.v = v;
				}
				b.force = Vector3.zero;
				if (solid) {
					Collider mine = own.Find(c => !c.isTrigger);
					foreach (Collider c in others) {
						if (c.isTrigger) continue;
						c.Box(out a, out z);
						if (Overlap(min, max, a, z, -1e-4f)) {
							float best = float.PositiveInfinity;
							Vector3 push = Vector3.zero;
							for (int i = 0; i < 3; i++) {
								float up = C(z, i) - C(min, i), down = C(max, i) - C(a, i);
								if (up < best) { best = up; push = Axis(i, up); }
								if (down < best) { best = down; push = Axis(i, -down); }
							}
							b.transform.position += push;
							min += push;
							max += push;
							n = push.normalized;
							b.v = Hit(b.v, n);
						}
						if (Overlap(min, max, a, z, Skin)) {
							now[(b, c, false)] = mine;
							if (z.y <= min.y + Skin) supported = true;
						}
					}
				}
				if (supported) {
					Vector3 v = b.v;
					float s = new Vector2(v.x, v.z).magnitude, f = s > 0 ? Mathf.Max(0f, s - Friction * 9.81f * dt) / s : 0f;
					b.v = new Vector3(v.x * f, v.y, v.z * f);
					if (b.v.magnitude < RestSpeed) {
						b.v = b.angularVelocity = Vector3.zero;
						b.sleeping = true;
					}
				} else b.sleeping = false;
				if (Union(own, false, out min, out max)) {
					foreach (Collider c in others) {
						if (!c.isTrigger) continue;
						c.Box(out a, out z);
						if (Overlap(min, max, a, z, 0f)) now[(b, c, true)] = own[0];
					}
				}
			}
			Dictionary<(Rigidbody, Collider, bool), Collider> was = touching;
			touching = now;
			foreach (var p in now) Send(p.Key, p.Value, was.ContainsKey(p.Key) ? "Stay" : "Enter");
			foreach (var p in was) if (!now.ContainsKey(p.Key)) Send(p.Key, p.Value, "Exit");
		}

		static void Send((Rigidbody, Collider, bool) k, Collider mine, string phase) {
			Rigidbody b = k.Item1;
			Collider c = k.Item2;
			string msg = (k.Item3 ? "OnTrigger" : "OnCollision") + phase;
			if (b) b.gameObject.SendMessage(msg, k.Item3 ? (object)c : new Collision { other = c }, SendMessageOptions.DontRequireReceiver);
			if (c && mine && c.Body() == null) c.gameObject.SendMessage(msg, k.Item3 ? (object)mine : new Collision { other = mine }, SendMessageOptions.DontRequireReceiver);
		}
	}
}
