/*
 * Drives one scene's achievement list, leaderboard tabs and shop. Start loads the player and
 * achievement XML data and builds the screen for CubeConst.GAME_MODE through InitUI and
 * InitUIContent; button handlers then switch tabs, buy props with coins, start paid purchases,
 * post shares and redeem codes. Most clicks play an animation and continue in a method named by
 * string through Utils.callbackWhenAnimationStop, so those method names must stay as they are.
 * LockScreen blocks input by zeroing the event masks of the UI cameras and ReleaseScreen restores
 * them, and dialog paths pair the two. Network, login and payment results arrive in callbacks that
 * update labels and close dialogs, while Update polls flags in CubeConst set elsewhere.
 */
using JalriTo.Board;
using JalriTo.Board.Database;
using System.Collections.Generic;
using UnityEngine;
using JalriTo.Database;
using JalriTo.Utils;
/// <summary>
/// One instance per scene. Awake stores it in m_instance so the static LockScreenAnyWhere and
/// ReleaseScreenAnyWhere can reach the cameras, and those two must not be called before Awake has
/// set it.
/// </summary>
public class AchievementManager : MonoBehaviour
{	
	public string notInLeaderboardStr;
	/// <summary>
	/// Index into StringDefine for the name shown to players who are not logged in. It is private
	/// and never assigned in this class, so it stays 0, and StringDefine needs at least one entry.
	/// </summary>
	private static int STRING_ID_WDZGCJ;
	/// <summary>
	/// Objects removed by DestroyScenceEverything unless PluginInterface.UseQualityHigh returns
	/// true; null entries are skipped.
	/// </summary>
	public List<GameObject> destroyList;
	public List<string> StringDefine;
	public GameObject redeemBtnObj;
	public GameObject bottomRightAnchor;
	public GameObject achievementUIObj;
	public GameObject achievementOffsetObj;
	public GameObject leaderboardLocalOffsetObj;
	public GameObject leaderboardAllOffsetObj;
	public GameObject leaderboardFriendsOffsetObj;
	public GameObject shopOffsetObj;
	public GameObject achievementUIAnchor;
	public GameObject shopUIAnchor;
	public GameObject pageBtnAnchor;
	public GameObject leaderboardUiAnchor;
	public GameObject upUIAnchor;
	public GameObject leaderboardAllView_Anchor;
	public GameObject leaderboardFriendsView_Anchor;
	public GameObject leaderboardLocalView_Anchor;
	public GameObject m_achievementViewUI;
	public GameObject m_leaderboardAllViewUI;
	public GameObject m_leaderboardFriendsViewUI;
	public GameObject m_leaderboardLocalViewUI;
	public GameObject m_shopViewUI;
	public GameObject m_shopPayViewUI;
	public GameObject dialogPanelUI;
	public GameObject shareDialogPanelUI;
	public GameObject chineseLBLObj;
	/// <summary>
	/// Grid whose first five children are the rank rows reused by onReceiveScorePage. Rows are
	/// filled by child index rather than instantiated, so the grid must hold at least five
	/// children.
	/// </summary>
	public UIGrid rankList;
	public GameObject buttonNextPage;
	public GameObject buttonPreviousPage;
	public GameObject rankItemPrefab;
	public GameObject CoinsUIObj;
	/// <summary>
	/// The UI cameras whose event masks LockScreen clears and ReleaseScreen restores. UICameraObj3
	/// is also the draggable camera for the achievement rows, and UICameraObj8 carries the shop's
	/// UIDraggableCamera.
	/// </summary>
	public GameObject UICameraObj1;
	public GameObject UICameraObj2;
	public GameObject UICameraObj3;
	public GameObject UICameraObj4;
	public GameObject UICameraObj5;
	public GameObject UICameraObj7;
	public GameObject UICameraObj8;
	public GameObject noviceGuidePanelUI;
	public GameObject NoviceGuide_DianjiPrefabObj;
	public GameObject shopDragRange;
	public AudioClip clickBtnSound;
	public AudioClip showDialogBoxSound;
	public GameObject weiboLoginAll;
	public GameObject weiboLoginFriend;
	public GameObject AchievementItemPrefab;
	public GameObject LeavesEffectObj;
	/// <summary>
	/// Saved eventReceiverMask values, one per UI camera, where 0 means nothing is saved. Repeated
	/// LockScreen calls therefore keep the first saved mask, and a single ReleaseScreen undoes them
	/// all. They are static, so saved values outlive this instance.
	/// </summary>
	private static int UILayerMask1;
	private static int UILayerMask2;
	private static int UILayerMask3;
	private static int UILayerMask4;
	private static int UILayerMask5;
	private static int UILayerMask6;
	private static int UILayerMask7;
	private static int UILayerMask8;
	/// <summary>
	/// Set by ClickUNLocked and reset to 0 by CloseDialog.
	/// </summary>
	private int UnLockedLevel;
	/// <summary>
	/// Prop constant remembered by ClickBuyEvent while the type 3 buy dialog is open; the OK
	/// handler reads it to charge for and count the purchase.
	/// </summary>
	private int BuyPropID;
	private int UpgradePropID;
	/// <summary>
	/// Loaded by InitDBData in Start. ShowAchievement appends to it and writes it back through
	/// XmlManager.
	/// </summary>
	private AchievementDB achievementDB;
	private AchievementNameDB achievementNameDB;
	/// <summary>
	/// True while the paid-coins view opened by ShowPayUI replaces the shop list.
	/// ResponseClickGoBack uses it to return to the shop instead of leaving the scene.
	/// </summary>
	private bool moneyNotEnoughFlag;
	private BoardType m_boardType;
	/// <summary>
	/// Current page and page count of each online board, set from every successful score page
	/// response; the paging and refresh handlers build their requests from the current page.
	/// </summary>
	private int m_pageCurAll;
	private int m_pageCountAll;
	private int m_pageCurFriend;
	private int m_pageCountFriend;
	private static AchievementManager m_instance;
	/// <summary>
	/// Set in Awake when the scene opens in mode 4, which also locks the screen. Update releases
	/// the lock once more than 0.5 seconds of Time.time have passed, e.g. opened at 10.0 s,
	/// released on the first frame after 10.5 s.
	/// </summary>
	private bool shopScreenFlag;
	private float shopScreenStartTime;
	private AudioSource audioSource;
	/// <summary>
	/// Kind of message dialog currently open, set by ShowDialog and reset to 0 by CloseDialog. The
	/// OK and Cancel handlers switch on it, so a new dialog kind needs a case there or it falls
	/// through to a plain close.
	/// </summary>
	private int DialogType;
	/// <summary>
	/// Tab last opened by InitLeaderboardUI, as a CubeConst.LEADERBOARD_ value. Refresh and the
	/// login callbacks compare it with those constants, while the paging handlers compare it with
	/// the literals 2 and 3.
	/// </summary>
	private int leaderboardDataType;
	/// <summary>
	/// Name of the achievement row whose share started a login, kept so _onWeiboLogin can hand it
	/// back to ResponseClickAchievementItem after the login succeeds.
	/// </summary>
	private static string shareAchievementName;
	/// <summary>
	/// Price and big-level number used by ClickUNLocked.
	/// </summary>
	private static int unlockCoinsCount;
	private static int unlockbiglevel;
	/// <summary>
	/// Mode passed to InitUI, -1 until then. onWeiboShare reads it to choose whether the
	/// leaderboard or the shop share button gets updated.
	/// </summary>
	private int m_uiType = -1;
	/// <summary>
	/// URL opened by OK on dialog types 9 and 10.
	/// </summary>
	private string downloadpath = string.Empty;
	private static string unlocknotice = string.Empty;
	
	/// <summary>
	/// Runs before Start. When CubeConst.Initialized is 0 it reloads scene 0 and returns before
	/// m_instance is set, so the static lock helpers are not usable in that case.
	/// </summary>
	void Awake() {
		if (CubeConst.Initialized == 0) {
			// skip awake initial process if script load sequence is incorrect
			Application.LoadLevel(0);
			return;
		}
		
		
		// The achievement badge buttons start hidden; ShowAchievement reactivates one when its
		// achievement is recorded.
		achievementUIObj.gameObject.SetActiveRecursively(false);
		m_instance = this;
		// Mode 4 opens with input blocked, and Update lifts the lock half a second later through
		// shopScreenFlag.
		if (CubeConst.GAME_MODE == 4) {
			LockScreen();
			shopScreenFlag = true;
			shopScreenStartTime = Time.time;
		}
	}
	/// <summary>
	/// Static entry points for other scripts. They act on the instance saved in Awake and throw a
	/// NullReferenceException if Awake has not set it.
	/// </summary>
	public static void LockScreenAnyWhere() {
		m_instance.LockScreen();
	}
	public static void ReleaseScreenAnyWhere() {
		m_instance.ReleaseScreen ();
	}
	
	/// <summary>
	/// Shows the shared message dialog with notice text. It stores dialogType for the OK and Cancel
	/// handlers and locks the screen, which CloseDialog later releases. dialogMode 1 shows OK and
	/// Cancel, 2 shows only the Confirm button, and any other value leaves the buttons as the
	/// previous dialog set them. audioSource must be set by InitSound before the first call.
	/// </summary>
	private void ShowDialog(string notice, int dialogType, int dialogMode) {
		// Marks the dialog as open for the back-key handling in Tools; CloseDialog clears this
		// flag.
		Tools.SetBackwardEventFlag(CubeConst.BACKWARD_DialogShowed);
		audioSource.PlayOneShot(showDialogBoxSound);
		this.DialogType = dialogType;
		LockScreen();
		NGUITools.SetActive(dialogPanelUI, true);
		Transform DialogObj = Tools.GetChildByName(dialogPanelUI.transform, "DialogObj");
		GameObject gameObj = Tools.GetChildByName(DialogObj.transform, "LblNotice").gameObject;
		gameObj.GetComponent<UILabel>().text = notice;
		switch(dialogMode) {
		case (1): // 未解锁游戏时，弹出的对话框，包含对话框notice文字及确定、取消按钮
			Tools.GetChildByName(DialogObj.transform, "BtnCancelObj").gameObject.SetActiveRecursively(true);
			Tools.GetChildByName(DialogObj.transform, "BtnOkObj").gameObject.SetActiveRecursively(true);
			Tools.GetChildByName(DialogObj.transform, "ConfirmBtnObj").gameObject.SetActiveRecursively(false);
			break;
		case (2): // 确定按钮弹出，单击确定后，对话框关闭
			Tools.GetChildByName(DialogObj.transform, "BtnCancelObj").gameObject.SetActiveRecursively(false);
			Tools.GetChildByName(DialogObj.transform, "BtnOkObj").gameObject.SetActiveRecursively(false);
			Tools.GetChildByName(DialogObj.transform, "ConfirmBtnObj").gameObject.SetActiveRecursively(true);
			break;
		}
	}

