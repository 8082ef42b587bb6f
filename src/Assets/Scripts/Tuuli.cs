/*
 * Component holding three public wind values, with no behaviour of its own.
 */
using UnityEngine;

public class Tuuli : MonoBehaviour {

	public int windAmount;
	public float windFrom;
	public float windTo;
}
