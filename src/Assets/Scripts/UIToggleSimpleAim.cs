/*
 * Each change passes the toggle's value to the thrower's AngleAdjustChange.
 */
using UnityEngine;

public class UIToggleSimpleAim : UIToggle {

	public ThrowControl thrower;

	void Awake(){
		EventDelegate.Add(onChange, OnChange);
	}

	void OnChange(){
		thrower.AngleAdjustChange(value);
	}
}
