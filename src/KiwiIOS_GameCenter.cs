using UnityEngine;

/// <summary>
/// Event names for the iOS Game Center bridge; the lobby sends and listens to some of them, but
/// nothing on Android answers them.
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
