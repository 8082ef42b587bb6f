// Stand-in for UnityEngine.Transform: hierarchy and local/world pose (position, rotation, scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { Self }

	public class Transform : Component, IEnumerable
	{
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform up_;
		internal List<Transform> children = new List<Transform>();
		internal Transform () { }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return up_ == null ? lp : up_.TransformPoint(lp); }
			set { lp = up_ == null ? value : up_.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return up_ == null ? lr : up_.rotation * lr; }
			set { lr = up_ == null ? value : Quaternion.Inverse(up_.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		/// <summary>
		/// World scale here is the plain product of local scales up the parent chain, with
		/// rotations ignored, so a rotated child under a non-uniformly scaled parent gets a
		/// different value than Unity's lossyScale, and the property is internal rather than
		/// public.
		/// </summary>
		internal Vector3 lossyScale { get { return up_ == null ? ls : Vector3.Scale(up_.lossyScale, ls); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint (Vector3 p)
		{
			var w = lp + lr * Vector3.Scale(ls, p);
			return up_ == null ? w : up_.TransformPoint(w);
		}
		public Vector3 InverseTransformPoint (Vector3 p)
		{
			var q = Quaternion.Inverse(lr) * ((up_ == null ? p : up_.InverseTransformPoint(p)) - lp);
			return new Vector3(Div(q.x, ls.x), Div(q.y, ls.y), Div(q.z, ls.z));
		}
		static float Div (float a, float b) { return b == 0 ? 0 : a / b; }
		public Vector3 TransformDirection (Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection (Vector3 d) { return Quaternion.Inverse(rotation) * d; }
		public void Translate (Vector3 v, Space relativeTo) { position += TransformDirection(v); }
		public void Rotate (float x, float y, float z) { lr = lr * Quaternion.Euler(x, y, z); }
		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public Transform parent { get { return up_; } set { SetParent(value, true); } }
		public void SetParent (Transform p, bool worldPositionStays)
		{
			for (var t = p; t != null; t = t.up_) if (t == this) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			EngineHost.Change(go, () => {
				if (up_ != null) up_.children.Remove(this);
				up_ = p;
				if (p != null) p.children.Add(this);
				if (!worldPositionStays) return;
				position = wp;
				rotation = wr;
				var s = p == null ? Vector3.one : p.lossyScale;
				ls = new Vector3(Div(ws.x, s.x), Div(ws.y, s.y), Div(ws.z, s.z));
			});
		}
		public Transform root { get { return up_ == null ? this : up_.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
		public Transform Find (string path)
		{
			var t = this;
			foreach (var n in path.Split('/')) {
				t = t.children.Find(c => c.name == n);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild (string path) { return Find(path); }
		public IEnumerator GetEnumerator () { return children.ToArray().GetEnumerator(); }
	}
}
