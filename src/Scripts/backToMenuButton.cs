/*
 * On click, invokes the static OnBackToMenu event and runs the returned enumerator as a coroutine.
 */
using UnityEngine;
using System.Collections;

public class backToMenuButton : MonoBehaviour {
	
	public delegate IEnumerator BackToMenu();
	public static event BackToMenu OnBackToMenu;
	
	void OnClick(){
		if(OnBackToMenu != null){
			StartCoroutine(OnBackToMenu());
		}
	}
}
