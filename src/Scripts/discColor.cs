/*
 * On click, copies kuva's color to kiekko and pieniStamp's color to stamp, and to logo when one is
 * assigned.
 */
using UnityEngine;

public class discColor : MonoBehaviour {
	
	[SerializeField]private UISprite kiekko;
	[SerializeField]private UISprite kuva;
	[SerializeField]private UISprite pieniStamp;
	[SerializeField]private UISprite stamp;
	[SerializeField]private UISprite logo;
	
	void OnClick(){
		
		kiekko.color = kuva.color;
		stamp.color = pieniStamp.color;
		
		if(logo){
		
			logo.color = pieniStamp.color;
		
		}
	}
}
