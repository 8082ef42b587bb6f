using UnityEngine;

/// <summary>
/// Script used to populate the list of unit HUDs. It will dynamically parent information above units, allowing you
/// to easily toss unit names above your monsters.
/// </summary>

[AddComponentMenu("NGUI/Examples/Add Unit HUD")]
public class AddUnitHUD : MonoBehaviour
{
	public GameObject prefab;

	void Start ()
	{
		if (prefab != null)
		{
			UICamera cam = UICamera.FindCameraForLayer(prefab.layer);

			if (cam != null)
			{
				GameObject anchor = cam.gameObject;

				UIAnchor anch = anchor.GetComponentInChildren<UIAnchor>();
				// Prefer a UIAnchor under the camera so the HUD follows screen anchoring;
				// otherwise the camera object itself is the parent.
				if (anch != null) anchor = anch.gameObject;

				Transform t = ((GameObject)Instantiate(prefab)).transform;
				t.parent = anchor.transform;
				// Reparenting keeps world values, so the local transform is reset to sit exactly
				// on the anchor.
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;

				UnitHUD unit = t.GetComponent<UnitHUD>();
				if (unit != null) unit.target = this.transform;
			}
			else
			{
				Debug.LogWarning("No camera found for layer " + LayerMask.LayerToName(prefab.layer), gameObject);
			}
		}
		// Runs once: the component removes itself even when no prefab or camera was found.
		Destroy(this);
	}
}
