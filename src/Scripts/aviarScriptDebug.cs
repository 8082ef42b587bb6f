/*
 * Simulates a thrown disc's flight on a Unity rigidbody and logs debug data about it. Awake fixes
 * the disc's numbers and picks the pitch, lift and drag curves. Each FixedUpdate calls
 * countPhysics, which reads the velocity, works out angle of attack, lift and drag, turns the
 * disc, and leaves lift, speed and speedLift in fields that FixedUpdate then turns into forces.
 * Update draws timing ticks and logs a line each time the disc passes another 10 m along world z.
 * The first collision sets collided, which stops both the flight forces and the markers, and
 * OnCollisionStay then handles contact, rolling and objects tagged ketjut.
 */
using UnityEngine;
using System.Collections;

public class aviarScriptDebug : MonoBehaviour {
	private DontGoThroughThings dontgothroughthings;
	
	/// <summary>
	/// Fixed in Awake; the flight code reads the derived discTurnEffect, discGlideEffect and
	/// discDragSpeed rather than these.
	/// </summary>
	private float discSpeed;
	private float discGlide;
	private float discGlideEffect;
	private float discTurn;
	private float discTurnEffect;
	private float discFade;
	private float discArea;
	private float p;
	private float S;
	/// <summary>
	/// Recomputed every physics step as discArea × speed² × discGlideEffect, so lift grows with the
	/// square of speed: at 20 m/s it is about 0.02286 × 400 × 0.93 ≈ 8.5 before the lift curve is
	/// applied.
	/// </summary>
	private float qS;
	private float discDragSpeed;
	
	private float timeNow;
	private float startTime;
	private float nextActionTime;
	private Vector3 startPosition;
	private Vector3 oldPosition;
	private int i;
	private TrailRenderer trail;
	
	private Vector3 direction;
	private float yAngle;
	
	/// <summary>
	/// Elapsed times at which the disc first passed each 10 m mark; each marker log subtracts the
	/// previous one to get that segment's time.
	/// </summary>
	private float time10;
	private float time20;
	private float time30;
	private float time40;
	private float time50;
	private float time60;
	private float time70;
	private float time80;
	private float time90;
	private float time100;
	/// <summary>
	/// Each flag lets its marker fire once; Update checks them from 100 down, so at most one marker
	/// is set per frame.
	/// </summary>
	private bool marker10;
	private bool marker20;
	private bool marker30;
	private bool marker40;
	private bool marker50;
	private bool marker60;
	private bool marker70;
	private bool marker80;
	private bool marker90;
	private bool marker100;
	private bool flightTime;
	private bool isFalling;
	
	private bool fadeStarted;
	private bool isFading;
	private float aoa;
	private Vector3 cross;
	private float rollAngle;
	private int noseAnglePlusMinus;
	private float pitchAngle;
	private float tempNoseAngle;
	private int tempNoseAnglePlusMinus;
	
	private Vector3 speed;
	private Vector3 localSpeed;
	private float speedMg;
	private Quaternion speedDirection;
	
	private Vector3 speedLift;
	private Vector3 liftDirection;
	private float discRotation;
	private Vector3 lift;
	private Vector3 localLift;
	private Vector3 liftVector;
	private float liftCoefficient;
	private float liftAir;
	private float liftAmount;
	
	private Vector3 localForward;
	
	private Vector3 targetPos;
	
	private float rotateX;
	private float rotateY;
	private float rotateZ;
	private float nollaRotationX;
	private float nollaRotationY;
	private float spinSpeed;
	
	private bool collided;
	
	private bool rollMode;
	
	/// <summary>
	/// Accumulated seconds of contact with ketjut-tagged objects; second is 1, so each frame adds
	/// plain Time.deltaTime.
	/// </summary>
	private float secondsTouched;
	private float second = 1f;
	
	public ThrowControl thrower;
	
	private float angle;
	
	public GameObject rollerCollider;
	
	private bool kori;
	
	private AudioClip chainHit;
	public Material roll;
	
