/*
 * Simulates a thrown disc's flight on its Rigidbody, then reports the throw's outcome to a
 * ThrowControl once the disc stops or leaves play. Each FixedUpdate first refreshes the
 * velocity-derived fields in DrawLine. While no contact has set collided, countPhysics turns the
 * kiekonTiedot curves and the wind into lift, a roll rate and drag, and FixedUpdate applies them
 * as forces and rotations chosen by speed band and the putt flag. Trigger and collision callbacks
 * set shared flags (collided, kori, isOb, isObArea, kiekkoMaassa, kiekkoKorissa). Those flags stop
 * the flight model and decide which outcome string NewThrow passes to thrower.NewThrow. Reset
 * clears them for the next throw.
 */
using UnityEngine;
using System.Collections;
using PigeonCoopToolkit.AllTheTags;

public class kiekko : MonoBehaviour
{
	private Transform transform;
	private Rigidbody rigidbody;
	private Collider collider;
	private RaycastHit ray;

	/// <summary>
	/// Layers tested by the downward SphereCast in NewThrow; if the rest spot has no hit on these
	/// layers, it counts as obarea.
	/// </summary>
	[SerializeField] private LayerMask oblayermask;
	
	[SerializeField] private Kiekot kiekot;

	private Vector3 startPosition = new Vector3(0f, 0f, 0f);
	private Vector3 oldPosition = new Vector3(0f, 0f, 0f);
	private Vector3 direction = new Vector3(0f, 0f, 0f);
	private Vector3 cross = new Vector3(0f, 0f, 0f);
	private Vector3 speed = new Vector3(0f, 0f, 0f);
	private Vector3 localSpeed = new Vector3(0f, 0f, 0f);
	private Quaternion speedDirection = new Quaternion(0f, 0f, 0f, 0f);
	private Vector3 speedLift = new Vector3(0f, 0f, 0f);
	private Vector3 liftDirection = new Vector3(0f, 0f, 0f);
	private Vector3 lift = new Vector3(0f, 0f, 0f);
	private Vector3 localLift = new Vector3(0f, 0f, 0f);
	private Vector3 liftVector = new Vector3(0f, 0f, 0f);
	private Vector3 localForward = new Vector3(0f, 0f, 0f);
	private Vector3 targetPos = new Vector3(0f, 0f, 0f);
	/// <summary>
	/// Flight data for the current disc, found on a child object; uusiKiekko re-reads it.
	/// </summary>
	public kiekonTiedot kiekontiedot;

	/// <summary>
	/// mirror flips the sign of the roll step in FixedUpdate; putt selects the putt branches in
	/// countPhysics and FixedUpdate.
	/// </summary>
	public bool mirror;
	public bool putt;

	private float discArea;
	private float p;
	private float S;
	private float qS;
	private float discDragSpeed;
	private float timeNow;
	private float startTime;
	private float nextActionTime;

	private int i;

	/// <summary>
	/// Raised on entering a lehtipuu tree while not already in leaves, with the disc transform and
	/// that tag string.
	/// </summary>
	public delegate void DiscToLeaves (Transform pos, string puu);
	public static event DiscToLeaves OnDiscToLeaves;

	public delegate void DiscToWater (Transform pos);
	public static event DiscToWater OnDiscToWater;
    
	private TrailRenderer trail;

	private Vector3 localLiftDirection;
	private Vector3 localSpeedLift;

	private float yAngle, pitchAngle;
	private float aoa;
	private float gravityAngle;
	private int noseAnglePlusMinus;

	private float tempNoseAngle;
	private int tempNoseAnglePlusMinus;

	private float speedMg;

	private float discRotation;
	private float liftCoefficient, liftAir, liftAmount;
	private float rollAngle;

	public Vector3 wind = new Vector3(0f, 0f, 0f);
	private Vector3 localWind = new Vector3(0f, 0f, 0f);
	private float windEffectLift;
	private float windEffectDrag;
	private float windEffectFade;
	private float speedWind;

	/// <summary>
	/// Unclamped wind factors from the non-putt branch of countPhysics, stored before the clamps;
	/// they are not updated while putt is set.
	/// </summary>
	[HideInInspector] public float _windEffectLift;
	[HideInInspector] public float _windEffectDrag;

