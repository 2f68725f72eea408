// Scene 4, the loading scene: built in code with what LoadingScence and LoadingScript look up.
// Its UI root carries AutoGCExcept, since AutoGCController.GC runs while this scene is up and
// LoadingScript then finds "LoadingSprite" to show the progress (loading1..loading5).
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class LoadingScene
	{
		public static void Build()
		{
			GameObject root = Kit.UIRoot("LoadingPage", MainMenuScene.UiLayer, out GameObject cam, 1);
			root.Add<AutoGCExcept>();
			Kit.Sprite(cam, "LoadingSprite", "loading1", 0, -150);
			UILabel tip = Kit.Label(cam, "LoadingNoticeLbl", "", 0, -200);

			// the tips one of which is shown at random; held by the scene (hidden), never drawn themselves
			GameObject tips = Kit.Obj("Tips", cam);
			string[] texts = {
				"Tip: tap a group once to select it, tap it again to clear it.",
				"Tip: the bigger the group you clear, the higher the score.",
				"Tip: drag sideways to turn the tower and find the best group.",
				"Tip: every fire man who reaches the ground is rescued.",
				"Tip: all 18 stars of a world open the next world.",
				"Tip: props clear blocks wherever you aim them." };
			var list = new List<UILabel>();
			for (int i = 0; i < texts.Length; i++)
			{
				list.Add(Kit.Label(tips, "Tip" + (i + 1), texts[i]));
			}
			tips.Hidden();

			LoadingScence ls = Kit.Obj("LoadingScence", cam).Add<LoadingScence>();
			ls.noticeLblList = list;
			ls.loadingNoticeLbl = tip;
		}
	}
}
