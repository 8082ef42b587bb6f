/*
 * Turns press, release and click into three static events: press-down calls
 * OnOpenDiscShopButtonDown, release runs the enumerator returned by OnOpenDiscShopButtonUp as a
 * coroutine on this object, and a click calls OnOpenDiscShopButtonClick. Each is skipped when it
 * has no subscriber.
 */
using UnityEngine;
using System.Collections;

public class discShopButton : MonoBehaviour {
	
	public delegate void OpenDiscShopButtonClick();
	public static event OpenDiscShopButtonClick OnOpenDiscShopButtonClick;
	
	public delegate void OpenDiscShopButtonDown();
	public static event OpenDiscShopButtonDown OnOpenDiscShopButtonDown;
	
	public delegate IEnumerator OpenDiscShopButtonUp();
	public static event OpenDiscShopButtonUp OnOpenDiscShopButtonUp;
	
	void OnPress(bool tila){
		if(tila){
			if(OnOpenDiscShopButtonDown != null){
				OnOpenDiscShopButtonDown();
			}
		}
		else if (!tila){
			if(OnOpenDiscShopButtonUp != null){
				StartCoroutine(OnOpenDiscShopButtonUp());
			}
		}
	}
	
	void OnClick(){
		if(OnOpenDiscShopButtonClick != null){
			OnOpenDiscShopButtonClick();
		}
	}
}
