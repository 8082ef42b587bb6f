/*
 * Passes a click on this object to the assigned ThrowControl's toAim.
 */
using UnityEngine;

public class aimButton : MonoBehaviour {
	
	public ThrowControl throwControl;
	
	void OnClick(){
		throwControl.toAim();
	}
	
}
