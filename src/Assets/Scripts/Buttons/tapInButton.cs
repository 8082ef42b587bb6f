/*
 * Forwards each click to the serialized thrower's TapInButton method.
 */
using UnityEngine;


public class tapInButton : MonoBehaviour
{
    [SerializeField]
    private ThrowControl thrower;

	void OnClick()
	{
        thrower.TapInButton();

    }

}
