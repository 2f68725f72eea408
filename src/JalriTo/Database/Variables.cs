namespace JalriTo.Database
{
	/// <summary>
	/// The game's own build values (written from its callers: WeiboBoard, LevelManager).
	/// </summary>
	public class Variables
	{
		/// <summary>Client version, sent at register and compared with the server's latest.</summary>
		public const string VERSION = "1.0.0";

		/// <summary>The board server, always on this machine: setting BOARD_PORT (default 18080).</summary>
		public static string WEIBO_BOARD_HOST {
			get { return "http://127.0.0.1:" + UnityEngine.Engine.Setting("BOARD_PORT", "18080"); }
		}
	}
}
