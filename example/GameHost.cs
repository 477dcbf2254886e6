// The engine host's part: starts the game's server stand-in, registers the scenes, runs the
// frames at 60 a second of game time and carries out typed commands (taps, keys, waits, show).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace WK.Example
{
	public class GameHost : IDisposable
	{
		public const float FrameStep = 1f / 60f;
		public GameServer server = new GameServer();

		public GameHost(string saveFolder)
		{
			EngineHost.Reset();
			EngineHost.SetPlatform(RuntimePlatform.Android);
			EngineHost.SetPersistentDataPath(Path.GetFullPath(saveFolder));
			server.Start();
			SceneBuilder.Register(server.url);
		}

		public void Frame()
		{
			EngineHost.Step(FrameStep);
		}

		public void Wait(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameStep); i++)
				Frame();
		}

		// An active object by its name or the end of its path, such as "popupShop/btn_close".
		public GameObject Find(string name)
		{
			string suffix = "/" + name;
			foreach (GameObject go in Objects())
			{
				string path = PathOf(go);
				if (go.activeInHierarchy && (path == name || path.EndsWith(suffix)))
					return go;
			}
			return null;
		}

		public T Find<T>() where T : Component
		{
			T[] found = UnityEngine.Object.FindObjectsOfType<T>(true);
			return found.Length > 0 ? found[0] : null;
		}

		public bool Tap(string name)
		{
			GameObject go = Find(name);
			if (go == null)
				return false;
			UICamera.Tap(go);
			return true;
		}

		// What is on screen: the active objects' paths (and places, where moved) with their labels'
		// text, sprites, textures, slider and toggle values.
		public string Show()
		{
			StringBuilder text = new StringBuilder();
			foreach (GameObject go in Objects())
			{
				if (!go.activeInHierarchy)
					continue;
				text.Append(PathOf(go));
				Vector3 at = go.transform.localPosition;
				if (at != Vector3.zero)
					text.Append(string.Format(" at ({0:0}, {1:0})", at.x, at.y));
				foreach (Component c in go.GetComponents<Component>())
				{
					if (c is UILabel label) text.Append(" \"").Append(label.text).Append('"');
					else if (c is UISprite sprite) text.Append(" sprite=").Append(sprite.spriteName);
					else if (c is UITexture texture && texture.mainTexture != null) text.Append(" texture=").Append(texture.mainTexture.name);
					else if (c is UISlider slider) text.Append(" slider=").Append(slider.value.ToString("0.00"));
					else if (c is UIToggle toggle) text.Append(" toggle=").Append(toggle.value ? "on" : "off");
				}
				text.Append('\n');
			}
			return text.ToString();
		}

		// Carries out one typed command, then runs one frame; false once the game has quit.
		public bool Execute(string line, TextWriter output)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
			switch (words.Length > 0 ? words[0] : string.Empty)
			{
				case "":
					break;
				case "tap":
					if (!Tap(arg)) output.WriteLine("no active object named " + arg);
					break;
				case "key":
					KeyCode key;
					if (Enum.TryParse(arg, out key)) EngineHost.PressKey(key);
					else output.WriteLine("unknown key " + arg);
					break;
				case "wait":
					float seconds;
					if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) Wait(seconds);
					else output.WriteLine("wait takes seconds, such as wait 1.5");
					break;
				case "show":
					output.Write(Show());
					break;
				case "pause":
					EngineHost.Pause(true);
					break;
				case "resume":
					EngineHost.Pause(false);
					break;
				case "quit":
					Application.Quit();
					break;
				default:
					output.WriteLine("unknown command " + words[0] + " (tap NAME, key KEY, wait SECONDS, show, pause, resume, quit)");
					break;
			}
			if (!EngineHost.quitRequested)
				Frame();
			return !EngineHost.quitRequested;
		}

		static IEnumerable<GameObject> Objects()
		{
			foreach (GameObject root in EngineHost.RootObjects())
				foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
					yield return t.gameObject;
		}

		public static string PathOf(GameObject go)
		{
			string path = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent)
				path = t.name + "/" + path;
			return path;
		}

		public void Dispose()
		{
			server.Stop();
			EngineHost.Reset();
		}
	}
}
