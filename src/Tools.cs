using UnityEngine;
using System;
using System.Collections.Generic;
using JalriTo.Board;

/// <summary>
/// The game's shared helpers: board geometry and cell numbers, scores and stars, the player's
/// record (coins, props, unlocks, daily share), the novice guide's steps and the HUD panels.
/// Cells are numbered from 1, row by row from the bottom, CubeConst.cols to a row.
/// </summary>
public static class Tools
{
	// Filled by CubeService (combo figures, pass-level stars) and emptied by their owners.
	public static List<int> roleFallingCountList = new List<int>();
	public static List<GameObject> destroyList = new List<GameObject>();

	const string KEY_SHARE_DATE = "share_twitter_date";
	const string KEY_AUTO_SHARE_DATE = "auto_share_twitter_date";
	const string KEY_NEXT_LEVEL_NOTICE = "next_level_unlocked_notice_";
	// A share blocks the share buttons for this long (engine seconds).
	const float SHARE_BLOCK_TIME = 60f;
	static float s_sharedTime = -1f;

	#region board
	// 1-based row and column of a cell, as CubeService.InitLevelModeOfGame numbers them.
	public static int GetRow(int name) {
		return (name - 1) / CubeConst.cols + 1;
	}

	public static int GetCol(int name) {
		return (name - 1) % CubeConst.cols + 1;
	}

	// Point on the ring at an angle in degrees from +Z, growing towards -X (the way CubeService
	// reads a cube's angle back), at height 0.
	static Vector3 RingPos(float angle, float radius) {
		float a = angle * Mathf.Deg2Rad;
		return new Vector3(-radius * Mathf.Sin(a), 0f, radius * Mathf.Cos(a));
	}

	// Where the cubes of a 0-based column stand; GetInstance adds the row as height.
	public static Vector3 GetRotatePos(int col) {
		return RingPos(col * CubeConst.range, CubeConst.radius);
	}

	// A cube of cell name turned round the ring to angle (degrees), while a column slides.
	public static Vector3 GetCartoonRotatePos(int name, float angle) {
		return RingPos(angle, CubeConst.radius);
	}

	// Where a rescued role of a 0-based column jumps down: one unit out from its column.
	public static Vector3 GetCartoonSavedRolePos(int col) {
		return RingPos(col * CubeConst.range, CubeConst.radius + 1f);
	}

	// The camera on its circle round the board; 14 is where the opening move ends.
	public static Vector3 GetCameraRotatePos(float angle) {
		return GetCameraRotatePos(angle, 14f);
	}

	public static Vector3 GetCameraRotatePos(float angle, float distance) {
		return RingPos(angle, distance);
	}

	// The novice-guide opening turns the camera as far as the continued game's RotateCamera(-70).
	public static float GetRotationAllDegree() {
		return 70f;
	}

	public static bool CheckRate(int percent) {
		return UnityEngine.Random.Range(0, 100) < percent;
	}

	public static List<int> GetNoRepeatRandom(int count) {
		return GetNoRepeatRandom(count, count);
	}

	// count distinct numbers of 0..max-1 in random order (all of them when count >= max).
	public static List<int> GetNoRepeatRandom(int count, int max) {
		List<int> list = new List<int>();
		for (int i = 0; i < max; i++) {
			list.Insert(UnityEngine.Random.Range(0, list.Count + 1), i);
		}
		if (count < list.Count) {
			list.RemoveRange(count, list.Count - count);
		}
		return list;
	}

	/// <summary>
	/// Puts the level's roles (CubeConst.BoyCount .. DragonCount, set from its LevelData) on random
	/// cells of begin..end: cell name to role index (0 boy, 1 girl, 2 panda, 3 squirrel, 4
	/// dragon). With no counts set it puts CubeConst.roleCount roles of random kinds. Sets
	/// CubeConst.roleCount to the roles placed.
	/// </summary>
	public static Dictionary<int, int> GetFixedRandomNum(int begin, int end) {
		List<int> kinds = new List<int>();
		int[] counts = { CubeConst.BoyCount, CubeConst.GirlCount, CubeConst.PandaCount, CubeConst.SquirrelCount, CubeConst.DragonCount };
		for (int k = 0; k < counts.Length; k++) {
			for (int i = 0; i < counts[k]; i++) {
				kinds.Add(k);
			}
		}
		if (kinds.Count == 0) {
			for (int i = 0; i < CubeConst.roleCount; i++) {
				kinds.Add(UnityEngine.Random.Range(0, 5));
			}
		}
		List<int> cells = GetNoRepeatRandom(kinds.Count, end - begin + 1);
		Dictionary<int, int> result = new Dictionary<int, int>();
		for (int i = 0; i < cells.Count; i++) {
			result.Add(begin + cells[i], kinds[i]);
		}
		CubeConst.roleCount = result.Count;
		return result;
	}

