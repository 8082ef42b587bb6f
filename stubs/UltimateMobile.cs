// Stand-in for Ultimate Mobile (Stan's Assets): a local sign-in and leaderboards kept in memory, the machine's locale.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T Instance
	{
		get {
			if (!_instance) {
				_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}

	public static T instance { get { return Instance; } }
}

public enum UM_ConnectionState { UNDEFINED, CONNECTED }
public enum UM_TimeSpan { ALL_TIME }
public enum UM_CollectionType { GLOBAL }

public class UM_PlayerTemplate
{
	public string Name, PlayerId;
}

public class UM_Score
{
	public UM_PlayerTemplate Player;
	public long LongScore;
	public bool IsValid { get { return Player != null; } }
}

public class UM_Leaderboard
{
	internal List<UM_Score> scores = new List<UM_Score>();

	// Lowest first, as golf scores.
	public List<UM_Score> GetScoresList (UM_TimeSpan timeSpan, UM_CollectionType collection)
	{
		List<UM_Score> list = new List<UM_Score>(scores);
		list.Sort((a, b) => a.LongScore.CompareTo(b.LongScore));
		return list;
	}
}

public class UM_LeaderboardResult
{
	public bool IsSucceeded;
	public UM_Leaderboard Leaderboard;
}

public class GK_Leaderboard { }

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager>
{
	public static event Action OnPlayerConnected;
	public static event Action<UM_LeaderboardResult> ActionScoreSubmitted;
	public static event Action<UM_LeaderboardResult> ActionScoresListLoaded;

	UM_ConnectionState state = UM_ConnectionState.UNDEFINED;
	UM_PlayerTemplate localPlayer;
	readonly Dictionary<string, UM_Leaderboard> boards = new Dictionary<string, UM_Leaderboard>();

	public UM_ConnectionState ConnectionSate { get { return state; } }
	public bool IsConnected { get { return state == UM_ConnectionState.CONNECTED; } }
	public UM_PlayerTemplate Player { get { return localPlayer; } }
	public UM_PlayerTemplate player { get { return localPlayer; } }

	public void Connect ()
	{
		if (IsConnected) return;
		// Signs in at once as the machine's user, with no platform service involved; the real
		// manager signs in through Game Center or Google Play Games.
		localPlayer = new UM_PlayerTemplate { Name = Environment.UserName, PlayerId = "local:" + Environment.UserName };
		state = UM_ConnectionState.CONNECTED;
		Debug.Log("UM_GameServiceManager: " + localPlayer.Name + " connected");
		if (OnPlayerConnected != null) OnPlayerConnected();
	}

	// A board by id; none given (as when connecting before any board was asked for) is an empty, unnamed one.
	UM_Leaderboard Board (string id)
	{
		id = id ?? "";
		if (!boards.ContainsKey(id)) boards[id] = new UM_Leaderboard();
		return boards[id];
	}

	// One score per player and board: the latest submitted.
	public void SubmitScore (string leaderboardId, long score)
	{
		UM_LeaderboardResult res = new UM_LeaderboardResult { IsSucceeded = IsConnected };
		if (IsConnected) {
			res.Leaderboard = Board(leaderboardId);
			res.Leaderboard.scores.RemoveAll(s => s.Player.PlayerId == localPlayer.PlayerId);
			res.Leaderboard.scores.Add(new UM_Score { Player = localPlayer, LongScore = score });
		}
		Debug.Log("UM_GameServiceManager: submit " + score + " to " + leaderboardId + (IsConnected ? "" : " failed: not connected"));
		if (ActionScoreSubmitted != null) ActionScoreSubmitted(res);
	}

	public void LoadTopScores (string leaderboardId, int maxResults, UM_TimeSpan timeSpan, UM_CollectionType collectionType)
	{
		UM_LeaderboardResult res = new UM_LeaderboardResult { IsSucceeded = IsConnected };
		if (IsConnected) {
			List<UM_Score> all = Board(leaderboardId).GetScoresList(timeSpan, collectionType);
			res.Leaderboard = new UM_Leaderboard { scores = all.GetRange(0, Math.Min(maxResults, all.Count)) };
		}
		if (ActionScoresListLoaded != null) ActionScoresListLoaded(res);
	}

	public void ShowLeaderBoardUI (string leaderboardId)
	{
		if (!IsConnected) { Debug.Log("UM_GameServiceManager: leaderboard " + leaderboardId + " not shown: not connected"); return; }
		Debug.Log("UM_GameServiceManager: leaderboard " + leaderboardId);
		int rank = 1;
		foreach (UM_Score s in Board(leaderboardId).GetScoresList(UM_TimeSpan.ALL_TIME, UM_CollectionType.GLOBAL))
			Debug.Log("  " + rank++ + ". " + s.Player.Name + " " + s.LongScore);
	}
}

public class UM_LocaleInfo
{
	public string LanguageCode;
}

public class UM_Location : SA_Singleton<UM_Location>
{
	public static event Action<UM_LocaleInfo> OnLocaleLoaded;

	// The machine's culture, e.g. en-US -> "en_US".
	public void GetLocale ()
	{
		UM_LocaleInfo info = new UM_LocaleInfo { LanguageCode = CultureInfo.CurrentCulture.Name.Replace('-', '_') };
		if (OnLocaleLoaded != null) OnLocaleLoaded(info);
	}
}

public static class GameCenterManager
{
	/// <summary>
	/// Only logs here; the real call opens the Game Center leaderboard screen.
	/// </summary>
	public static void ShowLeaderboards () { Debug.Log("GameCenterManager: show leaderboards"); }
}

public class ImmersiveMode : SA_Singleton<ImmersiveMode>
{
	/// <summary>
	/// Empty here; on Android the real call hides the system bars.
	/// </summary>
	public void EnableImmersiveMode () { }
}
