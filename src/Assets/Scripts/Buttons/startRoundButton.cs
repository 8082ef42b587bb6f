/*
 * When clicked and subscribed, passes the hidden ratanumero to OnNewRound and runs the returned
 * coroutine on this button's MonoBehaviour.
 */
using UnityEngine;
using System.Collections;


public class startRoundButton : MonoBehaviour
{
	public delegate IEnumerator NewRound(int ratanumero);
    public static event NewRound OnNewRound;
    [HideInInspector]
    public int ratanumero;

	void OnClick()
	{
        if (OnNewRound != null)
        {
            
            StartCoroutine(OnNewRound(ratanumero));
        }
    }
}
