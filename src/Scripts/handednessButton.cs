/*
 * On click, raises the static OnHandednessButtonClick event when it has a subscriber.
 */
using UnityEngine;

public class handednessButton : MonoBehaviour {
	
	public delegate void HandednessButton();
	public static event HandednessButton OnHandednessButtonClick;
	
	void OnClick(){
		if(OnHandednessButtonClick != null){
			OnHandednessButtonClick();
		}
	}
}
