/*
 * Each change passes the toggle's value to Peli.MetricSystemChange.
 */
using UnityEngine;

public class UIToggleMetricSystem : UIToggle {

	public Peli peli;

	void Awake(){
		EventDelegate.Add(onChange, OnChange);
	}

	void OnChange(){
		peli.MetricSystemChange(value);
	}
}
