using UnityEngine;

/// <summary>
/// Event names for the iOS Game Center bridge; nothing listens to or sends them on Android.
/// </summary>
public class KiwiIOS_GameCenter : MonoBehaviour
{
	public enum EVENT
	{
		LoadAchievements,
		ShowAchievementsUI,
		ShowLeaderBoardsUI,
		SaveGame,
		LoadGame,
		SaveGameResult,
		LoadGameResult,
	}
}
