/*
 * Drives the UI, camera and audio changes around one hole, mostly by branching on peli.state
 * (Peli, Kierros, Tulos, Kierrostulos) and animating NGUI widget alpha with DOTween. LoadHole
 * covers the screen with latausruutu, and OpenHole then fades it and the menus out while
 * introvalikko fades in. StartHole swaps to pelivalikko, starts the ambient loops and can open the
 * tutorial. ShowRoundScore, RestartButton and BackToMenu are coroutines that order their steps
 * with timed waits. They share fields such as kierrosvalmisKamera, which ShowRoundScore sets and
 * BackToMenu clears, and raise OnResetHole and OnRestart only when those have subscribers.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using PigeonCoopToolkit.AllTheTags;

public partial class Valikot : MonoBehaviour {

	public void LoadHole()
	{
		// Peli and Kierros show latausruutu fully opaque at once; Tulos fades it from 0 to 1 over
		// 0.25s instead. Any other state leaves it untouched.
		if (peli.state == Peli.State.Peli)
		{
			NGUITools.SetActive (latausruutu.gameObject, true);
			latausruutu.alpha = 1;
		}
		else if (peli.state == Peli.State.Kierros)
		{
			NGUITools.SetActive (latausruutu.gameObject, true);
			latausruutu.alpha = 1;
		}
		else if (peli.state == Peli.State.Tulos)
		{
			NGUITools.SetActive (latausruutu.gameObject, true);
			latausruutu.alpha = 0;

			DOTween.To (()=> latausruutu.alpha, x=> latausruutu.alpha = x, 1, 0.25f).SetEase (Ease.OutSine);
		}
	}

    public void OpenHole()
    {
		// valikon ja latausruudun fadeouttaus sekä pois enablaus ja introvalikon fadein
		if (peli.state == Peli.State.Peli)
		{
			// Each fade-out deactivates its object in OnComplete, so it stays active for the 0.25s
			// fade. ylavalikko is only faded and stays active.
			DOTween.To (()=> valikko.alpha, x=> valikko.alpha = x, 0, 0.25f).SetEase (Ease.OutSine).OnComplete ( ()=> NGUITools.SetActive (valikko.gameObject, false));
			DOTween.To (()=> pelaajavalikko.alpha, x=> pelaajavalikko.alpha = x, 0, 0.25f).SetEase (Ease.OutSine).OnComplete (() => NGUITools.SetActive (pelaajavalikko.gameObject, false));
			DOTween.To (()=> ylavalikko.alpha, x=> ylavalikko.alpha = x, 0, 0.25f).SetEase (Ease.OutSine);
			DOTween.To (()=> latausruutu.alpha, x=> latausruutu.alpha = x, 0, 0.25f).SetEase (Ease.OutSine).OnComplete (() => NGUITools.SetActive (latausruutu.gameObject, false));

			NGUITools.SetActive (introvalikko.gameObject, true);
			DOTween.To (()=> introvalikko.alpha, x=> introvalikko.alpha = x, 1, 0.25f).SetEase (Ease.OutSine);

			menuAudio.enabled = false;
			peliAudio.enabled = true;

			musiikki.TriggerPlaylistClip ("Intro");

			NGUITools.SetActive (ruutuCollider, false);
		}
		else if (peli.state == Peli.State.Kierros)
		{
			// vaylaNumero is 1-based, hence the -1 into levelit. With vaylaNumero 3 and a par of 4
			// the label reads "Hole 3\nPar 4". This Kierros branch fills the labels before fading;
			// the Peli branch leaves them as they were.
			introvalikkoVayla.text = "Hole " + peli.vaylaNumero + "\nPar " + peli.radat [peli.rataNumero].levelit [peli.vaylaNumero - 1].par;
			introvalikkoScore.text = peli.kokonaisTulosPar.ToString ();

			DOTween.To (()=> valikko.alpha, x=> valikko.alpha = x, 0, 0.25f).SetEase (Ease.OutSine).OnComplete ( ()=> NGUITools.SetActive (valikko.gameObject, false));
			DOTween.To (()=> pelaajavalikko.alpha, x=> pelaajavalikko.alpha = x, 0, 0.25f).SetEase (Ease.OutSine).OnComplete (() => NGUITools.SetActive (pelaajavalikko.gameObject, false));
			DOTween.To (()=> ylavalikko.alpha, x=> ylavalikko.alpha = x, 0, 0.25f).SetEase (Ease.OutSine);
			DOTween.To (()=> latausruutu.alpha, x=> latausruutu.alpha = x, 0, 0.25f).SetEase (Ease.OutSine).OnComplete (() => NGUITools.SetActive (latausruutu.gameObject, false));

			NGUITools.SetActive (introvalikko.gameObject, true);
			DOTween.To (()=> introvalikko.alpha, x=> introvalikko.alpha = x, 1, 0.25f).SetEase (Ease.OutSine);

			menuAudio.enabled = false;
			peliAudio.enabled = true;

			musiikki.TriggerPlaylistClip ("Intro");

			NGUITools.SetActive (ruutuCollider, false);
		}

    }

    public void StartHole()
    {
		// introvalikko pois, nappuloita päälle, tutorial mahdollisesti

        NGUITools.SetActive(introvalikko.gameObject, false);
        NGUITools.SetActive(pelivalikko.gameObject, true);
        // pelivalikko may have been left at alpha 0 by ShowRoundScore, RestartButton or
        // BackToMenu, so it is reset to opaque here.
        pelivalikko.alpha = 1;

		NGUITools.SetActive(kiekkoTausta, true);
		kiekkoValintaUiCenterOnChild.enabled = true;

        startHoleNappiUiwidget.alpha = 0;
        startRoundNappiUiwidget.alpha = 0;

		usediscNappi.alpha = 1;

		// Opens the discs tab rather than the attributes tab.
		myAttributesToggle.Set (false);
		myDiscsToggle.Set (true);

		musiikki.FadeToVolume (0, 1, null);
		MasterAudio.PlaySound("tuuli", 1f, null, 0f, null, true, false);
		MasterAudio.PlaySound("tuuli2", 1f, null, 0f, null, true, false);
		MasterAudio.PlaySound("linnut", 1f, null, 0f, null, true, false);

		// Both tutorial handlers are attached on every StartHole call made while tutorialDone is
		// false.
		if (peli.tutorialDone == false)
		{
			// tutorialien "Next" ja close"-nappuloiden eventdelegaatit

			showTutorialButton.OnShowTutorialButtonClick += ShowTutorial;
			closeTutorialButton.OnCloseTutorialButtonClick += CloseTutorial;
		
			//  aloitus tutoriali päälle

			NGUITools.SetActive(tutorialvalikko.gameObject, true);
			tutorialvalikko.alpha = 1;
			// Stays invisible at the start; only tutorialAloitusohjeIkkuna fades in, over 0.5s.
			katisyysvalikkoJatkoohjeikkuna.alpha = 0;

			NGUITools.SetActive(tutorialAloitusohjeIkkuna.gameObject, true);
			DOTween.To(() => tutorialAloitusohjeIkkuna.alpha, x => tutorialAloitusohjeIkkuna.alpha = x, 1, 0.5f).SetEase(Ease.OutSine);

		}
    }

    public void GetHoleWind(int windAmount)
    {
        // A wind of 0 hides the arrow mesh, while any nonzero value, negatives included, shows it.
        // The label is written either way, e.g. 3 gives "3 m/s".
        if(windAmount == 0)
        {
            tuuliNuoli.GetComponent<MeshRenderer>().enabled = false;
        } else
        {
            tuuliNuoli.GetComponent<MeshRenderer>().enabled = true;
        }
        thrower.tuuliUiLabel.text = windAmount + " m/s";
    }

    public IEnumerator ShowRoundScore()
    {
		tuloksetkolikkomaara.text = "" + kolikoita;

		// The null check avoids invoking an event that has no subscribers.
		if (OnUpdateKolikot != null)
		{
			OnUpdateKolikot (kolikoita);
		}

        pelaajakamera.GetComponent<Camera>().enabled = false;

        // This is an assignment, not a comparison: the lookup result is stored in the field and
        // then tested through Unity's implicit bool, so the camera is enabled only if a tagged
        // object exists. BackToMenu later clears the field.
        if (kierrosvalmisKamera = GameObject.FindGameObjectWithTag("kierrosvalmis"))
        {
            kierrosvalmisKamera.GetComponent<Camera>().enabled = true;
        }

		musiikki.TriggerPlaylistClip ("Result_Song_1_40s");

        pelivalikko.alpha = 0;
        tuloksettaulukko.alpha = 0;
        // The table starts 10 units below its resting y of -200 and the button 10 above its 200,
        // so the later DOLocalMoveY calls slide them in while they fade.
        tuloksettaulukko.cachedTransform.localPosition = new Vector3(0, -210, 0);
		tuloksetBackToMenuNappi.alpha = 0;
		tuloksetBackToMenuNappi.cachedTransform.localPosition = new Vector3(0, 190, 0);

		DOTween.To (()=> latausruutu.alpha, x=> latausruutu.alpha = x, 0, 0.5f).SetEase (Ease.OutSine).OnComplete (() => NGUITools.SetActive (latausruutu.gameObject, false));


        NGUITools.SetActive(tuloksettaulukko.cachedGameObject, true);

        // Timeline: the table appears at about 1s, and ruutuCollider is hidden and the button
        // revealed at about 3s.
        yield return new WaitForSeconds(1.0f);

		tuloksettaulukko.cachedTransform.DOLocalMoveY(-200, 0.5f).SetEase(Ease.OutSine);
        DOTween.To(() => tuloksettaulukko.alpha, x => tuloksettaulukko.alpha = x, 1, 0.5f).SetEase(Ease.OutSine);

        yield return new WaitForSeconds(2.0f);

		NGUITools.SetActive (ruutuCollider, false);

		tuloksetBackToMenuNappi.cachedTransform.DOLocalMoveY(200, 0.5f).SetEase(Ease.OutSine);
		DOTween.To(() => tuloksetBackToMenuNappi.alpha, x => tuloksetBackToMenuNappi.alpha = x, 1, 0.5f).SetEase(Ease.OutSine);

    }


	IEnumerator RestartButton()
	{
		if (peli.state == Peli.State.Peli)
		{
			// LoadHole shows latausruutu before the hole is reset, so the reset happens behind it.
			// The Peli and Kierros branches differ mainly in the hole index sent to OnRestart.
			LoadHole ();
			MasterAudio.StopMixer ();
			musiikki.FadeToVolume (1, 0,null);

			// Lets the loading screen and the stopped mixer settle before menus and the hole are
			// reset.
			yield return new WaitForSeconds (0.25f);

			optionspopup.alpha = 0;
			pelivalikko.alpha = 0;

			if (OnResetHole != null) {
				OnResetHole ();
			}

			if (OnRestart != null)
			{
				// Peli restarts the same course and hole from courseNumberTemp and holeNumberTemp.
				StartCoroutine (OnRestart (courseNumberTemp, holeNumberTemp));
			}

			NGUITools.SetActive (optionspopup.cachedGameObject, false);
		}
		else if (peli.state == Peli.State.Kierros)
		{
			LoadHole ();
			MasterAudio.StopMixer ();
			musiikki.FadeToVolume (1, 0,null);

			yield return new WaitForSeconds (0.25f);

			// Turning the player off and on makes Unity run OnDisable and then OnEnable on its
			// components.
			pelaaja.gameObject.SetActive (false);
			pelaaja.gameObject.SetActive (true);

			NGUITools.SetActive (ruutuCollider, false);
			optionspopup.alpha = 0;
			pelivalikko.alpha = 0;

			if (OnResetHole != null) {
				OnResetHole ();
			}

			if (OnRestart != null)
			{
				// Kierros restarts the course from hole index 0 rather than the current hole.
				StartCoroutine (OnRestart (courseNumberTemp, 0));
			}

			NGUITools.SetActive (optionspopup.cachedGameObject, false);
		}
		else
		{
			// In any other state the coroutine only waits one frame and changes nothing.
			yield return null;
		}
			
	}

	IEnumerator BackToMenu()
	{
		if (peli.state == Peli.State.Peli)
		{
			// The state is switched first, so calls to LoadHole, OpenHole or RestartButton during
			// the fade fall through their state checks.
			peli.state = Peli.State.Valikko;

			MasterAudio.StopMixer ();
			kiekot.drawUiOmatKiekot ();

			NGUITools.SetActive (valikkoonruutu.gameObject, true);
			// valikkoonruutu fades in over 0.25s, and the wait below matches it, so the reset
			// below happens while the screen is covered.
			DOTween.To (()=> valikkoonruutu.alpha, x=> valikkoonruutu.alpha = x, 1, 0.25f).SetEase (Ease.OutSine);

			yield return new WaitForSeconds (0.25f);

			pelaaja.gameObject.SetActive (false);
			pelaaja.gameObject.SetActive (true);

			NGUITools.SetActive (ruutuCollider, false);

			pelivalikko.alpha = 0;

			optionspopup.alpha = 0;

			if (OnResetHole != null) {
				OnResetHole ();
			}

			musiikki.FadeToVolume (1, 0,null);
			musiikki.TriggerPlaylistClip("Main_Title_75s_Loop");

			kamerat = new List<GameObject> (PigeonCoopToolkit.AllTheTags.Tags.FindGameObjectsWithTag ("kamera"));

			foreach (GameObject kamera in kamerat)
			{
				// The Peli branch deactivates whole camera objects, while Kierros and Kierrostulos
				// only disable their Camera components.
				kamera.SetActive (false);
			}

			yield return new WaitForSeconds (0.25f);

			// The second 0.25s wait above gives the reset a moment before the cover fades back out
			// and valikkoon runs.
			DOTween.To (()=> valikkoonruutu.alpha, x=> valikkoonruutu.alpha = x, 0, 0.25f).SetEase (Ease.OutSine).OnComplete (() => NGUITools.SetActive (valikkoonruutu.gameObject, false));

			valikkoon();
		}
		else if (peli.state == Peli.State.Kierros)
		{
			peli.state = Peli.State.Valikko;

			MasterAudio.StopMixer ();
			kiekot.drawUiOmatKiekot ();

			NGUITools.SetActive (valikkoonruutu.gameObject, true);
			DOTween.To (()=> valikkoonruutu.alpha, x=> valikkoonruutu.alpha = x, 1, 0.25f).SetEase (Ease.OutSine);

			yield return new WaitForSeconds (0.25f);

			pelaaja.gameObject.SetActive (false);
			pelaaja.gameObject.SetActive (true);

			NGUITools.SetActive (ruutuCollider, false);

			pelivalikko.alpha = 0;
			// Hides the result table and button in case ShowRoundScore showed them.
			tuloksettaulukko.alpha = 0;
			tuloksetBackToMenuNappi.alpha = 0;

			if (OnResetHole != null) {
				OnResetHole ();
			}

			musiikki.FadeToVolume (1, 0,null);
			musiikki.TriggerPlaylistClip("Main_Title_75s_Loop");

			kamerat = new List<GameObject> (PigeonCoopToolkit.AllTheTags.Tags.FindGameObjectsWithTag ("kamera"));

			foreach (GameObject kamera in kamerat)
			{
				kamera.GetComponent<Camera> ().enabled = false;
			}

			if (kierrosvalmisKamera)
			{
				// Drops the reference stored by ShowRoundScore. The camera itself was already
				// disabled if it carried the "kamera" tag.
				kierrosvalmisKamera = null;
			}

			yield return new WaitForSeconds (0.25f);

			DOTween.To (()=> valikkoonruutu.alpha, x=> valikkoonruutu.alpha = x, 0, 0.25f).SetEase (Ease.OutSine).OnComplete (() => NGUITools.SetActive (valikkoonruutu.gameObject, false));

			valikkoon();
		}
       	else if (peli.state == Peli.State.Kierrostulos)
        {
			peli.state = Peli.State.Valikko;

			MasterAudio.StopMixer ();
			// Unlike the other branches, this one calls UpdateWear instead of drawUiOmatKiekot and
			// does not toggle the player.
			kiekot.UpdateWear ();

			// fadeout

			NGUITools.SetActive (valikkoonruutu.gameObject, true);
			DOTween.To (()=> valikkoonruutu.alpha, x=> valikkoonruutu.alpha = x, 1, 0.25f).SetEase (Ease.OutSine);

			yield return new WaitForSeconds (0.25f);

			pelivalikko.alpha = 0;
			tuloksettaulukko.alpha = 0;
			tuloksetBackToMenuNappi.alpha = 0;

			if (OnResetHole != null) {
				OnResetHole ();
			}

			musiikki.FadeToVolume (1, 0,null);
			musiikki.TriggerPlaylistClip("Main_Title_75s_Loop");

			kamerat = new List<GameObject> (PigeonCoopToolkit.AllTheTags.Tags.FindGameObjectsWithTag ("kamera"));

			foreach (GameObject kamera in kamerat)
			{
				kamera.GetComponent<Camera> ().enabled = false;
			}

			if (kierrosvalmisKamera)
			{
				kierrosvalmisKamera = null;
			}

			yield return new WaitForSeconds (0.25f);

			DOTween.To (()=> valikkoonruutu.alpha, x=> valikkoonruutu.alpha = x, 0, 0.25f).SetEase (Ease.OutSine).OnComplete (() => NGUITools.SetActive (valikkoonruutu.gameObject, false));

			valikkoon();

			// The result table is deactivated one frame after valikkoon, not alongside the fade.
			yield return new WaitForEndOfFrame ();

          	NGUITools.SetActive (tuloksettaulukko.cachedGameObject, false);
        }
		else
		{
			// In any other state the coroutine only waits one frame.
			yield return null;
		}

    }

	// delegaatti, joka koskee vain yksittäisen väylän tuloksen lähettämistä tulostaululle - agentClasseissa

	public void OnHoleComplete(int heitot, int tulos, string teksti, int tahdet)
	{
		// Keeps the started iterator in holecomplete, so the running coroutine stays reachable
		// from other members.
		holecomplete = HoleComplete (heitot, tulos, teksti, tahdet);
		StartCoroutine (holecomplete);
	}
}
