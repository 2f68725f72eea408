/*
 * Holds the game's shared constants and global state in one class that has no methods. The const
 * members fix identifiers: channel indices, game modes, role types, props, effects, dialog ids and
 * pay types, plus the text keys used for notices, unlock flags and callback arguments. The public
 * static fields hold run-time state that any script can read and overwrite, such as score, level,
 * counters, pause and tutorial flags, and sound volume. Static fields last for the whole run of
 * the app rather than for one scene, so a value written in one scene is still there in the next
 * until some script resets it. Numbers repeat across groups, so a value only has meaning inside
 * its own constant group.
 */
using UnityEngine;
using System;

/// <summary>
/// Has no constructor or methods, so every member is reached through the type name. Const members
/// are fixed when the code is compiled. Static fields start at the values shown here and are set
/// once, when the type is first initialized.
/// </summary>
public class CubeConst {

    /// <summary>
    /// Declared const, not static, so no code can change it at run time. Branches that test it are
    /// settled when the code is compiled.
    /// </summary>
    public const bool DEBUG_MODE = true; 
    public static bool IS_CHECK_SD_CARD = false;
    public static string ANDROID_ID_READ_FLAG = "android_id";
    public static string SIGN_SERIAL_NUMBER = "";
    /// <summary>
    /// The value -100 lies outside the 0 to 12 range of the channel index constants below, so it
    /// can never equal one of them.
    /// </summary>
    public static int CHANNEL_ID_FLAG = -100; 
    public static bool IS_HAS_SIM_CARD = true;

    //Channel Const Parameter
    public const int CHANNEL_ID_INDEX_CMCC              = 0;
    /// <summary>
    /// The channel indices are consecutive integers from 0 to 12, with no gaps and no repeats. Code
    /// can therefore use one as an array index or a switch case.
    /// </summary>
    public const int CHANNEL_ID_INDEX_UNICOM            = 1;
    public const int CHANNEL_ID_INDEX_TELECOM           = 2;
    public const int CHANNEL_ID_INDEX_360               = 3;
    public const int CHANNEL_ID_INDEX_91                = 4;
    public const int CHANNEL_ID_INDEX_XIAOMI            = 5;
    public const int CHANNEL_ID_INDEX_DANGLE            = 6;
    public const int CHANNEL_ID_INDEX_SAMSUNG           = 7;
    public const int CHANNEL_ID_INDEX_ANZHI             = 8;
    public const int CHANNEL_ID_INDEX_UC                = 9;
    public const int CHANNEL_ID_INDEX_BAIDU_DEPTH       = 10;
    public const int CHANNEL_ID_INDEX_BAIDU_ANDROID     = 11;
    public const int CHANNEL_ID_INDEX_360A              = 12;

    //MessageBox场景Notice Key Const

    public const string NOTICE_PAY_COINS3k5                                 = "pay_coins3k5_notice";
    /// <summary>
    /// Each purchasable item has three keys that follow one naming scheme: a base "_notice" key, a
    /// "_btn_notice" key, and a "_btn_notice_other_operator" key. A new item should keep all three
    /// suffixes.
    /// </summary>
    public const string NOTICE_PAY_COINS3k5_BTN                             = "pay_coins3k5_btn_notice";
    public const string NOTICE_PAY_COINS3k5_BTN_OTHER_OPERATOR              = "pay_coins3k5_btn_notice_other_operator";

    public const string NOTICE_PAY_COINS2k2                                 = "pay_coins2k2_notice";
    public const string NOTICE_PAY_COINS2k2_BTN                             = "pay_coins2k2_btn_notice";
    public const string NOTICE_PAY_COINS2k2_BTN_OTHER_OPERATOR              = "pay_coins2k2_btn_notice_other_operator";

    public const string NOTICE_PAY_COINS1k                                  = "pay_coins1k_notice";
    public const string NOTICE_PAY_COINS1k_BTN                              = "pay_coins1k_btn_notice";
    public const string NOTICE_PAY_COINS1k_BTN_OTHER_OPERATOR               = "pay_coins1k_btn_notice_other_operator";

