/*
 * Each change passes the toggle's value to Peli.SoundEffectsChange.
 */
using UnityEngine;

public class UIToggleSoundEffects : UIToggle {

	public Peli peli;

	void Awake(){
		EventDelegate.Add(onChange, OnChange);
	}

	void OnChange(){
		peli.SoundEffectsChange(value);
	}
}