	/// <summary>
	/// The curves in use, evaluated at the signed angle of attack in degrees; Awake picks aviar,
	/// putterLift and putterDrag from the serialized sets below.
	/// </summary>
	AnimationCurve discLiftCoefficient;
	
	[SerializeField] private AnimationCurve putterLift, midrangeLift, driverLift, OSdriverLift;
	
	AnimationCurve discDragCoefficient;
	
	[SerializeField] private AnimationCurve putterDrag, midrangeDrag, driverDrag;
	
	AnimationCurve discPitch;
	
	[SerializeField] private AnimationCurve aviar, wraith, flick, buzzz, understableDriver, stableDriver, overstableDriver;
	
	void Awake(){
		dontgothroughthings = GetComponent<DontGoThroughThings>();
		
		discSpeed = 2;
		discGlide = 3;
		discTurn = 0;
		discFade = 0;
	
		// With discTurn 0 this is 0.15, and with discGlide 3 the glide factor is 0.75 + 0.18 =
		// 0.93; a higher glide raises qS and so lift.
		discTurnEffect = 0.15f + (discTurn * 0.015f);
		discGlideEffect = 0.75f + (0.06f * discGlide);
			
		Debug.Log("turnEffect" + discTurnEffect + " glideEffect:" + discGlideEffect);
		
		p = 1.225f;
		S = 0.037325f;
		
		// Constant factor of qS: 0.5 × 1.225 × 0.037325 ≈ 0.02286, which countPhysics multiplies
		// by speed².
		discArea = 0.5f * p * S;
	
		discPitch = aviar;
		discLiftCoefficient = putterLift;
		discDragCoefficient = putterDrag;
		
		
		// A faster disc gets less drag: discSpeed 2 gives 1.375 − 0.06 = 1.315, which scales the
		// drag curve in countPhysics.
		discDragSpeed = 1.375f - (0.03f * discSpeed);
		Debug.Log("discDragSpeed:" + discDragSpeed);
		
		// Starting value only; countPhysics overwrites aoa on its first step.
		aoa = 0.5f;
		
		trail = GetComponentInChildren<TrailRenderer>();
		
		// Start time and position are taken here, so flight time and the 10 m marks count from
		// Awake.
		i = 0;
		startTime = Time.time;
		startPosition = transform.position;
		oldPosition = transform.position;
		
		// The rolling collider stays off until OnCollisionStay finds rollMode set.
		rollerCollider.SetActive(false);
		
		nollaRotationX = transform.localEulerAngles.x;
		nollaRotationY = transform.localEulerAngles.y;
		// Needs an object named Thrower with a ThrowControl when the disc wakes; otherwise Find
		// returns null and this line throws.
		thrower = GameObject.Find("Thrower").GetComponent<ThrowControl>();
		transform.Rotate(0, 0, 0);
		
		rotateX = transform.localRotation.x / 5;
		rotateZ = 0;
		
		chainHit = (AudioClip) Resources.Load("Sounds/chainHit");
		
		// speedLift is still zero here, so this liftDirection is a zero vector until countPhysics
		// sets it.
		liftDirection = Quaternion.AngleAxis(-90, transform.right) * speedLift.normalized;
	}
	
	/// <summary>
	/// Runs countPhysics first so lift, speed, speedMg and speedLift are from this step, then
	/// applies forces until the first collision. A disc whose speedLift.y is below −0.5 gets lift
	/// only; otherwise one moving faster than 17 m/s along world z also gets drag against its nose,
	/// and a slower one gets drag against its velocity.
	/// </summary>
	void FixedUpdate(){
		
		
		if(!collided){
		
		countPhysics();
		
		if(speedLift.y < -0.5f){
			
			//normal
			rigidbody.AddForce(lift);
			
		}
		else if(speed.z > 17f){ //more accurate for skilled throwers
			
			rigidbody.AddForce(lift);
			// Nose drag grows with speed²: at 20 m/s it is 400 × 0.0015 = 0.6 along −forward, on
			// top of rigidbody.drag.
			rigidbody.AddForce(-transform.forward * speedMg * speedMg * 0.0015f); // Luo järkevän dragin kiekon senhetkiselle suunnalle
			
		}
		else{
		
			rigidbody.AddForce(lift);
			// −speed × speedMg has magnitude speed², so at 10 m/s this is 100 × 0.0005 = 0.05
			// against the velocity.
			rigidbody.AddForce(-speed * speedMg *  0.0005f); // Luo järkevän dragin aina kiekon nopeuden suunnalle
			
		}
		
		}
	}
	