    public const string NOTICE_PAY_LEVEL2                                   = "pay_level2_notice";
    public const string NOTICE_PAY_LEVEL2_BTN                               = "pay_level2_btn_notice";
    public const string NOTICE_PAY_LEVEL2_BTN_OTHER_OPERATOR                = "pay_level2_btn_notice_other_operator";

    public const string NOTICE_PAY_LEVEL3                                   = "pay_level3_notice";
    public const string NOTICE_PAY_LEVEL3_BTN                               = "pay_level3_btn_notice";
    public const string NOTICE_PAY_LEVEL3_BTN_OTHER_OPERATOR                = "pay_level3_btn_notice_other_operator";

    public const string NOTICE_PAY_LEVEL4                                   = "pay_level4_notice";
    public const string NOTICE_PAY_LEVEL4_BTN                               = "pay_level4_btn_notice";
    public const string NOTICE_PAY_LEVEL4_BTN_OTHER_OPERATOR                = "pay_level4_btn_notice_other_operator";

    public const string NOTICE_PAY_LEVEL5                                   = "pay_level5_notice";
    public const string NOTICE_PAY_LEVEL5_BTN                               = "pay_level5_btn_notice";
    public const string NOTICE_PAY_LEVEL5_BTN_OTHER_OPERATOR                = "pay_level5_btn_notice_other_operator";

    public const string NOTICE_PAY_LEVEL6                                   = "pay_level6_notice";
    public const string NOTICE_PAY_LEVEL6_BTN                               = "pay_level6_btn_notice";
    public const string NOTICE_PAY_LEVEL6_BTN_OTHER_OPERATOR                = "pay_level6_btn_notice_other_operator";

    public const string NOTICE_PAY_LEVEL_MODE_ALL                           = "pay_levelmodeall_notice";
    public const string NOTICE_PAY_LEVEL_MODE_ALL_BTN                       = "pay_levelmodeall_btn_notice";
    public const string NOTICE_PAY_LEVEL_MODE_ALL_BTN_OTHER_OPERATOR        = "pay_levelmodeall_btn_notice_other_operator";

    /// <summary>
    /// These string values contain "daremodeall", but the constant names say LEVEL_DARE_MODE.
    /// Search by the string value when tracing where a key is looked up.
    /// </summary>
    public const string NOTICE_PAY_LEVEL_DARE_MODE                          = "pay_daremodeall_notice";
    public const string NOTICE_PAY_LEVEL_DARE_MODE_BTN                      = "pay_daremodeall_btn_notice";
    public const string NOTICE_PAY_LEVEL_DARE_MODE_BTN_OTHER_OPERATOR       = "pay_daremodeall_btn_notice_other_operator";

    // Alipay Common message key
    public const string NOTICE_PAY_ALIPAY_LBL_OTHER_PAY                     = "pay_alipay_other_lbl";

    // Trial Play All Mode Game Prefs Key
    public const string TrialPlayGameRemainTime							    = "trial_play_game_remian_time";

    //Active Game Content Const Key
    public const string ACTIVATE_GAME_DIALOG_CONTENT_CMCC_KEY				= "ACTIVE_NOTIFY_CMCC";
	/// <summary>
	/// These activation keys are uppercase with underscores, unlike the lowercase notice keys
	/// above. Lookups must match the case exactly.
	/// </summary>
	public const string ACTIVATE_GAME_DIALOG_CONTENT_UNICOM_KEY				= "ACTIVE_NOTIFY_UNICOM";
	public const string ACTIVATE_GAME_DIALOG_CONTENT_TELECOM_KEY			= "ACTIVE_NOTIFY_TELECOM";

    // Pay channel
    public static int PAY_CHANNEL_CMCC_SMS = 0;
    /// <summary>
    /// These are mutable statics, not consts. Their values 0 to 2 match the first three channel
    /// index constants, but the two groups are separate fields and do not update each other.
    /// </summary>
    public static int PAY_CHANNEL_UNICOM_SMS = 1;
    public static int PAY_CHANNEL_TELECOM_SMS = 2;
    public static int PAY_CHANNEL_ALIPAY = 3;

    //SamsungChannel Const Flag
    public const bool SAMSUNG_TEST_VERSION_FLAG = false;

