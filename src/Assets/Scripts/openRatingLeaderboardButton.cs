/*
 * Raises a static event with leaderboardNimi when this object is clicked, and does nothing without
 * subscribers.
 */
using UnityEngine;

public class openRatingLeaderboardButton : MonoBehaviour
{
	public static event OpenRatingLeaderboard OnOpenRatingLeaderboard;
	public string leaderboardNimi;

	void OnClick(){
		if(OnOpenRatingLeaderboard != null)
			OnOpenRatingLeaderboard(leaderboardNimi);
	}
	
	public delegate void OpenRatingLeaderboard(string leaderboardNimi);
}