	// false when the two cells below already have this colour, so no column of three is dealt.
	public static bool IsValidOfColor(int name, int color, Dictionary<int, int> placed) {
		int below;
		int below2;
		return !(placed.TryGetValue(name - CubeConst.cols, out below) && below == color
			&& placed.TryGetValue(name - 2 * CubeConst.cols, out below2) && below2 == color);
	}

	// Nearest descendant called name (not parent itself), or null.
	public static Transform GetChildByName(Transform parent, string name) {
		return JalriTo.Utils.Util.FindChild(parent, name);
	}

	public static void UpdateGameObjectLayer(Transform root, int layer) {
		root.gameObject.layer = layer;
		for (int i = 0; i < root.childCount; i++) {
			UpdateGameObjectLayer(root.GetChild(i), layer);
		}
	}

	public static void UpdateTransFormLayer(Transform root, int layer) {
		UpdateGameObjectLayer(root, layer);
	}

	// Day scene FireMan_Day (1) from 6:00 to 18:00, else FireMan_Night (2).
	public static int GetSenceIndexByTime() {
		int hour = DateTime.Now.Hour;
		return hour >= 6 && hour < 18 ? 1 : 2;
	}
	#endregion

	#region score and stars
	// A cleared group of n cubes gives n*n*20; a rescued role 1000.
	public static int GetScore(int count, int roleType, bool isRole) {
		return isRole ? 1000 : count * count * 20;
	}

	// Bonus for n roles rescued by clears in a row: 1000 for each role after the first.
	public static int GetDestroyCombarScore(int roles) {
		return roles > 1 ? (roles - 1) * 1000 : 0;
	}

	/// <summary>
	/// Level mode: sets the stars the score has reached in CubeConst.Level_Star_Count (one at 10,
	/// two at 25, three at 40 points per cube of the board) and queues each new star's sound.
	/// True when a star was added.
	/// </summary>
	public static bool AddStarCount(int score) {
		int cubes = CubeConst.cols * (CubeConst.rows - 1);
		int[] bits = { CubeConst.Level_First_Star, CubeConst.Level_Second_Star, CubeConst.Level_Third_star };
		int[] need = { 10, 25, 40 };
		bool added = false;
		for (int i = 0; i < 3; i++) {
			if (score >= cubes * need[i] && (CubeConst.Level_Star_Count & bits[i]) == 0) {
				CubeConst.Level_Star_Count |= bits[i];
				new CubeDB().AddToStarSoundIndexList(i + 1);
				added = true;
			}
		}
		return added;
	}

	// Coins this challenge score is worth, as CubeService.ConvertCoins pays them.
	public static int GetConvertCoins() {
		return Mathf.RoundToInt(CubeConst.SCORE * 0.004f);
	}
	#endregion

