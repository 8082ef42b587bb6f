/*
 * Simulates a thrown disc's flight in Unity physics until it first touches something, then handles
 * contact. Awake fixes the flight constants and picks the lift, drag and pitch curves. Each
 * FixedUpdate calls countPhysics, which fills the shared speed, speedLift and lift fields, rolls
 * and yaws the transform, and sets rigidbody drag; FixedUpdate then applies lift and an extra drag
 * force. OnCollisionEnter sets collided, which stops those forces. OnCollisionStay runs as a
 * coroutine for tagged contacts and can clear collided and ask ThrowControl for a new throw.
 */
using UnityEngine;
using System.Collections;

public class aviarScript : MonoBehaviour
{
    //Perustiedot kiekosta
    private DontGoThroughThings dontgothroughthings;
    private float discSpeed;
    private float discGlide;
    private float discGlideEffect;
    private float discTurn;
    private float discTurnEffect;
    private float discFade;
    private float discArea;

    private float p;
    private float S;
    private float qS;
    private float discDragSpeed;
    float second = 1f;
    float timeNow;
    float startTime;
    float nextActionTime;

    Vector3 startPosition;
    Vector3 oldPosition;
    int i;
    TrailRenderer trail;
    Vector3 direction;
    float yAngle;
    float aoa;
    Vector3 cross;
    float rollAngle;
    int noseAnglePlusMinus;
    float pitchAngle;
    float tempNoseAngle;
    int tempNoseAnglePlusMinus;
	

    Vector3 speed;
    Vector3 localSpeed;
    float speedMg;
    Quaternion speedDirection;
    Vector3 speedLift;
    Vector3 liftDirection;
    float discRotation;
    Vector3 lift;
    Vector3 localLift;
    Vector3 liftVector;
    float liftCoefficient;
    float liftAir;
    float liftAmount;
    Vector3 localForward;

    Vector3 targetPos;

    float rotateX;
    float rotateY;
    float rotateZ;
    float nollaRotationX;
    float nollaRotationY;

    bool collided;
    bool rollMode;
    float secondsTouched;
    ThrowControl thrower;
    float angle;
    public GameObject rollerCollider;
    bool kori;
    AudioClip chainHit;
    public Material roll;

    AnimationCurve discLiftCoefficient;
    [SerializeField]
    AnimationCurve putterLift;
    [SerializeField]
    AnimationCurve midrangeLift;
    [SerializeField]
    AnimationCurve driverLift;
    [SerializeField]
    AnimationCurve OSdriverLift;

    AnimationCurve discDragCoefficient;
    [SerializeField]
    AnimationCurve putterDrag;
    [SerializeField]
    AnimationCurve midrangeDrag;
    [SerializeField]
    AnimationCurve driverDrag;

    AnimationCurve discPitch;
    [SerializeField]
    AnimationCurve aviar;
    [SerializeField]
    AnimationCurve wraith;
    [SerializeField]
    AnimationCurve flick;
    [SerializeField]
    AnimationCurve buzzz;
    [SerializeField]
    AnimationCurve understableDriver;
    [SerializeField]
    AnimationCurve stableDriver;
    [SerializeField]
    AnimationCurve overstableDriver;

