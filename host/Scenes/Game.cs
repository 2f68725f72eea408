// Scenes 1 FireMan_Day and 2 FireMan_Night: built in code with what FireMan, CubeService,
// PropService and the scripts they add look up. The two differ only in their (blank) art.
// The board itself is built by CubeService from the stage's map; this scene holds the main
// camera (tag MainCamera, perspective, outside the cylinder, with its BgSound/undersaySound
// sources), the smog, FireMan with its inspector values, the HUD under one UI camera (layer 8)
// and the dialogs under a second UI camera (layer 9): FireMan's LockScreen zeroes the HUD
// camera's event mask while a dialog is open, so the dialog's buttons must be on another camera.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Builds the whole game scene in one call and leaves only the widgets listed at the end
	/// hidden. The helpers below are private to it.
	/// </summary>
	public static class GameScene
	{
		public static void Build(bool night)
		{
			// The one input that changes the art: the same `time` suffix picks both the looping
			// music clip ("bg_day" or "bg_night") and the sky object's name, while `night` itself
			// only changes FireMan's sceneName further down.
			string time = night ? "night" : "day";

			// Main camera, where the intro move ends (distance 14, height 2.4, looking at y 5).
			GameObject cam = Kit.Obj("Main Camera", null, 0, 2.4f, -14f);
			cam.tag = "MainCamera";
			// The mask clears exactly the UI and dialog layer bits and keeps every other layer.
			// This stops the perspective camera from drawing the HUD and the dialogs a second
			// time, since each has its own UI camera.
			cam.Add<Camera>(c => { c.fieldOfView = 60; c.nearClipPlane = 0.3f; c.farClipPlane = 1000; c.cullingMask = ~((1 << Prefabs.UILayer) | (1 << Prefabs.DialogLayer)); });
			cam.Add<AudioListener>();
			// Aims from (0, 2.4, -14) at (0, 5, 0), so the view tilts slightly upward toward the
			// middle of the tower.
			cam.transform.LookAt(new Vector3(0, 5, 0));
			// Only BgSound gets a clip here, and it loops. undersaySound, on the next line, is
			// left without a clip, so whatever plays through it has to supply one.
			Kit.Obj("BgSound", cam).Add<AudioSource>(a => { a.clip = Clip("bg_" + time); a.loop = true; });
			Kit.Obj("undersaySound", cam).Add<AudioSource>();

			// Scenery: the sky box and the smog layers, moving from the start at the speeds FireMan's
			// SmogStartMove gives them when continue restarts them after a pause.
			Kit.Obj("Background_" + time).Add<MeshRenderer>();
			GameObject smog = Kit.Obj("smogEffectObj");
			// One speed per smog layer. The array length must match the loop bound of 4 below, or
			// the index i - 1 runs past the end.
			float[] smogSpeedY = { -0.1f, -0.4f, 0.3f, 0.2f };
			// Layer i sits at height i and takes smogSpeedY[i - 1]: piaomiao1 is at y 1 scrolling
			// at -0.1, and piaomiao4 is at y 4 scrolling at 0.2.
			for (int i = 1; i <= 4; i++) Kit.Obj("piaomiao" + i, smog, 0, i, 0).Add<MeshRenderer>().gameObject.Add<SmogMoving>(m => m.scrollSpeedY = smogSpeedY[i - 1]);

			// HUD.
			GameObject ui = Kit.UIRoot("UI Root", Prefabs.UILayer, out GameObject uiCam, 1);
			ui.transform.localPosition = new Vector3(1000, 0, 0); // away from the board, whose taps ray through the scene
			// FireMan's object is created before any button because every button names it as its
			// message target. Its FireMan component is only added at the end, once every widget it
			// is given exists.
			GameObject fm = Kit.Obj("FireMan");

			GameObject topLeft = Kit.Obj("TopLeft", uiCam, -300, 200);
			UILabel levelLbl = Kit.Label(topLeft, "LevelLabel", "", 0, 0);
			UILabel scoreLbl = Kit.Label(topLeft, "ScoreLabel", "0", 0, -30);

			GameObject propBar = Kit.Obj("PropBar", uiCam, -340, 0); // at the side: a tap on a cube must not land on a button
			// The four prop buttons sit 90 apart, centred on the bar (135, 45, -45, -135). The out
			// values are kept so the background sprites and count labels can be handed to FireMan.
			GameObject bombOne = PropButton(propBar, "BombOneBtn", fm, "OnClickBomb", 135, "ingame_item1", out GameObject bombOneBg, out UILabel bombLbl);
			GameObject bombNine = PropButton(propBar, "StarNineBtn", fm, "OnClickStarNine", 45, "ingame_item2", out GameObject bombNineBg, out UILabel starLbl);
			GameObject bombLayer = PropButton(propBar, "FlameLayerBtn", fm, "OnClickFlameLayer", -45, "ingame_item3", out GameObject bombLayerBg, out UILabel flameLbl);
			GameObject bombColumn = PropButton(propBar, "LightningColumnBtn", fm, "OnClickLightningColumn", -135, "ingame_item4", out GameObject bombColumnBg, out UILabel lightningLbl);

			GameObject rightTop = Kit.Obj("RightTop", uiCam, 340, 200);
			// Sixty-by-sixty pause button in the top-right group; its press goes to OnClickPaused
			// on FireMan's object.
			Kit.Sliced(Kit.Button(rightTop, "PauseBtn", fm, "OnClickPaused", 0, 0, 60, 60), "Background", "ingame_pause");

			// Pause menu: the button column ContinueBtnList slides in, and the pause backdrop.
			GameObject cont1 = Kit.Obj("ContinueGame1", uiCam);
			// The pause column sits 300 to the right inside cont1's Panel. Its four buttons below
			// are placed 60 apart at y 90, 30, -30 and -90.
			GameObject contBtns = Kit.Obj("ContinueBtnObj", Kit.Obj("Panel", cont1), 300, 0);
			Kit.Label(Kit.Button(contBtns, "continueBtn", fm, "OnClickContinue", 60, 90, 160, 50), "Label", "Continue");
			Kit.Label(Kit.Button(contBtns, "restartBtn", fm, "OnClickRestart", 60, 30, 160, 50), "Label", "Restart");
			GameObject sfb = Kit.Button(contBtns, "sfbBtn", fm, "OnClickSound", 60, -30, 160, 50);
			// The sound button's background is kept separately because FireMan is given it
			// together with the on and off textures so it can change the icon.
			GameObject soundBg = Kit.Sliced(sfb, "Background", "ingame_SFXon").gameObject;
			Kit.Label(sfb, "Label", "Sound");
			Kit.Label(Kit.Button(contBtns, "menuBtn", fm, "OnClickGoMainMenu", 60, -90, 160, 50), "Label", "Main menu");
			GameObject cont2 = Kit.Obj("ContinueGame2", uiCam);
			Kit.Sliced(Kit.Obj("Panel", cont2), "PauseMask", "ingame_mask");
			// Reaches the Panel made on the line above by its name and puts the title 150 above
			// the centre of the backdrop.
			Kit.Label(cont2.At("Panel"), "PauseTitle", "PAUSED", 0, 150);

			GameObject combo = Kit.Obj("ComboUIPanel", uiCam, 0, 150);
			// The combo holder gets its own UIPanel and is handed to FireMan as comboUIPanel. It
			// is not in the list hidden at the end.
			combo.Add<UIPanel>();

			// Achievement bar: "ChengJiu" plays chengjiu_logo<bgId> with the achievement's name.
			GameObject achBar = Kit.Obj("AchievementBar", uiCam, 0, 120);
			GameObject cj = Kit.Obj("ChengJiu", achBar);
			// All three logo clips are registered on the one Animation, so any of the three can be
			// played by name.
			Prefabs.Clips(cj.Add<Animation>(), "chengjiu_logo1", "chengjiu_logo2", "chengjiu_logo3");
			GameObject cjg = Kit.Obj("ChengJIu_G", cj);
			Kit.Label(cjg, "Label");
			Kit.Sprite(cjg, "AchievementSprite", "achievementLogo1", -80, 2);

			// Result screens.
			GameObject passLevel = Kit.Obj("PassLevelLevelModeUI", uiCam);
			GameObject plPanel = Kit.Obj("Panel", passLevel);
			Kit.Label(plPanel, "Title", "STAGE CLEAR", 0, 180);
			UILabel levelModeScore = Kit.Label(plPanel, "ScoreLbl", "", 0, 120);
			GameObject plInfo = Kit.Obj("mainPanelInfo", plPanel);
			Kit.Label(Kit.Obj("HighScoreBar", plInfo, -140, 93), "Lbl_HighScore", "", 0, 0);
			// The button row sits 338 up inside mainPanelInfo, so a button placed at y -560 ends
			// up at 338 - 560 = -222 relative to mainPanelInfo.
			GameObject plBtns = Kit.Obj("BtnListObj", plInfo, 0, 338);
			ResultButton(plBtns, "nextLevelBtnObj", fm, "OnClickNextLevel", "Next", -250, -560);
			ResultButton(plBtns, "menuLevelBtnObj", fm, "OnClickGoMainMenuOfLevelModePassLevel", "Menu", -80, -560);
			ResultButton(plBtns, "retryLevelBtnObj", fm, "OnClickRestartOfLevelModePassLevel", "Retry", 90, -560);
			// The share button is the fourth in the row, 170 to the right of Retry.
			TwitterButton(plBtns, fm, 260, -560);

			GameObject passDare = Kit.Obj("PassLevelDareModeUI", uiCam);
			GameObject pdPanel = Kit.Obj("Panel", passDare);
			Kit.Label(pdPanel, "Title", "LEVEL CLEAR", 0, 180);
			UILabel dareModeScore = Kit.Label(pdPanel, "ScoreLbl", "", 0, 120);
			GameObject pdRecord = Kit.Obj("record", pdPanel);
			Kit.Label(pdRecord, "Lbl_HighScore", "", -100, 60);
			Kit.Label(pdRecord, "Lbl_HighLevel", "", 100, 60);
			GameObject pdInfo = Kit.Obj("mainPanelInfo", pdPanel);
			Kit.Label(pdInfo, "Lbl_Coins", "", -100, 0);
			Kit.Label(pdInfo, "Lbl_Level", "", 100, 0);
			GameObject pdBtns = Kit.Obj("BtnListObj", pdInfo);
			// Here the row has no offset of its own, so the three buttons sit 160 apart at y -150
			// directly under mainPanelInfo.
			ResultButton(pdBtns, "nextLevelBtnObj", fm, "OnClickNextLevel", "Next", -160, -150);
			ResultButton(pdBtns, "menuLevelBtnObj", fm, "OnClickGoMainMenuOfPassDareModeLevel", "Menu", 0, -150);
			ResultButton(pdBtns, "retryLevelBtnObj", fm, "OnClickDareModeRestartBtn", "Retry", 160, -150);

			GameObject overLevel = Kit.Obj("GameOverLevelModeUI", uiCam);
			GameObject olPanel = Kit.Obj("Panel", overLevel);
			Kit.Label(olPanel, "Title", "GAME OVER", 0, 180);
			UILabel overLevelScore = Kit.Label(olPanel, "ScoreLbl", "", 0, 120);
			GameObject olBtns = Kit.Obj("BtnListObj", Kit.Obj("mainPanelInfo", olPanel));
			// Retry on this screen sends the same message as Retry on the level-mode clear screen,
			// OnClickRestartOfLevelModePassLevel.
			ResultButton(olBtns, "retryLevelBtnObj", fm, "OnClickRestartOfLevelModePassLevel", "Retry", -90, -620);
			ResultButton(olBtns, "menuLevelBtnObj", fm, "OnClickDirectGoMainMenu", "Menu", 90, -620);

			GameObject overDare = Kit.Obj("GameOverDareModeUI", uiCam);
			GameObject odPanel = Kit.Obj("Panel", overDare);
			Kit.Label(odPanel, "Title", "GAME OVER", 0, 180);
			UILabel overDareScore = Kit.Label(odPanel, "ScoreLbl", "", 0, 120);
			// Unlike the clear screen, where the record labels are direct children of "record",
			// these two labels sit one level deeper under record/moveInfo.
			GameObject odMove = Kit.Obj("moveInfo", Kit.Obj("record", odPanel));
			Kit.Label(odMove, "Lbl_HighScore", "", -100, 60);
			Kit.Label(odMove, "Lbl_HighLevel", "", 100, 60);
			GameObject odInfo = Kit.Obj("mainPanelInfo", odPanel);
			Kit.Label(odInfo, "Lbl_Coins", "", -100, 0);
			Kit.Label(odInfo, "Lbl_Level", "", 100, 0);
			Kit.Sprite(odInfo, "NoviceGuideObj", "noviceguide_relive", -200, -60);
			GameObject odBtns = Kit.Obj("BtnListObj", odInfo);
			// Four buttons 160 apart and centred: Relive -240, Retry -80, Menu 80, Rank 240. The
			// share button goes on its own row below them at y -220.
			ResultButton(odBtns, "reliveBtnObj", fm, "OnClickRelive", "Relive", -240, -150);
			ResultButton(odBtns, "retryLevelBtnObj", fm, "OnClickRestartOfDareModeGameOver", "Retry", -80, -150);
			ResultButton(odBtns, "menuLevelBtnObj", fm, "OnClickDareModeGameOverGoMainMenu", "Menu", 80, -150);
			ResultButton(odBtns, "LeaderBoardBtnObj", fm, "OnClickLeaderBoard", "Rank", 240, -150);
			TwitterButton(odBtns, fm, 0, -220);

			// Novice guide: the mask over the HUD; Tools.ShowNoviceGuide adds each step's hand pointer.
			GameObject guide = Kit.Obj("NoviceGuidePanel", uiCam);
			Kit.Sliced(Kit.Obj("Panel", guide), "NoviceGuideMask", "noviceguide_mask");

			// Dialogs on their own camera.
			GameObject dlgRoot = Kit.UIRoot("UI Root Dialog", Prefabs.DialogLayer, out GameObject dlgCam, 2);
			// The dialog root is moved to x 2000, apart from the HUD root at x 1000 and from the
			// board at the origin.
			dlgRoot.transform.localPosition = new Vector3(2000, 0, 0);
			GameObject anchor = Kit.Obj("DialogAnchor", dlgCam);
			GameObject panel = Kit.Obj("Panel", anchor);
			panel.Add<UIPanel>();
			Kit.Sliced(panel, "dialogBoxMaskSprite", "dialog_mask");
			Kit.Label(panel, "DialogLBLObj", "", 0, 120);
			GameObject dialog = Kit.Obj("DialogObj", panel);
			Kit.Sliced(dialog, "DialogBg", "dialog_bg");
			Kit.Label(dialog, "LBLNotice", "", 0, 40);
			// All three dialog buttons are built and stay active here. Cancel and OK sit at ±90,
			// and Confirm sits alone in the middle at the same height.
			ResultButton(dialog, "ButtonCancelObj", fm, "OnClickDialogCancel", "Cancel", -90, -60);
			ResultButton(dialog, "ButtonOkObj", fm, "OnClickDialogOK", "OK", 90, -60);
			ResultButton(dialog, "ConfirmBtnObj", fm, "OnClickConfirm", "OK", 0, -60);

			// The texts of FireMan's own dialogs (read from these hidden labels).
			GameObject notice = Kit.Obj("DialogNotice", dlgCam);
			// Entry 0 is never used and the loop starts at 1, so the label named "lbl" + i holds
			// texts[i]. Empty entries such as index 12 still get a label, which keeps every later
			// name in line with its index. The 17 entries give labels lbl1 to lbl16.
			string[] texts =
			{
				"", "Restart this stage? The points of this stage will be lost.", "Leave the game and go back to the main menu?",
				"Restart this level from level 1?", "Use a relive prop to play this level again?", "Go back to the main menu? This run is saved.",
				"Go back to the main menu?", "No network connection.", "The Weibo share did not go through.", "Shared to Weibo!",
				"Unlock the full game?", "Unlock the full game?", "", "Pay 50?", "Pay 100?", "Buy 60 coins?", "Buy 200 coins?",
			};
			for (int i = 1; i < texts.Length; i++) Kit.Label(notice, "lbl" + i, texts[i]);

			GameObject share = Kit.Obj("ShareDialog", dlgCam);
			GameObject sharePanel = Kit.Obj("Panel", share);
			UILabel shareText = Kit.Label(sharePanel, "ShareTextLbl", "", 0, 60);
			ResultButton(sharePanel, "ShareOkBtn", fm, "OnClickShareTwitterOK", "Share", 90, -60);
			ResultButton(sharePanel, "ShareCancelBtn", fm, "OnClickCancelShareTwitter", "Cancel", -90, -60);
			// The share component gets its text label and its own dialog root. Its remaining
			// fields are left to Kit.ShareTexts.
			share.Add<ScoreEndWeiBoShare>(s =>
			{
				s.lblShareText = shareText;
				s.shareTwitterDialogUI = share;
				Kit.ShareTexts(s);
			});

			// FireMan is added last, and the lambda fills its inspector fields from the objects
			// and locals built above.
			fm.Add<FireMan>(f =>
			{
				f.destroyList = new List<GameObject>();
				f.sceneName = night ? "FireMan_Night" : "FireMan_Day";
				f.comboUIPanel = combo;
				f.pullCubeEffectObj = Asset("pullCubeEffect");
				f.bombNineEffectObj = Asset("bombNineEffect");
				f.bombOffColEffectObj = Asset("bombOffColEffect");
				f.lightningEffectObj = Asset("lightningEffect");
				f.smogEffectObj = smog;
				f.role_PrefabList = new List<Object>();
				// One role prefab per entry of Prefabs.RoleNames, in that order, each loaded as
				// "fireman/role_" + name.
				foreach (string n in Prefabs.RoleNames) f.role_PrefabList.Add(Asset("role_" + n));
				f.levelLabel = levelLbl; f.scoreLabel = scoreLbl;
				f.bombLabel = bombLbl; f.starLabel = starLbl; f.flameLabel = flameLbl; f.lightningLabel = lightningLbl;
				f.materialDefine = new List<Material>();
				// Five materials in a fixed order: red, yellow, blue, green, ice. Each is new and
				// carries only a name.
				foreach (string c in new[] { "red", "yellow", "blue", "green", "ice" }) f.materialDefine.Add(new Material { name = "cube_" + c });
				f.mergeEffectList = new List<GameObject> { Asset("mergeEffect1"), Asset("mergeEffect2") };
				// Each prop gets its idle and "_on" texture, paired with the sprite its button was
				// built with: lightning with item4, fire with item3, the 3x3 bomb with item2, and
				// the single bomb with item1.
				f.lightningImg = Tex("ingame_item4"); f.lightningImgEd = Tex("ingame_item4_on");
				f.fireImg = Tex("ingame_item3"); f.fireImgEd = Tex("ingame_item3_on");
				f.bomb3x3Img = Tex("ingame_item2"); f.bomb3x3ImgEd = Tex("ingame_item2_on");
				f.bomb1Img = Tex("ingame_item1"); f.bomb1ImgEd = Tex("ingame_item1_on");
				f.bombOneBg = bombOneBg; f.bombNineBg = bombNineBg; f.bombLayerBg = bombLayerBg; f.bombColumnBg = bombColumnBg;
				f.bombOneBtnObj = bombOne; f.bombNineBtnObj = bombNine; f.bombLayerBtnObj = bombLayer; f.bombColumnBtnObj = bombColumn;
				f.scoreImgList = new List<GameObject>();
				// The list position equals the digit in the name, so entry 7 is "score7". The same
				// holds for the num_ materials just below.
				for (int d = 0; d < 10; d++) f.scoreImgList.Add(Asset("score" + d));
				f.comboPicPrefab = Asset("comboPic");
				f.numFontMaterialList = new List<Material>();
				for (int d = 0; d < 10; d++) f.numFontMaterialList.Add(new Material { name = "num_" + d });

				f.PassLevelDareModeUI = passDare; f.PassLevelLevelModeUI = passLevel;
				f.LeveModeHighScoreLbl = levelModeScore; f.DareModeHighScoreLbl = dareModeScore;
				f.GameOverLevelModeLbl = overLevelScore; f.GameOverDareModeLbl = overDareScore;
				f.GameOverLevelModeUI = overLevel; f.GameOverDareModeUI = overDare;
				f.propBarUI = propBar; f.topLeftLbl = topLeft;
				f.continueGame1UI = cont1; f.continueGame2UI = cont2; f.rightTop = rightTop;
				f.soundBgObj = soundBg; f.soundOnImg = Tex("ingame_SFXon"); f.soundOffImg = Tex("ingame_SFXoff");
				f.achievementBar = achBar;

				// Each sound is a named clip from Clip, which loads nothing.
				f.coolSound = Clip("cool"); f.perfectSound = Clip("perfect"); f.fantisticSound = Clip("fantastic");
				f.cubeMerge1Sound = Clip("cubeMerge1"); f.cubeMerge2Sound = Clip("cubeMerge2"); f.destroyCubeSound = Clip("destroyCube");
				f.noSameColorSound = Clip("noSameColor"); f.savedRoleSound = Clip("savedRole");
				f.selectCube1Sound = Clip("selectCube1"); f.selectCube2Sound = Clip("selectCube2"); f.runScoreSound = Clip("runScore");
				f.gameOverSound = Clip("gameOver"); f.levelClearSound = Clip("levelClear"); f.levelStartSound = Clip("levelStart");
				f.bombsSound = Clip("bombs"); f.lightningSound = Clip("lightning"); f.flameSound = Clip("flame");
				f.clickBtnSound = Clip("clickBtn"); f.showDialogBoxSound = Clip("showDialogBox"); f.touchPropSound = Clip("touchProp");
				f.firstStarSound = Clip("firstStar"); f.secondStarSound = Clip("secondStar"); f.thirdStarSound = Clip("thirdStar");

				f.dialogAnchor = anchor; f.dialogNoticeObj = notice; f.uiCameraObj = uiCam;
				f.shareDialogPanelUI = share; f.noviceGuidePanelUI = guide;
				f.NoviceGuide_DianjiPrefabObj = Asset("NoviceGuide_Dianji");
				f.NoviceGuide_UpDownPrefabObj = Asset("NoviceGuide_UpDown");
				f.NoviceGuide_LeftRightPrefabObj = Asset("NoviceGuide_LeftRight");
			});

			// What the scene leaves hidden (FireMan hides and shows these itself from then on).
			foreach (GameObject go in new[] { topLeft, propBar, rightTop, cont1, cont2, achBar, passLevel, passDare, overLevel, overDare, guide, anchor, notice, share })
				go.Hidden();
			// Comes last, so the whole hierarchy and FireMan's fields already exist when it runs.
			Behaviours.Game();
		}

		/// <summary>
		/// Loads from the "fireman/" resource folder. A missing resource gives null, and an asset
		/// that is not a GameObject makes the cast throw.
		/// </summary>
		static GameObject Asset(string name) { return (GameObject)Resources.Load("fireman/" + name); }
		/// <summary>
		/// Both helpers make a new object that carries only the given name and loads no data.
		/// </summary>
		static AudioClip Clip(string name) { return new AudioClip { name = name }; }
		static Texture Tex(string name) { return new Texture { name = name }; }

		/// <summary>A prop button of the status bar: its background sprite and count label.</summary>
		static GameObject PropButton(GameObject bar, string name, GameObject target, string function, float y, string sprite, out GameObject bg, out UILabel count)
		{
			// Eighty-by-eighty button at the bar's x 0 and the given y. Its count label starts at
			// "0", offset 25 right and 25 down toward the corner.
			GameObject b = Kit.Button(bar, name, target, function, 0, y, 80, 80);
			bg = Kit.Sliced(b, "Background", sprite).gameObject;
			count = Kit.Label(b, "CountLbl", "0", 25, -25);
			return b;
		}

		/// <summary>A button whose press plays its animation before FireMan acts (Utils.callbackWhenAnimationStop).</summary>
		static GameObject ResultButton(GameObject parent, string name, GameObject target, string function, string text, float x, float y)
		{
			GameObject b = Kit.Button(parent, name, target, function, x, y, 140, 60);
			Animation a = b.Add<Animation>();
			// The same 0.2 s clip is set as the default and also registered under "button", so it
			// can be played both ways.
			a.clip = new AnimationClip { name = "button", length = 0.2f };
			a.AddClip(a.clip, "button");
			Kit.Label(b, "Label", text);
			return b;
		}

		/// <summary>The Weibo share button of a result screen: TritterBtnObj/TritterBtn/{Background, U350}.</summary>
		static void TwitterButton(GameObject btnList, GameObject target, float x, float y)
		{
			GameObject holder = Kit.Obj("TritterBtnObj", btnList, x, y);
			// The holder takes the row position and the button sits at the holder's origin.
			// UIButton is added on top of what Kit.Button puts on the object.
			GameObject b = Kit.Button(holder, "TritterBtn", target, "OnClickTwitter", 0, 0, 115, 114);
			b.Add<UIButton>();
			Animation a = b.Add<Animation>();
			a.AddClip(new AnimationClip { name = "button", length = 0.2f }, "button");
			// Alongside the 0.2 s press clip, a 0.5 s "twitter_anim" clip is registered by name.
			a.AddClip(new AnimationClip { name = "twitter_anim", length = 0.5f }, "twitter_anim");
			Kit.Sprite(b, "Background", "ingame_sina");
			// The badge sprite is offset 30 right and 40 up from the centre of the share icon.
			Kit.Sprite(b, "U350", "ingame_350", 30, 40);
		}
	}
}