	#region player record
	/// <summary>
	/// Loads the saved records into CubeDB (player, current world, challenge, achievements, local
	/// leaderboard) so that later saves keep what is there, and gives the player one entry per
	/// prop (a new player starts with 3 of each bomb and 1 relive).
	/// </summary>
	public static void InitPlayer() {
		XmlManager xml = new XmlManager();
		PlayerDB player = xml.ReadPlayerData();
		bool save = player == null;
		if (player == null) {
			player = new PlayerDB();
		}
		CubeDB.playerDB = player;
		foreach (PropInfo prop in player.propList) {
			prop.isActivate = false;
		}
		for (int type = CubeConst.PROP_BOMB_ONE; type <= CubeConst.PROP_RELIVE; type++) {
			if (GetPropInfoByType(type) == null) {
				player.propList.Add(new PropInfo(type, type == CubeConst.PROP_RELIVE ? 1 : 3));
				save = true;
			}
		}
		if (save) {
			xml.SavePlayerData(player);
		}
		BigLevel bl = xml.ReadBigLevelModeDB(CubeConst.BigLevel);
		CubeDB.bigLevelDBObj = bl != null ? bl : new BigLevel();
		DareModeDB dare = xml.ReadDareModeDB();
		CubeDB.dareModeDBObj = dare != null ? dare : new DareModeDB();
		AchievementDB ach = xml.ReadAchievementData();
		CubeDB.achievementDBObj = ach != null ? ach : new AchievementDB();
		LocalLeaderbordDB board = xml.ReadLocalLeaderboardData();
		CubeDB.localLeaderboardDB = board != null ? board : new LocalLeaderbordDB();
	}

	public static void InitPlayerProp() {
		InitPlayer();
	}

	public static PropInfo GetPropInfoByType(int type) {
		foreach (PropInfo prop in CubeDB.playerDB.propList) {
			if (prop.propType == type) {
				return prop;
			}
		}
		return null;
	}

	public static int GetPropCount(int type) {
		PropInfo prop = GetPropInfoByType(type);
		return prop != null ? prop.currentAllCount : 0;
	}

	public static void AddCoins(int coins) {
		CubeDB.playerDB.coinsCount += coins;
		new XmlManager().SavePlayerData(CubeDB.playerDB);
	}

	// Pays price coins for count more of a prop (the callers have checked the coins).
	public static void BuyPropAddCount(int type, int count, int price) {
		PropInfo prop = GetPropInfoByType(type);
		if (prop == null) {
			prop = new PropInfo(type, 0);
			CubeDB.playerDB.propList.Add(prop);
		}
		prop.currentAllCount += count;
		CubeDB.playerDB.coinsCount -= price;
		new XmlManager().SavePlayerData(CubeDB.playerDB);
	}

	public static AchievementName GetAchievementNameByID(int id) {
		if (CubeDB.achievementNameDBObj == null || CubeDB.achievementNameDBObj.nameList.Count == 0) {
			AchievementNameDB names = new AchievementXmlManager().ReadAchievementNameDBData();
			if (names != null) {
				CubeDB.achievementNameDBObj = names;
			}
		}
		foreach (AchievementName name in CubeDB.achievementNameDBObj.nameList) {
			if (name.id == id) {
				return name;
			}
		}
		return null;
	}

	// Opens small level smallLevel of world bigLevel in that world's record (made if missing).
	public static bool UnLockLevelModeSmallLevel(int bigLevel, int smallLevel) {
		return UnLockLevelModeSmallLevels(bigLevel, smallLevel, smallLevel);
	}

	// Opens small levels first..last of world bigLevel with one read and one save of its record.
	static bool UnLockLevelModeSmallLevels(int bigLevel, int first, int last) {
		XmlManager xml = new XmlManager();
		BigLevel bl = xml.ReadBigLevelModeDB(bigLevel);
		if (bl == null) {
			bl = new BigLevel();
			bl.bigLevel = bigLevel;
		}
		SmallLevel[] slots = { bl.firstLevel, bl.secondLevel, bl.thirdLevel, bl.fourthLevel, bl.fivethLevel, bl.sixthLevel };
		for (int smallLevel = Math.Max(first, 1); smallLevel <= Math.Min(last, 6); smallLevel++) {
			if (slots[smallLevel - 1].smallLevel <= 0) {
				slots[smallLevel - 1].smallLevel = smallLevel;
			}
		}
		if (bigLevel == CubeConst.BigLevel) {
			CubeDB.bigLevelDBObj = bl;
		}
		return xml.SaveBigLevelModeDB(bigLevel, bl);
	}

	// Whether the "next world is open" notice of world bigLevel was shown.
	public static bool IsNoticedNextLevelIsUnlocked(int bigLevel) {
		return WeiboBoard.GetSettingsInt(KEY_NEXT_LEVEL_NOTICE + bigLevel, 0) == 1;
	}

	public static void WriteNoticeOfNextLevelIsUnlocked(int bigLevel) {
		WeiboBoard.SetSettings(KEY_NEXT_LEVEL_NOTICE + bigLevel, "1");
	}
	#endregion

