/*
 * OnClick forwards to Leaderboard.LoadScores, requesting the greenhill_am top ten.
 */
using UnityEngine;

public class loadScoreNappi : MonoBehaviour 
{
	public Leaderboard leaderboard;

	private void OnClick()
	{
		leaderboard.LoadScores();
	}
}
