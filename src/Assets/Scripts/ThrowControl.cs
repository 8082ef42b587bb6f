/*
 * Runs a player's throws on one hole. OpenHole rolls the wind and finds kori, and StartHole picks
 * putt control under 20 m and drive control otherwise. EasyTouch handlers either aim the camera
 * and player or feed drag deltas into the rolling speedX and speedY windows. On drag end those
 * windows, the per-throw random offsets and the AnimationCurves give the release angles and speed,
 * and throwDisc or puttDisc hands the disc to physics. NewThrow takes a laskeutumispaikka string,
 * moves the player, counts the throw and restarts a mode, while HoleCompleted raises
 * OnHoleComplete. Mode flags must be set before Reset, whose branches read them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Keeps the throw state in instance fields that the touch handlers, coroutines and public UI
/// methods all read and write, so what a handler does depends on which mode flags and done flags
/// earlier calls left set.
/// </summary>
public class ThrowControl : MonoBehaviour {
	[SerializeField] Valikot valikot;
	
	[HideInInspector]
	public enum Handedness {Left, Right};
	[HideInInspector]
	public Handedness handedness;

	public UILabel throwspeeduilabel;
	private bool metricSystem;
	/// <summary>
	/// Signature used by OnHoleComplete. HoleCompleted passes the throw count including the final
	/// throw, that count minus par, a label, and a number from 0 to 3 chosen by the result.
	/// </summary>
	public delegate void HoleComplete( int heitot, int tulos, string teksti, int tahdet);
	/// <summary>
	/// HoleCompleted checks it for null before each raise, so with no subscribers completing a hole
	/// only updates the counts.
	/// </summary>
	public static event HoleComplete OnHoleComplete;
	[HideInInspector]
	public bool angleAdjust = true;
	/// <summary>
	/// Selects the spin-putt animation and the spin release formula in On_DragEnd. Start sets it to
	/// false, and OnPuttingStyleButtonClick flips it and saves it.
	/// </summary>
	public bool spinPutt;

	[HideInInspector]
	public enum ThrowState {Idle, AngleAdjust};
	[HideInInspector]
	public ThrowState throwState;

	[SerializeField]
	private UILabel pelaajakatisyys;

	[SerializeField] Peli peli;
	/// <summary>
	/// optimalThrowPower, read at aimDistance, gives the base drive speed. distanceAnimationCurve
	/// maps playerPower to the farthest aim distance in UpdateAimDistance.
	/// </summary>
	[SerializeField] public AnimationCurve optimalThrowPower;
	[SerializeField] public AnimationCurve distanceAnimationCurve;
	/// <summary>
	/// Read at reachAmount, which runs from 0 to 1. It caps the drive speed at playerPower times
	/// its value and also scales the final speed.
	/// </summary>
	[SerializeField]
	private AnimationCurve reachThrowPower;
	/// <summary>
	/// Its value at aimDistance divides the drive speed after the random power offset has been
	/// added.
	/// </summary>
	[SerializeField]
	private AnimationCurve smoothThrowPower;
	/// <summary>
	/// Read at distanceToBasket, which StartPuttControl caps at 15, to give the distance-driven
	/// part of the putt speed.
	/// </summary>
	[SerializeField] AnimationCurve optimalPuttPower;
	/// <summary>
	/// DiscToThrow reads this curve and the next three at distanceToBasket + 10 and compares each
	/// value with playerPower, in putter, midrange, fairway driver, driver order.
	/// </summary>
	[SerializeField] AnimationCurve optimalPutterPower;
	[SerializeField] AnimationCurve optimalMidrangePower;
	[SerializeField] AnimationCurve optimalFairwaydriverPower;
	[SerializeField] AnimationCurve optimalDriverPower;
	private float optimalPowerToThrow;
	
	/// <summary>
	/// Mode flags. The Start*Control methods set one flag and clear the others, but StartHole and
	/// NewThrow set the flag first so that Reset, which tests isPuttControl before isDriveControl,
	/// already sees it.
	/// </summary>
	bool isPuttControl;
	bool isApproachControl;
	bool isDriveControl;
	public bool isSwipeControl;

	/// <summary>
	/// Compared with heitot in HoleCompleted. For par 3, a hole finished in 4 gives tulos 1.
	/// </summary>
	public int par;
	/// <summary>
	/// Throws on this hole. StartHole zeroes it, each NewThrow adds one, and HoleCompleted adds one
	/// more for the final throw, so two landings followed by a holed putt give 3.
	/// </summary>
	int heitot;
	int tulos;
	public Kiekot kiekot;
	/// <summary>
	/// NewThrow sets it for "obarea", "ob" and "water". DiscToThrow then reuses the previous disc
	/// instead of choosing one by distance, and clears the flag.
	/// </summary>
	bool ob;
	public GameObject kiekko;
	Transform kiekkoTransform;
	[SerializeField]
	GameObject kiekkoCollider;
	kiekko kiekkoscript;
	[SerializeField]
	DontGoThroughThings kiekkodontgothroughthings;
	Rigidbody kiekkoRigidbody;
	[SerializeField]
	GameObject kiekkoTrail;
	public Transform discInHand;
	[SerializeField]
	Transform tutorialKiekko;
	[SerializeField]
	TrailRenderer tutorialKiekkoTrail;
	
	/// <summary>
	/// False while a throw is in flight. ThrowDistance keeps updating the live labels until
	/// NewThrow or HoleCompleted sets it true.
	/// </summary>
	public bool newthrow;
	public Transform kori;
	Transform tahtayspaikka;
	/// <summary>
	/// OpenHole sets it false when a "tahtayspaikka"-tagged object exists, so aiming and facing use
	/// that object. Any in-bounds label in NewThrow sets it true, and later throws aim at kori.
	/// </summary>
	bool fairwayDone;
	[HideInInspector]
	public float distanceToBasket;
	/// <summary>
	/// The lie the next throw starts from. StartHole records it, and so do NewThrow's "inground"
	/// and "inair" branches. Every other label puts both the disc and the player back here.
	/// </summary>
	Vector3 playerPosition;
	/// <summary>
	/// playerPower is compared with curve outputs and caps the drive speed. playerTechnique and
	/// playerPutting are divided by 100 inside the random-offset ranges, so at 100 the drive power
	/// offset range collapses to zero.
	/// </summary>
	public float playerPower;
	public float playerTechnique;
	public float playerPutting;
	/// <summary>
	/// Per-throw random offsets drawn in StartDriveControl and StartPuttControl. The release code
	/// multiplies them by throw speed or swipe speed, so stronger throws stray further.
	/// </summary>
	private float throwPowerRandom;
	private float throwAngleXRandom;
	private float throwAngleYRandom;
	private float throwAngleZRandom;
	private float puttPowerRandom;
	private float puttAngleXRandom;
	private float puttAngleYRandom;
	private float puttAngleZRandom;

	public GameObject player;
	Transform playerTransform;
	LookAtConstraint playerLookAt;
	public Renderer playerHead;
	public Shader playerShader;
	public Shader playerShaderAlpha;
	public Shader playerHeadShader;
	[HideInInspector]
	public Animator animator;
	[SerializeField]
	private UIToggleSimpleAim simpleAimUitoggle;
	[SerializeField]
	private UIWidget angleAdjustUiwidget;
	public UISliderAngleAdjust angleAdjustSlider;
	public Transform angleAdjustKuva;
	/// <summary>
	/// Tilt from the slider: 70 - 140 * value, so 0 gives 70, 0.5 gives 0 and 1 gives -70 degrees.
	/// On_DragEnd uses 0.6 of it as the slider-mode release roll.
	/// </summary>
	private float angleAdjustRotationValue;
	/// <summary>
	/// Camera pose saved by StartAngleAdjust and its tutorial variant, so the matching Stop call
	/// can tween back to it.
	/// </summary>
	private Vector3 angleAdjustPosition;
	private Vector3 angleAdjustRotation;

	public GameObject throwMeter;

	/// <summary>
	/// Screen metrics are read once in Start. If the screen changes later, swipe normalisation
	/// keeps using the start-up size.
	/// </summary>
	float dpi;
	Vector2 screenSize;
	[SerializeField]
	LayerMask oblayermask;
	/// <summary>
	/// Used in NewThrow's downward raycast from an "inair" disc to find how far below it the ground
	/// lies.
	/// </summary>
	[SerializeField]
	LayerMask uusiheittolayermask;
	/// <summary>
	/// Layers that block the 2 m raycasts toward kori in NewThrow. A hit makes the player step
	/// sideways.
	/// </summary>
	[SerializeField]
	LayerMask puuntakanalayermask;
	Vector3 pelaajaTemp;
	[SerializeField]
	Material vesi;

	//Tuuli
	[SerializeField] Tuuli tuuli;
	[SerializeField] Transform windArrow;
	/// <summary>
	/// Integer wind strength. The path with no "tuuli" object can make it negative, which reverses
	/// windDirection, and GetHoleWind is given its absolute value.
	/// </summary>
	int windAmount;
	Vector3 windFrom;
	Vector3 windTo;
	/// <summary>
	/// The strength along +Z, rotated about Y by the rolled heading. It is handed to
	/// kiekkoscript.wind and used for the arrow angle.
	/// </summary>
	Vector3 windDirection;
	/// <summary>
	/// Signed angle from the player's facing to windDirection. Vector3.Angle gives 0 to 180 and the
	/// sign of the cross product's y sets the sign, so wind toward the player's right is +90 and
	/// wind toward the left is -90.
	/// </summary>
	float windAngle;
	Vector3 windAngleCross;
	[SerializeField]
	private MasterAudioGroup tuuli1;
	[SerializeField]
	private MasterAudioGroup tuuli2;

	//UI WIDGETIT
	public UIPanel throwUI;
	[SerializeField]
	UIWidget kiekkoValintaNappi;
	public UIWidget tulosIlmoitus;
	public UILabel tulosIlmoitusTeksti;
	public Transform heittonumeroTransform;
	public UIWidget heittonumeroIlmoitus;
	public UILabel heittonumeroTeksti;
	public UILabel heittonumeroDistance;
	[SerializeField]
	private UIWidget laskeutumispaikkaUiwidget;
	[SerializeField]
	private UILabel laskeutumispaikkaTeksti;
	[SerializeField]
	private UIWidget release;
	[SerializeField]
	private UILabel releaseTeksti;
	[SerializeField]
	private UIWidget puttingStyle;
	[SerializeField]
	private UILabel puttingStyleTeksti;
	[SerializeField]
	private UIWidget tapInNappi;
	[SerializeField]
	private GameObject ruutuCollider;
	[SerializeField]
	private Transform throwImage;
	/// <summary>
	/// Components of throwImage cached in Start. The collider is switched on and off around aiming
	/// and release, which controls when a touch can pick the throw image.
	/// </summary>
	private UnitHUD throwImageUnithud;
	private BoxCollider throwImageCollider;
	private UIPanel throwImageUipanel;
	private UISprite throwImageNuoli;
	private UISprite throwImageTahtain;
	public throwButton throwbutton;
	[SerializeField]
	private UIWidget heittokaari;
	[SerializeField]
	private Transform heittosuunta;

	//AimMetersToExpand
	private Animation throwMeterAnimation;
	public Material throwMeterMaterial;

	//AimCamera
	public UIWidget aimCamera;
	public UIWidget aimButtonUp;
	public UIWidget aimButtonDown;

	//AimTarget
	public Transform aimTargetUi;
	public GameObject powerButton;
	
	/// <summary>
	/// Whole-unit aim distances. aimDistanceMaximum comes from distanceAnimationCurve at
	/// playerPower, and UpdateAimtarget clamps aimDistance to the distance of the current target.
	/// Both values feed optimalThrowPower and smoothThrowPower.
	/// </summary>
	public int aimDistance;
	public int aimDistanceMaximum;

	private float aimAngle;

	private UnitHUD unithud;
	private Transform aimtargetkuva;
	/// <summary>
	/// Scale for aimtargetkuva: 2 - 0.0125 * (distance - 10). So 10 gives 2, 50 gives 1.5 and 90
	/// gives 1, which matches the branch for 90 and over.
	/// </summary>
	private float aimtargetkuvascale;

	//AimDirection
	public GameObject aimDirection;
	public Material aimDirectionMaterial;

	//TargetCamera 
	public Transform targetCamera;
	/// <summary>
	/// targetCameraTempPosition is the camera position toAim saves before raising. Raised aiming
	/// clamps back down to it.
	/// </summary>
	private Vector3 targetCameraTempRotation;
	private Vector3 targetCameraTempPosition;
	private Camera camera;
	private SmoothLookAtConstraint cameraLookAt;
	private Vector3 targetPlayerPosition;

	//TargetObject
	public GameObject aimTarget;
	public UnitHUD koriunithud;

	//ReachMeter
	bool isReaching;
	float reachSpeed;
	AnimationState throwAnimation;
	AnimationClip afterThrowClip;
	/// <summary>
	/// Share of the current animation loop left when the upward drag began. Throw sets it to 1
	/// minus the fractional part of normalizedTime, so 2.3 gives 0.7; it picks the reachThrowPower
	/// value.
	/// </summary>
	float reachAmount;
	public bool reachDone;
	float reachPower;

	//Putting
	bool puttDone;
	/// <summary>
	/// puttDone and throwDone are set on release and cleared by Reset or NewThrow, so On_DragEnd
	/// cannot release a second disc from the same attempt.
	/// </summary>
	bool isPutting;
	bool puttStart;

	//Throwing
	bool throwDone;
	bool isThrowing;
	bool throwStart;

	//Aiming
	bool isAiming;
	private bool isAimingUp;
	bool isSwiping;
	
	/// <summary>
	/// Swipe strength worked out from the speedY window at drag end. throwSound also writes it, for
	/// volume, before the release.
	/// </summary>
	float throwSwipeSpeed;
	float vx;		//current swipe deltaPosition X
	float vy;		//current swipe deltaPosition Y
	float oldX;		//old X
	float oldY;		//old Y
	float oldVx;	//old current swipe deltaPosition X
	float oldVy;	//old current swipe deltaPosition Y
	float throwAngleX;
	float throwAngleY;
	float throwAngleZ;
	float puttAngleX;
	/// <summary>
	/// Release-height term that drives the sideways launch angle.
	/// </summary>
	float throwRelease;
	Vector3 puttLocalForward;  	
	private Vector3 puttVectorUp;
	private Vector3 puttVectorDown;
	private Vector3 puttVectorUpPro;
	private Vector3 puttVectorDownPro;
	private float puttAngleDown;
	Vector3 cross;
	/// <summary>
	/// Screen x at the first upward drag frame. The putt formulas add 0.01 degree of yaw per pixel
	/// the finger has moved from it.
	/// </summary>
	float swipeStartX;
	bool swipeStartXIsSet;
	float throwSpeedX;
	/// <summary>
	/// Lets throwSound start only once per upward stroke; a downward frame clears it.
	/// </summary>
	bool heittoaaniIsSet;

	//DistanceToBasket
	public UILabel tuuliUiLabel;
	public float throwSpeed;
	public UILabel distanceToBasketUiLabel;
	float heightToBasket;
	public UILabel heightToBasketUiLabel;
	public Transform heightToBasketNuoli;
	public UILabel throwdistanceUiLabel;

	/// <summary>
	/// Rolling windows of drag samples, oldest first. resetSwipeSpeed fills speedX with 4 entries
	/// and speedY with 6, and each new sample adds one entry and removes one, so speedX[3] and
	/// speedY[5] stay valid indices.
	/// </summary>
	List<float> speedX = new List<float>();
	List<float> speedY = new List<float>();
	float value = -5f;
	int i;

	/// <summary>
	/// Hit record shared by NewThrow's raycasts. The "inair" branch reads its distance after the
	/// downward cast.
	/// </summary>
	private RaycastHit ray = new RaycastHit();

	[SerializeField]
	private Transform tuuli01;

	[SerializeField]
	private Transform tuuliNuoli;

	/// <summary>
	/// Slider drag events are hooked only if angleAdjust is true at this moment. OnDisable unhooks
	/// them under the same test and also drops every EasyTouch handler.
	/// </summary>
	void OnEnable ()
	{
		if (angleAdjust) {
			UISliderAngleAdjust.OnDragStart += OnAngleAdjustStart;
			UISliderAngleAdjust.OnDragEnd += OnAngleAdjustEnd;
		}
		// Valikot.OnResetHole is static, so ResetHole stays hooked while this component is enabled
		// and is unhooked in OnDisable.
		Valikot.OnResetHole += ResetHole;
	}
	
	//OnDisable function
	void OnDisable ()
	{
		if (angleAdjust) {
			UISliderAngleAdjust.OnDragStart -= OnAngleAdjustStart;
			UISliderAngleAdjust.OnDragEnd -= OnAngleAdjustEnd;
		}
		Valikot.OnResetHole -= ResetHole;
		// In C#, removing a delegate that was never added does nothing, so this runs whichever
		// mode was active.
		EasyTouchOff();
	}

	/// <summary>
	/// Each call adds another copy of every handler, so two calls without EasyTouchOff in between
	/// would run each handler twice per gesture. The drive and putt starts call this, and the
	/// release paths call EasyTouchOff.
	/// </summary>
	private void EasyTouchOn ()
	{
		//Subscribe to events
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchUp += On_TouchUp;
		EasyTouch.On_DragStart += On_DragStart;
		EasyTouch.On_Drag += On_Drag;
		EasyTouch.On_DragEnd += On_DragEnd;
		EasyTouch.On_SwipeStart += On_SwipeStart;
		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
	}
	private void EasyTouchOff ()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchUp -= On_TouchUp;
		EasyTouch.On_DragStart -= On_DragStart;
		EasyTouch.On_Drag -= On_Drag;
		EasyTouch.On_DragEnd -= On_DragEnd;
		EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}
	
	public void Start () 
	{
		handedness = Handedness.Right;
		player.renderer.material.shader = playerShader;
		playerHead.material.shader = playerHeadShader;
		playerTransform = player.transform;
		kiekkoTransform = kiekko.transform;
		kiekkoscript = kiekko.GetComponent<kiekko>();
		kiekkoRigidbody = kiekko.GetComponent<Rigidbody>();
		// Kinematic keeps the disc riding in the hand until a release turns physics on.
		kiekkoRigidbody.isKinematic = true;
		throwState = ThrowState.Idle;
		playerLookAt = GetComponentInParent<LookAtConstraint> ();
		
		screenSize.x = Screen.width;
		screenSize.y = Screen.height;
		dpi = Screen.dpi;
		camera = targetCamera.GetComponent<Camera>();
		cameraLookAt = targetCamera.GetComponentInChildren<SmoothLookAtConstraint>();
		animator = player.GetComponent<Animator>();
		throwImageUipanel = throwImage.GetComponent<UIPanel>();
		throwImageCollider = throwImage.GetComponent<BoxCollider>();
		throwImageCollider.enabled = false;
		throwImageUnithud = throwImage.GetComponent<UnitHUD>();
		throwImageNuoli = throwImage.FindChild("nuoli").GetComponent<UISprite>();
		throwImageTahtain = throwImage.FindChild("tahtain").GetComponent<UISprite>();

		unithud = aimTargetUi.GetComponent<UnitHUD> ();
		aimtargetkuva = aimTargetUi.FindChild ("kuva").transform;
		
		// isThrowing is still false here, so throwDisc takes its else branch and only waits one
		// frame.
		StartCoroutine(throwDisc (0));

		spinPutt = false;
		// Writes the default on first run so the Load below finds the key. The saved flag means
		// simple aim, so angleAdjust takes its inverse.
		if (!ES2.Exists ("simpleaim")) {
			ES2.Save<bool>(false, "simpleaim");
		}
		angleAdjust = !ES2.Load<bool>("simpleaim");
		simpleAimUitoggle.Set (!angleAdjust);
		if (angleAdjust) {
			NGUITools.SetActive (heittokaari.cachedGameObject, false);
			NGUITools.SetActive (angleAdjustUiwidget.cachedGameObject, true);
		} else {
			NGUITools.SetActive (angleAdjustUiwidget.cachedGameObject, false);
			NGUITools.SetActive (heittokaari.cachedGameObject, true);
		}
	}
	
	/// <summary>
	/// Switches the aim style and saves it under "simpleaim". Simple aim hides the slider and shows
	/// the arc in every mode. The slider style hides the arc, and shows the slider only during
	/// drive control.
	/// </summary>
	public void AngleAdjustChange (bool simpleAim)
	{
		if (simpleAim) {
			angleAdjust = false;
			ES2.Save<bool>(true, "simpleaim");
			if (isDriveControl) {

				NGUITools.SetActive (angleAdjustUiwidget.cachedGameObject, false);
				NGUITools.SetActive (heittokaari.cachedGameObject, true);
			} else {
				NGUITools.SetActive (angleAdjustUiwidget.cachedGameObject, false);
				NGUITools.SetActive (heittokaari.cachedGameObject, true);
			}

		} else {
			angleAdjust = true;
			ES2.Save<bool>(false, "simpleaim");
			if (isDriveControl) {

				NGUITools.SetActive (heittokaari.cachedGameObject, false);
				NGUITools.SetActive (angleAdjustUiwidget.cachedGameObject, true);
			} else {
				NGUITools.SetActive (heittokaari.cachedGameObject, false);
				NGUITools.SetActive (angleAdjustUiwidget.cachedGameObject, false);
			}
		}
	}
	
	/// <summary>
	/// Maps the slider into angleAdjustRotationValue and rotates angleAdjustKuva by it. The
	/// animator gets a seventh of the value, negated for right-handers, so slider 0.25 gives 35
	/// degrees and throwHyzerAngle -5 right-handed or 5 left-handed.
	/// </summary>
	public void AngleAdjust ()
	{
		if (handedness == Handedness.Right) {
			angleAdjustRotationValue = 70 - 140 * angleAdjustSlider.value;
			animator.SetFloat ("throwHyzerAngle", -angleAdjustRotationValue / 7);
			angleAdjustKuva.localRotation = Quaternion.Euler (new Vector3 (0, 0, angleAdjustRotationValue));
		} else {
			angleAdjustRotationValue = 70 - 140 * angleAdjustSlider.value;
			animator.SetFloat ("throwHyzerAngle", angleAdjustRotationValue / 7);
			angleAdjustKuva.localRotation = Quaternion.Euler (new Vector3 (0, 0, angleAdjustRotationValue));
		}
	}

	/// <summary>
	/// Centres the slider (0.5 maps to 0 degrees) at each drive start and fades the slider widget
	/// in.
	/// </summary>
	private void AngleAdjustReset ()
	{
		angleAdjustRotationValue = 0;
		angleAdjustSlider.value = 0.5f;
		animator.SetFloat ("throwHyzerAngle", 0);
		angleAdjustKuva.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));
		NGUITools.SetActive (angleAdjustUiwidget.cachedGameObject, true);

		DOTween.To(()=> angleAdjustUiwidget.alpha, x=> angleAdjustUiwidget.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
	}

	private void OnAngleAdjustStart ()
	{
		StartAngleAdjust ();
	}
	
	private void OnAngleAdjustEnd ()
	{
		StopAngleAdjust ();
	}

	/// <summary>
	/// Saves the camera's local pose, then over 0.4 s moves the camera to a fixed close view with
	/// no rotation and narrows the field of view to 25. StopAngleAdjust tweens back to the saved
	/// pose, so the two calls must come in that order.
	/// </summary>
	private void StartAngleAdjust ()
	{
		NGUITools.SetActive (throwImageUipanel.cachedGameObject, false);
		NGUITools.SetActive (aimDirection, false);
		animator.SetBool ("isAdjustingAngle", true);

		angleAdjustPosition = targetCamera.localPosition;
		angleAdjustRotation = targetCamera.localRotation.eulerAngles;

		targetCamera.DOLocalMove (new Vector3 (-0.25f, 1.35f, -0.5f), 0.4f).SetEase(Ease.OutSine);
		targetCamera.DOLocalRotate (new Vector3 (0, 0, 0), 0.4f).SetEase(Ease.OutSine);

		DOTween.To(()=> camera.fieldOfView, x=> camera.fieldOfView = x, 25f, 0.4f).SetEase(Ease.OutSine);

	}
	
	/// <summary>
	/// Restores the pose StartAngleAdjust saved and widens the field of view back to 50.
	/// </summary>
	private void StopAngleAdjust ()
	{
		NGUITools.SetActive (throwImageUipanel.cachedGameObject, true);
		NGUITools.SetActive (aimDirection, true);
		animator.SetBool ("isAdjustingAngle", false);

		targetCamera.DOLocalMove (angleAdjustPosition, 0.4f).SetEase(Ease.OutSine);
		targetCamera.DOLocalRotate (angleAdjustRotation, 0.4f).SetEase(Ease.OutSine);

		DOTween.To(()=> camera.fieldOfView, x=> camera.fieldOfView = x, 50f, 0.4f).SetEase(Ease.OutSine);

	}

	/// <summary>
	/// Tutorial copy of StartAngleAdjust. It saves the pose that StopAngleAdjustTutorial returns
	/// to.
	/// </summary>
	public void StartAngleAdjustTutorial ()
	{
		NGUITools.SetActive (throwImageUipanel.cachedGameObject, false);
		NGUITools.SetActive (aimDirection, false);
		animator.SetBool ("isAdjustingAngle", true);

		angleAdjustPosition = targetCamera.localPosition;
		angleAdjustRotation = targetCamera.localRotation.eulerAngles;

		targetCamera.DOLocalMove (new Vector3 (-0.25f, 1.35f, -0.5f), 0.4f).SetEase(Ease.OutSine);
		targetCamera.DOLocalRotate (new Vector3 (0, 0, 0), 0.4f).SetEase(Ease.OutSine);
		DOTween.To(()=> camera.fieldOfView, x=> camera.fieldOfView = x, 25f, 0.4f).SetEase(Ease.OutSine);
	}
	
	/// <summary>
	/// Unlike StopAngleAdjust, this leaves aimDirection hidden.
	/// </summary>
	public void StopAngleAdjustTutorial ()
	{
		NGUITools.SetActive (throwImageUipanel.cachedGameObject, true);
		animator.SetBool ("isAdjustingAngle", false);

		targetCamera.DOLocalMove (angleAdjustPosition, 0.4f).SetEase(Ease.OutSine);
		targetCamera.DOLocalRotate (angleAdjustRotation, 0.4f).SetEase(Ease.OutSine);
		DOTween.To(()=> camera.fieldOfView, x=> camera.fieldOfView = x, 50f, 0.4f).SetEase(Ease.OutSine);
	}

	/// <summary>
	/// Mirrors the player and the hand by scaling X by -1, sets both mirror flags and saves the
	/// choice under "playerhand". At release the flying disc's scale is set back to 1.
	/// </summary>
	public void HandednessButtonClick ()
	{
		if (handedness == Handedness.Right) {
			handedness = Handedness.Left;
			peli.mirror = true;
			kiekkoscript.mirror = true;
			playerTransform.localScale = new Vector3 (-1, 1, 1);
			discInHand.localScale = new Vector3 (-1, 1, 1);
			pelaajakatisyys.text = "Left handed";
			ES2.Save<string>("left", "playerhand");
		} else if (handedness == Handedness.Left) {
			handedness = Handedness.Right;
			peli.mirror = false;
			kiekkoscript.mirror = false;
			playerTransform.localScale = new Vector3 (1, 1, 1);
			discInHand.localScale = new Vector3 (1, 1, 1);
			pelaajakatisyys.text = "Right handed";
			ES2.Save<string>("right", "playerhand");
		}
	}

	/// <summary>
	/// Flips the putt style, tells the animator and saves the new style under "spinputt".
	/// </summary>
	public void OnPuttingStyleButtonClick ()
	{
		if (spinPutt) {
			spinPutt = false;
			animator.SetBool ("spinPutt", false);
			ES2.Save<bool>(false, "spinputt");
			puttingStyleTeksti.text = "Push Putt";
		} else {
			spinPutt = true;
			animator.SetBool ("spinPutt", true);
			ES2.Save<bool>(true, "spinputt");
			puttingStyleTeksti.text = "Spin Putt";
		}
	}

	/// <summary>
	/// Prepares a hole. It finds the object tagged "kori", hides koriunithud, rolls the wind,
	/// points the player and parks the disc in the hand. StartHole relies on the kori found here.
	/// </summary>
	public void OpenHole ()
	{
		camera.gameObject.SetActive (true);
		kori = GameObject.FindGameObjectWithTag ("kori").transform;
		koriunithud.enabled = false;
		NGUITools.SetActive (koriunithud.gameObject, false);
		koriunithud.target = kori.FindChild ("unithud");

		// tuuli.windAmount acts as a mode code. 1 rolls strength 0 to 9 with a heading between
		// windFrom and windTo. 2 and 100 give zero strength. Any other value rolls 0 to 6 with any
		// heading, and with no "tuuli" object the roll is -5 to 4. Integer Random.Range excludes
		// its maximum.
		if (GameObject.FindGameObjectWithTag ("tuuli")) {
			tuuli = GameObject.FindGameObjectWithTag ("tuuli").GetComponent<Tuuli>();
			if (tuuli.windAmount == 1) {
				windAmount = Random.Range (0, 10);
				windDirection = new Vector3 (0, 0, windAmount);
				windDirection = (Quaternion.Euler (0, Random.Range (tuuli.windFrom, tuuli.windTo), 0) * windDirection);
				kiekkoscript.wind = windDirection;
				// Wind audio follows the strength: strength 7 gives volume 0.7.
				tuuli1.groupMasterVolume = windAmount / 10f;
				tuuli2.groupMasterVolume = windAmount / 10f;
				windAngle = Vector3.Angle (playerTransform.forward, windDirection);
				windAngleCross = Vector3.Cross (playerTransform.forward, windDirection);
				if (windAngleCross.y < 0) {
					windAngle = -windAngle;
				}
				// The arrow is first tilted 25 degrees about X, then turned by windAngle about its
				// own up axis, so it shows the wind relative to the player's facing.
				windArrow.localRotation = Quaternion.Euler (-25, 0, 0);
				windArrow.localRotation = Quaternion.AngleAxis (windAngle, windArrow.up) * windArrow.localRotation;
			} else if (tuuli.windAmount == 2) {
				windAmount = 0;
				windDirection = new Vector3 (0, 0, windAmount);
				windDirection = (Quaternion.Euler (0, Random.Range (tuuli.windFrom, tuuli.windTo), 0) * windDirection);
				kiekkoscript.wind = windDirection;
				tuuli1.groupMasterVolume = windAmount / 10f;
				tuuli2.groupMasterVolume = windAmount / 10f;
				windAngle = Vector3.Angle (playerTransform.forward, windDirection);
				windAngleCross = Vector3.Cross (playerTransform.forward, windDirection);
				if (windAngleCross.y < 0) {
					windAngle = -windAngle;
				}
				windArrow.localRotation = Quaternion.Euler (-25, 0, 0);
				windArrow.localRotation = Quaternion.AngleAxis (windAngle, windArrow.up) * windArrow.localRotation;
			} else if (tuuli.windAmount == 100) {
				windAmount = 0;
				windDirection = new Vector3 (0, 0, windAmount);
				kiekkoscript.wind = windDirection;
				tuuli1.groupMasterVolume = windAmount / 10f;
				tuuli2.groupMasterVolume = windAmount / 10f;
				windAngle = Vector3.Angle (playerTransform.forward, windDirection);
				windAngleCross = Vector3.Cross (playerTransform.forward, windDirection);
				if (windAngleCross.y < 0) {
					windAngle = -windAngle;
				}
				windArrow.localRotation = Quaternion.Euler (-25, 0, 0);
				windArrow.localRotation = Quaternion.AngleAxis (windAngle, windArrow.up) * windArrow.localRotation;
			} else {
				windAmount = Random.Range (0, 7);
				windDirection = new Vector3 (0, 0, windAmount);
				windDirection = (Quaternion.Euler (0, Random.Range (0, 360), 0) * windDirection);
				kiekkoscript.wind = windDirection;
				windAngle = Vector3.Angle (playerTransform.forward, windDirection);
				windAngleCross = Vector3.Cross (playerTransform.forward, windDirection);
				if (windAngleCross.y < 0) {
					windAngle = -windAngle;
				}
				windArrow.localRotation = Quaternion.Euler (-25, 0, 0);
				windArrow.localRotation = Quaternion.AngleAxis (windAngle, windArrow.up) * windArrow.localRotation;
			}
		} else {
			windAmount = Random.Range (-5, 5);
			windDirection = new Vector3 (0, 0, windAmount);
			windDirection = (Quaternion.Euler (0, Random.Range (0, 360), 0) * windDirection);
			kiekkoscript.wind = windDirection;
			windAngle = Vector3.Angle (playerTransform.forward, windDirection);
			windAngleCross = Vector3.Cross (playerTransform.forward, windDirection);
			if (windAngleCross.y < 0) {
				windAngle = -windAngle;
			}
			windArrow.localRotation = Quaternion.Euler (-25, 0, 0);
			windArrow.localRotation = Quaternion.AngleAxis (windAngle, windArrow.up) * windArrow.localRotation;
		}
		// Passes the absolute value because the roll with no "tuuli" object can be negative.
		GetHoleWind (Mathf.Abs (windAmount));
		// With a "tahtayspaikka" object, the constraint targets it only for the enable/disable
		// pair and is then set back to kori, so later pairs in this class use kori.
		if (GameObject.FindGameObjectWithTag ("tahtayspaikka")) {
			fairwayDone = false;
			tahtayspaikka = GameObject.FindGameObjectWithTag ("tahtayspaikka").transform;
			playerLookAt.target = tahtayspaikka;
			playerLookAt.enabled = true;
			playerLookAt.enabled = false;
			playerLookAt.target = kori;
		} else {
			fairwayDone = true;
			playerLookAt.target = kori;
			playerLookAt.enabled = true;
			playerLookAt.enabled = false;
		}
		throwImageUnithud.target = kori;
		aimTarget.SetActive(false);
		aimDirection.SetActive (false);
		camera.enabled = false;
		// kiekkodontgothroughthings is given the hand position first. The disc is then parented to
		// the hand at its origin with a 10 degree tilt.
		kiekkodontgothroughthings.NewThrow (discInHand.transform.position);
		kiekko.transform.parent = discInHand.transform;
		kiekko.transform.localPosition = new Vector3 (0, 0, 0);
		kiekko.transform.localRotation = Quaternion.Euler (10, 0, 0);
		if (spinPutt) {
			animator.SetBool ("spinPutt", true);
			puttingStyleTeksti.text = "Spin Putt";
		} else {
			animator.SetBool ("spinPutt", false);
			puttingStyleTeksti.text = "Push Putt";
		}
	}

	private IEnumerator StartWind ()
	{
		while (true) {
			yield return new WaitForSeconds(5);
			tuuli01.position = new Vector3(transform.position.x + 5f, transform.position.y + 2f, transform.position.z + 20f);
			tuuli01.gameObject.SetActive(true);
			tuuli01.DOLocalMoveX (tuuli01.position.x - 15f, 1f).SetEase(Ease.InSine);

			yield return new WaitForSeconds(1.25f);
			tuuli01.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The parameter hides the windAmount field. Zero hides tuuliNuoli's mesh. The label shows m/s
	/// or mph, so 5 reads "5 m/s" or "11 mph".
	/// </summary>
	public void GetHoleWind(int windAmount)
	{
		if (windAmount == 0) {
			tuuliNuoli.GetComponent<MeshRenderer> ().enabled = false;
		} else {
			tuuliNuoli.GetComponent<MeshRenderer> ().enabled = true;
		}

		if (peli.metricSystem) {
			tuuliUiLabel.text = windAmount + " m/s";
		} else {
			tuuliUiLabel.text = MetersPerSecondToMilesPerHour(windAmount) + " mph";
		}
	}

	/// <summary>
	/// Starts play from the lie OpenHole set up. It measures distance and height to kori, picks the
	/// control mode, resets per-throw state, zeroes heitot and shows the throw UI.
	/// </summary>
	public void StartHole ()
	{
		playerPosition = playerTransform.position;
		aimTarget.SetActive(true);
		koriunithud.enabled = true;
		NGUITools.SetActive (koriunithud.gameObject, true);
		distanceToBasket = Vector3.Distance(kiekko.transform.position, kori.position);
		if (peli.metricSystem) {
			distanceToBasketUiLabel.text = distanceToBasket.ToString ("0") + " m";
			heittonumeroDistance.text = distanceToBasket.ToString ("0") + " m to basket";
		} else {
			distanceToBasketUiLabel.text = MetersToFeet(distanceToBasket).ToString ("0") + " ft";
			heittonumeroDistance.text = MetersToFeet(distanceToBasket).ToString ("0") + " ft to basket";
		}
		
		// Height of kori above the player. heightToBasketNuoli stays unrotated when this is zero
		// or more and turns 180 degrees when kori is lower.
		heightToBasket = kori.position.y - playerTransform.position.y;
		if (peli.metricSystem) {
			heightToBasketUiLabel.text = Mathf.Abs (heightToBasket).ToString ("0.0") + " m";
		} else {
			heightToBasketUiLabel.text = MetersToFeet (Mathf.Abs (heightToBasket)).ToString ("0.0") + " ft";
		}
		if (heightToBasket < 0) {
			heightToBasketNuoli.localRotation = Quaternion.Euler (new Vector3 (0, 0, 180f));
		} else {
			heightToBasketNuoli.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));
		}
		
		// 18.4 gives putt control, while 20 or more gives drive control. The flag is set before
		// Reset so Reset's branch for that mode runs.
		if (distanceToBasket < 20) {
			isPuttControl = true;
			Reset();
			StartPuttControl ();
		} else {
			isDriveControl = true;
			Reset();
			StartDriveControl ();
		}
		NGUITools.SetActive (windArrow.gameObject, true);
		throwUI.alpha = 1f;
		kiekkoValintaNappi.alpha = 1f;
		throwImageUipanel.alpha = 1f;
		heitot = 0;
		aimDirection.SetActive (true);
		// The aim-direction texture scrolls at one unit per second: its offset goes from 0 to
		// -10000 over 10000 s, linearly.
		aimDirectionMaterial.mainTextureOffset = new Vector2 (0, 0);
		DOTween.To(()=> aimDirectionMaterial.mainTextureOffset, x=> aimDirectionMaterial.mainTextureOffset = x, 
               new Vector2 (0, -10000), 10000f).SetEase(Ease.Linear);
		camera.enabled = true;
	}

	/// <summary>
	/// Tutorial step: hides the wind arrow and aim direction and fades out everything except the
	/// throw image.
	/// </summary>
	public void TutorialStart ()
	{
		NGUITools.SetActive (windArrow.gameObject, false);
		aimDirection.SetActive (false);
		DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 0f, 1f).SetEase(Ease.OutSine);
		DOTween.To(()=> throwUI.alpha, x=> throwUI.alpha = x, 0f, 1f).SetEase(Ease.OutSine);
		DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 1f, 1f).SetEase(Ease.OutSine);
		DOTween.To(()=> heittokaari.alpha, x=> heittokaari.alpha = x, 0f, 1f).SetEase(Ease.OutSine);
		DOTween.To(()=> heittonumeroIlmoitus.alpha, x=> heittonumeroIlmoitus.alpha = x, 0f, 1f);
	}

	/// <summary>
	/// Like TutorialStart, but the throw image fades out too.
	/// </summary>
	public void AimTutorialStart ()
	{
		NGUITools.SetActive (windArrow.gameObject, false);
		aimDirection.SetActive (false);
		DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 0f, 1f).SetEase(Ease.OutSine);
		DOTween.To(()=> throwUI.alpha, x=> throwUI.alpha = x, 0f, 1f).SetEase(Ease.OutSine);
		DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 0f, 1f).SetEase(Ease.OutSine);		
		DOTween.To(()=> heittokaari.alpha, x=> heittokaari.alpha = x, 0f, 1f).SetEase(Ease.OutSine);
		DOTween.To(()=> heittonumeroIlmoitus.alpha, x=> heittonumeroIlmoitus.alpha = x, 0f, 1f);
	}

	/// <summary>
	/// Restores the items AimTutorialStart faded out.
	/// </summary>
	public void AimTutorialStop ()
	{
		NGUITools.SetActive (windArrow.gameObject, true);
		aimDirection.SetActive (true);
		DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 1f, 0.5f).SetEase(Ease.OutSine);
		DOTween.To(()=> throwUI.alpha, x=> throwUI.alpha = x, 1f, 0.5f).SetEase(Ease.OutSine);
		DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 1f, 0.5f).SetEase(Ease.OutSine);
	}

	/// <summary>
	/// Throw tutorial intro. Both aim styles fade the same UI, and simple aim also fades the arc
	/// out.
	/// </summary>
	public void ThrowTutorialStart ()
	{
		if (angleAdjust) {
			NGUITools.SetActive (windArrow.gameObject, false);
			aimDirection.SetActive (false);
			DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 0f, 1f).SetEase(Ease.OutSine);
			DOTween.To(()=> throwUI.alpha, x=> throwUI.alpha = x, 0f, 1f).SetEase(Ease.OutSine);
			DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 1f, 1f).SetEase(Ease.OutSine);
			DOTween.To(()=> heittonumeroIlmoitus.alpha, x=> heittonumeroIlmoitus.alpha = x, 0f, 1f);
		} else {
			NGUITools.SetActive (windArrow.gameObject, false);
			aimDirection.SetActive (false);
			DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 0f, 1f).SetEase(Ease.OutSine);
			DOTween.To(()=> throwUI.alpha, x=> throwUI.alpha = x, 0f, 1f).SetEase(Ease.OutSine);
			DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 1f, 1f).SetEase(Ease.OutSine);
			DOTween.To(()=> heittokaari.alpha, x=> heittokaari.alpha = x, 0f, 0.5f).SetEase(Ease.OutSine);
			DOTween.To(()=> heittonumeroIlmoitus.alpha, x=> heittonumeroIlmoitus.alpha = x, 0f, 1f);
		}
	}

	/// <summary>
	/// Also fades the throw image. The slider style fades its slider out, and simple aim fades the
	/// arc in.
	/// </summary>
	public void ThrowTutorialThrowStart ()
	{
		if (angleAdjust) {
			NGUITools.SetActive (windArrow.gameObject, false);
			aimDirection.SetActive (false);
			DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 0f, 1f).SetEase(Ease.OutSine);
			DOTween.To(()=> throwUI.alpha, x=> throwUI.alpha = x, 0f, 1f).SetEase(Ease.OutSine);
			DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 0f, 1f).SetEase(Ease.OutSine);
			DOTween.To(()=> angleAdjustUiwidget.alpha, x=> angleAdjustUiwidget.alpha = x, 0f, 0.5f).SetEase(Ease.OutSine);
			DOTween.To(()=> heittonumeroIlmoitus.alpha, x=> heittonumeroIlmoitus.alpha = x, 0f, 1f);

		} else {
			NGUITools.SetActive (windArrow.gameObject, false);
			aimDirection.SetActive (false);
			DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 0f, 1f).SetEase(Ease.OutSine);
			DOTween.To(()=> throwUI.alpha, x=> throwUI.alpha = x, 0f, 1f).SetEase(Ease.OutSine);
			DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 0f, 1f).SetEase(Ease.OutSine);
			DOTween.To(()=> heittokaari.alpha, x=> heittokaari.alpha = x, 1f, 0.5f).SetEase(Ease.OutSine);
			DOTween.To(()=> heittonumeroIlmoitus.alpha, x=> heittonumeroIlmoitus.alpha = x, 0f, 1f);
		}
	}
	
	/// <summary>
	/// Hides the arc once the tutorial throw is made.
	/// </summary>
	public void ThrowTutorialThrow ()
	{
		DOTween.To(()=> heittokaari.alpha, x=> heittokaari.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
	}
	
	/// <summary>
	/// Brings the throw UI back; with angleAdjust the slider returns too.
	/// </summary>
	public void ThrowTutorialStop ()
	{
		if (angleAdjust) {
			NGUITools.SetActive (windArrow.gameObject, true);
			aimDirection.SetActive (true);
			DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 1f, 0.5f).SetEase(Ease.OutSine);
			DOTween.To(()=> throwUI.alpha, x=> throwUI.alpha = x, 1f, 0.5f).SetEase(Ease.OutSine);
			DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 1f, 0.5f).SetEase(Ease.OutSine);
			DOTween.To(()=> angleAdjustUiwidget.alpha, x=> angleAdjustUiwidget.alpha = x, 1f, 0.5f).SetEase(Ease.OutSine);
		} else {
			NGUITools.SetActive (windArrow.gameObject, true);
			aimDirection.SetActive (true);
			DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 1f, 0.5f).SetEase(Ease.OutSine);
			DOTween.To(()=> throwUI.alpha, x=> throwUI.alpha = x, 1f, 0.5f).SetEase(Ease.OutSine);
			DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 1f, 0.5f).SetEase(Ease.OutSine);
		}
	}
	
	//Toggle aiming
	void StartAimControl ()
	{
		//Subscribe to events
		EasyTouch.On_SwipeStart += On_SwipeStart;
		EasyTouch.On_Swipe += On_Swipe;
	}
	void StopAimControl ()
	{
		EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_Swipe -= On_Swipe;
	}

	//Start Approach control to control disc way around greenside
	void StartApproachControl ()
	{
		isPuttControl = false;
		isDriveControl = false;
		isApproachControl = true;
		
		throwImageCollider.enabled = false;
		
		player.renderer.material.shader = playerShader;
		playerHead.material.shader = playerShader;
		animator.SetBool ("putt", false);
		
		camera.fieldOfView = 50;
		
		targetCamera.transform.localPosition = new Vector3 (-1, -1, -5);
		targetCamera.transform.localRotation = Quaternion.Euler (new Vector3 (10, 0, 0));
		
		NGUITools.SetActive (windArrow.gameObject, false);
		
		DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
		DOTween.To(()=> throwUI.alpha, x=> throwUI.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
		DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
	}

	//Start Drive control to control disc way around driveside
	void StartDriveControl ()
	{
		isPuttControl = false;
		isApproachControl = false;
		isDriveControl = true;

		newthrow = false;
		throwdistanceUiLabel.alpha = 0f;

		player.renderer.material.shader = playerShader;
		playerHead.material.shader = playerHeadShader;
		animator.SetBool ("putt", false);
		
		kiekkoTrail.SetActive (false);
		NGUITools.SetActive (ruutuCollider, false);
		EasyTouchOn ();

		koriunithud.enabled = true;
		NGUITools.SetActive (koriunithud.gameObject, true);
		aimCamera.alpha = 1f;

		throwImage.localPosition = new Vector3 (0f, 0f, 0f);
		throwImageNuoli.enabled = true;
		throwImageTahtain.enabled = false;
		throwImageCollider.enabled = true;
		NGUITools.SetActive (windArrow.gameObject, true);
		NGUITools.SetActive(aimTargetUi.gameObject, true);
		NGUITools.SetActive(powerButton, true);

		DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
		DOTween.To(()=> throwUI.alpha, x=> throwUI.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
		DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);

		// Slider aim draws Y from -0.2 to 0.25, divided by 1 + 0.025 * playerTechnique, so
		// technique 50 gives about -0.089 to 0.111. Simple aim narrows Y linearly, from ±0.075 at
		// 0 to ±0.005 at 100. Both branches set Z to the negated Y.
		if (angleAdjust) {
			AngleAdjustReset();
			throwAngleYRandom = Random.Range (-0.2f, 0.25f) / (1 + 0.025f * playerTechnique);
			// X runs from -0.2 to 0.1 at technique 0 and narrows to -0.02 to 0.02 at 100.
			throwAngleXRandom = Random.Range (-0.2f + 0.18f * (playerTechnique /100), 0.1f - 0.08f * (playerTechnique /100));
			throwAngleZRandom = -throwAngleYRandom;
			throwPowerRandom = Random.Range(-0.1f + 0.1f * (playerTechnique /100), 0.1f - 0.1f * (playerTechnique /100));
		} else {
			
			throwAngleXRandom = Random.Range (-0.2f + 0.18f * (playerTechnique /100), 0.1f - 0.08f * (playerTechnique /100));
			throwAngleYRandom = Random.Range (-0.075f + 0.07f * (playerTechnique /100), 0.075f - 0.07f * (playerTechnique /100));
			throwAngleZRandom = -throwAngleYRandom;
			throwPowerRandom = Random.Range(-0.1f + 0.1f * (playerTechnique /100), 0.1f - 0.1f * (playerTechnique /100));
		}
		resetSwipeSpeed(0f);
		throwMeterMaterial.mainTextureOffset = new Vector2 (0, 0);
		// DiscToThrow ends in UpdateAimDistance, so aimDistance is fresh before the camera pitch
		// below reads it.
		DiscToThrow();
		
		aimTarget.SetActive(true);
		UpdateAimtarget ();
		targetCamera.transform.localPosition = new Vector3 (-0.75f, 1.5f, -2);
		Debug.Log ("aim distance:" + aimDistance);
		// Pitch rises 0.05 degree per unit from 2.5 at 25, so aim 75 gives 5 degrees. Aim 100 or
		// more uses 6.
		if (aimDistance < 100) {
			aimAngle = 2.5f + 0.05f * (aimDistance - 25);
			targetCamera.transform.localRotation = Quaternion.Euler (new Vector3 (aimAngle, 0, 0));	
		} else {
			targetCamera.transform.localRotation = Quaternion.Euler (new Vector3 (6, 0, 0));
		}
	}

	/// <summary>
	/// Chooses a disc category by distance unless the last throw was out of bounds. Each curve is
	/// read at distanceToBasket + 10, and the first whose value is below playerPower wins. A 60 m
	/// lie reads the curves at 70 and falls through to the driver if none pass.
	/// </summary>
	void DiscToThrow ()
	{
		if (!ob) {
			if (optimalPutterPower.Evaluate (distanceToBasket + 10) < playerPower) {
				Debug.Log ("kannattaa heittää putterilla");
				kiekot.DiscToThrow(1);
			} else if (optimalMidrangePower.Evaluate (distanceToBasket + 10) < playerPower) {
				Debug.Log ("kannattaa heittää midrangella");
				kiekot.DiscToThrow(4);
			} else if (optimalFairwaydriverPower.Evaluate (distanceToBasket + 10) < playerPower) {
				Debug.Log ("kannattaa heittää fairway driverilla");
				kiekot.DiscToThrow(6);
			} else {
				Debug.Log ("kannattaa heittää driverilla");
				kiekot.DiscToThrow(9);
			}
		} else {
			kiekot.UsePreviousDisc();
		}

		// ob is consumed here, so only the throw right after an out-of-bounds landing reuses the
		// disc.
		ob = false;
		UpdateAimDistance();
	}

	/// <summary>
	/// Resets aimDistance to the full range for playerPower. The cast truncates, so a curve value
	/// of 87.9 gives 87. In drive control the target is then clamped.
	/// </summary>
	public void UpdateAimDistance ()
	{
		aimDistanceMaximum = (int)distanceAnimationCurve.Evaluate(playerPower);
		aimDistance = aimDistanceMaximum;
		Debug.Log ("update aim distance");
		if (isDriveControl) {
			NGUITools.SetActive (aimTarget, true);
			UpdateAimtarget ();
		}
	}

	/// <summary>
	/// Moves the aim target along its local Z to the smaller of aimDistanceMaximum and the distance
	/// to the current target. The target is kori once fairwayDone is set, otherwise the
	/// "tahtayspaikka" object if one exists, else kori.
	/// </summary>
	private void UpdateAimtarget ()
	{
		if (fairwayDone) {
			if (aimDistanceMaximum > distanceToBasket) {
				aimTarget.transform.localPosition = new Vector3 (aimTarget.transform.localPosition.x, aimTarget.transform.localPosition.y, distanceToBasket);
				aimDistance = (int)distanceToBasket;
			} else {
				aimTarget.transform.localPosition = new Vector3 (aimTarget.transform.localPosition.x, aimTarget.transform.localPosition.y, aimDistanceMaximum);
				aimDistance = aimDistanceMaximum;
			}
		} else if (GameObject.FindGameObjectWithTag ("tahtayspaikka")) {
			tahtayspaikka = GameObject.FindGameObjectWithTag ("tahtayspaikka").transform;
			if (aimDistanceMaximum > Vector3.Distance(player.transform.position, tahtayspaikka.position)) {
				aimTarget.transform.localPosition = new Vector3 (aimTarget.transform.localPosition.x, aimTarget.transform.localPosition.y, Vector3.Distance(player.transform.position, tahtayspaikka.position));
				aimDistance = (int)Vector3.Distance(player.transform.position, tahtayspaikka.position);
			} else {
				aimTarget.transform.localPosition = new Vector3 (aimTarget.transform.localPosition.x, aimTarget.transform.localPosition.y, aimDistanceMaximum);
				aimDistance = aimDistanceMaximum;
			}
		} else {
			if (aimDistanceMaximum > distanceToBasket) {
				aimTarget.transform.localPosition = new Vector3 (aimTarget.transform.localPosition.x, aimTarget.transform.localPosition.y, distanceToBasket);
				aimDistance = (int)distanceToBasket;
			} else {
				aimTarget.transform.localPosition = new Vector3 (aimTarget.transform.localPosition.x, aimTarget.transform.localPosition.y, aimDistanceMaximum);
				aimDistance = aimDistanceMaximum;
			}
		}
		// Projector size grows with target distance: 2.5 + 0.1 * z, so 80 gives 10.5.
		aimTarget.GetComponentInChildren<Projector> ().orthographicSize = (2.5f + aimTarget.transform.localPosition.z * .1f);
		aimDirection.SetActive (true);
		if (aimDistance >= 90) {
			aimtargetkuva.localScale = new Vector3(1,1,1);
		} else {
			aimtargetkuvascale = (2f - 0.0125f * (aimDistance - 10f));
			aimtargetkuva.localScale = new Vector3 (aimtargetkuvascale, aimtargetkuvascale, aimtargetkuvascale);
		}
	}

	/// <summary>
	/// Enters putt control. It switches the player to the alpha shader, sets the putt camera, hooks
	/// touch input, shows the throw image and draws the putt offsets.
	/// </summary>
	void StartPuttControl ()
	{
		isApproachControl = false;
		isDriveControl = false;
		isPuttControl = true;
		
		newthrow = false;
		throwdistanceUiLabel.alpha = 0f;

		player.renderer.material.shader = playerShaderAlpha;
		playerHead.material.shader = playerShaderAlpha;
		animator.SetBool ("putt", true);
		
		kiekkoTrail.SetActive (false);
		resetSwipeSpeed(0f);
		
		camera.fieldOfView = 30;

		targetCamera.transform.localPosition = new Vector3 (0.21f, 1.3f, -1f);
		// Under 3 m the camera yaws further, spin putts more than push putts, and mirroring flips
		// the yaw sign.
		if (distanceToBasket < 3) {
			if (spinPutt) {
				if (!peli.mirror) {
					targetCamera.transform.localRotation = Quaternion.Euler (new Vector3 (5f, -10f, 0f));
				} else {
					targetCamera.transform.localRotation = Quaternion.Euler (new Vector3 (5f, 10f, 0f));
				}
			} else {
				if (!peli.mirror) {
					targetCamera.transform.localRotation = Quaternion.Euler (new Vector3 (10f, -5, 0f));
				} else {
					targetCamera.transform.localRotation = Quaternion.Euler (new Vector3 (10f, 5, 0f));
				}
			}
		} else {
			if (!peli.mirror) {
				targetCamera.transform.localRotation = Quaternion.Euler (new Vector3 (1.25f, -3.15f, 0f));
			} else {
				targetCamera.transform.localRotation = Quaternion.Euler (new Vector3 (1.25f, 3.15f, 0f));
			}
		}
		NGUITools.SetActive (ruutuCollider, false);
		EasyTouchOn ();
		
		koriunithud.enabled = false;
		NGUITools.SetActive (koriunithud.gameObject, false);
		aimCamera.alpha = 0f;
		
		// In StartHole, NewThrow and resetPutt this runs after Reset, so Reset's StopAllCoroutines
		// does not end it.
		StartCoroutine (UpdateThrowImage ());
		
		throwImageCollider.enabled = true;
		
		DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
		DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
		if (angleAdjust) {
			NGUITools.SetActive (angleAdjustUiwidget.cachedGameObject, false);
		}
		kiekot.DiscToThrow (0);
		
		aimTarget.SetActive (false);
		aimDirection.SetActive (false);
		// Seed value. On_DragEnd multiplies the putt angle offsets by throwSpeed before
		// recomputing it, so those offsets are scaled by 10.
		throwSpeed = 10;
		
		// Measured from the player, then capped: an 18 m putt is treated as 15 m.
		distanceToBasket = Vector3.Distance(playerTransform.position, kori.position);
		if (distanceToBasket > 15) {
			distanceToBasket = 15;
		}
		Debug.Log("distance to basket:" + distanceToBasket);
		// With putting 100 the ranges shrink to X -0.02 to 0.02, Y -0.05 to 0.05 and power -0.02
		// to 0.02. At putting 0, power runs from -0.12 to 0.07.
		puttAngleXRandom = Random.Range(-0.2f + 0.18f * (playerPutting /100), 0.1f - 0.08f * (playerPutting /100));
		puttAngleYRandom = Random.Range(-0.25f + 0.2f * (playerPutting /100), 0.25f - 0.2f * (playerPutting /100));
		puttAngleZRandom = -puttAngleYRandom;
		puttPowerRandom = Random.Range(-0.12f + 0.1f * (playerPutting /100), 0.07f - 0.05f * (playerPutting /100));
	}

	/// <summary>
	/// Enables the UnitHUD for one frame, then keeps only the x it produced, zeroes y and z and
	/// switches the UnitHUD off again. The throw image then stays at that horizontal place for the
	/// putt.
	/// </summary>
	private IEnumerator UpdateThrowImage ()
	{
		throwImageUnithud.enabled = true;
		
		yield return new WaitForEndOfFrame (); 
		
		throwImage.localPosition = new Vector3 (throwImage.localPosition.x, 0f, 0f);
		throwImageUnithud.enabled = false;
		
		throwImageNuoli.enabled = true;
		throwImageTahtain.enabled = true;
	}



	/// <summary>
	/// Starts an attempt only when the touch picks an object named "throwImage". Putts only mark
	/// the start and fade the UI; drives also fire the animator's throwStart trigger and hide the
	/// aim target.
	/// </summary>
	public void On_TouchStart (Gesture gesture)
	{
		if (isPuttControl) {
			if (gesture.GetCurrentPickedObject () && gesture.GetCurrentPickedObject ().name == "throwImage") {
				puttStart = true;
				isAiming = false;
				isThrowing = true;
				NGUITools.SetActive (windArrow.gameObject, false);
				DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
				DOTween.To(()=> throwUI.alpha, x=> throwUI.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
				DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
				DOTween.To(()=> heittonumeroIlmoitus.alpha, x=> heittonumeroIlmoitus.alpha = x, 0f, 0.25f);
				
			}
			
		} else if (isDriveControl) {
			if (gesture.GetCurrentPickedObject () && gesture.GetCurrentPickedObject ().name == "throwImage") {
					if (angleAdjust) {
						aimDirection.SetActive (false);
						throwStart = true;
						animator.SetTrigger ("throwStart");
						isThrowing = true;
						isAiming = false;
						NGUITools.SetActive (windArrow.gameObject, false);
						aimTarget.SetActive (false);
						
						DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
						DOTween.To(()=> throwUI.alpha, x=> throwUI.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
						DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
						DOTween.To(()=> heittonumeroIlmoitus.alpha, x=> heittonumeroIlmoitus.alpha = x, 0f, 0.25f);
						DOTween.To(()=> angleAdjustUiwidget.alpha, x=> angleAdjustUiwidget.alpha = x, 0f, 0.25f);
					} else {
						aimDirection.SetActive (false);
						throwStart = true;
						animator.SetTrigger ("throwStart");
						isThrowing = true;
						isAiming = false;
						NGUITools.SetActive (windArrow.gameObject, false);
						aimTarget.SetActive (false);
						
						DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
						DOTween.To(()=> throwUI.alpha, x=> throwUI.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
						DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
						DOTween.To(()=> heittonumeroIlmoitus.alpha, x=> heittonumeroIlmoitus.alpha = x, 0f, 0.25f);
						DOTween.To(()=> heittokaari.alpha, x=> heittokaari.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
					}
			}
		}
	}
	
	/// <summary>
	/// Once a throw has started, lifting the finger runs On_DragEnd, so a tap with no drag still
	/// ends the attempt: the disc is released if the samples are strong enough, otherwise the state
	/// is reset.
	/// </summary>
	public void On_TouchUp (Gesture gesture)
	{
		if (throwStart) {
			On_DragEnd (gesture);
		} else if (!isAiming) {
			throwImageCollider.enabled = true;
		}
		
	}
	
	/// <summary>
	/// A swipe that begins before a throw becomes aiming: the collider is disabled and any throw
	/// start is undone. isAiming stays true until the next On_TouchStart on the throw image.
	/// </summary>
	private void On_SwipeStart (Gesture gesture)
	{
		if (!isThrowing) {
			throwImageCollider.enabled = false;
			isSwiping = true;
			animator.ResetTrigger ("throwStart");
			throwStart = false;
			isThrowing = false;
			animator.SetBool ("isThrowing", false);
			isAiming = true;
		}
	}
	
	//Hold and delta move finger to rotate aiming
	private void On_Swipe (Gesture gesture)
	{
		// Locks each swipe frame to its larger axis; equal magnitudes keep both.
		if (isAiming) {
				if (Mathf.Abs(gesture.deltaPosition.x) > Mathf.Abs(gesture.deltaPosition.y)) {
					gesture.deltaPosition.y = 0;
				} else if (Mathf.Abs(gesture.deltaPosition.y) > Mathf.Abs(gesture.deltaPosition.x)) {
					gesture.deltaPosition.x = 0;
				}
				Aim(gesture.deltaPosition);
		}
	}
	
	private void On_SwipeEnd (Gesture gesture)
	{
		// The collider comes back after the swipe unless the raised aim view is active.
		if (!isAimingUp) {
			throwImageCollider.enabled = true;
		}
		
		isSwiping = false;
	}
	
	//Single finger dragging control
	void On_DragStart (Gesture gesture)
	{
		// The animation starts at a frame chosen by touch height. Putts begin at 0.25 + y /
		// height, so a touch a quarter of the way up starts at 0.5. Drives begin at 1.5 * y /
		// height, so a touch 0.4 of the way up starts at 0.6.
		if (!isAiming) {
			if (isPuttControl) {
					isPutting = true;
					animator.SetBool ("isPutting", true);
					if (spinPutt) {
						animator.Play ("Base Layer.spinputt", -1, 0.25f + gesture.position.y / Screen.height);
					} else {
						animator.Play ("Base Layer.Putting", -1, 0.25f + gesture.position.y / Screen.height);
					}
			} else if (isDriveControl) {
					animator.SetBool ("isThrowing", true);
					animator.Play ("Base Layer.throwStart", -1, (gesture.position.y) / Screen.height * 1.5f);
			}
		}
	}
	
	//On dragging
	void On_Drag (Gesture gesture)
	{
		// Putt samples are taken once On_DragStart has set isPutting; drive samples only after
		// On_TouchStart has set isThrowing.
		if (isPuttControl) {
			if (isPutting) {
					Putt (gesture);
			}
		} else if (isDriveControl && isThrowing) {
				Throw (gesture);
		}
	}
	
	//Put or throw disc
	public void On_DragEnd (Gesture gesture)
	{
		// throwSwipeSpeed is 5 plus 12.5 times (the three newest vertical samples minus the two
		// oldest), so a net upward flick goes above 5. The window [0, 0, 0, 0.02, 0.03, 0.03]
		// gives 6.
		if (isPuttControl) {
				throwSwipeSpeed = 5f + ((speedY [3] + speedY [4] + speedY [5]) - (speedY [0] + speedY [1])) * 12.5f;
			if (!puttDone && throwSwipeSpeed > 5) {
					// The pivot moves to the hand; the disc leaves along this transform's forward.
					transform.position = discInHand.position;
					// puttAngleX is the hand height above the player minus 0.3. Each unit adds -18
					// degrees, and the camera pitch is added, so a hand 0.8 up gives -9 plus the
					// pitch.
					puttAngleX = discInHand.position.y - playerTransform.position.y - 0.3f;
					throwAngleX = -18 * puttAngleX + targetCamera.localRotation.eulerAngles.x + puttAngleXRandom * throwSpeed;
					// Roll comes from the oldest sideways samples, weighted 0.5, 0.2 and 0.1.
					throwAngleZ = -((0.5f * speedX [0]) + 0.2f * speedX [1] + 0.1f * speedX [2]) + puttAngleZRandom * throwSpeed;
					if (spinPutt) {
						// Spin putt release is the vertical drag length as a screen fraction, less
						// 0.4, times 1000. A drag over half the screen gives 100, which with
						// putting 50 adds 1 degree of yaw.
						throwRelease = (((gesture.position.y - gesture.startPosition.y) / screenSize.y) - 0.4f) * 1000;
						throwAngleY = (throwRelease / (50f + playerPutting)) + 0.01f * (gesture.position.x - swipeStartX) + puttAngleYRandom * throwSpeed;
						if (peli.mirror) {
							throwAngleY = -throwAngleY;
						}
						// Speed blends the curve and the swipe by skill. Putting 50 gives 0.625 of
						// optimalPuttPower plus 0.375 of the swipe speed; putting 100 gives 0.75
						// and 0.25.
						throwSpeed = (0.5f + 0.0025f * playerPutting) * optimalPuttPower.Evaluate(distanceToBasket) + (0.5f - 0.0025f * playerPutting) * throwSwipeSpeed;
					} else {
						throwAngleY = 0.01f * (gesture.position.x - swipeStartX) + puttAngleYRandom * throwSpeed;
						// Push putt: the change in sideways acceleration across speedX[1..3] bends
						// the yaw, and higher putting skill weakens its effect.
						throwAngleY += ((speedX [3] - speedX [2]) - (speedX [2] - speedX [1])) * (0.25f - 0.0025f * playerPutting);
						if (peli.mirror) {
							throwAngleY = -throwAngleY;
						}
						throwSpeed = (0.5f + 0.0025f * playerPutting) * optimalPuttPower.Evaluate(distanceToBasket) + (0.5f - 0.0025f * playerPutting) * throwSwipeSpeed;
					}
					throwSpeed += puttPowerRandom * throwSpeed;
					//Heighttobasket
					if (heightToBasket > 0) {
						if (heightToBasket > 2) {
							throwSpeed += 0.5f;
						} else {
							throwSpeed += heightToBasket * 0.25f;
						}
					}
					Debug.Log ("throw speed:" + throwSpeed + " throw swipe speed:" + throwSwipeSpeed);
					puttDisc (throwSpeed);
			} else if (!puttDone && puttStart) {
				// A started putt that ended without enough upward speed goes back to the ready
				// state.
				Reset ();
			}
		} else if (isDriveControl) {
				// Drive swipe speed is 3.125 times (the three newest vertical samples minus the
				// two oldest), and a newest sample over 0.25 counts as a full flick. A net
				// difference of 0.32 gives 1.0. The result is capped at 1.25, and 0.1 or less does
				// not release.
				throwSwipeSpeed = ((speedY [3] + speedY [4] + speedY [5]) - (speedY [0] + speedY [1])) * 3.125f;	
				if (speedY[5] > 0.25f) {
					throwSwipeSpeed = 1.25f;
				}
			if (!throwDone && throwSwipeSpeed > 0.1f) {
				if (throwSwipeSpeed > 1.25f) {
					throwSwipeSpeed = 1.25f;
				}
				if (angleAdjust) {
						// Base speed is optimalThrowPower at aimDistance times (0.7 + 0.3 *
						// swipe). A full swipe of 1.25 gives 1.075 times the curve value; a swipe
						// of 0.5 gives 0.85.
						throwSpeed = 0.7f * optimalThrowPower.Evaluate (aimDistance) + 0.3f * optimalThrowPower.Evaluate (aimDistance) * throwSwipeSpeed;	
						throwRelease = (gesture.position.y / screenSize.y) * 1000f - 705f;
						throwRelease = 100f;
						// Launch pitch starts 18 degrees below the camera's pitch, plus the X
						// offset scaled by speed.
						throwAngleX = -18 + targetCamera.localRotation.eulerAngles.x + throwAngleXRandom * throwSpeed;
						// A non-negative release gives yaw release * r / (40 + 0.25 * technique) *
						// swipe / 2, with r in [-0.5, 1). With release 100, technique 40 and swipe
						// 1, that is up to 1 degree.
						if (throwRelease >= 0) {
							throwAngleY = throwRelease * UnityEngine.Random.Range (-0.5f, 1f) / (40f + 0.25f * playerTechnique) * throwSwipeSpeed / 2;
						} else {
							throwAngleY = throwRelease * UnityEngine.Random.Range (0, 2) / 50f * throwSwipeSpeed / 2;
						}
						throwAngleY += speedX [2] * 0.2f;
						throwAngleY += throwAngleYRandom * throwSwipeSpeed / 2;
						// Roll is 0.6 of the slider tilt, so 35 degrees gives 21, plus the Z
						// offset.
						throwAngleZ = angleAdjustRotationValue * 0.6f + throwAngleZRandom * throwSwipeSpeed / 2;
						throwAngleZ += ((speedX [3] - speedX [2]) - (speedX [2] - speedX [1])) * -0.2f;

					// Order matters: cap at playerPower times the reach curve, add the power
					// offset, divide by smoothThrowPower, then multiply by the reach curve.
					// Starting from 20 with cap 18, offset +5 %, smooth 1.05 and reach 0.9, the
					// steps give 18, 18.9, 18 and 16.2.
					if (throwSpeed > playerPower * reachThrowPower.Evaluate (reachAmount)) {
						throwSpeed = playerPower * reachThrowPower.Evaluate (reachAmount);
					}
					throwSpeed += throwPowerRandom * throwSpeed;
					throwSpeed /= smoothThrowPower.Evaluate (aimDistance);
					throwSpeed = throwSpeed * reachThrowPower.Evaluate (reachAmount);
					throwDone = true;
					// throwDone is set before the coroutine waits, so a second drag end in between
					// cannot start another release.
					StartCoroutine (throwDisc (throwSpeed));
				} else {
						throwSpeed = 0.7f * optimalThrowPower.Evaluate (aimDistance) + 0.3f * optimalThrowPower.Evaluate (aimDistance) * throwSwipeSpeed;
						// Simple aim takes the release from where the finger lifts: 0.8 of screen
						// height gives 95 and 0.5 gives -205. Below zero, integer Random.Range(0,
						// 2) makes the yaw either 0 or release / 50 * swipe.
						throwRelease = (gesture.position.y / screenSize.y) * 1000f - 705f;
						throwAngleX = -18 + targetCamera.localRotation.eulerAngles.x + throwAngleXRandom * throwSpeed;
						if (throwRelease >= 0) {
							throwAngleY = throwRelease * UnityEngine.Random.Range (-0.5f, 1f) / (40f + 0.25f * playerTechnique) * throwSwipeSpeed;
						} else {
							throwAngleY = throwRelease * UnityEngine.Random.Range (0, 2) / 50f * throwSwipeSpeed;
						}
						
						if (peli.mirror) {
							throwAngleY = -throwAngleY;
						}
						// Roll comes from the oldest sideways samples, weighted 0.2, 0.2 and 0.1.
						throwAngleZ = -((0.2f * speedX [0]) + 0.2f * speedX [1] + 0.1f * speedX [2]) + throwAngleZRandom * throwSpeed;
						DOTween.To(()=> heittokaari.alpha, x=> heittokaari.alpha = x, 0f, 0.5f).SetEase(Ease.OutSine);
					if (throwSpeed > playerPower * reachThrowPower.Evaluate (reachAmount)) {
						throwSpeed = playerPower * reachThrowPower.Evaluate (reachAmount);
					}
					throwSpeed += throwPowerRandom * throwSpeed;
					throwSpeed /= smoothThrowPower.Evaluate (aimDistance);
					throwSpeed = throwSpeed * reachThrowPower.Evaluate (reachAmount);
					throwDone = true;
					StartCoroutine (throwDisc (throwSpeed));
				}
				
			} else if (!throwDone && throwStart) {
				// A drive that started but was too slow goes back to the ready state.
				Reset ();
			}
		}
		// Every drag end leaves the collider off. Later touch-ups, swipe ends, aim changes or mode
		// starts turn it back on.
		throwImageCollider.enabled = false;
	}

	private IEnumerator Release (string teksti)
	{
		releaseTeksti.text = teksti;
		
		DOTween.To(()=> release.alpha, x=> release.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
		release.cachedTransform.DOShakeRotation (0.5f, 20f, 25, 10f);
		
		yield return new WaitForSeconds (1f);
		
		DOTween.To(()=> release.alpha, x=> release.alpha = x, 0f, 0.5f).SetEase(Ease.OutSine);
	}
	
	/// <summary>
	/// Records one drive drag frame. vx is the horizontal delta in thousandths of screen width (10
	/// px on a 1000 px screen gives 10); vy is the vertical delta as a fraction of height.
	/// </summary>
	void Throw (Gesture gesture) 
	{
		vx = gesture.deltaPosition.x / screenSize.x * 1000f;
		vy = gesture.deltaPosition.y / screenSize.y;
		if (vy > 0) {
			if (!swipeStartXIsSet) {
				swipeStartXIsSet = true;
				swipeStartX = gesture.position.x;
				// Only on the first upward frame: the drag's starting x and the reach fraction are
				// fixed here.
				reachAmount = 1f - (animator.GetCurrentAnimatorStateInfo(0).normalizedTime % 1);
			}
			if (!angleAdjust) {
					if (!peli.mirror) {
						// In simple aim the hyzer blend follows the two oldest sideways samples,
						// with the sign flipped when mirrored.
						animator.SetFloat ("throwHyzerAngle", .1f * speedX [0] + .1f * speedX [1]);
					} else {
						animator.SetFloat ("throwHyzerAngle", -(.1f * speedX [0] + .1f * speedX [1]));
					}
			}
			speedX.Add (vx);
			// One throw sound per upward stroke, once a frame moves more than 5 % of the screen
			// height.
			if (!heittoaaniIsSet && vy > 0.05f) {
				heittoaaniIsSet = true;
				StartCoroutine(throwSound ());
			}
			
		} else if (vy < 0) {
			// A downward frame re-arms the start x and the sound, and adds no sideways sample.
			swipeStartXIsSet = false;
			heittoaaniIsSet = false;
			if (vx != 0 && !angleAdjust) {
					if (!peli.mirror) {
						animator.SetFloat ("throwHyzerAngle", -.1f * speedX [0] + -.1f * speedX [1]);
					} else {
						animator.SetFloat ("throwHyzerAngle", .1f * speedX [0] + .1f * speedX [1]);
					}
			}
		} else {
			// A frame with no vertical motion adds the total horizontal travel since the touch
			// began, as a width fraction times dpi, not a per-frame delta.
			speedX.Add((gesture.position.x - gesture.startPosition.x)/Screen.width*dpi);
			if (!angleAdjust && vx != 0) {
					if (!peli.mirror) {
						animator.SetFloat ("throwHyzerAngle", -.1f * speedX [0] + -.1f * speedX [1]);
					} else {
						animator.SetFloat ("throwHyzerAngle", .1f * speedX [0] + .1f * speedX [1]);
					}
			}
		}
		
		if (speedX.Count > 4) {
			speedX.RemoveAt (0);
		}
		
		// vy is capped at 1 before it is stored, so one huge frame counts as a full screen.
		if (vy > 1f) {
			vy = 1;	
		}
		
		speedY.Add (vy);
		
		if (speedY.Count > 5) {
			speedY.RemoveAt (0);
		}
		
		// Animation speed follows finger speed: vy 0.04 plays at speed 1 and 0.02 at half speed,
		// while downward frames give negative values.
		animator.speed = vy * 25;
	}

	/// <summary>
	/// After 0.1 s, sums the middle three vertical samples and uses the sum as the sound volume.
	/// On_DragEnd computes throwSwipeSpeed afresh at release.
	/// </summary>
	private IEnumerator throwSound ()
	{
		yield return new WaitForSeconds (0.1f);
		throwSwipeSpeed = speedY [2] + speedY [3] + speedY [4];
		MasterAudio.PlaySound ("heitto", throwSwipeSpeed);
	}
	
	/// <summary>
	/// Hands the disc to physics, acting only while isThrowing is set. It waits for a fixed update,
	/// turns this transform to the release angles at the hand, sets the disc's tilt relative to it,
	/// unparents the disc and fires it along forward.
	/// </summary>
	private IEnumerator throwDisc (float throwSpeed)
	{
		if (isThrowing) {
			isThrowing = false;
			animator.SetBool ("isThrowing", false);
			animator.SetTrigger ("throwFollow");
			yield return new WaitForFixedUpdate ();
			throwDone = true;
			
			if (animator.speed < 1) {
				animator.speed = 1;	
			}
			transform.position = discInHand.position;
			// Yaw gets the Y offset once more, this time scaled by the final throw speed.
			transform.localRotation = Quaternion.Euler (new Vector3 (throwAngleX, throwAngleY + throwAngleYRandom * throwSpeed, throwAngleZ));
			// Parenting for one line sets the disc's 10 degree tilt relative to the release
			// rotation; unparenting keeps that world rotation.
			kiekko.transform.parent = transform;
			kiekko.transform.localRotation = Quaternion.Euler (new Vector3 (10, 0, 0));
			kiekko.transform.parent = null;
			// Mirroring scaled the hand by -1, so the flying disc is set back to scale 1.
			if (peli.mirror) {
				kiekko.transform.localScale = new Vector3 (1, 1, 1);
			}
			kiekkoRigidbody.isKinematic = false;
			kiekkoscript.enabled = true;
			kiekkoRigidbody.velocity = transform.forward * throwSpeed;
			kiekkodontgothroughthings.enabled = true;
			NGUITools.SetActive (ruutuCollider, true);
			// Touch input stays off until the next mode start hooks it again. The camera starts
			// following and the distance readout begins.
			EasyTouchOff ();
			cameraFollow ();
			StartCoroutine (kiekkoscript.Failsafe ());
			StartCoroutine(KiekkoTrail ());
			StartCoroutine (ThrowDistance ());
			koriunithud.enabled = false;
			NGUITools.SetActive (koriunithud.gameObject, false);
		} else {
			yield return null;	
		}
	}

	/// <summary>
	/// Shows the trail 0.25 s after release.
	/// </summary>
	private IEnumerator KiekkoTrail ()
	{
		yield return new WaitForSeconds (0.25f);
		kiekkoTrail.SetActive (true);
	}
	
	/// <summary>
	/// Putt counterpart of Throw, without hyzer or sound. Every frame is added to both windows, and
	/// the animation runs at 20 times vy.
	/// </summary>
	void Putt (Gesture gesture) 
	{
		vx = gesture.deltaPosition.x / screenSize.x * 1000;
		vy = gesture.deltaPosition.y / screenSize.y;
		
		if (vy > 0) {
			if (!swipeStartXIsSet) {
				swipeStartXIsSet = true;
				swipeStartX = gesture.position.x;
			}
		} else if (vy < 0) {
			swipeStartXIsSet = false;	
		}
		
		speedX.Add (vx);
		if (speedX.Count > 4) {
			speedX.RemoveAt (0);
		}
		speedY.Add (vy);
		if (speedY.Count > 5) {
			speedY.RemoveAt (0);
		}
		
		animator.speed = vy * 20;
	}
	
	/// <summary>
	/// Releases a putt at once, without waiting for a fixed update, and with no camera follow or
	/// trail. The disc tilt adds 10 degrees per unit of puttAngleX, plus the X offset.
	/// </summary>
	private void puttDisc (float throwSpeed)
	{
		isThrowing = false;
		puttDone = true;
		
		if (animator.speed < 1) {
			animator.speed = 1;	
		}
		transform.localRotation = Quaternion.Euler (new Vector3 (throwAngleX, throwAngleY, throwAngleZ));
		kiekko.transform.parent = transform;
		kiekko.transform.localRotation = Quaternion.Euler (new Vector3 (10 * puttAngleX + puttAngleXRandom, 0, 0));
		kiekko.transform.parent = null;
		if (peli.mirror) {
			kiekko.transform.localScale = new Vector3 (1, 1, 1);
		}
		kiekkoRigidbody.isKinematic = false;
		kiekkoscript.enabled = true;
		kiekkoRigidbody.velocity = transform.forward * throwSpeed;
		kiekkodontgothroughthings.enabled = true;
		
		NGUITools.SetActive (ruutuCollider, true);
		EasyTouchOff ();
		StartCoroutine (kiekkoscript.Failsafe ());
		StartCoroutine (ThrowDistance ());
	}

	
	/// <summary>
	/// Takes a laskeutumispaikka string. It shows the matching label for 2 s, fades it, waits 1 s,
	/// resets the disc, places the player, counts the throw, picks putt or drive for the new
	/// distance and shows heittonumeroIlmoitus.
	/// </summary>
	public IEnumerator NewThrow (string laskeutumispaikka)
	{
		newthrow = true;
		ob = false;

		// Distance is refreshed only when kori is set.
		if (kori != null) {
			distanceToBasket = Vector3.Distance (kiekko.transform.position, kori.position);
		}

		kiekko.GetComponent<kiekko> ().enabled = false;
		kiekkoRigidbody.isKinematic = true;
		
		switch (laskeutumispaikka) {
		
		// "inground", "inair" and any unknown string set fairwayDone. Under 10 m the label reads
		// "Green", otherwise "Fairway".
		case "inground":
		case "inair":
			fairwayDone = true;
			if (distanceToBasket < 10) {
				MasterAudio.PlaySound ("ilmoitus", 1f);
				laskeutumispaikkaTeksti.text = "Green";
			} else {
				MasterAudio.PlaySound ("ilmoitus", 1f);
				laskeutumispaikkaTeksti.text = "Fairway";
			}
			break;
		// "obarea", "ob" and "water" set ob, so the next disc choice reuses the disc, and leave
		// fairwayDone unchanged.
		case "obarea":
			ob = true;
			MasterAudio.PlaySound ("ob", 1f);
			laskeutumispaikkaTeksti.text = "Out of Bounds";
			break;
		case "ob":
			ob = true;
			MasterAudio.PlaySound ("ob", 1f);
			laskeutumispaikkaTeksti.text = "Out of Bounds";
			break;
		case "water":
			ob = true;
			MasterAudio.PlaySound ("splash", 1f);
			laskeutumispaikkaTeksti.text = "Water";
			break;
		default:
			fairwayDone = true;
			if (distanceToBasket < 10) {
				MasterAudio.PlaySound ("ilmoitus", 1f);
				laskeutumispaikkaTeksti.text = "Green";
			} else {
				MasterAudio.PlaySound ("ilmoitus", 1f);
				laskeutumispaikkaTeksti.text = "Fairway";
			}
			break;
		}

		DOTween.To(()=> laskeutumispaikkaUiwidget.alpha, x=> laskeutumispaikkaUiwidget.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);

		yield return new WaitForSeconds(2f);

		DOTween.To(()=> laskeutumispaikkaUiwidget.alpha, x=> laskeutumispaikkaUiwidget.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);

		yield return new WaitForSeconds(1f);

		// The disc object is deactivated and reactivated, then made kinematic with its script
		// reset, so it can be held again.
		kiekko.SetActive(false);
		kiekko.SetActive(true);
		kiekko.GetComponent<kiekko> ().enabled = false;
		kiekkoRigidbody.isKinematic = true;
		kiekkoscript.Reset ();
		throwDone = false;
		
		camera.transform.localRotation = Quaternion.Euler (0, 0, 0);
		camera.fieldOfView = 50;
		cameraLookAt.enabled = false;

		// Ground landing more than 2 m out: the player stands on the disc. If a 2 m ray toward
		// kori, from there or from 0.5 m behind, hits a blocking layer, the player steps 0.2 m
		// left (right when mirrored) while the probe point moves 0.1 m. This repeats up to five
		// more times while the probe is still blocked, then the player steps 1 m back.
		if (laskeutumispaikka == "inground") {
			if (distanceToBasket > 2f) {
				playerLookAt.enabled = true;
				playerLookAt.enabled = false;
				playerPosition = playerTransform.position = kiekko.transform.position;
				if (!peli.mirror) {
					pelaajaTemp = playerTransform.position;
					pelaajaTemp += -playerTransform.forward * 0.5f;
					if (Physics.Raycast (playerTransform.position, kori.position - playerTransform.position, out ray, 2f, puuntakanalayermask.value) || Physics.Raycast (pelaajaTemp, kori.position - pelaajaTemp, out ray, 2f, puuntakanalayermask.value)) {
						Debug.Log ("pelaaja puun takana");
						playerLookAt.enabled = true;
						playerLookAt.enabled = false;
						pelaajaTemp += -playerTransform.right * 0.1f;
						playerTransform.Translate (new Vector3 (-0.2f, 0, 0), Space.Self);
						playerPosition = playerTransform.position;
						for (int siirto = 0; siirto < 5; siirto++) {
							Debug.Log ("pelaaja siirtyy vasemmalle");
							if (Physics.Raycast (pelaajaTemp, kori.position - pelaajaTemp, out ray, 2f, puuntakanalayermask.value)) {
								playerLookAt.enabled = true;
								playerLookAt.enabled = false;
								pelaajaTemp += -playerTransform.right * 0.1f;
								playerTransform.Translate (new Vector3 (-0.2f, 0, 0), Space.Self);
								playerPosition = playerTransform.position;
							} else {
								break;
							}
						}
						playerTransform.Translate (new Vector3 (0, 0, -1f), Space.Self);
					}
				} else {
					pelaajaTemp = playerTransform.position;
					pelaajaTemp += -playerTransform.forward * 0.5f;
					if (Physics.Raycast (playerTransform.position, kori.position - playerTransform.position, out ray, 2f, puuntakanalayermask.value) || Physics.Raycast (pelaajaTemp, kori.position - pelaajaTemp, out ray, 2f, puuntakanalayermask.value)) {
						playerLookAt.enabled = true;
						playerLookAt.enabled = false;
						pelaajaTemp += playerTransform.right * 0.1f;
						playerTransform.Translate (new Vector3 (0.2f, 0, 0), Space.Self);
						playerPosition = playerTransform.position;
						for (int siirto = 0; siirto < 5; siirto++) {
							if (Physics.Raycast (pelaajaTemp, kori.position - pelaajaTemp, out ray, 2f, puuntakanalayermask.value)) {
								playerLookAt.enabled = true;
								playerLookAt.enabled = false;
								pelaajaTemp += playerTransform.right * 0.1f;
								playerTransform.Translate (new Vector3 (0.2f, 0, 0), Space.Self);
								playerPosition = playerTransform.position;
							} else {
								break;
							}
						}
						playerTransform.Translate (new Vector3 (0, 0, -1f), Space.Self);
					}
				}
			} else {
				// Within 2 m, the player is placed 2 m from kori on the line toward the disc, at
				// the disc's height.
				playerTransform.position = kori.position - (kori.position - kiekko.transform.position).normalized * 2f;
				playerPosition = playerTransform.position = new Vector3 (playerTransform.position.x, kiekko.transform.position.y, playerTransform.position.z);
			}
		} else if (laskeutumispaikka == "inair") {
			Physics.Raycast (kiekko.transform.position, -Vector3.up, out ray, Mathf.Infinity, uusiheittolayermask.value);
			if (distanceToBasket > 2f) {
				playerPosition = playerTransform.position = kiekko.transform.position;
			} else {
				Vector3 koriKiekonKorkeudella = new Vector3 (kori.position.x, kiekko.transform.position.y, kori.position.z);
				playerTransform.position = koriKiekonKorkeudella - (koriKiekonKorkeudella - kiekko.transform.position).normalized * 2f;
				playerPosition = playerTransform.position = new Vector3 (playerTransform.position.x, kiekko.transform.position.y - ray.distance, playerTransform.position.z);
			}
		} else {
			// Every other string, the out-of-bounds ones included, returns the disc and player to
			// the last lie and re-measures the distance.
			kiekko.transform.position = playerTransform.position = playerPosition;
			distanceToBasket = Vector3.Distance (kiekko.transform.position, kori.position);
		}

		// Before fairwayDone, the constraint targets tahtayspaikka for the enable/disable pair and
		// is then set back to kori.
		if (fairwayDone) {
			playerLookAt.enabled = true;
			playerLookAt.enabled = false;
		} else if (GameObject.FindGameObjectWithTag ("tahtayspaikka")) {
			tahtayspaikka = GameObject.FindGameObjectWithTag ("tahtayspaikka").transform;
			playerLookAt.target = tahtayspaikka;
			playerLookAt.enabled = true;
			playerLookAt.enabled = false;
			playerLookAt.target = kori;
		} else {
			playerLookAt.enabled = true;
			playerLookAt.enabled = false;
		}

		// Close putts turn the player 7.5 degrees for spin and 2.5 for push, negated when
		// mirrored.
		if (distanceToBasket < 3f) {
			if (spinPutt) {
				if (!peli.mirror) {
					playerTransform.RotateAround (playerTransform.position, Vector3.up, 7.5f);
				} else {
					playerTransform.RotateAround (playerTransform.position, Vector3.up, -7.5f);
				}
			} else {
				if (!peli.mirror) {
					playerTransform.RotateAround (playerTransform.position, Vector3.up, 2.5f);
				} else {
					playerTransform.RotateAround (playerTransform.position, Vector3.up, -2.5f);
				}
			}
		}

		// The disc goes back to the hand at the local origin with the 10 degree tilt.
		kiekkodontgothroughthings.enabled = false;
		kiekkodontgothroughthings.NewThrow (discInHand.transform.position);
		kiekko.transform.parent = discInHand.transform;
		kiekko.transform.localPosition = new Vector3 (0, 0, 0);
		kiekko.transform.localRotation = Quaternion.Euler (10, 0, 0);

		// heitot counts landings so far and the text names the next throw: one landing gives "2nd
		// throw" and twenty give "21st throw".
		heitot++;
		if (heitot == 1) {
			heittonumeroTeksti.text = "2nd throw";
		} else if (heitot == 2) {
			heittonumeroTeksti.text = "3rd throw";
		} else if (heitot <= 19) {
			heittonumeroTeksti.text = (heitot + 1) + "th throw";
		} else if (heitot == 20) {
			heittonumeroTeksti.text = "21st throw";
		} else if (heitot == 21) {
			heittonumeroTeksti.text = "22nd throw";
		} else if (heitot == 22) {
			heittonumeroTeksti.text = "23rd throw";
		} else {
			heittonumeroTeksti.text = (heitot + 1) + "th throw";
		}

		if (peli.metricSystem) {
			distanceToBasketUiLabel.text = distanceToBasket.ToString ("0") + " m";
			heittonumeroDistance.text = distanceToBasket.ToString ("0") + " m to basket";
		} else {
			distanceToBasketUiLabel.text = MetersToFeet(distanceToBasket).ToString ("0") + " ft";
			heittonumeroDistance.text = MetersToFeet(distanceToBasket).ToString ("0") + " ft to basket";
		}

		heightToBasket = kori.position.y - playerTransform.position.y;
		if (peli.metricSystem) {
			heightToBasketUiLabel.text = Mathf.Abs (heightToBasket).ToString ("0.0") + " m";
		} else {
			heightToBasketUiLabel.text = MetersToFeet (Mathf.Abs (heightToBasket)).ToString ("0.0") + " ft";
		}
		if (heightToBasket < 0) {
			heightToBasketNuoli.localRotation = Quaternion.Euler (new Vector3 (0, 0, 180f));
		} else {
			heightToBasketNuoli.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));
		}

		// For drives, StartDriveControl runs before Reset here, the reverse of the putt branch and
		// of StartHole, so Reset's resetSwipeSpeed(-10) and DOTween.KillAll act last.
		if (distanceToBasket < 20) {
			isPuttControl = true;
			Reset ();
			StartPuttControl ();
		} else {
			isDriveControl = true;
			StartDriveControl ();
			Reset ();
		}

		heittonumeroIlmoitus.alpha = 0f;
		// Fades in over 0.5 s, holds for 2 s, then fades out over 0.25 s.
		DOTween.To(()=> heittonumeroIlmoitus.alpha, x=> heittonumeroIlmoitus.alpha = x, 1f, 0.5f).SetEase(Ease.OutSine).OnComplete(() => {
			DOTween.To(()=> heittonumeroIlmoitus.alpha, x=> heittonumeroIlmoitus.alpha = x, 0f, 0.25f).SetDelay(2f).SetEase(Ease.OutSine);
		});
	}

	public void changeDisc (string discName)
	{
	}

	/// <summary>
	/// Moves the player to a fixed position and restarts drive control. The disc is reset and
	/// re-parented first, so distanceToBasket is measured from the hand.
	/// </summary>
	public void resetThrow ()
	{
		player.renderer.material.shader = playerShader;
		playerHead.material.shader = playerHeadShader;
		animator.SetBool ("putt", false);
		kiekkoscript.Reset ();
		
		kiekko.SetActive (false);
		kiekko.SetActive (true);
		kiekko.GetComponent<kiekko> ().enabled = false;
		kiekkoRigidbody.isKinematic = true;
		throwDone = false;
		
		camera.transform.localRotation = Quaternion.Euler (0, 0, 0);
		camera.fieldOfView = 50;
		cameraLookAt.enabled = false;
		
		playerTransform.position = new Vector3 (-0.3f, 0.875f, -53.5f);
		playerLookAt.enabled = true;
		playerLookAt.enabled = false;
		
		kiekko.transform.parent = discInHand.transform;
		kiekko.transform.localPosition = new Vector3 (0, 0, 0);
		kiekko.transform.localRotation = Quaternion.Euler (10, 0, 0);
		
		distanceToBasket = Vector3.Distance (kiekko.transform.position, kori.position);
		
		isDriveControl = true;
		Reset ();
		StartDriveControl ();
	}
	
	/// <summary>
	/// Same reset as resetThrow but from another fixed position, ending in putt control with the
	/// alpha shader.
	/// </summary>
	public void resetPutt ()
	{
		player.renderer.material.shader = playerShaderAlpha;
		playerHead.material.shader = playerShaderAlpha;
		animator.SetBool ("putt", true);
		kiekkoscript.Reset ();
		
		kiekko.SetActive (false);
		kiekko.SetActive (true);
		kiekko.GetComponent<kiekko> ().enabled = false;
		kiekkoRigidbody.isKinematic = true;
		throwDone = false;
		
		camera.transform.localRotation = Quaternion.Euler (0, 0, 0);
		camera.fieldOfView = 50;
		cameraLookAt.enabled = false;
		playerTransform.position = new Vector3 (7.25f, 0.65f, 16.5f);
		playerLookAt.enabled = true;
		playerLookAt.enabled = false;
		
		kiekko.transform.parent = discInHand.transform;
		kiekko.transform.localPosition = new Vector3 (0, 0, 0);
		kiekko.transform.localRotation = Quaternion.Euler (10, 0, 0);
		
		
		distanceToBasket = Vector3.Distance (kiekko.transform.position, kori.position);
		
		isDriveControl = false;
		isPuttControl = true;
		Reset ();
		StartPuttControl ();
	}
	
	/// <summary>
	/// Sets the drive flags and drive UI directly instead of calling StartDriveControl. It fixes
	/// the aim target at 100, which gives projector size 12.5, and sets the player's fixed pose
	/// last.
	/// </summary>
	public void resetRange ()
	{
		player.renderer.material.shader = playerShader;
		playerHead.material.shader = playerHeadShader;
		animator.SetBool ("putt", false);
		kiekkoscript.Reset ();
		
		kiekko.SetActive (false);
		kiekko.SetActive (true);
		kiekko.GetComponent<kiekko> ().enabled = false;
		kiekkoRigidbody.isKinematic = true;
		throwDone = false;
		
		camera.transform.localRotation = Quaternion.Euler (0, 0, 0);
		camera.fieldOfView = 50;
		cameraLookAt.enabled = false;
		
		
		playerLookAt.enabled = true;
		playerLookAt.enabled = false;
		
		kiekko.transform.parent = discInHand.transform;
		kiekko.transform.localPosition = new Vector3 (0, 0, 0);
		kiekko.transform.localRotation = Quaternion.Euler (10, 0, 0);
		
		
		distanceToBasket = Vector3.Distance (kiekko.transform.position, kori.position);
		
		isPuttControl = false;
		isApproachControl = false;
		isDriveControl = true;
		Reset ();
		
		throwImageCollider.enabled = true;
		NGUITools.SetActive (windArrow.gameObject, true);
		
		DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
		DOTween.To(()=> throwUI.alpha, x=> throwUI.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
		DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
		
		targetCamera.transform.localPosition = new Vector3 (-0.75f, 1.5f, -2);
		targetCamera.transform.localRotation = Quaternion.Euler (new Vector3 (5, 0, 0));
		aimTarget.transform.localPosition = new Vector3 (0, 0, 100);
		aimTarget.GetComponentInChildren<Projector> ().orthographicSize = (2.5f + aimTarget.transform.localPosition.z * .1f);
		resetSwipeSpeed(0f);
		throwMeterMaterial.mainTextureOffset = new Vector2 (0, 0);
		playerTransform.position = new Vector3 (-56f, 0.829f, -93.79f);
		playerTransform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
	}
	
	/// <summary>
	/// Rounds to a tenth of a foot at 3.28 ft per metre, so 10 m gives 32.8. Each call also logs
	/// the value.
	/// </summary>
	float MetersToFeet (float m)
	{
		Debug.Log (Mathf.Round(m * 3.28f * 10f) / 10f);
		return Mathf.Round (m * 3.28f * 10f) / 10f;
	}

	int MetersToFeetInt (int m)
	{
		return Mathf.RoundToInt(m * 3.28f);
	}

	/// <summary>
	/// Rounds to whole mph at 2.237 per m/s and returns the result as a float, so 3 gives 7.
	/// </summary>
	float MetersPerSecondToMilesPerHour (int mps)
	{
		return Mathf.RoundToInt (mps * 2.237f);
	}
	
	/// <summary>
	/// Updates the throw distance and basket distance labels while the disc flies, once every two
	/// fixed steps. Height here is disc minus basket, the opposite sign of StartHole's basket minus
	/// player, so the arrow rotations are swapped and the arrow reads the same way.
	/// </summary>
	private IEnumerator ThrowDistance ()
	{
		throwdistanceUiLabel.alpha = 1f;
		
		// Ends when newthrow is set; Reset's StopAllCoroutines also ends it.
		while (!newthrow) {
			if (peli.metricSystem) {
				throwdistanceUiLabel.text = (Vector3.Distance (playerTransform.position, kiekkoTransform.position)).ToString("0") + " m";
				distanceToBasketUiLabel.text = (Vector3.Distance (kiekkoTransform.position, kori.position)).ToString("0") + " m";
			} else {
				throwdistanceUiLabel.text = MetersToFeet (Vector3.Distance (playerTransform.position, kiekkoTransform.position)).ToString("0") + " ft";
				distanceToBasketUiLabel.text = MetersToFeet (Vector3.Distance (kiekkoTransform.position, kori.position)).ToString("0") + " ft";
			}
			
			yield return new WaitForFixedUpdate ();
			heightToBasket = kiekkoTransform.position.y - kori.position.y;
			if (peli.metricSystem) {
				heightToBasketUiLabel.text = Mathf.Abs (heightToBasket).ToString ("0.0") + " m";
			} else {
				heightToBasketUiLabel.text = MetersToFeet (Mathf.Abs (heightToBasket)).ToString ("0.0") + " ft";
			}
			
			if (heightToBasket < 0) {
				heightToBasketNuoli.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));
			} else {
				heightToBasketNuoli.localRotation = Quaternion.Euler (new Vector3 (0, 0, 180f));
			}
			yield return new WaitForFixedUpdate ();
			
		}
		yield return null;
	}
	
	private IEnumerator reachMeter ()
	{
		DOTween.To(()=> reachPower, x=> reachPower = x, 10f, 1.25f).SetEase(Ease.InSine);
		yield return new WaitForSeconds (2f);
		DOTween.To(()=> reachPower, x=> reachPower = x, 0f, 1.75f).SetEase(Ease.OutSine);
	}
	
	/// <summary>
	/// Applies one swipe frame to aiming. In drive control, the raised view slides the camera
	/// vertically and yaws the player, while the normal view orbits the camera about this
	/// transform's right axis for pitch and yaws the player. The player's position is saved and
	/// restored around each turn so only its rotation changes.
	/// </summary>
	void Aim (Vector2 delta)
	{
		if (isDriveControl) {
			if (isAimingUp) {
				targetPlayerPosition = playerTransform.position;
				if (delta.y != 0) {
					// The vertical move is delta.y in thousandths of screen height, times
					// fixedDeltaTime.
					targetCamera.localPosition += new Vector3 (0, delta.y / Screen.height * 1000, 0) * Time.fixedDeltaTime;
				}
				if (delta.x != 0) {
					playerTransform.RotateAround (playerTransform.position, Vector3.up, delta.x / Screen.width * 2000 * Time.fixedDeltaTime);
				}
				// Falling to the saved low position ends raised aiming 0.25 s later; 30 is the
				// ceiling.
				if (targetCamera.localPosition.y <= targetCameraTempPosition.y) {
					targetCamera.localPosition = targetCameraTempPosition;
					StartCoroutine (backDownManual ());
				} else if (targetCamera.localPosition.y >= 30) {
					targetCamera.localPosition = new Vector3 (targetCamera.localPosition.x, 30, targetCamera.localPosition.z);
				}
				playerTransform.position = targetPlayerPosition;
			} else {
				targetPlayerPosition = playerTransform.position;
				if (delta.y != 0) {
					targetCamera.RotateAround (transform.position, transform.TransformDirection (Vector3.right), -delta.y / Screen.height * 2000 * Time.fixedDeltaTime);
				}
				if (delta.x != 0) {
					playerTransform.RotateAround (playerTransform.position, Vector3.up, delta.x / Screen.width * 2000 * Time.fixedDeltaTime);
					// Yawing changes the angle to the wind, so the arrow is recomputed here.
					windAngle = Vector3.Angle (playerTransform.forward, windDirection);
					windAngleCross = Vector3.Cross (playerTransform.forward, windDirection);
					if (windAngleCross.y < 0) {
						windAngle = -windAngle;
					}
					windArrow.localRotation = Quaternion.Euler (-25, 0, 0);
					windArrow.localRotation = Quaternion.AngleAxis (windAngle, windArrow.up) * windArrow.localRotation;
				}
				playerTransform.position = targetPlayerPosition;
			}
		} else if (isApproachControl) {	
			targetPlayerPosition = playerTransform.position;
			if (delta.y != 0) {
				targetCamera.localPosition += new Vector3 (0, delta.y / Screen.height * 1000, 0) * Time.fixedDeltaTime;
			}
			if (delta.x != 0) {
				playerTransform.RotateAround (playerTransform.position, Vector3.up, delta.x / Screen.width * 2000 * Time.fixedDeltaTime);
			}
			
			if (targetCamera.localPosition.y <= 2) {
				backDown ();
			} else {
				if (targetCamera.localPosition.y > 2) {
					if (targetCamera.localPosition.y < 20) {
						toAim ();
					}
				}
				
				if (targetCamera.localPosition.y >= 20) {
					targetCamera.localPosition = new Vector3 (targetCamera.localPosition.x, 20, targetCamera.localPosition.z);
				}
			}
			
			playerTransform.position = targetPlayerPosition;
		} else if (isPuttControl) {
			targetPlayerPosition = playerTransform.position;
			
			if (delta.y != 0) {
				targetCamera.RotateAround (transform.position, transform.TransformDirection (Vector3.right), -delta.y / Screen.height * 2000 * Time.fixedDeltaTime);
			}
			
			if (delta.x != 0) {
					// Putt yaw uses half the drive sensitivity.
					playerTransform.RotateAround (playerTransform.position, Vector3.up, delta.x / Screen.width * 1000 * Time.fixedDeltaTime);
			}
			playerTransform.position = targetPlayerPosition;
		}
	}
	
	/// <summary>
	/// Shows or hides the raised aim view for each mode. In drive control, raising moves the camera
	/// to y 15 over 0.5 s and fades out the throw UI. Lowering tweens back to
	/// targetCameraTempPosition, and isAimingUp clears when that tween ends.
	/// </summary>
	private void HandleAim (bool aim)
	{
		if (isApproachControl) {
			if (aim) { 
				DOTween.To(()=> aimButtonDown.alpha, x=> aimButtonDown.alpha = x, 0.5f, 0.25f).SetEase(Ease.OutSine);
			} else {
				targetCamera.localPosition = new Vector3 (targetCamera.localPosition.x, -1, targetCamera.localPosition.z);
				DOTween.To(()=> aimButtonDown.alpha, x=> aimButtonDown.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
			}
		} else if (isPuttControl) {
			if (aim) {
				throwImageCollider.enabled = false;
				DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
				DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
				DOTween.To(()=> aimButtonDown.alpha, x=> aimButtonDown.alpha = x, 0.5f, 0.25f).SetEase(Ease.OutSine);
			} else {
				targetCamera.localPosition = new Vector3 (targetCamera.localPosition.x, -1.75f, targetCamera.localPosition.z);
				throwImageCollider.enabled = true;
				DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
				DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
				DOTween.To(()=> aimButtonDown.alpha, x=> aimButtonDown.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
			}
		} else if (isDriveControl) {
			if (aim) { 
				throwImageCollider.enabled = false;
				
				targetCamera.DOLocalMoveY (15f, 0.5f);
				aimDirection.SetActive (false);
				DOTween.To(()=> aimButtonUp.alpha, x=> aimButtonUp.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
				DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
				DOTween.To(()=> aimButtonDown.alpha, x=> aimButtonDown.alpha = x, 0.5f, 0.25f).SetEase(Ease.OutSine);
				if (angleAdjust) {
					DOTween.To(()=> angleAdjustUiwidget.alpha, x=> angleAdjustUiwidget.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
				}
			} else {
				throwImageCollider.enabled = true;
				targetCamera.DOLocalMove (targetCameraTempPosition, 0.5f).OnComplete(() => {
					isAimingUp = false;
				});
				
				DOTween.To(() => aimButtonUp.alpha, x => aimButtonUp.alpha = x, 0.5f, 0.25f).SetEase(Ease.OutSine).OnComplete(() => {
					aimDirection.SetActive (true);
				});
				
				throwImageCollider.enabled = true;
				DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
				DOTween.To(()=> aimButtonDown.alpha, x=> aimButtonDown.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
				if (angleAdjust) {
					DOTween.To(()=> angleAdjustUiwidget.alpha, x=> angleAdjustUiwidget.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
				}
			}
		}
	}
	
	/// <summary>
	/// Saves the camera position only on the first call while not raised, so repeated calls keep
	/// the original low position.
	/// </summary>
	public void toAim ()
	{
		if (!isAimingUp) {
			targetCameraTempPosition = targetCamera.localPosition;
			isAimingUp = true;
			HandleAim (true);
		}
	}
	
	public void backDown ()
	{
		HandleAim (false);
	}
	
	/// <summary>
	/// Waits 0.25 s, then lowers. isAimingUp clears at once and again when the lowering tween ends.
	/// </summary>
	private IEnumerator backDownManual ()
	{
		yield return new WaitForSeconds (0.25f);
		isAimingUp = false;
		HandleAim (false);
	}
	
	/// <summary>
	/// Rescales aimtargetkuva from unithud.targetPos with the same formula UpdateAimtarget uses.
	/// </summary>
	public void PowerButton ()
	{
		if (unithud.targetPos >= 90) {
			aimtargetkuva.localScale = new Vector3(1,1,1);
		} else {
			aimtargetkuvascale = (2f - 0.0125f * (unithud.targetPos - 10f));
			aimtargetkuva.localScale = new Vector3 (aimtargetkuvascale, aimtargetkuvascale, aimtargetkuvascale);
		}
	}
	
	/// <summary>
	/// Over 5 s raises the look-at speed to 2.5, and over 7 s narrows the view to 10 degrees. Reset
	/// kills both tweens and, in drive control, sets the speed to 0 and the view to 50.
	/// </summary>
	private void cameraFollow ()
	{
		cameraLookAt.enabled = true;
		
		DOTween.To(()=> cameraLookAt.speed, x=>cameraLookAt.speed = x, 2.5f, 5f).SetEase(Ease.OutSine);
		DOTween.To(()=> camera.fieldOfView, x=>camera.fieldOfView = x, 10f, 7f).SetEase(Ease.OutSine);
	}
	
	/// <summary>
	/// Returns to the ready state for the current mode. StopAllCoroutines ends every coroutine on
	/// this component, and DOTween.KillAll ends every DOTween tween, including tweens started
	/// elsewhere, so fades must start after this call.
	/// </summary>
	private void Reset ()
	{
		kiekkodontgothroughthings.enabled = false;
		NGUITools.SetActive (windArrow.gameObject, false);
		NGUITools.SetActive(aimTargetUi.gameObject, false);
		NGUITools.SetActive(powerButton, false);
		throwUI.alpha = 0f;
		kiekkoValintaNappi.alpha = 0f;
		heittonumeroIlmoitus.alpha = 0f;
		throwImageUipanel.alpha = 0f;
		transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));
		StopAllCoroutines ();
		DOTween.KillAll ();
		isReaching = false;
		animator.SetBool ("isReaching", false);
		reachSpeed = 0;
		throwStart = false;
		isSwiping = false;
		reachDone = false;
		animator.ResetTrigger ("throwStart");
		animator.speed = 1;
		isThrowing = false;
		animator.SetBool ("isThrowing", false);
		isPutting = false;
		animator.SetBool ("isPutting", false);
		puttStart = false;
		puttDone = false;
		throwSwipeSpeed = 0;
		reachPower = 0;
		throwAngleX = 0;
		throwAngleY = 0;
		throwAngleZ = 0;
		resetSwipeSpeed(0f);
		swipeStartXIsSet = false;
		
		if (isPuttControl) {
			NGUITools.SetActive (windArrow.gameObject, true);
			
			DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
			
			DOTween.To(()=> throwUI.alpha, x=> throwUI.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
			
			DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
			
			// Under 2 m the tap-in button appears.
			if (distanceToBasket < 2f) {
				NGUITools.SetActive (tapInNappi.cachedGameObject, true);
				tapInNappi.alpha = 1f;
			} else {
				NGUITools.SetActive (tapInNappi.cachedGameObject, false);
				tapInNappi.alpha = 0f;
			}
			
		} else if (isDriveControl) {
			cameraLookAt.speed = 0f;
			camera.fieldOfView = 50;
			// The idle trigger is set only when the animator is not already in "Idle Throw".
			if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle Throw")) {
				animator.SetTrigger ("isIdleThrow");
			}
			// Seeds speedY with -10. A drag that adds one sample a gives swipe speed 3.125 * a.
			// Two to five samples leave a -10 among the two oldest entries, which pushes the swipe
			// speed to the 1.25 cap.
			resetSwipeSpeed(-10);
			NGUITools.SetActive (aimTargetUi.gameObject, true);
			NGUITools.SetActive(powerButton, true);
			aimTarget.SetActive (true);
			
			NGUITools.SetActive (tapInNappi.cachedGameObject, false);
			tapInNappi.alpha = 0;
			
			if (!isAiming) {
				if (angleAdjust) {
					NGUITools.SetActive (windArrow.gameObject, true);
					
					DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
					
					DOTween.To(()=> throwUI.alpha, x=> throwUI.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
					
					DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
					
					DOTween.To(()=> angleAdjustUiwidget.alpha, x=> angleAdjustUiwidget.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
				} else {
					NGUITools.SetActive (windArrow.gameObject, true);
					
					DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
					
					DOTween.To(()=> throwUI.alpha, x=> throwUI.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
					
					DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
					
					DOTween.To(()=> heittokaari.alpha, x=> heittokaari.alpha = x, 0f, 0.5f).SetEase(Ease.OutSine);
				}
			}
			aimDirection.SetActive (true);
			aimDirectionMaterial.mainTextureOffset = new Vector2 (0, 0);
			DOTween.To(()=> aimDirectionMaterial.mainTextureOffset, x=> aimDirectionMaterial.mainTextureOffset = x, 
			           new Vector2 (0, -10000), 10000f).SetEase(Ease.OutSine);
		}
		// The wind arrow is re-aimed for the player's current facing.
		windAngle = Vector3.Angle (playerTransform.forward, windDirection);
		windAngleCross = Vector3.Cross (playerTransform.forward, windDirection);
		if (windAngleCross.y < 0) {
			windAngle = -windAngle;
		}
		windArrow.localRotation = Quaternion.Euler (-25, 0, 0);
		windArrow.localRotation = Quaternion.AngleAxis (windAngle, windArrow.up) * windArrow.localRotation;
	}
	
	/// <summary>
	/// Refills the windows with four zero sideways samples and six vertical samples of yValue.
	/// These sizes match the trims in Throw and Putt, so indices 0 to 3 and 0 to 5 stay valid.
	/// </summary>
	private void resetSwipeSpeed (float yValue)
	{
		speedX.Clear ();
		speedY.Clear ();
		
		speedX.Add (0);
		speedX.Add (0);
		speedX.Add (0);
		speedX.Add (0);
		
		speedY.Add (yValue);
		speedY.Add (yValue);
		speedY.Add (yValue);
		speedY.Add (yValue);
		speedY.Add (yValue);
		speedY.Add (yValue);

	}

	/// <summary>
	/// Counts as the last throw: fades the throw UI and completes the hole.
	/// </summary>
	public void TapInButton ()
	{
		NGUITools.SetActive (windArrow.gameObject, false);
		DOTween.To(()=> kiekkoValintaNappi.alpha, x=> kiekkoValintaNappi.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
		DOTween.To(()=> throwUI.alpha, x=> throwUI.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
		DOTween.To(()=> throwImageUipanel.alpha, x=> throwImageUipanel.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine);
		HoleCompleted ();
	}

	/// <summary>
	/// Sets newthrow so ThrowDistance stops, counts the final throw and reports the result. A
	/// single throw is reported as "ACE" with 3. Otherwise -3 and -2 give 3, -1 gives 2, 0 gives 1
	/// and 1 gives 0. Any other result reports "+" and the number with 0, so par 4 in 6 shows "+2".
	/// </summary>
	public void HoleCompleted ()
	{
		newthrow = true;
		ob = false;
		heitot++;
		tulos = heitot - par;
		if (heitot == 1) {
			if (OnHoleComplete != null) {
				OnHoleComplete (heitot, tulos, "ACE", 3);
			}
		} else {
			switch (tulos) {
			case -3:
				if (OnHoleComplete != null) {
					OnHoleComplete (heitot, tulos, "ALBATROSS", 3);
				}
				break;
			case -2:
				if (OnHoleComplete != null) {
					OnHoleComplete (heitot, tulos, "EAGLE", 3);
				}
				break;
			case -1:
				if (OnHoleComplete != null) {
					OnHoleComplete (heitot, tulos, "BIRDIE", 2);
				}
				break;
			case 0:
				if (OnHoleComplete != null) {
					OnHoleComplete (heitot, tulos, "PAR", 1);
				}
				break;
			case 1:
				if (OnHoleComplete != null) {
					OnHoleComplete (heitot, tulos, "BOGEY", 0);
				}
				break;
			default:
				if (OnHoleComplete != null) {
					OnHoleComplete (heitot, tulos, "+" + tulos.ToString (), 0);
				}
				break;
				
				
			}
		}
	}

	/// <summary>
	/// Runs from Valikot.OnResetHole. It reactivates the player and the disc, puts the disc back in
	/// the hand and clears the throw and UI state. Unlike Reset, it leaves coroutines and tweens
	/// running, sets no control mode, and hides the aim target and koriunithud.
	/// </summary>
	private void ResetHole ()
	{
		player.SetActive(false);
		player.SetActive(true);
		kiekko.GetComponent<kiekko> ().enabled = false;
		kiekkoRigidbody.isKinematic = true;
		kiekko.SetActive(false);
		kiekko.SetActive(true);
		
		kiekko.GetComponent<kiekko> ().enabled = false;
		kiekkoRigidbody.isKinematic = true;
		kiekkoscript.Reset ();
		throwDone = false;
		ob = false;
		
		camera.transform.localRotation = Quaternion.Euler (0, 0, 0);
		camera.fieldOfView = 50;
		cameraLookAt.enabled = false;
		player.renderer.material.shader = playerShader;
		playerHead.material.shader = playerHeadShader;
		animator.SetBool ("putt", false);
		animator.ResetTrigger("isIdleThrow");
		kiekkodontgothroughthings.NewThrow (discInHand.transform.position);
		kiekko.transform.parent = discInHand.transform;
		kiekko.transform.localPosition = new Vector3 (0, 0, 0);
		kiekko.transform.localRotation = Quaternion.Euler (10, 0, 0);
		NGUITools.SetActive (windArrow.gameObject, false);
		throwUI.alpha = 0f;
		kiekkoValintaNappi.alpha = 0f;
		heittonumeroIlmoitus.alpha = 0f;
		throwImageUipanel.alpha = 0f;
		transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));
		isReaching = false;
		animator.SetBool ("isReaching", false);
		reachSpeed = 0;
		throwStart = false;
		isSwiping = false;
		reachDone = false;
		animator.ResetTrigger ("throwStart");
		animator.speed = 1;
		isThrowing = false;
		animator.SetBool ("isThrowing", false);
		isPutting = false;
		animator.SetBool ("isPutting", false);
		puttStart = false;
		puttDone = false;
		throwSwipeSpeed = 0;
		reachPower = 0;
		resetSwipeSpeed(0f);
		swipeStartXIsSet = false;
		kiekkoValintaNappi.alpha = 0f;
		throwImageUipanel.alpha = 0f;
		NGUITools.SetActive (windArrow.gameObject, false);
		throwUI.alpha = 0f;
		heittokaari.alpha = 0f;
		
		cameraLookAt.speed = 0;
		camera.fieldOfView = 50;
		// This second resetSwipeSpeed call runs last, leaving speedY seeded with -10.
		resetSwipeSpeed(-10);
		aimTarget.SetActive (false);
		koriunithud.enabled = false;
		NGUITools.SetActive (koriunithud.gameObject, false);
	}
}
