/*
 * On click, invokes the static OnCloseHandTutorialButtonClick event, if set, and runs the returned
 * enumerator as a coroutine.
 */
using UnityEngine;
using System.Collections;

public class closeHandTutorialButton : MonoBehaviour {
	
	public delegate IEnumerator CloseHandTutorialButton();
	public static event CloseHandTutorialButton OnCloseHandTutorialButtonClick;
	
	void OnClick(){
		if(OnCloseHandTutorialButtonClick != null){
			StartCoroutine(OnCloseHandTutorialButtonClick());
		}
	}
}