	#region purchases
	// The record a completed purchase keeps, by pay type (CubeConst.PAY_TYPE_*), in the device's
	// file store as "1", where AchievementManager also reads "unlock_dare_mode".
	static string UnlockKey(int payType) {
		switch (payType) {
		case CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_2: return CubeConst.UNLOCK_LEVEL_MODE_2_STR_FLAG;
		case CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_3: return CubeConst.UNLOCK_LEVEL_MODE_3_STR_FLAG;
		case CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_4: return CubeConst.UNLOCK_LEVEL_MODE_4_STR_FLAG;
		case CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_5: return CubeConst.UNLOCK_LEVEL_MODE_5_STR_FLAG;
		case CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_6: return CubeConst.UNLOCK_LEVEL_MODE_6_STR_FLAG;
		case CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE: return CubeConst.UNLOCK_LEVEL_MODE_STR_FLAG;
		case CubeConst.PAY_TYPE_UNLOCK_DARE_MODE: return CubeConst.UNLOCK_DARE_MODE_STR_FLAG;
		}
		return null;
	}

	static bool IsBought(int payType) {
		string key = UnlockKey(payType);
		return key != null && PluginInterface.ReadSDCardIntValue(key, 0) == 1;
	}

	// True only after a completed purchase of payType (a world is also open with the whole level mode).
	public static bool IsUnlockGame(int gameMode, int payType) {
		if (payType >= CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_2 && payType <= CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_6
			&& IsBought(CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE)) {
			return true;
		}
		return IsBought(payType);
	}

	public static bool IsUnlockDareMode() {
		return IsUnlockGame(CubeConst.GAME_MODE_CHALLENGE, CubeConst.PAY_TYPE_UNLOCK_DARE_MODE);
	}

	/// <summary>
	/// Applies a completed purchase: a coin pack adds its coins; an unlock is recorded and a bought
	/// world (or, for the whole level mode, every world) gets its record with all six stages open.
	/// </summary>
	public static void ProcessPaySuccess(int payType) {
		switch (payType) {
		case CubeConst.PAY_TYPE_BUY_COINS_3K5:
			AddCoins(3500);
			return;
		case CubeConst.PAY_TYPE_BUY_COINS_2K2:
			AddCoins(2200);
			return;
		case CubeConst.PAY_TYPE_BUY_COINS_1K:
			AddCoins(1000);
			return;
		}
		string key = UnlockKey(payType);
		if (key == null) {
			return;
		}
		PluginInterface.WriteSDCardFile(key, "1");
		for (int world = 1; world <= 6; world++) {
			if (payType == CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE || payType == world + 2) {
				UnLockLevelModeSmallLevels(world, 1, 6);
			}
		}
	}

	// Action-log lines for WeiboBoard.RecordsUserAction.
	public static string getPayLog(int gameMode, int channelIdIndex, int payChannel, int payType, bool paid) {
		return (paid ? "mz_pay_ok_" : "mz_pay_req_") + gameMode + "_" + channelIdIndex + "_" + payChannel + "_" + payType;
	}

	public static string getUserActionLog(int gameMode, int bigLevel, int level, int stars, bool passed) {
		return (passed ? "mz_pass_" : "mz_fail_") + gameMode + "_" + bigLevel + "_" + level + "_" + stars;
	}

	// Appends to the actions WeiboBoard sends and clears (setting "mz_action"), ';' between.
	public static void SaveUserAction(string log) {
		string old = WeiboBoard.GetSettings(CubeConst.USER_ACTION);
		WeiboBoard.SetSettings(CubeConst.USER_ACTION, string.IsNullOrEmpty(old) ? log : old + ";" + log);
	}
	#endregion

	#region share
	static string Today() {
		return DateTime.Now.ToString("yyyyMMdd");
	}

	// The day of the last share to Weibo is kept in WeiboBoard's settings.
	public static bool TodayIsSharedTwitter() {
		return Today() == WeiboBoard.GetSettings(KEY_SHARE_DATE);
	}

	public static void SetTodayIsSharedTwitter() {
		WeiboBoard.SetSettings(KEY_SHARE_DATE, Today());
		s_sharedTime = Time.realtimeSinceStartup;
	}

