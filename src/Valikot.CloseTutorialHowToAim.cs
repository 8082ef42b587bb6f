/*
 * Plays two UI coroutines on the tutorial panels. One closes the opening tutorial and records it
 * as done; the other runs a scripted aiming demonstration. Each runs only when peli.state is Peli
 * or Kierros, switches it to Ohje while it runs, and restores the state it found at the end, so a
 * second start during a run falls to the else branch and only waits one frame. Steps are DOTween
 * tweens paced by WaitForSeconds, so each later step relies on the earlier tween having had time
 * to finish. Both must be started as coroutines; calling them directly only creates the
 * enumerator.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public partial class Valikot : MonoBehaviour {

	/// <summary>
	/// Takes 1.5 s in all: 0.5 s for the continue window to fade and the icon to grow, then 1 s for
	/// the icon to fly to tutorialIconTransform and fade, after which the three tutorial objects
	/// are deactivated.
	/// </summary>
	IEnumerator CloseTutorial ()
	{
		if (peli.state == Peli.State.Peli) {
			// Setting Ohje before the first yield is what blocks a second run and marks the game
			// as busy while the animation plays.
			peli.state = Peli.State.Ohje;
			DOTween.To(()=> tutorialAloitusohjeJatkoikkuna.alpha, x=> tutorialAloitusohjeJatkoikkuna.alpha = x, 0f, 0.5f).SetEase(Ease.OutSine);
			tutorialIcon.cachedTransform.DOScale(new Vector3(1.5f,1.5f,1.5f),0.5f).SetEase(Ease.OutSine);
			// The wait matches the 0.5 s tweens above, so the move below starts from the enlarged
			// icon.
			yield return new WaitForSeconds(0.5f);
			// The target position is a Vector3 copied when the tween is created, so moving
			// tutorialIconTransform afterwards does not redirect the icon.
			tutorialIcon.cachedTransform.DOMove (tutorialIconTransform.position, 1f).SetEase(Ease.OutSine);
			DOTween.To(()=> tutorialIcon.alpha, x=> tutorialIcon.alpha = x, 0f,1f).SetEase(Ease.OutSine);
			yield return new WaitForSeconds(1f);
			// Deactivation waits for the 1 s fade to end; doing it earlier would cut the icon off
			// while still visible.
			NGUITools.SetActive (tutorialIcon.gameObject, false);
			NGUITools.SetActive (tutorialAloitusohjeJatkoikkuna.gameObject, false);
			NGUITools.SetActive (tutorialvalikko.gameObject, false);
			// Completion is written both with ES2 under the key "tutorialdone" and in
			// peli.tutorialDone, and only after the animation, so a run that stops partway records
			// neither.
			ES2.Save (true, "tutorialdone");
			peli.tutorialDone = true;
			// Returns to the state found on entry; the Kierros branch below is the same sequence
			// and differs only in restoring Kierros.
			peli.state = Peli.State.Peli;
		} else if (peli.state == Peli.State.Kierros) {
			peli.state = Peli.State.Ohje;
			DOTween.To(()=> tutorialAloitusohjeJatkoikkuna.alpha, x=> tutorialAloitusohjeJatkoikkuna.alpha = x, 0f, 0.5f).SetEase(Ease.OutSine);
			tutorialIcon.cachedTransform.DOScale(new Vector3(1.5f,1.5f,1.5f),0.5f).SetEase(Ease.OutSine);
			yield return new WaitForSeconds(0.5f);
			tutorialIcon.cachedTransform.DOMove (tutorialIconTransform.position, 1f).SetEase(Ease.OutSine);
			DOTween.To(()=> tutorialIcon.alpha, x=> tutorialIcon.alpha = x, 0f,1f).SetEase(Ease.OutSine);
			yield return new WaitForSeconds(1f);
			NGUITools.SetActive (tutorialIcon.gameObject, false);
			NGUITools.SetActive (tutorialAloitusohjeJatkoikkuna.gameObject, false);
			NGUITools.SetActive (tutorialvalikko.gameObject, false);
			ES2.Save (true, "tutorialdone");
			peli.tutorialDone = true;
			// Restores Kierros, the state this branch was entered from.
			peli.state = Peli.State.Kierros;
		} else
			yield return null;
	}

	/// <summary>
	/// The waits add up to 11.5 s: 0.5 s popup fade, 0.5 s setup, 3 s of text, 1 s text exit, then
	/// a hand that appears, presses, and drags up, down, left and right for 1 s each while the
	/// camera and player turn with it, and a 0.5 s fade out.
	/// </summary>
	IEnumerator HowToAimButton ()
	{
		if (peli.state == Peli.State.Peli) {
			peli.state = Peli.State.Ohje;
			// Paired with AimTutorialStop near the end, which is called only once the panel has
			// faded out.
			thrower.AimTutorialStart ();
			DOTween.To(()=> howtoplaypopup.alpha, x=> howtoplaypopup.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
			// The popup fade takes 0.25 s but the wait is 0.5 s, so the popup sits fully
			// transparent for a quarter second before the panel appears.
			yield return new WaitForSeconds(0.5f);
			// Every element is reset here on each run, because a previous run leaves the hand at
			// scale 1.1, the touch marker at 0.5 and the text offset to x 10.
			NGUITools.SetActive (tutorialvalikko.gameObject, true);
			tutorialvalikko.alpha = 1;
			tutorialKasi.alpha = 0;
			tutorialKosketus.alpha = 0;
			tutorialHowToAimTeksti.alpha = 0;
			// The hand starts at double size at (0, 200) and is later tweened down to scale 1
			// while it fades in.
			tutorialKasi.cachedTransform.localScale = new Vector3 (2f, 2f, 2f);
			tutorialKasi.cachedTransform.localPosition = new Vector3 (0f, 200f, 0f);
			tutorialKosketus.cachedTransform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
			// The text starts 10 units left of its resting x of 0, slides in to 0, and later exits
			// 10 units to the right.
			tutorialHowToAimTeksti.cachedTransform.localPosition = new Vector3 (-10f, 125f, 0f);
			yield return new WaitForSeconds(0.5f);
			DOTween.To (()=> tutorialHowToAimTeksti.alpha, x=> tutorialHowToAimTeksti.alpha = x, 1, 0.25f).SetEase (Ease.OutSine);
			tutorialHowToAimTeksti.cachedTransform.DOLocalMoveX (0, 0.5f).SetEase (Ease.OutSine);
			// Holds the text for 3 s; its 0.5 s slide has long finished by then.
			yield return new WaitForSeconds(3);
			DOTween.To (()=> tutorialHowToAimTeksti.alpha, x=> tutorialHowToAimTeksti.alpha = x, 0, 0.25f).SetEase (Ease.OutSine);
			tutorialHowToAimTeksti.cachedTransform.DOLocalMoveX (10, 0.5f).SetEase (Ease.OutSine);
			yield return new WaitForSeconds(1f);
			tutorialKasi.cachedTransform.DOScale (new Vector3 (1, 1, 1), 1).SetEase (Ease.OutSine);
			DOTween.To (()=> tutorialKasi.alpha, x=> tutorialKasi.alpha = x, 1, 1).SetEase (Ease.OutSine);
			yield return new WaitForSeconds(1);
			// The touch marker pops from scale 0.5 to 1 with OutExpo while fading in over only 0.1
			// s, showing the press before the drag begins.
			DOTween.To (()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 1, 0.1f).SetEase (Ease.OutSine);
			tutorialKosketus.cachedTransform.DOScale (new Vector3 (1, 1, 1), 0.5f).SetEase (Ease.OutExpo);
			yield return new WaitForSeconds(1f);
			tutorialKasi.cachedTransform.DOLocalMoveY (250,1).SetEase (Ease.OutSine);
			// Each target angle is built from localEulerAngles when the tween is created. Because
			// every wait equals its 1 s tween, the camera has reached x − 5 when the next step
			// reads it, so the +5 step brings it back; with shorter waits the read would land
			// mid-tween and the camera would not return. Example: pitch 10 goes to 5, then back to
			// 10.
			pelaajakamera.DOLocalRotate(new Vector3(pelaajakamera.localEulerAngles.x-5, pelaajakamera.localEulerAngles.y, pelaajakamera.localEulerAngles.z),1).SetEase (Ease.OutSine);
			yield return new WaitForSeconds(1f);
			tutorialKasi.cachedTransform.DOLocalMoveY (200,1).SetEase (Ease.OutSine);
			pelaajakamera.DOLocalRotate(new Vector3(pelaajakamera.localEulerAngles.x+5, pelaajakamera.localEulerAngles.y, pelaajakamera.localEulerAngles.z),1).SetEase (Ease.OutSine);
			yield return new WaitForSeconds(1f);
			// Horizontal drag turns pelaaja by 5 degrees around y and leaves the camera pitch
			// alone, so vertical drag maps to camera pitch and horizontal drag to player yaw.
			tutorialKasi.cachedTransform.DOLocalMoveX (-125,1).SetEase (Ease.OutSine);
			pelaaja.DOLocalRotate (new Vector3 (pelaaja.localEulerAngles.x, pelaaja.localEulerAngles.y-5, pelaaja.localEulerAngles.z), 1).SetEase (Ease.OutSine);
			yield return new WaitForSeconds(1f);
			tutorialKasi.cachedTransform.DOLocalMoveX (0,1).SetEase (Ease.OutSine);
			pelaaja.DOLocalRotate (new Vector3 (pelaaja.localEulerAngles.x, pelaaja.localEulerAngles.y+5, pelaaja.localEulerAngles.z), 1).SetEase (Ease.OutSine);
			yield return new WaitForSeconds(1f);
			// Release: the marker fades and shrinks back to 0.5 and the hand grows slightly to
			// 1.1, all while the whole panel fades over 0.5 s.
			DOTween.To (()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 0, 0.1f).SetEase (Ease.OutSine);
			tutorialKosketus.cachedTransform.DOScale (new Vector3 (0.5f, 0.5f, 0.5f), 0.25f).SetEase (Ease.OutExpo);
			tutorialKasi.cachedTransform.DOScale (new Vector3 (1.1f, 1.1f, 1.1f), 0.25f).SetEase (Ease.OutSine);
			DOTween.To (()=> tutorialvalikko.alpha, x=> tutorialvalikko.alpha = x, 0, 0.5f).SetEase (Ease.OutSine);
			yield return new WaitForSeconds(0.5f);
			// Called only after the panel's 0.5 s fade; the alphas below are then set to 0
			// directly rather than left to the tweens' final values.
			thrower.AimTutorialStop ();
			tutorialvalikko.alpha = 0;
			tutorialKasi.alpha = 0;
			tutorialKosketus.alpha = 0;
			NGUITools.SetActive (tutorialvalikko.gameObject, false);
			// howtoplaypopup is left at alpha 0 when deactivated, and nothing here raises it
			// again, so code that shows it later must set its alpha.
			NGUITools.SetActive (howtoplaypopup.gameObject, false);
			// Restores Peli; the Kierros branch repeats the same timeline and restores Kierros
			// instead.
			peli.state = Peli.State.Peli;
		} else if (peli.state == Peli.State.Kierros) {
			peli.state = Peli.State.Ohje;
			thrower.AimTutorialStart ();
			DOTween.To(()=> howtoplaypopup.alpha, x=> howtoplaypopup.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
			yield return new WaitForSeconds(0.5f);
			NGUITools.SetActive (tutorialvalikko.gameObject, true);
			tutorialvalikko.alpha = 1;
			tutorialKasi.alpha = 0;
			tutorialKosketus.alpha = 0;
			tutorialHowToAimTeksti.alpha = 0;
			tutorialKasi.cachedTransform.localScale = new Vector3 (2f, 2f, 2f);
			tutorialKasi.cachedTransform.localPosition = new Vector3 (0f, 200f, 0f);
			tutorialKosketus.cachedTransform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
			tutorialHowToAimTeksti.cachedTransform.localPosition = new Vector3 (-10f, 125f, 0f);
			yield return new WaitForSeconds(0.5f);
			DOTween.To (()=> tutorialHowToAimTeksti.alpha, x=> tutorialHowToAimTeksti.alpha = x, 1, 0.25f).SetEase (Ease.OutSine);
			tutorialHowToAimTeksti.cachedTransform.DOLocalMoveX (0, 0.5f).SetEase (Ease.OutSine);
			yield return new WaitForSeconds(3);
			DOTween.To (()=> tutorialHowToAimTeksti.alpha, x=> tutorialHowToAimTeksti.alpha = x, 0, 0.25f).SetEase (Ease.OutSine);
			tutorialHowToAimTeksti.cachedTransform.DOLocalMoveX (10, 0.5f).SetEase (Ease.OutSine);
			yield return new WaitForSeconds(1f);
			tutorialKasi.cachedTransform.DOScale (new Vector3 (1, 1, 1), 1).SetEase (Ease.OutSine);
			DOTween.To (()=> tutorialKasi.alpha, x=> tutorialKasi.alpha = x, 1, 1).SetEase (Ease.OutSine);
			yield return new WaitForSeconds(1);
			DOTween.To (()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 1, 0.1f).SetEase (Ease.OutSine);
			tutorialKosketus.cachedTransform.DOScale (new Vector3 (1, 1, 1), 0.5f).SetEase (Ease.OutExpo);
			yield return new WaitForSeconds(1f);
			tutorialKasi.cachedTransform.DOLocalMoveY (250,1).SetEase (Ease.OutSine);
			pelaajakamera.DOLocalRotate(new Vector3(pelaajakamera.localEulerAngles.x-5, pelaajakamera.localEulerAngles.y, pelaajakamera.localEulerAngles.z),1).SetEase (Ease.OutSine);
			yield return new WaitForSeconds(1f);
			tutorialKasi.cachedTransform.DOLocalMoveY (200,1).SetEase (Ease.OutSine);
			pelaajakamera.DOLocalRotate(new Vector3(pelaajakamera.localEulerAngles.x+5, pelaajakamera.localEulerAngles.y, pelaajakamera.localEulerAngles.z),1).SetEase (Ease.OutSine);
			yield return new WaitForSeconds(1f);
			tutorialKasi.cachedTransform.DOLocalMoveX (-125,1).SetEase (Ease.OutSine);
			pelaaja.DOLocalRotate (new Vector3 (pelaaja.localEulerAngles.x, pelaaja.localEulerAngles.y-5, pelaaja.localEulerAngles.z), 1).SetEase (Ease.OutSine);
			yield return new WaitForSeconds(1f);
			tutorialKasi.cachedTransform.DOLocalMoveX (0,1).SetEase (Ease.OutSine);
			pelaaja.DOLocalRotate (new Vector3 (pelaaja.localEulerAngles.x, pelaaja.localEulerAngles.y+5, pelaaja.localEulerAngles.z), 1).SetEase (Ease.OutSine);
			yield return new WaitForSeconds(1f);
			DOTween.To (()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 0, 0.1f).SetEase (Ease.OutSine);
			tutorialKosketus.cachedTransform.DOScale (new Vector3 (0.5f, 0.5f, 0.5f), 0.25f).SetEase (Ease.OutExpo);
			tutorialKasi.cachedTransform.DOScale (new Vector3 (1.1f, 1.1f, 1.1f), 0.25f).SetEase (Ease.OutSine);
			DOTween.To (()=> tutorialvalikko.alpha, x=> tutorialvalikko.alpha = x, 0, 0.5f).SetEase (Ease.OutSine);
			yield return new WaitForSeconds(0.5f);
			thrower.AimTutorialStop ();
			tutorialvalikko.alpha = 0;
			tutorialKasi.alpha = 0;
			tutorialKosketus.alpha = 0;
			NGUITools.SetActive (tutorialvalikko.gameObject, false);
			NGUITools.SetActive (howtoplaypopup.gameObject, false);
			// Restores Kierros, ending the Ohje state set at the start of this branch.
			peli.state = Peli.State.Kierros;
		} else
			yield return null;
	}
}
