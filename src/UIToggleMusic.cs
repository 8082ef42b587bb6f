using UnityEngine;

public class UIToggleMusic : UIToggle {

	public Peli peli;

	protected override void OnChange(){
		peli.MusicChange(value);
	}
}