	private float rotateX, rotateY, rotateZ;
	private float nollaRotationX, nollaRotationY;

	private bool collided;
	private bool rollMode;
	public bool isObArea;
	public bool isOb;
	private bool isInLeaves;

	/// <summary>
	/// _float1 receives the latest discRotation from countPhysics.
	/// </summary>
	[HideInInspector] public float _float1;
	[HideInInspector] public float _float2;
	[HideInInspector] public float _float3;
	[HideInInspector] public float _float4;
	[HideInInspector] public float _float5;

	private float timer;
	private float secondsTouched;
	private float secondsInBasket;

	public ThrowControl thrower;

	private float angle;

	public GameObject rollerCollider;

	/// <summary>
	/// kori marks a completed hole and suppresses later outcomes until Reset; kiekkoKorissa is true
	/// while inside a kori trigger; kiekkoMaassa is set by a rata contact and cleared by ylarauta
	/// or ketjut contacts.
	/// </summary>
	private bool kori;
	private bool kiekkoKorissa;
	private bool kiekkoMaassa;
	private bool uusiHeitto;

	private AudioClip chainHit;

	public Material roll;

	private float rollerRotation;

	/// <summary>
	/// Dereferences thrower, rollerCollider and a child kiekonTiedot, so all three must exist
	/// before this runs.
	/// </summary>
	void Awake ()
	{	
		transform = GetComponent<Transform>();

		rigidbody = GetComponent<Rigidbody>();

		collider = GetComponent<Collider>();

		kiekontiedot = GetComponentInChildren<kiekonTiedot>();
		thrower.optimalThrowPower = kiekontiedot.optimalThrowPower;
		thrower.distanceAnimationCurve = kiekontiedot.distanceAnimationCurve;

		p = 1.225f;
		S = 0.037325f;

		// Constant part of the lift scale, 0.5 × 1.225 × 0.037325 ≈ 0.0229; countPhysics
		// multiplies it by speed squared.
		discArea = 0.5f * p * S;

		aoa = 0.5f;

		trail = GetComponentInChildren<TrailRenderer>();

        i = 0;

		startTime = Time.time;

		startPosition = transform.position;
		oldPosition = transform.position;

		rollerCollider.SetActive(false);

		nollaRotationX = transform.localEulerAngles.x;
		nollaRotationY = transform.localEulerAngles.y;

		angle = 0f;
		transform.Rotate(0f, 0f, angle);

		rotateX = transform.localRotation.x / 5f;
		rotateZ = 0f;

		chainHit = (AudioClip)Resources.Load ("Sounds/chainHit");

		// speedLift is still zero here, so its normalized value is zero and liftDirection starts
		// as zero until countPhysics sets it.
		liftDirection = Quaternion.AngleAxis(-90f, transform.right) * speedLift.normalized;

		// Runs once at spawn so lift, discRotation and drag hold values before the first
		// FixedUpdate.
		countPhysics();

		wind = new Vector3(0f, 0f, 0f);
		
    }