    // Version Flag
    public static bool CMCC_MUSIC_Flag = false;
    /// <summary>
    /// Starts false on every launch because it is a plain static field and not stored anywhere.
    /// </summary>
    public static bool GetVersionFlag = false;

    // Update Flag manual (selefrom)
    public const int UPDATE_GAME_MODE_SELECT = 1;
    // Update Flag manual (force)
    public const int UPDATE_GAME_MODE_FORCE = 2;

    //IOS Channel
    // iOS forbidden buy Coines
    public static bool IOS_BUY_COINS_FLAG = false;

    // CMCC
    public static string APP_STORE_URL = "http://app.gamestore.example/download/getapk.do?appid=" + 3;
    /// <summary>
    /// Starts false; any script may set it during the session. The UPDATE_GAME_MODE constants above
    /// give the select (1) and force (2) values.
    /// </summary>
    public static bool UPDATE_GAME_FORCE_FLAG = false;

    //Login
    public static int Initialized;

    // ShareMode
    public static int shareMode;
    /// <summary>
    /// shareMode has no initializer, so it starts at the int default of 0. The same holds for
    /// Initialized above.
    /// </summary>
    public static bool shareAchievement = false;

    public static int BigLevel = 1;
	public static int level = 1;
	/// <summary>
	/// The column count is read once by the range initializer below. Both cols and rows start at
	/// 24.
	/// </summary>
	public static int cols = 24;   //px & global.cs
	public static int rows = 24;
	public static int roleCount = 0;
    public static int BoyCount = 0;
    public static int GirlCount = 0;
    public static int SquirrelCount = 0;
    public static int PandaCount = 0;
    public static int DragonCount = 0;

    public static float SoundVolume = 0.5f;
    public static float BgSoundVolume = 0.5f;
    public static int TempStarCount = 0;
    public const string USER_ACTION = "mz_action";

    // Play Game Mode Flag & Param
    public static int GAME_MODE = 0;
    public static bool GAME_MODE_CHALLENGE_IS_CONTINUE = false;
    public static bool GAME_MODE_CHALLENGE_TEMP_CONTINUE = false;

    // Challenge Mode PK To friend Param
    public static bool GAME_MODE_IS_CHALLENGE_FRIENDS = false;
    public static string GAME_MODE_CHALLENGE_FRIEND_NAME = string.Empty;
    public static int CHALLENGE_MODE_FRIENDSCORE = 0;

    //Challenge Mode Protected
    public static int CHALLENGE_PROTECTED = 5;
    public static bool CHALLENGE_MODE_IS_MANUAL_SHARE = false;

    //Level Mode Protected
    public static int LEVEL_PROTECTED = 4;

    public static int roleNameIndex = 0;
	public static float gameNewLevelStartTime = 0.0f;
	public static float gameOverTime = 0.0f;
	public static float cubeZPos=1.0f;
	/// <summary>
	/// Computed once, when the type is initialized. Because cols is declared above it, cols is
	/// already 24 at that point, so range is 360 / 24 = 15. Assigning cols later does not update
	/// range.
	/// </summary>
	public static float range = 360.0f / cols;
	public static float radius = 3.8806489f;
	public static float centralToLineDistance = 3.797877f;
	public static float MainCameraRockRangelX = 0.096f;
	public static float MainCameraRockRangelY = 0.03f;
	public static float LeftMoveTime = 0.2f;
	/// <summary>
	/// Also computed once at type initialization: 0.2 / 6 ≈ 0.0333. Changing LeftMoveTime later
	/// leaves this value unchanged.
	/// </summary>
	public static float LeftMoveRockPieceTime = LeftMoveTime/6;
    public static int LEVEL_IN_CUBE_PROP_COUNT = 0;
	public static bool downOverIsCheckProp=true;
	/// <summary>
	/// The value -1 cannot be a valid non-negative index, so it can mark "nothing selected".
	/// </summary>
	public static int SelectedCubeName= -1;
	/// <summary>
	/// The value -2 lies outside the 1 to 5 range of the PROP_ constants below, so it matches no
	/// prop.
	/// </summary>
	public static int PropActivated = -2;
    public static int increase_value = 0;
	public static float CubeRolePersonPosY = 0.5f;
	/// <summary>
	/// These counters start at 0 and are shared by all scripts. Each script that increments one
	/// sees the others' increments too.
	/// </summary>
	public static int effectIncreaseIndex = 0;
	public static int scoreObjIncreaseIndex = 0;
	public static int pointScoreObjIncreaseIndex = 0;
	public static int promptFontIndex = 0;
	public static float pullCubeSpeed = 0.0f;
    /// <summary>
    /// SCORE and Leve_SCORE are separate fields with similar names. Writing one does not change the
    /// other.
    /// </summary>
    public static int SCORE = 0;
    public static int Leve_SCORE = 0;
    public static int LEVEL_COINS = 0;

