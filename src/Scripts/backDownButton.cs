/*
 * Passes a click on this object to the assigned ThrowControl's backDown.
 */
using UnityEngine;

public class backDownButton : MonoBehaviour {
	
	public ThrowControl throwControl;
	
	void OnClick(){
		throwControl.backDown();
	}
	
}
