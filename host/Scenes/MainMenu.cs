// Scene 0, MainMenu: built in code with what LevelManager and the persistent services look up.
// Layers: 8 the main UI, 9 the dialog box, 10 the friends/help screens (prefabs bring their own
// UI camera), 11 the waiting mask. Names are those the scripts use (GameObject.Find,
// Tools.GetChildByName, inspector fields).
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class MainMenuScene
	{
		public const int UiLayer = 8, DialogLayer = 9, FriendsLayer = 10, MaskLayer = 11;

		public static void Build()
		{
			// ---- persistent services (each keeps the first copy and survives scene loads)
			Kit.Obj("PluginInterface").Add<PluginInterface>()   // the device stand-in answers this name
				.gameObject.Add<StoreCallback>();   // the App Store listener: its flags are polled in scene 3, so it stays with the persistent services
			Kit.Obj("WeiboBoardController").Add<WeiboBoardController>();
			Kit.Obj("LoadingScript").Add<LoadingScript>();
			Kit.Obj("AutoGCController").Add<AutoGCController>();
			Kit.Obj("Utils").Add<Utils>();
			GameObject mask = Kit.Obj("WaitingMask");
			mask.layer = MaskLayer;
			mask.Add<UIRoot>();
			mask.Add<AutoGCExcept>();   // kept through AutoGCController.GC
			Kit.Label(mask, "WaitingLbl", "Please wait...");
			mask.Add<WaitingMaskController>();

			// ---- main camera with the two sound sources (LevelManager.InitSound/PlaySound)
			GameObject cam = Kit.Obj("Main Camera", null, 0, 0, -10);
			cam.tag = "MainCamera";
			cam.Add<Camera>(c => { c.fieldOfView = 60; c.cullingMask = 1; c.depth = -1; });
			Kit.Obj("undersaySound", cam).Add<AudioSource>(a => a.playOnAwake = false);
			Kit.Obj("BgSound", cam).Add<AudioSource>(a => { a.loop = true; a.clip = new AudioClip { name = "bg_music" }; });

			GameObject lmObj = Kit.Obj("LevelManager");
			LevelManager lm = lmObj.Add<LevelManager>();

			// ---- main UI root
			GameObject root = Kit.UIRoot("UI Root", UiLayer, out GameObject uiCam, 1);
			lm.uiCameraObj = uiCam;
			lm.telecomUICameraObj = null;   // optional (null-checked); the help screen brings its own camera

			GameObject title = Kit.Sprite(uiCam, "BgTitle", "title_logo", 0, 180).gameObject;
			lm.bgTitleList = new List<GameObject> { title };
			lm.btn91Obj = Anim(Kit.Button(uiCam, "Btn91", lmObj, "OnClick91Btn", 320, 200));
			Kit.Label(lm.btn91Obj, "Label", "Forum");

			// main menu: the two animated halves with the mode buttons and the page buttons
			GameObject menu = Kit.Obj("MainMenuUI", uiCam);
			lm.mainMenuUI = menu;
			GameObject top = Kit.Obj("TopAnime", menu, 0, 60);
			top.Add<Animation>(a => a.clipNames.Add("2"));
			lm.mainMenuUITopAnime = top;
			MenuButton(top, "LevelModeBtn", lmObj, "OnClickLevelMode", "Level Mode", 0, 40);
			MenuButton(top, "ChallengeBtn", lmObj, "OnClickChallenge", "Challenge", 0, -40);
			GameObject bottom = Kit.Obj("BottomAnime", menu, 0, -120);
			bottom.Add<Animation>(a => a.clipNames.Add("2"));
			lm.mainMenuUIBottomAnime = bottom;
			MenuButton(bottom, "ResultListBtn", lmObj, "OnClickResultList", "Achievements", -240, 0);
			MenuButton(bottom, "ShopBtn", lmObj, "OnClickShop", "Shop", -80, 0);
			MenuButton(bottom, "HelpBtn", lmObj, "OnClickHelp", "Help", 80, 0);
			MenuButton(bottom, "AboutBtn", lmObj, "OnClickAbout", "About", 240, 0);

			// the telecom build's extra menu: kept hidden by LevelManager (telecomUIFlag is false)
			lm.telecomUI = Kit.Obj("TelecomUI", uiCam, 0, -200);
			MenuButton(lm.telecomUI, "MoreBtn", lmObj, "OnClickMore", "More Games", 0, 0);
			lm.telecomUI.Hidden();

			// leaderboard button with its intro, idle and press clips
			GameObject board = Kit.Button(uiCam, "LeaderBoardBtn", lmObj, "OnClickLeaderboardList", 320, -200);
			board.Add<Animation>(a => { a.clipNames.Add("Button_JiangBei_1"); a.clipNames.Add("Button_JiangBei_2"); a.clipNames.Add("button"); });
			Kit.Label(board, "Label", "Leaderboards");
			lm.leaderBoardBtn = board;

			// world row: six world buttons, 500 apart, scrolled by dragging
			lm.unlocktitileLbl = Kit.Label(uiCam, "UnlockTitleLbl", "This world is locked: get all 18 stars of the world before it, or unlock it.", 0, 180).gameObject;
			GameObject big = Kit.Obj("BigLevelUI", uiCam);
			lm.bigLevelUI = big;
			GameObject row = Kit.Obj("LevelUIPanel", big);
			row.Add<UIPanel>();
			lm.btnList = new List<GameObject>();
			for (int w = 1; w <= 6; w++)
			{
				GameObject b = Kit.Button(row, "level" + w + "Btn", lmObj, "OnClickLevel" + w, (w - 1) * 500, 0, 300, 300);
				Kit.Label(b, "NameLbl", "World " + w, 0, 120);
				Kit.Label(b, "StarNumLbl", "0/18", 0, -120);
				Kit.Sliced(b, "Background", "UI_select_illustration" + w);
				if (w > 1)
				{
					Kit.Label(Kit.Sprite(b, "LockObj", "lock").gameObject, "Label", "Locked");
					GameObject lock2 = Kit.Obj("LockObj2", b, 0, -80, -1);
					GameObject one = Kit.Button(lock2, "unlock1", lmObj, "OnClickUnlockLevelOne", -80, 0);
					one.Add<PayItem>(p => p.payId = w.ToString());
					Kit.Label(one, "Label", "Unlock");
					GameObject all = Kit.Button(lock2, "unlockall", lmObj, "OnClickUnlockAllLevel", 80, 0);
					Kit.Label(all, "Label", "Unlock all");
				}
				lm.btnList.Add(b);
			}
			GameObject atlas = Kit.Obj("BigLevelAtlas");
			lm.bigLevelAtlas = atlas.Add<UIAtlas>();

			// stage screen: six stage buttons with stars, best score and the lock sprite
			GameObject small = Kit.Obj("SmallLevelUI", uiCam);
			lm.smallLevelUI = small;
			lm.smallBtnList = new List<GameObject>();
			for (int s = 1; s <= 6; s++)
			{
				GameObject b = Anim(Kit.Button(small, "SmallLevel" + s + "Btn", lmObj, "OnClickSmallLevel" + s, ((s - 1) % 3 - 1) * 200, s <= 3 ? 90 : -90, 150, 150));
				Kit.Sliced(b, "Background", "select_stage_locked");
				GameObject stars = Kit.Obj("StarCountObj", b, 0, -50);
				for (int i = 1; i <= 3; i++) Kit.Sprite(stars, "Star" + i, "select_stage_star", (i - 2) * 40, 0);
				Kit.Label(b, "ScoreLbl", "", 0, -80);
				Kit.Label(b, "StageLbl", "Stage " + s, 0, 40);
				lm.smallBtnList.Add(b);
			}

			// the back button of the world row and the stage screen
			lm.backBtnUI = Kit.Obj("BackBtnUI", uiCam, -320, -200);
			Kit.Label(Anim(Kit.Button(lm.backBtnUI, "BackBtn", lmObj, "OnClickGoBack")), "Label", "Back");

			// ---- dialog box: its own root; ShowPayDialog reaches the panel by Camera/DialogBoxAnchor/Panel
			GameObject dlgRoot = Kit.UIRoot("DialogBoxUI", DialogLayer, out GameObject dlgCam, 2);
			lm.dialogBoxUI = dlgRoot;
			GameObject panel = Kit.Obj("Panel", Kit.Obj("DialogBoxAnchor", dlgCam));
			panel.Add<UIPanel>();
			lm.dialogBoxPanelObj = panel;
			GameObject dialog = Kit.Obj("DialogObj", panel);
			Kit.Label(Anim(Kit.Button(dialog, "ContinueBtnObj", lmObj, "OnClickDialogYes", -150, -100)), "Label", "Yes");
			Kit.Label(Anim(Kit.Button(dialog, "NewGameBtnObj", lmObj, "OnClickDialogNo", 0, -100)), "Label", "No");
			Kit.Label(Anim(Kit.Button(dialog, "CancelBtnObj", lmObj, "OnClickCancelBtn", 150, -100)), "Label", "Cancel");
			Kit.Label(Anim(Kit.Button(dialog, "ConfirmBtnObj", lmObj, "OnClickDialogConfirm", 0, -100)), "Label", "OK");
			Kit.Label(dialog, "DialogNotice", "", 0, 50);
			// the dialog texts held by the scene; their labels are never drawn (the text is copied to DialogNotice)
			GameObject notices = Kit.Obj("LBLNoticeObj", dialog);
			string[,] texts = {
				{ "LBL2", "Play the tutorial again before stage 1?" },
				{ "LBL3", "No network connection. Please check your network and try again." },
				{ "LBL4", "Unlock the full level mode?" },
				{ "LBL5", "Unlock the full challenge mode?" },
				{ "LBL6", "Quit the game?" },
				{ "LBL8", "A new version is available. Download it now?" },
				{ "LBL10_will_del", "Continue the challenge from where you stopped?" },
				{ "LBL11_will_del", "Unlock the full game to go on after the tutorial?" },
				{ "LBL12", "No SD card found. Insert an SD card to save your progress." },
				{ "LBL13", "The payment component is missing. Please reinstall the game." } };
			for (int i = 0; i < texts.GetLength(0); i++)
				Kit.Label(notices, texts[i, 0], texts[i, 1]).enabled = false;

			// ---- the friends-challenge and help/about screens are put under this root (layer 10)
			GameObject friends = Kit.Obj("ChallengeFriendsUI");
			friends.layer = FriendsLayer;
			friends.Add<UIRoot>();
			lm.challengeFriendsUI = friends;

			// ---- sounds, default friends for the challenge board, unused fields
			lm.clickBtnSound = new AudioClip { name = "click" };
			lm.showDialogBoxSound = new AudioClip { name = "dialog" };
			lm.noSameColorSound = new AudioClip { name = "no" };
			lm.friendsDefaultNameList = new List<string> { "Xiao Ming", "Xiao Hong", "Da Wei", "Li Lei", "Han Meimei" };
			lm.friendsDefaultMtPhotoList = new List<Material>();
			for (int i = 1; i <= 5; i++) lm.friendsDefaultMtPhotoList.Add(new Material { name = "default_photo" + i });
			lm.textList = new List<GameObject>();
			Behaviours.MainMenu();
		}

		/// <summary>A button with a label and the short press animation its handler waits for.</summary>
		static GameObject MenuButton(GameObject parent, string name, GameObject target, string function, string caption, float x, float y)
		{
			GameObject b = Anim(Kit.Button(parent, name, target, function, x, y, 150, 70));
			Kit.Label(b, "Label", caption);
			return b;
		}

		/// <summary>Adds the press animation (a blank clip of 0.3 s) that handlers play and wait for.</summary>
		public static GameObject Anim(GameObject go)
		{
			Animation a = go.GetComponent<Animation>() ?? go.Add<Animation>();
			a.AddClip(new AnimationClip { name = "default", length = 0.3f }, "default");
			return go;
		}
	}
}