	/// <summary>
	/// Turns the current velocity into lift, rotation and drag; each result is stored in a field
	/// that FixedUpdate reads right after.
	/// </summary>
	void countPhysics(){
		
		speed = rigidbody.velocity;
		speedMg = speed.magnitude;
		
		qS = discArea * speedMg * speedMg * discGlideEffect;
		
		// Speed in local
		localSpeed = transform.InverseTransformDirection(speed);
		
		// The disc's own forward in its local space is always (0, 0, 1) up to rounding, so the
		// angles below measure velocity against the local z axis.
		localForward = transform.InverseTransformDirection(transform.forward);
		
		// Lift vector to world
		liftDirection = Quaternion.AngleAxis(-90, transform.right) * speed.normalized;
		
		// Previous speed has no upwards component, but it doesn't correspond angle of attack, so it's changed
		Vector3 upwardsLift = transform.InverseTransformDirection(liftDirection);
		
		// Count angle of attack.
		aoa = Vector3.Angle(localForward, localSpeed); // Y-axis-wise
		cross = Vector3.Cross(localForward, localSpeed); // Z-axis-wise
		
		// Vector3.Angle is unsigned, so the x sign of the cross product marks which side the
		// velocity is on; a negative x makes aoa negative, giving the curves a range of −180 to
		// 180 degrees.
		if(cross.x < 0){
			aoa = -aoa;
		}
		
		// Create lift vectors
		if(liftDirection.y > 0){
			
			// liftDirection is the velocity direction turned −90° about the disc's right axis;
			// when it points up it is used as is, scaled by qS and the lift curve at aoa.
			localLift = upwardsLift * qS * discLiftCoefficient.Evaluate(aoa);
			lift = liftDirection * qS * discLiftCoefficient.Evaluate(aoa);
			
		}
		else{
			
			// The three negations multiply out to one, so this is the same product reversed; when
			// the curve value is positive, lift then points upward although liftDirection points
			// down.
			localLift = -upwardsLift * -qS * -discLiftCoefficient.Evaluate(aoa);
			lift = -liftDirection * -qS * -discLiftCoefficient.Evaluate(aoa);
			
		}
		
		// Check roll angle
		if(transform.localEulerAngles.z >= 270){
			
			// Tilt to either side becomes a positive angle: z 350 gives 10, z 20 stays 20.
			rollAngle = 360 - transform.localEulerAngles.z;
		}
		else{
			
			rollAngle = transform.localEulerAngles.z;
		}

		// Lift falls off with roll: a 10° roll keeps 1 − 10/50 = 80%, at 50° it is zero and past
		// that it reverses; localLift, used only for drawing, falls off over 180° instead.
		lift = lift - ((lift * rollAngle)/50);
		localLift = localLift - ((localLift * rollAngle)/180);
		
		// Add local lift to speed
		if(speed.y > -0.25f){
			
			// While vertical speed is above −0.25, speedLift adds lift.y to it, so the second aoa
			// below sees where lift will push the disc; otherwise speedLift is just the velocity.
			// Both branches then raise lift.y by 25%, after speedLift is built, before FixedUpdate
			// applies it.
			speedLift = new Vector3 (speed.x, speed.y + lift.y, speed.z); 
			lift = new Vector3(lift.x, lift.y * 1.25f, lift.z); // Make it not so random
			
		} 
		else{
			
			speedLift = new Vector3 (speed.x, speed.y, speed.z);
			lift = new Vector3(lift.x, lift.y * 1.25f, lift.z); // Make it not so random
				
		}
		
		// aoa is recomputed against speedLift and signed the same way; this second value drives
		// the pitch curve and the drag.
		localSpeed = transform.InverseTransformDirection(speedLift);
		aoa = Vector3.Angle(localForward, localSpeed);
		
		// Z-axis roatation
		cross = Vector3.Cross(localForward, localSpeed);
		if(cross.x < 0){
			aoa = -aoa;
		}
		
		if(speed.y > 0){
			
			// While rising, a speed term and half the turn effect join the pitch curve: at 20 m/s
			// that adds −0.05 + 0.075 = +0.025. The roll about the nose, in degrees, is then
			// scaled by lift size and speed, so it is zero when lift is zero.
			discRotation = discPitch.Evaluate(aoa) + (-0.0025f * speedMg) + (discTurnEffect * 0.5f);
			transform.RotateAround(transform.position, transform.forward, discRotation * lift.magnitude * speedMg * 0.1f);

		}
		else{
		
			// Falling uses the pitch curve value alone.
			discRotation = discPitch.Evaluate(aoa);
			transform.RotateAround(transform.position, transform.forward, discRotation * lift.magnitude * speedMg * 0.1f);
		
		}
		
		Debug.Log("<color=orange>rotate:" + discRotation + " rollAngle:" + rollAngle + " localFwd:" + localForward + " localSpd:" + localSpeed + "</color>");
		
		// Turns to nose to the way of speedLift
		yAngle = Mathf.Asin(Vector3.Cross(speedLift.normalized, -transform.forward).y) * Mathf.Rad2Deg;
		// yAngle is the asin of the y part of speedLift × −forward, in degrees; rotating by it
		// about world up turns the nose toward speedLift's heading every step.
		transform.RotateAround(transform.position, Vector3.up, yAngle);
		
		// Diskin vastus / drag
		rigidbody.drag = discDragCoefficient.Evaluate(aoa) * discDragSpeed;
		
		// Debuging
		Debug.DrawLine(transform.position, transform.position + localForward.normalized * 10, Color.gray); // localForward
		// Debug lines only: each draws for one frame in the Scene view and does not affect the
		// flight.
		Debug.DrawLine(transform.position, transform.position + localSpeed, Color.white); // lift direction from discs nose
		Debug.DrawLine(transform.position, transform.position + localLift, Color.white); // Towards lift from diks nose
		Debug.DrawLine(transform.position, transform.position + transform.TransformDirection(localForward).normalized * 10, Color.red); // diskin forward
		Debug.DrawLine(transform.position, transform.position + transform.TransformDirection(localSpeed), Color.yellow); // local speed towards speed
		Debug.DrawLine(transform.position, transform.position + transform.up * 5, Color.yellow); // diskin up
		Debug.DrawLine(transform.position, transform.position + Quaternion.AngleAxis(-90, transform.right) * speed.normalized, Color.green); // Lift vector
		Debug.DrawLine(transform.position, transform.position + lift, Color.magenta); // Towards lift
		
		// Save last position
		oldPosition = transform.position;
	}
	
