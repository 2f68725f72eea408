// Scene 5, the UI kit example: no scene of the game holds the JalriTo UI kit (modal and scrolling
// panels, the stand-alone leaderboard panel) nor the loose button, fitting, quality and effect
// scripts, and no code of the game calls them; as for a library, this scene holds each on the
// objects its code looks up, with the least caller code that does a screen's part.
// Loaded by the host command `kit`; the game's own scenes never load it.
using UnityEngine;

namespace Host
{
	public static partial class UIKitScene
	{
		public static void Build()
		{
			GameObject root = Kit.UIRoot("UIKit", MainMenuScene.UiLayer, out GameObject cam, 1);
			BuildPanels(root, cam);
			BuildWidgets(root, cam);
		}

		static partial void BuildPanels(GameObject root, GameObject cam);
		static partial void BuildWidgets(GameObject root, GameObject cam);
	}
}
