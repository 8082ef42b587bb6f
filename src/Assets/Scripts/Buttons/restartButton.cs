/*
 * When clicked and subscribed, runs the coroutine returned by OnRestart, hosted on this button's
 * MonoBehaviour.
 */
using UnityEngine;
using System.Collections;


public class restartButton : MonoBehaviour
{
	public delegate IEnumerator Restart();
    public static event Restart OnRestart;
    


	void OnClick()
	{
        
        if(OnRestart != null)
        {
            
            StartCoroutine(OnRestart());
        }
    }
}
