/*
 * On click, invokes OnCloseTutorialButtonClick, if set, and runs the returned enumerator as a
 * coroutine here.
 */
using UnityEngine;
using System.Collections;

public class closeTutorialButton : MonoBehaviour {
	
	public delegate IEnumerator CloseTutorialButton();
	public static event CloseTutorialButton OnCloseTutorialButtonClick;
	
	void OnClick(){
		if(OnCloseTutorialButtonClick != null){
			StartCoroutine(OnCloseTutorialButtonClick());
		}
	}
}