	void FixedUpdate()
	{
		DrawLine();

		// Flight forces apply only while collided is false; contacts and the kori trigger set it,
		// and NewThrow or leaving the kori trigger clears it.
		if (!collided)
		{
			countPhysics();

			// The roll step is discRotation × |lift| × speed × 0.1 degrees about the forward axis;
			// for example, 0.5 × 2 × 20 × 0.1 = 2 degrees, with the sign flipped when mirror is
			// set.
			if (mirror) 
			{			
				
				transform.RotateAround(transform.position, transform.forward, -discRotation * lift.magnitude * speedMg * 0.1f);
			} else 
			{
				transform.RotateAround(transform.position, transform.forward, discRotation * lift.magnitude * speedMg * 0.1f);
			}
			
			// Bands: putt uses wind-scaled lift, linear drag and a pitch step. Above 17, lift is
			// unscaled and drag is quadratic at 0.000075; at speed 20 that is 0.03 × velocity.
			// Below 10, the disc also pitches, with quadratic drag at 0.00025. From 10 to 17, drag
			// is linear.
			if (putt) 
			{
				transform.RotateAround(transform.position, - transform.right, discRotation * lift.magnitude * speedMg * 0.05f);
				rigidbody.AddForce(lift * windEffectLift);
				rigidbody.AddForce(-speed * speedMg * 0.0005f * windEffectDrag);
			} 
			else if (speedMg > 17f) 
			{
				rigidbody.AddForce(lift);
				rigidbody.AddForce(-speed * speedMg * speedMg * 0.0000750f * windEffectDrag);
			} else if (speedMg < 10f)
			{
				transform.RotateAround(transform.position, - transform.right, discRotation * lift.magnitude * speedMg * 0.05f);
				rigidbody.AddForce(lift * windEffectLift);
				rigidbody.AddForce(-speed * speedMg * speedMg * 0.000250f * windEffectDrag);
			}
			else
			{
				rigidbody.AddForce(lift);
				rigidbody.AddForce(-speed * speedMg * 0.0005f * windEffectDrag);
			}
		}
		else if (!kori) 
		{
			if (speedMg < 0.5f)
			{
				if (transform.localEulerAngles.z >= 45f && transform.localEulerAngles.z <= 135f)
				{
					if (transform.localEulerAngles.z >= 90f) {
						transform.RotateAround(transform.position, transform.forward, 2.5f);
					} else {
						transform.RotateAround(transform.position, transform.forward, -2.5f);
					}
				}
				else if (transform.localEulerAngles.z >= 225f && transform.localEulerAngles.z <= 315f)
				{
					if (transform.localEulerAngles.z >= 270f) {
						transform.RotateAround(transform.position, transform.forward, 2.5f);
					} else {
						transform.RotateAround(transform.position, transform.forward, -2.5f);
					}
				}
			}
		}
    }

	/// <summary>
	/// Runs every step, even after countPhysics stops on contact, so speedMg stays current for the
	/// rest checks in FixedUpdate, OnTriggerStay and NewThrow.
	/// </summary>
	void DrawLine()
	{
		speed = rigidbody.velocity;
		speedMg = speed.magnitude;
		qS = discArea * speedMg * speedMg * kiekontiedot.discGlideEffect;
		localSpeed = transform.InverseTransformDirection(speed);
		localForward = transform.InverseTransformDirection(transform.forward);

		liftDirection = Quaternion.AngleAxis(-90f, transform.right) * (transform.forward + speed.normalized).normalized;
		localLiftDirection = transform.InverseTransformDirection(liftDirection);

		localWind = transform.InverseTransformDirection(wind);
	}

	void Update()
	{
		// Pressing the a key starts a WindEffect burst.
		if (Input.GetKeyDown("a"))
		{
            StartCoroutine(WindEffect());
		}
	}

	/// <summary>
	/// After a 10 s wait, checks every 5 s while enabled. Below y = −10 it starts
	/// thrower.NewThrow("ob") and rechecks on the next frame instead of waiting.
	/// </summary>
	public IEnumerator Failsafe()
	{
		yield return new WaitForSeconds(10f);

		while (enabled) 
		{
			if (transform.position.y < -10f) 
			{
				StartCoroutine(thrower.NewThrow("ob"));
				yield return null;
			}
			else
			{
				yield return new WaitForSeconds(5f);
			}
		}
	}

	/// <summary>
	/// When wind points against the disc's local forward axis, it adds 100 steps of 2.5×
	/// wind-scaled lift, then 20 steps tapering as 2.5/(i+1) (2.5, 1.25, 0.83…). Otherwise it adds
	/// 25 steps of half-reversed lift plus a push along the velocity. Each step uses lift as
	/// countPhysics last left it.
	/// </summary>
	IEnumerator WindEffect()
	{
        if (localWind.z < 0) {
            for (int i = 0; i < 100; i++) {
                rigidbody.AddForce(lift * windEffectLift * 2.5f);
                yield return new WaitForFixedUpdate();
            }
            for (int i = 0; i < 20; i++) {
                rigidbody.AddForce(lift * windEffectLift * 2.5f / (i + 1));
                yield return new WaitForFixedUpdate();
            }
        }
        else {
            for (int i = 0; i < 25; i++) {
                rigidbody.AddForce(-lift * windEffectLift * 0.5f);
                rigidbody.AddForce(speed * speedMg * 0.00025f * windEffectDrag);
                yield return new WaitForFixedUpdate();
            }
        }
    }

