namespace JalriTo.Database
{
	/// <summary>
	/// The game's own build values (written from its callers: WeiboBoard, LevelManager).
	/// </summary>
	public class Variables
	{
		/// <summary>Client version, sent at register and compared with the server's latest.</summary>
		public const string VERSION = "1.0.0";

		/// <summary>The board server, on this machine (the host sets the port from BOARD_PORT).</summary>
		public static string WEIBO_BOARD_HOST = "http://127.0.0.1:18080";
	}
}
