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
		static readonly System.Collections.Generic.List<string> settings = new System.Collections.Generic.List<string>();

		// One free port for the board server of this test run.
		static readonly string port = FreePort();
		static string FreePort()
		{
			var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			l.Start();
			int p = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return p.ToString();
		}

		protected HostTest()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
			Environment.SetEnvironmentVariable("GAME_SHOW_ERRORS", "0");
			Environment.SetEnvironmentVariable("BOARD_PORT", port);
		}

		/// <summary>A setting for this test only (cleared when it ends).</summary>
		protected static void Set(string name, string value) { settings.Add(name); Environment.SetEnvironmentVariable(name, value); }
		protected string Start() { return GameHost.Start(); }
		/// <summary>Runs commands one after another; returns what the last printed.</summary>
		protected string Do(params string[] commands) { string r = null; foreach (string c in commands) r = GameHost.Execute(c); return r; }
		protected static GameObject Find(string path) { return GameHost.FindPath(path); }

		public void Dispose()
		{
			GameHost.Stop();
			foreach (string s in settings) Environment.SetEnvironmentVariable(s, null);
			settings.Clear();
			try { Directory.Delete(DataDir, true); } catch (IOException) { }
		}
	}
}