	void countPhysics()
	{
		speed = rigidbody.velocity;
		speedMg = speed.magnitude;
		localSpeed = transform.InverseTransformDirection(speed);
		localForward = transform.InverseTransformDirection(transform.forward);
		localWind = transform.InverseTransformDirection(wind);

		speedWind = speedMg - localWind.z;
		// Signed roll from euler z: z 30 gives −30, z 330 gives 30.
		rollAngle = transform.eulerAngles.z > 180 ? 360 - transform.eulerAngles.z : -transform.eulerAngles.z;
		if (putt) 
		{
			// Putt factors, for example with localWind.z = −5: lift 1 + 0.1 = 1.1 and drag 1 + 0.5
			// = 1.5. Only lift is capped here, at 1.25.
			windEffectLift = 1 + (localWind.z * -0.02f) + (rollAngle * localWind.x * 0.01f);
			if (windEffectLift > 1.25f){
				windEffectLift = 1.25f;
			}
			
			windEffectDrag = 1 + (localWind.z * -0.1f);
		}
		else
		{
			// Scaled by speed: localWind.z = −5 at speed 20 gives lift 1 + 0.05 = 1.05 and drag 1
			// + 0.2 = 1.2. Lift is then clamped to 0.75–1.25 and drag to 0.5–1.25.
			windEffectLift = 1 + (localWind.z * -0.0005f * speedMg) + (rollAngle * localWind.x * 0.00005f * speedMg);
			_windEffectLift = windEffectLift;

			if (windEffectLift > 1.25f){
				windEffectLift = 1.25f;
			}
			else if (windEffectLift < 0.75f) {
				windEffectLift = 0.75f;
			}

			windEffectDrag = 1 + (localWind.z * -0.002f * speedMg);
			
			_windEffectDrag = windEffectDrag;
			if (windEffectDrag < 0.5f) {
				windEffectDrag = 0.5f;
			}
			else if (windEffectDrag > 1.25f) {
				windEffectDrag = 1.25f;
			}
		}
		qS = discArea * speedMg * speedMg * kiekontiedot.discGlideEffect;
		qS *= windEffectLift;

		// Under 45 degrees of roll, lift points along the velocity turned −90 degrees about the
		// disc's right axis; steeper rolls use the average of forward and velocity instead.
		if(Mathf.Abs(rollAngle) < 45f) {
			liftDirection = Quaternion.AngleAxis(-90f, transform.right) * speed.normalized;
		}
		else {
			liftDirection = Quaternion.AngleAxis(-90f, transform.right) * (transform.forward + speed.normalized).normalized;
		}
		localLiftDirection = transform.InverseTransformDirection(liftDirection);

		// Signed angle between disc forward and velocity in local space, negative when the cross
		// product's x is negative; it indexes the lift, roll and drag curves.
		aoa = Vector3.Angle(localForward, localSpeed);
		cross = Vector3.Cross(localForward, localSpeed);
		if (cross.x < 0) {
			aoa = -aoa;
		}

		// Lift magnitude is qS times the lift curve evaluated at aoa.
		if (liftDirection.y > 0) {
			localLift = localLiftDirection * qS * kiekontiedot.liftAnimationCurve.Evaluate(aoa);
			lift = liftDirection * qS * kiekontiedot.liftAnimationCurve.Evaluate(aoa);
		}
		else {
			localLift = -localLiftDirection * -qS * -kiekontiedot.liftAnimationCurve.Evaluate(aoa);
			lift = -liftDirection * -qS * -kiekontiedot.liftAnimationCurve.Evaluate(aoa);
		}

		// Lift fades linearly with tilt from world up: 0 degrees keeps all of it, 90 keeps half
		// and 180 keeps none.
		gravityAngle = Vector3.Angle(transform.up, Vector3.up);
		lift = lift - lift * gravityAngle / 180f;
		localLift = localLift - localLift * gravityAngle / 180f;

		// While not sinking faster than 0.25, lift.y is added to the velocity used for the second
		// aoa; lift.y is raised by 25% in both cases.
		if (speed.y > -0.25f) {
			localSpeedLift = new Vector3(localSpeed.x, localSpeed.y + lift.y, speed.z);
			speedLift = new Vector3(speed.x, speed.y + lift.y, speed.z);
			lift = new Vector3(lift.x, lift.y * 1.25f, lift.z);
		}
		else {
			speedLift = new Vector3(speed.x, speed.y, speed.z);
			lift = new Vector3(lift.x, lift.y * 1.25f, lift.z);
		}

		localSpeed = transform.InverseTransformDirection(speedLift);

		aoa = Vector3.Angle(localForward, localSpeed);
		cross = Vector3.Cross(localForward, localSpeed);
		if (cross.x < 0) {
			aoa = -aoa;
		}

		// Rising: roll curve plus a speedWind term plus turn effect over windEffectLift. Falling:
		// fade effect over speed squared. Below 15, both are overridden; for example, fade 2 at
		// speed 10 adds 2 × 3.5 / 100 = 0.07 to the curve.
		if (speed.y > 0f) {
			discRotation = kiekontiedot.rollAnimationCurve.Evaluate(aoa) + (-0.0025f * speedWind) + (kiekontiedot.discTurnEffect * 0.5f / windEffectLift);
		}
		else {
			discRotation = kiekontiedot.rollAnimationCurve.Evaluate(aoa) + (kiekontiedot.discFadeEffect / (speedMg * speedMg));
		}
		if (speedMg < 8) {
			discRotation = kiekontiedot.rollAnimationCurve.Evaluate(aoa) + (kiekontiedot.discFadeEffect * 7.5f / (speedMg * speedMg));
		}
		else if (speedMg < 15) {
			discRotation = kiekontiedot.rollAnimationCurve.Evaluate(aoa) + (kiekontiedot.discFadeEffect * 3.5f / (speedMg * speedMg));
		}
		// Speed zero would divide by zero above, so the rotation is forced to 0.
		if (speedMg == 0f) {
			discRotation = 0f;
		}
		_float1 = discRotation;
		
		// Arcsine of the vertical part of speedLift × −forward, in degrees; it is 0 when the two
		// are parallel, and the disc yaws about its up axis by that angle each step.
		yAngle = Mathf.Asin(Vector3.Cross(speedLift.normalized, -transform.forward).y) * Mathf.Rad2Deg;

		transform.RotateAround(transform.position, transform.up, yAngle);

		// Drag is the drag curve at aoa times discDragSpeed.
		rigidbody.drag = kiekontiedot.dragAnimationCurve.Evaluate(aoa) * kiekontiedot.discDragSpeed;
	}

