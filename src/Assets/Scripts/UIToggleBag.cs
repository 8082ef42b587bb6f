using UnityEngine;

public class UIToggleBag : UIToggle {

	public Kiekot kiekot;
	public int numero;

	protected override void OnChange(){
		kiekot.kiekot[numero].bag = value;
		kiekot.FavouriteBagToggle();
	}
}
