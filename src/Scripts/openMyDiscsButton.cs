/*
 * On click, raises the static OnOpenMyDiscsButton event when it has a subscriber.
 */
using UnityEngine;
 
public class openMyDiscsButton : MonoBehaviour {
	
	public delegate void OpenMyDiscsButton();
	public static event OpenMyDiscsButton OnOpenMyDiscsButton;
	
	void OnClick(){
		
		if(OnOpenMyDiscsButton != null){
			OnOpenMyDiscsButton();
		}
		
	}
	
}