	/// <summary>
	/// Confirm closes the dialog whatever DialogType holds. The close runs by name in
	/// LengthenClickConfirmBtn once the button animation stops.
	/// </summary>
	private void OnClickConfirmBtn(GameObject obj) {
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation, "LengthenClickConfirmBtn", gameObject);
	}
	
	/// <summary>
	/// Exits the application; reached through Cancel on dialog type 10.
	/// </summary>
	void QuitGameByDontUpdateVersion() {
		Application.Quit();
	}
	
	void LengthenClickConfirmBtn() {
		CloseDialog();
	}
	
	/// <summary>
	/// Looks for a child named BtnCancel under DialogObj, whereas ShowDialog toggles BtnCancelObj.
	/// </summary>
	void HideCancelButton() {
		Transform DialogObj = Tools.GetChildByName(dialogPanelUI.transform, "DialogObj");
		NGUITools.SetActive(Tools.GetChildByName(DialogObj, "BtnCancel").gameObject, false);
	}
	
	/// <summary>
	/// Finds the descendant named labelName under obj and replaces its UILabel text; used for the
	/// self-info labels of the leaderboard.
	/// </summary>
	private void _setLabelText(GameObject obj, string labelName, string text) {
		GameObject gameObj = Tools.GetChildByName(obj.transform, labelName).gameObject;
		gameObj.GetComponent<UILabel>().text = text;
	}
	
	/// <summary>
	/// While CubeConst.NoviceGuide_Eighth_Click_Flag is set, the animation plays but the dialog
	/// stays open. The same guard sits on go-back, buy, more-coins and share OK.
	/// </summary>
	private void OnClickDialogCancel(GameObject obj) {
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		if (CubeConst.NoviceGuide_Eighth_Click_Flag) {
			return;
		}
		Utils.callbackWhenAnimationStop(obj.animation, "LengthenClickDialogCancelEvent", gameObject);
	}
	
	/// <summary>
	/// Cancel on type 10 quits the application before the close, type 9 just closes, and every
	/// other type falls through to CloseDialog.
	/// </summary>
	void LengthenClickDialogCancelEvent() {
		switch(DialogType) {
		case 9: // 下载原包提示框
			break;
		case 10:// 下载补丁包提示框
			QuitGameByDontUpdateVersion();
			break;
		}
		CloseDialog();
	}
	
	/// <summary>
	/// Undoes ShowDialog by resetting DialogType and UnLockedLevel to 0, hiding the panel, clearing
	/// the dialog back flag and releasing the screen. Because ReleaseScreen restores all saved
	/// masks, closing here also ends any lock taken before the dialog opened.
	/// </summary>
	void CloseDialog() {
		DialogType = 0;
		UnLockedLevel = 0;
		NGUITools.SetActive(dialogPanelUI, false);
		Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_DialogShowed);
		ReleaseScreen();
	}
	
	/// <summary>
	/// Swaps the shop list for the paid-coins view and hides the more-coins and share buttons.
	/// moneyNotEnoughFlag makes the back button return to the shop, where ResponseClickGoBack shows
	/// both buttons again.
	/// </summary>
	void ShowPayUI() {
		moneyNotEnoughFlag = true;
		NGUITools.SetActive(m_shopViewUI, false);
		NGUITools.SetActive(m_shopPayViewUI, true);
		Transform ShopPanel = Tools.GetChildByName(shopUIAnchor.transform, "ShopPanel");
		Transform moreCornBtnObj = Tools.GetChildByName(ShopPanel, "moreCornBtnObj");
		NGUITools.SetActive(Tools.GetChildByName(moreCornBtnObj, "BtnMoreCorn").gameObject, false);
		Transform shareSinaBtnObj = Tools.GetChildByName(ShopPanel, "ShareSinaBtnObj");
		NGUITools.SetActive(Tools.GetChildByName(shareSinaBtnObj, "BtnShareSina").gameObject, false);
	}
	
	void OnClickDialogOk(GameObject obj) {
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation, "LengthenClickDialogOKEvent", gameObject);
	}
	
	/// <summary>
	/// Acts on OK according to DialogType. Cases that break reach CloseDialog at the end, while
	/// cases that return leave the dialog open or replace it. For example, type 1 closes and opens
	/// type 8, and OK on type 8 returns, so that dialog stays until Cancel. Types 15 and 16 open
	/// the payment dialog for the 2200 or 1000 coin pack, and PayForGameCallBack closes the message
	/// dialog afterwards.
	/// </summary>
	void LengthenClickDialogOKEvent() {
		switch(DialogType) {
		case 1: // 购买结束游戏解锁key信息确认弹出框
			CloseDialog();
			string notice = GetDialogNotice("Lbl31"); // Please pay to unlock the whole game!
			ShowDialog(notice, 8, 1);
			return;
		case 2:// 生命之泪解锁确认框
			break;
		case 3:// 购买生命之泪 待确认
			int propType = 0;
			bool propIsrecognized = true;
			// Maps the remembered prop to the number of its shop row. An unrecognised BuyPropID
			// skips the charge, and the dialog just closes.
			switch(BuyPropID) {
			case CubeConst.PROP_BOMB_ONE: // 购买炸弹 待确认
				propType = 1;
				break;
			case CubeConst.PROP_STAR_NINE: // 购买跳跃 待确认
				propType = 2;
				break;
			case CubeConst.PROP_LIGHTNING_COLUMN: // 购买行向炸弹 待确认
				propType = 3; // magic
				break;
			case CubeConst.PROP_FLAME_LAYER: // 购买列向炸弹 待确认
				propType = 4; // magic
				break;
			case CubeConst.PROP_RELIVE: // 购买生命之泪 待确认
				propType = 5;
				break;
			default:
				propIsrecognized = false;
				break;
			}
			if (propIsrecognized) {
				int propPriceBPT = GetPropPriceByPropType(BuyPropID);
				// Charges GetPropPriceByPropType for one unit, e.g. 350 coins for PROP_STAR_NINE.
				// The label is then bumped by one and the coin label redrawn.
				Tools.BuyPropAddCount(BuyPropID, 1, propPriceBPT);
				AddPropCountShowUI(propType);
				InitCoins();
			}
			break;
		case 4: // 购买生命之泪提醒
			break;
		case 5: // 无网络连接
			break;
		case 6:
			return;
		case 7:
			return;
		case 8:
			return;
		case 9:
			// Opens downloadpath; the dialog then closes through the shared CloseDialog below.
			Application.OpenURL(downloadpath);
			break;
		case 10:
			Application.OpenURL(downloadpath);
			break;
		case 11:
			return;
		case 12:
			return;
		case 13:
			return;
		case 14:
			return;
		case 15:
			ShowPayDialog(CubeConst.GAME_MODE_SHOP, CubeConst.CHANNEL_ID_FLAG,
			              CubeConst.PAY_TYPE_BUY_COINS_2K2, 0, null); // 2200 coins
			return;
		case 16:
			ShowPayDialog(CubeConst.GAME_MODE_SHOP, CubeConst.CHANNEL_ID_FLAG,
			              CubeConst.PAY_TYPE_BUY_COINS_1K, 0, null); // 1000 coins
			return;
		}
		
		CloseDialog();
	}
	/// <summary>
	/// Result handler for a coin-pack payment. Status 0 credits the pack by payType (1000, 2200 or
	/// 3500 coins, 0 for any other type), logs the success, redraws the coin label and closes the
	/// dialog. Status -1 shows a failure notice as type 9 with only a Confirm button. Status -2 and
	/// any other status only remove the waiting mask.
	/// </summary>
	private void buyCoinsResponse(int channelIdIndex, int payChannel, int payType, int status, object callbackArg) {
		switch (status) {
		case 0:
			int coins = 0;
			switch(payType) {
			case CubeConst.PAY_TYPE_BUY_COINS_1K:
				coins = 1000;
				break;
			case CubeConst.PAY_TYPE_BUY_COINS_2K2:
				coins = 2200;
				break;
			case CubeConst.PAY_TYPE_BUY_COINS_3K5:
				coins = 3500;
				break;
			}
			Tools.AddCoins(coins);
			string logstr = Tools.getPayLog(CubeConst.GAME_MODE_SHOP, channelIdIndex, payChannel, payType, true);
			JalriTo.Board.WeiboBoard.RecordsUserAction(logstr);
			InitCoins();
			CloseDialog();
			WaitingMaskController.HideWaiting();
			break;
		case -1:
			WaitingMaskController.HideWaiting();
			string notice = GetDialogNotice("Lbl33"); // puchase failed!
			ShowDialog(notice, 9, 2);
			break;
		case -2:
			WaitingMaskController.HideWaiting();
			break;
		default:
			WaitingMaskController.HideWaiting ();
			break;
		}
	}
	
	/// <summary>
	/// Records an achievement once and shows its badge. type 2 selects id 43, and any other type
	/// keeps id 0. If the id is already in achievementDB nothing happens. Otherwise only ids 33 to
	/// 36 and 43 have a badge button, and only for those is the entry added with awardBackgroundId
	/// 2 and the whole database saved. An id without a case is neither shown nor recorded.
	/// </summary>
	private void ShowAchievement(int type) {
		int id = 0; // achievement id in xml db
		if (type == 1) {
			
		} else if (type == 2) {
			id = 43; // magic
		}
		
		// if exists, return directly
		foreach (Achievement existsId in achievementDB.achievementIdList) {
			if (existsId.achievementId == id) {
				return;
			}
		}
		
		Transform ButtonPlay = null;
		switch(id) {
		case 33: // 炸弹
			ButtonPlay = Tools.GetChildByName(achievementUIObj.transform, "ButtonBomb");
			break;
		case 34: // TNT
			ButtonPlay = Tools.GetChildByName(achievementUIObj.transform, "ButtonTNTBomb");
			break;
		case 35: // 十字
			ButtonPlay = Tools.GetChildByName(achievementUIObj.transform, "ButtonLayerBomb");
			break;
		case 36: // 全屏
			ButtonPlay = Tools.GetChildByName(achievementUIObj.transform, "ButtonColumnBomb");
			break;
		case 43:
			ButtonPlay = Tools.GetChildByName(achievementUIObj.transform, "ButtonEnjoyOnline");
			break;
		}
		
		if (ButtonPlay != null) {
			ButtonPlay.gameObject.SetActiveRecursively(true);
			ButtonPlay.animation.CrossFade("chengjiu_logo2", 0.2f);
			Achievement achievement = new Achievement();
			achievement.achievementId = id;
			achievement.awardBackgroundId = 2;
			achievementDB.achievementIdList.Add(achievement);
			XmlManager xmlManager = new XmlManager();
			xmlManager.SaveAchievementData(achievementDB);
		}
	}

	/// <summary>
	/// Requests the page after the current one for the open tab: leaderboardDataType 2 uses the
	/// friends board, 3 the all-user board, and any other value does nothing. The counters change
	/// only when onReceiveScorePage handles the response.
	/// </summary>
	private void OnClickNextPage(GameObject obj) {
		switch (leaderboardDataType) {
		case 2:
			WaitingMaskController.ShowWaiting();
			WeiboBoard.GetScorePage(BoardType.FRIEND_ONLY, 0, m_pageCurFriend+1, false, new WEIBO_GETSCOREPAGE_CALLBACK(onReceiveScorePage));
			break;
		case 3:
			WaitingMaskController.ShowWaiting();
			WeiboBoard.GetScorePage(BoardType.ALL_USER, 0, m_pageCurAll+1, false, new WEIBO_GETSCOREPAGE_CALLBACK(onReceiveScorePage));
			break;
		}
	}
	
	/// <summary>
	/// Mirror of OnClickNextPage for the previous page. onReceiveScorePage hides this button on
	/// page 1, so while it is hidden no request for page 0 is made.
	/// </summary>
	private void OnClickPrevPage(GameObject obj) {
		switch (leaderboardDataType) {
		case 2:
			WaitingMaskController.ShowWaiting();
			WeiboBoard.GetScorePage(BoardType.FRIEND_ONLY, 0, m_pageCurFriend-1, false, new WEIBO_GETSCOREPAGE_CALLBACK(onReceiveScorePage));
			break;
		case 3:
			WaitingMaskController.ShowWaiting();
			WeiboBoard.GetScorePage(BoardType.ALL_USER, 0, m_pageCurAll-1, false, new WEIBO_GETSCOREPAGE_CALLBACK(onReceiveScorePage));
			break;
		}
	}
	
	/// <summary>
	/// Callback for the score page requests. On success it records the board type and page numbers,
	/// sets the paging buttons, fills rank rows from records in order and blanks the rest up to
	/// five. A record belonging to the logged-in user is highlighted, and the user's stored info
	/// and self-info labels are merged with the local settings. On failure both paging buttons are
	/// hidden, and the rows keep their old content.
	/// </summary>
	private void onReceiveScorePage(WeiboState state, BoardType type, int scoreGroup, int pageSize, int page, int pageCount, List<RecordInfo> records) {
		WaitingMaskController.HideWaiting();
		GameObject obj = null;
		if (state == WeiboState.STATE_SUCCESS) {
			Transform leaderboardPanel = Tools.GetChildByName(leaderboardUiAnchor.transform, "LeaderboardPanel");
			GameObject selfInfoObj = Tools.GetChildByName(leaderboardPanel, "selfInfoObj").gameObject;
			m_boardType = type;
			
			// The buttons follow the returned page: page 1 of 1 hides both, page 2 of 4 shows
			// both, and page 4 of 4 hides only next.
			if (page == pageCount) {
				NGUITools.SetActive(buttonNextPage, false);
			} else {
				NGUITools.SetActive(buttonNextPage, true);
			}
			
			if (page == 1) {
				NGUITools.SetActive(buttonPreviousPage, false);
			} else {
				NGUITools.SetActive(buttonPreviousPage, true);
			}
			
			switch(type) {
			case (BoardType.ALL_USER): 
				m_pageCurAll = page;
				m_pageCountAll = pageCount;
				
				// Row i shows record i, so rankList must have at least records.Count children or
				// GetChild throws.
				for (int i = 0; i < records.Count; ++i) {
					RecordInfo record = records[i];
					obj = rankList.transform.GetChild(i).gameObject;
					WeiboRankItem rankItem = obj.GetComponent<WeiboRankItem>();
					rankItem.setIsNormal();
					rankItem.setID(record.info.name);
					rankItem.setRank(record.ranking);
					rankItem.setScore(record.info.highscore);
					rankItem.setScore1(record.info.i_extra_0);
					rankItem.setScore2(record.info.i_extra_1);
					rankItem.setScore3(record.info.i_extra_2);
					rankItem.setScore4(record.info.i_extra_3);
					// The user's own entry takes the higher of the server and local values, e.g.
					// server highscore 12000 and local ahighscore 15000 give 15000. Level compares
					// i_extra_0 with alevel in the same way. The merged values are written back
					// with SetUserInfo, while the other extra fields come from the server record.
					if (record.info.weiboid == JalriTo.Board.WeiboBoard.GetWeiboId())
					{
						rankItem.setHighlightMode(true);
						UserInfo user = WeiboBoard.GetUserInfo();
						int userHighScore = WeiboBoard.GetSettingsInt("ahighscore", 0);
						int userLevel = WeiboBoard.GetSettingsInt("alevel", 0);
						int finalLevel = Mathf.Max(record.info.i_extra_0, userLevel);
						int finalScore = Mathf.Max(record.info.highscore, userHighScore);
						user.highscore = finalScore;
						user.i_extra_0 = finalLevel;
						user.i_extra_1 = record.info.i_extra_1;
						user.i_extra_2 = record.info.i_extra_2;
						user.i_extra_3 = record.info.i_extra_3;
						WeiboBoard.SetUserInfo(user);
						_setLabelText(selfInfoObj, "LblLevel", "Level "+finalLevel.ToString());
						_setLabelText(selfInfoObj, "LblScore", finalScore.ToString("N0"));
						// deal with not in leaderborad show
						Transform lblIndexNotInLeaderbord = Tools.GetChildByName(selfInfoObj.transform, "LblIndexNotInLeaderbord");
						Transform lblIndex = Tools.GetChildByName(selfInfoObj.transform, "LblIndex");
						// On the all-user board a rank above 5000 shows the not-in-leaderboard
						// label instead of the number. Either label may be absent, so each is
						// null-checked.
						if (record.ranking > 5000) {
							if (lblIndexNotInLeaderbord != null) {
								NGUITools.SetActive(lblIndexNotInLeaderbord.gameObject, true);
							}
							if (lblIndex != null) {
								NGUITools.SetActive(lblIndex.gameObject, false);
							}
						} else {
							if (lblIndexNotInLeaderbord != null) {
								NGUITools.SetActive(lblIndexNotInLeaderbord.gameObject, false);
							}
							if (lblIndex != null) {
								NGUITools.SetActive(lblIndex.gameObject, true);
							}
							_setLabelText(selfInfoObj, "LblIndex", record.ranking.ToString());
						}
					} else {
						rankItem.setHighlightMode(false);
					}
				}
				break;
			// Friends board: rows are filled as above, but the own rank number is shown and the
			// not-in-leaderboard label hidden whatever the rank.
			case (BoardType.FRIEND_ONLY):
				m_pageCurFriend = page;
				m_pageCountFriend = pageCount;
				
				for (int i = 0; i < records.Count; ++i) {
					RecordInfo record = records[i];
					obj = rankList.transform.GetChild(i).gameObject;
					WeiboRankItem rankItem = obj.GetComponent<WeiboRankItem>();
					rankItem.setIsNormal();
					rankItem.setID(record.info.name);
					rankItem.setRank(record.ranking);
					rankItem.setScore(record.info.highscore);
					rankItem.setScore1(record.info.i_extra_0);
					rankItem.setScore2(record.info.i_extra_1);
					rankItem.setScore3(record.info.i_extra_2);
					rankItem.setScore4(record.info.i_extra_3);
					if (record.info.weiboid == JalriTo.Board.WeiboBoard.GetWeiboId())
					{
						rankItem.setHighlightMode(true);
						UserInfo user = WeiboBoard.GetUserInfo();
						int userHighScore = WeiboBoard.GetSettingsInt("ahighscore", 0);
						int userLevel = WeiboBoard.GetSettingsInt("alevel", 0);
						int finalLevel = Mathf.Max(record.info.i_extra_0, userLevel);
						int finalScore = Mathf.Max(record.info.highscore, userHighScore);
						user.highscore = finalScore;
						user.i_extra_0 = finalLevel;
						user.i_extra_1 = record.info.i_extra_1;
						user.i_extra_2 = record.info.i_extra_2;
						user.i_extra_3 = record.info.i_extra_3;
						WeiboBoard.SetUserInfo(user);
						_setLabelText(selfInfoObj, "LblLevel", "Level "+finalLevel.ToString());
						_setLabelText(selfInfoObj, "LblScore", finalScore.ToString("N0"));
						Transform lblIndexNotInLeaderbord = Tools.GetChildByName(selfInfoObj.transform, "LblIndexNotInLeaderbord");
						if (lblIndexNotInLeaderbord != null) {
							lblIndexNotInLeaderbord.gameObject.SetActiveRecursively(false);
						}
						_setLabelText(selfInfoObj, "LblIndex", record.ranking.ToString());
					} else {
						rankItem.setHighlightMode(false);
					}
				}
				break;
			}
			// Blanks the rows from records.Count up to index 4, e.g. 3 records blank rows 3 and 4.
			// With five or more records this loop does nothing.
			for (int i = records.Count; i < 5; ++i) {
				obj = rankList.transform.GetChild(i).gameObject;
				WeiboRankItem rankItem = obj.GetComponent<WeiboRankItem>();
				rankItem.setIsBlank();
			}

		} else {
			NGUITools.SetActive(buttonNextPage, false);
			NGUITools.SetActive(buttonPreviousPage, false);
		}
	}
	
	/// <summary>
	/// Redraws the coin label from CubeDB.playerDB.coinsCount with group separators ("N0"), e.g.
	/// 12500 shows as 12,500 under an English culture. Call it after any change to the coin count.
	/// </summary>
	private void InitCoins() {
		GameObject coinsCountObj = Tools.GetChildByName(CoinsUIObj.transform, "CoinsCountLBL").gameObject;
		coinsCountObj.GetComponent<UILabel>().text = CubeDB.playerDB.coinsCount.ToString("N0");
	}
	
	/// <summary>
	/// Switches the screen to one mode by toggling anchors, views and the three title objects so
	/// that one group is visible. Shop mode also fills prop counts and coins; leaderboard mode sets
	/// up the share button and opens the friends tab. Any other mode only records m_uiType and
	/// hides the paid view.
	/// </summary>
	private void InitUI(int type) {
		m_uiType = type;
		Transform Panel = Tools.GetChildByName(upUIAnchor.transform, "Panel");
		NGUITools.SetActive(m_shopPayViewUI, false);
		switch(type) {
		case CubeConst.GAME_MODE_ACHIEVEMENT:
			//hide shop ui and leaderboard ui
			NGUITools.SetActive(redeemBtnObj, false);
			NGUITools.SetActive(LeavesEffectObj, false);
			NGUITools.SetActive(pageBtnAnchor, false);
			NGUITools.SetActive(achievementUIAnchor, true); // CN/EN achieve lbl
			NGUITools.SetActive(shopUIAnchor, false);
			NGUITools.SetActive(leaderboardUiAnchor, false); 
			// show achievement ui
			NGUITools.SetActive(m_achievementViewUI, true);
			// Panel may be missing; when present, exactly one of AchievementCN, LeaderBoardCN and
			// ShopCN is left active.
			if (Panel != null) { // CN/EN lbl
				Tools.GetChildByName(Panel, "AchievementCN").gameObject.SetActiveRecursively(true);
				Tools.GetChildByName(Panel, "LeaderBoardCN").gameObject.SetActiveRecursively(false);
				Tools.GetChildByName(Panel, "ShopCN").gameObject.SetActiveRecursively(false);
			}
			NGUITools.SetActive(m_leaderboardLocalViewUI, false);
			NGUITools.SetActive(m_leaderboardAllViewUI, false);
			NGUITools.SetActive(m_leaderboardFriendsViewUI, false);
			NGUITools.SetActive(m_shopViewUI, false);
			NGUITools.SetActive(weiboLoginAll, false);
			NGUITools.SetActive(weiboLoginFriend, false);
			NGUITools.SetActive(CoinsUIObj, false);
			NGUITools.SetActive(bottomRightAnchor, false);
			break;
			
		case CubeConst.GAME_MODE_SHOP:
			//hide achievement ui and leaderboard ui
			NGUITools.SetActive(redeemBtnObj, true);
			NGUITools.SetActive(LeavesEffectObj, false);
			NGUITools.SetActive(achievementUIAnchor, false);
			NGUITools.SetActive(shopUIAnchor, true); // CN/EN shop lbl
			if (Panel != null) {
				Tools.GetChildByName(Panel, "AchievementCN").gameObject.SetActiveRecursively(false);
				Tools.GetChildByName(Panel, "LeaderBoardCN").gameObject.SetActiveRecursively(false);
				Tools.GetChildByName(Panel, "ShopCN").gameObject.SetActiveRecursively(true);
			}
			NGUITools.SetActive(leaderboardUiAnchor, false);
			// show shop ui
			NGUITools.SetActive(m_shopViewUI, true);
			NGUITools.SetActive(m_achievementViewUI, false);
			NGUITools.SetActive(m_leaderboardLocalViewUI, false);
			NGUITools.SetActive(m_leaderboardAllViewUI, false);
			NGUITools.SetActive(m_leaderboardFriendsViewUI, false);
			NGUITools.SetActive(CoinsUIObj, true);
			NGUITools.SetActive(bottomRightAnchor, false);
			// InitShopUI runs before InitCoins; it fills the prop counts and share button, and
			// InitCoins then sets the balance label.
			InitShopUI();
			InitCoins();


			bool isNoviceGuideStepEight = Tools.NoviceGuideIsCompleted(CubeConst.NOVIVE_BUYPROP_UI, CubeDB.playerDB);
			isNoviceGuideStepEight = true; // magic
			if (!isNoviceGuideStepEight) {
				// noviceguide Step Eight
				Vector3 tempUICameraVec = UICameraObj8.transform.localPosition;
				UICameraObj8.transform.localPosition = new Vector3(tempUICameraVec.x, 3716.65f, tempUICameraVec.z);
				Tools.ShowNoviceGuide(CubeConst.NOVIVE_BUYPROP_UI, 1, noviceGuidePanelUI, NoviceGuide_DianjiPrefabObj, null, null);
				UICameraObj8.GetComponent<UIDraggableCamera>().IsNotDragFlag = true;
			} else {
				UICameraObj8.GetComponent<UIDraggableCamera>().IsNotDragFlag = false;
			}

			break;
		case CubeConst.GAME_MODE_LEADERBOARD:
			NGUITools.SetActive(redeemBtnObj, false);
			NGUITools.SetActive(LeavesEffectObj, true);
			NGUITools.SetActive(pageBtnAnchor, true);
			// hide achievement ui and shop ui
			NGUITools.SetActive(m_achievementViewUI, false);
			NGUITools.SetActive(m_leaderboardAllViewUI, false);
			NGUITools.SetActive(m_leaderboardFriendsViewUI, false);
			NGUITools.SetActive(m_shopViewUI, false);
			// show leaderboard ui
			NGUITools.SetActive(m_leaderboardLocalViewUI, true);
			NGUITools.SetActive(achievementUIAnchor, false);
			NGUITools.SetActive(shopUIAnchor, false);
			NGUITools.SetActive(leaderboardUiAnchor, true);  // CN/EN leaderboard lbl
			if (Panel != null) {
				Tools.GetChildByName(Panel, "AchievementCN").gameObject.SetActiveRecursively(false);
				Tools.GetChildByName(Panel, "LeaderBoardCN").gameObject.SetActiveRecursively(true);
				Tools.GetChildByName(Panel, "ShopCN").gameObject.SetActiveRecursively(false);
			}
			NGUITools.SetActive(bottomRightAnchor, true);

			// When CHANNEL_ID_FLAG is not 0, the U350 badge is hidden once today's share is
			// recorded, and the button is greyed and disabled while Tools.AlreadySharedJustNow is
			// true.
			if (CubeConst.CHANNEL_ID_FLAG == 0) { // sina vision hide sina btn
				NGUITools.SetActive(Tools.GetChildByName(bottomRightAnchor.transform, "ShareSinaBtnObj").gameObject, false);
			} else {
				GameObject U350Obj = Tools.GetChildByName(Tools.GetChildByName(bottomRightAnchor.transform, "ShareSinaBtnObj"), "U350").gameObject;
				if (Tools.TodayIsSharedTwitter()) {
					U350Obj.SetActiveRecursively(false);
				}

				GameObject BtnShareSinaObj = Tools.GetChildByName(Tools.GetChildByName(Tools.GetChildByName(bottomRightAnchor.transform, "ShareSinaBtnObj"), "LeaderBoardShareSina"), "Background").gameObject;
				UISprite backgroundSprite = BtnShareSinaObj.GetComponent<UISprite>();
				if (Tools.AlreadySharedJustNow()) {
					backgroundSprite.spriteName = "UI_buttonani3_dead";
					Tools.GetChildByName(Tools.GetChildByName(bottomRightAnchor.transform, "ShareSinaBtnObj"), "LeaderBoardShareSina").GetComponent<UIButton>().enabled = false;
				} else {
					backgroundSprite.spriteName = "UI_buttonani3";
					Tools.GetChildByName(Tools.GetChildByName(bottomRightAnchor.transform, "ShareSinaBtnObj"), "LeaderBoardShareSina").GetComponent<UIButton>().enabled = true;
				}
			}
			// default to friends board
			InitLeaderboardUI(CubeConst.LEADERBOARD_FREINDS);
			
			NGUITools.SetActive(CoinsUIObj, false);
			
			// hide game center btn on ios
			Transform gameCenterBtnObj = Tools.GetChildByName(bottomRightAnchor.transform, "GameCenterBtnObj");
			if (gameCenterBtnObj != null) {
				gameCenterBtnObj.gameObject.SetActiveRecursively(false);
			}
			
			break;
		}
	}
	
	/// <summary>
	/// Opens one leaderboard tab and stores it in leaderboardDataType. The local tab reads the
	/// saved local leaderboard XML. The friends and all tabs show the self-info row from the server
	/// user or from local values and, when logged in and online, start a score page request. All
	/// three share the UpMenu buttons: the open tab shows its Selected variant and the other two
	/// show plain buttons.
	/// </summary>
	private void InitLeaderboardUI(int type) {
		leaderboardDataType = type;
		switch(type) {
		case CubeConst.LEADERBOARD_LOCAL:
			NGUITools.SetActive(m_leaderboardLocalViewUI, true);
			NGUITools.SetActive(m_leaderboardFriendsViewUI, false);
			NGUITools.SetActive(m_leaderboardAllViewUI, false);
			
			// hide refresh btn
			GameObject refreshBtn = Tools.GetChildByName(bottomRightAnchor.transform, "RefreshBtnObj").gameObject;
			NGUITools.SetActive(refreshBtn, false);
			NGUITools.SetActive(buttonPreviousPage.gameObject, false);
			NGUITools.SetActive(buttonNextPage.gameObject, false);
			
			// hide self info ui
			Transform leaderboardPanelTmp = Tools.GetChildByName(leaderboardUiAnchor.transform, "LeaderboardPanel");
			NGUITools.SetActive(Tools.GetChildByName(leaderboardPanelTmp, "selfInfoObj").gameObject, false);
			
			// hide weibo btns
			NGUITools.SetActive(weiboLoginAll, false);
			NGUITools.SetActive(weiboLoginFriend, false);
			
			// btn UI change
			Transform UpMenu = Tools.GetChildByName(leaderboardPanelTmp, "UpMenu");
			NGUITools.SetActive(Tools.GetChildByName(UpMenu, "LocalBtn").gameObject, false);
			NGUITools.SetActive(Tools.GetChildByName(UpMenu, "FriendsBtn").gameObject, true);
			NGUITools.SetActive(Tools.GetChildByName(UpMenu, "AllBtn").gameObject, true);
			NGUITools.SetActive(Tools.GetChildByName(UpMenu, "LocalBtnSelected").gameObject, true);
			NGUITools.SetActive(Tools.GetChildByName(UpMenu, "FriendsBtnSelected").gameObject, false);
			NGUITools.SetActive(Tools.GetChildByName(UpMenu, "AllBtnSelected").gameObject, false);
			
			// InitLocalLeaderboardContent does not touch these rows; it may start a pending score
			// upload to the server.
			InitLocalLeaderboardContent();
			LocalLeaderbordDB localLBDB = new XmlManager().ReadLocalLeaderboardData();
			List<LocalLeaderboard> localLBList = new List<LocalLeaderboard>();
			if (localLBDB != null && localLBDB.leaderboardList.Count > 0) {
				localLBList = localLBDB.leaderboardList;
				// Sorted highest score first through sortLocalLeaderboardData. With no file or an
				// empty list, every row is hidden below.
				localLBList.Sort(sortLocalLeaderboardData);
			}
			string nodeName = string.Empty;
			LocalLeaderboard tempLocalLeader = null;
			GameObject rankItemObj = Tools.GetChildByName(leaderboardLocalOffsetObj.transform, "Panel").gameObject;
			Transform parentTr;
			// Fills RankItem0 onward in sorted order, so the rows expect at most ten entries
			// (RankItem0 to RankItem9). For example, four entries fill rows 0 to 3, and the loop
			// below hides rows 4 to 9.
			for (int i = 0; i < localLBList.Count; i++) {
				tempLocalLeader = localLBList[i];
				nodeName = "RankItem" + i;
				parentTr = Tools.GetChildByName(rankItemObj.transform, nodeName);
				parentTr.gameObject.SetActiveRecursively(true);
				Transform scoreLblTr = Tools.GetChildByName(parentTr, "scoreLbl");
				Transform levelLblTr = Tools.GetChildByName(parentTr, "levelLbl");
				scoreLblTr.GetComponent<UILabel>().text = tempLocalLeader.score.ToString("N0");
				levelLblTr.GetComponent<UILabel>().text = "Level " + tempLocalLeader.level.ToString();
			}
			// RankItem9 is hidden on TargetDeviceType.IPAD and on screens whose ratio is 1.4 or
			// less, even if a tenth entry was written to it above.
			parentTr = Tools.GetChildByName(rankItemObj.transform, "RankItem9");
			if (Util.GetTargetDeviceType() == TargetDeviceType.IPAD) {
				parentTr.gameObject.SetActiveRecursively(false);
			} else if (Util.GetScreenRadio() <= (1.4f)) { // iphone4s is 1.4455
				parentTr.gameObject.SetActiveRecursively(false);
			}
			for (int i = localLBList.Count; i < 10; i++) {
				nodeName = "RankItem" + i;
				parentTr = Tools.GetChildByName(rankItemObj.transform, nodeName);
				parentTr.gameObject.SetActiveRecursively(false);
			}
			break;
		case CubeConst.LEADERBOARD_FREINDS:
			NGUITools.SetActive(m_leaderboardLocalViewUI, false);
			GameObject refreshBtn2 = Tools.GetChildByName(bottomRightAnchor.transform, "RefreshBtnObj").gameObject;
			// show self info ui
			NGUITools.SetActive(buttonPreviousPage.gameObject, true);
			NGUITools.SetActive(buttonNextPage.gameObject, true);
			Transform leaderboardPanel = Tools.GetChildByName(leaderboardUiAnchor.transform, "LeaderboardPanel");
			NGUITools.SetActive(Tools.GetChildByName(leaderboardPanel, "selfInfoObj").gameObject, true);
			GameObject selfInfoObj = Tools.GetChildByName(leaderboardPanel, "selfInfoObj").gameObject;
			// show/hide weibo btn
			NGUITools.SetActive(weiboLoginAll, false);
			NGUITools.SetActive(weiboLoginFriend, true);
			
			// btn UI change
			Transform upMenu = Tools.GetChildByName(leaderboardPanel, "UpMenu");
			NGUITools.SetActive(Tools.GetChildByName(upMenu, "LocalBtn").gameObject, true);
			NGUITools.SetActive(Tools.GetChildByName(upMenu, "FriendsBtn").gameObject, false);
			NGUITools.SetActive(Tools.GetChildByName(upMenu, "AllBtn").gameObject, true);
			NGUITools.SetActive(Tools.GetChildByName(upMenu, "LocalBtnSelected").gameObject, false);
			NGUITools.SetActive(Tools.GetChildByName(upMenu, "FriendsBtnSelected").gameObject, true);
			NGUITools.SetActive(Tools.GetChildByName(upMenu, "AllBtnSelected").gameObject, false);
			
			
			// update
			bool isWeiboLogin = false;
			if(JalriTo.Board.WeiboBoard.IsWeiboLogin()) {
				UserInfo user = JalriTo.Board.WeiboBoard.GetUserInfo();
				if (user != null) {
					NGUITools.SetActive(refreshBtn2, true);
					NGUITools.SetActive(weiboLoginFriend, false);

					_setLabelText(selfInfoObj, "LblName", user.name);
					// Level and score show the higher of the server user values and the local
					// alevel and ahighscore settings, e.g. server level 8 and local level 11 show
					// Level 11. The rank label stays empty until a score page arrives.
					int userLevel = user.i_extra_0;
					int userLocalLevel = WeiboBoard.GetSettingsInt("alevel", 0);
					int userHighScore = user.highscore;
					int userLocalHighScore = JalriTo.Board.WeiboBoard.GetSettingsInt("ahighscore", 0);
					userLevel = Mathf.Max(userLevel, userLocalLevel);
					userHighScore = Mathf.Max(userHighScore, userLocalHighScore);
					_setLabelText(selfInfoObj, "LblLevel", "Level "+userLevel.ToString());
					_setLabelText(selfInfoObj, "LblScore", userHighScore.ToString("N0"));
					_setLabelText(selfInfoObj, "LblIndex", string.Empty);
					Transform lblIndexNotInLeaderbord = Tools.GetChildByName(selfInfoObj.transform, "LblIndexNotInLeaderbord");
					if (lblIndexNotInLeaderbord != null) {
						NGUITools.SetActive(lblIndexNotInLeaderbord.gameObject, false);
					}
					
					NGUITools.SetActive(buttonPreviousPage, false);
					NGUITools.SetActive(buttonNextPage, false);

					// m_leaderboardAllViewUI holds the rows used by both online tabs, and
					// onReceiveScorePage fills it. The paging buttons stay hidden until that
					// callback sets them from the returned page.
					NGUITools.SetActive(m_leaderboardAllViewUI, true);
					isWeiboLogin = true;

					if (PluginInterface.GetNetSignal() != PluginInterface.NONE_SIGNAL) {
						WaitingMaskController.ShowWaiting();
						WeiboBoard.GetScorePage(BoardType.FRIEND_ONLY, 0, -1, false, new WEIBO_GETSCOREPAGE_CALLBACK(onReceiveScorePage));
					} else {
						NoConnectionNetWorkNotice();
					}
				}
			} else {
				// deal with free user without login
				int userLevel = CubeConst.level;
				int userLocalLevel = WeiboBoard.GetSettingsInt("alevel", 0);
				int userHighScore = CubeConst.SCORE;
				int userLocalHighScore = JalriTo.Board.WeiboBoard.GetSettingsInt("ahighscore", 0);
				userLevel = Mathf.Max(userLevel, userLocalLevel);
				userHighScore = Mathf.Max(userHighScore, userLocalHighScore);
				_setLabelText(selfInfoObj, "LblName", StringDefine[STRING_ID_WDZGCJ]);
				_setLabelText(selfInfoObj, "LblLevel", "Level "+userLevel.ToString());
				_setLabelText(selfInfoObj, "LblScore", userHighScore.ToString("N0"));
				_setLabelText(selfInfoObj, "LblIndex", string.Empty);
				Transform lblIndexNotInLeaderbord = Tools.GetChildByName(selfInfoObj.transform, "LblIndexNotInLeaderbord");
				if (lblIndexNotInLeaderbord != null) {
					NGUITools.SetActive(lblIndexNotInLeaderbord.gameObject, false);
				}
				
				NGUITools.SetActive(buttonNextPage, false);
				NGUITools.SetActive(buttonPreviousPage, false);
			}
			
			if (!isWeiboLogin){
				NGUITools.SetActive(m_leaderboardAllViewUI, false);
				NGUITools.SetActive(refreshBtn2, false);
			}
			
			break;
		// Same layout as the friends tab, but the first request goes to
		// onReceiveScorePageGetRanking, which reads the user's own rank before page 1 is loaded.
		case CubeConst.LEADERBOARD_ALL:
			NGUITools.SetActive(m_leaderboardLocalViewUI, false);
			GameObject refreshBtn1 = Tools.GetChildByName(bottomRightAnchor.transform, "RefreshBtnObj").gameObject;
			// show self info ui
			NGUITools.SetActive(buttonPreviousPage.gameObject, true);
			NGUITools.SetActive(buttonNextPage.gameObject, true);
			Transform _leaderboardPanel = Tools.GetChildByName(leaderboardUiAnchor.transform, "LeaderboardPanel");
			NGUITools.SetActive(Tools.GetChildByName(_leaderboardPanel, "selfInfoObj").gameObject, true);
			GameObject selfInfoObj1 = Tools.GetChildByName(_leaderboardPanel, "selfInfoObj").gameObject;
			// show/hide weibo btn
			NGUITools.SetActive(weiboLoginFriend, false);
			NGUITools.SetActive(weiboLoginAll, true);
			
			// btn UI change
			Transform upMenu1 = Tools.GetChildByName(_leaderboardPanel, "UpMenu");
			NGUITools.SetActive(Tools.GetChildByName(upMenu1, "LocalBtn").gameObject, true);
			NGUITools.SetActive(Tools.GetChildByName(upMenu1, "FriendsBtn").gameObject, true);
			NGUITools.SetActive(Tools.GetChildByName(upMenu1, "AllBtn").gameObject, false);
			NGUITools.SetActive(Tools.GetChildByName(upMenu1, "LocalBtnSelected").gameObject, false);
			NGUITools.SetActive(Tools.GetChildByName(upMenu1, "FriendsBtnSelected").gameObject, false);
			NGUITools.SetActive(Tools.GetChildByName(upMenu1, "AllBtnSelected").gameObject, true);
			
			
			// update
			bool isWeiboLogin1 = false;
			if(JalriTo.Board.WeiboBoard.IsWeiboLogin()) {
				UserInfo user = JalriTo.Board.WeiboBoard.GetUserInfo();
				if (user != null) {
					NGUITools.SetActive(refreshBtn1, true);
					NGUITools.SetActive(weiboLoginAll, false);

					_setLabelText(selfInfoObj1, "LblName", user.name);
					int userLevel = user.i_extra_0;
					int userLocalLevel = WeiboBoard.GetSettingsInt("alevel", 0);
					int userHighScore = user.highscore;
					int userLocalHighScore = JalriTo.Board.WeiboBoard.GetSettingsInt("ahighscore", 0);
					userLevel = Mathf.Max(userLevel, userLocalLevel);
					userHighScore = Mathf.Max(userHighScore, userLocalHighScore);
					_setLabelText(selfInfoObj1, "LblLevel", "Level "+userLevel.ToString());
					_setLabelText(selfInfoObj1, "LblScore", userHighScore.ToString("N0"));
					_setLabelText(selfInfoObj1, "LblIndex", string.Empty);
					Transform lblIndexNotInLeaderbord = Tools.GetChildByName(selfInfoObj1.transform, "LblIndexNotInLeaderbord");
					if (lblIndexNotInLeaderbord != null) {
						NGUITools.SetActive(lblIndexNotInLeaderbord.gameObject, false);
					}
					
					NGUITools.SetActive(buttonPreviousPage, false);
					NGUITools.SetActive(buttonNextPage, false);

					NGUITools.SetActive(m_leaderboardAllViewUI, true);
					isWeiboLogin1 = true;

					if (PluginInterface.GetNetSignal() != PluginInterface.NONE_SIGNAL) {
						WaitingMaskController.ShowWaiting();
						WeiboBoard.GetScorePage(BoardType.ALL_USER, 0, -1, false, new WEIBO_GETSCOREPAGE_CALLBACK(onReceiveScorePageGetRanking));
					} else {
						NoConnectionNetWorkNotice();
					}
				}
			} else {
				// deal with free user without login
				int userLevel = CubeConst.level;
				int userLocalLevel = WeiboBoard.GetSettingsInt("alevel", 0);
				int userHighScore = CubeConst.SCORE;
				int userLocalHighScore = JalriTo.Board.WeiboBoard.GetSettingsInt("ahighscore", 0);
				userLevel = Mathf.Max(userLevel, userLocalLevel);
				userHighScore = Mathf.Max(userHighScore, userLocalHighScore);
				_setLabelText(selfInfoObj1, "LblName", StringDefine[STRING_ID_WDZGCJ]);
				_setLabelText(selfInfoObj1, "LblLevel", "Level "+userLevel.ToString());
				_setLabelText(selfInfoObj1, "LblScore", userHighScore.ToString("N0"));
				_setLabelText(selfInfoObj1, "LblIndex", string.Empty);
				Transform lblIndexNotInLeaderbord = Tools.GetChildByName(selfInfoObj1.transform, "LblIndexNotInLeaderbord");
				if (lblIndexNotInLeaderbord != null) {
					NGUITools.SetActive(lblIndexNotInLeaderbord.gameObject, false);
				}
				
				NGUITools.SetActive(buttonNextPage, false);
				NGUITools.SetActive(buttonPreviousPage, false);
			}
			
			if (!isWeiboLogin1){
				NGUITools.SetActive(m_leaderboardAllViewUI, false);
				NGUITools.SetActive(refreshBtn1, false);
				
			}
			
			break;
		}
	}
	
	/// <summary>
	/// First step of the all-user tab. It searches the returned records for the logged-in user's
	/// weiboid, shows the merged level and score, and shows the rank only when it lies between 1
	/// and 4999. Whatever the state, it then requests page 1 of the all-user board with
	/// onReceiveScorePage to fill the rows.
	/// </summary>
	private void onReceiveScorePageGetRanking(WeiboState state, BoardType type, int scoreGroup, int pageSize, int page, int pageCount, List<RecordInfo> records) {
		if (state == WeiboState.STATE_SUCCESS) {
			Transform leaderboardPanel = Tools.GetChildByName(leaderboardUiAnchor.transform, "LeaderboardPanel");
			GameObject selfInfoObj = Tools.GetChildByName(leaderboardPanel, "selfInfoObj").gameObject;
			m_boardType = type;
			if (type == (BoardType.ALL_USER)) {
				m_pageCurAll = page;
				m_pageCountAll = pageCount;
				
				int userRanking = 0;
				for (int i = 0; i < records.Count; ++i) {
					RecordInfo record = records[i];
					
					if (record.info.weiboid == WeiboBoard.GetWeiboId()) {
						userRanking = record.ranking;
						int userHighScore = WeiboBoard.GetSettingsInt("ahighscore", 0);
						int userLevel = WeiboBoard.GetSettingsInt("alevel", 0);
						int finalLevel = Mathf.Max(record.info.i_extra_0, userLevel);
						int finalScore = Mathf.Max(record.info.highscore, userHighScore);
						_setLabelText(selfInfoObj, "LblLevel", "Level "+finalLevel.ToString());
						_setLabelText(selfInfoObj, "LblScore", finalScore.ToString("N0"));
						break;
					}
				}
				Transform lblIndexNotInLeaderbord = Tools.GetChildByName(selfInfoObj.transform, "LblIndexNotInLeaderbord");
				Transform lblIndex = Tools.GetChildByName(selfInfoObj.transform, "LblIndex");
				// For example, rank 120 shows "120". A user absent from these records keeps
				// userRanking 0, and that, like a rank of 5000 or more, shows the
				// not-in-leaderboard label.
				if (userRanking > 0 && userRanking < 5000) {
					if (lblIndexNotInLeaderbord != null) {
						NGUITools.SetActive(lblIndexNotInLeaderbord.gameObject, false);
					}
					if (lblIndex != null) {
						NGUITools.SetActive(lblIndex.gameObject, true);
					}
					_setLabelText(selfInfoObj, "LblIndex", userRanking.ToString());
				} else {
					if (lblIndexNotInLeaderbord != null) {
						NGUITools.SetActive(lblIndexNotInLeaderbord.gameObject, true);
					}
					if (lblIndex != null) {
						NGUITools.SetActive(lblIndex.gameObject, false);
					}
				}
			}
		} else {
			NGUITools.SetActive(buttonNextPage, false);
			NGUITools.SetActive(buttonPreviousPage, false);
		}
		
		// The waiting mask stays up across both requests, and onReceiveScorePage removes it.
		WaitingMaskController.ShowWaiting();
		WeiboBoard.GetScorePage(BoardType.ALL_USER, 0, 1, false, new WEIBO_GETSCOREPAGE_CALLBACK(onReceiveScorePage));
	}
	
	/// <summary>
	/// Input stays locked during the button animation; ResponseClickRefresh releases it.
	/// </summary>
	private void OnClickRefresh(GameObject obj) {
		LockScreen ();
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation, "ResponseClickRefresh", gameObject); // release reason: WeiboBoard.GetScorePage return immediately
	}
	
	/// <summary>
	/// Reloads the current page of the open online tab with the fourth argument true, unlike the
	/// paging calls, which pass false. The local tab sends nothing. Without a network signal, the
	/// no-connection dialog opens instead and keeps the lock until CloseDialog releases it.
	/// </summary>
	private void ResponseClickRefresh() {
		if (PluginInterface.GetNetSignal() != PluginInterface.NONE_SIGNAL) {
			switch(leaderboardDataType) {
			case CubeConst.LEADERBOARD_ALL:
				WaitingMaskController.ShowWaiting();
				WeiboBoard.GetScorePage(BoardType.ALL_USER, 0, m_pageCurAll, true, new WEIBO_GETSCOREPAGE_CALLBACK(onReceiveScorePage));
				break;
			case CubeConst.LEADERBOARD_FREINDS:
				WaitingMaskController.ShowWaiting();
				WeiboBoard.GetScorePage(BoardType.FRIEND_ONLY, 0, m_pageCurFriend, true, new WEIBO_GETSCOREPAGE_CALLBACK(onReceiveScorePage));
				break;
			}
			ReleaseScreen();
		} else {
			NoConnectionNetWorkNotice();
		}
	}
	
	private void OnClickShowGameCenter(GameObject obj) {
		LockScreen ();
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation, "ResponseClickShowGameCenter", gameObject); // release reason: popup UI
	}
	
	/// <summary>
	/// Opens the leaderboard UI of Unity's Social API when a network signal exists; otherwise the
	/// no-connection dialog keeps the screen locked until it closes.
	/// </summary>
	private void ResponseClickShowGameCenter() {
		if (PluginInterface.GetNetSignal() != PluginInterface.NONE_SIGNAL) {
			Social.ShowLeaderboardUI();
			ReleaseScreen();
		} else {
			NoConnectionNetWorkNotice();
		}
	}
	
	/// <summary>
	/// Locks input for the animation; ResponseClickWeiboLogin releases it right after starting the
	/// login.
	/// </summary>
	private void OnClickWeiboLogin(GameObject obj) {
		LockScreen();
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation, "ResponseClickWeiboLogin", gameObject);
	}
	
	private void ResponseClickWeiboLogin() {
		if (PluginInterface.GetNetSignal () != PluginInterface.NONE_SIGNAL) {
			WaitingMaskController.ShowWaiting();
			PluginInterface.WeiBoLogin(new PluginInterface.PLUGIN_WEIBO_LOGIN_CALLBACK(_onWeiboLogin), null);
		} else	{
			NoConnectionNetWorkNotice();
		}
		ReleaseScreen(); // weibo login will cause native process call U3D,so release must outside of call
	}
	
	/// <summary>
	/// Login callback; arg is the value this class passed to WeiBoLogin (null, "weiboShare" or
	/// "weiboShareAchievement"). On success it records achievement 43, hides the login buttons and
	/// fills the self-info row. If the level and score are above 0 and either updated flag is 1, it
	/// uploads them and returns, leaving the refresh and the share resume to onUpdateScore.
	/// Otherwise it requests the open board and resumes the share named by arg. A failed login only
	/// removes the waiting mask.
	/// </summary>
	private void _onWeiboLogin(int status, object arg) {
		WaitingMaskController.HideWaiting();
		if (status == 0) {
			//Achievement
			ShowAchievement(2);
			
			Transform leaderboardPanel = Tools.GetChildByName(leaderboardUiAnchor.transform, "LeaderboardPanel");
			GameObject selfInfoObj = Tools.GetChildByName(leaderboardPanel, "selfInfoObj").gameObject;
			// refresh leaderboard if leaderboard is weibo releated
			NGUITools.SetActive(weiboLoginAll, false);
			NGUITools.SetActive(weiboLoginFriend, false);
			// The refresh button returns only when an online tab is open.
			if (leaderboardDataType == CubeConst.LEADERBOARD_FREINDS || leaderboardDataType == CubeConst.LEADERBOARD_ALL) {
				GameObject refreshBtnObj = Tools.GetChildByName(bottomRightAnchor.transform, "RefreshBtnObj").gameObject;
				NGUITools.SetActive(refreshBtnObj, true);
			}
			
			int userHighScore = JalriTo.Board.WeiboBoard.GetSettingsInt("ahighscore", 0);
			int userLevel = JalriTo.Board.WeiboBoard.GetSettingsInt("alevel", 0);
			int userHighScoreUpdated = JalriTo.Board.WeiboBoard.GetSettingsInt("ahighscore_updated", 0);
			int userLevelUpdated = JalriTo.Board.WeiboBoard.GetSettingsInt("alevel_updated", 0);
			// For example, CubeConst.level 5 and alevel 9 give Level 9, and CubeConst.SCORE 4000
			// and ahighscore 3500 give 4000.
			int finalLevel = Mathf.Max(CubeConst.level, userLevel);
			int finalScore = Mathf.Max(CubeConst.SCORE, userHighScore);

			UserInfo user = JalriTo.Board.WeiboBoard.GetUserInfo();
			_setLabelText(selfInfoObj, "LblName", user.name);
			_setLabelText(selfInfoObj, "LblLevel", "Level "+finalLevel.ToString());
			_setLabelText(selfInfoObj, "LblScore", finalScore.ToString("N0"));
			if (finalScore > 0 && finalLevel > 0) {
				if (userHighScoreUpdated == 1 || userLevelUpdated == 1) {
					JalriTo.Board.WeiboBoard.UpdateScore(arg, 0, finalScore, finalLevel, 0, 0, 0, new WEIBO_UPDATESCORE_CALLBACK(onUpdateScore));
					return;
				}
			}
			
			// update leaderboard
			if (leaderboardDataType == CubeConst.LEADERBOARD_FREINDS){
				Transform LblIndexTF = Tools.GetChildByName(selfInfoObj.transform,  "LblIndex");
				NGUITools.SetActive(LblIndexTF.gameObject, true);
				NGUITools.SetActive(m_leaderboardAllViewUI, true);
				
				WaitingMaskController.ShowWaiting();
				JalriTo.Board.WeiboBoard.GetScorePage(BoardType.FRIEND_ONLY, 0, -1, false, new WEIBO_GETSCOREPAGE_CALLBACK(onReceiveScorePage));
			} else if (leaderboardDataType == CubeConst.LEADERBOARD_ALL) {
				Transform LblIndexTF = Tools.GetChildByName(selfInfoObj.transform,  "LblIndex");
				NGUITools.SetActive(LblIndexTF.gameObject, true);
				NGUITools.SetActive(m_leaderboardAllViewUI, true);
				
				WaitingMaskController.ShowWaiting();
				JalriTo.Board.WeiboBoard.GetScorePage(BoardType.ALL_USER, 0, -1, false, new WEIBO_GETSCOREPAGE_CALLBACK(onReceiveScorePage));
			}
			
			// Resumes the action that started the login. A normal share goes through
			// OnClickShareTwitter with null, and an achievement share reuses shareAchievementName.
			if (arg != null) {
				if (arg.ToString().Equals("weiboShare")) {
					OnClickShareTwitter(null);
				} else if (arg.ToString().Equals("weiboShareAchievement")) {
					ResponseClickAchievementItem(shareAchievementName);	
				}
			}
		}
	}

	/// <summary>
	/// Score upload callback. On success it clears ahighscore_updated and alevel_updated so later
	/// checks do not upload again; on failure they stay set, and the next check retries. In both
	/// cases it reloads the open online tab and resumes a pending "weiboShare".
	/// </summary>
	private void onUpdateScore(WeiboState state, int scoreGroup, object callbackArg) {
		if (state == WeiboState.STATE_SUCCESS) {
			JalriTo.Board.WeiboBoard.ClearSettings("ahighscore_updated");
			JalriTo.Board.WeiboBoard.ClearSettings("alevel_updated");
		}
		
		//refresh self info
		Transform leaderboardPanel = Tools.GetChildByName(leaderboardUiAnchor.transform, "LeaderboardPanel");
		GameObject selfInfoObj = Tools.GetChildByName(leaderboardPanel, "selfInfoObj").gameObject;
		NGUITools.SetActive(weiboLoginFriend, false);
		NGUITools.SetActive(weiboLoginAll, false);
		
		// update leaderboard
		if (leaderboardDataType == CubeConst.LEADERBOARD_FREINDS){
			Transform LblIndexTF = Tools.GetChildByName(selfInfoObj.transform,  "LblIndex");
			NGUITools.SetActive(LblIndexTF.gameObject, true);
			NGUITools.SetActive(m_leaderboardAllViewUI, true);
			
			WaitingMaskController.ShowWaiting();
			JalriTo.Board.WeiboBoard.GetScorePage(BoardType.FRIEND_ONLY, 0, -1, false, new WEIBO_GETSCOREPAGE_CALLBACK(onReceiveScorePage));
		} else if (leaderboardDataType == CubeConst.LEADERBOARD_ALL) {
			Transform LblIndexTF = Tools.GetChildByName(selfInfoObj.transform,  "LblIndex");
			NGUITools.SetActive(LblIndexTF.gameObject, true);
			NGUITools.SetActive(m_leaderboardAllViewUI, true);
			
			WaitingMaskController.ShowWaiting();
			JalriTo.Board.WeiboBoard.GetScorePage(BoardType.ALL_USER, 0, -1, false, new WEIBO_GETSCOREPAGE_CALLBACK(onReceiveScorePage));
		}
		
		// deal with callbackArg
		if (callbackArg != null && callbackArg.ToString().Equals("weiboShare")) {
			OnClickShareTwitter(null);
		}
	}
	
	/// <summary>
	/// The three tab buttons only play the click sound and reopen InitLeaderboardUI; no animation
	/// callback is involved.
	/// </summary>
	private void OnClickLeaderboardOfLocal(GameObject obj) {
		audioSource.PlayOneShot(clickBtnSound);
		InitLeaderboardUI(CubeConst.LEADERBOARD_LOCAL);
	}
	
	private void OnClickLeaderboardOfFriends(GameObject obj) {
		audioSource.PlayOneShot(clickBtnSound);
		InitLeaderboardUI(CubeConst.LEADERBOARD_FREINDS);
	}
	
	private void OnClickLeaderboardOfAllPlayer(GameObject obj) {
		audioSource.PlayOneShot(clickBtnSound);
		InitLeaderboardUI(CubeConst.LEADERBOARD_ALL);
	}
	
	/// <summary>
	/// Second step of InitShowUI after InitUI. It builds the achievement rows or checks for a
	/// pending score upload; the shop needs nothing more because InitUI already filled it.
	/// </summary>
	private void InitUIContent(int type) {
		switch(type) {
		case CubeConst.GAME_MODE_ACHIEVEMENT:
			InitAchievementList();
			break;
		case CubeConst.GAME_MODE_SHOP:
			break;
		case CubeConst.GAME_MODE_LEADERBOARD:
			InitLocalLeaderboardContent();
			break;
		}
	}
	
	/// <summary>
	/// Comparison for List.Sort that gives descending score order, e.g. 300, 900, 500 become 900,
	/// 500, 300. List.Sort is not stable, so entries with equal scores may swap.
	/// </summary>
	private int sortLocalLeaderboardData(LocalLeaderboard left, LocalLeaderboard right) {
		if (left.score < right.score) {
			return 1;
		} else if(left.score == right.score) {
			return 0;
		} else {
			return -1;
		}
	}
	
	/// <summary>
	/// Uploads the locally stored best level and score when online and logged in, both values are
	/// above 0, and either updated flag is 1. For example, ahighscore 5000, alevel 7 and
	/// ahighscore_updated 1 send 5000 and 7 with a null callback argument, and onUpdateScore then
	/// clears the flags and refreshes the open tab.
	/// </summary>
	private void InitLocalLeaderboardContent() {
		if (PluginInterface.GetNetSignal() != PluginInterface.NONE_SIGNAL) {
			if (JalriTo.Board.WeiboBoard.IsWeiboLogin()) {
				int userHighScore = JalriTo.Board.WeiboBoard.GetSettingsInt("ahighscore", 0);
				int userLevel = JalriTo.Board.WeiboBoard.GetSettingsInt("alevel", 0);
				int userHighScoreUpdated = JalriTo.Board.WeiboBoard.GetSettingsInt("ahighscore_updated", 0);
				int userLevelUpdated = JalriTo.Board.WeiboBoard.GetSettingsInt("alevel_updated", 0);
				int finalLevel = userLevel;
				int finalScore = userHighScore;
				
				if (finalScore > 0 && finalLevel > 0) {
					if (userHighScoreUpdated == 1 || userLevelUpdated == 1) {
						JalriTo.Board.WeiboBoard.UpdateScore(null, 0, finalScore, finalLevel, 0, 0, 0, new WEIBO_UPDATESCORE_CALLBACK(onUpdateScore));
					}
				}
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		// InitSound must come first because it sets audioSource, which ShowDialog and the click
		// handlers use. InitDBData then loads achievementDB before InitShowUI builds the mode.
		InitSound();

		noviceGuidePanelUI.SetActiveRecursively(false);
		NGUITools.SetActive(dialogPanelUI, false);
		NGUITools.SetActive(shareDialogPanelUI, false);
		int gameMode = CubeConst.GAME_MODE;
		InitDBData();
		InitShowUI(gameMode);
	}
	
	/// <summary>
	/// Sets the two audio sources under the main camera to volume 0 or 1 from PlayerDB.isOFFSound,
	/// and missing player data counts as sound on. Click sounds play through the undersaySound
	/// source, so they follow the same setting.
	/// </summary>
	private void InitSound() {
		PlayerDB playerDB = new XmlManager().ReadPlayerData();
		if(playerDB != null && playerDB.isOFFSound) {
			Tools.GetChildByName(Camera.mainCamera.transform, "undersaySound").GetComponent<AudioSource>().volume = 0f;
			Tools.GetChildByName(Camera.mainCamera.transform, "BgSound").GetComponent<AudioSource>().volume = 0f;
		} else {
			Tools.GetChildByName(Camera.mainCamera.transform, "undersaySound").GetComponent<AudioSource>().volume = 1f;
			Tools.GetChildByName(Camera.mainCamera.transform, "BgSound").GetComponent<AudioSource>().volume = 1f;
		}
		audioSource = Tools.GetChildByName(Camera.mainCamera.transform, "undersaySound").GetComponent<AudioSource>();
	}
	
	private void InitShowUI(int type) {
		InitUI(type);
		InitUIContent(type);
	}
	
	/// <summary>
	/// Loads player and achievement data, creating and saving empty defaults when a read returns
	/// null so later reads find a file. The achievement names come from a separate XML manager and
	/// may be null, which GetAchievementNameObject checks.
	/// </summary>
	private void InitDBData() {
		XmlManager xmlManager = new XmlManager();
		PlayerDB playerDB = xmlManager.ReadPlayerData();
		if (playerDB == null) {
			playerDB = new PlayerDB();
			xmlManager.SavePlayerData(playerDB);
		}
		achievementDB = xmlManager.ReadAchievementData();
		if (achievementDB == null) {
			achievementDB = new AchievementDB();
			xmlManager.SaveAchievementData(achievementDB);
		}
		
		AchievementXmlManager achXmlManager = new AchievementXmlManager();
		achievementNameDB = achXmlManager.ReadAchievementNameDBData();
	}
	
	/// <summary>
	/// Picks a background sprite from the award tier and the parity of the id, and even ids take
	/// the right-hand sprite. For example, id 12 with awardBackgroundId 2 gives silver_right_1, id
	/// 7 with 3 gives copper_left_1, and any tier outside 1 to 3 gives gold_left_0.
	/// </summary>
	private string GetAchievementBgName(Achievement existsAch) {
		bool isLeft = false;
		string bgName = "gold_left_0";
		if ((existsAch.achievementId % 2) == 0) {
			isLeft = true;
		}
		switch(existsAch.awardBackgroundId) {
		case 1:
			if (isLeft) {
				bgName = "gold_right_1";
			} else {
				bgName = "gold_left_1";
			}
			break;
		case 2:
			if (isLeft) {
				bgName = "silver_right_1";
			} else {
				bgName = "silver_left_1";
			}
			break;
		case 3:
			if (isLeft) {
				bgName = "copper_right_1";
			} else {
				bgName = "copper_left_1";
			}
			break;
		}
		return bgName;
	}
	
	/// <summary>
	/// Linear search by id. Returns null when the name data or its list is absent or the id is not
	/// listed.
	/// </summary>
	private AchievementName GetAchievementNameObject(int id) {
		if (achievementNameDB != null && achievementNameDB.nameList != null) {
			List<AchievementName> nameList = achievementNameDB.nameList;
			foreach(AchievementName achievementName in nameList) {
				if (achievementName.id == id) {
					return achievementName;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Earned achievements (non-null) get the tier sprite ending in 1, unearned ones the sprite
	/// ending in 2, e.g. bgId 3 unearned gives copper2. An unknown bgId gives gold1 either way.
	/// </summary>
	private string GetAchievementLogoName(Achievement achievement, int bgId) {
		bool flag = false;
		if (achievement != null){
			flag = true;
		}
		switch(bgId) {
		case 1:
			if (flag) {
				return "gold1";
			} else {
				return "gold2";
			}
		case 2:
			if (flag) {
				return "silver1";
			} else {
				return "silver2";
			}
		case 3:
			if (flag) {
				return "copper1";
			} else {
				return "copper2";
			}
		default:
			return "gold1";
		}
	}
	
	/// <summary>
	/// Only whether the achievement was earned matters here; bgId and achievementId do not change
	/// the result.
	/// </summary>
	private string GetAchievementBgName(Achievement achievement, int bgId, int achievementId) {
		if (achievement != null) {
			return "achievementBg1";
		} else {
			return "achievementBg2";
		}
	}
	
	/// <summary>
	/// Only earned rows keep their UIButtonMessage after InitAchievementList, so only they reach
	/// here. The row's name, e.g. Item07, goes to ResponseClickAchievementItem after the animation
	/// of its Item child stops.
	/// </summary>
	private void OnClickAchieveItem(GameObject obj) {
		LockScreen ();
		Transform item = Tools.GetChildByName(obj.transform, "Item");
		if (item != null) {
			item.gameObject.animation.Play();
			Utils.callbackWhenAnimationStop(item.gameObject.animation, "ResponseClickAchievementItem", obj.name, gameObject);
		}
	}
	
	/// <summary>
	/// Stores the full row name for a later resume, then strips the "Item" prefix, so Item07
	/// becomes 07, which int.Parse turns into the share mode 7. When logged out, it starts a login
	/// with "weiboShareAchievement" so _onWeiboLogin can call back here with shareAchievementName.
	/// </summary>
	private void ResponseClickAchievementItem(string name) {
		shareAchievementName = name;
		name = name.Substring("Item".Length);
		if (PluginInterface.GetNetSignal() != PluginInterface.NONE_SIGNAL) {
			if (WeiboBoard.IsWeiboLogin()) {
				LockScreen(); // must release by close dialog
				ShowShareTwitterDialog(int.Parse(name), true);
			} else {
				WaitingMaskController.ShowWaiting();
				PluginInterface.WeiBoLogin(new PluginInterface.PLUGIN_WEIBO_LOGIN_CALLBACK(_onWeiboLogin), "weiboShareAchievement");
			}
		} else {
			NoConnectionNetWorkNotice();
		}
	}
	
	/// <summary>
	/// Builds the achievement rows from AchievementItemPrefab under achievementOffsetObj, one for
	/// each index from 0 to 44 except 33 to 36, so 41 rows. Rows 0 and 44 are empty spacers. Every
	/// other index needs an entry in the achievement name data because its fields are used without
	/// a null check. It reads its own copy of the achievement data from XML rather than the
	/// achievementDB field.
	/// </summary>
	private void InitAchievementList () {
		AchievementDB achievementDB = new XmlManager().ReadAchievementData();
		GameObject itemBgObj = null;
		GameObject itemBackObj = null;
		AchievementName achievementName = null;
		Transform des = null;
		Transform selected = null;
		Transform lbl = null;
		Transform sprite = null;
		Transform spriteLogo = null;
		
		int maxLen = 44;
		for (int i = 0; i <= maxLen; i++) {
			// Ids 33 to 36 get no list row; ShowAchievement shows them as badge buttons instead.
			if (i == 33 || i == 34 || i == 35 || i == 36) {
				continue;
			}
			
			itemBackObj = Instantiate(AchievementItemPrefab) as GameObject;
			// Two-digit names such as Item05 and Item12 let ResponseClickAchievementItem parse the
			// number back after the prefix.
			itemBackObj.name = (i > 9) ? ("Item"+i) : ("Item0"+i);
			itemBackObj.transform.parent = achievementOffsetObj.transform;

			// set uipanel link draggable camera
			itemBackObj.GetComponent<UIButtonMessage>().target = gameObject;
			
			// Dragging on a row scrolls the list through camera UICameraObj3.
			UIDragCamera dragCamera = itemBackObj.GetComponent<UIDragCamera>();
			dragCamera.draggableCamera = UICameraObj3.GetComponent<UIDraggableCamera>();
			
			itemBgObj = Tools.GetChildByName(itemBackObj.transform, "Item").gameObject;
			itemBgObj.transform.localScale = new Vector3(1f, 1f, 1f);
			des = Tools.GetChildByName(itemBgObj.transform, "des");
			selected = Tools.GetChildByName(itemBgObj.transform, "Sprite (selected)");
			lbl = Tools.GetChildByName(itemBgObj.transform, "UILabel");
			sprite = Tools.GetChildByName(itemBgObj.transform, "UISprite");
			spriteLogo = Tools.GetChildByName(itemBgObj.transform, "UISpriteLogo");
			// Spacer rows lose their click target and show the "empty" sprite; the first is scaled
			// 100 high and the last 125.
			if (i == 0 || i == maxLen) { // add left margin and right margin
				DestroyObject(itemBackObj.GetComponent<UIButtonMessage>());
				if (i == 0) {
					sprite.transform.localScale = new Vector3(561f, 100f, 0f);
				} else {
					sprite.transform.localScale = new Vector3(561f, 125f, 0f);
				}
				
				des.gameObject.SetActiveRecursively(false);
				selected.gameObject.SetActiveRecursively(false);
				lbl.gameObject.SetActiveRecursively(false);
				spriteLogo.gameObject.SetActiveRecursively(false);
				sprite.gameObject.GetComponent<UISprite>().spriteName = "empty"; // hide bg to make empty page
			} else {
				Achievement existsAchievement = null;
				achievementName = GetAchievementNameObject(i);
				if (achievementDB != null) {
					foreach (Achievement temp in achievementDB.achievementIdList) {
						if (temp.achievementId == i) {
							existsAchievement = temp;
							break;
						}
					}
				}
				
				// set achievement logo and color
				if (existsAchievement != null) {
					selected.gameObject.SetActiveRecursively(true);
					lbl.GetComponent<UILabel>().color = new Color(1f, 0.92156863f, 0.27058825f);
					des.GetComponent<UILabel>().color = new Color(0.5882353f, 0f, 0f);
				} else { // not achievement: can not touch
					// Removing UIButtonMessage means taps on an unearned row never call
					// OnClickAchieveItem.
					DestroyObject(itemBackObj.GetComponent<UIButtonMessage>());
					selected.gameObject.SetActiveRecursively(false);
					lbl.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
					des.GetComponent<UILabel>().color = new Color(0.29411766f, 0.29411766f, 0.29411766f);
				}
				sprite.gameObject.GetComponent<UISprite>().spriteName = GetAchievementBgName(existsAchievement, achievementName.bgId, achievementName.id);
				spriteLogo.gameObject.GetComponent<UISprite>().spriteName = GetAchievementLogoName(existsAchievement, achievementName.bgId);
				spriteLogo.gameObject.GetComponent<UISprite>().MakePixelPerfect();
				des.gameObject.GetComponent<UILabel>().text = achievementName.des;
				lbl.gameObject.GetComponent<UILabel>().text = achievementName.name; // chinese name
				// Odd ids are laid out from the left. Even ids are mirrored by rotating the
				// background and logo 180 degrees around Y and moving the logo to the right. In
				// both cases copper logos sit 25 units further out.
				if (i%2 != 0) {
					lbl.transform.localPosition = new Vector3(-110f, 36f, -1f);
					des.transform.localPosition = new Vector3(-110f, 4f, -1f);
					if (achievementName.bgId == CubeConst.ACHIEVEMENT_TYPE_COPPER) {
						spriteLogo.gameObject.transform.localPosition = new Vector3(-225f, 0f,0f);
					} else {
						spriteLogo.gameObject.transform.localPosition = new Vector3(-200f, 0f, 0f);
					}
				} else {
					lbl.transform.localPosition = new Vector3(-195f, 36f, -1f);
					des.transform.localPosition = new Vector3(-195f, 4f, -1f);
					selected.transform.localPosition = new Vector3(-230f, 20f, 0f);
					sprite.gameObject.transform.Rotate(Vector3.up * 180f);
					spriteLogo.gameObject.transform.Rotate(Vector3.up * 180f);
					if (achievementName.bgId == CubeConst.ACHIEVEMENT_TYPE_COPPER) {
						spriteLogo.gameObject.transform.localPosition = new Vector3(225f, 0f,0f);
					} else {
						spriteLogo.gameObject.transform.localPosition = new Vector3(200f, 0f, 0f);
					}
				}
				// Rows 30, 31 and 32 override the text positions set by the parity step, so these
				// overrides must stay after it.
				if (i == 30 || i == 32) {
					lbl.transform.localPosition = new Vector3(-195f, 40f, -1f);
					des.transform.localPosition = new Vector3(-195f, 13f, -1f);
				}
				
				if (i == 31) {
					lbl.transform.localPosition = new Vector3(-110f, 45f, -1f);
					des.transform.localPosition = new Vector3(-110f, 15f, -1f);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns before locking while Tools.AlreadySharedJustNow is true. obj is null when called
	/// from the login callbacks, and then the share continues at once without an animation.
	/// </summary>
	private void OnClickShareTwitter(GameObject obj) {
		audioSource.PlayOneShot(clickBtnSound);
		if(Tools.AlreadySharedJustNow()) {
			return;
		}
		LockScreen ();
		if (obj != null) {
			obj.animation.Play();
			Utils.callbackWhenAnimationStop(obj.animation, "ResponseClickShareTwitter", gameObject);
		} else { // from weiboLogin
			ResponseClickShareTwitter();
		}
	}
	
	/// <summary>
	/// When logged in, it opens the share dialog in share mode 1 under a lock that
	/// CloseShareTwitterDialog releases. When logged out, it starts a login with "weiboShare" so
	/// _onWeiboLogin or onUpdateScore resumes the share, and releases the lock now.
	/// </summary>
	private void ResponseClickShareTwitter() {
		if (PluginInterface.GetNetSignal() != PluginInterface.NONE_SIGNAL) {
			if (WeiboBoard.IsWeiboLogin()) {
				LockScreen(); // must release by close dialog
				ShowShareTwitterDialog(1, false); // 1: normal share
			} else {
				WaitingMaskController.ShowWaiting();
				PluginInterface.WeiBoLogin(new PluginInterface.PLUGIN_WEIBO_LOGIN_CALLBACK(_onWeiboLogin), "weiboShare");
				ReleaseScreen();
			}
		} else {
			NoConnectionNetWorkNotice();
		}
	}

	/// <summary>
	/// Locks during the animation; ResponseClickGoBack releases it on both of its paths.
	/// </summary>
	private void OnClickGoBack(GameObject obj) {
		audioSource.PlayOneShot(clickBtnSound);
		if (CubeConst.NoviceGuide_Eighth_Click_Flag) {
			return;
		}
		LockScreen ();	
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation, "ResponseClickGoBack", gameObject);
	}
	
	/// <summary>
	/// From the paid-coins view, it returns to the shop, re-runs InitShowUI, and restores the
	/// buttons ShowPayUI hid together with the share button state. Otherwise it clears the shop,
	/// achievement and leaderboard back flags and loads scene 0 through LoadingScript.
	/// </summary>
	private void ResponseClickGoBack() {
		if (moneyNotEnoughFlag) {
			NGUITools.SetActive(m_shopViewUI, true);
			NGUITools.SetActive(m_shopPayViewUI, false);
			moneyNotEnoughFlag = false;
			InitShowUI(CubeConst.GAME_MODE); // refresh shop btn
			
			Transform ShopPanel = Tools.GetChildByName(shopUIAnchor.transform, "ShopPanel");
			Transform moreCornBtnObj = Tools.GetChildByName(ShopPanel, "moreCornBtnObj");
			NGUITools.SetActive(Tools.GetChildByName(moreCornBtnObj, "BtnMoreCorn").gameObject, true);
			Transform shareSinaBtnObj = Tools.GetChildByName(ShopPanel, "ShareSinaBtnObj");
			bool alreadySharedToday = Tools.TodayIsSharedTwitter();
			NGUITools.SetActive(Tools.GetChildByName(shareSinaBtnObj, "BtnShareSina").gameObject, true);
			if(alreadySharedToday) {
				NGUITools.SetActive(Tools.GetChildByName(Tools.GetChildByName(shareSinaBtnObj, "BtnShareSina"), "U350").gameObject, false);
			}
			
			GameObject BtnShareSinaObj = Tools.GetChildByName(Tools.GetChildByName(shareSinaBtnObj, "BtnShareSina"), "Background").gameObject;
			UISprite backgroundSprite = BtnShareSinaObj.GetComponent<UISprite>();
			if(Tools.AlreadySharedJustNow()) {
				backgroundSprite.spriteName = "UI_buttonani6_dead";
				Tools.GetChildByName(shareSinaBtnObj, "BtnShareSina").GetComponent<UIButton>().enabled = false;
			} else {
				backgroundSprite.spriteName = "UI_buttonani6";
				Tools.GetChildByName(shareSinaBtnObj, "BtnShareSina").GetComponent<UIButton>().enabled = true;
			}
		} else {
			Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_InShop); // clear inshop tag
			Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_InAchievement); // clear inAchievement tag
			Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_InLeaderboard); // clear inLeaderboard tag
			StartCoroutine(LoadingScript.instance.loadNextScene(0));
		}
		ReleaseScreen ();
	}
	
	/// <summary>
	/// Does nothing when PluginInterface.UseQualityHigh returns true; otherwise destroys each
	/// non-null object in destroyList.
	/// </summary>
	private void DestroyScenceEverything() {
		if (PluginInterface.UseQualityHigh()) {
			return;
		}
		foreach (GameObject tempDestroyObj in destroyList) {
			if (tempDestroyObj != null) {
				DestroyObject(tempDestroyObj);
			}
		}
	} 
	
	// Update is called once per frame
	void Update () {
		// Polls flags in CubeConst that other code sets. Each flag is cleared before it is
		// handled, so setting it once leads to one action.
		if (CubeConst.IOS_BUY_COINS_FLAG) {
			CubeConst.IOS_BUY_COINS_FLAG = false;
			int channelIdIndex = PluginInterface.GetChannelIDIndex();
			// A channel index of -2 skips the log entry.
			if (channelIdIndex != -2) {
				string recordAction = "mz_charge_e_" + channelIdIndex;
				JalriTo.Board.WeiboBoard.RecordsUserAction(recordAction);
			}
		}
		
		if (shopScreenFlag) {
			float curTime = Time.time;
			if ((curTime - shopScreenStartTime) > 0.5f) {
				shopScreenFlag = false;
				ReleaseScreen();
			}
		}

		// A payment reported through these flags shows the success or error notice; on success the
		// coin label is redrawn as well.
		if (CubeConst.PAY_RMB_IS_OK) {
			CubeConst.PAY_RMB_IS_OK = false;
			BuyCoinsIsOk(CubeConst.PAY_RMB_NOTICE_OK);
			InitCoins();
		}

		if (CubeConst.PAY_RMB_IS_ERROR) {
			CubeConst.PAY_RMB_IS_ERROR = false;
			BuyCoinsIsOk(CubeConst.PAY_RMB_NOTICE_ERROR);
		}
	}
	
	/// <summary>
	/// Any other result shows an empty notice. The dialog is type 0 with only Confirm.
	/// </summary>
	private void BuyCoinsIsOk(int result) {
		string notice = string.Empty;
		switch (result) {
		case CubeConst.PAY_RMB_NOTICE_OK:
			notice = GetDialogNotice("Lbl26");
			break;
		case CubeConst.PAY_RMB_NOTICE_ERROR:
			notice = GetDialogNotice("Lbl27");
			break;
		}
		ShowDialog(notice, 0, 2);
	}
	
	/// <summary>
	/// Too few coins for unlockCoinsCount opens type 1, whose OK leads on to type 8. With enough
	/// coins it stores unlockbiglevel in UnLockedLevel and opens type 2 with unlocknotice.
	/// </summary>
	private void ClickUNLocked() {
		if (CubeDB.playerDB.coinsCount < unlockCoinsCount) {
			string notice = GetDialogNotice("Lbl1");
			ShowDialog(notice, 1, 1);
		} else {
			UnLockedLevel = unlockbiglevel;
			ShowDialog(unlocknotice, 2, 1);
		}
	}
	
	/// <summary>
	/// Reads notice text from the UILabel child named lblName under chineseLBLObj, which serves as
	/// the string table. For Lbl29 and Lbl30, CHANNEL_ID_FLAG 1 and 2 use plugin strings instead,
	/// and other channels fall back to the label. Without chineseLBLObj the result is empty.
	/// </summary>
	private string GetDialogNotice(string lblName) {
		if (chineseLBLObj != null) {
			if ("Lbl29".Equals(lblName) || "Lbl30".Equals(lblName)) { // magic: diff operator notice
				int channelIdIndex = CubeConst.CHANNEL_ID_FLAG;
				if (channelIdIndex == 1) {
					return PluginInterface.GetString("ACTIVE_NOTIFY_UNICOM");
				} else if (channelIdIndex == 2) {
					return PluginInterface.GetString("ACTIVE_NOTIFY_TELECOM");
				}
			}
			return Tools.GetChildByName(chineseLBLObj.transform, lblName).gameObject.GetComponent<UILabel>().text;
		}
		return string.Empty;
	}
	
	/// <summary>
	/// The button name, e.g. Item02, is passed on to ResponseClickBuyEvent.
	/// </summary>
	private void OnClickBuy(GameObject obj) {
		audioSource.PlayOneShot(clickBtnSound);
		if (CubeConst.NoviceGuide_Eighth_Click_Flag) {
			return;
		}
		LockScreen ();
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation, "ResponseClickBuyEvent", obj.name, gameObject);
	}
	
	/// <summary>
	/// Drops the four-character prefix, so Item02 gives 2, which GetPropPrice turns into 350 coins.
	/// A name without digits after the prefix makes int.Parse throw.
	/// </summary>
	private void ResponseClickBuyEvent(string name) {
		name = name.Substring(4);
		int numFlag = int.Parse(name);
		
		int coinsCount = GetPropPrice(numFlag);
		ClickBuyEvent(coinsCount, numFlag);
	}
	
	/// <summary>
	/// If coins are short and unlock_dare_mode reads 0, the dare-mode unlock is offered; otherwise
	/// a buy-coins dialog opens, type 15 for prices of 1500 or more and 16 below. For example, a
	/// 1500-coin relive with 600 coins gives type 15, whose OK offers the 2200 pack. With enough
	/// coins, a stored count of 99 or more shows the Lbl23 notice; otherwise BuyPropID is stored
	/// and the type 3 dialog asks for confirmation.
	/// </summary>
	private void ClickBuyEvent(int coinsCount, int numFlag) {
		if (CubeDB.playerDB.coinsCount < coinsCount) {
			// offer unlocking the dare mode first if it is still locked
			int unlockDareMode = PluginInterface.ReadSDCardIntValue("unlock_dare_mode", 0);
			if (unlockDareMode == 0) {
				ShowPayDialog(CubeConst.GAME_MODE_SHOP, CubeConst.CHANNEL_ID_FLAG,
				              CubeConst.PAY_TYPE_UNLOCK_DARE_MODE, 0, null);
			} else {
				string notice = PluginInterface.GetString("buy_coins_notice");
				if (coinsCount >= 1500) {
					ShowDialog(notice, 15, 1);
				} else {
					ShowDialog(notice, 16, 1);
				}
			}
		} else {
			// buy excuse
			int propIdBPT = GetPropID(numFlag);
			int propCount = Tools.GetPropCount(propIdBPT);
			if (propCount >= 99) {
				string notice = GetDialogNotice("Lbl23");
				ShowDialog(notice, 0, 2);
			} else {
				BuyPropID = propIdBPT;
				string notice = GetBuyPropNotice(numFlag);
				ShowDialog(notice, 3, 1);
			}
		}
	}
	
	/// <summary>
	/// Opens the paid-coins view after the animation; no screen lock is taken here.
	/// </summary>
	private void OnClickMoreCoins(GameObject obj) {
		audioSource.PlayOneShot(clickBtnSound);
		if (CubeConst.NoviceGuide_Eighth_Click_Flag) {
			return;
		}
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation, "ResponseClickMoreCoins", gameObject);
	}
	
	private void ResponseClickMoreCoins() {
		ShowPayUI();
	}

	private void OnClickPayRMB(GameObject obj) {
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation, "ResponseClickPayRMB", obj.name, gameObject);
	}

	/// <summary>
	/// Maps the digits after the four-character button prefix to a coin pack: 1 to
	/// PAY_TYPE_BUY_COINS_1K, 2 to 2K2, 3 to 3K5, and other numbers to pay type 0. While dare mode
	/// is still locked, the unlock offer replaces the pack.
	/// </summary>
	private void ResponseClickPayRMB(string name) {
		name = name.Substring(4);
		int numFlag = int.Parse(name);
		// offer unlocking the dare mode first if it is still locked
		int unlockDareMode = PluginInterface.ReadSDCardIntValue("unlock_dare_mode", 0);
		if (unlockDareMode == 0) {
			ShowPayDialog(CubeConst.GAME_MODE_SHOP, CubeConst.CHANNEL_ID_FLAG,
			              CubeConst.PAY_TYPE_UNLOCK_DARE_MODE, 0, null);
			return;
		}

		int propPriceType = 0;
		switch (numFlag) {
		case 1:
			propPriceType = CubeConst.PAY_TYPE_BUY_COINS_1K;
			break;
		case 2:
			propPriceType = CubeConst.PAY_TYPE_BUY_COINS_2K2;
			break;
		case 3:
			propPriceType = CubeConst.PAY_TYPE_BUY_COINS_3K5;
			break;
		}
		ShowPayDialog(CubeConst.GAME_MODE_SHOP, CubeConst.CHANNEL_ID_FLAG,
		              propPriceType, 0, null);
	}
	
	/// <summary>
	/// Returns the plugin text for a prop constant, or an empty string for anything else.
	/// </summary>
	private string GetBuyPropNotice(int numFlag) {
		switch(numFlag) {
		case CubeConst.PROP_BOMB_ONE: // DT_BOMB_SINGLE
			return PluginInterface.GetString("buy_prop_notice_bomb_1");

		case CubeConst.PROP_STAR_NINE: // DT_BOMB_QUAD
			return PluginInterface.GetString("buy_prop_notice_bomb_9");

		case CubeConst.PROP_FLAME_LAYER: // DT_BOMB_LAYER_X
			return PluginInterface.GetString("buy_prop_notice_bomb_layer");

		case CubeConst.PROP_LIGHTNING_COLUMN: // DT_BOMB_LAYER_Y
			return PluginInterface.GetString("buy_prop_notice_bomb_column");

		case CubeConst.PROP_RELIVE: // life
			return PluginInterface.GetString("buy_prop_notice_bomb_relive");

		default:
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Shop row number to prop constant. Row 3 maps to PROP_LIGHTNING_COLUMN and row 4 to
	/// PROP_FLAME_LAYER; other numbers give -1.
	/// </summary>
	private int GetPropID(int numFlag) {
		switch(numFlag) {
		case (1): // DT_BOMB_SINGLE
			return CubeConst.PROP_BOMB_ONE;

		case (2): // DT_BOMB_QUAD
			return CubeConst.PROP_STAR_NINE;

		case (3): // DT_BOMB_LAYER_X
			return CubeConst.PROP_LIGHTNING_COLUMN;

		case (4): // DT_BOMB_LAYER_Y
			return CubeConst.PROP_FLAME_LAYER;

		case (5): // life
			return CubeConst.PROP_RELIVE;

		default:
			return -1;
		}
	}
	
	/// <summary>
	/// Maps a prop constant to its upgrade row 15 to 18 and reads the price shown there; an unknown
	/// prop gives row 0.
	/// </summary>
	private int GetUpgradePropPriceByPropType(int propType) {
		int itemNum = 0;
		switch(propType) {
		case CubeConst.PROP_BOMB_ONE:
			itemNum = 15;
			
			break;
		case CubeConst.PROP_STAR_NINE:
			itemNum = 16;
			break;
		case CubeConst.PROP_LIGHTNING_COLUMN:
			itemNum = 17;
			break;
		case CubeConst.PROP_FLAME_LAYER:
			itemNum = 18;
			break;
		}
		return GetUpgradePropPrice(itemNum);
	}
	
	/// <summary>
	/// Public price lookup by prop constant through GetPropPrice, e.g. PROP_RELIVE gives 1500.
	/// Unknown props return 9999999, far above the listed prices.
	/// </summary>
	public static int GetPropPriceByPropType(int propType) {
		switch(propType) {
		case CubeConst.PROP_BOMB_ONE:
			return GetPropPrice(1);
		case CubeConst.PROP_STAR_NINE:
			return GetPropPrice(2);
		case CubeConst.PROP_LIGHTNING_COLUMN:
			return GetPropPrice(3);
		case CubeConst.PROP_FLAME_LAYER:
			return GetPropPrice(4);
		case CubeConst.PROP_RELIVE:
			return GetPropPrice(5);
		default:
			return 9999999;
		}
	}

	/// <summary>
	/// Fixed coin prices for shop rows 1 to 5: 200, 350, 500, 600 and 1500.
	/// </summary>
	private static int GetPropPrice(int numFlag) {
		switch(numFlag) {
		case (1): // DT_BOMB_SINGLE
			return 200;

		case (2): // DT_BOMB_QUAD
			return 350;

		case (3): // DT_BOMB_LAYER_X
			return 500;

		case (4): // DT_BOMB_LAYER_Y
			return 600;

		case (5): // life
			return 1500;

		default:
			return 9999999;
		}
	}
	
	/// <summary>
	/// The price is parsed from the UILabelMoney text under ItemN/ItemN/MoneyObj, so that label
	/// must hold plain digits; separators or empty text make int.Parse throw.
	/// </summary>
	private int GetUpgradePropPrice(int itemNum) {
		Transform parentTr = Tools.GetChildByName(shopOffsetObj.transform, "Item"+itemNum);
		parentTr = Tools.GetChildByName(parentTr, "Item"+itemNum);
		Transform moneyObjTr = Tools.GetChildByName(parentTr, "MoneyObj");
		Transform moneyLblTr = Tools.GetChildByName(moneyObjTr, "UILabelMoney");
		return int.Parse(moneyLblTr.gameObject.GetComponent<UILabel>().text.ToString());
	}
	
	/// <summary>
	/// Inverse of the row mapping in GetUpgradePropPriceByPropType; other rows give 0.
	/// </summary>
	private int GetUpGradePropID(int itemNum) {
		switch(itemNum) {
		case (15): // DT_BOMB_SINGLE
			return CubeConst.PROP_BOMB_ONE;

		case (16): // DT_BOMB_QUAD
			return CubeConst.PROP_STAR_NINE;

		case (17): // DT_BOMB_LAYER_X
			return CubeConst.PROP_LIGHTNING_COLUMN;

		case (18): // DT_BOMB_LAYER_Y
			return CubeConst.PROP_FLAME_LAYER;

		default:
			return 0;
		}
	}
	
	private string GetUpGradePropNotice(int itemNum) {
		switch(itemNum) {
		case 15:
			return GetDialogNotice("Lbl19");

		case 16:
			return GetDialogNotice("Lbl20");

		case 17:
			return GetDialogNotice("Lbl21");

		case 18:
			return GetDialogNotice("Lbl22");

		default:
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Coins needed for big levels 2 to 6, e.g. level 4 costs 2000; other levels give 0.
	/// </summary>
	private int GetUnlockedBigLevelCoinsCount(int bigLevel) {
		switch(bigLevel) {
		case (2):
			return 1250;

		case (3):
			return 1500;

		case (4):
			return 2000;

		case (5):
			return 2500;

		case (6):
			return 3000;

		default:
			return 0;
		}
	}
	
	/// <summary>
	/// Hides leaderboard-only controls and sets the share button as in the leaderboard branch of
	/// InitUI, but with the UI_buttonani6 sprites. It then writes the stored counts of the five
	/// props into rows Item01 to Item05, where row i holds the prop that GetPropID returns for i.
	/// </summary>
	private void InitShopUI() {
		NGUITools.SetActive(weiboLoginAll, false);
		NGUITools.SetActive(weiboLoginFriend, false);
		NGUITools.SetActive(buttonPreviousPage.gameObject, false);
		NGUITools.SetActive(buttonNextPage.gameObject, false);
		
		Transform ShopPanel = Tools.GetChildByName(shopUIAnchor.transform, "ShopPanel");
		Transform shareSinaBtnObj = Tools.GetChildByName(ShopPanel, "ShareSinaBtnObj");
		if (CubeConst.CHANNEL_ID_FLAG == 0) { // sina vision hide sina btn
			NGUITools.SetActive(shareSinaBtnObj.gameObject, false);
		} else {
			bool alreadySharedToday = Tools.TodayIsSharedTwitter();
			NGUITools.SetActive(Tools.GetChildByName(shareSinaBtnObj, "BtnShareSina").gameObject, true);
			if (alreadySharedToday) {
				NGUITools.SetActive(Tools.GetChildByName(Tools.GetChildByName(shareSinaBtnObj, "BtnShareSina"), "U350").gameObject, false);
			}
			
			GameObject BtnShareSinaObj = Tools.GetChildByName(Tools.GetChildByName(shareSinaBtnObj, "BtnShareSina"), "Background").gameObject;
			UISprite backgroundSprite = BtnShareSinaObj.GetComponent<UISprite>();
			if (Tools.AlreadySharedJustNow()) {
				backgroundSprite.spriteName = "UI_buttonani6_dead";
				Tools.GetChildByName(shareSinaBtnObj, "BtnShareSina").GetComponent<UIButton>().enabled = false;
			} else {
				backgroundSprite.spriteName = "UI_buttonani6";
				Tools.GetChildByName(shareSinaBtnObj, "BtnShareSina").GetComponent<UIButton>().enabled = true;
			}
		}
		
		string itemName = string.Empty;
		int propCount = 0;
		for (int i = 1; i <= 5; ++i) {
			if (i == 1) {
				propCount = Tools.GetPropCount(CubeConst.PROP_BOMB_ONE);
			} else if (i == 2) {
				propCount = Tools.GetPropCount(CubeConst.PROP_STAR_NINE);
			} else if (i == 3) {
				propCount = Tools.GetPropCount(CubeConst.PROP_LIGHTNING_COLUMN);
			} else if (i == 4) {
				propCount = Tools.GetPropCount(CubeConst.PROP_FLAME_LAYER);
			} else if (i == 5) {
				propCount = Tools.GetPropCount(CubeConst.PROP_RELIVE);
			}
			
			itemName = "Item0"+i;
			Transform itemTr = Tools.GetChildByName(shopOffsetObj.transform, itemName);
			Transform parentTr = Tools.GetChildByName(itemTr, itemName);
			Transform propCountObj = Tools.GetChildByName(parentTr, "PropCount");
			
			if (propCountObj != null) {
				Tools.GetChildByName(propCountObj, "LblCount").GetComponent<UILabel>().text = propCount+string.Empty;
			}
		}
	}
	
	/// <summary>
	/// Raises the count label of shop row itemNum by one, e.g. row 5 uses
	/// Item05/Item05/PropCount/LblCount and "3" becomes "4". Only the label changes;
	/// Tools.BuyPropAddCount has already raised the stored count.
	/// </summary>
	private void AddPropCountShowUI(int itemNum) {
		string namePrefix = string.Empty;
		if (itemNum < 10) {
			namePrefix = "Item0";
		} else {
			namePrefix = "Item";
		}
		Transform itemTr = Tools.GetChildByName(shopOffsetObj.transform, namePrefix+string.Empty+itemNum);
		Transform parentTr = Tools.GetChildByName(itemTr, namePrefix+itemNum);
		Transform propCountObj = Tools.GetChildByName(parentTr, "PropCount");
		string currentNum = Tools.GetChildByName(propCountObj, "LblCount").GetComponent<UILabel>().text.ToString();
		int num = int.Parse(currentNum);
		num = num + 1;
		Tools.GetChildByName(propCountObj, "LblCount").GetComponent<UILabel>().text = num+string.Empty;
	}
	
	/// <summary>
	/// A big level counts as unlocked only when all six of its levels have smallLevel above 0; null
	/// gives false.
	/// </summary>
	private bool BigLevelIsUnlocked(BigLevel bigLevelObj) {
		if (bigLevelObj == null) {
			return false;
		}
		if (bigLevelObj.firstLevel.smallLevel > 0
		    && bigLevelObj.secondLevel.smallLevel > 0
		    && bigLevelObj.thirdLevel.smallLevel > 0
		    && bigLevelObj.fourthLevel.smallLevel > 0
		    && bigLevelObj.fivethLevel.smallLevel > 0
		    && bigLevelObj.sixthLevel.smallLevel > 0) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Blocks UI input by setting the event masks of cameras 1 to 5, 7 and 8 to 0. A mask is saved
	/// only while its field is 0, so nested locks keep the mask from before the first lock rather
	/// than the 0 it set.
	/// </summary>
	private void LockScreen() {
		UICamera camera1 = UICameraObj1.GetComponent<UICamera>();
		if (UILayerMask1 == 0) {
			UILayerMask1 = (int)camera1.eventReceiverMask;
		}
		camera1.eventReceiverMask = (LayerMask)0;
		
		UICamera camera2 = UICameraObj2.GetComponent<UICamera>();
		if (UILayerMask2 == 0) {
			UILayerMask2 = (int)camera2.eventReceiverMask;
		}
		camera2.eventReceiverMask = (LayerMask)0;
		
		UICamera camera3 = UICameraObj3.GetComponent<UICamera>();
		if (UILayerMask3 == 0) {
			UILayerMask3 = (int)camera3.eventReceiverMask;
		}
		camera3.eventReceiverMask = (LayerMask)0;
		
		UICamera camera4 = UICameraObj4.GetComponent<UICamera>();
		if (UILayerMask4 == 0) {
			UILayerMask4 = (int) camera4.eventReceiverMask;
		}
		camera4.eventReceiverMask = (LayerMask) 0;
		
		UICamera camera5 = UICameraObj5.GetComponent<UICamera>();
		if (UILayerMask5 == 0) {
			UILayerMask5 = (int) camera5.eventReceiverMask;
		}
		camera5.eventReceiverMask = (LayerMask) 0;
		
		UICamera camera7 = UICameraObj7.GetComponent<UICamera>();
		if (UILayerMask7 == 0) {
			UILayerMask7 = (int) camera7.eventReceiverMask;
		}
		camera7.eventReceiverMask = (LayerMask) 0;
		
		UICamera camera8 = UICameraObj8.GetComponent<UICamera>();
		if (UILayerMask8 == 0) {
			UILayerMask8 = (int) camera8.eventReceiverMask;
		}
		camera8.eventReceiverMask = (LayerMask) 0;
	}
	
	/// <summary>
	/// Restores each saved mask that is positive and then zeroes every saved field, so one release
	/// undoes any number of locks. For example, two LockScreen calls followed by one ReleaseScreen
	/// leave input open.
	/// </summary>
	private void ReleaseScreen() {
		UICamera camera1 = UICameraObj1.GetComponent<UICamera>();
		if (UILayerMask1 > 0) {
			camera1.eventReceiverMask = (LayerMask)UILayerMask1;
		}
		
		UICamera camera2 = UICameraObj2.GetComponent<UICamera>();
		if (UILayerMask2 > 0) {
			camera2.eventReceiverMask = (LayerMask)UILayerMask2;
		}
		
		UICamera camera3 = UICameraObj3.GetComponent<UICamera>();
		if (UILayerMask3 > 0) {
			camera3.eventReceiverMask = (LayerMask)UILayerMask3;
		}
		
		UICamera camera4 = UICameraObj4.GetComponent<UICamera>();
		if (UILayerMask4 > 0) {
			camera4.eventReceiverMask = (LayerMask) UILayerMask4;
		}
		
		UICamera camera5 = UICameraObj5.GetComponent<UICamera>();
		if (UILayerMask5 > 0) {
			camera5.eventReceiverMask = (LayerMask) UILayerMask5;
		}
		
		UICamera camera7 = UICameraObj7.GetComponent<UICamera>();
		if (UILayerMask7 > 0) {
			camera7.eventReceiverMask = (LayerMask) UILayerMask7;
		}
		
		UICamera camera8 = UICameraObj8.GetComponent<UICamera>();
		if (UILayerMask8 > 0) {
			camera8.eventReceiverMask = (LayerMask) UILayerMask8;
		}
		
		UILayerMask1 = 0;
		UILayerMask2 = 0;
		UILayerMask3 = 0;
		UILayerMask4 = 0;
		UILayerMask5 = 0;
		UILayerMask6 = 0;
		UILayerMask7 = 0;
		UILayerMask8 = 0;
	}
	
	/// <summary>
	/// Sets the share mode and achievement flag in CubeConst before UpdateText reads them for the
	/// dialog text. Callers take the screen lock.
	/// </summary>
	private void ShowShareTwitterDialog(int shareMode, bool isShareAchievement) {
		CubeConst.shareMode = shareMode;
		CubeConst.shareAchievement = isShareAchievement;
		shareDialogPanelUI.GetComponent<ScoreEndWeiBoShare>().UpdateText();
		NGUITools.SetActive(shareDialogPanelUI, true);
	}
	
	/// <summary>
	/// Clears the share back flag, hides the dialog and releases the lock its caller took.
	/// </summary>
	private void CloseShareTwitterDialog() {
		Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_TwitterShowed);
		NGUITools.SetActive(shareDialogPanelUI, false);
		ReleaseScreen ();
	}
	
	private void OnClickCancelShareTwitter(GameObject obj) {
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation, "LengthenClickShareTwitterCancel", gameObject);
	}
	
	/// <summary>
	/// Cancelling also calls WeiboBoard.UnbindType, as the OK path does after posting.
	/// </summary>
	private void LengthenClickShareTwitterCancel() {
		JalriTo.Board.WeiboBoard.UnbindType();
		CloseShareTwitterDialog();
	}
	
	private void OnClickShareTwitterOK(GameObject obj) {
		audioSource.PlayOneShot(clickBtnSound);
		if (CubeConst.NoviceGuide_Eighth_Click_Flag) {
			return;
		}
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation, "LengthenClickShareTwitterOKEvent", gameObject);
	}
	
	/// <summary>
	/// Posts the text built by ScoreEndWeiBoShare with an empty second argument and a null third;
	/// onWeiboShare receives the result and removes the waiting mask.
	/// </summary>
	private void LengthenClickShareTwitterOKEvent() {
		WaitingMaskController.ShowWaiting();
		ScoreEndWeiBoShare sewBoShare = shareDialogPanelUI.GetComponent<ScoreEndWeiBoShare>(); 
		PluginInterface.WeiboPost(sewBoShare.getShareTextFinally(), string.Empty, null, new PluginInterface.PLUGIN_WEIBO_POST_CALLBACK(onWeiboShare));
		JalriTo.Board.WeiboBoard.UnbindType();
	}

	private void OnFadeOut350Finished(UITweener tween) { // NGUI sends the finished tween
		tween.gameObject.SetActiveRecursively(false);
	}
	/// <summary>
	/// Share result. On success it grants 350 coins only if no share is recorded for today yet,
	/// then records today's share, so a second share the same day adds nothing. The current mode's
	/// share button is greyed and disabled, and its U350 badge, if active, fades to alpha 0 while
	/// rising 70 units over one second before OnFadeOut350Finished deactivates it. Both outcomes
	/// close the share dialog and show a confirm-only notice.
	/// </summary>
	private void onWeiboShare(int status, object arg) {
		if (status == 0) {
			if (!Tools.TodayIsSharedTwitter()) {
				Tools.AddCoins(350);
				InitCoins();
			}
			Tools.SetTodayIsSharedTwitter();
			// ui control
			GameObject BtnShareSinaObj = null;
			UISprite backgroundSprite = null;
			// hide 350 sprite
			if (m_uiType == CubeConst.GAME_MODE_LEADERBOARD) { 
				if (CubeConst.CHANNEL_ID_FLAG == 0) { // sina vision hide sina btn
					NGUITools.SetActive(Tools.GetChildByName(bottomRightAnchor.transform, "ShareSinaBtnObj").gameObject, false);
				} else {
					GameObject U350Obj = Tools.GetChildByName(Tools.GetChildByName(bottomRightAnchor.transform, "ShareSinaBtnObj"), "U350").gameObject;
					if (U350Obj.active) {
						Color newColor = U350Obj.GetComponent<UISprite>().color;
						newColor.a = 0f;
						TweenColor tweenColor = TweenColor.Begin(U350Obj, 1f, newColor);
						tweenColor.method = UITweener.Method.EaseOut;
						
						Vector3 newLocalPosition = U350Obj.GetComponent<UISprite>().transform.localPosition;
						newLocalPosition = newLocalPosition + Vector3.up*70f;
						TweenPosition tweenPosition = TweenPosition.Begin(U350Obj, 1f, newLocalPosition);
						tweenPosition.method = UITweener.Method.EaseOut;
						tweenPosition.eventReceiver = gameObject;
						tweenPosition.callWhenFinished = "OnFadeOut350Finished";
					}
					
					BtnShareSinaObj = Tools.GetChildByName(Tools.GetChildByName(Tools.GetChildByName(bottomRightAnchor.transform, "ShareSinaBtnObj"), "LeaderBoardShareSina"), "Background").gameObject;
					backgroundSprite = BtnShareSinaObj.GetComponent<UISprite>();
					backgroundSprite.spriteName = "UI_buttonani3_dead";
					Tools.GetChildByName(Tools.GetChildByName(bottomRightAnchor.transform, "ShareSinaBtnObj"), "LeaderBoardShareSina").GetComponent<UIButton>().enabled = false;
				}
			} else if (m_uiType == CubeConst.GAME_MODE_SHOP) {
				Transform ShopPanel = Tools.GetChildByName(shopUIAnchor.transform, "ShopPanel");
				Transform shareSinaBtnObj = Tools.GetChildByName(ShopPanel, "ShareSinaBtnObj");
				if (CubeConst.CHANNEL_ID_FLAG == 0) { // sina vision hide sina btn
					NGUITools.SetActive(shareSinaBtnObj.gameObject, false);
				} else {
					GameObject U350Obj = Tools.GetChildByName(Tools.GetChildByName(shareSinaBtnObj, "BtnShareSina"), "U350").gameObject;
					if (U350Obj.active) {
						Color newColor = U350Obj.GetComponent<UISprite>().color;
						newColor.a = 0f;
						TweenColor tweenColor = TweenColor.Begin(U350Obj, 1f, newColor);
						tweenColor.method = UITweener.Method.EaseOut;
						
						Vector3 newLocalPosition = U350Obj.GetComponent<UISprite>().transform.localPosition;
						newLocalPosition = newLocalPosition + Vector3.up*70f;
						TweenPosition tweenPosition = TweenPosition.Begin(U350Obj, 1f, newLocalPosition);
						tweenPosition.method = UITweener.Method.EaseOut;
						tweenPosition.eventReceiver = gameObject;
						tweenPosition.callWhenFinished = "OnFadeOut350Finished";
					}
					
					BtnShareSinaObj = Tools.GetChildByName(Tools.GetChildByName(shareSinaBtnObj, "BtnShareSina"), "Background").gameObject;
					backgroundSprite = BtnShareSinaObj.GetComponent<UISprite>();
					backgroundSprite.spriteName = "UI_buttonani6_dead";
					Tools.GetChildByName(shareSinaBtnObj, "BtnShareSina").GetComponent<UIButton>().enabled = false;
				}
			}
			
			// Closing releases the lock, and ShowDialog then takes a new one until the notice is
			// confirmed.
			CloseShareTwitterDialog();
			string notice = GetDialogNotice("Lbl28"); // share ok +350 corn
			ShowDialog(notice, 0, 2);
		} else { 
			CloseShareTwitterDialog();
			string notice = GetDialogNotice("Lbl25");
			ShowDialog(notice, 0, 2);
		}
		WaitingMaskController.HideWaiting();
	}
	
	/// <summary>
	/// Confirm-only notice. It locks the screen until it is closed, and that close also ends locks
	/// the caller took.
	/// </summary>
	private void NoConnectionNetWorkNotice() {
		string notice = GetDialogNotice("Lbl24");
		ShowDialog(notice, 0, 2);
	}
	
	/// <summary>
	/// Opens the payment choice dialog. The screen is locked first, and if a PayDialog already
	/// exists the call stops, leaving the release to that dialog's close. Otherwise the prefab from
	/// Resources publicPrefabs/PayDialog is placed under dialogPanelUI on its layer and the message
	/// DialogObj is hidden. Every payment argument is copied into the PayInfoBindBtn of both pay
	/// buttons and the close button, where OnClickSMSPay and OnClickAlipay read them back.
	/// </summary>
	private void ShowPayDialog(int gameMode, int channelIdIndex, int payType, int processNum, string arg) {
		LockScreen();
		Transform payDialog = Tools.GetChildByName(dialogPanelUI.transform, "PayDialog");
		if (payDialog != null) {
			return;
		}
		Transform dialogObj = Tools.GetChildByName(dialogPanelUI.transform, "DialogObj");
		NGUITools.SetActive(dialogPanelUI, true);
		NGUITools.SetActive(dialogObj.gameObject, false);
		GameObject payDialogPrefab = (GameObject)Resources.Load("publicPrefabs/"+"PayDialog");
		GameObject payDialogObj = Instantiate(payDialogPrefab) as GameObject;
		// ClosePayDialog and the duplicate check above find the dialog by this fixed name.
		payDialogObj.name = "PayDialog";
		payDialogObj.transform.parent = dialogPanelUI.transform;
		Tools.UpdateGameObjectLayer(payDialogObj.transform, dialogPanelUI.gameObject.layer);
		payDialogObj.transform.localScale = new Vector3(1f, 1f, 1f);
		payDialogObj.transform.localPosition = new Vector3(0f, 0f, 0f);

		Transform smsPayBtn = Tools.GetChildByName(payDialogObj.transform, "SMSPayButton");
		Transform alipayBtn = Tools.GetChildByName(payDialogObj.transform, "AlipayBtn");
		Transform btnBackground = Tools.GetChildByName(smsPayBtn, "Background");
		Transform alipayBtnBackground = Tools.GetChildByName(alipayBtn, "Background");
		Transform lbl = Tools.GetChildByName(smsPayBtn, "payBtnLbl");

		btnBackground.transform.localScale = new Vector3(273f, 105f, 1f);
		alipayBtnBackground.transform.localScale = new Vector3(183f, 105f, 1f);

		Transform closeBtn = Tools.GetChildByName(payDialogObj.transform, "CloseBtn");
		closeBtn = Tools.GetChildByName(closeBtn, "CloseBtn");

		Transform payNoticeLbl = Tools.GetChildByName(payDialogObj.transform, "payNoticeLbl");
		Transform payBtnLbl = Tools.GetChildByName(smsPayBtn, "payBtnLbl");
		// channel 12 and channel 8 need change alipay ui
		if (CubeConst.CHANNEL_ID_FLAG == 8 || CubeConst.CHANNEL_ID_FLAG == 12) {
			// For channels 8 and 12 the second pay button is relabelled, greyed and has its
			// collider disabled, so only the first pay button responds.
			Transform alipayBtnLbl = Tools.GetChildByName(alipayBtn, "Label");
			if (alipayBtnLbl != null) {
				alipayBtnLbl.GetComponent<UILabel>().text = PluginInterface.GetString("pay_alipay_other_lbl");
			}
			
			alipayBtnBackground.gameObject.GetComponent<UISprite>().spriteName = "alipaybtnbggray";
			alipayBtnLbl.GetComponent<UILabel>().color = new Color(1, 1, 1);
			alipayBtn.GetComponent<BoxCollider>().enabled = false;
		}

		smsPayBtn.GetComponent<UIButtonMessage>().target = gameObject;
		alipayBtn.GetComponent<UIButtonMessage>().target = gameObject;
		closeBtn.GetComponent<UIButtonMessage>().target = gameObject;
		
		PayInfoBindBtn closeBtnPayInfo = closeBtn.GetComponent<PayInfoBindBtn>();
		PayInfoBindBtn smsPayInfo = smsPayBtn.GetComponent<PayInfoBindBtn>();
		PayInfoBindBtn alipayPayInfo = alipayBtn.GetComponent<PayInfoBindBtn>();
		closeBtnPayInfo.gameMode = gameMode;
		closeBtnPayInfo.channelIdIndex = channelIdIndex;
		closeBtnPayInfo.payType = payType;
		closeBtnPayInfo.processNum = processNum;
		closeBtnPayInfo.arg = arg;
		
		smsPayInfo.gameMode = gameMode;
		smsPayInfo.channelIdIndex = channelIdIndex;
		smsPayInfo.payType = payType;
		smsPayInfo.processNum = processNum;
		smsPayInfo.arg = arg;
		
		alipayPayInfo.gameMode = gameMode;
		alipayPayInfo.channelIdIndex = channelIdIndex;
		alipayPayInfo.payType = payType;
		alipayPayInfo.processNum = processNum;
		alipayPayInfo.arg = arg;
		
		string noticeStr = string.Empty;
		string lblBtnStr = string.Empty;
		// Notice and button texts come from plugin strings chosen by payType, and the button text
		// also depends on IsCMCCSMSCanPay. An unknown payType leaves both labels empty.
		switch(payType) {
		case (CubeConst.PAY_TYPE_BUY_COINS_3K5):
			noticeStr = PluginInterface.GetString("pay_coins3k5_notice");
			if (PluginInterface.IsCMCCSMSCanPay()) {
				lblBtnStr = PluginInterface.GetString("pay_coins3k5_btn_notice");
			} else {
				lblBtnStr = PluginInterface.GetString("pay_coins3k5_btn_notice_other_operator");
			}
			break;
		case (CubeConst.PAY_TYPE_BUY_COINS_2K2):
			noticeStr = PluginInterface.GetString("pay_coins2k2_notice");
			if (PluginInterface.IsCMCCSMSCanPay()) {
				lblBtnStr = PluginInterface.GetString("pay_coins2k2_btn_notice");
			} else {
				lblBtnStr = PluginInterface.GetString("pay_coins2k2_btn_notice_other_operator");
			}
			break;
		case (CubeConst.PAY_TYPE_BUY_COINS_1K):
			noticeStr = PluginInterface.GetString("pay_coins1k_notice");
			if (PluginInterface.IsCMCCSMSCanPay()) {
				lblBtnStr = PluginInterface.GetString("pay_coins1k_btn_notice");
			} else {
				lblBtnStr = PluginInterface.GetString("pay_coins1k_btn_notice_other_operator");
			}
			break;
		case (CubeConst.PAY_TYPE_UNLOCK_DARE_MODE):
			noticeStr = PluginInterface.GetString("pay_daremodeall_notice");
			if (PluginInterface.IsCMCCSMSCanPay()) {
				lblBtnStr = PluginInterface.GetString("pay_daremodeall_btn_notice");
			} else {
				lblBtnStr = PluginInterface.GetString("pay_daremodeall_btn_notice_other_operator");
			}
			break;
		case (CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE):
			noticeStr = PluginInterface.GetString("pay_levelmodeall_notice");
			if (PluginInterface.IsCMCCSMSCanPay()) {
				lblBtnStr = PluginInterface.GetString("pay_levelmodeall_btn_notice");
			} else {
				lblBtnStr = PluginInterface.GetString("pay_levelmodeall_btn_notice_other_operator");
			}
			break;
		case (CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_2):
			noticeStr = PluginInterface.GetString("pay_level2_notice");
			if (PluginInterface.IsCMCCSMSCanPay()) {
				lblBtnStr = PluginInterface.GetString("pay_level2_btn_notice");
			} else {
				lblBtnStr = PluginInterface.GetString("pay_level2_btn_notice_other_operator");
			}
			break;
		case (CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_3):
			noticeStr = PluginInterface.GetString("pay_level3_notice");
			if (PluginInterface.IsCMCCSMSCanPay()) {
				lblBtnStr = PluginInterface.GetString("pay_level3_btn_notice");
			} else {
				lblBtnStr = PluginInterface.GetString("pay_level3_btn_notice_other_operator");
			}
			break;
		case (CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_4):
			noticeStr = PluginInterface.GetString("pay_level4_notice");
			if (PluginInterface.IsCMCCSMSCanPay()) {
				lblBtnStr = PluginInterface.GetString("pay_level4_btn_notice");
			} else {
				lblBtnStr = PluginInterface.GetString("pay_level4_btn_notice_other_operator");
			}
			break;
		case (CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_5):
			noticeStr = PluginInterface.GetString("pay_level5_notice");
			if (PluginInterface.IsCMCCSMSCanPay()) {
				lblBtnStr = PluginInterface.GetString("pay_level5_btn_notice");
			} else {
				lblBtnStr = PluginInterface.GetString("pay_level5_btn_notice_other_operator");
			}
			break;
		case (CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_6):
			noticeStr = PluginInterface.GetString("pay_level6_notice");
			if (PluginInterface.IsCMCCSMSCanPay()) {
				lblBtnStr = PluginInterface.GetString("pay_level6_btn_notice");
			} else {
				lblBtnStr = PluginInterface.GetString("pay_level6_btn_notice_other_operator");
			}
			break;

		}
		payNoticeLbl.GetComponent<UILabel>().text = noticeStr;
		payBtnLbl.GetComponent<UILabel>().text = lblBtnStr;
	}
	
	/// <summary>
	/// Releases the screen first, then destroys the payment dialog and hides dialogPanelUI when one
	/// exists.
	/// </summary>
	private void ClosePayDialog() {
		ReleaseScreen();
		Transform payDialog = Tools.GetChildByName(dialogPanelUI.transform, "PayDialog");
		if (payDialog != null) {
			DestroyObject(payDialog.gameObject);
			NGUITools.SetActive(dialogPanelUI, false);
			return;
		}
	}
	
	/// <summary>
	/// Refuses only when SMS payment is unavailable and there is no network signal; otherwise it
	/// pays with payTypeMode 1 and pay channel 0, using the values stored on the button.
	/// </summary>
	private void OnClickSMSPay(GameObject obj) {
		audioSource.PlayOneShot(clickBtnSound);
		if(!PluginInterface.IsCMCCSMSCanPay() && PluginInterface.GetNetSignal() == PluginInterface.NONE_SIGNAL) {  // not CMCC sim and has not net
			ClosePayDialog();
			NoConnectionNetWorkNotice();
			return;
		}
		PayInfoBindBtn payInfo = obj.GetComponent<PayInfoBindBtn>();
		int payChannel = 0;
		// hardcode
		
		PayForGame(payInfo.gameMode, 1, payInfo.channelIdIndex, payChannel,
		           payInfo.payType, payInfo.arg);
	}

	/// <summary>
	/// Needs a network signal. It pays with payTypeMode 2 and the channel from
	/// GetDynamicPayChannelID.
	/// </summary>
	private void OnClickAlipay(GameObject obj) {
		audioSource.PlayOneShot(clickBtnSound);
		if (PluginInterface.GetNetSignal() == PluginInterface.NONE_SIGNAL) {  // not net
			ClosePayDialog();
			NoConnectionNetWorkNotice();
			return;
		}
		
		PayInfoBindBtn payInfo = obj.GetComponent<PayInfoBindBtn>();
		int payChannel = PluginInterface.GetDynamicPayChannelID();
		PayForGame(payInfo.gameMode, 2, payInfo.channelIdIndex, payChannel,
		           payInfo.payType, payInfo.arg);
	}
	
	private void OnClickClosePayPanel(GameObject obj) {
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation, "LengthenClickClosePayPanel", gameObject);
	}
	
	private void LengthenClickClosePayPanel() {
		ClosePayDialog();
	}
	
	/// <summary>
	/// Closes the payment dialog before starting, logs the attempt with success false, and hands
	/// control to PluginInterface.DoFee; PayForGameCallBack receives the outcome and removes the
	/// waiting mask.
	/// </summary>
	private void PayForGame(int gameMode, int payTypeMode, int channelIdIndex, int payChannel, int payType, string arg) {
		ClosePayDialog();
		WaitingMaskController.ShowWaiting();
		string logstr = Tools.getPayLog(gameMode, channelIdIndex, payChannel, payType, false);
		JalriTo.Board.WeiboBoard.RecordsUserAction(logstr);
		PluginInterface.DoFee(gameMode, payTypeMode, channelIdIndex, payChannel, payType, new PluginInterface.PLUGIN_PAY_RELEASE_LOCK_CALLBACK(PayForGameCallBack), arg);
	}
	
	/// <summary>
	/// Payment outcome. Any open message dialog and the payment dialog are closed first. Status 0
	/// applies the goods through Tools.ProcessPaySuccess, logs the success and redraws coins for
	/// the three coin packs. Status -1 shows the plugin failure notice, and -2 or any other code
	/// only removes the waiting mask.
	/// </summary>
	private void PayForGameCallBack(int gameMode, int channelIdIndex, int payChannel, int payType, int status, object obj) {
		CloseDialog(); // close showed dialog
		ClosePayDialog();
		switch (status) {
		case 0:
			Tools.ProcessPaySuccess(payType);
			string logstr = Tools.getPayLog(gameMode, channelIdIndex, payChannel, payType, true);
			JalriTo.Board.WeiboBoard.RecordsUserAction(logstr);
			switch(payType) {
			case CubeConst.PAY_TYPE_BUY_COINS_1K:
			case CubeConst.PAY_TYPE_BUY_COINS_2K2:
			case CubeConst.PAY_TYPE_BUY_COINS_3K5:
				InitCoins();
				break;
			}
			WaitingMaskController.HideWaiting();
			break;
		case -1: //WEIBO_PAY_RESULT.FAIL
			WaitingMaskController.HideWaiting();
			string notice = PluginInterface.GetString("buy_goods_failed_notice");
			ShowDialog(notice, 0, 2);
			break;
		case -2: //WEIBO_PAY_RESULT.CANCEL
			WaitingMaskController.HideWaiting();
			break;
		default:
			WaitingMaskController.HideWaiting();
			break;
		}
	}
	
	private void OnClickShowRedeemGoodsDialog(GameObject obj) {
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation, "ResponseClickShowRedeemGoodsDialog", gameObject);
	}
	
	private void ResponseClickShowRedeemGoodsDialog() {
		ShowRedeemDialog();
	}

	private void OnClickCloseRedeemDialog(GameObject obj) {
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation, "ResponseClickCloseRedeemDialog", gameObject);
	}
	
	private void ResponseClickCloseRedeemDialog() {
		CloseRedeemDialog();
	}
	
	private void OnClickRedeemGoodsOK(GameObject obj) {
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation, "ResponseClickRedeemGoodsOK", gameObject);
	}
	
	/// <summary>
	/// Reads the typed code, trims and lowercases it, and takes its second character as the goods
	/// type, e.g. code "x1abc" gives 1. A shorter code or a non-digit there leaves -1. If both game
	/// modes are already unlocked and the type is GOODS_TYPE_REDEEM_ALLGAME, it answers locally
	/// without calling the server; otherwise the code goes to WeiboBoard.RedeemGoodsUseCode.
	/// </summary>
	private void ResponseClickRedeemGoodsOK() {
		Transform redeemDialog = Tools.GetChildByName(shareDialogPanelUI.transform, "RedeemGoodsDialog");
		if (redeemDialog != null) {
			Transform lblTr = Tools.GetChildByName(redeemDialog, "LblNotice");
			UILabel lblRedeemText = lblTr.GetComponent<UILabel>();
			string str = lblRedeemText.text.ToString().Trim();
			if (str != null) {
				str = str.ToLower().ToString();
				bool isUnlockDareMode = Tools.IsUnlockGame(1, 9);
				bool isUnlockLevelMode = Tools.IsUnlockGame(2, 10);
				int num = -1;
				if (str.Length > 1) {
					int.TryParse(str.Substring(1, 1).ToString(), out num);
				}
				if (isUnlockDareMode && isUnlockLevelMode && num == CubeConst.GOODS_TYPE_REDEEM_ALLGAME) {
					CloseRedeemDialog();
					string notice = PluginInterface.GetString("redeem_goods_already_redeem");
					ShowDialog(notice, 0, 2);
				} else {
					WaitingMaskController.ShowWaiting();
					JalriTo.Board.WeiboBoard.RedeemGoodsUseCode(str, new JalriTo.Board.REDEEM_GOODS_USE_CODE(RedeemGoodsUseCodeResult));
				}
			} else {
				CloseRedeemDialog();
			}
		}
	}
	
	/// <summary>
	/// Closes the redeem dialog and the waiting mask first. Status 0 applies the goods: the
	/// all-game type unlocks both modes through ProcessPaySuccess, and the coins type adds filed
	/// coins. Statuses 1, -1 and -2 show the invalid-code, failure and no-connection notices, and
	/// any other status shows nothing.
	/// </summary>
	private void RedeemGoodsUseCodeResult(int status, int type, int filed) {
		CloseRedeemDialog();
		WaitingMaskController.HideWaiting();
		switch(status) {
		case 0:
			switch (type) {
			case CubeConst.GOODS_TYPE_REDEEM_ALLGAME:
				Tools.ProcessPaySuccess(CubeConst.PAY_TYPE_UNLOCK_DARE_MODE);
				Tools.ProcessPaySuccess(CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE);
				break;
			case CubeConst.GOODS_TYPE_REDEEM_COINS:
				Tools.AddCoins(filed);
				InitCoins();
				break;
			}
			
			string notice = PluginInterface.GetString("redeem_goods_success");
			ShowDialog(notice, 0, 2);
			break;
		case 1: // invalid code
			string notice2 = PluginInterface.GetString("redeem_goods_invalid_code");
			ShowDialog(notice2, 0, 2);
			break;
		case -1:
			string notice3 = PluginInterface.GetString("redeem_goods_failue");
			ShowDialog(notice3, 0, 2); // failue
			break;
		case -2:
			NoConnectionNetWorkNotice();
			break;
		}
	}
	
	/// <summary>
	/// Locks the screen, then returns if a redeem dialog exists. Otherwise it shows
	/// shareDialogPanelUI with its share content hidden and adds the RedeemGoodsDialog prefab.
	/// Button clicks go to this object and text-field clicks to shareDialogPanelUI, and
	/// ScoreEndWeiBoShare is handed the label that receives the typed code, which
	/// ResponseClickRedeemGoodsOK reads later.
	/// </summary>
	private void ShowRedeemDialog() {
		LockScreen();
		Transform redeemDialog = Tools.GetChildByName(shareDialogPanelUI.transform, "RedeemGoodsDialog");
		if (redeemDialog != null) {
			return;
		}
		NGUITools.SetActive(shareDialogPanelUI, true);
		Transform dialogObj = Tools.GetChildByName(shareDialogPanelUI.transform, "DialogObj");
		if (dialogObj != null) { // hide share dialog if necessary
			NGUITools.SetActive(dialogObj.gameObject, false);
		}
		GameObject redeemDialogPrefab = (GameObject)Resources.Load("publicPrefabs/"+"RedeemGoodsDialog");	
		if (redeemDialogPrefab != null) {
			GameObject redeemDialogObj = Instantiate(redeemDialogPrefab) as GameObject;
			if (redeemDialogObj != null) {
				redeemDialogObj.transform.parent = shareDialogPanelUI.transform;
				redeemDialogObj.transform.localPosition = new Vector3(0f, 0f, 0f);
				redeemDialogObj.transform.localScale = new Vector3(1f, 1f, 1f);
				redeemDialogObj.name = "RedeemGoodsDialog";
				// cancel btn
				Transform BtnCancelObj = Tools.GetChildByName(redeemDialogObj.transform, "BtnCancelObj");
				GameObject BtnCancel = Tools.GetChildByName(BtnCancelObj, "BtnCancel").gameObject;
				BtnCancel.GetComponent<UIButtonMessage>().target = gameObject;
				// ok btn
				Transform BtnOkObj = Tools.GetChildByName(redeemDialogObj.transform, "BtnOkObj");
				GameObject BtnOk = Tools.GetChildByName(BtnOkObj, "BtnOk").gameObject;
				BtnOk.GetComponent<UIButtonMessage>().target = gameObject;
				// text input box
				Transform lblNoticeTr = Tools.GetChildByName(redeemDialogObj.transform, "LblNotice");
				GameObject lblRedeemGoodsText = lblNoticeTr.gameObject;
				lblRedeemGoodsText.GetComponent<UIButtonMessage>().target = shareDialogPanelUI;
				GameObject blankSprite = Tools.GetChildByName(redeemDialogObj.transform, "Sprite (blank)").gameObject;
				blankSprite.GetComponent<UIButtonMessage>().target = shareDialogPanelUI;
				shareDialogPanelUI.GetComponent<ScoreEndWeiBoShare>().lblRedeemText = lblRedeemGoodsText.GetComponent<UILabel>();
			}
		}
	}
	
	/// <summary>
	/// Acts only when the redeem dialog exists: it destroys the dialog, hides the share panel and
	/// releases the screen.
	/// </summary>
	private void CloseRedeemDialog() {
		Transform redeemDialog = Tools.GetChildByName(shareDialogPanelUI.transform, "RedeemGoodsDialog");
		if (redeemDialog != null) {
			DestroyObject(redeemDialog.gameObject);
			NGUITools.SetActive(shareDialogPanelUI, false); // hide share dialog if necessary
			ReleaseScreen();
		}
	}
}
