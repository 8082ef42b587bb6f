/*
 * Links game-service leaderboards to the NGUI menus. OnEnable subscribes to button events, service
 * callbacks and Peli.OnSaveRound, and each saved round is submitted as a course score and a rating
 * score. Opening a board shows the native UI when connected; otherwise it stores the board name,
 * connects, and OnPlayerConnected shows it afterwards. Loaded top scores fill fixed UI rows in the
 * OpenLeaderboard coroutine, which shows a no-services message when loading failed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Leaderboard : MonoBehaviour
{
	[SerializeField] private Peli peli;

	public UILabel rataNimi;
	
	public List<leaderboardArray> leaderboardarray;

	[SerializeField] private UILabel gameservicesteksti;

	public UILabel leaderboardOtsikko;
	[SerializeField] private Valikot valikot;

	public UILabel debug;

	public UILabel playernimi;
	public UILabel playertulos;

    private List<UM_Score> scores = null;
    private GK_Leaderboard leaderboard;	

	private string leaderboardNimiTemp;
	private float kierroskeskiarvo;

	public UILabel myResult;

	public UILabel playerNimiMenu;

	private int i;

	/// <summary>
	/// OnPlayerConnected removes its own subscription after its first call; the others stay
	/// attached.
	/// </summary>
	private void OnEnable() 
	{
        UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
		openLeaderboardNappi.OnOpenLeaderboard += OpenLeaderboard;
		openRatingLeaderboardButton.OnOpenRatingLeaderboard += OpenRatingLeaderboard;

		UM_GameServiceManager.ActionScoreSubmitted += HandleActionScoreSubmitted;
		UM_GameServiceManager.ActionScoresListLoaded += HandleActionScoresListLoaded;
		Peli.OnSaveRound += SaveRound;
	}

	/// <summary>
	/// OpenLeaderboard runs either way; a failed load nulls scores so it shows the no-services
	/// message.
	/// </summary>
	void HandleActionScoresListLoaded (UM_LeaderboardResult res)
	{
		if(res.IsSucceeded)
		{
			scores = res.Leaderboard.GetScoresList(UM_TimeSpan.ALL_TIME, UM_CollectionType.GLOBAL);
			
			StartCoroutine(OpenLeaderboard());
		} else 
		{
			scores = null;
			valikot.CloseLoadingscreen();
			
			StartCoroutine(OpenLeaderboard());
		}
	}

    public void OpenGameServices()
    {
        SA_Singleton<UM_GameServiceManager>.instance.Connect();
    }

	private void Update()
	{
		if (Input.GetKeyUp("l")) 
		{
			Debug.Log("connection state:" + SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate + " player:" + SA_Singleton<UM_GameServiceManager>.instance.player);
		}
	}

    /// <summary>
    /// Scores are sent as integers: tulos × 10 truncated, so 54.37 becomes 543, which
    /// OpenLeaderboard displays as 54.3; rating is truncated to a whole number.
    /// </summary>
    void SaveRound(string ratanimi, float tulos)
    {

		SA_Singleton<UM_GameServiceManager>.Instance.SubmitScore(ratanimi, (long)(tulos * 10f));
        SA_Singleton<UM_GameServiceManager>.Instance.SubmitScore("rating", (long)peli.rating);
    }

	void OpenLeaderboard(int ratanumero, string leaderboardNimi)
	{
		if (SA_Singleton<UM_GameServiceManager>.Instance.IsConnected) 
		{
			SA_Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardUI(leaderboardNimi);	
		} 
		else 
		{
			// Kept so OnPlayerConnected can open this board once Connect succeeds.
			leaderboardNimiTemp = leaderboardNimi;

			OpenGameServices();
		}
	}

	void OpenRatingLeaderboard(string leaderboardNimi) 
	{
		if (SA_Singleton<UM_GameServiceManager>.Instance.IsConnected) 
		{
			SA_Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardUI(leaderboardNimi);	
		} 
		else 
		{
			leaderboardNimiTemp = leaderboardNimi;

			OpenGameServices();
		}
	}

    /// <summary>
    /// Requests the top 10 all-time global scores for greenhill_am; results arrive through
    /// HandleActionScoresListLoaded.
    /// </summary>
    public void LoadScores()
    {
		SA_Singleton<UM_GameServiceManager>.Instance.LoadTopScores("greenhill_am", 10, UM_TimeSpan.ALL_TIME, UM_CollectionType.GLOBAL);
    }

	/// <summary>
	/// One UI row: name and score labels, plus the oma marker shown for the local player's entry.
	/// </summary>
	[System.Serializable]
	public class leaderboardArray
	{
		public GameObject rivi;
		public UILabel player;
		public UILabel tulos;
		public GameObject oma;
	}

	/// <summary>
	/// Rows fill in list order and are blanked for invalid scores; rows from i to 99 are then
	/// cleared, so leaderboardarray needs at least 100 entries and at least one per score.
	/// </summary>
	IEnumerator OpenLeaderboard()
	{
		if (scores != null)
		{
			i = 0;
			foreach(UM_Score score in scores)
			{
				if (score.IsValid)
				{
					leaderboardarray[i].player.text = score.Player.Name;
					leaderboardarray[i].tulos.text = (score.LongScore / 10f).ToString("0.0");

					NGUITools.SetActive(leaderboardarray[i].oma, false);
					// Matching is by display name, so any entry sharing the local player's name is
					// marked.
					if (score.Player.Name == SA_Singleton<UM_GameServiceManager>.Instance.Player.Name)
					{
						NGUITools.SetActive(leaderboardarray[i].oma, true);
					}
				} else 
				{
					leaderboardarray[i].player.text = string.Empty;
					leaderboardarray[i].tulos.text = string.Empty;
					
					NGUITools.SetActive(leaderboardarray[i].oma, false);
				}
				i++;
			}
			for (int j = i; j < 100; j++)
			{	
				leaderboardarray[j].player.text = string.Empty;
				leaderboardarray[j].tulos.text = string.Empty;

				NGUITools.SetActive(leaderboardarray[j].oma, false);
			}
			yield return new WaitForSeconds(0.1f);
			valikot.OpenLeaderboard();
		} else 
		{
			gameservicesteksti.text = "You need to enable Play Games Services for Disc Golf Game to show Leaderboard";
			StartCoroutine(valikot.OpenLeaderboardNoGameServices());
			yield return null;
		}
	}

    /// <summary>
    /// Updates the menu name and opens any board requested while disconnected.
    /// </summary>
    void OnPlayerConnected()
    {
        UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
		playerNimiMenu.text = SA_Singleton<UM_GameServiceManager>.Instance.Player.Name;
        if (leaderboardNimiTemp != null) {
            SA_Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardUI(leaderboardNimiTemp);
        }
    }

    void OnPlayerDisconnected()
    {
    }

    void HandleActionScoreSubmitted (UM_LeaderboardResult res)
	{
	}
}
