/*
 * On click, shows the service connection state in the status label, then opens one leaderboard.
 */
using UnityEngine;

public class statusNappi : MonoBehaviour {
	public UILabel status;

	void OnClick(){
		status.text = UM_GameServiceManager.Instance.ConnectionSate.ToString();
		UM_GameServiceManager.Instance.ShowLeaderBoardUI("greenhill_am");
	}
}
