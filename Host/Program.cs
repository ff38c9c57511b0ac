// Entry point: boots the game in a save folder and feeds it the commands read from standard input.
using System;
using System.IO;
using UnityEngine;

static class Program {
	static void Main(string[] args) {
		string dir = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SAVE_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "save");
		HostApp.Boot(dir);
		string line;
		while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null && HostApp.Run(line)) {}
	}
}
