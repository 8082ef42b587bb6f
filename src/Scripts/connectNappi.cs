/*
 * OnClick forwards to Leaderboard.OpenGameServices, which connects to game services.
 */
using UnityEngine;

public class connectNappi : MonoBehaviour 
{
	public Leaderboard leaderboard;

	private void OnClick()
	{
		leaderboard.OpenGameServices();
	}
}