	public static bool AlreadySharedJustNow() {
		return s_sharedTime >= 0f && Time.realtimeSinceStartup - s_sharedTime < SHARE_BLOCK_TIME;
	}

	// The share dialog opens by itself once a day: true when it already did today, else notes today.
	public static bool TodayIsAutoShowTwitterDialog() {
		if (Today() == WeiboBoard.GetSettings(KEY_AUTO_SHARE_DATE)) {
			return true;
		}
		WeiboBoard.SetSettings(KEY_AUTO_SHARE_DATE, Today());
		return false;
	}
	#endregion

	#region back key
	public static void SetBackwardEventFlag(int flag) {
		CubeConst.BACKWARD_FLAG |= flag;
	}

	public static void SetReleaseBackwardFlag(int flag) {
		CubeConst.BACKWARD_FLAG &= ~flag;
	}
	#endregion

	#region game HUD
	static void Show(GameObject obj, bool show) {
		if (obj != null) {
			obj.SetActiveRecursively(show);
		}
	}

	public static void HideUI(List<GameObject> objs) {
		foreach (GameObject obj in objs) {
			Show(obj, false);
		}
	}

	// Playing: prop bar, pause button and level label shown, the pause panels hidden.
	public static void InitUI(GameObject propBar, GameObject continueGame1UI, GameObject continueGame2UI, GameObject rightTop, GameObject topLeftLbl) {
		ContinueGameOfUI(propBar, continueGame1UI, continueGame2UI, rightTop);
		Show(topLeftLbl, true);
	}

	public static void ContinueGameOfUI(GameObject propBar, GameObject continueGame1UI, GameObject continueGame2UI, GameObject rightTop) {
		Show(continueGame1UI, false);
		Show(continueGame2UI, false);
		Show(propBar, true);
		Show(rightTop, true);
	}

	public static void RetryGameofUI(GameObject propBar, GameObject continueGame1UI, GameObject continueGame2UI, GameObject rightTop) {
		ContinueGameOfUI(propBar, continueGame1UI, continueGame2UI, rightTop);
	}

	// Paused: the pause panels replace the HUD; the sound button shows the player's setting.
	public static void PauseGameOfUI(PlayerDB player, GameObject bottomRight, GameObject continueGame1UI, GameObject continueGame2UI,
		GameObject rightTop, GameObject soundBgObj, Texture onImg, Texture offImg) {
		Show(bottomRight, false);
		Show(rightTop, false);
		Show(continueGame1UI, true);
		Show(continueGame2UI, true);
		UISlicedSprite sound = soundBgObj != null ? soundBgObj.GetComponent<UISlicedSprite>() : null;
		if (sound != null) {
			sound.spriteName = player.isOFFSound ? "ingame_SFXoff" : "ingame_SFXon";
		}
	}
	#endregion

	#region novice guide
	/// <summary>
	/// Steps of the novice guide (CubeConst.NoviceGuide_*). The level-mode tutorial (First_Click
	/// to PassLevel) counts as done per run in CubeConst.NOVICEGUIDE_TEMP_SIGN, which LevelManager
	/// clears to replay it; its end is kept in PlayerDB.NoviceGuideSign_1. The prop guide is kept
	/// in NoviceGuideSign_2, the shop's buy-prop guide in NoviceGuideSign_3.
	/// </summary>
	public static bool NoviceGuideIsCompleted(int type, PlayerDB player) {
		if (player == null) {
			player = CubeDB.playerDB;
		}
		switch (type) {
		case CubeConst.NoviceGuide_UseProp:
			return player.NoviceGuideSign_2 != 0;
		case CubeConst.NOVIVE_BUYPROP_UI:
			return player.NoviceGuideSign_3 != 0;
		}
		return (CubeConst.NOVICEGUIDE_TEMP_SIGN & (1 << type)) != 0;
	}

	// The cells the guide lets the player clear to bring the panda down (world 1 stage 1).
	public static List<int> GetNoviceGuideRoleDownCubeList() {
		return new List<int> { CubeConst.cols + 7, CubeConst.cols * 2 + 7 };
	}