	/// <summary>
	/// While airborne, draws a vertical tick every 0.1 s since start and records the 10 m marks.
	/// </summary>
	void Update () {
		
		if(!collided){
		
		// nextActionTime moves only 0.1 s per tick, so after a slow frame the ticks catch up one
		// per frame instead of being skipped.
		if(Time.time - startTime > nextActionTime) { //Legacy actionTimer
			nextActionTime += 0.1f;

			// i counts ticks: ten short white ones, then a taller red one; i then restarts at 1,
			// so nine white ticks come between later reds.
			if(i > 9){ 
				Debug.DrawLine(new Vector3(transform.position.x, transform.position.y + 5, transform.position.z), new Vector3(transform.position.x, transform.position.y - 5, transform.position.z), Color.red, 100f);
				i = 0;
			}
			else{
				Debug.DrawLine(new Vector3(transform.position.x, transform.position.y + 2.5f, transform.position.z), new Vector3(transform.position.x, transform.position.y - 2.5f, transform.position.z), Color.white, 100f);
			}
			
			i++;
		}
		
		// Distance is world z minus start z only, so sideways travel does not count. Each mark
		// logs its segment time and 10 m divided by it as average speed.
		if(transform.position.z - startPosition.z > 99.99 && !marker100){
			
			marker100 = true;
			time100 = Time.time - startTime;
			Debug.DrawLine(new Vector3(transform.position.x, transform.position.y + 5, transform.position.z), new Vector3(transform.position.x, transform.position.y - 5, transform.position.z), Color.green, 100f);
			Debug.Log("height:" + transform.position.y + "<color=red> 100m time:" + (time100 - time90) + "</color>" + " time:" + (Time.time-startTime) + " dist:" + (transform.position.z-startPosition.z) + " avg 10m speed:" + 10/(time100 - time90) + " speed:" + speed);
			Debug.Log("noseAngle:" + aoa + " rotX:" + transform.localRotation.x + " eulerX:" + transform.localEulerAngles.x + " angle:" + Vector3.Angle(rigidbody.velocity, transform.forward));
			
		} else if(transform.position.z - startPosition.z > 89.99 && !marker90){
			
			marker90 = true;
			time90 = Time.time - startTime;
			Debug.DrawLine(new Vector3(transform.position.x, transform.position.y + 5, transform.position.z), new Vector3(transform.position.x, transform.position.y - 5, transform.position.z), Color.green, 100f);
			Debug.Log("height:" + transform.position.y + "<color=red> 90m time:" + (time90 - time80) + "</color>" + " time:" + (Time.time-startTime) + " dist:" + (transform.position.z-startPosition.z) + " avg 10m speed:" + 10/(time90 - time80) + " speed:" + speed);
			Debug.Log("noseAngle:" + aoa + " rotX:" + transform.localRotation.x + " eulerX:" + transform.localEulerAngles.x + " angle:" + Vector3.Angle(rigidbody.velocity, transform.forward));
			
		} else if(transform.position.z - startPosition.z > 79.99 && !marker80){
			
			marker80 = true;
			time80 = Time.time - startTime;
			Debug.DrawLine(new Vector3(transform.position.x, transform.position.y + 5, transform.position.z), new Vector3(transform.position.x, transform.position.y - 5, transform.position.z), Color.green, 100f);
			Debug.Log("height:" + transform.position.y + "<color=red> 80m time:" + (time80 - time70) + "</color>" + " time:" + (Time.time-startTime) + " dist:" + (transform.position.z-startPosition.z) + " avg 10m speed:" + 10/(time80 - time70) + " speed:" + speed);
			Debug.Log("noseAngle:" + aoa + " rotX:" + transform.localRotation.x + " eulerX:" + transform.localEulerAngles.x + " angle:" + Vector3.Angle(rigidbody.velocity, transform.forward));
			
		} else if(transform.position.z - startPosition.z > 69.99 && !marker70){
			
			marker70 = true;
			time70 = Time.time - startTime;
			Debug.DrawLine(new Vector3(transform.position.x, transform.position.y + 5, transform.position.z), new Vector3(transform.position.x, transform.position.y - 5, transform.position.z), Color.green, 100f);
			Debug.Log("height:" + transform.position.y + "<color=red> 70m time:" + (time70 - time60) + "</color>" + " time:" + (Time.time-startTime) + " dist:" + (transform.position.z-startPosition.z) + " avg 10m speed:" + 10/(time70 - time60) + " speed:" + speed);
			Debug.Log("noseAngle:" + aoa + " rotX:" + transform.localRotation.x + " eulerX:" + transform.localEulerAngles.x + " angle:" + Vector3.Angle(rigidbody.velocity, transform.forward));
			
		} else if(transform.position.z - startPosition.z > 59.99 && !marker60){
			
			marker60 = true;
			time60 = Time.time - startTime;
			Debug.DrawLine(new Vector3(transform.position.x, transform.position.y + 5, transform.position.z), new Vector3(transform.position.x, transform.position.y - 5, transform.position.z), Color.green, 100f);
			Debug.Log("height:" + transform.position.y + "<color=red> 60m time:" + (time60 - time50) + "</color>" + " time:" + (Time.time-startTime) + " dist:" + (transform.position.z-startPosition.z) + " avg 10m speed:" + 10/(time60 - time50) + " speed:" + speed);
			Debug.Log("noseAngle:" + aoa + " rotX:" + transform.localRotation.x + " eulerX:" + transform.localEulerAngles.x + " angle:" + Vector3.Angle(rigidbody.velocity, transform.forward));
			
		} else if(transform.position.z - startPosition.z > 49.99 && !marker50){
			
			marker50 = true;
			time50 = Time.time - startTime;
			Debug.DrawLine(new Vector3(transform.position.x, transform.position.y + 5, transform.position.z), new Vector3(transform.position.x, transform.position.y - 5, transform.position.z), Color.green, 100f);
			Debug.Log("height:" + transform.position.y + "<color=red> 50m time:" + (time50 - time40) + "</color>" + " time:" + (Time.time-startTime) + " dist:" + (transform.position.z-startPosition.z) + " avg 10m speed:" + 10/(time50 - time40) + " speed:" + speed);
			Debug.Log("noseAngle:" + aoa + " rotX:" + transform.localRotation.x + " eulerX:" + transform.localEulerAngles.x + " angle:" + Vector3.Angle(rigidbody.velocity, transform.forward));
			
		} else if(transform.position.z - startPosition.z > 39.99 && !marker40){
			
			marker40 = true;
			time40 = Time.time - startTime;
			Debug.DrawLine(new Vector3(transform.position.x, transform.position.y + 5, transform.position.z), new Vector3(transform.position.x, transform.position.y - 5, transform.position.z), Color.green, 100f);
			Debug.Log("height:" + transform.position.y + "<color=red> 40m time:" + (time40 - time30) + "</color>" + " time:" + (Time.time-startTime) + " dist:" + (transform.position.z-startPosition.z) + " avg 10m speed:" + 10/(time40 - time30) + " speed:" + speed);
			Debug.Log("noseAngle:" + aoa + " rotX:" + transform.localRotation.x + " eulerX:" + transform.localEulerAngles.x + " angle:" + Vector3.Angle(rigidbody.velocity, transform.forward));
			
		} else if(transform.position.z - startPosition.z > 29.99 && !marker30){
			
			marker30 = true;
			time30 = Time.time - startTime;
			Debug.DrawLine(new Vector3(transform.position.x, transform.position.y + 5, transform.position.z), new Vector3(transform.position.x, transform.position.y - 5, transform.position.z), Color.green, 100f);
			Debug.Log("height:" + transform.position.y + "<color=red> 30m time:" + (time30 - time20) + "</color>" + " time:" + (Time.time-startTime) + " dist:" + (transform.position.z-startPosition.z) + " avg 10m speed:" + 10/(time30 - time20) + " speed:" + speed);
			Debug.Log("noseAngle:" + aoa + " rotX:" + transform.localRotation.x + " eulerX:" + transform.localEulerAngles.x + " angle:" + Vector3.Angle(rigidbody.velocity, transform.forward));
			
		} else if(transform.position.z - startPosition.z > 19.99 && !marker20){
			
			marker20 = true;
			time20 = Time.time - startTime;
			Debug.DrawLine(new Vector3(transform.position.x, transform.position.y + 5, transform.position.z), new Vector3(transform.position.x, transform.position.y - 5, transform.position.z), Color.green, 100f);
			Debug.Log("height:" + transform.position.y + "<color=red> 20m time:" + (time20 - time10) + "</color>" + " time:" + (Time.time-startTime) + " dist:" + (transform.position.z-startPosition.z) + " avg 10m speed:" + 10/(time20 - time10) + " speed:" + speed);
			Debug.Log("noseAngle:" + aoa + " rotX:" + transform.localRotation.x + " eulerX:" + transform.localEulerAngles.x + " angle:" + Vector3.Angle(rigidbody.velocity, transform.forward));
			
		} else if(transform.position.z - startPosition.z > 9.99 && !marker10){
			
			marker10 = true;
			time10 = Time.time - startTime;
			Debug.DrawLine(new Vector3(transform.position.x, transform.position.y + 5, transform.position.z), new Vector3(transform.position.x, transform.position.y - 5, transform.position.z), Color.green, 100f);
			// The first mark has no earlier one, so its segment time is time10 itself: 0.5 s gives
			// 20 m/s.
			Debug.Log("height:" + transform.position.y + "<color=red> 10m time:" + time10 + "</color>" + " time:" + (Time.time-startTime) + " dist:" + (transform.position.z-startPosition.z) + " avg 10m speed:" + 10/(time10) + " speed:" + speed);
			Debug.Log("noseAngle:" + aoa + " rotX:" + transform.localRotation.x + " eulerX:" + transform.localEulerAngles.x + " angle:" + Vector3.Angle(rigidbody.velocity, transform.forward));
			
		}
		
		}
	}
	
