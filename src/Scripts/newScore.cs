/*
 * On click, submits a fixed score of 500 to the greenhill_am leaderboard.
 */
using UnityEngine;

public class newScore : MonoBehaviour 
{
	private void OnClick()
	{
		SA_Singleton<UM_GameServiceManager>.Instance.SubmitScore("greenhill_am",500);
	}
}
