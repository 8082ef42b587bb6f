/*
 * Forwards each click to the serialized thrower's putting-style handler.
 */
using UnityEngine;


public class puttingStyleButton : MonoBehaviour
{
    [SerializeField]
    private ThrowControl thrower;
    
    


    void OnClick()
    {
        thrower.OnPuttingStyleButtonClick();


    }
}