    // How many stars have got.
    public static int Level_Star_Count = 0;
    /// <summary>
    /// The star values 1, 2 and 4 are distinct powers of two, so they can be combined with a
    /// bitwise OR without overlapping. All three together give 1 | 2 | 4 = 7.
    /// </summary>
    public const int Level_First_Star = 1;
    public const int Level_Second_Star = 2;
    public const int Level_Third_star = 4;

    // Temp Level
    public static int TEMP_CMCC_LEVEL_NUM = 0;
    public static int TEMP_PASS_LEVEL_NUM = 0;


    //dialogScene
    public static bool GoBackFlag = false;
    public static bool LevelManagerScenceDialogFlag = false;

    //prompt Info
    public const float ButtonLengthenTime = 0.2f; 
				
	//Prefab define
	public const string publicPrefabsPathName = "publicPrefabs/";
				
	// Backword define
	public static int BAK_LAST_LEVEL = 0;
	public static int BAK_LAST_SCORE = 0;
	public static int BAK_PROP_BOMB_COUNT = 0;
	/// <summary>
	/// A plain static bool, so a pause set in one scene is still set after a scene change unless
	/// some script clears it.
	/// </summary>
	public static bool IsPause = false;
    public static int SavedRoleCount = 0;
    public static int LastSaveRoleCount = 0;
    public static int DestroyCombarRoleCount = 0;
			
	// Novice Guide
    public static bool NOVICEGUIDE_IS_PLAY_LEVEL_MODE = false;
	/// <summary>
	/// The tutorial flags below all start false and the two sign counters start at 0. They are kept
	/// only in memory, so they reset when the app restarts.
	/// </summary>
	public static int NOVICEGUIDE_TEMP_SIGN = 0 ;
    public static int NOVICEGUIDE_DAREMODE_TEMP_SIGN = 0;
	public static bool NoviceGuide_First_Click_Flag = false;
	public static bool NoviceGuide_First_Click_Flag_TEMP_1 = false;
	public static bool NoviceGuide_First_Click_Flag_1 = false;
	public static bool NoviceGuide_First_Click_Flag_2 = false;
	public static bool NoviceGuide_First_Click_Flag_3 = false;
	public static bool NoviceGuide_First_Click_Flag_4 = false;

	public static bool NoviceGuide_Pause = false;
	public static bool NoviceGuide_Pause_1 = false;
	public static bool NoviceGuide_Pause_2 = false;
				
	public static bool NoviceGuide_UP_DOWN = false;
	public static bool NoviceGuide_UP_DOWN_1 = false;
	public static bool NoviceGuide_ROLE_DOWN = false;
	public static bool NoviceGuide_ROLE_DOWN_1 = false;
    public static bool NoviceGuide_ROLE_DOWN_2 = false;
    public static bool NoviceGuide_ROLE_DOWN_3 = false;
	public static bool NoviceGuide_LEFT_RIGHT = false;
	public static bool NoviceGuide_LEFT_RIGHT_1 = false;

    public static bool NoviceGuide_LEVELMODE_OVER = false;
	public static bool NoviceGuide_USE_PROP_Flag = false;
	public static bool NoviceGuide_USE_PROP_Flag_1 = false;
	public static bool NoviceGuide_USE_PROP_Flag_2 = false;
	public static bool NoviceGuide_USE_PROP_Flag_TEMP = false;
	public static bool NoviceGuide_Eighth_Click_Flag = false;
				
	/// <summary>
	/// Starts at Vector3.zero, the origin, and keeps that value until some script stores the
	/// camera's real starting position.
	/// </summary>
	public static Vector3 MainCameraInitLocalPos = Vector3.zero;

