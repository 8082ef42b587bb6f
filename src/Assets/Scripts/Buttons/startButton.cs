/*
 * When clicked and subscribed, passes the hidden rata string to OnOpenHole and runs the returned
 * coroutine on this button.
 */
using UnityEngine;
using System.Collections;


public class startButton : MonoBehaviour
{
	public delegate IEnumerator OpenHole(string rata);
    public static event OpenHole OnOpenHole;
    [HideInInspector]
    public string rata;

	void OnClick()
	{

        if (OnOpenHole != null)
        {
            
            StartCoroutine(OnOpenHole(rata));
        }
    }
}
