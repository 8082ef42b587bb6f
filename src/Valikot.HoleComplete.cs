/*
 * Plays the end-of-hole sequence and switches the UI between menu and game. HoleComplete branches
 * on peli.state: after a single hole it saves better star counts, picks the coin reward, unlocks
 * the next hole, animates the result panel with DOTween, returns to the menu through valikkoon,
 * plays lock-opening animations and then resets. During a round it shows the text, loads the next
 * hole, adds coins and starts OnNewRoundHole. TulosTapToSkip stops the coroutine held in
 * holecomplete and replays only the ending, reading tahdetTemp and the cached lock widgets that
 * HoleComplete sets before its first yield.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public partial class Valikot: MonoBehaviour {

	/// <summary>
	/// Runs as a coroutine. Its timing relies on WaitForSeconds and DOTween tweens that are started
	/// and not awaited, so several fades overlap. heitot is passed on only to OnNewRoundHole.
	/// </summary>
	public IEnumerator HoleComplete(int heitot, int tulos, string teksti, int tahdet) { //tama tapahtuu kun kierros loppuva

        // The state changes at once to Valikko (or to Tulos below), so a repeated call while the
        // sequence runs falls through to the final else and does nothing.
        if (peli.state == Peli.State.Peli) {
			peli.state = Peli.State.Valikko;
			NGUITools.SetActive(ruutuCollider, true);
			// Parks the panel off-screen to the right by its background width plus 50. It slides
			// to x 0 later and then off to the left, mirrored.
			tulosvalikko.cachedTransform.localPosition = new Vector3(tulostausta.width+50,0,0);
			tulosvalikko.alpha = 1;
			tulosteksti.text = teksti;
			tulostahdet.spriteName = "tahdet_100_0";
			tuloskolikot.alpha = 0;
			tulostaptoskip.alpha = 0;
			kiekot.UpdateWear();

			tahdetTemp = tahdet;

			// Stars are stored only on improvement. For example, with 2 earlier stars, 1 new star
			// gives -1, so nothing is saved and OnUpdateStars is not raised.
			if (tahdet-aiemmatTahdet>0) { //jos tulee enemman tahtia kuin aiemmin, tallenna
				peli.radat[courseNumberTemp].levelit[holeNumberTemp].tahdet = tahdet;
				if (OnUpdateStars != null) OnUpdateStars(); // paivittaa tahtidata valikoihin
			}

			// Coin reward by star count: 0 gives 50, 1 and 2 come from the hole's kolikot1 and
			// kolikot2, and 3 gives 1000. A value outside 0..3 leaves kolikoita as it was.
			if (tahdet == 0) kolikoita = 50; // lasketaan tarkistuskierroksen tulokset
			else if (tahdet == 1) kolikoita = peli.radat[courseNumberTemp].levelit[holeNumberTemp].kolikot1;
			else if (tahdet == 2) kolikoita = peli.radat[courseNumberTemp].levelit[holeNumberTemp].kolikot2;
			else if (tahdet == 3) kolikoita = 1000;
			
			if (OnUpdateKolikot != null) OnUpdateKolikot(kolikoita);

			// Checks the bound against vaylat before indexing holeNumberTemp+1. The last hole of a
			// course goes to the else branch and still saves.
			if (holeNumberTemp+1<peli.radat[courseNumberTemp].vaylat) { //saako seuraavan kentan auki, jos tahdet enemman kuin nolla
				if (peli.radat[courseNumberTemp].levelit[holeNumberTemp+1]!=null) if (tahdet>0) {
						peli.radat[courseNumberTemp].levelit[holeNumberTemp+1].auki = true;
						if (OnSaveStars != null) OnSaveStars();
						
						// Caches the next card's lock, lock image and button by child name. The
						// later unlock animation and TulosTapToSkip read them, and they are set
						// only when the same next-hole and tahdet>0 conditions hold.
						lukkoTemp = peli.radat[courseNumberTemp].levelit[holeNumberTemp+1].level.FindChild("lukko").GetComponent<UIWidget>();
						lukkokuvaTemp = lukkoTemp.cachedTransform.FindChild("kuva").GetComponent<UISprite>();
						nappiTemp = peli.radat[courseNumberTemp].levelit[holeNumberTemp+1].level.FindChild("nappi").GetComponent<UIWidget>();	
				}
			} else {
				if (OnSaveStars != null) OnSaveStars(); //tallentaa uuden radan lukot vain
			}
			// Timeline: after 1 s the text fades in. After 2 more seconds the panel slides in over
			// 0.75 s while its background and stars fade in.
			yield return new WaitForSeconds(1);
			DOTween.To(()=> tulosteksti.alpha,x=> tulosteksti.alpha = x, 1, 0.25f).SetEase(Ease.OutSine);
			yield return new WaitForSeconds(2);
			tulosvalikko.cachedTransform.DOLocalMoveX(0, 0.75f, true).SetEase(Ease.OutSine);
			DOTween.To(()=> tulostausta.alpha,x=> tulostausta.alpha = x, 1, 0.5f).SetEase(Ease.OutSine);
			DOTween.To(()=> tulostahdet.alpha,x=> tulostahdet.alpha = x, 1, 0.5f).SetEase(Ease.OutSine);		
			
			yield return new WaitForSeconds(1);
			pelivalikko.alpha = 0;

			// valikkoon acts here only because the state was already set to Valikko at the top.
			valikkoon();			
			DOTween.To(()=> tulostaptoskip.alpha,x=> tulostaptoskip.alpha = x, 1, 0.25f).SetEase(Ease.OutSine);
			yield return new WaitForSeconds(0.5f);

			// Shifts the coin label per star count (25, 5, 5, -10). Stars then appear one by one,
			// each with its effect first and the sprite 0.35 s later, with 0.1 s between stars.
			if (tahdet == 0) tuloskolikot.cachedTransform.localPosition = new Vector3(25,0,0);
			else if (tahdet == 1) {
					tuloskolikot.cachedTransform.localPosition = new Vector3(5,0,0);
					star1Effect.SetActive(true);
					yield return new WaitForSeconds(0.35f);
					tulostahdet.spriteName = "tahdet_100_1";
					
			} else if (tahdet == 2) {
					tuloskolikot.cachedTransform.localPosition = new Vector3(5,0,0);
					star1Effect.SetActive(true);
					yield return new WaitForSeconds(0.35f);
					tulostahdet.spriteName = "tahdet_100_1";
					yield return new WaitForSeconds(0.1f);
					star2Effect.SetActive(true);
					yield return new WaitForSeconds(0.35f);
					tulostahdet.spriteName = "tahdet_100_2";
									
			} else if (tahdet == 3) {
					tuloskolikot.cachedTransform.localPosition = new Vector3(-10,0,0);
					star1Effect.SetActive(true);
					yield return new WaitForSeconds(0.35f);
					tulostahdet.spriteName = "tahdet_100_1";
					yield return new WaitForSeconds(0.1f);
					star2Effect.SetActive(true);
					yield return new WaitForSeconds(0.35f);
					tulostahdet.spriteName = "tahdet_100_2";
					yield return new WaitForSeconds(0.1f);
					star3Effect.SetActive(true);
					yield return new WaitForSeconds(0.35f);
					tulostahdet.spriteName = "tahdet_100_3";			
			}  
			tuloskolikkomaara.text = kolikoita.ToString();
	        yield return new WaitForSeconds(1);
            DOTween.To(()=> tuloskolikot.alpha,x=> tuloskolikot.alpha = x, 1, 0.5f).SetEase(Ease.OutSine);
			tuloskolikot.cachedTransform.DOLocalMoveY(-100, 1f, true).SetEase(Ease.OutSine);

			// Together with the next wait, this holds the finished panel for 4 s before it leaves.
			yield return new WaitForSeconds(2);
			
			yield return new WaitForSeconds(2); 
			DOTween.To(()=> tulostaptoskip.alpha,x=> tulostaptoskip.alpha = x, 0, 0.25f).SetEase(Ease.OutSine);
			
			DOTween.To(()=> tulosteksti.alpha,x=> tulosteksti.alpha = x, 0, 0.25f).SetEase(Ease.OutSine);		
			tulosvalikko.cachedTransform.DOLocalMoveX(-tulostausta.width-50, 1, true).SetEase(Ease.OutSine);
			
		    // Stops the mixer and brings playlist volume back to full before the menu track
		    // starts.
		    MasterAudio.StopMixer();
            musiikki.FadeToVolume(1f,0f,null);
            musiikki.TriggerPlaylistClip("Main_Title_75s_Loop");
             
            
			// Uses the same test as the unlock above, so the cached lock widgets are set whenever
			// this animates. Every branch waits at least 1 s.
			if (holeNumberTemp+1<peli.radat[courseNumberTemp].vaylat) {  //lukkoanimaatio jos uusi kortti auki
				if (peli.radat[courseNumberTemp].levelit[holeNumberTemp+1]!=null) {
					if (tahdet>0) {
						yield return new WaitForSeconds(1);
						lukkokuvaTemp.cachedTransform.DOShakeRotation(0.5f,25,10,90);
						yield return new WaitForSeconds(0.1f);
						lukkokuvaTemp.spriteName = "lukkoauki";
						yield return new WaitForSeconds(0.5f);
						DOTween.To(()=> lukkoTemp.alpha,x=> lukkoTemp.alpha = x, 0, 0.5f).SetEase(Ease.OutSine);
						DOTween.To(()=> nappiTemp.alpha,x=> nappiTemp.alpha = x, 1, 0.5f).SetEase(Ease.OutSine);
					} else {
						yield return new WaitForSeconds(1);
					}
				}
			} else {
				yield return new WaitForSeconds(1);
			}
			// Course unlock by total stars. The thresholds are tested from the highest down, so at
			// most one course is handled per call: 50 or more does nothing, 40–49 handles
			// radat[3], 30–39 radat[2], 20–29 radat[1] and 10–19 radat[0]. For example, 34 stars
			// unlocks radat[2] if it is not already open. auki is set only after the animation,
			// and then the lock object is deactivated.
			if (peli.tahdet>=50) {	
			} else if (peli.tahdet>=40) {
				if (!peli.radat[3].auki) {
					yield return new WaitForSeconds(1);
					peli.radat[3].lukkokuva.cachedTransform.DOShakeRotation(0.5f,25,10,90);
					yield return new WaitForSeconds(0.1f);
					peli.radat[3].lukkokuva.spriteName = "lukkoauki";
					yield return new WaitForSeconds(0.5f);
					DOTween.To(()=> peli.radat[3].lukko.alpha,x=> peli.radat[3].lukko.alpha = x, 0, 0.5f).SetEase(Ease.OutSine);
					yield return new WaitForSeconds(0.5f);
					peli.radat[3].auki = true;
					NGUITools.SetActive(peli.radat[3].lukko.cachedGameObject, false);

				}
			} else if (peli.tahdet>=30) {
				if (!peli.radat[2].auki) {
					yield return new WaitForSeconds(1);
					peli.radat[2].lukkokuva.cachedTransform.DOShakeRotation(0.5f,25,10,90);
					yield return new WaitForSeconds(0.1f);
					peli.radat[2].lukkokuva.spriteName = "lukkoauki";
					yield return new WaitForSeconds(0.5f);
					DOTween.To(()=> peli.radat[2].lukko.alpha,x=> peli.radat[2].lukko.alpha = x, 0, 0.5f).SetEase(Ease.OutSine);
					yield return new WaitForSeconds(0.5f);
					peli.radat[2].auki = true;
					NGUITools.SetActive(peli.radat[2].lukko.cachedGameObject, false);

				}
			} else if (peli.tahdet>=20) {
				if (!peli.radat[1].auki) {
					yield return new WaitForSeconds(1);
					peli.radat[1].lukkokuva.cachedTransform.DOShakeRotation(0.5f,25,10,90);
					yield return new WaitForSeconds(0.1f);
					peli.radat[1].lukkokuva.spriteName = "lukkoauki";
					yield return new WaitForSeconds(0.5f);
					DOTween.To(()=> peli.radat[1].lukko.alpha,x=> peli.radat[1].lukko.alpha = x, 0, 0.5f).SetEase(Ease.OutSine);
					yield return new WaitForSeconds(0.5f);
					peli.radat[1].auki = true;
					NGUITools.SetActive(peli.radat[1].lukko.cachedGameObject, false);

				}
			} else if (peli.tahdet>=10) {
				if (!peli.radat[0].auki) {
					yield return new WaitForSeconds(1);
					peli.radat[0].lukkokuva.cachedTransform.DOShakeRotation(0.5f,25,10,90);
					yield return new WaitForSeconds(0.1f);
					peli.radat[0].lukkokuva.spriteName = "lukkoauki";
					yield return new WaitForSeconds(0.5f);
					DOTween.To(()=> peli.radat[0].lukko.alpha,x=> peli.radat[0].lukko.alpha = x, 0, 0.5f).SetEase(Ease.OutSine);
					yield return new WaitForSeconds(0.5f);
					peli.radat[0].auki = true;
					NGUITools.SetActive(peli.radat[0].lukko.cachedGameObject, false);
				}
			}
			// Restores the hidden, off-right panel for the next use, clears the shown coins, lets
			// listeners reset the hole and releases the input-blocking collider.
			yield return new WaitForSeconds(0.25f);
			
			tulosvalikko.cachedTransform.localPosition = new Vector3(tulostausta.width+50,0,0);
			tulosvalikko.alpha = 0;
			tulostaptoskip.alpha = 0;
			kolikoita = 0;
			if(OnResetHole != null)OnResetHole();
			NGUITools.SetActive(ruutuCollider, false);
		} else if (peli.state == Peli.State.Kierros) {
            peli.state = Peli.State.Tulos;
            NGUITools.SetActive(ruutuCollider, true);
            tulostaptoskip.alpha = 0;
            tulosteksti.text = teksti;
            yield return new WaitForSeconds(1);
            DOTween.To(()=> tulosteksti.alpha,x=> tulosteksti.alpha = x, 1, 0.25f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(2);
            DOTween.To(()=> tulosteksti.alpha,x=> tulosteksti.alpha = x, 0, 0.25f).SetEase(Ease.OutSine);
			// The next hole is loaded while the text is still fading out.
			LoadHole();
            MasterAudio.StopMixer();
            musiikki.FadeToVolume(1f,0f,null);
            if (tahdet == 0) kolikoita += 50;
            else if (tahdet == 1) kolikoita += peli.radat[courseNumberTemp].levelit[holeNumberTemp].kolikot1;
            else if (tahdet == 2) kolikoita += peli.radat[courseNumberTemp].levelit[holeNumberTemp].kolikot2;
            else if (tahdet == 3) kolikoita += 1000;
            yield return new WaitForSeconds(0.25f);
            pelivalikko.alpha = 0;
            if(OnResetHole != null) OnResetHole();
            // OnNewRoundHole returns a coroutine, which is started here with the throw count.
            if (OnNewRoundHole != null)	StartCoroutine(OnNewRoundHole(heitot));

		} else { 
			yield return null;
		}
	}

	/// <summary>
	/// Cuts the result sequence short. Tweens that were already started keep running, and then the
	/// exit, music change and unlock animations from the end of HoleComplete play. It needs
	/// HoleComplete to have run first, because tahdetTemp and the lock caches come from there.
	/// </summary>
	public IEnumerator TulosTapToSkip() { //tulosta pelattu kierros jos skip
		StopCoroutine(holecomplete);
		tulostaptoskip.alpha = 0;
		DOTween.To(()=> tulosteksti.alpha,x=> tulosteksti.alpha = x, 0, 0.25f).SetEase(Ease.OutSine);		
		tulosvalikko.cachedTransform.DOLocalMoveX(-tulostausta.width-50, 1, true).SetEase(Ease.OutSine);
		    MasterAudio.StopMixer();
            musiikki.FadeToVolume(1f,0f,null);
            musiikki.TriggerPlaylistClip("Main_Title_75s_Loop");
             
            
			// Uses tahdetTemp in place of the star argument, with the same condition that filled
			// lukkokuvaTemp, lukkoTemp and nappiTemp.
			if (holeNumberTemp+1<peli.radat[courseNumberTemp].vaylat) {
				if (peli.radat[courseNumberTemp].levelit[holeNumberTemp+1]!=null) {
					if (tahdetTemp>0) {
						yield return new WaitForSeconds(1);
						lukkokuvaTemp.cachedTransform.DOShakeRotation(0.5f,25,10,90);
						yield return new WaitForSeconds(0.1f);
						lukkokuvaTemp.spriteName = "lukkoauki";
						yield return new WaitForSeconds(0.5f);
						DOTween.To(()=> lukkoTemp.alpha,x=> lukkoTemp.alpha = x, 0, 0.5f).SetEase(Ease.OutSine);
						DOTween.To(()=> nappiTemp.alpha,x=> nappiTemp.alpha = x, 1, 0.5f).SetEase(Ease.OutSine);
					} else {
						yield return new WaitForSeconds(1);
					}
				}
			} else {
				yield return new WaitForSeconds(1);
			}
			// Same single-course threshold ladder as in HoleComplete. A course that HoleComplete
			// had already unlocked is skipped because its auki is true.
			if (peli.tahdet>=50) {	
			} else if (peli.tahdet>=40) {
				if (!peli.radat[3].auki) {
					yield return new WaitForSeconds(1);
					peli.radat[3].lukkokuva.cachedTransform.DOShakeRotation(0.5f,25,10,90);
					yield return new WaitForSeconds(0.1f);
					peli.radat[3].lukkokuva.spriteName = "lukkoauki";
					yield return new WaitForSeconds(0.5f);
					DOTween.To(()=> peli.radat[3].lukko.alpha,x=> peli.radat[3].lukko.alpha = x, 0, 0.5f).SetEase(Ease.OutSine);
					yield return new WaitForSeconds(0.5f);
					peli.radat[3].auki = true;
					NGUITools.SetActive(peli.radat[3].lukko.cachedGameObject, false);

				}
			} else if (peli.tahdet>=30) {
				if (!peli.radat[2].auki) {
					yield return new WaitForSeconds(1);
					peli.radat[2].lukkokuva.cachedTransform.DOShakeRotation(0.5f,25,10,90);
					yield return new WaitForSeconds(0.1f);
					peli.radat[2].lukkokuva.spriteName = "lukkoauki";
					yield return new WaitForSeconds(0.5f);
					DOTween.To(()=> peli.radat[2].lukko.alpha,x=> peli.radat[2].lukko.alpha = x, 0, 0.5f).SetEase(Ease.OutSine);
					yield return new WaitForSeconds(0.5f);
					peli.radat[2].auki = true;
					NGUITools.SetActive(peli.radat[2].lukko.cachedGameObject, false);

				}
			} else if (peli.tahdet>=20) {
				if (!peli.radat[1].auki) {
					yield return new WaitForSeconds(1);
					peli.radat[1].lukkokuva.cachedTransform.DOShakeRotation(0.5f,25,10,90);
					yield return new WaitForSeconds(0.1f);
					peli.radat[1].lukkokuva.spriteName = "lukkoauki";
					yield return new WaitForSeconds(0.5f);
					DOTween.To(()=> peli.radat[1].lukko.alpha,x=> peli.radat[1].lukko.alpha = x, 0, 0.5f).SetEase(Ease.OutSine);
					yield return new WaitForSeconds(0.5f);
					peli.radat[1].auki = true;
					NGUITools.SetActive(peli.radat[1].lukko.cachedGameObject, false);

				}
			} else if (peli.tahdet>=10) {
				if (!peli.radat[0].auki) {
					yield return new WaitForSeconds(1);
					peli.radat[0].lukkokuva.cachedTransform.DOShakeRotation(0.5f,25,10,90);
					yield return new WaitForSeconds(0.1f);
					peli.radat[0].lukkokuva.spriteName = "lukkoauki";
					yield return new WaitForSeconds(0.5f);
					DOTween.To(()=> peli.radat[0].lukko.alpha,x=> peli.radat[0].lukko.alpha = x, 0, 0.5f).SetEase(Ease.OutSine);
					yield return new WaitForSeconds(0.5f);
					peli.radat[0].auki = true;
					NGUITools.SetActive(peli.radat[0].lukko.cachedGameObject, false);
				}
			}
			yield return new WaitForSeconds(0.25f);
				
		// Same reset as the normal ending, so the panel and collider are left the same way
		// whichever path finished.
		tulosvalikko.cachedTransform.localPosition = new Vector3(tulostausta.width+50,0,0);
		tulosvalikko.alpha = 0;
		tulostaptoskip.alpha = 0;
		kolikoita = 0;
		if(OnResetHole != null)OnResetHole();
		NGUITools.SetActive(ruutuCollider, false);
	}

	/// <summary>
	/// Does nothing unless the state is Valikko. It turns off the player camera, swaps peliAudio
	/// for menuAudio, shows the menu with the start buttons, hides the disc picker and game panel,
	/// and selects the attributes tab.
	/// </summary>
	private void valikkoon() {
		if (peli.state == Peli.State.Valikko) {	
			pelaajakamera.GetComponent<Camera>().enabled = false;
			peliAudio.enabled = false;
			menuAudio.enabled = true;
			NGUITools.SetActive(valikko.gameObject, true);
			pelivalikko.alpha = 0;
			valikko.alpha = 1;
			ylavalikko.alpha = 1;
			pelaajavalikko.alpha = 0;
			NGUITools.SetActive(kiekkoTausta, false);
			kiekkoValintaUiCenterOnChild.enabled = false;
			usediscNappi.alpha = 0;
			startHoleNappiUiwidget.alpha = 1;
			startRoundNappiUiwidget.alpha = 1;
			myDiscsToggle.Set(false);
			myAttributesToggle.Set(true);
			NGUITools.SetActive(optionspopup.gameObject, false);
			NGUITools.SetActive(pelivalikko.gameObject, false);	
		}
	}

	/// <summary>
	/// KillAll stops every running tween first, including result-panel tweens, so they don't fight
	/// these fades. The menu object is deactivated only after its 0.25 s fade-out has finished.
	/// </summary>
	public IEnumerator peliin() {
		DOTween.KillAll();
		NGUITools.SetActive(pelivalikko.gameObject, true);
		DOTween.To(()=> valikko.alpha,x=> valikko.alpha = x, 0, 0.25f).SetEase(Ease.OutSine);
		DOTween.To(()=> pelivalikko.alpha,x=> pelivalikko.alpha = x, 1, 0.25f).SetEase(Ease.OutSine);
		DOTween.To(()=> pelaajavalikko.alpha,x=> pelaajavalikko.alpha = x, 0, 0.25f).SetEase(Ease.OutSine);
		NGUITools.SetActive(kiekkoTausta, true);
		kiekkoValintaUiCenterOnChild.enabled = true;
		startHoleNappiUiwidget.alpha = 0;
		startRoundNappiUiwidget.alpha = 0;
		usediscNappi.alpha = 1;
		myAttributesToggle.Set(false);
		myDiscsToggle.Set(true);
		yield return new WaitForSeconds(0.25f);
		NGUITools.SetActive(valikko.gameObject, false);
	}

	/// <summary>
	/// Acts only in Valikko. The collider blocks input while the menu fades out and the loading
	/// screen fades in.
	/// </summary>
	public void OpenLoadingscreen() { //jos aukeaa latausruutu, ei paivita animaatiot
		if (peli.state == Peli.State.Valikko) {
			NGUITools.SetActive(ruutuCollider, true);
			NGUITools.SetActive(latausruutu.gameObject, true);
			DOTween.To(()=> valikko.alpha,x=> valikko.alpha = x, 0, 0.25f).SetEase(Ease.OutSine);
			DOTween.To(()=> latausruutu.alpha,x=> latausruutu.alpha = x, 1, 0.25f).SetEase(Ease.OutSine);
		}
	}
}
