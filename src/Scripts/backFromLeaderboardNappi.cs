/*
 * OnClick raises the static OnBackFromLeaderboard event when it has subscribers.
 */
using UnityEngine;

public class backFromLeaderboardNappi : MonoBehaviour
{	
	public delegate void BackFromLeaderboard();

	public static event BackFromLeaderboard OnBackFromLeaderboard;

	private void OnClick()
	{
		if (OnBackFromLeaderboard != null)
		{
			OnBackFromLeaderboard();
		}
	}
}
