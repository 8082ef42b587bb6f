/*
 * On click, asks valikot to open disc info for the parent's name; while pressed the panel's
 * widgets are non-static, and 0.1 s after release static again.
 */
using UnityEngine;
using System.Collections;
 
using DG.Tweening;

public class discInfoViewButton : MonoBehaviour {
	
	public Valikot valikot;
	public UIPanel uipanel;
	
	IEnumerator OnPress(bool isActive){
		
		if(isActive){
			uipanel.widgetsAreStatic = false;
			yield return new WaitForEndOfFrame();	
		}
		else if(!isActive){
			yield return new WaitForSeconds(0.1f);
			uipanel.widgetsAreStatic = true;
		}
	}
	
	void OnClick(){
		valikot.OnOpenDiscInfoButtonClick(transform.parent.name);
	}
}
