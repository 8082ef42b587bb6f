/*
 * Turns a click on this object into a static event carrying its rataNumero and leaderboardNimi.
 */
using UnityEngine;

public class openLeaderboardNappi : MonoBehaviour {
	
	public static event OpenLeaderboard OnOpenLeaderboard;
	public int rataNumero;
	public string leaderboardNimi;

	void OnClick(){
		// The event is static and shared by all instances, so listeners can tell buttons apart
		// only by these arguments.
		if(OnOpenLeaderboard != null)
			OnOpenLeaderboard(rataNumero,leaderboardNimi);
	}
	
	public delegate void OpenLeaderboard(int rataNumero,string leaderboardNimi);
}
