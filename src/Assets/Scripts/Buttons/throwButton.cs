/*
 * Holds meter-started, compass-value-set and throw-done flags for a ThrowControl; reset sets all
 * three back to false.
 */
using UnityEngine;



public class throwButton : MonoBehaviour
{
	public ThrowControl thrower;
    private bool meterStarted;
    public bool valueIsSet; // asetettu heiton kompassin arvo
    private bool throwDone; // heitto suoritettu



    public void reset()
    {
        meterStarted = false;
        valueIsSet = false;
        throwDone = false;
    }

}
