using UnityEngine;

/// <summary>
/// The analytics counters, each kept in PlayerPrefs under its own name by its caller, and the
/// name of the level being played.
/// </summary>
public class StaticTalkingData
{
	public static string levelName = string.Empty;
	
	public static int GameLostCount;
	public static int GameOneStarCount;
	public static int GameTwoStarCount;
	public static int GameThreeStarCount;
	public static int EndlessNewRecordCount;
	public static int Strengthen1Count;
	public static int Strengthen2Count;
	public static int Strengthen3Count;
	public static int Strengthen4Count;
	public static int PropellingShowCount;
	public static int PropellingClickCount;
	public static int ChallengeShowCount;
	public static int ChallengeClickCount;
	public static int EverydayRewardCount;
}
