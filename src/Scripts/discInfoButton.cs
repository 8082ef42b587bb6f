/*
 * On click, asks valikot to open disc info for this object's name.
 */
using UnityEngine;

public class discInfoButton : MonoBehaviour {
	
	public Valikot valikot;
	
	void OnClick(){
		valikot.OnOpenDiscInfoButtonClick(transform.name);
	}
}
