/*
 * On click, invokes OnHowToAimButtonClick, if set, and runs the returned enumerator as a
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class howToAimButton : MonoBehaviour {
	
	public delegate IEnumerator HowToAimButton();
	public static event HowToAimButton OnHowToAimButtonClick;
	
	void OnClick(){
		if(OnHowToAimButtonClick != null){
			StartCoroutine(OnHowToAimButtonClick());
		}
	}
}
