// Stand-in for DontGoThroughThings (the Unify wiki script, with the game's NewThrow). Its work, keeping a fast
// body from passing a collider between physics steps, is done by the stand-in physics, which sweeps bodies.
using UnityEngine;

public class DontGoThroughThings : MonoBehaviour
{
	public void NewThrow (Vector3 position) { }
}
