using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Reports to and shows the leaderboards, one per endless level (IDs 1 to 5). Only the first
/// instance persists across scenes.
/// </summary>
public class GoogleControl : MonoBehaviour
{
	public static GoogleControl Instance;

	private void Awake()
	{
		if (Instance)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		Instance = this;
	}

	public void SetHighScore(int Score, int BoardID)
	{
		PlayGamesPlatform.Instance.ReportScore(Score, BoardID.ToString());
	}

	public void ShowOneLeadboard(int BoardID)
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI(BoardID.ToString());
	}
}
