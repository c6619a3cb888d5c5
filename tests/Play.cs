using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the program's own scenes with fresh progress (or the given prefs folder) and runs commands.
public static class Play {
	public static string Start(int scene, string commands = "", string prefs = null) {
		Game.Start(scene, prefs ?? Path.Combine(Path.GetTempPath(), "drone-tests", Guid.NewGuid().ToString()));
		return Game.Run(commands);
	}

	public static string Run(string commands) => Game.Run(commands);

	public static GameObject Find(string name) => GameObject.Find(name);
}
