// Scene 5, the loose widgets (under "Widgets"): YYUIButton, Button1, the fitting scripts
// (UIViewportHelper, UIAutoSize, AutoPosition, under a root of their own), the quality and effect scripts
// (AutoChangeMaterialByQuality, AutoSwitchMaterialByQuality, UpdateEffect), NoviceGuideDialogAnimaOver
// and ContinueBtnBackList, each on the objects, children and inspector values its code looks up.
using JalriTo.Database;
using JalriTo.Utils;
using UnityEngine;

namespace Host
{
	public static partial class UIKitScene
	{
		static partial void BuildWidgets(GameObject root, GameObject cam)
		{
			GameObject w = Kit.Obj("Widgets", cam);

			// YYUIButton: its background sprite per state; the label shows it as a press and a release
			// arrive (a click passes both at once); LockBtn switches the button off and on.
			GameObject yy = Kit.Button(w, "YYButton", null, null, -320, 200);
			UISlicedSprite bg = Kit.Sliced(yy, "Background");
			yy.Add<YYUIButton>(b =>
			{
				b.background = bg;
				b.backgroundOnEnabled = "yybtn_normal"; b.backgroundOnPressed = "yybtn_pressed";
				b.backgroundOnHover = "yybtn_hover"; b.backgroundOnDisabled = "yybtn_disabled";
			});
			yy.Add<YYButtonLog>(l => l.label = Kit.Label(w, "YYButtonLbl", "", -320, 160));
			Kit.Button(w, "LockBtn", yy, "OnClickLock", -200, 200);

			// Button1: a click sends OnClickButtonPre; its clip plays, and plays again each time it stops.
			GameObject b1 = Kit.Button(w, "Button1", null, "OnClickButtonPre", -80, 200);
			b1.Add<Animation>(a => { a.clip = new AnimationClip { name = "button1_bounce", length = 0.5f }; a.playAutomatically = false; });
			b1.Add<Button1>();

			// NoviceGuideDialogAnimaOver: 0.3 s after the dialog's clip stops, the pointing hand
			// (NoviceGuideAnima) under each of the four guided buttons comes on.
			GameObject dialog = Kit.Obj("NoviceGuideDialog", w, 200, 200);
			dialog.Add<Animation>(a => a.clip = new AnimationClip { name = "noviceguide_dialog_in" });
			var guided = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				guided[i] = Kit.Obj("GuideBtn" + (i + 1), w, 80 + 80 * i, 150);
				Kit.Sprite(guided[i], "NoviceGuideAnima", "novice_hand").gameObject.Hidden();
			}
			dialog.Add<NoviceGuideDialogAnimaOver>(n => { n.parentObj = guided[0]; n.parentObj2 = guided[1]; n.parentObj3 = guided[2]; n.parentObj4 = guided[3]; });

			// ContinueBtnBackList: the four buttons come in from the left edge to x=60, one after another.
			GameObject list = Kit.Obj("ContinueBtnBackList", w, 0, 80);
			string[] names = { "continueBtn", "restartBtn", "sfbBtn", "menuBtn" };
			for (int i = 0; i < names.Length; i++) Kit.Obj(names[i], list, -400, -40 * i);
			list.Add<ContinueBtnBackList>();

			// The fitting scripts count in reference-height units (960, 1024 or 1136 by Util's rule): their
			// objects stand under a root of that height (NGUI's UIRoot with automatic off), the list on a layer
			// of its own that only its viewport camera draws.
			GameObject fitRoot = Kit.UIRoot("UIKitFit", FitLayer, out GameObject fitCamObj, 1);
			UIRoot fitUi = fitRoot.GetComponent<UIRoot>();
			fitUi.automatic = false;
			fitUi.manualHeight = ReferenceHeight();
			Camera fitCam = fitCamObj.GetComponent<Camera>();
			GameObject fit = Kit.Obj("Fitting", fitCamObj);

			// UIAutoSize: the bar's width is the marks' screen distance in reference-height units.
			Transform barLt = Kit.Obj("BarLeftTop", fit, -150, -110).transform, barRb = Kit.Obj("BarRightBottom", fit, 150, -130).transform;
			GameObject bar = Kit.Sliced(fit, "AutoSizeBar", "bar_bg", 0, -120).gameObject;
			bar.transform.localScale = new Vector3(100, 20, 1);
			bar.Add<UIAutoSize>(a => { a.markLeftTop = barLt; a.markRightBottom = barRb; a.sourceCamera = fitCam; });