	public static bool IS_CAN_SAVE_GAME_DATA = false;
	public static bool GAME_OVER_TEMP_FLAG = false;

    //----- ConstValue
    public const int GAME_MODE_LEVEL         = 1;
    /// <summary>
    /// The mode constants run from 1 to 5. The GAME_MODE field starts at 0, which matches none of
    /// them, so it reads as no mode chosen.
    /// </summary>
    public const int GAME_MODE_CHALLENGE     = 2;
    public const int GAME_MODE_ACHIEVEMENT   = 3;
    public const int GAME_MODE_SHOP          = 4;
    public const int GAME_MODE_LEADERBOARD   = 5;

    //----- Key Const Value
    public const string VALUE_KEY_PK_FRIEND_NAME = "PK_FRIEND_NAME";
    public const string VALUE_KEY_PK_FRIEND_SCORE = "PK_FRIEND_SCORE";


	//----- BiLay rotate
	public const float ROTATE_RAGLE = 90f;
	/// <summary>
	/// Rotation angle and speed are consts, so changing them means rebuilding the code.
	/// </summary>
	public const float ROTATE_SPEED = 6f;
	
	//----- Cube create time
	public const int produceCubeDiffTime = 2;

    //----- Geosphere prop length
    public const float LENGTH_OF_GEOSPHERE_PROP_OUT = 0.3f;
    public const float LENGTH_OF_GEOSPHERE_PROP_LOWER = 0.5f;
	
	//----- Game object
	public const int GAME_OBJ_CUBE = 1;
	public const int GAME_OBJ_ROLE = 2;
	public const int GAME_OBJ_PROP = 3;

    //----- Game object Role Type
    public const int GAME_OBJ_ROLE_BOY = 0;
    public const int GAME_OBJ_ROLE_GIRL = 1;
    public const int GAME_OBJ_ROLE_PANDA = 2;
    public const int GAME_OBJ_ROLE_SQUIRREL = 3;
    public const int GAME_OBJ_ROLE_DINOSAUR = 4;
    public const int GAME_OBJ_ROLE_GIRL_LUOLI = 5;
  
	//----- Game porp define
	public const int PROP_BOMB_ONE = 1; //炸弹道具一
	/// <summary>
	/// The prop ids run from 1 to 5, one per prop.
	/// </summary>
	public const int PROP_STAR_NINE = 2; //炸弹道具九  
	public const int PROP_LIGHTNING_COLUMN = 3;//炸弹道具闪电一列
	public const int PROP_FLAME_LAYER = 4;//炸弹道具火焰一层
    public const int PROP_RELIVE = 5; //炸弹道具复活

	//----- Creat effect type
	public const int EFFECT_TOUCH = 1; //点击方块
	public const int EFFECT_BOMBS = 2; //点击道具
	public const int EFFECT_MERGE = 3; //角色合体
	public const int EFFECT_RADIATE = 4; //放射
	public const int EFFECT_ROCK = 5; //角色落地时震动
	public const int EFFECT_CUBEDOWN = 6; //方块下落
	public const int EFFECT_LIGHTNING = 7; //点击道具闪电

	//----- Notice Key
    public const string NOTICE_REDEEM_GOODS_FAILUE         = "redeem_goods_failue";
    public const string NOTICE_REDEEM_GOODS_SUCCESS        = "redeem_goods_success";
    public const string NOTICE_REDEEM_GOODS_INVALID_CODE   = "redeem_goods_invalid_code";
    public const string NOTICE_REDEEM_GOODS_ALREADY_REDEEM = "redeem_goods_already_redeem";

