/*
 * Checks the kit scene's loose widgets through host commands and component state. These are the
 * YYButton's sprite per state, a replaying button clip, and fitting scripts at two screen sizes.
 * They also include AnimationEventController stop callbacks across a scene load, quality picks by
 * device speed, a delayed guide and sliding buttons. T and Sprite are shorthands for a found
 * object's transform and the YYButton background's sprite name. Engine.Build adds objects to the
 * running scene and returns what its lambda returns.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Issue 13, the UI kit scene's loose widgets: buttons, fitting, quality and effect scripts.</summary>
	public class UIKitWidgetsTests : HostTest
	{
		static Transform T(string path) { return Find(path).transform; }
		static string Sprite() { return Find("YYButton/Background").GetComponent<UISprite>().spriteName; }

		[Fact]
		public void YYButtonShowsItsSpriteOnEnableHoverPressReleaseAndDisable()
		{
			Start();
			Do("kit");
			Assert.Equal("yybtn_normal", Sprite());
			// Hovering swaps in the hover sprite, and clearing the hover restores the normal one.
			Do("hover YYButton");
			Assert.Equal("yybtn_hover", Sprite());
			Do("hover");
			Assert.Equal("yybtn_normal", Sprite());
			Assert.Contains("pressed: yybtn_pressed, released: yybtn_normal", Do("click YYButton"));
			Do("click LockBtn");
			// Locking shows the disabled sprite, and the button then gets neither clicks nor
			// hovers until unlocked.
			Assert.Equal("yybtn_disabled", Sprite());
			Assert.Contains("click not received", Do("click YYButton"));
			Assert.Contains("hover not received", Do("hover YYButton"));
			Do("click LockBtn");
			Assert.Equal("yybtn_normal", Sprite());
		}

		[Fact]
		public void Button1PlaysItsClipOnClickAndAgainEachTimeItStops()
		{
			Start();
			Do("kit");
			Animation a = Find("Button1").GetComponent<Animation>();
			Assert.False(a.isPlaying);
			Do("click Button1", "wait 1.2");   // the clip lasts 0.5 s: this is its fourth play
			Assert.True(a.isPlaying);
		}

		[Fact]
		public void FittingScriptsPlaceAndSizeInReferenceUnitsOfTheScreen()
		{
			// under a root as high as the reference: 960 at 800x480 (5:3), 1024 at 1024x768 (4:3)
			foreach (var s in new[] { new { w = "800", h = "480", x = 1260f }, new { w = "1024", h = "768", x = 1092f } })
			{
				// The screen size must be set before Start to apply to the scene.
				Set("SCREEN_WIDTH", s.w); Set("SCREEN_HEIGHT", s.h);
				Start();
				Do("kit");
				Camera cam = Find("UIKitFit/Camera").GetComponent<Camera>();
				Assert.Equal(300f, T("AutoSizeBar").localScale.x, 2);   // as wide as its marks stand apart
				Assert.Equal(s.x, T("AutoPositionBtn").localPosition.x, 2);
				// Whatever its x in root units, the button projects inside the screen's width.
				Assert.InRange(cam.WorldToScreenPoint(T("AutoPositionBtn").position).x, 0f, float.Parse(s.w));
				Assert.Equal(1f, T("ViewportContent").localScale.x, 3);   // the 200-wide list fills the 200-wide viewport
				Camera list = Find("ViewportCamera").GetComponent<Camera>();
				Assert.Equal(1000f, list.transform.localPosition.x, 2);   // the list's centre, its top at the viewport's
				Assert.Equal(-25f, list.transform.localPosition.y, 2);
				// The viewport camera's culling mask includes the list item's layer, so the list
				// is drawn.
				Assert.NotEqual(0, list.cullingMask & 1 << Find("ViewportContent/Item").layer);
				// a keep-ratio bar on the same marks, and a texture half as high as the screen plus its height padding
				float w = float.Parse(s.w), h = float.Parse(s.h), reference = Find("UIKitFit").GetComponent<UIRoot>().manualHeight;
				Engine.Build(() =>
				{
					GameObject fit = Find("UIKitFit/Camera/Fitting");
					Kit.Sliced(fit, "KeepRatioBar", "bar_bg", 0, -140).gameObject.Add<UIAutoSize>(a => { a.markLeftTop = T("BarLeftTop"); a.markRightBottom = T("BarRightBottom"); a.sourceCamera = cam; a.keepRadio = true; });
					return Kit.Sliced(fit, "HalfHeightTexture", "mask").gameObject.Add<AutoSizeOfTexture>(t => t.zoom = AutoSizeOfTexture.ZoomStyle.HalfPastHeight);
				});
				// Lets the added fitting scripts run before their results are read.
				Do("wait 0.3");
				Assert.Equal(300f, T("KeepRatioBar").localScale.x, 2);
				Assert.Equal(300f / w, T("KeepRatioBar").localScale.y, 4);   // its unit height by the marks' part of the screen width
				// At 800x480 the texture's height is (480 + 500) / 2 = 490 screen pixels, turned
				// into root units by reference / 480.
				Assert.Equal((h + 500) / 2 * reference / h, T("HalfHeightTexture").localScale.y, 2);
			}
		}

		[Fact]
		public void AStopCallbackOfAnAnimationDestroyedByASceneLoadIsDroppedAndLaterOnesStillArrive()
		{
			Start();
			Do("kit");
			StopLog log = Engine.Build(() =>
			{
				Kit.Obj("AnimationEvents").Add<AnimationEventController>();
				Kit.Obj("LongClip").Add<Animation>(a => a.clip = new AnimationClip { name = "long", length = 5f });
				return Kit.Obj("StopReceiver").Add<StopLog>();
			});
			// The receiver outlives the scene load, so only the animated object is destroyed.
			Object.DontDestroyOnLoad(log.gameObject);
			AnimationEventController.callbackWhenAnimationStop(Find("LongClip").animation, "OnStopped", log.gameObject);
			Do("wait 0.5", "kit", "wait 0.5");   // the clip's object goes with the scene while it plays
			// Reads the controller's private event list by reflection to show the destroyed
			// animation's entry was removed.
			var events = (System.Collections.IList)typeof(AnimationEventController).GetField("m_aniEvents", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.GetValue(Find("AnimationEvents").GetComponent<AnimationEventController>());
			Assert.Empty(events);
			// The destroyed clip never reported a stop.
			Assert.Equal(0, log.stops);
			Animation shortClip = Engine.Build(() => Kit.Obj("ShortClip").Add<Animation>(a => a.clip = new AnimationClip { name = "short", length = 0.5f }));
			AnimationEventController.callbackWhenAnimationStop(shortClip, "OnStopped", log.gameObject);
			Do("wait 1");
			// The 0.5 s clip stops within the 1 s wait, and its single callback arrives.
			Assert.Equal(1, log.stops);
			Assert.Empty(Engine.Errors);
		}

		/// <summary>
		/// Counts OnStopped messages, which the controller sends by method name.
		/// </summary>
		class StopLog : MonoBehaviour
		{
			public int stops;
			void OnStopped() { stops++; }
		}

		[Fact]
		public void ASlowDeviceTakesTheLowMaterialsShadersAndParticleSettings()
		{
			foreach (string speed in new[] { "0", "1" })
			{
				// "0" marks a slow device; it must be set before Start.
				Set("DEVICE_HIGH_SPEED", speed);
				Start();
				Do("kit");
				bool slow = speed == "0";
				string tree = Do("tree FireEffect") + Do("tree GlowMesh");
				Assert.Contains(slow ? "size 0.5-2, energy 1-1.5, emission 5-10, velocity (0.0, 1.0, 0.0)" : "size 1-2, energy 2-3, emission 20-30, velocity (0.0, 2.0, 0.0)", tree);
				Assert.Contains(slow ? "ParticleRenderer(fire_low Mobile/Particles/Alpha Blended)" : "ParticleRenderer(fire_hq Particles/Alpha Blended)", tree);
				Assert.Contains(slow ? "MeshRenderer(glow Mobile/Particles/Additive, glow_base Diffuse)" : "MeshRenderer(glow Particles/Additive, glow_base Diffuse)", tree);
			}
		}

		[Fact]
		public void TheGuideHandsComeOnOnceTheDialogClipHasStoppedForAMoment()
		{
			Start();
			Do("kit");   // the dialog's clip (1 s) plays from the scene's start at t=1
			Assert.DoesNotContain("NoviceGuideAnima", Do("tree Widgets"));
			Do("wait 0.6");   // stopped at t=2.0, not yet 0.3 s
			Assert.DoesNotContain("NoviceGuideAnima", Do("tree Widgets"));
			// After 0.3 s more, all four guide hands are present.
			Do("wait 0.3");
			for (int i = 1; i <= 4; i++) Assert.NotNull(Find("GuideBtn" + i + "/NoviceGuideAnima"));
		}

		[Fact]
		public void TheBackListButtonsSlideToSixtyOneAfterAnother()
		{
			Start();
			Do("kit");
			float[] x = { T("continueBtn").localPosition.x, T("restartBtn").localPosition.x, T("sfbBtn").localPosition.x, T("menuBtn").localPosition.x };
			// At once continueBtn is at 60, restartBtn is partway, and the last two wait at -400.
			Assert.Equal(new[] { 60f, -400f, -400f }, new[] { x[0], x[2], x[3] });
			Assert.InRange(x[1], -399f, 59f);
			Do("wait 2");
			// After 2 s every button has reached 60.
			foreach (string b in new[] { "continueBtn", "restartBtn", "sfbBtn", "menuBtn" }) Assert.Equal(60f, T(b).localPosition.x);
		}
	}
}
