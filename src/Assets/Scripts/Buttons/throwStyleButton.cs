/*
 * Holds a ThrowControl reference; its OnClick is empty, so clicking does nothing.
 */
using UnityEngine;


public class throwStyleButton : MonoBehaviour
{
	public ThrowControl thrower;



	void OnClick()
	{
        

    }



}
