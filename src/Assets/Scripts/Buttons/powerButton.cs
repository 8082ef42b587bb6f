/*
 * While the powerUp or powerDown button is held, each FixedUpdate moves the aim target along its
 * local z by 25 times Time.smoothDeltaTime, resizes the aim projector to match and tells the
 * thrower through PowerButton. The target stays between 10 and the thrower's aimDistanceMaximum,
 * and at a bound it is snapped there with x and y set to zero. OnPress picks the direction from
 * this object's name; on release it clears both flags and stores the target's truncated z as the
 * thrower's aim distance.
 */
using UnityEngine;



public class powerButton : MonoBehaviour
{
	public ThrowControl thrower;
    public Transform aimTarget; // objekti heitossa, aliobjektina
    public Projector aimProjector; // heiton suuntaprojektori, aliobjektina
    public Transform aimTargetUi; // heittokompassi, päämoduulin alla UI game objektina
    private UnitHUD unithud; // puttauksen kompassin UI, UI game objekti
    private Transform kuva;
    private float kuvascale;
    private bool powerUpPressed;
    private bool powerDownPressed;
    
    
	void OnPress(bool pressed)
	{
        if (pressed == true)
        {
            if (name == "powerUp")
            {
                powerUpPressed = true;
                powerDownPressed = false;
            }
            else if (name == "powerDown")
            {
                powerDownPressed = true;
                powerUpPressed = false;
            }
        }
        else if (pressed == false)
        {
            powerUpPressed = false;
            powerDownPressed = false;
            // The int cast truncates, so a z of 42.9 is stored as 42.
            thrower.aimDistance = (int)aimTarget.localPosition.z;
        }
    }





    void FixedUpdate()
    {


        if (powerUpPressed == true)
        {
            if ((int)(aimTarget.localPosition.z) >= thrower.aimDistanceMaximum)
            {
                aimTarget.localPosition = new Vector3(0.0f, 0.0f, thrower.aimDistanceMaximum);
            }
            else
            {
                aimTarget.localPosition += new Vector3(0.0f, 0.0f, 25.0f) * Time.smoothDeltaTime;
                
                // At z 50 the projector size is 2.5 + 50 × 0.1 = 7.5.
                aimProjector.orthographicSize = 2.5f + aimTarget.localPosition.z * 0.1f;
                thrower.PowerButton();
            }
        }
        else if (powerDownPressed == true)
        {
            if ((int)(aimTarget.localPosition.z) <= 10)
            {
                aimTarget.localPosition = new Vector3(0.0f, 0.0f, 10.0f);
            }
            else
            {
                aimTarget.localPosition += new Vector3(0.0f, 0.0f, -25.0f) * Time.smoothDeltaTime;
                
                aimProjector.orthographicSize = 2.5f + aimTarget.localPosition.z * 0.1f;
                thrower.PowerButton();
            }
        }
    }






}