    void Awake()
    {
        dontgothroughthings = GetComponent<DontGoThroughThings>();
        discSpeed = 2f;
        discGlide = 3f;
        discTurn = 0f;
        discFade = 0f;
        // With discTurn 0 this gives 0.15; it only feeds the rising-flight pitch term in
        // countPhysics.
        discTurnEffect = 0.15f + discTurn * 0.015f;
        // With discGlide 3: 0.75 + 0.18 = 0.93, a multiplier on every lift magnitude.
        discGlideEffect = 0.75f + 0.06f * discGlide;
        p = 1.225f;
        S = 0.037325f;
        // 0.5 × 1.225 × 0.037325 ≈ 0.02286; qS multiplies this by speed squared.
        discArea = 0.5f * p * S;
        // The curves come from inspector-assigned serialized fields, so unassigned ones make
        // Evaluate fail later.
        discPitch = aviar;
        discLiftCoefficient = putterLift;
        discDragCoefficient = putterDrag;
        // With discSpeed 2: 1.375 − 0.06 = 1.315, scaling the drag curve output.
        discDragSpeed = 1.375f - 0.03f * discSpeed;
        aoa = 0.5f;
        trail = GetComponentInChildren<TrailRenderer>();
        i = 0;
        startTime = Time.time;
        startPosition = transform.position;
        oldPosition = transform.position;
        rollerCollider.SetActive(false);
        nollaRotationX = transform.localEulerAngles.x;
        nollaRotationY = transform.localEulerAngles.y;
        // Needs an object tagged "Thrower" carrying ThrowControl, or this line throws.
        thrower = GameObject.FindGameObjectWithTag("Thrower").GetComponent<ThrowControl>();
        transform.Rotate(0f, 0f, 0f);
        rotateX = transform.localRotation.x / 5f;
        rotateZ = 0f;
        chainHit = (AudioClip)Resources.Load("Sounds/chainHit");
        liftDirection = Quaternion.AngleAxis(-90f, transform.right) * speedLift.normalized;
    }

    void FixedUpdate()
    {
        if (!collided)
        {
            countPhysics();
            // speedLift was just refreshed by countPhysics. In a steep descent only lift is
            // applied; above 17 forward speed, drag grows with speed squared (speed 20: 400 ×
            // 0.0015 = 0.6); otherwise it opposes velocity (speed 10: 10 × 10 × 0.0005 = 0.05).
            if (speedLift.y < -0.5f)
            {
                rigidbody.AddForce(lift);
            }
            else if (speed.z > 17f)
            {
                rigidbody.AddForce(lift);
                rigidbody.AddForce(-transform.forward * speedMg * speedMg * 0.0015f);
            }
            else
            {
                rigidbody.AddForce(lift);
                rigidbody.AddForce(-speed * speedMg * 0.0005f);
            }
        }
    }

    void countPhysics()
    {
        speed = rigidbody.velocity;
        speedMg = speed.magnitude;
        // At 20 m/s: 0.02286 × 400 × 0.93 ≈ 8.50.
        qS = discArea * speedMg * speedMg * discGlideEffect;
        localSpeed = transform.InverseTransformDirection(speed);
        localForward = transform.InverseTransformDirection(transform.forward);
        // Rotating the velocity direction −90° about the disc's right axis gives a lift direction
        // perpendicular to the flight path.
        liftDirection = Quaternion.AngleAxis(-90f, transform.right) * speed.normalized;
        Vector3 localLiftDirection = transform.InverseTransformDirection(liftDirection);

        // Vector3.Angle is unsigned 0–180 degrees; the cross product's x sign below turns it into
        // a signed angle used as the curve input.
        aoa = Vector3.Angle(localForward, localSpeed);
        cross = Vector3.Cross(localForward, localSpeed);
        if (cross.x < 0f)
        {
            aoa = -aoa;
        }

        if (liftDirection.y > 0f)
        {
            localLift = localLiftDirection * qS * discLiftCoefficient.Evaluate(aoa);
            lift = liftDirection * qS * discLiftCoefficient.Evaluate(aoa);
        }
        else
        {
            localLift = -localLiftDirection * -qS * -discLiftCoefficient.Evaluate(aoa);
            lift = -liftDirection * -qS * -discLiftCoefficient.Evaluate(aoa);
        }

        // Folds the z Euler angle: 350 gives 10, 30 stays 30.
        if (transform.localEulerAngles.z >= 270f)
        {
            rollAngle = 360f - transform.localEulerAngles.z;
        }
        else
        {
            rollAngle = transform.localEulerAngles.z;
        }
        // Roll 10 leaves 80% of lift, roll 50 removes it, and larger rolls reverse it.
        lift = lift - lift * rollAngle / 50f;
        localLift = localLift - localLift * rollAngle / 180f;

        // speedLift uses the unscaled lift.y; both branches then boost lift.y by 1.25 for the
        // applied force.
        if (speed.y > -0.25f)
        {
            speedLift = new Vector3(speed.x, speed.y + lift.y, speed.z);
            lift = new Vector3(lift.x, lift.y * 1.25f, lift.z);
        }
        else
        {
            speedLift = new Vector3(speed.x, speed.y, speed.z);
            lift = new Vector3(lift.x, lift.y * 1.25f, lift.z);
        }

        // The angle is recomputed against speedLift; this second value drives the pitch curve and
        // the drag.
        localSpeed = transform.InverseTransformDirection(speedLift);
        aoa = Vector3.Angle(localForward, localSpeed);
        cross = Vector3.Cross(localForward, localSpeed);
        if (cross.x < 0f)
        {
            aoa = -aoa;
        }

        if (speed.y > 0f)
        {
            // While rising, a speed-dependent and turn term is added; the roll step in degrees is
            // discRotation × |lift| × speed × 0.1.
            discRotation = discPitch.Evaluate(aoa) + -0.0025f * speedMg + discTurnEffect * 0.5f;
            transform.RotateAround(transform.position, transform.forward, discRotation * lift.magnitude * speedMg * 0.1f);
        }
        else
        {
            discRotation = discPitch.Evaluate(aoa);
            transform.RotateAround(transform.position, transform.forward, discRotation * lift.magnitude * speedMg * 0.1f);
        }

        // Cross of two unit vectors keeps the Asin input within −1..1; rotating about world up by
        // this angle yaws the disc toward its heading.
        yAngle = Mathf.Asin(Vector3.Cross(speedLift.normalized, -transform.forward).y) * Mathf.Rad2Deg;
        transform.RotateAround(transform.position, Vector3.up, yAngle);
        // Recomputed every physics step, so it overrides the value set in OnCollisionStay once
        // flight resumes.
        rigidbody.drag = discDragCoefficient.Evaluate(aoa) * discDragSpeed;
    }

