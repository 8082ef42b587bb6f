/*
 * Each change copies the toggle into entry numero's bag flag, then calls FavouriteBagToggle.
 */
using UnityEngine;

public class UIToggleBag : UIToggle {

	public Kiekot kiekot;
	public int numero;

	void Awake(){
		EventDelegate.Add(onChange, OnChange);
	}

	void OnChange(){
		kiekot.kiekot[numero].bag = value;
		kiekot.FavouriteBagToggle();
	}
}
