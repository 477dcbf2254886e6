// The start: runs the game as the engine host would, reading one command a line from standard input.
// Usage: dotnet run --project example [SAVE_FOLDER]   (default: ./save)
using System;
using UnityEngine;

namespace WK.Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			using (GameHost host = new GameHost(args.Length > 0 ? args[0] : "save"))
			{
				host.Frame();
				string line;
				while ((line = Console.ReadLine()) != null)
					if (!host.Execute(line, Console.Out))
						return 0;
				// End of input quits the game as the player closing it would.
				Application.Quit();
			}
			return 0;
		}
	}
}
