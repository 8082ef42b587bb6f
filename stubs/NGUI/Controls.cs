// Stand-in for NGUI (Tasharen Entertainment): change callbacks, progress bar, slider, toggle, grid, spring panel and centring list.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate {
	public delegate void Callback();
	readonly Callback callback;
	EventDelegate(Callback call) { callback = call; }
	/// <summary>
	/// Each call adds another entry, even for a callback already in the list, whereas NGUI's
	/// EventDelegate.Add skips one already there.
	/// </summary>
	public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate(callback)); }
	public static void Execute(List<EventDelegate> list) {
		foreach (EventDelegate d in list.ToArray()) d.callback();
	}
}

public class UIProgressBar : MonoBehaviour {
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1f;
	public float value {
		get { return mValue; }
		set {
			float v = System.Math.Clamp(value, 0f, 1f);
			if (v == mValue) return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UISlider : UIProgressBar {
	protected void OnDrag(Vector2 delta) {
		if (!enabled) return;
		UIWidget w = GetComponent<UIWidget>();
		value += delta.x / (w != null && w.width > 0 ? w.width : 100f);
	}
}

public class UIToggle : MonoBehaviour {
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public bool value;
	/// <summary>
	/// Set only stores the state and runs no onChange callbacks, and neither does assigning the
	/// value field; in NGUI, Set and the value property both run them when the state changes.
	/// </summary>
	public void Set(bool state) { value = state; }
	protected void OnClick() {
		if (!enabled) return;
		value = !value;
		EventDelegate.Execute(onChange);
	}
}

public class UIGrid : MonoBehaviour {
	public float cellWidth = 200f;
	public void Reposition() {
		for (int i = 0; i < transform.childCount; i++) {
			Transform t = transform.GetChild(i);
			t.localPosition = new Vector3(i * cellWidth, 0f, t.localPosition.z);
		}
	}
	public Transform GetChild(int index) { return transform.GetChild(index); }
}

public class SpringPanel : MonoBehaviour {
	public Vector3 target;
	public float strength = 10f;
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength) {
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
	void Update() {
		Vector3 p = transform.localPosition;
		p += (target - p) * (1f - System.MathF.Exp(-strength * Time.deltaTime));
		if ((target - p).magnitude < 0.1f) {
			p = target;
			enabled = false;
		}
		transform.localPosition = p;
	}
}

public class UICenterOnChild : MonoBehaviour {
	GameObject mCentered;
	public GameObject centeredObject {
		get {
			if (!mCentered || mCentered.transform.parent != transform) Recenter();
			return mCentered;
		}
	}
	void OnEnable() { Recenter(); }
	public void Recenter() {
		Transform panel = transform.parent, best = null;
		float dist = float.MaxValue;
		foreach (Transform c in transform) {
			if (!c.gameObject.activeSelf) continue;
			float d = System.Math.Abs((panel != null ? panel.localPosition.x : 0f) + transform.localPosition.x + c.localPosition.x);
			if (d < dist) { dist = d; best = c; }
		}
		if (best != null) CenterOn(best);
		else mCentered = null;
	}
	public void CenterOn(Transform target) {
		Transform panel = transform.parent;
		mCentered = target.gameObject;
		if (panel == null) return;
		Vector3 p = panel.localPosition;
		p.x = -(transform.localPosition.x + target.localPosition.x);
		SpringPanel.Begin(panel.gameObject, p, 8f);
	}
}
