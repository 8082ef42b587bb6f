/*
 * On click, invokes OnHowToThrowButtonClick, if set, and runs the returned enumerator as a
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class howToThrowButton : MonoBehaviour {
	
	public delegate IEnumerator HowToThrowButton();
	public static event HowToThrowButton OnHowToThrowButtonClick;
	
	void OnClick(){
		if(OnHowToThrowButtonClick != null){
			StartCoroutine(OnHowToThrowButtonClick());
		}
	}
}
