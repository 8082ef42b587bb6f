/*
 * While pressed, shrinks kuvaTransform to 95% over 0.1 s with an OutSine ease, and tweens it back
 * on release; disabling resets the scale at once.
 */
using UnityEngine;
 
using DG.Tweening;

public class buttonTween : MonoBehaviour {
	
	public Transform kuvaTransform;
	
	void OnDisable(){
		
		kuvaTransform.localScale = new Vector3(1, 1, 1);
		
	}
	
	void OnPress(bool pressed){
		if(pressed){
			kuvaTransform.DOScale(new Vector3(0.95f, 0.95f, 0.95f), 0.1f).SetEase(Ease.OutSine);
		}
		else if(!pressed){
			kuvaTransform.DOScale(new Vector3(1, 1, 1), 0.1f).SetEase(Ease.OutSine);
		}
	}
	
}
