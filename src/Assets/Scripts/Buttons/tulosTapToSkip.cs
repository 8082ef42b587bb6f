/*
 * On click, runs the Valikot's TulosTapToSkip coroutine, hosted on this button.
 */
using UnityEngine;


public class tulosTapToSkip : MonoBehaviour
{
    [SerializeField]
    private Valikot valikot;
    

	void OnClick()
	{
        StartCoroutine(valikot.TulosTapToSkip());

    }
}
