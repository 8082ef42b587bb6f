using UnityEngine;

public class UIToggleMetricSystem : UIToggle {

	public Peli peli;

	protected override void OnChange(){
		peli.MetricSystemChange(value);
	}
}