	/// <summary>
	/// Waits until end of frame, then re-reads the child kiekonTiedot, copies its curves to thrower
	/// and refreshes its aim distance.
	/// </summary>
	public IEnumerator uusiKiekko()
	{
		yield return new WaitForEndOfFrame();

		kiekontiedot = GetComponentInChildren<kiekonTiedot>();
		thrower.optimalThrowPower = kiekontiedot.optimalThrowPower;
		thrower.distanceAnimationCurve = kiekontiedot.distanceAnimationCurve;
		thrower.UpdateAimDistance();
	}
	/// <summary>
	/// The first matching tag wins; every branch after kori reads collider.transform.parent, so
	/// other triggers need a parent. ob and water hide the mesh and start a thrower.NewThrow only
	/// while isOb is false.
	/// </summary>
	void OnTriggerEnter (Collider collider) 
	{
		if (enabled)
		{	
			// KORI
			if (collider.gameObject.HasTag("kori")) 
			{
				collided = true;
				kiekkoKorissa = true;
				secondsInBasket = 0f;
			}
			// PUU
			else if (collider.transform.parent.gameObject.HasTag("puu")) 
			{
				if (!isInLeaves) 
				{
					if (collider.transform.parent.gameObject.HasTag("lehtipuu")) 
					{
						isInLeaves = true;
						MasterAudio.PlaySound3DAtTransformAndForget("bushhit", collider.transform);
						if (OnDiscToLeaves != null) OnDiscToLeaves(transform, "lehtipuu");
						// Starts once per entry; OnTriggerExit clears isInLeaves to end it early.
						StartCoroutine(OnLeavesStay());
					}
				}
			}
			// OB AREA
			else if (collider.gameObject.HasTag("obarea")) 
			{
				isObArea = true;
			}
			// OB
			else if (collider.gameObject.HasTag("ob")) 
			{
				if (!isOb) 
				{
					kiekontiedot.mesh.SetActive(false);
					isOb = true;
					StartCoroutine(thrower.NewThrow("ob"));
				}
			}
			// WATER
			else if (collider.gameObject.HasTag("water"))
			{
				if (!isOb)
				{
					if (OnDiscToWater != null) OnDiscToWater(transform);

					kiekontiedot.mesh.SetActive(false);
					isOb = true;
					StartCoroutine(thrower.NewThrow("water"));
				}
			}
		}
    }
	void OnTriggerStay (Collider collider)
    {
		if (enabled)
		{
			if (collider.gameObject.HasTag("kori"))
			{
				// Grows by 0.1 × fixedDeltaTime per call; at 0.02 s steps that is 0.002, reaching
				// 1 after 500 calls (10 s), unless speedMg hits exactly 0 first.
				secondsInBasket += 0.1f * Time.fixedDeltaTime;
				if (!kori)
				{
					if (speedMg == 0 || secondsInBasket >= 1f)
					{
						kiekot.Wear(1);
						collided = true;
						thrower.HoleCompleted();
						// kori blocks repeat completions and later outcomes until Reset.
						kori = true;
					}
				}
			}
		}
    }

