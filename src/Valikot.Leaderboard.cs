/*
 * Cross-fades NGUI panels between the main menu, a loading screen and a leaderboard panel with
 * DOTween alpha tweens, acting only while peli.state is Valikko. Panels fading out are deactivated
 * in tween completion callbacks, and ruutuCollider is switched off once the incoming panel has
 * fully faded in.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public partial class Valikot : MonoBehaviour {
	
	public void CloseLoadingscreen(){
		if(peli.state == Peli.State.Valikko){
			// ruutuCollider stays active until the 0.25 s menu fade-in finishes.
			DOTween.To(()=>valikko.alpha,x=>valikko.alpha=x,1f,0.25f).SetEase(Ease.OutSine).OnComplete(()=>{NGUITools.SetActive(ruutuCollider,false);});
			DOTween.To(()=>latausruutu.alpha,x=>latausruutu.alpha=x,0f,0.25f).SetEase(Ease.OutSine).OnComplete(()=>{NGUITools.SetActive(latausruutu.gameObject,false);});
		}
	}
	
	public void OpenLeaderboard(){
		if(peli.state == Peli.State.Valikko){
			NGUITools.SetActive(leaderboardvalikko.gameObject,true);
			DOTween.To(()=>latausruutu.alpha,x=>latausruutu.alpha=x,0f,0.25f).SetEase(Ease.OutSine).OnComplete(()=>{NGUITools.SetActive(latausruutu.gameObject,false);});
			DOTween.To(()=>leaderboardvalikko.alpha,x=>leaderboardvalikko.alpha=x,1f,0.25f).SetEase(Ease.OutSine).OnComplete(()=>{NGUITools.SetActive(ruutuCollider,false);});
		}
	}

	/// <summary>
	/// This is a coroutine, so it does nothing unless started with StartCoroutine.
	/// </summary>
	public IEnumerator OpenLeaderboardNoGameServices(){
		if(peli.state == Peli.State.Valikko){
			NGUITools.SetActive(leaderboardvalikko.gameObject,true);
			NGUITools.SetActive(leaderboardGameservicesPopup.gameObject,true);
			DOTween.To(()=>valikko.alpha,x=>valikko.alpha=x,0f,0.25f).SetEase(Ease.OutSine);
			DOTween.To(()=>leaderboardvalikko.alpha,x=>leaderboardvalikko.alpha=x,1f,0.25f).SetEase(Ease.OutSine);
			// The half-second wait lets the 0.25 s panel swap finish before the popup starts
			// fading in.
			yield return new WaitForSeconds(.5f);
			DOTween.To(()=>leaderboardGameservicesPopup.alpha,x=>leaderboardGameservicesPopup.alpha=x,1f,0.5f).SetEase(Ease.OutSine).OnComplete(()=>{NGUITools.SetActive(ruutuCollider,false);});
		}else{
			// Outside the menu state the coroutine just waits one frame and ends.
			yield return null;
		}
	}
	
	private void BackFromLeaderboard(){
		if(peli.state == Peli.State.Valikko){
			// The leaderboard is deactivated only when its 0.3 s fade-out completes, slightly
			// after the 0.25 s menu fade-in.
			DOTween.To(()=>leaderboardvalikko.alpha,x=>leaderboardvalikko.alpha=x,0f,0.3f).SetEase(Ease.OutSine).OnComplete(()=>{NGUITools.SetActive(leaderboardvalikko.gameObject,false);});
			DOTween.To(()=>valikko.alpha,x=>valikko.alpha=x,1f,0.25f).SetEase(Ease.OutSine);
		}
	}
}
