// Prefabs used by the MainMenu scene's scripts: the help/about page (publicPrefabs/TelecomUI) and
// the friends-challenge screen (publicPrefabs/CH_FriendsUI). Each is a UI camera on layer 10 that
// LevelManager puts under ChallengeFriendsUI; button targets are set by LevelManager.
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static void RegisterMainMenu()
		{
			Make("publicPrefabs/TelecomUI", () =>
			{
				GameObject root = MenuCameraRoot("TelecomUI");
				Kit.Label(Kit.Obj("Panel", Kit.Obj("SelfAnchor", root)), "Label", "", -230, 100);
				Kit.Sprite(Kit.Obj("Panel", Kit.Obj("TOPAnchor", root)), "Sprite (CF_UI_F_C)", "helpFont", 0, 200);
				MenuBackButton(root, "OnClickTelecomBack");
				return root;
			});

			Make("publicPrefabs/CH_FriendsUI", () =>
			{
				GameObject root = MenuCameraRoot("CH_FriendsUI");
				// the player's own bar, with the Weibo login button when not logged in
				GameObject self = Kit.Obj("Panel", Kit.Obj("SelfAnchor", root), 0, 190);
				ShowTwitterInfo me = self.Add<ShowTwitterInfo>();
				GameObject logged = Kit.Obj("LoginTwitterObj", self);
				me.lblName = Kit.Label(logged, "LblName", "", -100, 0);
				me.lblLevel = Kit.Label(logged, "LblLevel", "", 50, 0);
				me.lblScore = Kit.Label(logged, "LblScore", "", 200, 0);
				me.userTexture = Kit.Obj("photo", logged, -250, 0).Add<UITexture>();
				GameObject login = Kit.Obj("loginButtonObj", Kit.Obj("NoLoginTwitterObj", self));
				Kit.Label(MainMenuScene.Anim(Kit.Button(login, "loginButton", null, "OnClickLoginTwitter")), "Label", "Log in to Weibo");

				// five friend bars
				GameObject left = Kit.Obj("Panel", Kit.Obj("LeftAnchor", root));
				for (int i = 1; i <= 5; i++)
				{
					GameObject bar = Kit.Obj("Bar" + i, left, 0, 175 - i * 55);
					ShowTwitterInfo info = bar.Add<ShowTwitterInfo>();
					info.lblName = Kit.Label(bar, "LblName", "Friend " + i, -100, 0);
					info.lblLevel = Kit.Label(bar, "LblLevel", "", 50, 0);
					info.lblScore = Kit.Label(bar, "LblScore", "", 200, 0);
					info.userTexture = Kit.Obj("photo", bar, -250, 0).Add<UITexture>();
					GameObject btn = Kit.Button(Kit.Obj("ChallengeBtnObj", bar, 300, 0), "ChallengeBtn", null, "OnClickChallengeFriends");
					btn.Add<BtnAppendInfo>();
					Kit.Label(btn, "Label", "Challenge");
				}

				MenuBackButton(root, "OnClickChallengeFBack");
				GameObject start = Kit.Obj("StartBtnObj", Kit.Obj("Panel", Kit.Obj("RDAnchor", root)), 320, -200);
				Kit.Label(MainMenuScene.Anim(Kit.Button(start, "StartBtn", null, "OnClickStarChallengeMode")), "Label", "Start");

				// the "enjoy online" achievement badge
				GameObject ach = Kit.Obj("AchievementObj", Kit.Obj("Panel", Kit.Obj("TOPAnchor", root)), 300, 190);
				GameObject badge = Kit.Obj("ButtonEnjoyOnline", ach);
				badge.Add<Animation>(a => a.clipNames.Add("chengjiu_logo2"));
				Kit.Label(badge, "Label", "Achievement: Enjoy Online");
				return root;
			});
		}

		/// <summary>A prefab root that is its own UI camera on the friends layer.</summary>
		static GameObject MenuCameraRoot(string name)
		{
			GameObject root = Kit.Obj(name);
			root.layer = MainMenuScene.FriendsLayer;
			return Kit.UICam(root, MainMenuScene.FriendsLayer, 3);
		}

		/// <summary>The bottom-left back button: LDAnchor/Panel/BackBtnObj/backBtn.</summary>
		static void MenuBackButton(GameObject root, string function)
		{
			GameObject obj = Kit.Obj("BackBtnObj", Kit.Obj("Panel", Kit.Obj("LDAnchor", root)), -320, -200);
			Kit.Label(MainMenuScene.Anim(Kit.Button(obj, "backBtn", null, function)), "Label", "Back");
		}
	}
}
