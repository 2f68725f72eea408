// The small behaviour scripts that scene objects and prefabs carry (screen fitting, low-end
// device switches, effects, the debug log overlay), put on the objects the scene builders made,
// found by path. Each scene's Build calls its method last.
// Scripts the game adds itself at run time (SmogMoving, XingXingAnim, the records, the button
// lists, GestureHandler) are not placed here.
using System.Linq;
using UnityEngine;

namespace Host
{
	public static class Behaviours
	{
		/// <summary>The newest root object of that name in the scene (hidden or not).</summary>
		static GameObject Root(string name)
		{
			GameObject go = Engine.SceneObjects().LastOrDefault(g => g.transform.parent == null && g.name == name);
			if (go == null) throw new System.ArgumentException("no root " + name);
			return go;
		}

		static GameObject Prefab(string path) { return (GameObject)Resources.Load(path); }

		/// <summary>Scene 0: the debug log overlay, the main menu's animations and their screen fitting.</summary>
		public static void MainMenu()
		{
			// ScreenLog: the persistent overlay PluginInterface and WeiboBoard log to (a GUIText on its object).
			GameObject log = Kit.Obj("ScreenLog");
			log.Add<GUIText>();
			log.Add<ScreenLog>();

			GameObject cam = Root("UI Root").At("Camera");
			GameObject menu = cam.At("MainMenuUI");
			GameObject top = menu.At("TopAnime"), bottom = menu.At("BottomAnime");
			// The two menu halves keep their height in reference units (960 on 3:2).
			top.Add<AutoSetMainUIAnimaScale>(a => { a.currentHeight = top.transform.localPosition.y; a.sourceCamera = cam.GetComponent<Camera>(); });
			bottom.Add<AutoSetMainUIAnimaScale>(a => { a.currentHeight = bottom.transform.localPosition.y; a.sourceCamera = cam.GetComponent<Camera>(); });
			// The main menu's animated figure (scale 515 at 640x960) stands on the top edge of the upper
			// menu half; its body goes as far below 0 as the lower half's top edge is above. Both loop.
			GameObject anim = Kit.Obj("MainUIAnimation", menu);
			Loop(anim.Add<Animation>(), "mainui_idle");
			anim.Add<MainUIAnimation>(m => { m.referenceForm = top.At("LevelModeBtn").transform; m.sourceCamera = cam.GetComponent<Camera>(); });
			GameObject body = Kit.Obj("MainUIAnimationBody", menu);
			Loop(body.Add<Animation>(), "mainui_body");
			body.Add<MainUIAnimationBody>(m => m.referenceForm = bottom.At("ResultListBtn").transform);
			// The leaderboard button keeps its place at the screen's right edge (640-wide layout).
			GameObject board = cam.At("LeaderBoardBtn");
			board.Add<AutoSetPosSize>(p => { p.pos = board.transform.localPosition; p.size = Vector3.one; p.isSetPosY = true; });
		}

		/// <summary>An animation event: the clip calls function on its object's scripts at a time.</summary>
		static void Event(GameObject go, string clip, string function, float time, float arg = 0)
		{
			var c = new AnimationClip { name = clip, length = Animation.DefaultClipLength };
			c.AddEvent(new AnimationEvent { functionName = function, time = time, floatParameter = arg });
			go.GetComponent<Animation>().AddClip(c, clip);
		}

		static void Loop(Animation a, string clip)
		{
			a.clip = new AnimationClip { name = clip, length = 1f, wrapMode = WrapMode.Loop };
			a.wrapMode = WrapMode.Loop;
		}

