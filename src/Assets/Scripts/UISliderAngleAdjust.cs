/*
 * An NGUI slider that raises the static OnDragStart when pressed and OnDragEnd when released, and
 * calls the thrower's AngleAdjust on each value change.
 */
using UnityEngine;

public class UISliderAngleAdjust : UISlider {

	public ThrowControl thrower;

	public delegate void AngleAdjustDrag();
	public static event AngleAdjustDrag OnDragStart;
	public static event AngleAdjustDrag OnDragEnd;

	void OnPress(bool isDown){
		if(isDown){
			if(OnDragStart != null){
				OnDragStart();
			}
		} else {
			if(OnDragEnd != null){
				OnDragEnd();
			}
		}
	}

	void Awake(){
		EventDelegate.Add(onChange, OnChange);
	}

	void OnChange(){
		thrower.AngleAdjust();
	}
}