	/// <summary>
	/// On every second physics step, it pushes against the velocity with a random 80–100% of it.
	/// timer grows by 2 × fixedDeltaTime per loop, so this lasts about 1 s or until isInLeaves is
	/// cleared.
	/// </summary>
	IEnumerator OnLeavesStay()
	{
		timer = 0f;

		while (isInLeaves && timer < 1f)
		{
			rigidbody.AddForce(-speed * Random.Range(0.8f, 1f));

			yield return new WaitForFixedUpdate();
			yield return new WaitForFixedUpdate();
			
			timer += 2 * Time.fixedDeltaTime;
		}
	}

    /// <summary>
    /// Leaving kori lets flight forces resume; leaving water shows the mesh again.
    /// </summary>
    void OnTriggerExit (Collider collider)
    {
        if (enabled)
		{
			if (collider.gameObject.HasTag("kori"))
			{
				kiekkoKorissa = false;
            	collided = false;
			}
			else if (collider.transform.parent.gameObject.HasTag("puu"))
			{
				isInLeaves = false;
			}
			if (collider.gameObject.HasTag("ob"))
			{
				isOb = false;
			}
			else if (collider.gameObject.HasTag("water"))
			{
				isOb = false;
				kiekontiedot.mesh.SetActive(true);
			}
			if (collider.gameObject.HasTag("obarea"))
			{
				isObArea = false;
			}
		}
    }

    /// <summary>
    /// While flying, the first rata or ylarauta contact ends flight and starts NewThrow; rata also
    /// wears the disc by 1 and sets drag to 1. Every contact reads collision.transform.parent.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (!collided)
        {
            // RATA
            if (collision.transform.parent.gameObject.HasTag("rata"))
            {
				kiekot.Wear(1);

				Debug.Log("rata collision enter");
                collided = true;
				kiekkoMaassa = true;
				rigidbody.drag = 1f;
				Debug.Log("heiton pituus:" + Vector3.Distance(transform.position, thrower.transform.position).ToString("0.00"));
				StartCoroutine(NewThrow());
            }
            // YLÄRAUTA
            else if (collision.transform.parent.gameObject.HasTag("ylarauta"))
            {
				Debug.Log("ylärauta collision enter");
				collided = true;
				kiekkoMaassa = false;
				StartCoroutine(NewThrow());
            }
        }

