/*
 * When clicked and subscribed, passes the configured hand string to
 * OnTutorialSelectHandButtonClick and runs the returned coroutine on this button's MonoBehaviour.
 */
using UnityEngine;
using System.Collections;


public class tutorialSelectHandButton : MonoBehaviour
{
	public delegate IEnumerator TutorialSelectHandButton(string hand);
    public static event TutorialSelectHandButton OnTutorialSelectHandButtonClick;
    public string hand;
    


	void OnClick()
	{
        if (OnTutorialSelectHandButtonClick != null)
        {

            StartCoroutine(OnTutorialSelectHandButtonClick(hand));
        }
    }
}