			// AutoPosition: 0.1 s after Start, x = (screen width - halfPastTargetWidth) in reference units - 140,
			// from the screen's left edge.
			GameObject leftEdge = Kit.Obj("LeftEdge", fit, -0.5f * Screen.width * fitUi.manualHeight / Screen.height);
			Kit.Sprite(leftEdge, "AutoPositionBtn", "btn_next", 0, -160).gameObject.Add<AutoPosition>(p => p.halfPastTargetWidth = 100);

			// UIViewportHelper, on a list's viewport camera: the list is scaled to fill the viewport's width
			// and the camera placed from the anchor, the list's top-left corner.
			Transform vpLt = Kit.Obj("ViewportTopLeft", fit, 150, 0).transform, vpRb = Kit.Obj("ViewportBottomRight", fit, 350, -100).transform;
			GameObject content = Kit.Obj("ViewportContent", fit, 1000, 0);
			content.layer = ListLayer;
			Kit.Sliced(content, "Item", "list_item").transform.localScale = new Vector3(200, 50, 1);
			Transform listTopLeft = Kit.Obj("ListTopLeft", fit, 900, 25).transform;
			GameObject vpCam = Kit.Obj("ViewportCamera", fit);
			vpCam.Add<Camera>(c => { c.orthographic = true; c.depth = 2; c.cullingMask = 1 << ListLayer; });
			vpCam.Add<UIViewport>(v => { v.sourceCamera = fitCam; v.topLeft = vpLt; v.bottomRight = vpRb; });
			vpCam.Add<UIDraggableCamera>();
			vpCam.Add<UIViewportHelper>(h => { h.anchor = listTopLeft; h.child = content.transform; });

			// Quality and effects: on a slow device (DEVICE_HIGH_SPEED=0) the fire's emitter takes the
			// smaller settings (a zero keeps its own) and its renderer the low-quality material; the glow's
			// shaders go to those the string table names (unnamed ones stay).
			GameObject fire = Kit.Obj("FireEffect", w, 300, -200);
			fire.Add<ParticleEmitter>(e => { e.minSize = 1; e.maxSize = 2; e.minEnergy = 2; e.maxEnergy = 3; e.minEmission = 20; e.maxEmission = 30; e.worldVelocity = new Vector3(0, 2, 0); });
			fire.Add<ParticleRenderer>(r => r.material = Mat("fire_hq", "Particles/Alpha Blended"));
			fire.Add<UpdateEffect>(u => { u.minSize = 0.5f; u.minEnergy = 1; u.maxEnergy = 1.5f; u.minEmission = 5; u.maxEmission = 10; u.isUpVelocity = true; u.worldVelocity = new Vector3(0, 1, 0); });
			fire.Add<AutoSwitchMaterialByQuality>(a => a.lowQualityMaterial = new[] { Mat("fire_low", "Mobile/Particles/Alpha Blended") });
			GameObject glow = Kit.Obj("GlowMesh", w, 360, -200);
			glow.Add<MeshRenderer>(r => r.materials = new[] { Mat("glow", "Particles/Additive"), Mat("glow_base", "Diffuse") });
			glow.Add<AutoChangeMaterialByQuality>();
		}

		const int FitLayer = 12, ListLayer = 13;

		/// <summary>Util's reference height for this screen, as the fitting scripts pick it.</summary>
		static int ReferenceHeight()
		{
			TargetDeviceType type = Util.GetTargetDeviceType();
			float ratio = Util.GetScreenRadio();
			return type == TargetDeviceType.IPAD ? 1024 : type == TargetDeviceType.IPHONE5 ? 1136 : ratio <= 1.4f ? 1024 : ratio >= 1.7f ? 1136 : 960;
		}

		static Material Mat(string name, string shader) { return new Material(Shader.Find(shader)) { name = name }; }

		/// <summary>The screen's part for the YYUIButton: the label shows its sprite at a press and a release; OnClickLock switches it off or on.</summary>
		class YYButtonLog : MonoBehaviour
		{
			public UILabel label;

			void OnPress(bool isPressed)
			{
				string sprite = GetComponent<YYUIButton>().background.spriteName;
				label.text = isPressed ? "pressed: " + sprite : label.text + ", released: " + sprite;
			}

			void OnClickLock(GameObject sender) { GetComponent<YYUIButton>().enabled = !GetComponent<YYUIButton>().enabled; }
		}
	}
}
