/*
 * When clicked and subscribed, runs the coroutine returned by OnShowTutorialButtonClick, hosted
 * here, so it stops if this GameObject is deactivated.
 */
using UnityEngine;
using System.Collections;


public class showTutorialButton : MonoBehaviour
{
	public delegate IEnumerator ShowTutorialButton();
    public static event ShowTutorialButton OnShowTutorialButtonClick;
    


	void OnClick()
	{
        if (OnShowTutorialButtonClick != null)
        {

            StartCoroutine(OnShowTutorialButtonClick());
        }
    }

}
