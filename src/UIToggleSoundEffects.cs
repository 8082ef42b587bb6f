using UnityEngine;

public class UIToggleSoundEffects : UIToggle {

	public Peli peli;

	protected override void OnChange(){
		peli.SoundEffectsChange(value);
	}
}
