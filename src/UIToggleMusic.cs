/*
 * Each change passes the toggle's value to Peli.MusicChange.
 */
using UnityEngine;

public class UIToggleMusic : UIToggle {

	public Peli peli;

	void Awake(){
		EventDelegate.Add(onChange, OnChange);
	}

	void OnChange(){
		peli.MusicChange(value);
	}
}
