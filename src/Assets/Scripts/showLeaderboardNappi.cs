/*
 * On click, asks GameCenterManager to show its leaderboards, keeping no state.
 */
using UnityEngine;

public class showLeaderboardNappi : MonoBehaviour {
	void OnClick(){
		GameCenterManager.ShowLeaderboards();
	}
}
