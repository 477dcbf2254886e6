using UnityEngine;
using Xunit;

namespace WK.Tests
{
	public class StartTests
	{
		[Fact]
		public void TitleLoadsTablesAndLanguagesSignsInAndReachesTheLobby()
		{
			using (Game g = new Game())
			{
				// Every check below runs only after the title root has been shown.
				g.WaitFor(() => g.Shown("SceneTitle/root"));
				g.ToLobby();
				Assert.Equal(20, CSVData.GetListCount(CSVData.KEY.Boss));
				Assert.Equal("OK", Localization.Get("Base_OK"));
				Assert.True(GooglePlayConnection.Instance.IsConnected);
				Assert.Equal(GooglePlayManager.Instance.player.playerId, UserData.Instance.userID);
				// Reaching the lobby must also close the title scene.
				Assert.False(g.Shown("SceneTitle"));
				Assert.True(g.Shown("menuLobby/btn_play"));
			}
		}
	}
}
