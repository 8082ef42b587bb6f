/*
 * Declares the delegate signatures for Valikot: four void callbacks and two IEnumerator-returning
 * ones taking ints.
 */
using UnityEngine;
using System.Collections;

public partial class Valikot : MonoBehaviour {
    public delegate void UpdateKolikot(int amount);
    public delegate void UpdateStars();
    public delegate void SaveStars();
    public delegate void ResetHole();
    public delegate IEnumerator Restart(int ratanumero,int vaylanumero);
    public delegate IEnumerator NewRoundHole(int heitot);
}
