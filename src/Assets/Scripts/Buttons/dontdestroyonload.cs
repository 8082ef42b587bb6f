/*
 * Keeps every GameObject in the array alive across scene loads, marking each in Awake.
 */
using UnityEngine;

public class dontdestroyonload : MonoBehaviour {

    public GameObject[] gameobject;

	void Awake () {

        for (var i = 0; i < gameobject.Length; ++i)
        {
            DontDestroyOnLoad(gameobject[i]);
        }


    }
}
