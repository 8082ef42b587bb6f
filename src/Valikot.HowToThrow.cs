/*
 * Plays a scripted throwing demonstration as a coroutine, run only when peli.state is Peli or
 * Kierros. It sets the state to Ohje for the whole run, then puts back the state it started in.
 * The how-to-play popup fades out and tutorialvalikko appears, and a text label slides in and out.
 * If thrower.angleAdjust is set, tutorialKasi and thrower.angleAdjustSlider are swept together
 * first. Then thrower.animator is driven by hand (frozen, run backward, released) while the
 * thrower calls go in order: ThrowTutorialStart, optionally StartAngleAdjustTutorial and
 * StopAngleAdjustTutorial, then ThrowTutorialThrowStart, ThrowTutorialThrow and ThrowTutorialStop.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using DG.Tweening;

public partial class Valikot : MonoBehaviour {

	/// <summary>
	/// Runs only while something iterates it as a coroutine. DOTween calls start tweens and return
	/// at once, so the WaitForSeconds yields alone set the pacing. Each wait is at least as long as
	/// the tweens it follows, so each stage finishes before the next starts.
	/// </summary>
	private IEnumerator HowToThrowButton() {
		// State becomes Ohje before the first yield. If this runs again mid-demonstration, it
		// finds Ohje and drops to the final else, so two runs never overlap.
		if (peli.state == Peli.State.Peli) {
			peli.state = Peli.State.Ohje;
			thrower.ThrowTutorialStart();
			// Fades the popup to 0 over 0.25 s. The 0.5 s wait below lets the fade finish before
			// tutorialvalikko is shown; the popup object itself is only deactivated at the very
			// end.
			DOTween.To (()=>howtoplaypopup.alpha,x=>howtoplaypopup.alpha=x,0f,0.25f).SetEase (Ease.OutSine);
			yield return new WaitForSeconds (0.5f);
			// Both branches reset the same widgets and differ only in tutorialKasi's start height:
			// -285 when the angle sweep will run, -125 otherwise. The resets clear scale, position
			// and alpha left over from an earlier run.
			if (thrower.angleAdjust) {
				NGUITools.SetActive (tutorialvalikko.gameObject, true);
				tutorialvalikko.alpha = 1f;
				tutorialKasi.alpha = 0f;
				tutorialKosketus.alpha = 0f;
				tutorialHowToThrowTeksti.alpha = 0f;
				// tutorialKasi starts at scale 2 and is later tweened to 1 while fading in, so it
				// shrinks into place.
				tutorialKasi.cachedTransform.localScale = new Vector3 (2f, 2f, 2f);
				tutorialKasi.cachedTransform.localPosition = new Vector3 (0f, -285f, 0f);
				tutorialKosketus.cachedTransform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
				// The text starts 10 units left of its rest x of 0. It slides to 0 while fading in
				// and then on to 10 while fading out.
				tutorialHowToThrowTeksti.cachedTransform.localPosition = new Vector3 (-10f, 125f, 0f);
			} else {
				NGUITools.SetActive (tutorialvalikko.gameObject, true);
				tutorialvalikko.alpha = 1f;
				tutorialKasi.alpha = 0f;
				tutorialKosketus.alpha = 0f;
				tutorialHowToThrowTeksti.alpha = 0f;
				tutorialKasi.cachedTransform.localScale = new Vector3 (2f, 2f, 2f);
				tutorialKasi.cachedTransform.localPosition = new Vector3 (0f, -125f, 0f);
				tutorialKosketus.cachedTransform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
				tutorialHowToThrowTeksti.cachedTransform.localPosition = new Vector3 (-10f, 125f, 0f);
			}
			yield return new WaitForSeconds (0.5f);
			DOTween.To (()=>tutorialHowToThrowTeksti.alpha,x=>tutorialHowToThrowTeksti.alpha=x,1f,0.25f).SetEase (Ease.OutSine);
			tutorialHowToThrowTeksti.cachedTransform.DOLocalMoveX (0f,0.5f).SetEase (Ease.OutSine);
			// Keeps the text fully visible for about 2.75 s after its 0.25 s fade-in.
			yield return new WaitForSeconds (3f);
			DOTween.To (()=>tutorialHowToThrowTeksti.alpha,x=>tutorialHowToThrowTeksti.alpha=x,0f,0.25f).SetEase (Ease.OutSine);
			tutorialHowToThrowTeksti.cachedTransform.DOLocalMoveX (10f,0.5f).SetEase (Ease.OutSine);
			yield return new WaitForSeconds (1f);
			tutorialKasi.cachedTransform.DOScale (new Vector3 (1f, 1f, 1f), 1f).SetEase (Ease.OutSine);
			DOTween.To (()=>tutorialKasi.alpha,x=>tutorialKasi.alpha=x,1f,0.5f).SetEase (Ease.OutSine);
			yield return new WaitForSeconds (1f);
			// Angle sweep: the slider goes 0.3, then 0.7, then 0.5, 1 s each. tutorialKasi moves
			// to x -50, 50 and 0 at the same moments, so its motion matches the slider's
			// direction.
			if (thrower.angleAdjust) {
				DOTween.To (() => tutorialKosketus.alpha, x => tutorialKosketus.alpha = x, 1f, 0.1f).SetEase (Ease.OutSine);
				tutorialKosketus.cachedTransform.DOScale (new Vector3 (1f, 1f, 1f), 0.9f).SetEase (Ease.OutExpo);
				// Called after tutorialKosketus starts appearing but before the slider is first
				// tweened.
				thrower.StartAngleAdjustTutorial ();
				yield return new WaitForSeconds (1f);
				tutorialKasi.cachedTransform.DOLocalMoveX (-50f, 1f).SetEase (Ease.OutSine);
				DOTween.To (() => thrower.angleAdjustSlider.value, x => thrower.angleAdjustSlider.value = x, 0.3f, 1f).SetEase (Ease.OutSine);
				yield return new WaitForSeconds (1f);
				tutorialKasi.cachedTransform.DOLocalMoveX (50f, 1f).SetEase (Ease.OutSine);
				DOTween.To (() => thrower.angleAdjustSlider.value, x => thrower.angleAdjustSlider.value = x, 0.7f, 1f).SetEase (Ease.OutSine);
				yield return new WaitForSeconds (1f);
				tutorialKasi.cachedTransform.DOLocalMoveX (0f, 1f).SetEase (Ease.OutSine);
				DOTween.To (() => thrower.angleAdjustSlider.value, x => thrower.angleAdjustSlider.value = x, 0.5f, 1f).SetEase (Ease.OutSine);
				// Covers the final 1 s slider tween plus a 1 s hold at 0.5.
				yield return new WaitForSeconds (2f);
				DOTween.To (() => tutorialKasi.alpha, x => tutorialKasi.alpha = x, 0f, 0.5f).SetEase (Ease.OutSine);
				tutorialKasi.cachedTransform.DOScale (new Vector3 (1.25f, 1.25f, 1.25f), 0.5f).SetEase (Ease.OutSine);
				DOTween.To (() => tutorialKosketus.alpha, x => tutorialKosketus.alpha = x, 0f, 0.5f).SetEase (Ease.OutSine);
				tutorialKosketus.cachedTransform.DOScale (new Vector3 (0.5f, 0.5f, 0.5f), 0.5f).SetEase (Ease.OutExpo);
				// Stop is called while the fade-outs above are still running; the 1 s wait lets
				// them finish.
				thrower.StopAngleAdjustTutorial ();
				yield return new WaitForSeconds (1f);
				// Resets to the same pose the non-sweep branch sets (y -125, scale 2), so the
				// throw part below starts from one pose either way.
				tutorialKasi.cachedTransform.localScale = new Vector3 (2f, 2f, 2f);
				tutorialKasi.cachedTransform.localPosition = new Vector3 (0f, -125f, 0f);
				tutorialKosketus.cachedTransform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
				tutorialHowToThrowTeksti.cachedTransform.localPosition = new Vector3 (-10f, 125f, 0f);
				yield return new WaitForSeconds (1f);
				tutorialKasi.cachedTransform.DOScale (new Vector3 (1f, 1f, 1f), 1f).SetEase (Ease.OutSine);
				DOTween.To (() => tutorialKasi.alpha, x => tutorialKasi.alpha = x, 1f, 0.5f).SetEase (Ease.OutSine);
				yield return new WaitForSeconds (1f);
			}
			// Throw part, shared by both cases.
			thrower.ThrowTutorialThrowStart ();
			DOTween.To (() => tutorialKosketus.alpha, x => tutorialKosketus.alpha = x, 1f, 0.1f).SetEase (Ease.OutSine);
			tutorialKosketus.cachedTransform.DOScale (new Vector3 (1f, 1f, 1f), 0.9f).SetEase (Ease.OutExpo);
			// The throwStart trigger and isThrowing flag start the clip. After 0.15 s the speed is
			// set to 0 and Play jumps to normalized time 0.6 of Base Layer.throwStart, holding
			// that frame.
			thrower.animator.SetTrigger ("throwStart");
			thrower.animator.SetBool ("isThrowing", true);
			yield return new WaitForSeconds (0.15f);
			thrower.animator.speed = 0f;
			thrower.animator.Play ("Base Layer.throwStart", -1, 0.6f);
			yield return new WaitForSeconds (1f);
			// tutorialKasi moves down to y -250 and tilts to 35 degrees over 1 s. Meanwhile
			// animator speed is tweened from 0 to -0.25 over 0.75 s, so the pose runs backward in
			// step with the widget.
			tutorialKasi.cachedTransform.DOLocalMoveY (-250f, 1f).SetEase (Ease.OutSine);
			tutorialKasi.cachedTransform.DOLocalRotate (new Vector3 (0f, 0f, 35f), 1f).SetEase (Ease.OutSine);
			DOTween.To (()=>thrower.animator.speed,x=>thrower.animator.speed=x,-0.25f,0.75f).SetEase (Ease.OutSine);
			yield return new WaitForSeconds (0.75f);
			// The tween ends at -0.25 and does not return to 0. Without this reset the animator
			// would keep running backward during the 2 s hold.
			thrower.animator.speed = 0f;
			yield return new WaitForSeconds (2f);
			// Release: tutorialKasi moves up to y 200 and speed rises to 1 within 0.25 s.
			// ThrowTutorialThrow is called right after that 0.25 s wait.
			tutorialKasi.cachedTransform.DOLocalMoveY (200f, 0.5f).SetEase (Ease.OutSine);
			tutorialKasi.cachedTransform.DOLocalRotate (new Vector3 (0f, 0f, 25f), 0.25f).SetEase (Ease.OutSine);
			DOTween.To (()=>thrower.animator.speed,x=>thrower.animator.speed=x,1f,0.25f).SetEase (Ease.OutSine);
			yield return new WaitForSeconds (0.25f);
			thrower.ThrowTutorialThrow ();
			tutorialKasi.cachedTransform.DOScale (new Vector3 (1.25f, 1.25f, 1.25f), 0.25f).SetEase (Ease.OutSine);
			DOTween.To (() => tutorialKosketus.alpha, x => tutorialKosketus.alpha = x, 0f, 0.1f).SetEase (Ease.OutSine);
			tutorialKosketus.cachedTransform.DOScale (new Vector3 (0.5f, 0.5f, 0.5f), 0.25f).SetEase (Ease.OutExpo);
			// The whole tutorialvalikko fades over 1 s while the follow-through plays. The 3 s of
			// waits below outlast this fade.
			DOTween.To (()=>tutorialvalikko.alpha,x=>tutorialvalikko.alpha=x,0f,1f).SetEase (Ease.OutSine);
			// Clearing isThrowing and setting throwFollow moves the animator on from the throw
			// start.
			thrower.animator.SetBool ("isThrowing", false);
			thrower.animator.SetTrigger ("throwFollow");
			yield return new WaitForSeconds (2f);
			thrower.animator.speed = 0.5f;
			// Clears any throwStart trigger still pending from the start of the throw, so it
			// cannot fire again. The clear happens before isIdleThrow is set.
			thrower.animator.ResetTrigger ("throwStart");
			thrower.animator.SetTrigger ("isIdleThrow");
			yield return new WaitForSeconds (1f);
			// Cleanup: stop the thrower tutorial and restore normal animator speed. Alphas are
			// forced to 0 in case a tween has not landed exactly. Both panels are deactivated
			// before the state is handed back.
			thrower.ThrowTutorialStop ();
			thrower.animator.speed = 1f;
			tutorialvalikko.alpha = 0f;
			tutorialKasi.alpha = 0f;
			tutorialKosketus.alpha = 0f;
			NGUITools.SetActive (tutorialvalikko.gameObject, false);
			NGUITools.SetActive (howtoplaypopup.gameObject, false);
			// Restores Peli, the state this branch was entered from; only after this does the
			// popup's handler accept a new run.
			peli.state = Peli.State.Peli;

		} else if (peli.state == Peli.State.Kierros) {
			// Same sequence as the Peli branch, step for step. The only difference is that Kierros
			// is restored at the end, so any change to the timing or widgets must be made in both
			// branches.
			peli.state = Peli.State.Ohje;
			thrower.ThrowTutorialStart();
			DOTween.To (()=>howtoplaypopup.alpha,x=>howtoplaypopup.alpha=x,0f,0.25f).SetEase (Ease.OutSine);
			yield return new WaitForSeconds (0.5f);
			// Start height differs as above: -285 with the angle sweep, -125 without.
			if (thrower.angleAdjust) {
				NGUITools.SetActive (tutorialvalikko.gameObject, true);
				tutorialvalikko.alpha = 1f;
				tutorialKasi.alpha = 0f;
				tutorialKosketus.alpha = 0f;
				tutorialHowToThrowTeksti.alpha = 0f;
				tutorialKasi.cachedTransform.localScale = new Vector3 (2f, 2f, 2f);
				tutorialKasi.cachedTransform.localPosition = new Vector3 (0f, -285f, 0f);
				tutorialKosketus.cachedTransform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
				tutorialHowToThrowTeksti.cachedTransform.localPosition = new Vector3 (-10f, 125f, 0f);
			} else {
				NGUITools.SetActive (tutorialvalikko.gameObject, true);
				tutorialvalikko.alpha = 1f;
				tutorialKasi.alpha = 0f;
				tutorialKosketus.alpha = 0f;
				tutorialHowToThrowTeksti.alpha = 0f;
				tutorialKasi.cachedTransform.localScale = new Vector3 (2f, 2f, 2f);
				tutorialKasi.cachedTransform.localPosition = new Vector3 (0f, -125f, 0f);
				tutorialKosketus.cachedTransform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
				tutorialHowToThrowTeksti.cachedTransform.localPosition = new Vector3 (-10f, 125f, 0f);
			}
			yield return new WaitForSeconds (0.5f);
			DOTween.To (()=>tutorialHowToThrowTeksti.alpha,x=>tutorialHowToThrowTeksti.alpha=x,1f,0.25f).SetEase (Ease.OutSine);
			tutorialHowToThrowTeksti.cachedTransform.DOLocalMoveX (0f,0.5f).SetEase (Ease.OutSine);
			yield return new WaitForSeconds (3f);
			DOTween.To (()=>tutorialHowToThrowTeksti.alpha,x=>tutorialHowToThrowTeksti.alpha=x,0f,0.25f).SetEase (Ease.OutSine);
			tutorialHowToThrowTeksti.cachedTransform.DOLocalMoveX (10f,0.5f).SetEase (Ease.OutSine);
			yield return new WaitForSeconds (1f);
			tutorialKasi.cachedTransform.DOScale (new Vector3 (1f, 1f, 1f), 1f).SetEase (Ease.OutSine);
			DOTween.To (()=>tutorialKasi.alpha,x=>tutorialKasi.alpha=x,1f,0.5f).SetEase (Ease.OutSine);
			yield return new WaitForSeconds (1f);
			// Same slider sweep (0.3, 0.7, then 0.5) with tutorialKasi moving in step.
			if (thrower.angleAdjust) {
				DOTween.To (() => tutorialKosketus.alpha, x => tutorialKosketus.alpha = x, 1f, 0.1f).SetEase (Ease.OutSine);
				tutorialKosketus.cachedTransform.DOScale (new Vector3 (1f, 1f, 1f), 0.9f).SetEase (Ease.OutExpo);
				thrower.StartAngleAdjustTutorial ();
				yield return new WaitForSeconds (1f);
				tutorialKasi.cachedTransform.DOLocalMoveX (-50f, 1f).SetEase (Ease.OutSine);
				DOTween.To (() => thrower.angleAdjustSlider.value, x => thrower.angleAdjustSlider.value = x, 0.3f, 1f).SetEase (Ease.OutSine);
				yield return new WaitForSeconds (1f);
				tutorialKasi.cachedTransform.DOLocalMoveX (50f, 1f).SetEase (Ease.OutSine);
				DOTween.To (() => thrower.angleAdjustSlider.value, x => thrower.angleAdjustSlider.value = x, 0.7f, 1f).SetEase (Ease.OutSine);
				yield return new WaitForSeconds (1f);
				tutorialKasi.cachedTransform.DOLocalMoveX (0f, 1f).SetEase (Ease.OutSine);
				DOTween.To (() => thrower.angleAdjustSlider.value, x => thrower.angleAdjustSlider.value = x, 0.5f, 1f).SetEase (Ease.OutSine);
				yield return new WaitForSeconds (2f);
				DOTween.To (() => tutorialKasi.alpha, x => tutorialKasi.alpha = x, 0f, 0.5f).SetEase (Ease.OutSine);
				tutorialKasi.cachedTransform.DOScale (new Vector3 (1.25f, 1.25f, 1.25f), 0.5f).SetEase (Ease.OutSine);
				DOTween.To (() => tutorialKosketus.alpha, x => tutorialKosketus.alpha = x, 0f, 0.5f).SetEase (Ease.OutSine);
				tutorialKosketus.cachedTransform.DOScale (new Vector3 (0.5f, 0.5f, 0.5f), 0.5f).SetEase (Ease.OutExpo);
				thrower.StopAngleAdjustTutorial ();
				yield return new WaitForSeconds (1f);
				// Returns to the shared y -125 pose before the throw part.
				tutorialKasi.cachedTransform.localScale = new Vector3 (2f, 2f, 2f);
				tutorialKasi.cachedTransform.localPosition = new Vector3 (0f, -125f, 0f);
				tutorialKosketus.cachedTransform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
				tutorialHowToThrowTeksti.cachedTransform.localPosition = new Vector3 (-10f, 125f, 0f);
				yield return new WaitForSeconds (1f);
				tutorialKasi.cachedTransform.DOScale (new Vector3 (1f, 1f, 1f), 1f).SetEase (Ease.OutSine);
				DOTween.To (() => tutorialKasi.alpha, x => tutorialKasi.alpha = x, 1f, 0.5f).SetEase (Ease.OutSine);
				yield return new WaitForSeconds (1f);
			}
			// Throw part, same freeze at 0.6, reverse and release as in the Peli branch.
			thrower.ThrowTutorialThrowStart ();
			DOTween.To (() => tutorialKosketus.alpha, x => tutorialKosketus.alpha = x, 1f, 0.1f).SetEase (Ease.OutSine);
			tutorialKosketus.cachedTransform.DOScale (new Vector3 (1f, 1f, 1f), 0.9f).SetEase (Ease.OutExpo);
			thrower.animator.SetTrigger ("throwStart");
			thrower.animator.SetBool ("isThrowing", true);
			yield return new WaitForSeconds (0.15f);
			thrower.animator.speed = 0f;
			thrower.animator.Play ("Base Layer.throwStart", -1, 0.6f);
			yield return new WaitForSeconds (1f);
			tutorialKasi.cachedTransform.DOLocalMoveY (-250f, 1f).SetEase (Ease.OutSine);
			tutorialKasi.cachedTransform.DOLocalRotate (new Vector3 (0f, 0f, 35f), 1f).SetEase (Ease.OutSine);
			// Speed goes from 0 to -0.25; the reset two lines below stops the backward motion.
			DOTween.To (()=>thrower.animator.speed,x=>thrower.animator.speed=x,-0.25f,0.75f).SetEase (Ease.OutSine);
			yield return new WaitForSeconds (0.75f);
			thrower.animator.speed = 0f;
			yield return new WaitForSeconds (2f);
			tutorialKasi.cachedTransform.DOLocalMoveY (200f, 0.5f).SetEase (Ease.OutSine);
			tutorialKasi.cachedTransform.DOLocalRotate (new Vector3 (0f, 0f, 25f), 0.25f).SetEase (Ease.OutSine);
			DOTween.To (()=>thrower.animator.speed,x=>thrower.animator.speed=x,1f,0.25f).SetEase (Ease.OutSine);
			yield return new WaitForSeconds (0.25f);
			// Thrown on the release, after speed has been tweened back up to 1.
			thrower.ThrowTutorialThrow ();
			tutorialKasi.cachedTransform.DOScale (new Vector3 (1.25f, 1.25f, 1.25f), 0.25f).SetEase (Ease.OutSine);
			DOTween.To (() => tutorialKosketus.alpha, x => tutorialKosketus.alpha = x, 0f, 0.1f).SetEase (Ease.OutSine);
			tutorialKosketus.cachedTransform.DOScale (new Vector3 (0.5f, 0.5f, 0.5f), 0.25f).SetEase (Ease.OutExpo);
			DOTween.To (()=>tutorialvalikko.alpha,x=>tutorialvalikko.alpha=x,0f,1f).SetEase (Ease.OutSine);
			thrower.animator.SetBool ("isThrowing", false);
			thrower.animator.SetTrigger ("throwFollow");
			yield return new WaitForSeconds (2f);
			thrower.animator.speed = 0.5f;
			// Clears a leftover throwStart before the idle trigger.
			thrower.animator.ResetTrigger ("throwStart");
			thrower.animator.SetTrigger ("isIdleThrow");
			yield return new WaitForSeconds (1f);
			thrower.ThrowTutorialStop ();
			thrower.animator.speed = 1f;
			tutorialvalikko.alpha = 0f;
			tutorialKasi.alpha = 0f;
			tutorialKosketus.alpha = 0f;
			NGUITools.SetActive (tutorialvalikko.gameObject, false);
			NGUITools.SetActive (howtoplaypopup.gameObject, false);
			// Restores Kierros, the state this branch was entered from.
			peli.state = Peli.State.Kierros;

		} else{
			// Any other state, including Ohje during a run, yields once and ends without touching
			// the UI or the thrower.
			yield return null;
		}
	}
}
