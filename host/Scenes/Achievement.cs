// Scene 3, A_S_L: built in code with what AchievementManager looks up: the achievements list, the
// shop (props and coin packs), the three leaderboards, the dialogs and the UI cameras it locks.
// Art is a blank placeholder: sprites hold only their names.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Builds scene 3 in code, creating the manager object first so that every Btn call can target
	/// it, then a main camera with two sound sources and one NGUI root per layer. Each root's
	/// camera goes into a UICameraObj field, and the objects built under it fill the manager's
	/// inspector fields, with the dialogs on a root of their own. Behaviours.Achievement runs last
	/// because it finds these roots and children by name and path.
	/// </summary>
	public static class AchievementScene
	{
		// Layers of this scene's UI roots. The dialog root's camera is none of the UICameraObj
		// fields, so LockScreen leaves it taking events (the dialogs are clicked while locked).
		public const int MainLayer = 20, MenuLayer = 21, AchievementLayer = 22, ShopLayer = 23,
			BoardLayer = 24, LocalLayer = 25, GuideLayer = 26, DialogLayer = 27;

		/// <summary>
		/// Holds the object made by the latest Build; Btn falls back to it when no target is given,
		/// so Build must set it before its first Btn call.
		/// </summary>
		static GameObject manager;

		/// <summary>A button: collider, UIButtonMessage to the manager, a short click animation and its caption.</summary>
		internal static GameObject Btn(GameObject parent, string name, string function, string caption = null, GameObject target = null, float x = 0, float y = 0)
		{
			GameObject b = Kit.Button(parent, name, target ?? manager, function, x, y);
			// The clip is only named and timed (0.2 s) and does not start by itself.
			b.Add<Animation>(a => { a.playAutomatically = false; a.clip = new AnimationClip { name = "button", length = 0.2f }; });
			// The caption is a child label named "Label" at Kit's 24-unit text scale; with a null
			// caption the button has no text.
			if (caption != null) Kit.Label(b, "Label", caption);
			return b;
		}

		public static void Build()
		{
			// Created first because every Btn below with no explicit target sends its message
			// here.
			manager = Kit.Obj("AchievementManager");
			var am = manager.Add<AchievementManager>();

			// The main camera carries the two sound sources InitSound looks for.
			GameObject main = Kit.Obj("Main Camera");
			// The tag lets Camera.main find this camera; GameHost.Describe looks for its BgSound
			// child and reports "sound off" when that source's volume is 0.
			main.tag = "MainCamera";
			// A culling mask of 0 draws nothing, and depth -1 keeps it below every UI camera of
			// this scene (depths 1 to 5).
			main.Add<Camera>(c => { c.cullingMask = 0; c.depth = -1; });
			main.Add<AudioListener>();
			Kit.Obj("undersaySound", main).Add<AudioSource>(s => s.playOnAwake = false);
			Kit.Obj("BgSound", main).Add<AudioSource>(s => s.loop = true);
			am.clickBtnSound = new AudioClip { name = "click" };
			am.showDialogBoxSound = new AudioClip { name = "dialog" };

			// ---- UICameraObj1: title bar, back button, coins ----
			Kit.UIRoot("UI Root", MainLayer, out GameObject cam1, 1);
			// The camera is the "Camera" child of "UI Root"; Behaviours.Achievement reaches the
			// pop-up through the path "Camera/achievementUIObj", so these names must stay.
			am.UICameraObj1 = cam1;
			GameObject up = am.upUIAnchor = Kit.Obj("upUIAnchor", cam1);
			GameObject panel = Kit.Obj("Panel", up);
			Kit.Label(panel, "AchievementCN", "Achievements");
			Kit.Label(panel, "LeaderBoardCN", "Leaderboards");
			Kit.Label(panel, "ShopCN", "Shop");
			Btn(up, "BtnBack", "OnClickGoBack", "Back");
			am.CoinsUIObj = Kit.Obj("CoinsUIObj", cam1);
			Kit.Sprite(am.CoinsUIObj, "CoinIcon", "coin");
			Kit.Label(am.CoinsUIObj, "CoinsCountLBL", "0");
			am.achievementUIAnchor = Kit.Obj("achievementUIAnchor", cam1);
			am.LeavesEffectObj = Kit.Obj("LeavesEffectObj", cam1);
			// The achievement pop-up: id 43 ("enjoy online") shows on ButtonEnjoyOnline; 33-36 are unreachable.
			am.achievementUIObj = Kit.Obj("achievementUIObj", cam1);
			// Every direct child of achievementUIObj later gets a ChengJiu_Effect and an animation
			// event, and adding that event needs an Animation component, so a new child here must
			// carry one.
			foreach (string n in new[] { "ButtonBomb", "ButtonTNTBomb", "ButtonLayerBomb", "ButtonColumnBomb", "ButtonEnjoyOnline" })
				Kit.Obj(n, am.achievementUIObj).Add<Animation>(a => { a.playAutomatically = false; a.clipNames.Add("chengjiu_logo2"); });
			Kit.Label(am.achievementUIObj.At("ButtonEnjoyOnline"), "Label", "Achievement: enjoy online");
			// Notices read by GetDialogNotice (never shown themselves).
			am.chineseLBLObj = Kit.Obj("chineseLBLObj", cam1);
			// Keys are the names of the labels created below, which is how the notices are found
			// by name.
			var notices = new Dictionary<string, string>
			{
				["Lbl1"] = "Not enough coins to unlock this world.",
				["Lbl19"] = "Upgrade the bomb?", ["Lbl20"] = "Upgrade the 3x3 bomb?",
				["Lbl21"] = "Upgrade the column bomb?", ["Lbl22"] = "Upgrade the layer bomb?",
				["Lbl23"] = "You already have 99 of this prop.",
				["Lbl24"] = "No network connection.",
				["Lbl25"] = "Sharing failed.",
				["Lbl26"] = "Payment succeeded.",
				["Lbl27"] = "Payment failed.",
				["Lbl28"] = "Shared! +350 coins.",
				["Lbl31"] = "Please pay to unlock the whole game!",
				["Lbl33"] = "Purchase failed!",
			};
			// One label per notice, named by its key and placed under chineseLBLObj.
			foreach (var n in notices) Kit.Label(am.chineseLBLObj, n.Key, n.Value);
			// The whole tree goes inactive, so GameHost's Visible check keeps these texts out of
			// what the host prints.
			am.chineseLBLObj.Hidden();
			am.StringDefine = new List<string> { "My best" };
			am.notInLeaderboardStr = "Not ranked";
			am.destroyList = new List<GameObject>();

			// ---- UICameraObj2: shop panel, leaderboard panel, bottom buttons, paging ----
			Kit.UIRoot("UI Root (Menu)", MenuLayer, out GameObject cam2, 2);
			am.UICameraObj2 = cam2;
			GameObject shop = am.shopUIAnchor = Kit.Obj("shopUIAnchor", cam2);
			GameObject shopPanel = Kit.Obj("ShopPanel", shop);
			Btn(Kit.Obj("moreCornBtnObj", shopPanel), "BtnMoreCorn", "OnClickMoreCoins", "More coins");
			// This share button also gets a UIButton and two sprites, U350 and Background.
			GameObject shareShop = Btn(Kit.Obj("ShareSinaBtnObj", shopPanel), "BtnShareSina", "OnClickShareTwitter", "Free coins (share)");
			shareShop.Add<UIButton>();
			Kit.Sprite(shareShop, "U350", "U350");
			Kit.Sprite(shareShop, "Background", "UI_buttonani6");
			// Placed straight under the menu camera, outside both panel anchors.
			am.redeemBtnObj = Btn(cam2, "redeemBtnObj", "OnClickShowRedeemGoodsDialog", "Redeem code");

			GameObject board = am.leaderboardUiAnchor = Kit.Obj("leaderboardUiAnchor", cam2);
			GameObject boardPanel = Kit.Obj("LeaderboardPanel", board);
			GameObject self = Kit.Obj("selfInfoObj", boardPanel);
			// Four empty labels that are filled at run time.
			foreach (string n in new[] { "LblName", "LblLevel", "LblScore", "LblIndex" }) Kit.Label(self, n);
			Kit.Label(self, "LblIndexNotInLeaderbord", "Not in the leaderboard");
			GameObject menu = Kit.Obj("UpMenu", boardPanel);
			Btn(menu, "LocalBtn", "OnClickLeaderboardOfLocal", "Local");
			Btn(menu, "FriendsBtn", "OnClickLeaderboardOfFriends", "Friends");
			Btn(menu, "AllBtn", "OnClickLeaderboardOfAllPlayer", "All players");
			// Captions for the selected state of each tab; they sit beside the buttons, not inside
			// them.
			Kit.Label(menu, "LocalBtnSelected", "[Local]");
			Kit.Label(menu, "FriendsBtnSelected", "[Friends]");
			Kit.Label(menu, "AllBtnSelected", "[All players]");

			GameObject bottom = am.bottomRightAnchor = Kit.Obj("bottomRightAnchor", cam2);
			Btn(Kit.Obj("RefreshBtnObj", bottom), "BtnRefresh", "OnClickRefresh", "Refresh");
			Btn(Kit.Obj("GameCenterBtnObj", bottom), "BtnGameCenter", "OnClickShowGameCenter", "Game Center");
			GameObject shareBoard = Kit.Obj("ShareSinaBtnObj", bottom);
			Kit.Sprite(shareBoard, "U350", "U350");
			// The board's share button is a sibling of its U350 sprite, unlike the shop's, where
			// the sprite is inside the button.
			GameObject shareBoardBtn = Btn(shareBoard, "LeaderBoardShareSina", "OnClickShareTwitter", "Share to Weibo");
			shareBoardBtn.Add<UIButton>();
			Kit.Sprite(shareBoardBtn, "Background", "UI_buttonani3");

			am.pageBtnAnchor = Kit.Obj("pageBtnAnchor", cam2);
			am.buttonNextPage = Btn(am.pageBtnAnchor, "ButtonNextPage", "OnClickNextPage", "Next page");
			am.buttonPreviousPage = Btn(am.pageBtnAnchor, "ButtonPreviousPage", "OnClickPrevPage", "Previous page");
			am.weiboLoginAll = Btn(cam2, "weiboLoginAll", "OnClickWeiboLogin", "Sign in with Weibo to see all players");
			am.weiboLoginFriend = Btn(cam2, "weiboLoginFriend", "OnClickWeiboLogin", "Sign in with Weibo to see your friends");

			// ---- UICameraObj3: the achievements list (dragged) ----
			Kit.UIRoot("UI Root (Achievements)", AchievementLayer, out GameObject cam3, 3);
			am.UICameraObj3 = cam3;
			// Both list cameras (this one and the shop's) can be dragged.
			cam3.Add<UIDraggableCamera>();
			am.m_achievementViewUI = Kit.Obj("AchievementView", cam3);
			am.achievementOffsetObj = Kit.Obj("achievementOffsetObj", am.m_achievementViewUI);
			// Lays out the rows AchievementManager.Start instantiates (its own Start runs after).
			am.achievementOffsetObj.Add<UIGrid>(g => { g.arrangement = UIGrid.Arrangement.Vertical; g.cellHeight = 120; });
			// The row template AchievementManager instantiates under the grid.
			am.AchievementItemPrefab = Prefabs.AchievementItem;

			// ---- UICameraObj8: the shop's props and coin packs (dragged) ----
			Kit.UIRoot("UI Root (Shop)", ShopLayer, out GameObject cam8, 3);
			am.UICameraObj8 = cam8;
			cam8.Add<UIDraggableCamera>();
			am.m_shopViewUI = Kit.Obj("ShopView", cam8);
			am.shopOffsetObj = Kit.Obj("shopOffsetObj", am.m_shopViewUI);
			// props and prices are read by the same index, i - 1, so both arrays must stay five
			// long and in the same order.
			string[] props = { "Bomb", "3x3 bomb", "Column bomb", "Layer bomb", "Relive" };
			int[] prices = { 200, 350, 500, 600, 1500 };
			for (int i = 1; i <= 5; i++)
			{
				// With no caption and no target, each item calls OnClickBuy on the manager; for
				// example, i = 3 gives "Item03" at y = -180, holding "Column bomb" and "500
				// coins".
				GameObject item = Btn(am.shopOffsetObj, "Item0" + i, "OnClickBuy", null, null, 0, -60 * i);
				// The inner child repeats the item's name, so its labels are found at the path
				// "Item0N/Item0N/...".
				GameObject inner = Kit.Obj("Item0" + i, item);
				Kit.Label(inner, "LblName", props[i - 1]);
				Kit.Label(inner, "LblPrice", prices[i - 1] + " coins");
				Kit.Label(Kit.Obj("PropCount", inner), "LblCount", "0");
			}
			am.m_shopPayViewUI = Kit.Obj("ShopPayView", cam8);
			string[] packs = { "1,000 coins", "2,200 coins", "3,500 coins" };
			// Three pack buttons at y = -60, -120 and -180, all calling OnClickPayRMB on the
			// manager.
			for (int i = 1; i <= 3; i++) Btn(am.m_shopPayViewUI, "Pack" + i, "OnClickPayRMB", packs[i - 1], null, 0, -60 * i);

			// ---- UICameraObj4: the friends / all-players board, five rows ----
			Kit.UIRoot("UI Root (Leaderboard)", BoardLayer, out GameObject cam4, 3);
			am.UICameraObj4 = cam4;
			am.m_leaderboardAllViewUI = Kit.Obj("LeaderboardAllView", cam4);
			am.m_leaderboardFriendsViewUI = Kit.Obj("LeaderboardFriendsView", cam4);
			// The grid stacks its rows 60 units apart; all five rows share it.
			am.rankList = Kit.Obj("rankList", am.m_leaderboardAllViewUI).Add<UIGrid>(g => { g.arrangement = UIGrid.Arrangement.Vertical; g.cellHeight = 60; });
			for (int i = 0; i < 5; i++) RankRow(am.rankList.gameObject, "Row" + i);

			// ---- UICameraObj5: the local top 10 ----
			Kit.UIRoot("UI Root (Local)", LocalLayer, out GameObject cam5, 3);
			am.UICameraObj5 = cam5;
			am.m_leaderboardLocalViewUI = Kit.Obj("LeaderboardLocalView", cam5);
			am.leaderboardLocalOffsetObj = Kit.Obj("leaderboardLocalOffsetObj", am.m_leaderboardLocalViewUI);
			GameObject localPanel = Kit.Obj("Panel", am.leaderboardLocalOffsetObj);
			// Ten fixed rows 40 units apart, from y = 0 down to -360; rankLbl reads "No.1" to
			// "No.10" and the score and level labels start empty.
			for (int i = 0; i < 10; i++)
			{
				GameObject row = Kit.Obj("RankItem" + i, localPanel, 0, -40 * i);
				Kit.Label(row, "rankLbl", "No." + (i + 1));
				Kit.Label(row, "scoreLbl");
				Kit.Label(row, "levelLbl");
			}

			// ---- UICameraObj7: the novice guide overlay ----
			Kit.UIRoot("UI Root (Guide)", GuideLayer, out GameObject cam7, 4);
			am.UICameraObj7 = cam7;
			am.noviceGuidePanelUI = Kit.Obj("NoviceGuidePanel", cam7);
			// Created inactive along with any children.
			am.NoviceGuide_DianjiPrefabObj = Kit.Obj("NoviceGuide_Dianji", cam7).Hidden();

			// ---- dialogs: on a camera LockScreen does not touch ----
			Kit.UIRoot("UI Root (Dialog)", DialogLayer, out GameObject camD, 5);
			GameObject dlgPanel = am.dialogPanelUI = Kit.Obj("DialogPanel", camD);
			GameObject dlg = Kit.Obj("DialogObj", dlgPanel);
			Kit.Label(dlg, "LblNotice");
			Btn(Kit.Obj("BtnCancelObj", dlg), "BtnCancel", "OnClickDialogCancel", "Cancel");
			Btn(Kit.Obj("BtnOkObj", dlg), "BtnOk", "OnClickDialogOk", "OK");
			// Three buttons in one dialog; OK and Confirm carry the same caption but call
			// different functions.
			Btn(Kit.Obj("ConfirmBtnObj", dlg), "ConfirmBtn", "OnClickConfirmBtn", "OK");

			GameObject sharePanel = am.shareDialogPanelUI = Kit.Obj("ShareDialogPanel", camD);
			var share = sharePanel.Add<ScoreEndWeiBoShare>();
			GameObject shareDlg = Kit.Obj("DialogObj", sharePanel);
			share.shareTwitterDialogUI = shareDlg;
			Kit.Label(shareDlg, "LblTitle", "Share to Weibo");
			share.lblShareText = Kit.Label(shareDlg, "LblShareText");
			// The share text itself is clickable over a 400x100 area.
			share.lblShareText.gameObject.Add<BoxCollider>(b => b.size = new Vector3(400, 100, 1));
			// This message goes to the share panel's ScoreEndWeiBoShare rather than to the
			// manager.
			share.lblShareText.gameObject.Add<UIButtonMessage>(m => { m.target = sharePanel; m.functionName = "OnClickEditShareText"; });
			// Share and Cancel pass no target, so they call the manager, not the share component.
			Btn(Kit.Obj("BtnOkObj", shareDlg), "BtnOk", "OnClickShareTwitterOK", "Share");
			Btn(Kit.Obj("BtnCancelObj", shareDlg), "BtnCancel", "OnClickCancelShareTwitter", "Cancel");
			Kit.ShareTexts(share);
			// Must come last, because Root throws when a named root does not exist yet.
			Behaviours.Achievement();
		}

		/// <summary>A row of the friends / all-players board (WeiboRankItem with its labels).</summary>
		internal static GameObject RankRow(GameObject parent, string name)
		{
			// Builds one row and points the item's fields at its own children; the label named
			// weiboLevel goes into weiboScore1.
			GameObject row = Kit.Obj(name, parent);
			var item = row.Add<WeiboRankItem>();
			item.highlightBg = Kit.Sprite(row, "highlightBg", "rank_highlight").gameObject;
			item.blank = Kit.Sprite(row, "blank", "rank_blank").gameObject;
			item.weiboRank = Kit.Label(row, "weiboRank");
			item.weiboID = Kit.Label(row, "weiboID");
			item.weiboScore1 = Kit.Label(row, "weiboLevel");
			item.weiboScore = Kit.Label(row, "weiboScore");
			// Runs only after every field above is set.
			item.setIsBlank();
			return row;
		}
	}
}
