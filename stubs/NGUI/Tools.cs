// Stand-in for NGUI (Tasharen Entertainment): UICamera, UIAnchor, the example UnitHUD as this game extended it, NGUITools.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour {
	static List<UICamera> list = new List<UICamera>();
	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }
	public static UICamera FindCameraForLayer(int layer) {
		list.RemoveAll(c => !c);
		foreach (UICamera c in list) {
			if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.layer == layer) return c;
		}
		return null;
	}
}

public class UIAnchor : MonoBehaviour {
}

public class UnitHUD : MonoBehaviour {
	public Transform target;
	public float targetPos { get { return target ? target.localPosition.z : 0f; } }
}

public static class NGUITools {
	public static void SetActive(GameObject go, bool state) {
		if (go) go.SetActive(state);
	}
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (go != null && parent != null) {
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
	public static void DestroyChildren(Transform t) {
		while (t.childCount > 0) {
			GameObject c = t.GetChild(0).gameObject;
			c.transform.parent = null;
			Object.Destroy(c);
		}
	}
	/// <summary>
	/// Empty here, so nothing is told of the change; in NGUI this notifies the widgets under go
	/// that their parent changed.
	/// </summary>
	public static void MarkParentAsChanged(GameObject go) {
	}
}