	/// <summary>
	/// Shows step step of guide type: sets the flags FireMan (and AchievementManager) read for it,
	/// shows panel with a copy of handPrefab named "NoviceGuide_type_step", over uiB (else uiA) for
	/// the button steps. The prop guide waits while another guide runs. True when shown.
	/// </summary>
	public static bool ShowNoviceGuide(int type, int step, GameObject panel, GameObject handPrefab, GameObject uiA, GameObject uiB) {
		switch (type) {
		case CubeConst.NoviceGuide_First_Click:
			CubeConst.NoviceGuide_First_Click_Flag_TEMP_1 = false;
			CubeConst.NoviceGuide_First_Click_Flag = true;
			CubeConst.NoviceGuide_First_Click_Flag_1 = step == 1;
			CubeConst.NoviceGuide_First_Click_Flag_2 = step == 2;
			CubeConst.NoviceGuide_First_Click_Flag_3 = step == 3;
			CubeConst.NoviceGuide_First_Click_Flag_4 = step == 4;
			break;
		case CubeConst.NoviceGuide_RoleDown:
			CubeConst.NoviceGuide_ROLE_DOWN = true;
			CubeConst.NoviceGuide_ROLE_DOWN_1 = step == 1;
			CubeConst.NoviceGuide_ROLE_DOWN_2 = step == 2;
			CubeConst.NoviceGuide_ROLE_DOWN_3 = step == 3;
			break;
		case CubeConst.NoviceGuide_Dianji:
			CubeConst.NoviceGuide_Pause = true;
			CubeConst.NoviceGuide_Pause_1 = step == CubeConst.NoviceGuide_Dianji_PAUSE;
			CubeConst.NoviceGuide_Pause_2 = step == CubeConst.NoviceGuide_Dianji_CONTINUE_GAME;
			break;
		case CubeConst.NoviceGuide_UpDown:
			CubeConst.NoviceGuide_UP_DOWN = true;
			CubeConst.NoviceGuide_UP_DOWN_1 = false;
			break;
		case CubeConst.NoviceGuide_LeftRight:
			CubeConst.NoviceGuide_LEFT_RIGHT = true;
			CubeConst.NoviceGuide_LEFT_RIGHT_1 = false;
			break;
		case CubeConst.NoviceGuide_PassLevel:
			CubeConst.NoviceGuide_LEVELMODE_OVER = true;
			break;
		case CubeConst.NoviceGuide_UseProp:
			CubeConst.NoviceGuide_USE_PROP_Flag_TEMP = false;
			if (!CubeConst.NoviceGuide_USE_PROP_Flag && (CubeConst.NoviceGuide_First_Click_Flag || CubeConst.NoviceGuide_First_Click_Flag_TEMP_1 || CubeConst.NoviceGuide_ROLE_DOWN
				|| CubeConst.NoviceGuide_Pause || CubeConst.NoviceGuide_UP_DOWN || CubeConst.NoviceGuide_LEFT_RIGHT || CubeConst.NoviceGuide_LEVELMODE_OVER)) {
				return false;
			}
			CubeConst.NoviceGuide_USE_PROP_Flag = true;
			CubeConst.NoviceGuide_USE_PROP_Flag_1 = step == 1;
			CubeConst.NoviceGuide_USE_PROP_Flag_2 = step == 2;
			break;
		case CubeConst.NOVIVE_BUYPROP_UI:
			CubeConst.NoviceGuide_Eighth_Click_Flag = true;
			break;
		default:
			return false;
		}
		if (panel != null) {
			RemoveHand(panel);
			Show(panel, true);
			if (handPrefab != null) {
				GameObject hand = (GameObject)UnityEngine.Object.Instantiate(handPrefab);
				hand.name = "NoviceGuide_" + type + "_" + step;
				hand.SetActiveRecursively(true);
				hand.transform.parent = panel.transform;
				hand.transform.localPosition = handPrefab.transform.localPosition;
				hand.transform.localScale = handPrefab.transform.localScale;
				GameObject target = uiB != null ? uiB : uiA;
				if (target != null && (type == CubeConst.NoviceGuide_Dianji || type == CubeConst.NoviceGuide_UseProp)) {
					hand.transform.position = target.transform.position;
				}
				UpdateGameObjectLayer(hand.transform, panel.layer);
			}
		}
		return true;
	}