    public const string NOTICE_BUY_PROP_ONE      		   = "buy_prop_notice_bomb_1";
    public const string NOTICE_BUY_PROP_NINE     		   = "buy_prop_notice_bomb_9";
    public const string NOTICE_BUY_PROP_LAYER    		   = "buy_prop_notice_bomb_layer";
    public const string NOTICE_BUY_PROP_COLUMN   		   = "buy_prop_notice_bomb_column";
    public const string NOTICE_BUY_PROP_RELIVE             = "buy_prop_notice_bomb_relive";
    public const string NOTICE_BUY_COINS                   = "buy_coins_notice";
    /// <summary>
    /// Unlike the other notice keys, this one ends in an underscore.
    /// </summary>
    public const string NOTICE_SHARE_ACHIEVEMENT 		   = "shareAchievementNotice_";
    public const string NOTICE_HISTORY_FILE 		       = "history_file";
    public const string NOTICE_BUY_GOODS_FAILED 		   = "buy_goods_failed_notice";
    public const string NOTICE_STAR_REACH_LIMIT_1 		   = "star_count_reach_limit_1";
    public const string NOTICE_STAR_REACH_LIMIT_2 		   = "star_count_reach_limit_2";
    public const string NOTICE_STAR_REACH_LIMIT_3 		   = "star_count_reach_limit_3";
    public const string NOTICE_STAR_REACH_LIMIT_4 		   = "star_count_reach_limit_4";
    public const string NOTICE_STAR_REACH_LIMIT_5 		   = "star_count_reach_limit_5";
    public const string NOTICE_STAR_REACH_LIMIT_6 		   = "star_count_reach_limit_6";
    public const string NOTICE_STAR_NOT_REACH_LIMIT		   = "star_not_reach_limit";
    /// <summary>
    /// The two pay result flags start false and are separate fields. Code that checks a payment's
    /// outcome reads both.
    /// </summary>
    public static bool PAY_RMB_IS_OK                       = false;
    public static bool PAY_RMB_IS_ERROR                    = false;
    public static bool BACKWARD_PAYPANEL_FLAG              = false;

    /// <summary>
    /// Each BACKWARD_ value after BACKWARD_FLAG is a distinct power of two, from 1 up to 65536 =
    /// 2^16. Each one therefore takes its own bit, and several can be held together in one int such
    /// as BACKWARD_FLAG. For example, MainUI | DialogShowed = 1 | 8 = 9. These are mutable statics,
    /// not consts.
    /// </summary>
    public static int BACKWARD_FLAG                        = 0;
    public static int BACKWARD_MainUI                      = 1;
    public static int BACKWARD_SelectBigLevel              = 2;
    public static int BACKWARD_SelectSmallLevel            = 4;
    public static int BACKWARD_DialogShowed                = 8;
    public static int BACKWARD_BACK_SelectLevel            = 16;
    public static int BACKWARD_PAUSE                       = 32;
    public static int BACKWARD_LEVELMODE_PassLevel         = 64;
    public static int BACKWARD_LEVELMODE_GameOver          = 128;
    public static int BACKWARD_ChallengeFriend             = 256;
    public static int BACKWARD_InShop                      = 512;
    public static int BACKWARD_DareMode_BackMainUI         = 1024;
    public static int BACKWARD_DareMode_PassLevel          = 2048;
    public static int BACKWARD_DareMode_GameOver           = 4096;
    public static int BACKWARD_InAchievement               = 8192;
    public static int BACKWARD_InLeaderboard               = 16384;
    public static int BACKWARD_TwitterShowed               = 32768;
    public static int BACKWARD_TELECOM_UI_SHOW             = 65536;

    /// <summary>
    /// Both flags start false. The second name is spelled BACKWARE, and code must use it exactly as
    /// written.
    /// </summary>
    public static bool BACKWARD_PAUSE_Dialog_Back          = false;
    public static bool BACKWARE_PAUSE_Save_Data            = false;

	// This For Const unlock info
    public const string UNLOCK_DARE_MODE_STR_FLAG          = "unlock_dare_mode";
    /// <summary>
    /// The unlock flags line up with the CALLBACK_ARG_UNLOCK_ keys and the PAY_TYPE_UNLOCK_ values
    /// below. There is one of each for dare mode, for level mode, and for level modes 2 to 6.
    /// </summary>
    public const string UNLOCK_LEVEL_MODE_STR_FLAG         = "unlock_level_mode";
    public const string UNLOCK_LEVEL_MODE_2_STR_FLAG       = "unlock_level_mode_2";
	public const string UNLOCK_LEVEL_MODE_3_STR_FLAG       = "unlock_level_mode_3";
    public const string UNLOCK_LEVEL_MODE_4_STR_FLAG       = "unlock_level_mode_4";
    public const string UNLOCK_LEVEL_MODE_5_STR_FLAG       = "unlock_level_mode_5";
    public const string UNLOCK_LEVEL_MODE_6_STR_FLAG       = "unlock_level_mode_6";
    /// <summary>
    /// A mutable static that starts at 4, so a script can change it at run time.
    /// </summary>
    public static int   CHALLENGE_PAY_LEVEL_LIMIT          = 4;

