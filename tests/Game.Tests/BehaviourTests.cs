using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>J27-J30: screen fitting, low-end switches, effects and the UI framework's parts in the scenes.</summary>
	public class BehaviourTests : HostTest
	{
		static Transform T(string path) { return Find(path).transform; }
		static GameObject Any(string name) { return Engine.SceneObjects().LastOrDefault(g => g.name == name); }
		string PlayStage() { return Do("click LevelModeBtn", "click level1Btn", "click SmallLevel1Btn", "click NewGameBtnObj", "wait 8"); }

		[Fact]
		public void J27_TheMenuIsFittedToTheScreensReferenceHeight()
		{
			// 3:2 uses the 960 reference, 4:3 the 1024 one: the same layout in screen-width units.
			foreach (var s in new[] { new { w = "640", h = "960", y = 60f, scale = 515f, x = 320f }, new { w = "768", h = "1024", y = 64f, scale = 618f, x = 384f } })
			{
				Set("SCREEN_WIDTH", s.w); Set("SCREEN_HEIGHT", s.h);
				Start();
				Assert.Equal(s.y, T("MainMenuUI/TopAnime").localPosition.y, 2);
				Assert.Equal(s.scale, T("MainMenuUI/MainUIAnimation").localScale.x, 1);
				Assert.Equal(s.x, T("LeaderBoardBtn").localPosition.x, 1);
			}
			// the figure stands on the top edge of the upper menu half
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(T("MainMenuUI/TopAnime"));
			Assert.Equal(b.max.y, T("MainMenuUI/MainUIAnimation").localPosition.y, 2);
			PlayStage();
			Assert.Equal(1.2f, T("PropBar").localScale.x, 3);
			Assert.Equal(1524f, Any("NoviceGuideMask").transform.localScale.y, 1); // screen height + 500, in 1024 units
		}

		[Fact]
		public void J28_ASlowDeviceDropsTheSkyAndTheSmogAFastOneKeepsThem()
		{
			foreach (string speed in new[] { "0", "1" })
			{
				Set("DEVICE_HIGH_SPEED", speed);
				Start();
				PlayStage();
				bool slow = speed == "0";
				Assert.Equal(!slow, Engine.SceneObjects().Last(g => g.name.StartsWith("Background_")).activeInHierarchy); // day or night by the clock
				Assert.Equal(!slow, Any("smogEffectObj").activeInHierarchy);
				Assert.Equal(slow, Camera.main.GetComponent<Skybox>() != null);
			}
			// the Android build has no Game Center button
			Start();
			Do("click ShopBtn", "wait 5");
			Assert.Contains("[scene 3", Do("scene"));
			Assert.Null(Any("GameCenterBtnObj"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void J29_RolesIdlePauseSlidesTheButtonsInContinueMovesTheSmog()
		{
			Start();
			PlayStage();
			GameObject role = Engine.SceneObjects().First(g => g.GetComponent<PlayRoleAnim>() != null);
			Assert.True(role.animation.isPlaying);
			Do("click PropBar/BombOneBtn", "tapcube 32", "wait 1", "click RightTop/PauseBtn", "wait 1"); // after the prop guide
			Assert.Equal(-50f, T("ContinueBtnObj/continueBtn").localPosition.x, 1);
			Assert.Equal(-50f, T("ContinueBtnObj/menuBtn").localPosition.x, 1);
			Do("click continueBtn", "wait 1");
			Material smog = Any("piaomiao2").renderer.material;
			Assert.NotNull(Any("piaomiao2").GetComponent<SmogMoving>());
			float before = smog.mainTextureOffset.y;
			Do("wait 1");
			Assert.NotEqual(before, smog.mainTextureOffset.y);
		}

		[Fact]
		public void J30_TheLogOverlayShowsTheBoardClientsStepsAcrossScenes()
		{
			Set("WEIBO_USER_ID", "1000002"); Set("WEIBO_TOKEN", "t");
			Start();
			GUIText log = GameObject.Find("ScreenLog").GetComponent<GUIText>();
			Do("wait 2");
			Assert.Contains("ClientId Received:", log.text);
			// it outlives the scenes (a second copy from scene 0 removes itself) and keeps logging
			Do("click LeaderBoardBtn", "wait 5", "click weiboLoginFriend", "wait 2", "click BtnBack", "wait 4");
			Assert.Contains("[scene 0", Do("scene"));
			Assert.Single(Engine.SceneObjects(), g => g.GetComponent<ScreenLog>() != null);
			Assert.Contains("_setSettings [weiboid]", log.text);
		}
	}
}
