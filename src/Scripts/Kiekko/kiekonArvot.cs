/*
 * Plain data component with six public fields describing a disc, and no behaviour.
 */
using UnityEngine;

public class kiekonArvot : MonoBehaviour {

	public int hinta;
	public string nopeus;
	public string tyyppi;
	public string muovi;
	public string nimi;
	public string durability;
}
