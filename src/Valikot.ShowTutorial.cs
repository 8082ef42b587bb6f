/*
 * Plays a scripted, timed demonstration of aiming and throwing. It runs only when entered from the
 * Peli or Kierros game state, and it returns to that same state when it finishes. The coroutine
 * sets peli.state to Ohje and fades out the start instruction window. It then moves a hand and a
 * touch marker (tutorialKasi, tutorialKosketus) across the screen while tweening the camera, the
 * player transform, the thrower's angle slider and its Animator to match each gesture. DOTween
 * calls are started and never awaited, so the WaitForSeconds yields alone set the pacing. At the
 * end it detaches itself from showTutorialButton's click event and shows the continuation window
 * and the tutorial icon.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class Valikot : MonoBehaviour
{
    /// <summary>
    /// Both branches follow the same timeline. That is about 25.9 s of waits in scaled time, or
    /// 33.9 s when thrower.angleAdjust adds its 8 s slider section. Any other state takes the final
    /// else branch, and this includes Ohje while a run is already in progress. So a second start
    /// during a run does nothing and cannot overlap the first.
    /// </summary>
    private IEnumerator ShowTutorial()
    {
        //Aloituksen tutoriaali
        if (peli.state == Peli.State.Peli)
        {
            // Ohje stays set for the whole sequence and is only replaced when this branch restores
            // Peli. Until then, a repeated call falls through to the else branch.
            peli.state = Peli.State.Ohje;

            // The icon is kept active but fully transparent during the run; it fades back to 1
            // once the throw section is over.
            NGUITools.SetActive(tutorialIcon.gameObject, true);
            tutorialIcon.alpha = 0;

            // Puts the thrower into its tutorial mode before any gesture is shown;
            // ThrowTutorialStop is called at the end of this branch.
            thrower.TutorialStart();

            //tutorialAloitusohjeIkkuna
            DOTween.To(() => tutorialAloitusohjeIkkuna.alpha, x => tutorialAloitusohjeIkkuna.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
            // The wait matches the 0.25 s fade, so the start window is already transparent before
            // the aim widgets are laid out.
            yield return new WaitForSeconds(0.25f);

            // Aim start pose: all three widgets invisible, hand at double size at y 200, touch
            // marker at half size, text 10 units left of where it comes to rest.
            tutorialKasi.alpha = 0;
            tutorialKosketus.alpha = 0;
            tutorialHowToAimTeksti.alpha = 0;
            tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
            tutorialKasi.cachedTransform.localPosition = new Vector3(0, 200, 0);
            tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            tutorialHowToAimTeksti.cachedTransform.localPosition = new Vector3(-10, 125, 0);
            // One second with nothing shown before the aim text appears.
            yield return new WaitForSeconds(1f);

            //tutorialHowToAimTeksti
            DOTween.To(() => tutorialHowToAimTeksti.alpha, x => tutorialHowToAimTeksti.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
            // The text reaches alpha 1 in 0.25 s while sliding from x -10 to 0 over 0.5 s; the 3 s
            // wait that follows keeps it on screen to be read.
            tutorialHowToAimTeksti.cachedTransform.DOLocalMoveX(0, 0.5f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(3f);

            // Fades out while sliding on to x 10, so the text enters from the left and leaves to
            // the right.
            DOTween.To(() => tutorialHowToAimTeksti.alpha, x => tutorialHowToAimTeksti.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
            tutorialHowToAimTeksti.cachedTransform.DOLocalMoveX(10, 0.5f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(1f);

            // Scaling from 2 to 1 while fading in over the same second makes the hand appear to
            // come down onto the screen.
            tutorialKasi.cachedTransform.DOScale(new Vector3(1, 1, 1), 1f).SetEase(Ease.OutSine);
            DOTween.To(() => tutorialKasi.alpha, x => tutorialKasi.alpha = x, 1, 1f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(1f);

            // The marker pops in: alpha hits 1 in 0.1 s, and the OutExpo ease puts most of the
            // 0.5-to-1 scale growth at the start of its 0.5 s.
            DOTween.To(() => tutorialKosketus.alpha, x => tutorialKosketus.alpha = x, 1, 0.1f).SetEase(Ease.OutSine);
            tutorialKosketus.cachedTransform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutExpo);
            yield return new WaitForSeconds(1f);

            tutorialKasi.cachedTransform.DOLocalMoveY(250, 1f).SetEase(Ease.OutSine);
            // The camera target pitch is read from localEulerAngles when the tween is created, so
            // dragging the hand up 50 units tilts the camera by -5 degrees from wherever it rests
            // now.
            pelaajakamera.DOLocalRotate(new Vector3(pelaajakamera.localEulerAngles.x - 5, pelaajakamera.localEulerAngles.y, pelaajakamera.localEulerAngles.z), 1f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(1);

            tutorialKasi.cachedTransform.DOLocalMoveY(200, 1f).SetEase(Ease.OutSine);
            // This +5 reads the angle after the previous 1 s tween has had its full 1 s, so the
            // camera ends at its starting pitch; a wait shorter than the tween would leave a net
            // tilt.
            pelaajakamera.DOLocalRotate(new Vector3(pelaajakamera.localEulerAngles.x + 5, pelaajakamera.localEulerAngles.y, pelaajakamera.localEulerAngles.z), 1f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(1);

            tutorialKasi.cachedTransform.DOLocalMoveX(-125, 1f).SetEase(Ease.OutSine);
            // A sideways drag to x -125 turns the player by -5 degrees about y; the next step adds
            // 5 to the angle read then, which returns it to the start in the same way as the
            // camera.
            pelaaja.DOLocalRotate(new Vector3(pelaaja.localEulerAngles.x, pelaaja.localEulerAngles.y - 5, pelaaja.localEulerAngles.z), 1f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(1);

            tutorialKasi.cachedTransform.DOLocalMoveX(0, 1f).SetEase(Ease.OutSine);
            pelaaja.DOLocalRotate(new Vector3(pelaaja.localEulerAngles.x, pelaaja.localEulerAngles.y + 5, pelaaja.localEulerAngles.z), 1f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(1f);

            // Lifting the finger: the marker fades in 0.1 s and shrinks back to 0.5 in 0.25 s, and
            // the hand grows to 1.1 while fading over 0.5 s.
            DOTween.To(() => tutorialKosketus.alpha, x => tutorialKosketus.alpha = x, 0, 0.1f).SetEase(Ease.OutSine);
            tutorialKosketus.cachedTransform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.25f).SetEase(Ease.OutExpo);
            tutorialKasi.cachedTransform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.25f).SetEase(Ease.OutSine);
            DOTween.To(() => tutorialKasi.alpha, x => tutorialKasi.alpha = x, 0, 0.5f).SetEase(Ease.OutSine);
            // The 2 s gap separates the aim section from the throw section.
            yield return new WaitForSeconds(2);

            //Onko kulmakäytössä
            if (thrower.angleAdjust == true)
            {
                // The two layouts differ only in the hand's start height: -285 when the angle
                // section comes first, -125 otherwise.
                NGUITools.SetActive(tutorialvalikko.gameObject, true);
                tutorialvalikko.alpha = 1;
                tutorialKasi.alpha = 0;
                tutorialKosketus.alpha = 0;
                tutorialHowToThrowTeksti.alpha = 0;
                tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
                tutorialKasi.cachedTransform.localPosition = new Vector3(0, -285, 0);
                tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                tutorialHowToThrowTeksti.cachedTransform.localPosition = new Vector3(-10, 125, 0);
            }
            else
            {
                NGUITools.SetActive(tutorialvalikko.gameObject, true);
                tutorialvalikko.alpha = 1;
                tutorialKasi.alpha = 0;
                tutorialKosketus.alpha = 0;
                tutorialHowToThrowTeksti.alpha = 0;
                tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
                tutorialKasi.cachedTransform.localPosition = new Vector3(0, -125, 0);
                tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                tutorialHowToThrowTeksti.cachedTransform.localPosition = new Vector3(-10, 125, 0);
            }
            // Half a second before the throw text slides in with the same -10 to 0 to 10 pattern
            // as the aim text.
            yield return new WaitForSeconds(0.5f);

            //tutorialHowToThrowTeksti
            DOTween.To(() => tutorialHowToThrowTeksti.alpha, x => tutorialHowToThrowTeksti.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
            tutorialHowToThrowTeksti.cachedTransform.DOLocalMoveX(0, 0.5f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(3f);

            DOTween.To(() => tutorialHowToThrowTeksti.alpha, x => tutorialHowToThrowTeksti.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
            tutorialHowToThrowTeksti.cachedTransform.DOLocalMoveX(10, 0.5f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(1f);

            // Alpha reaches 1 after 0.5 s while the shrink from 2 to 1 takes the full second.
            tutorialKasi.cachedTransform.DOScale(new Vector3(1, 1, 1), 1f).SetEase(Ease.OutSine);
            DOTween.To(() => tutorialKasi.alpha, x => tutorialKasi.alpha = x, 1, 0.5f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(1);

            //Onko kulmakäytössä
            if (thrower.angleAdjust == true)
            {
                //Kulman animaatiot
                DOTween.To(() => tutorialKosketus.alpha, x => tutorialKosketus.alpha = x, 1, 0.1f).SetEase(Ease.OutSine);
                // The marker grows over 0.9 s here, almost the whole 1 s wait, before the thrower
                // enters its angle-adjust demo.
                tutorialKosketus.cachedTransform.DOScale(new Vector3(1, 1, 1), 0.9f).SetEase(Ease.OutExpo);
                thrower.StartAngleAdjustTutorial();
                yield return new WaitForSeconds(1);
                tutorialKasi.cachedTransform.DOLocalMoveX(-50, 1).SetEase(Ease.OutSine);
                // Hand and slider move in step, each over 1 s: x -50 with value 0.3, x 50 with
                // 0.7, then x 0 with 0.5.
                DOTween.To(() => thrower.angleAdjustSlider.value, x => thrower.angleAdjustSlider.value = x, 0.3f, 1).SetEase(Ease.OutSine);
                yield return new WaitForSeconds(1);
                tutorialKasi.cachedTransform.DOLocalMoveX(50, 1).SetEase(Ease.OutSine);
                DOTween.To(() => thrower.angleAdjustSlider.value, x => thrower.angleAdjustSlider.value = x, 0.7f, 1).SetEase(Ease.OutSine);
                yield return new WaitForSeconds(1);
                tutorialKasi.cachedTransform.DOLocalMoveX(0, 1).SetEase(Ease.OutSine);
                DOTween.To(() => thrower.angleAdjustSlider.value, x => thrower.angleAdjustSlider.value = x, 0.5f, 1).SetEase(Ease.OutSine);
                // An extra second rests at 0.5 before hand and marker lift off.
                yield return new WaitForSeconds(2);
                DOTween.To(() => tutorialKasi.alpha, x => tutorialKasi.alpha = x, 0, 0.5f).SetEase(Ease.OutSine);
                tutorialKasi.cachedTransform.DOScale(new Vector3(1.25f, 1.25f, 1.25f), 0.5f).SetEase(Ease.OutSine);
                DOTween.To(() => tutorialKosketus.alpha, x => tutorialKosketus.alpha = x, 0, 0.5f).SetEase(Ease.OutSine);
                tutorialKosketus.cachedTransform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.5f).SetEase(Ease.OutExpo);
                // Called while the 0.5 s fade-out tweens are still running; those tweens act only
                // on the widgets.
                thrower.StopAngleAdjustTutorial();

                yield return new WaitForSeconds(1);
                // The hand has faded out and is snapped back to scale 2 at y -125, the same start
                // height the non-angle case uses for the throw.
                tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
                tutorialKasi.cachedTransform.localPosition = new Vector3(0, -125, 0);
                tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                tutorialHowToThrowTeksti.cachedTransform.localPosition = new Vector3(-10, 125, 0);
                yield return new WaitForSeconds(1f);
                // After this, hand pose is scale 1, alpha 1 at y -125 in both angle cases, so the
                // throw gesture below starts from the same place.
                tutorialKasi.cachedTransform.DOScale(new Vector3(1, 1, 1), 1f).SetEase(Ease.OutSine);
                DOTween.To(() => tutorialKasi.alpha, x => tutorialKasi.alpha = x, 1, 0.5f).SetEase(Ease.OutSine);
                yield return new WaitForSeconds(1);
            }

            //Ale valmis heittoon
            thrower.ThrowTutorialThrowStart();
            // The press: the marker appears under the hand as the thrower is set up for its
            // scripted throw.
            DOTween.To(() => tutorialKosketus.alpha, x => tutorialKosketus.alpha = x, 1, 0.1f).SetEase(Ease.OutSine);
            tutorialKosketus.cachedTransform.DOScale(new Vector3(1, 1, 1), 0.9f).SetEase(Ease.OutExpo);
            // The throwStart trigger and isThrowing start the wind-up in the Animator.
            thrower.animator.SetTrigger("throwStart");
            thrower.animator.SetBool("isThrowing", true);
            yield return new WaitForSeconds(0.15f);
            // After 0.15 s, playback is frozen and the state is forced to 60 % of throwStart. This
            // gives a fixed pose however far the transition had got.
            thrower.animator.speed = 0f;
            // Play with layer -1 picks the layer by state name; 0.6 is normalized time within the
            // state.
            thrower.animator.Play("Base Layer.throwStart", -1, 0.6f);
            yield return new WaitForSeconds(1);
            // The hand swipes down to y -250 and tilts to 35 degrees while the Animator speed is
            // eased from 0 to -0.25 over 0.75 s, tying the pull-back gesture to below-zero
            // playback speed.
            tutorialKasi.cachedTransform.DOLocalMoveY(-250, 1f).SetEase(Ease.OutSine);
            tutorialKasi.cachedTransform.DOLocalRotate(new Vector3(0, 0, 35), 1f).SetEase(Ease.OutSine);
            DOTween.To(() => thrower.animator.speed, x => thrower.animator.speed = x, -0.25f, 0.75f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(0.75f);
            // Speed is pinned to 0 as the 0.75 s tween ends, holding the pulled-back pose for the
            // 2 s wait.
            thrower.animator.speed = 0f;
            yield return new WaitForSeconds(2);
            // Release: the hand flicks up to y 200 in 0.5 s and rotates to 25 degrees while speed
            // ramps back to 1 in 0.25 s.
            tutorialKasi.cachedTransform.DOLocalMoveY(200, 0.5f).SetEase(Ease.OutSine);
            tutorialKasi.cachedTransform.DOLocalRotate(new Vector3(0, 0, 25), 0.25f).SetEase(Ease.OutSine);
            DOTween.To(() => thrower.animator.speed, x => thrower.animator.speed = x, 1f, 0.25f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(0.25f);
            // Called only after the 0.25 s wait, once playback has returned to full speed.
            thrower.ThrowTutorialThrow();
            tutorialKasi.cachedTransform.DOScale(new Vector3(1.25f, 1.25f, 1.25f), 0.25f).SetEase(Ease.OutSine);
            DOTween.To(() => tutorialKosketus.alpha, x => tutorialKosketus.alpha = x, 0, 0.1f).SetEase(Ease.OutSine);
            tutorialKosketus.cachedTransform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.25f).SetEase(Ease.OutExpo);
            DOTween.To(() => tutorialKasi.alpha, x => tutorialKasi.alpha = x, 0, 1f).SetEase(Ease.OutSine);
            // Clearing isThrowing and setting throwFollow moves the Animator on to the
            // follow-through.
            thrower.animator.SetBool("isThrowing", false);
            thrower.animator.SetTrigger("throwFollow");
            yield return new WaitForSeconds(2);
            // Two seconds later, playback drops to half speed, throwStart is cleared in case it is
            // still set, and isIdleThrow leads back toward idle.
            thrower.animator.speed = 0.5f;
            thrower.animator.ResetTrigger("throwStart");
            thrower.animator.SetTrigger("isIdleThrow");
            yield return new WaitForSeconds(1);
            // The Animator speed changed during the demo is set back to 1 after the thrower leaves
            // tutorial mode.
            thrower.ThrowTutorialStop();
            thrower.animator.speed = 1;
            // Set directly because their fade tweens have had 3 s to run; this guarantees 0 even
            // if a tween was cut short.
            tutorialKasi.alpha = 0;
            tutorialKosketus.alpha = 0;

            // Restores the state this branch was entered from, ending the Ohje period.
            peli.state = Peli.State.Peli;

            // Once removed, later showTutorialButton clicks no longer start this coroutine through
            // that event.
            showTutorialButton.OnShowTutorialButtonClick -= ShowTutorial;
            // The start window, already at alpha 0 from the opening fade, is switched off and the
            // continuation window fades in over 0.25 s.
            NGUITools.SetActive(tutorialAloitusohjeIkkuna.gameObject, false);
            NGUITools.SetActive(tutorialAloitusohjeJatkoikkuna.gameObject, true);
            DOTween.To(() => tutorialAloitusohjeJatkoikkuna.alpha, x => tutorialAloitusohjeJatkoikkuna.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);

            // Fades back in the icon that was made transparent when the run began.
            NGUITools.SetActive(tutorialIcon.gameObject, true);
            DOTween.To(() => tutorialIcon.alpha, x => tutorialIcon.alpha = x, 1, 0.25f).SetEase(Ease.OutSine);
        }
        //Ali tutoriaali
        else if (peli.state == Peli.State.Kierros)
        {
            // Same timeline for the Kierros state, ending with Kierros restored. Here the aim
            // widgets are reset after the start window fades, and the throw layout picks its hand
            // height inline.
            peli.state = Peli.State.Ohje;

            NGUITools.SetActive(tutorialIcon.gameObject, true);
            tutorialIcon.alpha = 0;

            thrower.TutorialStart();

            //tutorialAloitusohjeIkkuna
            DOTween.To(() => tutorialAloitusohjeIkkuna.alpha, x => tutorialAloitusohjeIkkuna.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(0.25f);

            //Onko kulmakäytössä
            if (thrower.angleAdjust == true)
            {
                // Both arms set the same aim layout, so angleAdjust does not change the aim
                // section in this branch.
                NGUITools.SetActive(tutorialvalikko.gameObject, true);
                tutorialvalikko.alpha = 1;
                tutorialKasi.alpha = 0;
                tutorialKosketus.alpha = 0;
                tutorialHowToAimTeksti.alpha = 0;
                tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
                tutorialKasi.cachedTransform.localPosition = new Vector3(0, 200, 0);
                tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                tutorialHowToAimTeksti.cachedTransform.localPosition = new Vector3(-10, 125, 0);
            }
            else
            {
                NGUITools.SetActive(tutorialvalikko.gameObject, true);
                tutorialvalikko.alpha = 1;
                tutorialKasi.alpha = 0;
                tutorialKosketus.alpha = 0;
                tutorialHowToAimTeksti.alpha = 0;
                tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
                tutorialKasi.cachedTransform.localPosition = new Vector3(0, 200, 0);
                tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                tutorialHowToAimTeksti.cachedTransform.localPosition = new Vector3(-10, 125, 0);
            }
            // The 1 s wait here matches the Peli branch, so both timelines keep identical lengths.
            yield return new WaitForSeconds(1f);

            //tutorialHowToAimTeksti
            DOTween.To(() => tutorialHowToAimTeksti.alpha, x => tutorialHowToAimTeksti.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
            // The text slides from x -10 to 0 as it fades in, then on to x 10 as it fades out.
            tutorialHowToAimTeksti.cachedTransform.DOLocalMoveX(0, 0.5f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(3f);

            DOTween.To(() => tutorialHowToAimTeksti.alpha, x => tutorialHowToAimTeksti.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
            tutorialHowToAimTeksti.cachedTransform.DOLocalMoveX(10, 0.5f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(1f);

            tutorialKasi.cachedTransform.DOScale(new Vector3(1, 1, 1), 1f).SetEase(Ease.OutSine);
            DOTween.To(() => tutorialKasi.alpha, x => tutorialKasi.alpha = x, 1, 1f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(1f);

            DOTween.To(() => tutorialKosketus.alpha, x => tutorialKosketus.alpha = x, 1, 0.1f).SetEase(Ease.OutSine);
            tutorialKosketus.cachedTransform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutExpo);
            yield return new WaitForSeconds(1);

            tutorialKasi.cachedTransform.DOLocalMoveY(250, 1f).SetEase(Ease.OutSine);
            // As above, each ±5 degree camera or player turn is computed from the angle at the
            // moment its tween starts, and the 1 s waits let each finish first.
            pelaajakamera.DOLocalRotate(new Vector3(pelaajakamera.localEulerAngles.x - 5, pelaajakamera.localEulerAngles.y, pelaajakamera.localEulerAngles.z), 1f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(1);

            tutorialKasi.cachedTransform.DOLocalMoveY(200, 1f).SetEase(Ease.OutSine);
            pelaajakamera.DOLocalRotate(new Vector3(pelaajakamera.localEulerAngles.x + 5, pelaajakamera.localEulerAngles.y, pelaajakamera.localEulerAngles.z), 1f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(1);

            tutorialKasi.cachedTransform.DOLocalMoveX(-125, 1f).SetEase(Ease.OutSine);
            pelaaja.DOLocalRotate(new Vector3(pelaaja.localEulerAngles.x, pelaaja.localEulerAngles.y - 5, pelaaja.localEulerAngles.z), 1f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(1);

            tutorialKasi.cachedTransform.DOLocalMoveX(0, 1f).SetEase(Ease.OutSine);
            pelaaja.DOLocalRotate(new Vector3(pelaaja.localEulerAngles.x, pelaaja.localEulerAngles.y + 5, pelaaja.localEulerAngles.z), 1f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(1);

            DOTween.To(() => tutorialKosketus.alpha, x => tutorialKosketus.alpha = x, 0, 0.1f).SetEase(Ease.OutSine);
            tutorialKosketus.cachedTransform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.25f).SetEase(Ease.OutExpo);
            tutorialKasi.cachedTransform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.25f).SetEase(Ease.OutSine);
            DOTween.To(() => tutorialKasi.alpha, x => tutorialKasi.alpha = x, 0, 0.5f).SetEase(Ease.OutSine);
            // Two seconds after the lift, the throw layout is set while every widget is invisible.
            yield return new WaitForSeconds(2);

            tutorialKasi.alpha = 0;
            tutorialKosketus.alpha = 0;
            tutorialHowToThrowTeksti.alpha = 0;
            tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
            // The hand starts at -285 when the angle section follows and at -125 otherwise, the
            // same values the Peli branch picks with its if/else.
            tutorialKasi.cachedTransform.localPosition = new Vector3(0, thrower.angleAdjust ? -285 : -125, 0);
            tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            tutorialHowToThrowTeksti.cachedTransform.localPosition = new Vector3(-10, 125, 0);
            yield return new WaitForSeconds(0.5f);

            //tutorialHowToThrowTeksti
            DOTween.To(() => tutorialHowToThrowTeksti.alpha, x => tutorialHowToThrowTeksti.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
            tutorialHowToThrowTeksti.cachedTransform.DOLocalMoveX(0, 0.5f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(3f);

            DOTween.To(() => tutorialHowToThrowTeksti.alpha, x => tutorialHowToThrowTeksti.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
            tutorialHowToThrowTeksti.cachedTransform.DOLocalMoveX(10, 0.5f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(1f);

            tutorialKasi.cachedTransform.DOScale(new Vector3(1, 1, 1), 1f).SetEase(Ease.OutSine);
            DOTween.To(() => tutorialKasi.alpha, x => tutorialKasi.alpha = x, 1, 0.5f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(1);

            //Onko kulmakäytössä
            if (thrower.angleAdjust == true)
            {
                //Kulman animaatiot
                DOTween.To(() => tutorialKosketus.alpha, x => tutorialKosketus.alpha = x, 1, 0.1f).SetEase(Ease.OutSine);
                tutorialKosketus.cachedTransform.DOScale(new Vector3(1, 1, 1), 0.9f).SetEase(Ease.OutExpo);
                // The thrower enters its angle-adjust demo here and leaves it below, while the
                // slider is driven from this coroutine in between.
                thrower.StartAngleAdjustTutorial();
                yield return new WaitForSeconds(1);
                tutorialKasi.cachedTransform.DOLocalMoveX(-50, 1).SetEase(Ease.OutSine);
                // Slider values 0.3, 0.7 and 0.5 track hand positions -50, 50 and 0.
                DOTween.To(() => thrower.angleAdjustSlider.value, x => thrower.angleAdjustSlider.value = x, 0.3f, 1).SetEase(Ease.OutSine);
                yield return new WaitForSeconds(1);
                tutorialKasi.cachedTransform.DOLocalMoveX(50, 1).SetEase(Ease.OutSine);
                DOTween.To(() => thrower.angleAdjustSlider.value, x => thrower.angleAdjustSlider.value = x, 0.7f, 1).SetEase(Ease.OutSine);
                yield return new WaitForSeconds(1);
                tutorialKasi.cachedTransform.DOLocalMoveX(0, 1).SetEase(Ease.OutSine);
                DOTween.To(() => thrower.angleAdjustSlider.value, x => thrower.angleAdjustSlider.value = x, 0.5f, 1).SetEase(Ease.OutSine);
                yield return new WaitForSeconds(2);
                DOTween.To(() => tutorialKasi.alpha, x => tutorialKasi.alpha = x, 0, 0.5f).SetEase(Ease.OutSine);
                tutorialKasi.cachedTransform.DOScale(new Vector3(1.25f, 1.25f, 1.25f), 0.5f).SetEase(Ease.OutSine);
                DOTween.To(() => tutorialKosketus.alpha, x => tutorialKosketus.alpha = x, 0, 0.5f).SetEase(Ease.OutSine);
                tutorialKosketus.cachedTransform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.5f).SetEase(Ease.OutExpo);
                thrower.StopAngleAdjustTutorial();
                yield return new WaitForSeconds(1);
                tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
                // The hand is reset to y -125 after fading out, so the throw swipe starts from the
                // same height as the non-angle case.
                tutorialKasi.cachedTransform.localPosition = new Vector3(0, -125, 0);
                tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                tutorialHowToThrowTeksti.cachedTransform.localPosition = new Vector3(-10, 125, 0);
                yield return new WaitForSeconds(1f);
                tutorialKasi.cachedTransform.DOScale(new Vector3(1, 1, 1), 1f).SetEase(Ease.OutSine);
                DOTween.To(() => tutorialKasi.alpha, x => tutorialKasi.alpha = x, 1, 0.5f).SetEase(Ease.OutSine);
                yield return new WaitForSeconds(1);
            }

            //Ale valmis heittoon
            thrower.ThrowTutorialThrowStart();
            DOTween.To(() => tutorialKosketus.alpha, x => tutorialKosketus.alpha = x, 1, 0.1f).SetEase(Ease.OutSine);
            tutorialKosketus.cachedTransform.DOScale(new Vector3(1, 1, 1), 0.9f).SetEase(Ease.OutExpo);
            thrower.animator.SetTrigger("throwStart");
            thrower.animator.SetBool("isThrowing", true);
            yield return new WaitForSeconds(0.15f);
            // Freeze after 0.15 s, then jump to 60 % of throwStart.
            thrower.animator.speed = 0f;
            thrower.animator.Play("Base Layer.throwStart", -1, 0.6f);
            yield return new WaitForSeconds(1);
            tutorialKasi.cachedTransform.DOLocalMoveY(-250, 1f).SetEase(Ease.OutSine);
            tutorialKasi.cachedTransform.DOLocalRotate(new Vector3(0, 0, 35), 1f).SetEase(Ease.OutSine);
            // Pull-back: the speed tween to -0.25 runs alongside the downward hand swipe, and
            // speed is pinned to 0 when it ends.
            DOTween.To(() => thrower.animator.speed, x => thrower.animator.speed = x, -0.25f, 0.75f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(0.75f);
            thrower.animator.speed = 0f;
            yield return new WaitForSeconds(2);
            tutorialKasi.cachedTransform.DOLocalMoveY(200, 0.5f).SetEase(Ease.OutSine);
            tutorialKasi.cachedTransform.DOLocalRotate(new Vector3(0, 0, 25), 0.25f).SetEase(Ease.OutSine);
            // Speed returns to 1 before ThrowTutorialThrow is called, matching the release flick.
            DOTween.To(() => thrower.animator.speed, x => thrower.animator.speed = x, 1f, 0.25f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(0.25f);
            thrower.ThrowTutorialThrow();
            tutorialKasi.cachedTransform.DOScale(new Vector3(1.25f, 1.25f, 1.25f), 0.25f).SetEase(Ease.OutSine);
            DOTween.To(() => tutorialKosketus.alpha, x => tutorialKosketus.alpha = x, 0, 0.1f).SetEase(Ease.OutSine);
            tutorialKosketus.cachedTransform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.25f).SetEase(Ease.OutExpo);
            DOTween.To(() => tutorialKasi.alpha, x => tutorialKasi.alpha = x, 0, 1f).SetEase(Ease.OutSine);
            thrower.animator.SetBool("isThrowing", false);
            thrower.animator.SetTrigger("throwFollow");
            yield return new WaitForSeconds(2);
            thrower.animator.speed = 0.5f;
            // throwStart is cleared in case it is still set, then idle is requested at half speed.
            thrower.animator.ResetTrigger("throwStart");
            thrower.animator.SetTrigger("isIdleThrow");
            yield return new WaitForSeconds(1);
            thrower.ThrowTutorialStop();
            thrower.animator.speed = 1;
            tutorialKasi.alpha = 0;
            tutorialKosketus.alpha = 0;

            // Restores Kierros, the state this branch was entered from.
            peli.state = Peli.State.Kierros;

            // Detaches from the button event as in the Peli branch, then swaps the windows and
            // brings back the icon.
            showTutorialButton.OnShowTutorialButtonClick -= ShowTutorial;
            NGUITools.SetActive(tutorialAloitusohjeIkkuna.gameObject, false);
            NGUITools.SetActive(tutorialAloitusohjeJatkoikkuna.gameObject, true);
            DOTween.To(() => tutorialAloitusohjeJatkoikkuna.alpha, x => tutorialAloitusohjeJatkoikkuna.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);

            NGUITools.SetActive(tutorialIcon.gameObject, true);
            DOTween.To(() => tutorialIcon.alpha, x => tutorialIcon.alpha = x, 1, 0.25f).SetEase(Ease.OutSine);
        }
        else
        {
            // Any state other than Peli or Kierros, including Ohje during a run, ends the
            // coroutine after one frame and changes nothing.
            yield return null;
        }
    }
}
