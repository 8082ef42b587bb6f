/*
 * Per-disc flight numbers and curves read by kiekko, plus two scaling factors derived in Start.
 */
using UnityEngine;

public class kiekonTiedot : MonoBehaviour 
{
	public GameObject mesh;
	public float discSpeed;
	public float discGlide;
	public float discTurn;
	public float discTurnEffect;
	public float discFade;
	public float discFadeEffect;

	[HideInInspector] public float discGlideEffect;
	[HideInInspector] public float discDragSpeed;

	public AnimationCurve optimalThrowPower;

	public AnimationCurve distanceAnimationCurve;
	public AnimationCurve liftAnimationCurve;
	public AnimationCurve dragAnimationCurve;
	public AnimationCurve rollAnimationCurve;

	void Start () {
		// For example, discGlide 5 gives 0.75 + 0.35 = 1.1, and discSpeed 9 gives 1.375 − 0.45 =
		// 0.925 drag scaling, so higher speed means less drag.
		discGlideEffect = 0.75f + 0.07f * discGlide;
		discDragSpeed = 1.375f - 0.05f * discSpeed;
	}
}
