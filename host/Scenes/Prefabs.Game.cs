// Prefabs used by the Game scene's scripts: the `publicPrefabs/*` the game loads (also shared by
// other scenes, such as PayDialog), and under `fireman/` the assets that FireMan's inspector
// fields point at (effects, hand pointers, digit textures, the six role figures).
// Art is blank: each prefab holds only the children and components the code reads.
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		/// <summary>Layer of the game's NGUI HUD (the "new record" badge is put on layer 8).</summary>
		public const int UILayer = 8;
		/// <summary>Layer of the dialogs, under their own UI camera (they stay usable while the HUD is locked).</summary>
		public const int DialogLayer = 9;

		/// <summary>Role figures by role index 0..5: man, women, panda, squirrel, Dinosaur, luoli.</summary>
		public static readonly string[] RoleNames = { "man", "women", "panda", "squirrel", "Dinosaur", "luoli" };

		static void RegisterGame()
		{
			// Board pieces: a renderer for the colour material and a collider for the tap ray; the
			// game names each instance after its cell. Props and roles stand 0.5 lower than their
			// cell (the code lowers them), so their collider is raised by as much.
			Make("publicPrefabs/cubePrefab", () => Piece("cubePrefab", 0f));
			Make("publicPrefabs/IceCubePrefab", () => Piece("IceCubePrefab", 0f));
			Make("publicPrefabs/IceCubeLowVersionPrefab", () => Piece("IceCubeLowVersionPrefab", 0f));
			Make("publicPrefabs/bomb_one_Prefab", () => Piece("bomb_one_Prefab", 0f));
			Make("publicPrefabs/star_Nine_Prefab", () => Piece("star_Nine_Prefab", 0.5f));
			Make("publicPrefabs/lightning_column_Prefab", () => Piece("lightning_column_Prefab", 0.5f));
			Make("publicPrefabs/flame_layer_Prefab", () => Piece("flame_layer_Prefab", 0.5f));
			for (int i = 0; i < RoleNames.Length; i++)
			{
				string n = RoleNames[i];
				Make("fireman/role_" + n, () =>
				{
					GameObject r = Piece("role_" + n, 0.5f);
					Clips(r.Add<Animation>(), "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "run", "run1", "run2", "run3", "run4");
					r.Add<PlayRoleAnim>();
					return r;
				});
			}

			// Start / clear texts: parented to the camera and destroyed once their animation stops.
			Make("publicPrefabs/levelModeStartAnime", () => Anim("levelModeStartAnime", "Z1", "Z2"));
			Make("publicPrefabs/dareModeStartAnime1", () => Anim("dareModeStartAnime1", "Z2"));
			Make("publicPrefabs/dareModeStartAnime2", () => Anim("dareModeStartAnime2", "Z2", "Z3"));
			Make("publicPrefabs/stageClearEffectPrefab", () => Anim("stageClearEffectPrefab"));
			Make("publicPrefabs/levelClearEffectPrefab", () => Anim("levelClearEffectPrefab"));
			foreach (string f in new[] { "coolFontObj", "perfectFontObj", "fantasticFontObj" })
				Make("publicPrefabs/" + f, () => { GameObject go = Anim(f); go.Add<DestroyEffectFontOfCool_P_F>(d => d.destroyTime = 1f); return go; });

			// Combo: a figure per role type (DestroyAnimaOfComboRole hides five of six) and the bar
			// with its two digits.
			Make("publicPrefabs/comboRole", () =>
			{
				GameObject go = Anim("comboRole");
				foreach (string n in RoleNames) Kit.Obj(n, go).Add<MeshRenderer>();
				go.Add<DestroyAnimaOfComboRole>();
				return go;
			});
			Make("publicPrefabs/comboBar", () =>
			{
				GameObject go = Anim("comboBar", "digit1", "digit2");
				go.Add<DestroyAnimaOfComboBar>();
				return go;
			});

			// Pass-level stars: "sanxing" plays the star animation, its children are the stars.
			Make("publicPrefabs/xingxing", () =>
			{
				GameObject go = Kit.Obj("xingxing");
				GameObject s = Anim("sanxing");
				s.transform.SetParentKeepLocal(go.transform);
				foreach (string n in new[] { "xing_1", "xing_1h", "xing_2", "xing_2h", "xing_3", "xing_3h" }) Kit.Obj(n, s).Add<MeshRenderer>();
				return go;
			});
			Make("publicPrefabs/xinjilu", () => Anim("xinjilu"));
			Make("publicPrefabs/GameOverAnime", () => Anim("GameOverAnime"));
			Make("publicPrefabs/dustEffectObj", () => Timed("dustEffectObj", 1f));

			Make("publicPrefabs/PayDialog", PayDialog);

			// Assets of FireMan's inspector fields.
			foreach (string n in new[] { "pullCubeEffect", "bombNineEffect", "bombOffColEffect", "lightningEffect", "mergeEffect1", "mergeEffect2" })
				Make("fireman/" + n, () => Kit.Obj(n));
			for (int d = 0; d < 10; d++)
			{
				int digit = d;
				Make("fireman/score" + d, () => { GameObject go = Kit.Obj("score" + digit); go.Add<GUITexture>(); return go; });
			}
			Make("fireman/comboPic", () => { GameObject go = Kit.Obj("comboPic"); go.Add<GUITexture>(); return go; });
			foreach (string n in new[] { "NoviceGuide_Dianji", "NoviceGuide_UpDown", "NoviceGuide_LeftRight" })
				Make("fireman/" + n, () =>
				{
					GameObject go = Kit.Obj(n);
					go.layer = UILayer;
					Clips(go.Add<Animation>(), "hand");
					go.Add<UISprite>(s => s.spriteName = "noviceguide_hand");
					return go;
				});
		}

		/// <summary>A board piece: renderer and a unit box collider (raised by lift).</summary>
		static GameObject Piece(string name, float lift)
		{
			GameObject go = Kit.Obj(name);
			go.Add<MeshRenderer>();
			go.Add<BoxCollider>(b => { b.size = Vector3.one; b.center = new Vector3(0, lift, 0); });
			return go;
		}

		/// <summary>An effect that plays one clip on its own (children with renderers for digit materials).</summary>
		static GameObject Anim(string name, params string[] children)
		{
			GameObject go = Kit.Obj(name);
			Animation a = go.Add<Animation>();
			Clips(a, name);
			a.clip = new AnimationClip { name = name };
			foreach (string c in children) Kit.Obj(c, go).Add<MeshRenderer>();
			return go;
		}

		static GameObject Timed(string name, float seconds)
		{
			GameObject go = Anim(name);
			go.Add<DestroyObjBySeconds>(d => d.seconds = seconds);
			return go;
		}

		internal static void Clips(Animation a, params string[] names)
		{
			foreach (string n in names) if (!a.clipNames.Contains(n)) a.clipNames.Add(n);
		}

		/// <summary>
		/// The pay dialog (FireMan, LevelManager and AchievementManager instantiate it under their
		/// dialog panel and point its buttons' UIButtonMessage at themselves).
		/// </summary>
		static GameObject PayDialog()
		{
			GameObject root = Kit.Obj("PayDialog");
			root.layer = DialogLayer;
			Kit.Sliced(root, "Background", "dialog_bg");
			Kit.Label(root, "payNoticeLbl", "", 0, 60);
			GameObject sms = PayButton(root, "SMSPayButton", "OnClickSMSPay", -90, -40, 273, 105);
			Kit.Sliced(sms, "Background", "paybtnbg");
			Kit.Label(sms, "payBtnLbl");
			GameObject ali = PayButton(root, "AlipayBtn", "OnClickAlipay", 130, -40, 183, 105);
			Kit.Sprite(ali, "Background", "alipaybtnbg");
			Kit.Label(ali, "Label", "Alipay");
			GameObject closeOuter = Kit.Obj("CloseBtn", root, 200, 110);
			PayButton(closeOuter, "CloseBtn", "OnClickClosePayPanel", 0, 0, 60, 60);
			return root;
		}

		static GameObject PayButton(GameObject parent, string name, string function, float x, float y, float w, float h)
		{
			GameObject b = Kit.Button(parent, name, null, function, x, y, w, h);
			b.Add<PayInfoBindBtn>();
			Clips(b.Add<Animation>(), "button");
			return b;
		}
	}
}
