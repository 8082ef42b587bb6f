using UnityEngine;

public class UIToggleSimpleAim : UIToggle {

	public ThrowControl thrower;

	protected override void OnChange(){
		thrower.AngleAdjustChange(value);
	}
}
