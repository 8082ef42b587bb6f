/*
 * On click, raises the static OnIntroTapToPlay event when it has a subscriber.
 */
using UnityEngine;

public class introTapToPlay : MonoBehaviour {
	
	public delegate void IntroTapToPlayClick();
	public static event IntroTapToPlayClick OnIntroTapToPlay;
	
	void OnClick(){
		
		if(OnIntroTapToPlay != null){
			OnIntroTapToPlay();
		}
	}
	
}
