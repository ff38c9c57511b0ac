// Boots the game through the Host in a fresh save folder for each test; tests run one at a time (the engine stand-in is one world).
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable {
	protected readonly string dir = Path.Combine(Path.GetTempPath(), "gametest_" + Guid.NewGuid().ToString("N"));

	protected GameTest() {
		UnityEngine.Random.InitState(1);
		HostApp.Boot(dir);
	}

	protected static GameMgr Gm { get { return GameMgr.instance; } }

	protected static void Run(params string[] lines) {
		foreach (var l in lines) HostApp.Run(l);
	}

	protected static void Restart(string saveDir) {
		HostApp.Boot(saveDir);
	}

	public void Dispose() {
		EngineLoop.Reset();
		try { Directory.Delete(dir, true); } catch (IOException) { }
	}
}