    /// <summary>
    /// A const upper bound of 18. Six NOTICE_STAR_REACH_LIMIT keys and six matching dialog ids go
    /// with it.
    /// </summary>
    public const int STAR_COUNT_LIMIT                      = 18;

    // This For CallBack Arg
    public const string CALLBACK_ARG_UNLOCK_DARE_MODE      = "callbackargunlockdaremode";
    public const string CALLBACK_ARG_UNLOCK_LEVEL_MODE     = "callbackargunlocklevelmode";
    public const string CALLBACK_ARG_UNLOCK_LEVEL_MODE_2   = "callbackargunlocklevelmode2";
    public const string CALLBACK_ARG_UNLOCK_LEVEL_MODE_3   = "callbackargunlocklevelmode3";
    public const string CALLBACK_ARG_UNLOCK_LEVEL_MODE_4   = "callbackargunlocklevelmode4";
    public const string CALLBACK_ARG_UNLOCK_LEVEL_MODE_5   = "callbackargunlocklevelmode5";
    public const string CALLBACK_ARG_UNLOCK_LEVEL_MODE_6   = "callbackargunlocklevelmode6";

    public const string CALLBACK_ARG_BUY_COINS3K5          = "callbackargbuycoins3k5";
    public const string CALLBACK_ARG_BUY_COINS2K2          = "callbackargbuycoins2k2";
    public const string CALLBACK_ARG_BUY_COINS1K           = "callbackargbuycoins1k";

    // Pay Info
    public const int PAY_TYPE_MODE_SMS                     = 1;
    public const int PAY_TYPE_MODE_ALIPAY                  = 2;

    /// <summary>
    /// The pay types are consecutive from 1 to 10: three coin packs, then level modes 2 to 6, then
    /// level mode, then dare mode.
    /// </summary>
    public const int PAY_TYPE_BUY_COINS_3K5                = 1;
    public const int PAY_TYPE_BUY_COINS_2K2                = 2;
    public const int PAY_TYPE_BUY_COINS_1K                 = 3;
    public const int PAY_TYPE_UNLOCK_LEVEL_MODE_2          = 4;
    public const int PAY_TYPE_UNLOCK_LEVEL_MODE_3          = 5;
    public const int PAY_TYPE_UNLOCK_LEVEL_MODE_4          = 6;
    public const int PAY_TYPE_UNLOCK_LEVEL_MODE_5          = 7;
    public const int PAY_TYPE_UNLOCK_LEVEL_MODE_6          = 8;
    public const int PAY_TYPE_UNLOCK_LEVEL_MODE            = 9;
    public const int PAY_TYPE_UNLOCK_DARE_MODE             = 10;