	/// <summary>
	/// Objects tagged kori play the chainHit clip at the disc's position on every trigger entry.
	/// </summary>
	void OnTriggerEnter(Collider collider){
		if(collider.gameObject.tag == "kori"){
			AudioSource.PlayClipAtPoint(chainHit, transform.position);
		}
	}
	
	void OnTriggerStay(Collider collider){
		if(collider.gameObject.tag == "kori"){
			// kori is set and logged once, the first time the disc sits in the trigger with
			// vertical velocity exactly zero.
			if(rigidbody.velocity.y == 0 && !kori) {
				Debug.Log("kori");
			kori = true;
			}
		}
	}
		
	void OnCollisionEnter(Collision collisionInfo){
		
		// Stops FixedUpdate forces and Update markers; no code in this class clears it.
		collided = true;
		
		// Logs the flight time only on the first collision.
		if(!flightTime){
			flightTime = true;
			Debug.Log("flight time:" + (Time.time - startTime));
		}
		
	}
	
	/// <summary>
	/// Unity runs this as a coroutine on every physics step of contact; it turns
	/// DontGoThroughThings and the collider on and sets drag to 1, replacing the curve-based flight
	/// drag.
	/// </summary>
	IEnumerator OnCollisionStay(Collision collisionInfo){
		
		dontgothroughthings.enabled = true;
		
		collider.enabled = true;
		rigidbody.drag = 1;
		
		// While rollMode holds, the roller collider is on and the material red; once eulerAngles.z
		// is below 210 or above 330, rollMode ends, angular drag becomes 0.5, the material turns
		// yellow and the roller is turned off.
		if(rollMode){
			
			rollerCollider.SetActive(true);
			roll.color = Color.red;
			
			if(transform.eulerAngles.z<210 || transform.eulerAngles.z>330){
				rigidbody.angularDrag = 0.5f;
				rollMode = false;
				
				roll.color = Color.yellow;
				rollerCollider.SetActive(false);
			}
		}
		else{
			rollerCollider.SetActive(false);
		}
		
		// After 0.1 s of total ketjut contact, layers 9 and 10 stop colliding for 2 s, then the
		// disc moves to layer 11 and the layers collide again; each contact step past the
		// threshold starts another such wait, since every call is its own coroutine.
		if(collisionInfo.gameObject.tag == "ketjut"){
			
			secondsTouched += second * Time.deltaTime;
			
			if(secondsTouched >= 0.1f){
				
				Physics.IgnoreLayerCollision(9, 10, true);
			
				yield return new WaitForSeconds(2f);
				
				gameObject.layer = 11;
				
				Physics.IgnoreLayerCollision(9, 10, false);
				
			}
		}
	}
}