		/// <summary>Scenes 1 and 2: skybox and smog switches, masks, prop bar, achievement bar, prefabs.</summary>
		public static void Game()
		{
			// Low-end devices: the camera drops the high-quality sky for a Skybox material; the smog goes.
			GameObject sky = Engine.SceneObjects().Last(g => g.transform.parent == null && g.name.StartsWith("Background_"));
			Root("Main Camera").Add<AutoOnOffComponentByQuality>(a =>
			{
				a.isSkyboxCamera = true;
				a.highQualitySkybox = sky;
				a.lowQualitySkyboxMaterial = new Material { name = sky.name + "_low" };
			});
			Root("smogEffectObj").Add<AutoHideGameObject>();

			GameObject cam = Root("UI Root").At("Camera");
			// The full-screen masks cover the screen plus a margin, whatever its size.
			foreach (GameObject mask in new[] { cam.At("ContinueGame2/Panel/PauseMask"), cam.At("NoviceGuidePanel/Panel/NoviceGuideMask"),
				Root("UI Root Dialog").At("Camera/DialogAnchor/Panel/dialogBoxMaskSprite") })
				mask.Add<AutoSizeOfTexture>(t => t.zoom = AutoSizeOfTexture.ZoomStyle.WidthAndHeight);
			cam.At("PropBar").Add<ChallengePropBtnScale>();
			// The achievement bar drops in, holds 2 s and goes back up.
			GameObject bar = cam.At("AchievementBar");
			bar.Add<AchievementMove>();
			bar.At("ChengJiu").Add<ChengJiu_Effect>(c => c.obj = AchievementEffect());
			for (int i = 1; i <= 3; i++) Event(bar.At("ChengJiu"), "chengjiu_logo" + i, "CJ_Effect", 0.2f);

			// Prefabs (registered once per start): the roles' SOS bubble, the game-over figure's size.
			if (Prefab("publicPrefabs/GameOverAnime").GetComponent<AutoSizePrefab>() != null) return;
			Prefab("publicPrefabs/GameOverAnime").Add<AutoSizePrefab>(a => a.AutoSizeScaleFlag = true);
			GameObject sos = Prefabs.Make("fireman/SOSAnime", () =>
			{
				GameObject s = Kit.Obj("SOSAnime");
				Loop(s.Add<Animation>(), "sos");
				s.Add<DestroySay>(d => d.destroyTime = 3f);
				return s;
			});
			foreach (string n in Prefabs.RoleNames)
			{
				GameObject role = Prefab("fireman/role_" + n);
				role.Add<RoleEvent>(r => { r.roleObj = role; r.sosPrefab = sos; });
				Event(role, "3", "SaySos", 0.5f, 1.2f);  // the waiting role calls for help in one of its idle clips
			}
		}

		/// <summary>The effect ChengJiu_Effect.CJ_Effect spawns; it removes itself after 0.5 s.</summary>
		static GameObject AchievementEffect()
		{
			GameObject fx = Prefab("publicPrefabs/AchievementEffect");
			if (fx.GetComponent<ChengJiu_Effect_Destroy>() == null) fx.Add<ChengJiu_Effect_Destroy>();
			return fx;
		}

		/// <summary>Scene 3: page buttons, the iOS-only Game Center button, achievement pop-ups.</summary>
		public static void Achievement()
		{
			GameObject menu = Root("UI Root (Menu)").At("Camera");
			menu.At("pageBtnAnchor/ButtonPreviousPage").Add<NextPageBtnPos>(p => p.isLeftPos = true);
			menu.At("pageBtnAnchor/ButtonNextPage").Add<NextPageBtnPos>(p => p.isRightPos = true);
			// This is the Android build: the Game Center button is removed (AchievementManager null-checks it).
			menu.At("bottomRightAnchor/GameCenterBtnObj").Add<DestroyGameObjectOfVersion>(d => d.isDestroyAndroidVersion = true);

			GameObject popup = Root("UI Root").At("Camera/achievementUIObj");
			foreach (Transform b in popup.transform)
			{
				b.gameObject.Add<ChengJiu_Effect>(c => c.obj = AchievementEffect());
				Event(b.gameObject, "chengjiu_logo2", "CJ_Effect", 0.2f);
			}
		}
	}
}
