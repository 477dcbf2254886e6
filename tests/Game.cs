using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using WK.Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WK.Tests
{
	// One game as the start runs it, in a save folder of its own, with the console captured.
	public class Game : IDisposable
	{
		public readonly string folder;
		public readonly GameHost host;
		readonly StringWriter log = new StringWriter();
		readonly TextWriter console = Console.Out;

		public Game(string folder = null)
		{
			this.folder = folder ?? Directory.CreateTempSubdirectory("wk").FullName;
			Console.SetOut(log);
			// The player's data is one per process in the game; each test plays a new process.
			typeof(UserData).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			UnityEngine.Advertisements.Advertisement.isReady = true;
			UnityEngine.Advertisements.Advertisement.showResult = UnityEngine.Advertisements.ShowResult.Finished;
			host = new GameHost(this.folder);
			host.Frame();
		}

		public static UserData User { get { return UserData.Instance; } }
		public string Log { get { return log.ToString(); } }

		public Game ToLobby()
		{
			WaitFor(() => host.Find("SceneLobby") != null && KiwiManager.Instance.isLoaded);
			Wait(0.1f);
			return this;
		}

		public void WaitFor(Func<bool> done, float seconds = 10)
		{
			for (int i = 0; i < seconds * 60 && !done(); i++)
				host.Frame();
			Assert.True(done(), "not reached in " + seconds + " s");
		}

		public void Wait(float seconds) { host.Wait(seconds); }

		public void Tap(string name)
		{
			Assert.True(host.Tap(name), "no active object named " + name + "\n" + host.Show());
			host.Frame();
		}

		public void Key(KeyCode key)
		{
			EngineHost.PressKey(key);
			host.Frame();
		}

		public bool Shown(string name) { return host.Find(name) != null; }

		public T Find<T>() where T : Component { return host.Find<T>(); }

		public string Text(string name) { return host.Find(name).GetComponent<UILabel>().text; }

		// The last console line that starts with the prefix, such as "[Audio] volume Music: ".
		public string Last(string prefix)
		{
			string[] lines = Log.Split('\n');
			return System.Array.FindLast(lines, l => l.StartsWith(prefix));
		}

		// The round's queue on one side ("list1" left, "list2" right), front first.
		public System.Collections.Generic.List<GameItem> Items(string side)
		{
			FieldInfo f = typeof(GameItemManagerBase).GetField(side, BindingFlags.NonPublic | BindingFlags.Instance);
			return (System.Collections.Generic.List<GameItem>)f.GetValue(Find<GameItemManagerBase>());
		}

		// Places the item at the left front (a sleep at the right) and taps the left button.
		public void Pick(ItemSeed.TYPE type)
		{
			Items("list1")[0].SetType(type);
			Items("list2")[0].SetType(ItemSeed.TYPE.SLEEP);
			Tap("btn_left");
		}

		// Quits as the player closing the game would: OnApplicationQuit reaches every component.
		public void Quit()
		{
			Application.Quit();
		}

		public void Dispose()
		{
			host.Dispose();
			Console.SetOut(console);
			Assert.DoesNotContain("Exception:", Log);
		}
	}
}
