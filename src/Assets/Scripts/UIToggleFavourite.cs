using UnityEngine;

public class UIToggleFavourite : UIToggle {

	public Kiekot kiekot;
	public int numero;

	protected override void OnChange(){
		kiekot.kiekot[numero].favourite = value;
		kiekot.FavouriteBagToggle();
	}
}