		secondsTouched = 0f;

		if (!kori) 
		{
			// ALARAUTA 
			if (collision.transform.parent.gameObject.HasTag("alarauta")) 
			{
				MasterAudio.PlaySound3DAtTransformAndForget("alarauta", collision.transform);
			} 
			// YLÄRAUTA
			else if (collision.transform.parent.gameObject.HasTag("ylarauta")) 
			{
				collided = true;
				kiekkoMaassa = false;
				MasterAudio.PlaySound3DAtTransformAndForget("ylarauta", collision.transform);
			} 
			// KETJUT
			else if (collision.transform.parent.gameObject.HasTag("ketjut")) 
			{
				kiekkoMaassa = false;
				MasterAudio.PlaySound3DAtTransformAndForget("ketjut", collision.transform);
			}
			// POHJA
			else if (collision.transform.parent.gameObject.HasTag("pohja")) 
			{
				MasterAudio.PlaySound3DAtTransformAndForget("pohja", collision.transform);
			}
			// PUTKI
			else if (collision.transform.parent.gameObject.HasTag("putki")) 
			{
			}
			// PUU
			else if (collision.transform.parent.gameObject.HasTag("puu")) 
			{
				// Wear equals the speed truncated to an integer, for example 12.7 gives 12; spin
				// is then stopped.
				kiekot.Wear((int)speedMg);

				MasterAudio.PlaySound3DAtTransformAndForget("puu01", collision.transform);
				rigidbody.angularVelocity = new Vector3(0f, 0f, 0f);
			} else {
				return;
			}
		}
    }

    /// <summary>
    /// Waits 1 s, then polls every 0.5 s until speedMg is at most 0.1 and the disc is outside a
    /// kori trigger.
    /// </summary>
    IEnumerator NewThrow()
    {
		yield return new WaitForSeconds(1f);

		while (speedMg > 0.1f || kiekkoKorissa) 
		{
			yield return new WaitForSeconds(0.5f);
		}

		collided = false;

		if (!kori) 
		{
			// Casts a 0.21-radius sphere down from 100 above the disc over 100 units; no hit on
			// oblayermask marks obarea.
			if (!Physics.SphereCast(new Vector3(transform.position.x, transform.position.y + 100f, transform.position.z), 0.21f, Vector3.down, out ray, 100f, oblayermask.value)) 
			{
				isObArea = true;
			}

			// Outcome is inground after rata, inair otherwise, or obarea if flagged. Nothing
			// starts when isOb is set and isObArea is not.
			if (!isOb && !isObArea) 
			{
				isObArea = false;
				if (kiekkoMaassa) 
				{
				StartCoroutine(thrower.NewThrow("inground"));
				} 
				else 
				{
					StartCoroutine(thrower.NewThrow("inair"));
				}
			
			}
			else if (isObArea) 
			{
				isObArea = false;
				StartCoroutine(thrower.NewThrow("obarea"));
			}
		}
		kiekkoMaassa = false;
	}

	/// <summary>
	/// While rollMode is set, shows rollerCollider and colors roll red. Once the roll z is below
	/// 210 or above 330, it resets angular drag, clears rollMode, colors roll yellow and hides the
	/// collider.
	/// </summary>
	void OnCollisionStay(Collision collision) {
		if (rollMode) {
			rollerCollider.SetActive(true);
			roll.color = Color.red;
			if (transform.eulerAngles.z < 210 || transform.eulerAngles.z > 330) {
				rigidbody.angularDrag = 0.5f;
				rollMode = false;
				roll.color = Color.yellow;
				rollerCollider.SetActive(false);
			}
		} else {
			rollerCollider.SetActive(false);
		}
	}

	
	/// <summary>
	/// Clears the outcome flags and shows the mesh; clearing collided lets flight forces run again.
	/// </summary>
	public void Reset()
	{
		kiekkoKorissa = false;
		kori = false;
		collided = false;
		isObArea = false;
		isOb = false;

		kiekontiedot.mesh.SetActive(true);
	}
}
