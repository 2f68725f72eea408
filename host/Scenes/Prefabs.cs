// The prefabs the game loads through Resources.Load whose children or components it reads;
// any other path gives a blank placeholder.
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		public static void Register()
		{
			RegisterGame();
			RegisterMainMenu();
			RegisterAchievement();
		}

		/// <summary>Builds a prefab tree and registers it for Resources.Load(path).</summary>
		public static GameObject Make(string path, System.Func<GameObject> build)
		{
			return Engine.Build(() => Engine.MakePrefab(path, build()));
		}
	}
}
