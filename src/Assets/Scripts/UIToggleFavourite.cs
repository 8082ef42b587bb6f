/*
 * Each change stores the toggle's value as entry numero's favourite flag, then calls
 * FavouriteBagToggle.
 */
using UnityEngine;

public class UIToggleFavourite : UIToggle {

	public Kiekot kiekot;
	public int numero;

	void Awake(){
		EventDelegate.Add(onChange, OnChange);
	}

	void OnChange(){
		kiekot.kiekot[numero].favourite = value;
		kiekot.FavouriteBagToggle();
	}
}
