/*
 * On click, raises OnBuyDiscButtonClick with hinta and turns the collider off, blocking further
 * clicks until OnDisable turns it on; without subscribers nothing happens.
 */
using UnityEngine;

public class buyDiscButton : MonoBehaviour {
	
	public delegate void BuyDiscButtonClick(int hinta);
	public static event BuyDiscButtonClick OnBuyDiscButtonClick;
	
	public int hinta;
	
	public UILabel hintateksti;
	
	void OnDisable(){
		collider.enabled = true;
	}
	
	void OnClick(){
		
		if(OnBuyDiscButtonClick != null){
			
			OnBuyDiscButtonClick(hinta);
			
			collider.enabled = false;
		}
	}
}