    //----- FireMan dialog ids (ShowDialog cases; 0 = none open). 1..16 follow the "lblN" text labels.
    public const int RESTART_NOTICE                        = 1;
    /// <summary>
    /// No dialog id in this list is 3. The sequence jumps from OVER_NOTICE at 2 to RELIVE_NOTICE at
    /// 4.
    /// </summary>
    public const int OVER_NOTICE                           = 2;
    public const int RELIVE_NOTICE                         = 4;
    public const int GO_MAIN_MENU_NORMAL_GAME              = 5;
    public const int GO_MAIN_MENU                          = 6;
    public const int GO_MAIN_MENU_CHALLENGE_MODE_PASS_LEVEL_ALERT_NOTICE = 7;
    public const int TWITTER_NOTICE                        = 8;
    public const int TWITTER_NOTICE_3                      = 9;
    public const int LAUNCH_NOTICE_UNICOM                  = 10;
    public const int LAUNCH_NOTICE_TELECOM                 = 11;
    public const int LAUNCH_FAIL_NOTICE                    = 12;
    public const int PAY_NCOUNT_50                         = 13;
    public const int PAY_NCOUNT_100                        = 14;
    public const int PAY_COINS_60                          = 15;
    public const int PAY_COINS_200                         = 16;
    public const int BUY_PROP_NOTICE_BOMB_1                = 17;
    public const int BUY_PROP_NOTICE_BOMB_9                = 18;
    public const int BUY_PROP_NOTICE_BOMB_LAYER            = 19;
    public const int BUY_PROP_NOTICE_BOMB_COLUMN           = 20;
    public const int BUY_PROP_NOTICE_BOMB_RELIVE           = 21;
    public const int BUY_COINS_NOTICE                      = 22;
    public const int BUY_FAIL_NOTICE                       = 23;
    public const int CHALLENGE_MODE_NO_AUTO_SHARE          = 24;
    public const int STAR_COUNT_REACH_LIMIT_1              = 25;
    public const int STAR_COUNT_REACH_LIMIT_2              = 26;
    public const int STAR_COUNT_REACH_LIMIT_3              = 27;
    public const int STAR_COUNT_REACH_LIMIT_4              = 28;
    public const int STAR_COUNT_REACH_LIMIT_5              = 29;
    public const int STAR_COUNT_REACH_LIMIT_6              = 30;
    public const int STAR_NOT_REACH_LIMIT                  = 31;
    public const int BUY_FAIL_NOTICE_RELIVE                = 32;
    // Dialog modes: as AchievementManager/LevelManager, 1 = OK and Cancel, 2 = Confirm only.
    public const int DIALOG_MODE_TWO_BUTTON                = 1;
    public const int DIALOG_MODE_ONE_BUTTON                = 2;
    // What follows a challenge-mode payment (goNextType); 1 and 3 are literals in FireMan, the prop buttons pass 5.
    public const int challengeMode_Level_Pay_Three_Fail    = 2;
    public const int breakReliveProp                       = 4;
    public const int breakColumn                           = 5;

    //----- Novice guide steps (in play order; 8 is the shop's buy-prop guide) and their sub-steps
    public const int NoviceGuide_First_Click               = 1;
    public const int NoviceGuide_RoleDown                  = 2;
    public const int NoviceGuide_Dianji                    = 3;
    public const int NoviceGuide_UpDown                    = 4;
    public const int NoviceGuide_LeftRight                 = 5;
    public const int NoviceGuide_PassLevel                 = 6;
    public const int NoviceGuide_UseProp                   = 7;
    public const int NOVIVE_BUYPROP_UI                     = 8;
    /// <summary>
    /// The sub-step values restart at 1 and 2, so they only have meaning together with the guide
    /// step they belong to.
    /// </summary>
    public const int NoviceGuide_First_Click_First         = 1;
    public const int NoviceGuide_RoleDown_SECOND           = 2;
    public const int NoviceGuide_UseProp_USE_PROP          = 1;
    public const int NoviceGuide_Dianji_PAUSE              = 1;
    public const int NoviceGuide_Dianji_CONTINUE_GAME      = 2;

    //----- Achievements, shop and leaderboards screen (AchievementManager)
    public const int LEADERBOARD_LOCAL                     = 1;
    public const int LEADERBOARD_FREINDS                   = 2;
    public const int LEADERBOARD_ALL                       = 3;
    /// <summary>
    /// Only the copper value is declared. The gold (1) and silver (2) values appear only in the
    /// comment.
    /// </summary>
    public const int ACHIEVEMENT_TYPE_COPPER               = 3; // bgId: 1 gold, 2 silver, 3 copper
    /// <summary>
    /// The two pay notice results, OK = 1 and ERROR = 2, are a separate group from the LEADERBOARD_
    /// ids, even though the numbers repeat.
    /// </summary>
    public const int PAY_RMB_NOTICE_OK                     = 1;
    public const int PAY_RMB_NOTICE_ERROR                  = 2;
    // Goods type of a redeem code: the board server's "type", and the code's second character.
    public const int GOODS_TYPE_REDEEM_ALLGAME             = 1;
    public const int GOODS_TYPE_REDEEM_COINS               = 2;
}