	/// <summary>
	/// Ends guide type: clears its flags, notes it done (the whole tutorial, after PassLevel, in
	/// the player record) and hides panel. True when it was running.
	/// </summary>
	public static bool HideNoviceGuide(int type, int step, GameObject panel, GameObject ui) {
		bool running = false;
		switch (type) {
		case CubeConst.NoviceGuide_First_Click:
			running = CubeConst.NoviceGuide_First_Click_Flag;
			CubeConst.NoviceGuide_First_Click_Flag = CubeConst.NoviceGuide_First_Click_Flag_TEMP_1 = false;
			CubeConst.NoviceGuide_First_Click_Flag_1 = CubeConst.NoviceGuide_First_Click_Flag_2 = false;
			CubeConst.NoviceGuide_First_Click_Flag_3 = CubeConst.NoviceGuide_First_Click_Flag_4 = false;
			break;
		case CubeConst.NoviceGuide_RoleDown:
			running = CubeConst.NoviceGuide_ROLE_DOWN;
			CubeConst.NoviceGuide_ROLE_DOWN = CubeConst.NoviceGuide_ROLE_DOWN_1 = false;
			CubeConst.NoviceGuide_ROLE_DOWN_2 = CubeConst.NoviceGuide_ROLE_DOWN_3 = false;
			break;
		case CubeConst.NoviceGuide_Dianji:
			running = CubeConst.NoviceGuide_Pause;
			CubeConst.NoviceGuide_Pause = CubeConst.NoviceGuide_Pause_1 = CubeConst.NoviceGuide_Pause_2 = false;
			break;
		case CubeConst.NoviceGuide_UpDown:
			running = CubeConst.NoviceGuide_UP_DOWN;
			CubeConst.NoviceGuide_UP_DOWN = CubeConst.NoviceGuide_UP_DOWN_1 = false;
			break;
		case CubeConst.NoviceGuide_LeftRight:
			running = CubeConst.NoviceGuide_LEFT_RIGHT;
			CubeConst.NoviceGuide_LEFT_RIGHT = CubeConst.NoviceGuide_LEFT_RIGHT_1 = false;
			break;
		case CubeConst.NoviceGuide_PassLevel:
			running = CubeConst.NoviceGuide_LEVELMODE_OVER;
			CubeConst.NoviceGuide_LEVELMODE_OVER = false;
			if (running) {
				CubeDB.playerDB.NoviceGuideSign_1 = 1;
				new XmlManager().SavePlayerData(CubeDB.playerDB);
			}
			break;
		case CubeConst.NoviceGuide_UseProp:
			running = CubeConst.NoviceGuide_USE_PROP_Flag;
			CubeConst.NoviceGuide_USE_PROP_Flag = CubeConst.NoviceGuide_USE_PROP_Flag_TEMP = false;
			CubeConst.NoviceGuide_USE_PROP_Flag_1 = CubeConst.NoviceGuide_USE_PROP_Flag_2 = false;
			if (running) {
				CubeDB.playerDB.NoviceGuideSign_2 = 1;
				new XmlManager().SavePlayerData(CubeDB.playerDB);
			}
			break;
		case CubeConst.NOVIVE_BUYPROP_UI:
			running = CubeConst.NoviceGuide_Eighth_Click_Flag;
			CubeConst.NoviceGuide_Eighth_Click_Flag = false;
			if (running) {
				CubeDB.playerDB.NoviceGuideSign_3 = 1;
				new XmlManager().SavePlayerData(CubeDB.playerDB);
			}
			break;
		default:
			return false;
		}
		if (running) {
			CubeConst.NOVICEGUIDE_TEMP_SIGN |= 1 << type;
		}
		if (panel != null) {
			RemoveHand(panel);
			Show(panel, false);
		}
		return running;
	}

	static void RemoveHand(GameObject panel) {
		for (int i = panel.transform.childCount - 1; i >= 0; i--) {
			Transform child = panel.transform.GetChild(i);
			if (child.name.StartsWith("NoviceGuide_")) {
				child.parent = null;
				UnityEngine.Object.Destroy(child.gameObject);
			}
		}
	}
	#endregion
}
