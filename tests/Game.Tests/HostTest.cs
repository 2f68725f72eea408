using System;
using System.IO;
using Host;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>Each test starts the host on a fresh data folder; the engine is one per process, so tests run one at a time.</summary>
	public abstract class HostTest : IDisposable
	{
		protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		readonly string[] settings = { "GAME_DATA_DIR", "WEIBO_USER_ID", "WEIBO_TOKEN", "BOARD_VERSION", "BOARD_VERSION_FORCE", "BOARD_SERVER", "DEVICE_HIGH_SPEED", "SCREEN_WIDTH", "SCREEN_HEIGHT" };

		protected HostTest()
		{
			foreach (string s in settings) Environment.SetEnvironmentVariable(s, null);
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
			Environment.SetEnvironmentVariable("GAME_SHOW_ERRORS", "0");
		}

		protected static void Set(string name, string value) { Environment.SetEnvironmentVariable(name, value); }
		protected string Start() { return GameHost.Start(); }
		protected string Do(string command) { return GameHost.Execute(command); }
		protected static GameObject Find(string path) { return GameHost.FindPath(path); }

		public void Dispose()
		{
			GameHost.Stop();
			foreach (string s in settings) Environment.SetEnvironmentVariable(s, null);
			try { Directory.Delete(DataDir, true); } catch (IOException) { }
		}
	}
}