    void Update()
    {
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "kori")
        {
            AudioSource.PlayClipAtPoint(chainHit, transform.position);
        }
    }

    void OnTriggerStay(Collider collider)
    {
        if (collider.gameObject.tag == "kori")
        {
            // Fires once, on the first stay frame with exactly zero vertical velocity; kori then
            // stays true.
            if (rigidbody.velocity.y == 0f && !kori)
            {
                Debug.Log("kori");
                kori = true;
            }
        }
    }

    void OnCollisionEnter(Collision collisionInfo)
    {
        // Stops flight forces in FixedUpdate and restarts the contact timer.
        collided = true;
        secondsTouched = 0f;
    }

    /// <summary>
    /// Unity starts a new coroutine for every stay frame, so several waits below can overlap.
    /// </summary>
    IEnumerator OnCollisionStay(Collision collisionInfo)
    {
        collider.enabled = true;
        rigidbody.drag = 1f;
        if (rollMode)
        {
            rollerCollider.SetActive(true);
            roll.color = Color.red;
            // Roll mode ends when the z angle leaves the 210–330 range.
            if (transform.eulerAngles.z < 210f || transform.eulerAngles.z > 330f)
            {
                rigidbody.angularDrag = 0.5f;
                rollMode = false;
                roll.color = Color.yellow;
                rollerCollider.SetActive(false);
            }
        }
        else
        {
            rollerCollider.SetActive(false);
        }

        if (collisionInfo.gameObject.tag == "ketjut")
        {
            // second is 1, so this accumulates contact seconds; after 0.1 s layers 9 and 10 ignore
            // each other for 2 s, then the object moves to layer 11.
            secondsTouched += second * Time.deltaTime;
            if (secondsTouched >= 0.1f)
            {
                Physics.IgnoreLayerCollision(9, 10, true);
                yield return new WaitForSeconds(2f);
                gameObject.layer = 11;
                Physics.IgnoreLayerCollision(9, 10, false);
            }
        }
        else if (collisionInfo.gameObject.tag == "Rata")
        {
            secondsTouched += second * Time.deltaTime;
            // The check runs after the wait, so it sees time added by later stay frames; it
            // re-enables flight forces and requests a new "fairway" throw.
            yield return new WaitForSeconds(5f);
            if (secondsTouched >= 0.5f)
            {
                collided = false;
                thrower.NewThrow("fairway");
            }
        }
    }
}
