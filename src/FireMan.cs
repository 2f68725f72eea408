/*
 * Runs one play scene of a cube-clearing game. StartGame builds a fresh CubeService and
 * PropService and hides the HUD until the intro camera finishes. Gestures arrive in onGesture,
 * which either moves the camera or sends taps to ClickCube. ClickCube and Update hand each move
 * along through a chain of private flags, one stage per frame: selection, pre-destroy effect,
 * removal, falling, role escape, left shift and pull. Update also checks for a passed level or for
 * game over. Buttons lock input first and run their real handler after an animation or a short
 * delay. Dialogs report back through the static DialogType, and pay dialogs report back through
 * goNextType.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JalriTo.Board;
using JalriTo.Database;
using JalriTo.UI;
using JalriTo.Utils;

/// <summary>
/// Apart from service and propService, which StartGame creates, no public field here is assigned in
/// code, so each one must be set on the component in the scene.
/// </summary>
public class FireMan : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake only when initialization has run. LockScreenAnyWhere and ReleaseScreenAnyWhere
	/// call through it, so they need a live instance.
	/// </summary>
	private static FireMan m_instance = null;
	#region 公共变量
	/// <summary>
	/// Extra objects that DestroyScenceEverything destroys on the way to the menu. A local of the
	/// same name there hides this field, which is why that method writes this.destroyList.
	/// </summary>
	public List<GameObject> destroyList;
	private static float saveChallengeDataDelta_t = 0;//刷新存储游戏数据按钮的时间间距
	public CubeService service;
	public PropService propService;
	/// <summary>
	/// Kind of the pending selection or effect. 0 is an ordinary cube group; 1 to 4 map, in
	/// ClickCube's switch, to the bomb, star, lightning and flame props. It goes back to -1 after
	/// each removal.
	/// </summary>
	private int destroyCubeType = -1;//选中的砖块类型
	public GameObject comboUIPanel;
	public GameObject pullCubeEffectObj;//牵引火人物特效
	public GameObject bombNineEffectObj;//炸3x3特效
	public GameObject bombOffColEffectObj;//炸一列特效
	public GameObject lightningEffectObj;//闪电辅助特效
	public string sceneName;
	public GameObject smogEffectObj;
	#endregion
	
	#region 火人相关变量
	public List<UnityEngine.Object> role_PrefabList;
	#endregion
	
	#region 砖块相关变量
	public UILabel levelLabel=null;//关卡进度标签
	public UILabel bombLabel;
	public UILabel starLabel;
	public UILabel flameLabel;
	public UILabel lightningLabel;
	public UILabel scoreLabel;
	public float m_cameraAngle;
	/// <summary>
	/// Taken on the first StartGame only, because of the x == 0 test, so restarts reuse the first
	/// camera position. A camera whose x is exactly 0 is read again on each start.
	/// </summary>
	private Vector3 cameraOldPositon = Vector3.zero;
	public List<Material> materialDefine;
	public List<GameObject> mergeEffectList;
	public Texture lightningImg;
	public Texture lightningImgEd;
	public Texture fireImg;
	public Texture fireImgEd;
	public Texture bomb3x3Img;
	public Texture bomb3x3ImgEd;
	public Texture bomb1Img;
	public Texture bomb1ImgEd;
	public GameObject bombOneBg;
	public GameObject bombNineBg;
	public GameObject bombLayerBg;
	public GameObject bombColumnBg;
	public GameObject bombOneBtnObj;
	public GameObject bombNineBtnObj;
	public GameObject bombLayerBtnObj;
	public GameObject bombColumnBtnObj;
	public List<GameObject> scoreImgList;
	public GameObject comboPicPrefab;
	public List<Material> numFontMaterialList;
	#endregion
	
	#region 页面ui变量
	public GameObject PassLevelDareModeUI;
	public GameObject PassLevelLevelModeUI;
	public UILabel LeveModeHighScoreLbl;
	public UILabel DareModeHighScoreLbl;
	public UILabel GameOverLevelModeLbl;
	public UILabel GameOverDareModeLbl;
	public GameObject GameOverLevelModeUI;
	public GameObject GameOverDareModeUI;
	public GameObject propBarUI;
	public GameObject topLeftLbl;
	public GameObject continueGame1UI;
	public GameObject continueGame2UI;
	public GameObject rightTop;
	public GameObject soundBgObj;
	public Texture soundOnImg;
	public Texture soundOffImg;
	public GameObject achievementBar;
	public AudioClip coolSound;
	public AudioClip perfectSound;
	public AudioClip fantisticSound;
	public AudioClip cubeMerge1Sound;
	public AudioClip cubeMerge2Sound;
	public AudioClip destroyCubeSound;
	public AudioClip noSameColorSound;
	public AudioClip savedRoleSound;
	public AudioClip selectCube1Sound;
	public AudioClip selectCube2Sound;
	public AudioClip runScoreSound;
	public AudioClip gameOverSound;
	public AudioClip levelClearSound;
	public AudioClip levelStartSound;
	public AudioClip bombsSound;
	public AudioClip lightningSound;
	public AudioClip flameSound;
	public AudioClip clickBtnSound;
	public AudioClip showDialogBoxSound;
	public AudioClip touchPropSound;
	public AudioClip firstStarSound;
	public AudioClip secondStarSound;
	public AudioClip thirdStarSound;
	public GameObject dialogAnchor;
	public GameObject dialogNoticeObj;
	public GameObject uiCameraObj;
	public GameObject shareDialogPanelUI;
	public GameObject noviceGuidePanelUI;
	public GameObject NoviceGuide_DianjiPrefabObj;
	public GameObject NoviceGuide_UpDownPrefabObj;
	public GameObject NoviceGuide_LeftRightPrefabObj;
	#endregion
	
	#region 私有全局变量
	/// <summary>
	/// Drag axis lock. Once either flag is set, every later Drag event moves the camera on that
	/// axis until MouseUp clears both.
	/// </summary>
	bool savedFlagV = false;
	bool savedFlagH = false;
	/// <summary>
	/// Drag distance gathered since the last camera step was applied. It is zeroed after each step
	/// and on MouseUp.
	/// </summary>
	float savedX = 0;
	float savedY = 0;
	/// <summary>
	/// Running total of drag amount for the up/down and left/right guide steps. Both steps share
	/// it.
	/// </summary>
	float RiseOrFallAllRange = 0f;
	/// <summary>
	/// Pipeline stages that Update walks in order: a group is selected, it is confirmed for removal
	/// (isCanDestroy), cubes fall (isHasDown), saved roles jump out (isCanJump), then columns shift
	/// (isCanLeftMove). ClickCube refuses taps while any later stage runs.
	/// </summary>
	bool isHasSameOfColorCube = false;
	bool isCanDestroy = false;
	bool isHasDown = false;
	bool isCanLeftMove = false;
	bool isCanJump = false;
	float startJumpTime = 0;
	/// <summary>
	/// Copied from service.PropIsActivated every frame. ClickCube reads it and ignores taps while a
	/// prop cube is armed.
	/// </summary>
	bool propIsActivated = false;
	/// <summary>
	/// Set after an ordinary group (type 0) is destroyed. Update then calls PullCube each frame
	/// until it reports done, and pullCubeIsAddRigidBody adds physics once after that.
	/// </summary>
	bool pullCubeIsOver = false;
	bool pullCubeIsAddRigidBody = false;
	/// <summary>
	/// Time the fall started. Update runs RisingCube for the first 0.12 s, then SmoothMove.
	/// </summary>
	float downTime = 0;
	/// <summary>
	/// Left or right wipe in progress. A new wipe is ignored until Update's RotationCamera reports
	/// the current one done.
	/// </summary>
	bool wipeUpFlag = false;
	bool wipeDownFlag = false;
	bool wipeLeftFlag = false;
	bool wipeRightFlag = false;
	/// <summary>
	/// Passed to RotationCamera on each frame of a wipe. Taps, mouse-down, long press and
	/// horizontal drags set it; wipes and vertical drags clear it.
	/// </summary>
	bool wipeFlag = false;
	/// <summary>
	/// Camera shake after a lightning or flame prop. While it is set, onGesture drops all input.
	/// </summary>
	bool rockCameraFlag = false;
	float intervalAtBeforeLeftMove;
	/// <summary>
	/// Two-phase switch for a confirmed destroy. While it is true, Update plays the pre-destroy
	/// effect. When the effect finishes it turns false, the removal happens on the next frame, and
	/// it is set back to true.
	/// </summary>
	bool isActivateEffect = true;
	/// <summary>
	/// Set when the last jump ends the level. Update waits until one second past
	/// CubeConst.gameOverTime before starting the pass-level pull.
	/// </summary>
	bool levelIsReadyOver = false;
	bool passLevelActionFlag = false;
	bool isTakeOutCube = false;
	/// <summary>
	/// Blocks gameplay input in onGesture and ClickCube, and makes Update play the intro camera. It
	/// is separate from the UI-camera mask that LockScreen saves. ReleaseLockScreen restores only
	/// that mask, so callers clear this flag themselves.
	/// </summary>
	bool lockScreenFlag = false;
	/// <summary>
	/// False until Update's intro rotation completes. A continued challenge game sets it true at
	/// start, which skips the intro.
	/// </summary>
	bool isRotationedMainCamera;
	/// <summary>
	/// Stays true after game over, so Update does not run the idle game-over check again. The Temp
	/// flag below limits the one-time UI steps.
	/// </summary>
	bool gameOverShowUIFlag = false;
	bool gameOverShowUITempFlag = false;//防止游戏结束结算的显示flag重复调用
	float gameOverStartPlayAnimeTime = 0;
	bool RunScoreFlag = false;
	bool RunScoreGameOverFlag = false;
	int pullIndex;
	Dictionary<int, int> leftMoveDic = new Dictionary<int, int>();//数据格式是鍵值對，键为砖块名称，值为移动格数
	Dictionary<int, CubeInfo> savedRoleDic = new Dictionary<int, CubeInfo>();//数据格式为键值对，键为砖块名，值为砖块信息
	/// <summary>
	/// Time of the first Drag sample of a gesture, or -1 when there is none. A strongly vertical
	/// drag can lock its axis during the first 100 ms.
	/// </summary>
	long savedTime = -1;
	
	/// <summary>
	/// True only while Update runs GameIsOver. onGesture drops input during that call.
	/// </summary>
	bool IsComputeGameOverFlag = false;
	bool lockComuteGameOverFlag = false;
	/// <summary>
	/// Start of the idle window. Once 3.1 s pass without a tap, Update checks for game over. Taps,
	/// gestures dropped by onGesture, and the intro camera each restart the window.
	/// </summary>
	float GameOverJudgeTime = 0;
	#endregion
	#region 辅助变量
	/// <summary>
	/// Suspends the idle game-over check while a buy or pay dialog opened from an empty prop is
	/// showing. It is cleared on a buy, on cancel, when the pay panel closes, and on some pay
	/// results.
	/// </summary>
	bool isStopComputeGameOver = false;
	/// <summary>
	/// Type of the dialog that ShowDialog last opened. The OK, cancel and buy handlers branch on it
	/// after the dialog is hidden.
	/// </summary>
	static int DialogType = 0;
	/// <summary>
	/// The UI camera's event mask, saved by LockScreen; 0 means nothing is saved. Being static, it
	/// is shared by every instance.
	/// </summary>
	static int LayerMaskNum = 0;
	/// <summary>
	/// processNum of the pay button pressed last. PayForGameCallBack and LengthenClickConfirm
	/// choose the follow-up step from it, and a successful payment resets it to 0.
	/// </summary>
	private static int goNextType = 0;
	#endregion
	/// <summary>
	/// Saves the challenge board when the app quits. A tap in challenge mode turns the flag on;
	/// level mode, a finished level and game over turn it off.
	/// </summary>
	private void OnApplicationQuit() {
		if (CubeConst.IS_CAN_SAVE_GAME_DATA) {
			service.SaveLevelChallenge() ;
		}
	}
	/// <summary>
	/// The same save when the app is paused, so a backgrounded game keeps its board.
	/// </summary>
	private void OnApplicationPause(){
		if (CubeConst.IS_CAN_SAVE_GAME_DATA) {
			service.SaveLevelChallenge() ;
		}
	}
	/// <summary>
	/// While CubeConst.Initialized is 0, the scene loads scene 0 instead and leaves m_instance
	/// unset.
	/// </summary>
	private void Awake(){
		if (CubeConst.Initialized == 0) {
			Application.LoadLevel(0);
		}else{
			m_instance = this;
		}
	}
	private void Start(){
		StartGame (CubeConst.level);//随机生成火人
		LoadingScript.DestroyLoadingPage();
	}
	
	/// <summary>
	/// Resets and rebuilds one level. RestartFireMan calls it again for restarts and for next
	/// levels that stay in the same scene. The camera setup near the end decides whether Update
	/// plays the intro rotation.
	/// </summary>
	private void StartGame(int level){
		//每次开始游戏重置砖块存储数据的全局标签
		switch (CubeConst.GAME_MODE) {
		// Level mode never saves the board; challenge mode sets the back key to return to the main
		// screen.
		case CubeConst.GAME_MODE_LEVEL : 
			CubeConst.IS_CAN_SAVE_GAME_DATA = false;
			break; 
		case CubeConst.GAME_MODE_CHALLENGE :
			Tools.SetBackwardEventFlag(CubeConst.BACKWARD_DareMode_BackMainUI);
			break;
		}
		Tools.InitPlayer();
		
		// Every HUD and overlay panel starts hidden. Either the intro rotation in Update or the
		// continue branch below brings the play HUD back.
		List<GameObject> activeObjs = new List<GameObject>();
		activeObjs.Add(propBarUI);
		activeObjs.Add(continueGame1UI);
		activeObjs.Add(continueGame2UI);
		activeObjs.Add(rightTop);
		activeObjs.Add(PassLevelLevelModeUI);
		activeObjs.Add(PassLevelDareModeUI);
		activeObjs.Add (GameOverLevelModeUI);
		activeObjs.Add (GameOverDareModeUI);
		activeObjs.Add(topLeftLbl);
		activeObjs.Add(dialogAnchor);
		activeObjs.Add(shareDialogPanelUI);
		activeObjs.Add(noviceGuidePanelUI);
		Tools.HideUI(activeObjs);
		//init datas
		BaseData baseData=new BaseData();
		// Challenge data for the current level is prepared before the service builds the board.
		baseData.InitChallengeModeDataByLevel (CubeConst.level);
		
		propService = new PropService ();
		// A new CubeService and PropService are created on every start and replace the previous
		// run's objects. Each Init call below configures the new service.
		service = new CubeService (materialDefine,mergeEffectList,scoreImgList, achievementBar, pullCubeEffectObj, bombNineEffectObj, bombOffColEffectObj, lightningEffectObj, comboUIPanel, uiCameraObj,comboPicPrefab);
		service.ResetGameData ();
		service.InitPromptFont(numFontMaterialList);//增加提示字体的资源heap
		service.InitGameConstData();
		service.InitCircleData ();
		service.InitCube (role_PrefabList, level);
		
		propService.ReleasePropActivate ();
		service.InitSounds (coolSound, perfectSound, fantisticSound, cubeMerge1Sound, cubeMerge2Sound, destroyCubeSound, noSameColorSound, savedRoleSound, selectCube1Sound, selectCube2Sound, gameOverSound, levelClearSound, levelStartSound, runScoreSound);
		service.InitPropSounds (bombsSound, lightningSound, flameSound);
		service.InitOtherSounds (clickBtnSound, showDialogBoxSound,touchPropSound,firstStarSound,secondStarSound,thirdStarSound);
		service.InitLevelLabel (levelLabel);
		// Routes gestures over the full screen bounds to onGesture.
		GestureHandler.Handle (gameObject, UIHelper.GetScreenBound (), new GestureHandler.GestureCallback (onGesture));	
		if (cameraOldPositon.x == 0) {
			cameraOldPositon = Camera.mainCamera.transform.localPosition;
		}
		// Kept in CubeConst, so it is recorded once per app run; a y of exactly 0 counts as unset.
		if (CubeConst.MainCameraInitLocalPos.y == 0) {
			CubeConst.MainCameraInitLocalPos = Camera.mainCamera.transform.localPosition ;
		}
		
		// A continued challenge turns the camera straight to -70 and shows the HUD. Otherwise
		// input stays locked and Update plays the intro rotation, unlocking when it completes.
		if (CubeConst.GAME_MODE_CHALLENGE_TEMP_CONTINUE) {
			service.RotateCamera (-70, false);
			Tools.InitUI (propBarUI, continueGame1UI, continueGame2UI, rightTop, topLeftLbl) ;
			isRotationedMainCamera = true;
		}else{
			service.InitManCameraPosition (cameraOldPositon);
			lockScreenFlag = true;
			isRotationedMainCamera=false;
		}
		service.BgVocieUp ();
		gameOverShowUIFlag = false;
		// Cleared here so that a later restart in the same session plays the intro.
		CubeConst.GAME_MODE_CHALLENGE_TEMP_CONTINUE = false;
		propService.InitPropLabel (bombLabel, starLabel, flameLabel, lightningLabel, bombOneBg, bombNineBg, bombLayerBg, bombColumnBg);
		service.InitScoreLabel (scoreLabel);
		InitPropSelecteStatus ();
	}
	
	/// <summary>
	/// In level mode each big level 1–6 has 6 small levels. For example, BigLevel 2 level 6 becomes
	/// BigLevel 3 level 1, and level 4 becomes level 5. BigLevel 6 level 6, the last stage, has no
	/// next one and stays as it is.
	/// </summary>
	private void nextLevel(){
		if (CubeConst.GAME_MODE == CubeConst.GAME_MODE_LEVEL) {
			int smallLevelCount = 0 ;
			// Any BigLevel outside 1 to 6 leaves smallLevelCount at 0, so the level counts as
			// finished. BigLevel 0 moves to 1 at level 1, while 7 stays as it is.
			switch (CubeConst.BigLevel) {
			case 1 : 
			case 2 : 
			case 3 : 
			case 4 : 
			case 5 : 
			case 6 :smallLevelCount = 6 ; 
				break;
				
			}
			int BigLevelParam = 0;
			int nextLevelParam = 0;
			if (CubeConst.level + 1 > smallLevelCount) {
				if (CubeConst.BigLevel < 6) {
					BigLevelParam = CubeConst.BigLevel + 1 ;
					nextLevelParam = 1 ;
				}else{
					BigLevelParam = CubeConst.BigLevel;
					nextLevelParam = CubeConst.level;
				}
			}else{
				BigLevelParam = CubeConst.BigLevel;
				nextLevelParam = CubeConst.level + 1 ;
			}
			// On entering a new big level, if XmlManager returns no data for it, the player needs
			// at least 18 stars in the current big level. Below that, a one-button notice opens
			// and neither the level nor the score changes.
			if (BigLevelParam != CubeConst.BigLevel) {
				XmlManager tempDB = new XmlManager();
				BigLevel tempBigLevel = tempDB.ReadBigLevelModeDB (BigLevelParam) ;
				if (tempBigLevel == null) {
					int allOfTheStarCount = LevelManager.GetStarCount(CubeConst.BigLevel) ;
					if (allOfTheStarCount < 18) {
						ShowDialog (CubeConst.STAR_NOT_REACH_LIMIT,CubeConst.DIALOG_MODE_ONE_BUTTON) ;
						return ;
					}
				}
			}
			// Level mode zeroes both scores, so each level is scored from zero.
			CubeConst.SCORE = 0;
			CubeConst.Leve_SCORE = 0;
			CubeConst.BigLevel = BigLevelParam ;
			CubeConst.level = nextLevelParam ;
		}else{
			// At or past CHALLENGE_PAY_LEVEL_LIMIT without the unlock, the pay dialog opens
			// instead. Its processNum, challengeMode_Level_Pay_Three_Fail, makes a successful
			// payment call nextLevel again.
			bool allLevelIsUnLocked = Tools.IsUnlockGame (2, 10) ;
			if (CubeConst.level >= CubeConst.CHALLENGE_PAY_LEVEL_LIMIT && !allLevelIsUnLocked) {
				ShowPayDialog(CubeConst.GAME_MODE_CHALLENGE,CubeConst.CHANNEL_ID_FLAG,CubeConst.PAY_TYPE_UNLOCK_DARE_MODE,CubeConst.challengeMode_Level_Pay_Three_Fail, null);
				return ;
			}
			CubeConst.level++;
		}
		
		// Tools picks the scene index. A different index reloads through the loading screen; the
		// same index rebuilds the board in place.
		int SenceIndex = Tools.GetSenceIndexByTime();
		if (SenceIndex != (int)Application.loadedLevel) {
			StartCoroutine(LoadingScript.instance.loadNextScene(SenceIndex));
		}else{
			RestartFireMan(CubeConst.level);
		}
		ReleaseLockScreen();
	}
	
	/// <summary>
	/// Scale 1 is the unselected look. ClickCube calls this when a status-bar prop is used on a
	/// cube.
	/// </summary>
	private void InitPropSelecteStatus(){
		Vector3 initScale = new Vector3(1, 1, 1);
		bombOneBtnObj.transform.localScale = initScale;
		bombNineBtnObj.transform.localScale = initScale;
		bombLayerBtnObj.transform.localScale = initScale;
		bombColumnBtnObj.transform.localScale = initScale;
	}
	/// <summary>
	/// Unlike the other three prop buttons, this one is blocked only by the TEMP and _2 stages of
	/// the prop guide, so it stays usable during that guide. ClickCube also takes no bomb from the
	/// count while the guide runs.
	/// </summary>
	private void OnClickBomb(GameObject sender){
		int bombNum = Tools.GetPropCount (CubeConst.PROP_BOMB_ONE);
		if (lockScreenFlag || CubeConst.NoviceGuide_USE_PROP_Flag_TEMP || CubeConst.NoviceGuide_USE_PROP_Flag_2) {
			service.PlayNoSameColorSound();
			return;
		}
		// With none left, the idle check pauses while the player decides. Then one of three things
		// opens: the unlock pay dialog with processNum 5, a coins notice if coins are below the
		// price, or a buy offer.
		if (bombNum <= 0) {
			isStopComputeGameOver = true;
			service.PlayNoSameColorSound () ;
			bool allDareModeIsBought =  Tools.IsUnlockDareMode() ;
			if (!allDareModeIsBought) {
				ShowPayDialog (CubeConst.GAME_MODE_CHALLENGE, CubeConst.CHANNEL_ID_FLAG, CubeConst.PAY_TYPE_UNLOCK_DARE_MODE, 5, null);
			}else if (CubeDB.playerDB.coinsCount < AchievementManager.GetPropPriceByPropType(CubeConst.PROP_BOMB_ONE)) {
				ShowDialog (CubeConst.BUY_COINS_NOTICE,CubeConst.DIALOG_MODE_TWO_BUTTON) ;
			}else{
				ShowDialog(CubeConst.BUY_PROP_NOTICE_BOMB_1, CubeConst.DIALOG_MODE_TWO_BUTTON);
			}
			
			return;
		}
		service.PlayClickBtnSound();
		// Shows part 2 of the prop guide before the prop arms.
		if (CubeConst.NoviceGuide_USE_PROP_Flag) {
			bool isShowedNextNoviceGuide = Tools.ShowNoviceGuide(CubeConst.NoviceGuide_UseProp, 2, noviceGuidePanelUI, NoviceGuide_DianjiPrefabObj, propBarUI, null);
		}
		// ActivateProp's result decides which images and backgrounds ProcessPropButton shows
		// across all four prop buttons.
		bool isActivate = propService.ActivateProp (CubeConst.PROP_BOMB_ONE);
		propService.ProcessPropButton(CubeConst.PROP_BOMB_ONE, isActivate, lightningImg,lightningImgEd,fireImg,fireImgEd,bomb3x3Img,bomb3x3ImgEd,bomb1Img,bomb1ImgEd,bombOneBg ,bombNineBg ,bombLayerBg ,bombColumnBg,bombOneBtnObj,bombNineBtnObj,bombLayerBtnObj,bombColumnBtnObj);
	}
	/// <summary>
	/// Same flow as OnClickBomb, but blocked for the whole prop guide. Its unlock dialog carries
	/// breakColumn, which LengthenClickConfirm checks later.
	/// </summary>
	private void OnClickLightningColumn(GameObject sender){
		int columnNum = Tools.GetPropCount (CubeConst.PROP_LIGHTNING_COLUMN);
		if (lockScreenFlag || CubeConst.NoviceGuide_USE_PROP_Flag) {
			service.PlayNoSameColorSound();
			return;
		}
		if (columnNum <= 0) {
			isStopComputeGameOver = true;
			service.PlayNoSameColorSound ();
			bool allDareModeIsBought =  Tools.IsUnlockDareMode() ;
			if (!allDareModeIsBought) {
				ShowPayDialog (CubeConst.GAME_MODE_CHALLENGE, CubeConst.CHANNEL_ID_FLAG, CubeConst.PAY_TYPE_UNLOCK_DARE_MODE,CubeConst.breakColumn, null);
			}else if (CubeDB.playerDB.coinsCount < AchievementManager.GetPropPriceByPropType(CubeConst.PROP_LIGHTNING_COLUMN)) {
				ShowDialog (CubeConst.BUY_COINS_NOTICE,CubeConst.DIALOG_MODE_TWO_BUTTON) ;
			}else{
				ShowDialog(CubeConst.BUY_PROP_NOTICE_BOMB_COLUMN, CubeConst.DIALOG_MODE_TWO_BUTTON);
			}
			return;
		}
		service.PlayClickBtnSound ();
		bool isActivate = propService.ActivateProp (CubeConst.PROP_LIGHTNING_COLUMN);
		propService.ProcessPropButton(CubeConst.PROP_LIGHTNING_COLUMN, isActivate, lightningImg,lightningImgEd,fireImg,fireImgEd,bomb3x3Img,bomb3x3ImgEd,bomb1Img,bomb1ImgEd,bombOneBg ,bombNineBg ,bombLayerBg ,bombColumnBg,bombOneBtnObj,bombNineBtnObj,bombLayerBtnObj,bombColumnBtnObj);
	}
	/// <summary>
	/// Same flow as OnClickLightningColumn, for the star prop, with processNum 5 on the unlock
	/// dialog.
	/// </summary>
	private void OnClickStarNine(GameObject sender){
		int starNum = Tools.GetPropCount (CubeConst.PROP_STAR_NINE);
		if (lockScreenFlag || CubeConst.NoviceGuide_USE_PROP_Flag) {
			service.PlayNoSameColorSound();
			return;
		}
		if (starNum <= 0) {
			isStopComputeGameOver = true;
			service.PlayNoSameColorSound () ;
			bool allDareModeIsBought =  Tools.IsUnlockDareMode() ;
			if (!allDareModeIsBought) {
				ShowPayDialog (CubeConst.GAME_MODE_CHALLENGE, CubeConst.CHANNEL_ID_FLAG, CubeConst.PAY_TYPE_UNLOCK_DARE_MODE, 5,null);
			}else if (CubeDB.playerDB.coinsCount < AchievementManager.GetPropPriceByPropType(CubeConst.PROP_STAR_NINE)) {
				ShowDialog (CubeConst.BUY_COINS_NOTICE,CubeConst.DIALOG_MODE_TWO_BUTTON) ;
			}else{
				ShowDialog(CubeConst.BUY_PROP_NOTICE_BOMB_9, CubeConst.DIALOG_MODE_TWO_BUTTON);
			}
			return;
		}
		service.PlayClickBtnSound ();
		bool isActivate = propService.ActivateProp (CubeConst.PROP_STAR_NINE);
		propService.ProcessPropButton(CubeConst.PROP_STAR_NINE, isActivate, lightningImg,lightningImgEd,fireImg,fireImgEd,bomb3x3Img,bomb3x3ImgEd,bomb1Img,bomb1ImgEd,bombOneBg ,bombNineBg ,bombLayerBg ,bombColumnBg,bombOneBtnObj,bombNineBtnObj,bombLayerBtnObj,bombColumnBtnObj);
	}
	/// <summary>
	/// Same flow for the flame prop, also using processNum 5.
	/// </summary>
	private void OnClickFlameLayer(GameObject sender){
		int flameNum = Tools.GetPropCount (CubeConst.PROP_FLAME_LAYER);
		if (lockScreenFlag || CubeConst.NoviceGuide_USE_PROP_Flag) {
			service.PlayNoSameColorSound();
			return;
		}
		if (flameNum <= 0) {
			isStopComputeGameOver = true;
			service.PlayNoSameColorSound () ;
			bool allDareModeIsBought =  Tools.IsUnlockDareMode() ;
			if (!allDareModeIsBought) {
				ShowPayDialog (CubeConst.GAME_MODE_CHALLENGE, CubeConst.CHANNEL_ID_FLAG, CubeConst.PAY_TYPE_UNLOCK_DARE_MODE, 5,null);
			}else if (CubeDB.playerDB.coinsCount < AchievementManager.GetPropPriceByPropType(CubeConst.PROP_FLAME_LAYER)) {
				ShowDialog (CubeConst.BUY_COINS_NOTICE,CubeConst.DIALOG_MODE_TWO_BUTTON) ;
			}else{
				ShowDialog(CubeConst.BUY_PROP_NOTICE_BOMB_LAYER, CubeConst.DIALOG_MODE_TWO_BUTTON);
			}
			return;
		}
		service.PlayClickBtnSound ();
		bool isActivate = propService.ActivateProp (CubeConst.PROP_FLAME_LAYER);
		propService.ProcessPropButton(CubeConst.PROP_FLAME_LAYER, isActivate, lightningImg,lightningImgEd,fireImg,fireImgEd,bomb3x3Img,bomb3x3ImgEd,bomb1Img,bomb1ImgEd,bombOneBg ,bombNineBg ,bombLayerBg ,bombColumnBg,bombOneBtnObj,bombNineBtnObj,bombLayerBtnObj,bombColumnBtnObj);
	}
	//*当游戏结束或者过关后点击重启游戏
	private void RestartFireMan(int level){
		CubeConst.Leve_SCORE = 0;
		CubeConst.downOverIsCheckProp = true ;
		m_cameraAngle = 0;
		StartGame(level);
		service.ProcessPromptFont (true);
		service.InitLevelLabel(levelLabel);
		CubeConst.IsPause = false;
	}
	
	/// <summary>
	/// Ignored during the pause guide. Otherwise input is locked and the restart confirmation opens
	/// 0.2 s later.
	/// </summary>
	private void OnClickRestart(GameObject obj){
		if (CubeConst.NoviceGuide_Pause) {
			return ;
		}
		LockScreen ();
		StartCoroutine (LengthenOnClickRestartEvent(obj));
	}
	//延长点击事件到，动作完成时才触发事件
	private IEnumerator LengthenOnClickRestartEvent(GameObject btnObj){
		yield return new WaitForSeconds(0.2f);
		ShowDialog (CubeConst.RESTART_NOTICE, CubeConst.DIALOG_MODE_TWO_BUTTON);
	}
	/// <summary>
	/// Runs from the restart dialog's OK and from the restart buttons on the pass and game-over
	/// panels. Challenge mode starts over at level 1 with a zero score and clears the saved
	/// game-over data; level mode replays the same level.
	/// </summary>
	private void RestartGame(){
		switch (CubeConst.GAME_MODE) {
		case CubeConst.GAME_MODE_CHALLENGE :
			Tools.SetReleaseBackwardFlag (CubeConst.BACKWARD_DareMode_GameOver);
			Tools.SetReleaseBackwardFlag (CubeConst.BACKWARD_DareMode_PassLevel);
			CubeConst.level = 1 ;
			CubeConst.SCORE = 0 ;
			CubeConst.Leve_SCORE = 0;
			CubeConst.GAME_MODE_CHALLENGE_IS_CONTINUE = false;
			service.ResetGameOverDB ();
			break;
		case CubeConst.GAME_MODE_LEVEL :
			break;
			
		}
		// Takes off the points earned in the level being replayed. For example, SCORE 1200 with
		// Leve_SCORE 300 becomes 900. If the level score exceeds the total, both drop to 0. In
		// challenge mode both are already 0 at this point.
		if (CubeConst.Leve_SCORE > CubeConst.SCORE) {
			CubeConst.SCORE = 0 ;
			CubeConst.Leve_SCORE = 0;
		}else{
			CubeConst.SCORE -= CubeConst.Leve_SCORE ;
		}
		Tools.RetryGameofUI (propBarUI, continueGame1UI, continueGame2UI, rightTop);
		RestartFireMan(CubeConst.level);
		ReleaseLockScreen ();
	}
	//暂停游戏
	private void OnClickPaused(GameObject obj){
		// Ignored during most guide steps, and in challenge mode until the prop guide is done.
		if (CubeConst.NoviceGuide_LEVELMODE_OVER || CubeConst.NoviceGuide_First_Click_Flag || CubeConst.NoviceGuide_UP_DOWN || CubeConst.NoviceGuide_LEFT_RIGHT || CubeConst.NoviceGuide_USE_PROP_Flag || CubeConst.NoviceGuide_ROLE_DOWN ||CubeConst.NoviceGuide_First_Click_Flag_TEMP_1) {
			return ;
		}
		if (CubeConst.GAME_MODE == CubeConst.GAME_MODE_CHALLENGE && CubeDB.playerDB.NoviceGuideSign_2 == 0) return;
		service.BgVoiceDown ();
		service.PlayClickBtnSound ();
		if (lockScreenFlag) {
			return ;
		}
		// The UI mask is locked here except in the first stage of the pause guide.
		if (!CubeConst.NoviceGuide_Pause_2 && CubeConst.NoviceGuide_Pause ) {
			
		}else{
			LockScreen ();
		}
		// Mode value 2 also saves the board, subject to DelaySaveData's three-second spacing.
		if (CubeConst.GAME_MODE == 2) {
			if (CubeDB.playerDB.NoviceGuideSign_2 == 0) return ;
			DelaySaveData() ;
		}
		// Stops every coroutine on this object, including pending button and guide delays. A tap
		// while already paused ends here.
		StopAllCoroutines ();
		if (CubeConst.IsPause) {//已暂停
			return;
		}
		StartCoroutine (LengthenOnClickPausedEvent(obj));
		Tools.SetBackwardEventFlag (CubeConst.BACKWARD_PAUSE);
		ReleaseLockScreen ();
	}
	/// <summary>
	/// Saves only when at least 3 s have passed since the previous call, and every call moves the
	/// timestamp. For example, calls at 10, 11 and 13.5 save only at 10: 11 is 1 s after 10, and
	/// 13.5 is 2.5 s after 11.
	/// </summary>
	private void DelaySaveData(){
		float t = Time.time - saveChallengeDataDelta_t ;
		if (t >= 3) {
			service.SaveLevelChallenge() ;
		}
		saveChallengeDataDelta_t = Time.time ;
	}
	/// <summary>
	/// The button pops to 1.5x over 0.08 s and shrinks back over 0.05 s. 0.3 s after the tap the
	/// pause panel opens and the game pauses. During the pause guide, the next guide part points at
	/// the continue button.
	/// </summary>
	private IEnumerator LengthenOnClickPausedEvent(GameObject btnObj){
		TweenScale.Begin(btnObj ,0.08f ,new Vector3(1.5f ,1.5f ,1.5f)).method = UITweener.Method.Linear ;
		yield return new WaitForSeconds (0.1f);
		TweenScale.Begin(btnObj ,0.05f ,new Vector3(1 ,1 ,1)).method = UITweener.Method.Linear ;
		yield return new WaitForSeconds(0.2f);
		
		service.PauseGameOfUI (propBarUI, continueGame1UI, continueGame2UI, rightTop, soundBgObj, soundOnImg, soundOffImg);
		CubeConst.IsPause = true;
		lockScreenFlag = true;
		if (!CubeConst.NoviceGuide_Pause_2 && CubeConst.NoviceGuide_Pause) {
			bool showResult = Tools.ShowNoviceGuide(CubeConst.NoviceGuide_Dianji, CubeConst.NoviceGuide_Dianji_CONTINUE_GAME, noviceGuidePanelUI, NoviceGuide_DianjiPrefabObj,rightTop ,continueGame1UI);
		}
	}
	
	/// <summary>
	/// Adds a scroll component to each of the four smog children: two scroll at -0.1 and -0.4, two
	/// at 0.3 and 0.2, none sideways. Update calls SmogStopMove on every paused frame, so each
	/// resume adds a fresh set.
	/// </summary>
	private void SmogStartMove(){
		Tools.GetChildByName(smogEffectObj.transform,"piaomiao1").gameObject.AddComponent<SmogMoving>();
		SmogMoving smog1 = Tools.GetChildByName(smogEffectObj.transform,"piaomiao1").gameObject.GetComponent<SmogMoving>();
		smog1.scrollSpeedX = 0;
		smog1.scrollSpeedY = -0.1f;
		smog1.RotateY = 0;
		
		Tools.GetChildByName(smogEffectObj.transform,"piaomiao2").gameObject.AddComponent<SmogMoving>();
		SmogMoving smog2 = Tools.GetChildByName(smogEffectObj.transform,"piaomiao2").gameObject.GetComponent<SmogMoving>();
		smog2.scrollSpeedX = 0;
		smog2.scrollSpeedY = -0.4f;
		smog2.RotateY = 0;
		
		Tools.GetChildByName(smogEffectObj.transform,"piaomiao3").gameObject.AddComponent<SmogMoving>();
		SmogMoving smog3 = Tools.GetChildByName(smogEffectObj.transform,"piaomiao3").gameObject.GetComponent<SmogMoving>();
		smog3.scrollSpeedX = 0;
		smog3.scrollSpeedY = 0.3f;
		smog3.RotateY = 0;
		
		Tools.GetChildByName(smogEffectObj.transform,"piaomiao4").gameObject.AddComponent<SmogMoving>();
		SmogMoving smog4 = Tools.GetChildByName(smogEffectObj.transform,"piaomiao4").gameObject.GetComponent<SmogMoving>();
		smog4.scrollSpeedX = 0;
		smog4.scrollSpeedY = 0.2f;
		smog4.RotateY = 0;
	}
	
	/// <summary>
	/// Removes the scroll components if present. It runs on every paused frame, so after the first
	/// frame there is nothing left to remove.
	/// </summary>
	private void SmogStopMove(){		
		SmogMoving smog1 = Tools.GetChildByName(smogEffectObj.transform,"piaomiao1").gameObject.GetComponent<SmogMoving>();
		if ( smog1 != null) {
			DestroyObject (smog1);
		}
		
		SmogMoving smog2 = Tools.GetChildByName(smogEffectObj.transform,"piaomiao2").gameObject.GetComponent<SmogMoving>();
		if ( smog2 != null) {
			DestroyObject (smog2);
		}
		
		SmogMoving smog3 = Tools.GetChildByName(smogEffectObj.transform,"piaomiao3").gameObject.GetComponent<SmogMoving>();
		if ( smog3 != null) {
			DestroyObject (smog3);
		}
		
		SmogMoving smog4 = Tools.GetChildByName(smogEffectObj.transform,"piaomiao4").gameObject.GetComponent<SmogMoving>();
		if ( smog4 != null) {
			DestroyObject (smog4);
		}
	}
	//继续游戏
	private void OnClickContinue(GameObject obj){
		LockScreen();
		CubeConst.IsPause = false;
		lockScreenFlag = false;
		service.BgVocieUp ();
		service.PlayClickBtnSound ();
		SmogStartMove();
		StopAllCoroutines ();
		StartCoroutine (LengthenOnClickContinueEvent(obj));
	}
	
	/// <summary>
	/// About 0.6 s after the tap (0.1 + 0.2 + 0.3), continueGameBtn completes the resume. In the
	/// pause guide, that guide is hidden and the up/down guide follows 0.2 s later unless it is
	/// already completed.
	/// </summary>
	private IEnumerator LengthenOnClickContinueEvent(GameObject btnObj){
		TweenScale.Begin(btnObj ,0.08f ,new Vector3(1.5f ,1.5f ,1.5f)).method = UITweener.Method.Linear ;
		yield return new WaitForSeconds (0.1f);
		TweenScale.Begin(btnObj ,0.05f ,new Vector3(1 ,1 ,1)).method = UITweener.Method.Linear ;
		yield return new WaitForSeconds(0.2f);
		Tools.ContinueGameOfUI (propBarUI, continueGame1UI, continueGame2UI, rightTop);
		yield return new WaitForSeconds(0.3f);
		continueGameBtn ();
		if (CubeConst.NoviceGuide_Pause) {
			bool hideNoviceGuide = Tools.HideNoviceGuide(CubeConst.NoviceGuide_Dianji, 0, noviceGuidePanelUI, continueGame1UI);
			
			bool upAndDownNGFlag = Tools.NoviceGuideIsCompleted(CubeConst.NoviceGuide_UpDown, CubeDB.playerDB);
			
			if (!upAndDownNGFlag) {
				StartCoroutine(WaitForSecondsShowNoviceGuide(0.2f, CubeConst.NoviceGuide_UpDown, 0));
			}
		}
		
	}
	/// <summary>
	/// Continues the game.
	/// </summary>
	private void continueGameBtn(){
		// Clears pause and the input flag, drops the pause back-key flag, shows the top-right
		// controls and hides both continue panels, then restores the UI mask.
		CubeConst.IsPause = false;
		lockScreenFlag = false;
		Tools.SetReleaseBackwardFlag (CubeConst.BACKWARD_PAUSE);
		rightTop.SetActiveRecursively (true);
		continueGame1UI.SetActiveRecursively (false) ;
		continueGame2UI.SetActiveRecursively (false) ;
		ReleaseLockScreen ();
	}
	
	
	/// <summary>
	/// Disabled during the pause guide. Otherwise a confirmation opens after 0.2 s, and its OK
	/// leaves to the menu.
	/// </summary>
	private void OnClickGoMainMenu(GameObject obj){
		if (CubeConst.NoviceGuide_Pause) {
			return ;
		}
		LockScreen ();
		CubeConst.IsPause = false;
		service.PlayClickBtnSound ();
		StartCoroutine (LengthenOnClickGoMainMenuEvent(obj));
	}
	
	private IEnumerator LengthenOnClickGoMainMenuEvent(GameObject btnObj){
		yield return new WaitForSeconds(0.2f);
		OnClickGoMainMenuEvent ();
	}
	private void OnClickGoMainMenuEvent(){
		// Level mode asks with OVER_NOTICE. Challenge mode asks with GO_MAIN_MENU_NORMAL_GAME,
		// whose OK also saves the board when BACKWARE_PAUSE_Save_Data is set. Any other mode only
		// restores the UI mask.
		switch (CubeConst.GAME_MODE) {
		case CubeConst.GAME_MODE_LEVEL :
			ShowDialog (CubeConst.OVER_NOTICE,CubeConst.DIALOG_MODE_TWO_BUTTON);
			break;
		case CubeConst.GAME_MODE_CHALLENGE :
			if (CubeConst.BACKWARE_PAUSE_Save_Data) {
				ShowDialog (CubeConst.GO_MAIN_MENU_NORMAL_GAME, CubeConst.DIALOG_MODE_TWO_BUTTON);
			}else{
				ShowDialog (CubeConst.GO_MAIN_MENU_NORMAL_GAME, CubeConst.DIALOG_MODE_TWO_BUTTON);
			}
			break;
		default :
			ReleaseLockScreen();
			break;
		}
	}
	
	
	/// <summary>
	/// The button animation plays first. callbackWhenAnimationStop then calls the handler by its
	/// method name, so renaming that method breaks the link.
	/// </summary>
	private void OnClickDareModeGameOverGoMainMenu(GameObject obj){
		LockScreen();
		service.PlayClickBtnSound ();
		//延长点击事件到，动作完成时才触发事件
		obj.animation.Play() ;
		Utils.callbackWhenAnimationStop (obj.animation, "LengthenClickDareModeGameOverGoMainMenu", gameObject);
	}
	
	/// <summary>
	/// In challenge mode with GAME_OVER_TEMP_FLAG set, the game-over back-key flag is released and
	/// the player leaves without confirming; otherwise a confirmation opens.
	/// </summary>
	private void LengthenClickDareModeGameOverGoMainMenu(){
		switch (CubeConst.GAME_MODE) {
		case CubeConst.GAME_MODE_LEVEL :
			ShowDialog (CubeConst.OVER_NOTICE,CubeConst.DIALOG_MODE_TWO_BUTTON);
			break;
		case CubeConst.GAME_MODE_CHALLENGE :
			if (CubeConst.GAME_OVER_TEMP_FLAG) {
				switch(CubeConst.GAME_MODE){
				case CubeConst.GAME_MODE_LEVEL :
					Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_LEVELMODE_GameOver);
					break;
				case CubeConst.GAME_MODE_CHALLENGE :
					Tools.SetReleaseBackwardFlag (CubeConst.BACKWARD_DareMode_GameOver);
					break;
				}
				GoMainMenu();
			}else{
				ShowDialog (CubeConst.GO_MAIN_MENU_NORMAL_GAME, CubeConst.DIALOG_MODE_TWO_BUTTON);
			}
			break;
		default :
			ReleaseLockScreen();
			break;
		}
	}
	
	private void OnClickGoMainMenuOfPassDareModeLevel(GameObject obj){
		service.PlayClickBtnSound () ;
		LockScreen();
		obj.animation.Play() ;
		Utils.callbackWhenAnimationStop (obj.animation, "LengthenGoMainMenuPassDareModeLevel", gameObject);
	}
	/// <summary>
	/// Its OK reaches GoMainMenu through the GO_MAIN_MENU dialog type.
	/// </summary>
	private void LengthenGoMainMenuPassDareModeLevel(){
		ShowDialog (CubeConst.GO_MAIN_MENU,CubeConst.DIALOG_MODE_TWO_BUTTON);
	}
	
	private void OnClickDareModeRestartBtn(GameObject obj){
		service.PlayClickBtnSound ();
		LockScreen();
		obj.animation.Play() ;
		Utils.callbackWhenAnimationStop (obj.animation, "LengthenClickDareModeRestartBtn", gameObject);
	}
	
	private void LengthenClickDareModeRestartBtn(){
		ShowDialog (CubeConst.RESTART_NOTICE ,CubeConst.DIALOG_MODE_TWO_BUTTON);
	}
	
	private void OnClickGoMainMenuOfLevelModePassLevel(GameObject obj){
		LockScreen();
		service.PlayClickBtnSound ();
		obj.animation.Play() ;
		Utils.callbackWhenAnimationStop (obj.animation, "LengthenOnClickGoMainMenuOfLevelModePsLevelEvent", gameObject);
	}
	private void LengthenOnClickGoMainMenuOfLevelModePsLevelEvent(){
		GoMainMenu ();
	}
	private void OnClickDirectGoMainMenu(GameObject obj){
		LockScreen();
		service.PlayClickBtnSound ();
		obj.animation.Play();
		Utils.callbackWhenAnimationStop (obj.animation, "LengthenClickDirectGoMainMenu", gameObject);
	}
	
	private void LengthenClickDirectGoMainMenu(){
		GoMainMenu ();
	}
	private void OnClickRestartOfLevelModePassLevel(GameObject obj){
		LockScreen();
		service.PlayClickBtnSound ();
		obj.animation.Play();
		Utils.callbackWhenAnimationStop (obj.animation, "LengthenOnClickRestartOfLevelModePsLevel", gameObject);
	}
	/// <summary>
	/// Releases both level-mode back-key flags before replaying. PayForGameCallBack reuses this in
	/// level mode when goNextType is 1.
	/// </summary>
	private void LengthenOnClickRestartOfLevelModePsLevel(){
		Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_LEVELMODE_PassLevel);
		Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_LEVELMODE_GameOver);
		RestartGame () ;
	}
	/// <summary>
	/// Clears the friend-challenge flag, so the replay's game over takes the daily share path in
	/// ShowGameOverUIBtn.
	/// </summary>
	private void OnClickRestartOfDareModeGameOver(GameObject obj){
		LockScreen();
		service.PlayClickBtnSound ();
		obj.animation.Play();
		CubeConst.GAME_MODE_IS_CHALLENGE_FRIENDS = false;
		Utils.callbackWhenAnimationStop (obj.animation, "LengthenOnClickRestartOfDareModeGmOver", gameObject);
	}
	private void LengthenOnClickRestartOfDareModeGmOver(){
		RestartGame ();
	}
	/// <summary>
	/// Both modes load scene 0 through the loading screen. Challenge mode first raises the stored
	/// high score and best level when they are beaten, and marks them updated. Level mode sets
	/// GoBackFlag and releases its back-key flags.
	/// </summary>
	private void GoMainMenu(){
		service.PlayClickBtnSound () ;
		int level = 0;
		switch (CubeConst.GAME_MODE) {
		case CubeConst.GAME_MODE_CHALLENGE :
			Tools.SetReleaseBackwardFlag (CubeConst.BACKWARD_DareMode_PassLevel);
			Tools.SetReleaseBackwardFlag (CubeConst.BACKWARD_DareMode_BackMainUI);
			int scoreInHigh = WeiboBoard.GetSettingsInt("ahighscore", 0) ; //高分
			int levelInHigh = WeiboBoard.GetSettingsInt("alevel", 0) ; //最大关卡
			if (CubeConst.SCORE > scoreInHigh) {
				WeiboBoard.SetSettings("ahighscore", CubeConst.SCORE.ToString()) ;
				WeiboBoard.SetSettings("ahighscore_updated", "1") ;
				WeiboBoard.SetSettings("ahighscore_updated_gamecenter", "1") ;
			}
			if (CubeConst.level > levelInHigh) {
				WeiboBoard.SetSettings("alevel", CubeConst.level.ToString()) ;
				WeiboBoard.SetSettings("alevel_updated", "1") ;
				WeiboBoard.SetSettings("alevel_updated_gamecenter", "1") ;
			}
			level = 0;//加载进主页
			break;
		case CubeConst.GAME_MODE_LEVEL :
			level = 0 ;
			CubeConst.GoBackFlag = true;
			Tools.SetReleaseBackwardFlag (CubeConst.BACKWARD_BACK_SelectLevel);
			Tools.SetReleaseBackwardFlag (CubeConst.BACKWARD_LEVELMODE_PassLevel);
			break;
		
		}

		// Loading starts before the scene objects below are destroyed.
		StartCoroutine(LoadingScript.instance.loadNextScene(level));
		
		ReleaseLockScreen ();
		DestroyScenceEverything();
	}
	
	//清理场景资源
	void DestroyScenceEverything(){
		// Skipped when high quality is in use. Otherwise destroys Tools.destroyList's objects and
		// then clears that list, destroys every cube object the service holds, and destroys this
		// component's own list. Null entries are skipped.
		if (PluginInterface.UseQualityHigh()){
			return ;
		}
		List<GameObject> destroyList = Tools.destroyList;
		if (destroyList != null && destroyList.Count >0 ) {
			foreach (GameObject obj in destroyList) {
				if (obj != null)
				{
					DestroyObject(obj);
				}
			}
			Tools.destroyList.Clear();
		}		
		
		if (service !=null) {
			Dictionary<int, CubeInfo> allCubeDic = service.GetAllCube();
			foreach(KeyValuePair<int, CubeInfo> pair in allCubeDic) {
				if (pair.Value.gameObj!=null) {
					DestroyObject(pair.Value.gameObj);
				}				
			}
		}
		
		foreach(GameObject go in this.destroyList) {
			if (go!=null) {
				DestroyObject(go);
			}
		}
	}
	///////////////////////////////////////////////////////////////////////end点击相关的事件 ////////////////////////////////////////////////////////////
	///////////////////////////////////////////////////////////////////////begin新增点击相关的事件 ////////////////////////////////////////////////////////////
	private void OnClickSound(GameObject obj){
		if (CubeConst.NoviceGuide_Pause) {
			return ;
		}
		LockScreen ();
		service.PlayClickBtnSound ();
		StartCoroutine (LengthenOnClickSound(obj));
	}
	
	private IEnumerator LengthenOnClickSound(GameObject btnObj){
		TweenScale.Begin(btnObj ,0.08f ,new Vector3(1.5f ,1.5f ,1.5f)).method = UITweener.Method.Linear ;
		yield return new WaitForSeconds (0.1f);
		TweenScale.Begin(btnObj ,0.05f ,new Vector3(1 ,1 ,1)).method = UITweener.Method.Linear ;
		yield return new WaitForSeconds(0.2f);
		service.ProcessSound (soundBgObj, soundOffImg, soundOnImg);
		ReleaseLockScreen () ;
	}
	private void OnClickNextLevel(GameObject obj){
		LockScreen();
		service.PlayClickBtnSound ();
		obj.animation.Play();
		Utils.callbackWhenAnimationStop (obj.animation, "LengthenOnClickNextLevelEvent", gameObject);
	}
	/// <summary>
	/// Releases both pass-level back-key flags; nextLevel then picks and loads the next level.
	/// </summary>
	private void LengthenOnClickNextLevelEvent(){
		Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_LEVELMODE_PassLevel);
		Tools.SetReleaseBackwardFlag (CubeConst.BACKWARD_DareMode_PassLevel);
		nextLevel ();
	}
	private void OnClickRelive(GameObject obj){
		LockScreen();
		service.PlayShowDialogSound ();
		obj.animation.Play ();
		Utils.callbackWhenAnimationStop (obj.animation, "LengthenOnClickRelive",gameObject);
	}
	
	/// <summary>
	/// With relive props left, asks to confirm. With none, offers the unlock (breakReliveProp), a
	/// coins purchase (BUY_FAIL_NOTICE_RELIVE) or a relive purchase, depending on unlock state and
	/// coin balance.
	/// </summary>
	private void LengthenOnClickRelive(){
		service.PlayShowDialogSound ();
		int reliveNum = Tools.GetPropCount (CubeConst.PROP_RELIVE);
		if (reliveNum <= 0) {
			bool isUnlockDareMode =  Tools.IsUnlockDareMode() ;
			if (!isUnlockDareMode) {
				ShowPayDialog (CubeConst.GAME_MODE_CHALLENGE, CubeConst.CHANNEL_ID_FLAG, CubeConst.PAY_TYPE_UNLOCK_DARE_MODE, CubeConst.breakReliveProp,null);
			}else if (CubeDB.playerDB.coinsCount < AchievementManager.GetPropPriceByPropType(CubeConst.PROP_RELIVE)) {
				ShowDialog (CubeConst.BUY_FAIL_NOTICE_RELIVE,CubeConst.DIALOG_MODE_TWO_BUTTON) ;
			}else{
				ShowDialog(CubeConst.BUY_PROP_NOTICE_BOMB_RELIVE,CubeConst.DIALOG_MODE_TWO_BUTTON);
			}
		}else{
			ShowDialog(CubeConst.RELIVE_NOTICE, CubeConst.DIALOG_MODE_TWO_BUTTON);
		}
	}
	
	private void OnClickLeaderBoard(GameObject obj){
		LockScreen();
		service.PlayClickBtnSound ();
		obj.animation.Play();
		Utils.callbackWhenAnimationStop (obj.animation, "LengthenOnClickLeaderBoard", gameObject);
	}
	
	private void LengthenOnClickLeaderBoard(){
		// GAME_MODE is overwritten before scene 3 loads, so the play mode is not kept.
		CubeConst.GAME_MODE = 5;
		StartCoroutine(LoadingScript.instance.loadNextScene(3));
		ReleaseLockScreen();
	}
	
	/// <summary>
	/// Uses one relive prop and charges LEVEL_COINS, removes this level's score, and steps the
	/// level back by one so that nextLevel lands on the same level. In challenge mode, level 5
	/// becomes 4 and then 5 again.
	/// </summary>
	private void Relive(){
		service.PlayClickBtnSound();
		service.GetAchievementAction(7, 0) ;
		propService.AddOrMinusPropCount (CubeConst.PROP_RELIVE, -1);
		CubeConst.level--;
		CubeConst.SCORE -= CubeConst.Leve_SCORE;
		service.DeductionCoins(CubeConst.LEVEL_COINS);
		nextLevel();
		
	}
	
	/// <summary>
	/// Gesture entry point. Input is dropped while a game-over check runs, the screen is locked,
	/// the camera shakes, or a guide step is waiting, and each dropped gesture restarts the idle
	/// timer. Taps that pass the guide gates reach ClickCube; drags and wipes move the camera.
	/// </summary>
	private void onGesture (GestureType type, GestureStatus status) {
		if (IsComputeGameOverFlag || lockScreenFlag || rockCameraFlag || CubeConst.NoviceGuide_First_Click_Flag_TEMP_1 || CubeConst.NoviceGuide_Pause || CubeConst.NoviceGuide_USE_PROP_Flag_TEMP){
			GameOverJudgeTime = Time.time;
			return ;
		}
		switch (type) {
		case GestureType.Click:
			// A tap restarts the 3.1 s idle window before any guide check.
			GameOverJudgeTime = Time.time ;
			lockComuteGameOverFlag = true;
			if (CubeConst.NoviceGuide_USE_PROP_Flag && CubeConst.NoviceGuide_USE_PROP_Flag_1) {
				return ;
			}
			if (CubeConst.NoviceGuide_First_Click_Flag && CubeConst.NoviceGuide_First_Click_Flag_3) {
				bool isShowedNextNoviceGuide = Tools.ShowNoviceGuide(CubeConst.NoviceGuide_First_Click, 4, noviceGuidePanelUI, NoviceGuide_DianjiPrefabObj,null,null);
				return ;
			}
			// Role-down guide stages. Stage 1 swallows taps, stage 2 shows the next part, and
			// stage 3 closes the guide and opens the pause guide if that is not yet completed.
			if (CubeConst.NoviceGuide_ROLE_DOWN) {
				if (CubeConst.NoviceGuide_ROLE_DOWN_1) {
					return ;
				}else if (CubeConst.NoviceGuide_ROLE_DOWN_2) {
					bool isShowedNextNoviceGuide = Tools.ShowNoviceGuide(CubeConst.NoviceGuide_RoleDown, 3, noviceGuidePanelUI, NoviceGuide_DianjiPrefabObj,null,null);
					return ;
				}else if (CubeConst.NoviceGuide_ROLE_DOWN_3) {
					bool hideNoviceGuide = Tools.HideNoviceGuide(CubeConst.NoviceGuide_RoleDown,0, noviceGuidePanelUI, null);
					
					bool isShowedNextNoviceGuide = Tools.NoviceGuideIsCompleted(CubeConst.NoviceGuide_Dianji, CubeDB.playerDB);
					//go to "继续游戏"NoviceGuide
					if (!isShowedNextNoviceGuide) {
						bool isShowedNoviceGuide = Tools.ShowNoviceGuide(CubeConst.NoviceGuide_Dianji, CubeConst.NoviceGuide_Dianji_PAUSE, noviceGuidePanelUI, NoviceGuide_DianjiPrefabObj, rightTop, null);
					}
					return ;
				}
			}
			// During the end-of-level guide, a tap hides it after 0.5 s instead of reaching a
			// cube.
			if( CubeConst.NoviceGuide_LEVELMODE_OVER){
				StartCoroutine(WaitForSecondsHideNoviceGuide(0.5f, CubeConst.NoviceGuide_PassLevel, 0) );
				return ;
			}
			if (CubeConst.NoviceGuide_UP_DOWN || CubeConst.NoviceGuide_LEFT_RIGHT) {
				return ;
			}
			ClickCube();
			break;
		case GestureType.MouseDown:
			// During the first-tap guide only taps are handled.
			if (CubeConst.NoviceGuide_First_Click_Flag) return ;
			wipeFlag = true;
			break;
		case GestureType.MouseUp:
			if (CubeConst.NoviceGuide_First_Click_Flag) return ;
			if (CubeConst.NoviceGuide_UP_DOWN_1) {
				StartCoroutine(WaitForSecondsHideNoviceGuide(0.1f, CubeConst.NoviceGuide_UpDown, 0));
			}
			
			if (CubeConst.NoviceGuide_LEFT_RIGHT_1) {
				StartCoroutine(WaitForSecondsHideNoviceGuide(0.1f, CubeConst.NoviceGuide_LeftRight, 0));
			}
			// Releases the axis lock and the drag timer, so the next drag decides its axis again.
			savedX = 0;
			savedY = 0;
			savedTime = -1;
			savedFlagV = false;
			savedFlagH = false;
			break;
		case GestureType.Drag:
			if (CubeConst.NoviceGuide_First_Click_Flag || CubeConst.NoviceGuide_USE_PROP_Flag || CubeConst.NoviceGuide_USE_PROP_Flag) return ;
			// floatArgs carry this event's movement in x and y.
			float deltaX = status.floatArgs [0];
			float deltaY = status.floatArgs [1];
			savedX += deltaX;
			savedY += deltaY;
			// Axis choice. The first sample only starts the timer. Within 100 ms, vertical locks
			// only if |y| is more than 5 times |x|; x 10 with y 60 locks, since 60 > 50. After 100
			// ms the larger axis wins and a tie goes vertical, so x 30 with y 10 turns horizontal.
			if(!savedFlagV && !savedFlagH) {
				if(savedTime == -1) {
					savedTime = JalriTo.Utils.Util.currentTimeMillis();
					savedX = deltaX;
					savedY = deltaY;
				} else if(JalriTo.Utils.Util.currentTimeMillis() < savedTime + 100) {
					if(Mathf.Abs(savedY) > Mathf.Abs(savedX) * 5) {
						savedFlagV = true;
						savedFlagH = false;
					}
				} else if(Mathf.Abs(savedX) > Mathf.Abs(savedY)) {
					savedFlagV = false;
					savedFlagH = true;
				} else {
					savedFlagV = true;
					savedFlagH = false;
				}
			}
			if(savedFlagV || savedFlagH) {
				if(savedFlagV) {
					if (CubeConst.NoviceGuide_LEFT_RIGHT || CubeConst.NoviceGuide_ROLE_DOWN || CubeConst.NoviceGuide_USE_PROP_Flag) return ;
					wipeFlag = false;
					deltaX = 0;
					deltaY = savedY;
					// Upward (positive y) is direction 2. On a 960-pixel screen, an 80-pixel drag
					// gives 80/960*24 - 0.2 = 1.8, and any drag under 8 pixels gives a negative
					// value.
					int dir = deltaY > 0 ? 2 : 1;
					float volume = Mathf.Abs(deltaY/Screen.height*24) - 0.2f;
					service.RiseOrFallCamera(dir, volume);
					if (CubeConst.NoviceGuide_UP_DOWN) {//如果是新手引导的话
						RiseOrFallAllRange += volume;//觉知上下拖动的距离
						if (RiseOrFallAllRange > 1.2f) {//为0.4f的时候太容易通过了，现改为了1.2f
							RiseOrFallAllRange = 0 ;
							CubeConst.NoviceGuide_UP_DOWN_1 = true;//开启滑动手势的下一步隐藏鼠标方向效果
						}
					}
					
				}else{
					if (CubeConst.NoviceGuide_UP_DOWN || CubeConst.NoviceGuide_USE_PROP_Flag || CubeConst.NoviceGuide_ROLE_DOWN || CubeConst.NoviceGuide_USE_PROP_Flag) return ;
					wipeFlag = true;
					deltaY = 0;
					// A full-width drag gives 180; on a 640-pixel screen, 64 pixels gives 18.
					float volume = deltaX / Screen.width * 180f;
					if (CubeConst.NoviceGuide_LEFT_RIGHT) {//如果打开了新手引导的左右滑动镜头
						RiseOrFallAllRange += Mathf.Abs(volume);
						// Unlike the vertical guide, the total is not reset here. 30 equals a
						// sixth of a full-width drag.
						if (RiseOrFallAllRange >= 30f) {
							CubeConst.NoviceGuide_LEFT_RIGHT_1 = true;
						}
					}
					service.RotateCamera(volume, false);					
				}
				// Each applied step uses up the gathered distance, so the next event starts from
				// zero while the axis lock holds.
				savedX = 0;
				savedY = 0;
			}
			break;
		case GestureType.WipeLeft:
			if (CubeConst.NoviceGuide_First_Click_Flag || CubeConst.NoviceGuide_UP_DOWN || CubeConst.NoviceGuide_USE_PROP_Flag || CubeConst.NoviceGuide_ROLE_DOWN) return ;
			// A wipe starts only when none is running. Update then turns the camera until
			// RotationCamera reports done.
			if(!wipeLeftFlag 
				&& !wipeUpFlag 
				&& !wipeDownFlag 
				&& !wipeRightFlag) {
				
				float dist = status.floatArgs [0];
				wipeFlag = false;
				service.ResetWipeLeftOrRightData(dist);//dist为快拖动到下一个图片的剩余距离
				
				wipeLeftFlag = true;
			}
			break;
		case GestureType.WipeRight:
			if (CubeConst.NoviceGuide_First_Click_Flag || CubeConst.NoviceGuide_UP_DOWN || CubeConst.NoviceGuide_USE_PROP_Flag || CubeConst.NoviceGuide_ROLE_DOWN) return ;
			if(!wipeRightFlag 
				&& !wipeUpFlag 
				&& !wipeDownFlag 
				&& !wipeLeftFlag) {
				
				float dist = status.floatArgs [0];
				wipeFlag = false;
				service.ResetWipeLeftOrRightData(dist);
				
				wipeRightFlag = true;
			}
			break;
		case GestureType.LongPress:
			if (CubeConst.NoviceGuide_First_Click_Flag || CubeConst.NoviceGuide_UP_DOWN) return ;
			wipeFlag = true;
			break ;
		}
	}
	
	/**
	 * "延缓隐藏新手引导"
	 */
	IEnumerator WaitForSecondsHideNoviceGuide(float seconds,int type ,int partOfIndex){
		// After the delay, hides a guide, then opens the next one in the chain if it is not
		// already completed: up/down leads to left/right, and left/right leads to the end-of-level
		// guide.
		yield return new WaitForSeconds (seconds);
		bool isHideNoviceGuide = Tools.HideNoviceGuide (type, partOfIndex, noviceGuidePanelUI, null);
		switch (type) {
		case CubeConst.NoviceGuide_UpDown : 
			bool isLeftRightNGFlag = Tools.NoviceGuideIsCompleted(CubeConst.NoviceGuide_LeftRight, CubeDB.playerDB);
			if (!isLeftRightNGFlag) {
				bool showResult = Tools.ShowNoviceGuide(CubeConst.NoviceGuide_LeftRight, 0 ,noviceGuidePanelUI, NoviceGuide_LeftRightPrefabObj,rightTop,null);
			}
			break ;
		case CubeConst.NoviceGuide_LeftRight :
			bool isLevelModeOver = Tools.NoviceGuideIsCompleted(CubeConst.NoviceGuide_PassLevel, CubeDB.playerDB);
			if (!isLevelModeOver) {
				bool showResult = Tools.ShowNoviceGuide(CubeConst.NoviceGuide_PassLevel, 0 ,noviceGuidePanelUI, NoviceGuide_DianjiPrefabObj,null,null);
			}
			break ;
		case CubeConst.NoviceGuide_PassLevel : 
			break ;
		}
	}
	/// <summary>
	/// Per-frame driver. Nothing runs until StartGame has created the service, and while paused
	/// only the smog is stopped. The stages below run in a fixed order, so a stage that finishes
	/// can hand over to the next one within the same frame.
	/// </summary>
	private void Update() {	
		//pause GameOverJudgeTime when game is pause
		if (service == null || CubeConst.IsPause) {
			if (CubeConst.IsPause) {
				
				SmogStopMove();
			}
			return ;
		}
		
		//begin Mainlight roate camera animation code
		if( lockScreenFlag && !isRotationedMainCamera) {
			bool result = false;
			if(CubeConst.NOVICEGUIDE_IS_PLAY_LEVEL_MODE ) {
				result = service.MainCameraSportRotateOfNoviceGuide();
			}else{
				result = service.MainCameraSportRotate();
			}			
			// Keeps the idle timer fresh so the intro does not count toward game over.
			GameOverJudgeTime = Time.time;
			if(result) {
				lockScreenFlag = false;
				isRotationedMainCamera = true;
				Tools.InitUI( propBarUI , continueGame1UI , continueGame2UI , rightTop , topLeftLbl );
				propService.InitPropLabel(bombLabel, starLabel, flameLabel, lightningLabel, bombOneBg, bombNineBg, bombLayerBg, bombColumnBg);
				// The first-tap guide opens 1.2 s later, and TEMP_1 blocks gestures until then.
				if (CubeConst.NOVICEGUIDE_IS_PLAY_LEVEL_MODE) {
					bool FirstClickNGFlag = Tools.NoviceGuideIsCompleted(CubeConst.NoviceGuide_First_Click, CubeDB.playerDB);
					if(!FirstClickNGFlag){
						CubeConst.NoviceGuide_First_Click_Flag_TEMP_1 = true;
						StartCoroutine(WaitForSecondsShowNoviceGuide(1.2f, CubeConst.NoviceGuide_First_Click, CubeConst.NoviceGuide_First_Click_First));
					}
				}
				// The prop guide is for players whose NoviceGuideSign_2 is 0. USE_PROP_Flag_TEMP
				// blocks gestures and the bomb button until the guide shows.
				if (CubeDB.playerDB.NoviceGuideSign_2 == 0) {
					bool FirstClickNGFlag = Tools.NoviceGuideIsCompleted(CubeConst.NoviceGuide_UseProp, CubeDB.playerDB);
					if(!FirstClickNGFlag){
						CubeConst.NoviceGuide_USE_PROP_Flag_TEMP = true ;
						StartCoroutine(WaitForSecondsShowNoviceGuide(1.2f, CubeConst.NoviceGuide_UseProp, CubeConst.NoviceGuide_UseProp_USE_PROP));
					}
				}
			}
		}
		
		if (wipeLeftFlag) {
			float currentCameraAngle ;
			// Direction 2 turns for a left wipe and 1 for a right wipe. Past 375 (left), or at 365
			// or less (right), the left/right guide step counts as passed and MouseUp hides it.
			bool result = service.RotationCamera(2, wipeFlag ,out currentCameraAngle );
			if( result ) {
				wipeFlag = false;
				wipeLeftFlag = false;
				if (CubeConst.NoviceGuide_LEFT_RIGHT && currentCameraAngle >= 375f) {
					CubeConst.NoviceGuide_LEFT_RIGHT_1 = true;
				}
			}
		}
		if(wipeRightFlag) {
			float currentCameraAngle ;
			bool result = service.RotationCamera(1, wipeFlag, out currentCameraAngle);
			if( result ) {
				wipeFlag = false;
				wipeRightFlag = false;
				if (CubeConst.NoviceGuide_LEFT_RIGHT && currentCameraAngle <= 365f) {
					CubeConst.NoviceGuide_LEFT_RIGHT_1 = true;
				}
			}
		}
		// An armed prop cube goes off by itself once it stands still, as a tapped prop does; taps
		// wait while one is armed.
		propIsActivated = service.PropIsActivated();
		if (propIsActivated && !isHasSameOfColorCube && !isHasDown && !isCanJump && !isCanLeftMove && !pullCubeIsOver && !lockScreenFlag) {
			service.ClearSameOfColorCubeDic();
			Dictionary<int, int> prop = service.PropIsCanRelease();
			// Key 1 equal to 1 means the prop fires. Key 2 becomes the destroy type, and key 3
			// goes where ClickCube passes the tapped cube's name.
			if (prop[1] == 1) {
				destroyCubeType = prop[2];
				service.ActivateBombEffect(destroyCubeType, prop[3], service.GetSameOfColorCubeDic());
				isHasSameOfColorCube = true;
				isCanDestroy = true;
			}
		}
		if (isHasSameOfColorCube) {
			if (isCanDestroy) {
				// Phase two: the pre-destroy effect has ended, so the cubes are removed and the
				// flags reset for the next move.
				if (!isActivateEffect) {
					isActivateEffect = true;
					isHasSameOfColorCube = false;
					isTakeOutCube = false;
					isCanDestroy = false;
					// An ordinary group also starts the pull sequence handled further down.
					if(destroyCubeType == 0) {
						pullCubeIsOver = true;
						service.InitPullCubeData();
					}
					service.DestroyAndClearSetFireToPropEffectList();
					// DestroySameOfColorCube reports whether anything must fall. If nothing does,
					// escaping roles are checked first, and left shifts only when none escape.
					isHasDown = service.DestroySameOfColorCube(destroyCubeType);
					destroyCubeType = -1;
					service.InitScoreLabel(scoreLabel);
					if(!isHasDown) {
						
						savedRoleDic = service.JudgeRoleIsCanEscape();
						
						if(savedRoleDic.Count >0 ){
							isCanJump = true;
							startJumpTime = Time.time;
						}
						
						if(!isCanJump) {
							leftMoveDic = service.JudgeIsCanLeftMove();//{砖块的名称:需要移动的index的差值}
							if(leftMoveDic.Count>0) {
								service.ResetCounter();
								isCanLeftMove = true;
							}
						}
					} else {
						downTime = Time.time;
					}
				}else {
					// Phase one runs every frame until the effect reports done. Lightning (3) and
					// flame (4) also start a camera shake at that point.
					bool result = service.ActivateEffectAtBeforeDestroyCube(destroyCubeType);
					if(result) {
						isActivateEffect = false;
						intervalAtBeforeLeftMove = Time.time;
						switch(destroyCubeType) {
						case 3 : 
						case 4 : 
							rockCameraFlag = true;
							service.ResetInitRockCamera();
							break;
						}
					}
				}
			} else if (!isTakeOutCube) {
				service.TakeOutCube();
				isTakeOutCube = true;
			}
		}
		if (isHasDown) {
			// For the first 0.12 s after removal cubes rise, then SmoothMove runs each frame until
			// done. After that, names are updated, landed props are checked, and a jump or a left
			// shift follows as above.
			if(Time.time - downTime > 0.12f) {
				bool result = service.SmoothMove();
				if(result) {
					isHasDown = false;
					service.UpdateDownName();
					service.CheckPropIsHasActivateOfCubeDownOver();
					savedRoleDic = service.JudgeRoleIsCanEscape();
					if(savedRoleDic.Count >0 ){
						isCanJump = true;
						startJumpTime = Time.time;
					}
					if(!isCanJump) {
						service.ResetCubeMoveCellNum();
						leftMoveDic = service.JudgeIsCanLeftMove();//{砖块的名称:需要移动的index的差值}
						if(leftMoveDic.Count>0){
							service.ResetCounter();
							isCanLeftMove = true;
						}
					}
				}
			} else if(Time.time - downTime <= 0.12f) {
				service.RisingCube();
			}
		}
		if (isCanLeftMove) {
			// The shift waits 0.5 s after the pre-destroy effect ended, and ResetCounter runs on
			// each frame until then.
			if (Time.time - intervalAtBeforeLeftMove > 0.5f) {
				bool result = service.SmoothLeftMove(leftMoveDic);
				if(result) {
					isCanLeftMove = false;
					service.ActivateMergeEffect(mergeEffectList);
					service.ResetCubeInfoDirection();
					service.CheckPropIsHasActivateOfCubeDownOver();
					leftMoveDic.Clear();
					// Nulled after use. Every path that sets isCanLeftMove assigns a new
					// dictionary from JudgeIsCanLeftMove first.
					leftMoveDic = null ;
				}
			}else{
				service.ResetCounter();//重置级数；
			}
		}
		// When the roles finish jumping, the score label updates. Then the level either ends
		// (saving off, music down, input locked, font effect) or columns shift left.
		if( isCanJump) {
			bool result = service.SmoothJump(savedRoleDic);
			if(result) {
				startJumpTime = Time.time;
				isCanJump = false;
				service.InitScoreLabel(scoreLabel);
				levelIsReadyOver = service.IsOverOfLevel() ;
				if(levelIsReadyOver) {
					CubeConst.IS_CAN_SAVE_GAME_DATA = false ;
					service.BgVoiceDown();
					lockScreenFlag = true;
					service.ActivateFontEffect();
					
				}else{
					leftMoveDic = service.JudgeIsCanLeftMove();//{砖块的名称:需要移动的index的差值}
					if(leftMoveDic.Count>0){
						service.ResetCounter();
						isCanLeftMove = true;
					}
				}
			}
		}
		// Runs PullCube every frame until done; physics is added on the following frame.
		if(pullCubeIsOver) {
			pullIndex ++;
			bool result = service.PullCube();
			if(result) {
				pullIndex = 0;
				pullCubeIsOver = false;
				pullCubeIsAddRigidBody = true;
			}
		}
		if(pullCubeIsAddRigidBody) {
			pullCubeIsAddRigidBody = false;
			service.AddRigidBody();
		}
		
		service.DestroyInWaterOfCube();
		service.DestroyEffectObj();
		service.ActivatePropEffect();
		// Shakes until RockCamera reports done; gestures stay blocked meanwhile.
		if(rockCameraFlag) {
			bool result = service.RockCamera();
			if(result) {
				rockCameraFlag = false;
			}
		}
		
		// Starts the pass-level pull once a second has passed since CubeConst.gameOverTime.
		if(levelIsReadyOver) {
			float lastLevelOverDeltaTime = Time.time - CubeConst.gameOverTime;
			if(lastLevelOverDeltaTime >= 1) {//延迟1秒钟开始执行通关
				passLevelActionFlag = true;
				levelIsReadyOver = false;
				service.InitPassLevelPullCube();
			}
		}
		// When PassLevelPullCube finishes, the pass panel opens with both stored best scores, and
		// the score count-up begins.
		if(passLevelActionFlag) {
			bool result = service.PassLevelPullCube();
			if(result) {
				passLevelActionFlag = false;
				lockScreenFlag = true;
				//隐藏上面的文字提示
				topLeftLbl.SetActiveRecursively(false);
				service.ShowPassLevelUI(PassLevelDareModeUI,PassLevelLevelModeUI ,propBarUI, continueGame1UI, continueGame2UI, rightTop);
				LeveModeHighScoreLbl.text = service.GetLevelModeScoreByLevel () + "" ;//关卡模式的最高分
				DareModeHighScoreLbl.text = service.GetDareModeHighScore () + "" ;//挑战模式的最高分
				RunScoreFlag = true;
				service.InitRunScore();
			}
		}
		// Idle game-over check. After 3.1 s without a tap, GameIsOver runs with gestures blocked.
		// On game over, input locks, the board stops saving, the game-over font plays and the
		// saved data, coins and local leaderboard are updated. The window then restarts either
		// way.
		if (!isStopComputeGameOver) {
			if(GameOverJudgeTime <= 0) GameOverJudgeTime = Time.time;
			float deltaTime = Time.time - GameOverJudgeTime;
			if(deltaTime > 3.1f && !gameOverShowUIFlag) {//两次点砖块间隔大于3.1秒开始计算游戏是否结束或者是否存在特效道具砖块
				IsComputeGameOverFlag = true;
				bool result = service.GameIsOver();
				if(result) {
					string userActionLog = string.Empty;
					userActionLog = Tools.getUserActionLog(CubeConst.GAME_MODE,CubeConst.BigLevel ,CubeConst.level,0,false) ;
					WeiboBoard.RecordsUserAction(userActionLog);
					
					CubeConst.IS_CAN_SAVE_GAME_DATA = false ;
					service.BgVoiceDown();
					lockScreenFlag = true;				
					gameOverShowUIFlag = true;
					gameOverShowUITempFlag = true;//执行结算页面的几个固定的动作，而gameOverShowUIFlag会一直是true的
					gameOverStartPlayAnimeTime = Time.time;
					service.PlayGameOverFontAnime();				
					service.ResetGameOverDB();//添加了分数后调用
					service.ConvertCoins ();
					service.NoteLocalLeaderboard();
				}
				IsComputeGameOverFlag = false;
				GameOverJudgeTime = Time.time;
			}
		}
		
		// The game-over panel appears 1.3 s after the game-over font starts, once only, and its
		// score count-up begins.
		if (gameOverShowUIFlag && gameOverShowUITempFlag) {//延时执行Show GameOver UI					
			float gameOverRelativeTime = Time.time - gameOverStartPlayAnimeTime;		
			if( gameOverRelativeTime > 1.3f) {
				gameOverShowUITempFlag = false;
				CubeConst.gameNewLevelStartTime = Time.time;
				propBarUI.SetActiveRecursively(false);
				topLeftLbl.SetActiveRecursively(false);
				rightTop.SetActiveRecursively(false);
				service.ShowGameOverUI(GameOverDareModeUI ,GameOverLevelModeUI);
				service.InitRunScore() ;
				RunScoreGameOverFlag = true;
			}
		}
		//运行分数
		bool isOverOfFlyScore = service.flyScore();
		
		//运行解锁成绩，此方法体要放在InitRunScore的下面，以增对双手操作有时会出现黑屏状态
		service.ProcessPromptFont (false) ;
		
		bool isMoveAchievement = service.MoveAchievement();
		service.PlayStarAnimeSound();
		// When the pass count-up ends, the play mode picks the follow-up chain of record, star and
		// button animations.
		if( RunScoreFlag ) {
			bool isRunScoreOver = service.RunScore(LeveModeHighScoreLbl ,DareModeHighScoreLbl ,PassLevelDareModeUI ,PassLevelLevelModeUI);
			if( isRunScoreOver ) {
				RunScoreFlag = false;
				switch(CubeConst.GAME_MODE) {
				case CubeConst.GAME_MODE_LEVEL : 
					PlayPassLeveModeUIInCourse();
					break;
				case CubeConst.GAME_MODE_CHALLENGE :
					PlayPassDareModeUIInCourse();
					break;
				}
			}
		}
		// When the game-over count-up ends, the buttons appear after the mode's record sequence.
		if(RunScoreGameOverFlag) {
			bool isGameOverRunScoreOver = service.GameOverRunScore(GameOverLevelModeLbl ,GameOverDareModeLbl ,GameOverDareModeUI ,GameOverLevelModeUI);
			if(isGameOverRunScoreOver) {	
				RunScoreGameOverFlag = false;
				PlayGameOverUIInCourse() ;
			}
		}
		//编辑集火缓冲区
		service.ProcessFlyCombar();
	}
	
	/**
	 * "延缓显示新手引导"
	 */
	IEnumerator WaitForSecondsShowNoviceGuide(float seconds,int type ,int childType){
		// Opens a guide after a delay with the prefab and anchors its type uses. The tap,
		// role-down, pause and prop guides use the tap prefab; the up/down, left/right and
		// end-of-level guides use the up/down prefab.
		yield return new WaitForSeconds (seconds);
		switch (type) {
		case CubeConst.NoviceGuide_First_Click : 
			Tools.ShowNoviceGuide(type, childType ,noviceGuidePanelUI, NoviceGuide_DianjiPrefabObj,null,null);
			break;
		case CubeConst.NoviceGuide_RoleDown : 
			Tools.ShowNoviceGuide(type, childType ,noviceGuidePanelUI, NoviceGuide_DianjiPrefabObj,null,null);
			break;
		case CubeConst.NoviceGuide_Dianji : 
			Tools.ShowNoviceGuide(type, childType ,noviceGuidePanelUI, NoviceGuide_DianjiPrefabObj,rightTop,continueGame1UI);
			break;
		case CubeConst.NoviceGuide_UpDown :
			Tools.ShowNoviceGuide(type, childType ,noviceGuidePanelUI, NoviceGuide_UpDownPrefabObj,rightTop,continueGame1UI);
			break;
		case CubeConst.NoviceGuide_LeftRight :
			Tools.ShowNoviceGuide(type, childType ,noviceGuidePanelUI, NoviceGuide_UpDownPrefabObj,rightTop,continueGame1UI);
			break;
		case CubeConst.NoviceGuide_PassLevel :
			Tools.ShowNoviceGuide(type, childType ,noviceGuidePanelUI, NoviceGuide_UpDownPrefabObj,rightTop,continueGame1UI);
			break;
		case CubeConst.NoviceGuide_UseProp : 
			Tools.ShowNoviceGuide(type, childType ,noviceGuidePanelUI, NoviceGuide_DianjiPrefabObj,propBarUI ,null);
			break;		
		}
	}
	
	/// <summary>
	/// Roles that are not animating get a random clip, cross-faded over 0.5 s. Range(1, 101) yields
	/// 1 to 100, so clip "3" has 45%, "2" 30% and "1" 25%.
	/// </summary>
	private void PlayRoleAnimations() {
		Dictionary<int, CubeInfo> roleDic = service.GetRoleDic();
		foreach(KeyValuePair<int, CubeInfo> pair in roleDic) {
			CubeInfo cubeInfo = pair.Value;
			if(!cubeInfo.gameObj.transform.animation.isPlaying) {
				String clipName = "0";
				int randomFlag = UnityEngine.Random.Range(1, 101);
				if(randomFlag <= 45) {
					clipName = "3";
				} else if (randomFlag >= 46 && randomFlag <= 75) {
					clipName = "2";
				} else if (randomFlag >= 76 && randomFlag <= 100) {
					clipName = "1";
				}
				cubeInfo.gameObj.transform.animation.CrossFade(clipName, 0.5f);
			}
		}
	}
	
	//关卡模式通关UI中的动态Run Label和星星动画
	private void PlayPassLeveModeUIInCourse(){
		StartCoroutine(playPassLevelModeInfo());
	}
	
	private IEnumerator playPassLevelModeInfo(){
		yield return new WaitForSeconds (0.4f);
		StartCoroutine(playPassLevelModeAnim());
	}

	/// <summary>
	/// Waits for the star animation: 0.9 s for one star, 1.8 s for two, 2.6 s for three, and none
	/// for zero stars. Then it shows the record panel.
	/// </summary>
	private IEnumerator playPassLevelModeAnim(){
		int starCount = service.GetStarCount ();
		service.TrimPassLevelAnime (starCount) ;
		//设置星星动作的延迟时间；
		float stopTime = 0;
		if (starCount == 1) { 
			stopTime = 0.9f; 
		}
		if (starCount == 2) { 
			stopTime = 1.8f; 
		}
		if (starCount == 3) { 
			stopTime = 2.6f; 
		}
		yield return new WaitForSeconds (stopTime);
		StartCoroutine (ShowLevelModePassLevelRecord ()) ;
	}
	
	private IEnumerator ShowLevelModePassLevelRecord(){
		service.TrimLevelModePassLevelRecord(PassLevelLevelModeUI);
		yield return new WaitForSeconds(0.8f);
		StartCoroutine(playNewRecordAnim());
	}
	
	/// <summary>
	/// Shows the record animation and the buttons, and saves the pass. In level mode, with at least
	/// the same 18 stars that nextLevel requires, the next big level's first small level is
	/// unlocked. A stored notice ensures this happens once per big level. Big level 6 only shows
	/// its notice.
	/// </summary>
	private IEnumerator playNewRecordAnim(){
		service.PlayNewRecordAnim (-80.1f);
		service.ShowPassLevelBtn(PassLevelDareModeUI, PassLevelLevelModeUI);
		service.SavePassLevelDB();
		
		int runMode = CubeConst.GAME_MODE;
		switch (runMode) {
		case CubeConst.GAME_MODE_LEVEL :
			int allStarCount = LevelManager.GetStarCount(CubeConst.BigLevel) ;
			if (allStarCount >= 18) {
				bool isNoticed = false;
				switch (CubeConst.BigLevel) {
				case 1 : 
					isNoticed = Tools.IsNoticedNextLevelIsUnlocked(1); 
					if (!isNoticed) {
						Tools.UnLockLevelModeSmallLevel(CubeConst.BigLevel + 1 ,1);
						Tools.WriteNoticeOfNextLevelIsUnlocked(1);
						ShowDialog (CubeConst.STAR_COUNT_REACH_LIMIT_1 ,CubeConst.DIALOG_MODE_ONE_BUTTON) ;
					}
					break ;
				case 2 : 
					isNoticed = Tools.IsNoticedNextLevelIsUnlocked(2); 
					if (!isNoticed) {
						Tools.UnLockLevelModeSmallLevel(CubeConst.BigLevel + 1 ,1);
						Tools.WriteNoticeOfNextLevelIsUnlocked(2);
						ShowDialog (CubeConst.STAR_COUNT_REACH_LIMIT_2 ,CubeConst.DIALOG_MODE_ONE_BUTTON) ;
					}
					break ;
				case 3 : 
					isNoticed = Tools.IsNoticedNextLevelIsUnlocked(3); 
					if (!isNoticed) {
						Tools.UnLockLevelModeSmallLevel(CubeConst.BigLevel + 1 ,1);
						Tools.WriteNoticeOfNextLevelIsUnlocked(3);
						ShowDialog (CubeConst.STAR_COUNT_REACH_LIMIT_3 ,CubeConst.DIALOG_MODE_ONE_BUTTON) ;
					}
					break ;
				case 4 : 
					isNoticed = Tools.IsNoticedNextLevelIsUnlocked(4); 
					if (!isNoticed) {
						Tools.UnLockLevelModeSmallLevel(CubeConst.BigLevel + 1 ,1);
						Tools.WriteNoticeOfNextLevelIsUnlocked(4);
						ShowDialog (CubeConst.STAR_COUNT_REACH_LIMIT_4 ,CubeConst.DIALOG_MODE_ONE_BUTTON) ;
					}
					break ;
				case 5 : 
					isNoticed = Tools.IsNoticedNextLevelIsUnlocked(5); 
					if (!isNoticed) {
						Tools.UnLockLevelModeSmallLevel(CubeConst.BigLevel + 1 ,1);
						Tools.WriteNoticeOfNextLevelIsUnlocked(5);
						ShowDialog (CubeConst.STAR_COUNT_REACH_LIMIT_5 ,CubeConst.DIALOG_MODE_ONE_BUTTON) ;
					}
					break ;
				case 6 : 
					isNoticed = Tools.IsNoticedNextLevelIsUnlocked(6);
					if (!isNoticed) {
						Tools.WriteNoticeOfNextLevelIsUnlocked(6);
						ShowDialog (CubeConst.STAR_COUNT_REACH_LIMIT_6 ,CubeConst.DIALOG_MODE_ONE_BUTTON) ;
					}
					break ;
				}
			}
			// With a network and a logged-in account, the share dialog opens unless Tools reports
			// that it was already shown today.
			if (PluginInterface.GetNetSignal() != 0) {
				if ( WeiboBoard.IsWeiboLogin() ) {
					bool isAutoShowedDialog =  Tools.TodayIsAutoShowTwitterDialog() ;
					if (!isAutoShowedDialog) {
						LockScreen();
						ShowShareTwitterDialog("here is twitter content!");
					}
					
				}
			}
			break ;
		}
		yield return new WaitForSeconds(0);
	}
	
	//挑战模式通关UI中的动态Run Label
	private void PlayPassDareModeUIInCourse(){
		StartCoroutine (playPassDareModeInfo());
	}
	private IEnumerator playPassDareModeInfo(){
		yield return new WaitForSeconds (0.4f);
		StartCoroutine (ShowDareModePassLevelRecord());
	}
	
	private IEnumerator ShowDareModePassLevelRecord(){
		service.TrimPassLevelDareModeRecord(PassLevelDareModeUI);
		yield return new WaitForSeconds(0.8f);
		StartCoroutine(PlayNewRecordDareModeAnim());
	}
	
	/// <summary>
	/// Same order as level mode, but the record animation uses a different offset; both save the
	/// pass.
	/// </summary>
	private IEnumerator PlayNewRecordDareModeAnim(){
		service.PlayNewRecordAnim(75.9f);
		service.ShowPassLevelBtn(PassLevelDareModeUI, PassLevelLevelModeUI);
		service.SavePassLevelDB();
		yield return new WaitForSeconds(0);
	}
	
	/// <summary>
	/// Level mode shows the game-over buttons at once. Challenge mode waits 0.4 s, fills the
	/// record, waits 0.5 s, then goes through ShowGameOverUIBtn.
	/// </summary>
	private void PlayGameOverUIInCourse(){
		switch(CubeConst.GAME_MODE) {
		case CubeConst.GAME_MODE_LEVEL :
			service.ShowGameOverBtn(GameOverLevelModeUI ,GameOverDareModeUI);
			break;
		case CubeConst.GAME_MODE_CHALLENGE :
			StartCoroutine (PlayGameOverDareMode());
			break;
		}
	}
	private IEnumerator PlayGameOverLevelMode() {
		yield return new WaitForSeconds(0.4f);
		StartCoroutine(ShowGameOverUIBtn());
	}
	
	private IEnumerator ShowGameOverUIBtn(){
		switch (CubeConst.GAME_MODE) {
		case CubeConst.GAME_MODE_LEVEL : 
			break;
		case CubeConst.GAME_MODE_CHALLENGE : 	
			if (PluginInterface.GetNetSignal() != 0) {
				if ( WeiboBoard.IsWeiboLogin() ) {
					// A missing stored friend score counts as -1, so any score of 0 or more beats
					// it. Sharing is offered only when CHANNEL_ID_FLAG is not 0: after a beaten
					// friend challenge, or once a day otherwise.
					string scoreStr = WeiboBoard.GetSettings("PK_FRIEND_SCORE");
					int score = -1 ;
					if (scoreStr != null && scoreStr.Length > 0) {
						score = Int32.Parse(scoreStr) ;
					}				
					if (CubeConst.CHANNEL_ID_FLAG != 0) {
						if (CubeConst.GAME_MODE_IS_CHALLENGE_FRIENDS && CubeConst.SCORE > score) {
							LockScreen();
							ShowShareTwitterDialog("here is twitter content!");
						}
						
						if (!CubeConst.GAME_MODE_IS_CHALLENGE_FRIENDS) {
							bool isAutoShowedDialog =  Tools.TodayIsAutoShowTwitterDialog() ;
							if (!isAutoShowedDialog) {
								LockScreen();
								ShowShareTwitterDialog("here is twitter content!");
							}
						}
					}
				}
			}
			break;
		}
		service.ShowGameOverBtn(GameOverLevelModeUI ,GameOverDareModeUI);
		yield return new WaitForSeconds(0);
	}
	
	private IEnumerator PlayGameOverDareMode() {
		yield return new WaitForSeconds(0.4f);
		StartCoroutine(PlayGameOverRecord());
	}
	
	private IEnumerator PlayGameOverRecord() {
		service.TrimDareModeGameOverRecord (GameOverDareModeUI);
		yield return new WaitForSeconds(0.5f);
		StartCoroutine (ShowGameOverUIBtn());
	}
	
	/// <summary>
	/// Handles a tap on the board. It only acts with roles present and no pipeline stage, pass
	/// pull, lock or armed prop running. The tap either applies an armed status-bar prop, confirms
	/// a selected group, or starts a new selection.
	/// </summary>
	private void ClickCube() {
		if (CubeConst.roleCount > 0 
		    && !pullCubeIsOver 
		    && !passLevelActionFlag 
		    && !lockScreenFlag //这里可能是用来屏蔽多手击打的问题
		    && !propIsActivated//不在道具使用期间激活
		    && !isCanJump
		    && !isHasDown
		    && !isCanLeftMove) {
			wipeFlag = true;
			RaycastHit hit = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit)) {
				int name = 0;
				// Cubes are named by integer. A hit on anything else leaves name at 0 and is
				// ignored.
				Int32.TryParse(hit.collider.gameObject.name, out name);
				if(name > 0 ) {
					if (CubeConst.NoviceGuide_First_Click_Flag) {
						if (CubeConst.NoviceGuide_First_Click_Flag_1 || CubeConst.NoviceGuide_First_Click_Flag_2) {
							// In the early first-tap guide stages only these two cube names are
							// accepted. In stage 4 only cubes from the role-down guide list are
							// accepted.
							if (name == 79 || name == 103) {
								if (CubeConst.NoviceGuide_First_Click_Flag_1) {
									bool isShowedNextNoviceGuide = Tools.ShowNoviceGuide(CubeConst.NoviceGuide_First_Click, 2, noviceGuidePanelUI, NoviceGuide_DianjiPrefabObj,null,null);
								}
							}else{
								return ;
							}
						}else if (CubeConst.NoviceGuide_First_Click_Flag_4) {
							if (!Tools.GetNoviceGuideRoleDownCubeList().Contains(name)) return ;
						}
					}
					int statusPropType = propService.StatusBarPropIsActivate();
					bool isDeductionProp = false;
					// A status-bar prop is armed. The tapped cube becomes its target, and the
					// destroy is already confirmed, so Update skips the lift-out step.
					if (statusPropType > 0) {
						InitPropSelecteStatus();
						destroyCubeType = statusPropType;
						isDeductionProp = true;
						isCanDestroy = true;
						if (CubeConst.GAME_MODE == CubeConst.GAME_MODE_CHALLENGE) {
							CubeConst.IS_CAN_SAVE_GAME_DATA = true;
						}
						service.ResetSelectedCubePosition();
						service.ClearSameOfColorCubeDic();
						isTakeOutCube = false;
						service.ActivateBombEffect(destroyCubeType, name,service.GetSameOfColorCubeDic());						
					}else{	
						if (CubeConst.NoviceGuide_USE_PROP_Flag) {
							return ;
						}
						service.DestroyAndClearSetFireToPropEffectList();
						int checkName = service.CheckClickNum(name ,destroyCubeType);
						// A result of 2 means the same selection was tapped again. The removal is
						// confirmed and the guide advances; Update does the rest.
						if (checkName == 2) {
							if (CubeConst.GAME_MODE == CubeConst.GAME_MODE_CHALLENGE) {
								CubeConst.IS_CAN_SAVE_GAME_DATA = true;
							}
							service.ActivateBombEffect (destroyCubeType ,name ,service.GetSameOfColorCubeDic()) ;
							if (CubeConst.NoviceGuide_First_Click_Flag) {
								if (CubeConst.NoviceGuide_First_Click_Flag_2) {
									bool isShowedNextNoviceGuide = Tools.ShowNoviceGuide(CubeConst.NoviceGuide_First_Click, 3, noviceGuidePanelUI, NoviceGuide_DianjiPrefabObj,null,null);
								}else if(CubeConst.NoviceGuide_First_Click_Flag_4){
									bool hideResult = Tools.HideNoviceGuide(CubeConst.NoviceGuide_First_Click, 0 ,noviceGuidePanelUI, null);
									bool isShowedNextNoviceGuide = Tools.NoviceGuideIsCompleted(CubeConst.NoviceGuide_RoleDown, CubeDB.playerDB);
									//go to NG6
									if (!isShowedNextNoviceGuide) {
										bool showResult = Tools.ShowNoviceGuide(CubeConst.NoviceGuide_RoleDown, 1 ,noviceGuidePanelUI, NoviceGuide_DianjiPrefabObj, rightTop, null);
									}
								}
							}
							if (CubeConst.NoviceGuide_ROLE_DOWN) {
								if (CubeConst.NoviceGuide_ROLE_DOWN_1) {
									StartCoroutine(WaitForSecondsShowNoviceGuide(1.0f, CubeConst.NoviceGuide_RoleDown, CubeConst.NoviceGuide_RoleDown_SECOND));
								}
							}
							isCanDestroy = true ;
							return;
						} else {
							// A new selection. The previous ordinary group is put back, and the
							// tapped cube's own prop type becomes the destroy type.
							if(destroyCubeType == 0) {
								service.ResetSelectedCubePosition();
							}
							service.ClearSameOfColorCubeDic();
							isTakeOutCube = false;
							CubeInfo cubeInfo = service.GetCubeInfoFromAllCube(name);
							if (cubeInfo != null) {
								destroyCubeType = cubeInfo.propType ;
							}
						}
					}
					
					CubeConst.SelectedCubeName = name;
					service.ActivateTouchEffect(name);
					// 0 looks for a same-colour group. 1 to 4 search the prop's range. When the
					// prop came from the status bar, one prop is taken from the count, except for
					// the bomb during the prop guide.
					switch (destroyCubeType) {
					case 0:
						if(!pullCubeIsOver && !passLevelActionFlag) {
							isHasSameOfColorCube = service.IsHasSameOfColorCube(name);//获取同颜色的砖块集合
							if (isHasSameOfColorCube) {
								isActivateEffect = true;
							}
						}
						break;
					case 1:
						service.ActivateSetFireToPropEffect(name);//激活砖块发生变化的特效
						bool result = service.SearchDestroyRangeOnProp(name, CubeConst.PROP_BOMB_ONE);
						if(result) {
							isHasSameOfColorCube = true;
							isActivateEffect = true;
							isTakeOutCube = true;
							if(isDeductionProp) {
								//引导中的道具不扣除
								if (CubeConst.NoviceGuide_USE_PROP_Flag){
									propService.SetAllPropNotActivate() ;
									Tools.HideNoviceGuide(CubeConst.NoviceGuide_UseProp, 0, noviceGuidePanelUI, propBarUI) ;
								}else{
									propService.AddOrMinusPropCount (CubeConst.PROP_BOMB_ONE, -1);//减去相应的道具数量
								}
								propService.InitPropLabel(bombLabel, starLabel, flameLabel, lightningLabel, bombOneBg, bombNineBg, bombLayerBg, bombColumnBg);
							}
						}
						break;
					case 2:
						service.ActivateSetFireToPropEffect(name);//激活砖块发生变化的特效
						bool result2 = service.SearchDestroyRangeOnProp(name, CubeConst.PROP_STAR_NINE);
						if(result2) {
							isHasSameOfColorCube = true;
							isActivateEffect = true;
							isTakeOutCube = true;
							if(isDeductionProp) {
								propService.AddOrMinusPropCount (CubeConst.PROP_STAR_NINE, -1);//减去相应的道具数量
								propService.InitPropLabel(bombLabel, starLabel, flameLabel, lightningLabel, bombOneBg, bombNineBg, bombLayerBg, bombColumnBg);
							}
						}
						break;
					case 4:
						service.ActivateSetFireToPropEffect(name);//激活砖块发生变化的特效
						bool result4 = service.SearchDestroyRangeOnProp(name, CubeConst.PROP_FLAME_LAYER);
						if(result4) {
							isHasSameOfColorCube = true;
							isActivateEffect = true;
							isTakeOutCube = true;
							if(isDeductionProp) {
								propService.AddOrMinusPropCount (CubeConst.PROP_FLAME_LAYER, -1);//减去相应的道具数量
								propService.InitPropLabel(bombLabel, starLabel, flameLabel, lightningLabel, bombOneBg, bombNineBg, bombLayerBg, bombColumnBg);
							}
						}
						break;
					case 3:
						service.ActivateSetFireToPropEffect(name);//激活砖块发生变化的特效
						bool result3 = service.SearchDestroyRangeOnProp(name, CubeConst.PROP_LIGHTNING_COLUMN);
						if(result3) {
							isHasSameOfColorCube = true;
							isActivateEffect = true;
							isTakeOutCube = true;
							if(isDeductionProp) {
								propService.AddOrMinusPropCount (CubeConst.PROP_LIGHTNING_COLUMN, -1);//减去相应的道具数量
								propService.InitPropLabel(bombLabel, starLabel, flameLabel, lightningLabel, bombOneBg, bombNineBg, bombLayerBg, bombColumnBg);
							}
						}
						break;
					}
				}
			}
		}
	}
	
	private void ShowDialog(int dialogType ,int dialogMode){
		// Locks input, records DialogType for the button handlers, fills the text from scene
		// labels or plugin strings, and lays out one or two buttons.
		service.PlayShowDialogSound();
		LockScreen ();
		DialogType = dialogType;
		bool notice1Flag = true;
		switch (CubeConst.GAME_MODE) {
		case CubeConst.GAME_MODE_LEVEL :
			notice1Flag = true ;
			break;
		case CubeConst.GAME_MODE_CHALLENGE :
			notice1Flag = true;
			break ;
		}
		int channelIndex = PluginInterface.GetChannelIDIndex () ;
		string info = string.Empty ;
		switch (dialogType) {
		case CubeConst.RESTART_NOTICE:
			if (notice1Flag) {
				info = GetDialogNotice ("lbl1");
			}else{
				info = GetDialogNotice ("lbl3");
			}
			break;
		case CubeConst.OVER_NOTICE:
			if (notice1Flag) {
				info = GetDialogNotice ("lbl2");
			} 
			break;
		case CubeConst.RELIVE_NOTICE:
			info = GetDialogNotice ("lbl4");
			break;
		case CubeConst.GO_MAIN_MENU_NORMAL_GAME:
			info = GetDialogNotice ("lbl5");
			break;
		case CubeConst.GO_MAIN_MENU:
			info = GetDialogNotice ("lbl6");
			break;
		case CubeConst.GO_MAIN_MENU_CHALLENGE_MODE_PASS_LEVEL_ALERT_NOTICE : 
			info = GetDialogNotice ("lbl7");
			break;
		case CubeConst.TWITTER_NOTICE : 
			info = GetDialogNotice ("lbl8") ;
			break ;
		case CubeConst.TWITTER_NOTICE_3 : 
			info = GetDialogNotice ("lbl9") ;
			break ;
		case CubeConst.LAUNCH_NOTICE_UNICOM: 
			// For the two launch notices, channel index 1 or 2 selects a plugin string, and any
			// other index uses the scene label.
			if ( channelIndex == 1 ) {
				info = PluginInterface.GetString("ACTIVE_NOTIFY_UNICOM") ;
			}else if ( channelIndex == 2 ) {
				info = PluginInterface.GetString("ACTIVE_NOTIFY_TELECOM") ;
			}
			else {
				info = GetDialogNotice ("lbl10");
			}
			break;
		case CubeConst.LAUNCH_NOTICE_TELECOM:
			if ( channelIndex == 1 ){
				info = PluginInterface.GetString("ACTIVE_NOTIFY_UNICOM") ;
			}else if ( channelIndex == 2 ){
				info = PluginInterface.GetString("ACTIVE_NOTIFY_TELECOM") ;
			}else {
				info = GetDialogNotice ("lbl11");
			}
			break;
		case CubeConst.LAUNCH_FAIL_NOTICE:
			info = PluginInterface.GetString("buy_goods_failed_notice") ;
			break;
		case CubeConst.PAY_NCOUNT_50:
			info = GetDialogNotice ("lbl13");
			break;
		case CubeConst.PAY_NCOUNT_100:
			info = GetDialogNotice ("lbl14");
			break;
		case CubeConst.PAY_COINS_60:
			info = GetDialogNotice ("lbl15");
			break;
		case CubeConst.PAY_COINS_200:
			info = GetDialogNotice ("lbl16");
			break;
		case CubeConst.BUY_PROP_NOTICE_BOMB_1:
			info = PluginInterface.GetString("buy_prop_notice_bomb_1");
			break;
		case CubeConst.BUY_PROP_NOTICE_BOMB_9:
			info = PluginInterface.GetString("buy_prop_notice_bomb_9");
			break;
		case CubeConst.BUY_PROP_NOTICE_BOMB_LAYER:
			info = PluginInterface.GetString("buy_prop_notice_bomb_layer");
			break;
		case CubeConst.BUY_PROP_NOTICE_BOMB_COLUMN:
			info = PluginInterface.GetString("buy_prop_notice_bomb_column");
			break;
		case CubeConst.BUY_PROP_NOTICE_BOMB_RELIVE:
			info = PluginInterface.GetString("buy_prop_notice_bomb_relive");
			break;
		case CubeConst.BUY_COINS_NOTICE:
			info = PluginInterface.GetString("buy_coins_notice");
			break;
		case CubeConst.BUY_FAIL_NOTICE:
			info = PluginInterface.GetString("buy_goods_failed_notice");
			break;
		case CubeConst.CHALLENGE_MODE_NO_AUTO_SHARE :
			info = String.Empty ;
			break;
		case CubeConst.STAR_COUNT_REACH_LIMIT_1 : 
			info = PluginInterface.GetString("star_count_reach_limit_1");
			break;
		case CubeConst.STAR_COUNT_REACH_LIMIT_2 : 
			info = PluginInterface.GetString("star_count_reach_limit_2");
			break;
		case CubeConst.STAR_COUNT_REACH_LIMIT_3 : 
			info = PluginInterface.GetString("star_count_reach_limit_3");
			break;
		case CubeConst.STAR_COUNT_REACH_LIMIT_4 : 
			info = PluginInterface.GetString("star_count_reach_limit_4");
			break;
		case CubeConst.STAR_COUNT_REACH_LIMIT_5 : 
			info = PluginInterface.GetString("star_count_reach_limit_5");
			break;
		case CubeConst.STAR_COUNT_REACH_LIMIT_6 : 
			info = PluginInterface.GetString("star_count_reach_limit_6");
			break;
		case CubeConst.STAR_NOT_REACH_LIMIT : 
			info = PluginInterface.GetString("star_not_reach_limit");
			break;
		case CubeConst.BUY_FAIL_NOTICE_RELIVE :
			info = PluginInterface.GetString("buy_coins_notice");
			break;
		}
		
		dialogAnchor.SetActiveRecursively (true);
		Transform PanelObj = Tools.GetChildByName (dialogAnchor.transform, "Panel");
		// While the continue panel is showing, the dialog's mask sprite is hidden.
		if ( continueGame1UI.active) { 	//点击按钮继续游戏下
			Tools.GetChildByName(PanelObj, "dialogBoxMaskSprite").gameObject.SetActiveRecursively(false);
		}
		Transform DialogObj = Tools.GetChildByName (PanelObj, "DialogObj");
		Tools.GetChildByName (DialogObj, "LBLNotice").gameObject.GetComponent<UILabel>().text = info;
		switch (dialogMode) {
		case CubeConst.DIALOG_MODE_TWO_BUTTON : 
			Tools.GetChildByName (DialogObj, "ButtonCancelObj").gameObject.SetActiveRecursively (true);
			Tools.GetChildByName (DialogObj, "ButtonOkObj").gameObject.SetActiveRecursively (true);
			Tools.GetChildByName (DialogObj, "ConfirmBtnObj").gameObject.SetActiveRecursively (false);
			break ;
		case CubeConst.DIALOG_MODE_ONE_BUTTON : 
			Tools.GetChildByName (DialogObj, "ButtonCancelObj").gameObject.SetActiveRecursively (false);
			Tools.GetChildByName (DialogObj, "ButtonOkObj").gameObject.SetActiveRecursively (false);
			Tools.GetChildByName (DialogObj, "ConfirmBtnObj").gameObject.SetActiveRecursively (true);
			break ;
		}
		Tools.SetBackwardEventFlag(CubeConst.BACKWARD_DialogShowed);
	}
	
	/// <summary>
	/// Dialog texts are stored in labels under dialogNoticeObj and looked up by child name.
	/// </summary>
	private string GetDialogNotice (string lblName){
		return Tools.GetChildByName (dialogNoticeObj.transform, lblName).gameObject.GetComponent<UILabel>().text.ToString();
	}
	
	/// <summary>
	/// Drops the dialog back-key flag and restores the UI mask. lockScreenFlag is left for callers
	/// to clear.
	/// </summary>
	private void HideDialog(){
		Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_DialogShowed);
		dialogAnchor.SetActiveRecursively (false);
		ReleaseLockScreen ();
	}
	
	private void OnClickDialogOK(GameObject obj){
		service.PlayClickBtnSound ();
		obj.animation.Play();
		Utils.callbackWhenAnimationStop (obj.animation, "LengthenOnClickDialogOKEvent", gameObject);
	}
	
	private void LengthenOnClickDialogOKEvent(){
		// The dialog closes before the action runs, so actions that open another dialog (such as
		// the coins purchases) show over a clean panel.
		HideDialog ();
		switch (DialogType) {
		case CubeConst.RESTART_NOTICE: 
			RestartGame () ;
			break;
		case CubeConst.OVER_NOTICE: 
			GoMainMenu() ;
			break;
		case CubeConst.GO_MAIN_MENU_NORMAL_GAME: 
			if (CubeConst.BACKWARE_PAUSE_Save_Data) {
				CubeConst.BACKWARE_PAUSE_Save_Data = false ;
				DelaySaveData() ;
			}
			GoMainMenu() ;
			break;
		case CubeConst.GO_MAIN_MENU:
			GoMainMenu () ;
			break ; 
		case CubeConst.RELIVE_NOTICE :
			Relive ();
			break;
		case CubeConst.LAUNCH_NOTICE_UNICOM:
			break;
		case CubeConst.LAUNCH_NOTICE_TELECOM:
			break ;
		case CubeConst.BUY_PROP_NOTICE_BOMB_1:
			BuyPropRefreshUI (CubeConst.PROP_BOMB_ONE) ;
			break;
		case CubeConst.BUY_PROP_NOTICE_BOMB_9:
			BuyPropRefreshUI (CubeConst.PROP_STAR_NINE) ;
			break;		
		case CubeConst.BUY_PROP_NOTICE_BOMB_LAYER:
			BuyPropRefreshUI (CubeConst.PROP_FLAME_LAYER) ;
			break;		
		case CubeConst.BUY_PROP_NOTICE_BOMB_COLUMN:
			BuyPropRefreshUI (CubeConst.PROP_LIGHTNING_COLUMN) ;
			break;
		case CubeConst.BUY_PROP_NOTICE_BOMB_RELIVE:
			BuyPropRefreshUI (CubeConst.PROP_RELIVE) ;
			break;
		case CubeConst.BUY_COINS_NOTICE:
			ShowPayDialog(CubeConst.GAME_MODE_CHALLENGE, CubeConst.CHANNEL_ID_FLAG, CubeConst.PAY_TYPE_BUY_COINS_1K, 5, null);
			break;
		case CubeConst.BUY_FAIL_NOTICE :
			break;
		case CubeConst.CHALLENGE_MODE_NO_AUTO_SHARE : 
			break ;
		case CubeConst.STAR_COUNT_REACH_LIMIT_1 : 
			break;
		case CubeConst.STAR_COUNT_REACH_LIMIT_2 : 
			break;
		case CubeConst.STAR_COUNT_REACH_LIMIT_3 : 
			break;
		case CubeConst.STAR_COUNT_REACH_LIMIT_4 : 
			break;
		case CubeConst.STAR_COUNT_REACH_LIMIT_5 : 
			break;
		case CubeConst.STAR_COUNT_REACH_LIMIT_6 : 
			break;
		case CubeConst.STAR_NOT_REACH_LIMIT :
			break ;
		case CubeConst.BUY_FAIL_NOTICE_RELIVE :
			ShowPayDialog(CubeConst.GAME_MODE_CHALLENGE, CubeConst.CHANNEL_ID_FLAG, CubeConst.PAY_TYPE_BUY_COINS_2K2, 0, null);
			break;
		}
	}
	
	/// <summary>
	/// Stops if the price is 0 or less. Outside the relive offer it clears the input flag, resumes
	/// the idle check, then buys one unit and refreshes the prop labels.
	/// </summary>
	private void BuyPropRefreshUI(int propType){
		int price = AchievementManager.GetPropPriceByPropType (propType);
		if (price <= 0) {
			return ;
		}
		if (DialogType == CubeConst.BUY_PROP_NOTICE_BOMB_RELIVE) {
			
		}else if (lockScreenFlag) {
			lockScreenFlag = false;
		}
		if (isStopComputeGameOver) {//道具ing
			isStopComputeGameOver = false;
		}
		Tools.BuyPropAddCount (propType ,1,price);
		propService.InitPropLabel(bombLabel, starLabel, flameLabel, lightningLabel, bombOneBg, bombNineBg, bombLayerBg, bombColumnBg);
	}
	
	private void OnClickDialogCancel(GameObject obj){
		service.PlayClickBtnSound ();
		obj.animation.Play();
		Utils.callbackWhenAnimationStop (obj.animation, "LengthenOnClickDialogCancelEvent", gameObject);
	}
	
	private void LengthenOnClickDialogCancelEvent(){
		// Cancelling a buy offer unlocks input and resumes the idle check; other dialogs only
		// close.
		if (CubeConst.BACKWARE_PAUSE_Save_Data) {
			CubeConst.BACKWARE_PAUSE_Save_Data = false ;
		}
		switch (DialogType) {
		case CubeConst.BUY_COINS_NOTICE:
		case CubeConst.BUY_PROP_NOTICE_BOMB_1:
		case CubeConst.BUY_PROP_NOTICE_BOMB_9:
		case CubeConst.BUY_PROP_NOTICE_BOMB_LAYER:
		case CubeConst.BUY_PROP_NOTICE_BOMB_COLUMN:
			lockScreenFlag = false;
			isStopComputeGameOver = false;
			break;
		case CubeConst.STAR_NOT_REACH_LIMIT : 
			break;
		}
		HideDialog();
	}
	
	/// <summary>
	/// Static entry points for other scripts; they use the instance set in Awake.
	/// </summary>
	public static void LockScreenAnyWhere(){
		m_instance.LockScreen () ;
	}
	public static void ReleaseScreenAnyWhere(){
		m_instance.ReleaseLockScreen () ;
	}
	
	private void LockScreen(){
		// The mask is saved only while nothing is saved yet. A second lock cannot overwrite it
		// with 0, so one release restores the original mask. A camera whose mask is already 0
		// saves nothing.
		lockScreenFlag = true;
		UICamera cameraComponent = uiCameraObj.GetComponent<UICamera>() ;
		if (LayerMaskNum == 0) {
			LayerMaskNum = cameraComponent.eventReceiverMask ;
			cameraComponent.eventReceiverMask = 0 ;
		}
	}
	
	private void ReleaseLockScreen(){
		// Restores the saved mask once and marks it unsaved. Calling it again without a lock does
		// nothing.
		UICamera cameraComponent = uiCameraObj.GetComponent<UICamera>() ;
		if (LayerMaskNum != 0) {
			cameraComponent.eventReceiverMask = LayerMaskNum ;
			LayerMaskNum = 0 ;
		}
	}
	
	
	
	/// <summary>
	/// Sets the share mode (2 for level mode, 0 for challenge) and then asks the share panel to
	/// refresh its text.
	/// </summary>
	private void ShowShareTwitterDialog(string type){
		switch (CubeConst.GAME_MODE) {
		case CubeConst.GAME_MODE_LEVEL :
			CubeConst.shareMode = 2;
			break ;
		case CubeConst.GAME_MODE_CHALLENGE :
			CubeConst.shareMode = 0;
			break;
		}
		shareDialogPanelUI.GetComponent<ScoreEndWeiBoShare>().UpdateText() ;
		
	}
	
	/// <summary>
	/// Drops the share back-key flag, hides the panel and restores the UI mask.
	/// </summary>
	private void CloseShareTwitterDialog(){
		Tools.SetReleaseBackwardFlag (CubeConst.BACKWARD_TwitterShowed);
		shareDialogPanelUI.SetActiveRecursively(false);
		ReleaseLockScreen ();
	}
	
	private void OnClickCancelShareTwitter(GameObject obj){
		service.PlayClickBtnSound ();
		StartCoroutine (LengthenOnClickCancelShareTwitterEvent());
	}
	
	private IEnumerator LengthenOnClickCancelShareTwitterEvent() {
		yield return new WaitForSeconds(0.2f);
		WeiboBoard.UnbindType();
		CloseShareTwitterDialog();
	}
	
	private void OnClickShareTwitterOK(GameObject obj){
		service.PlayClickBtnSound ();
		// Also cancels every coroutine on this object, including any pass or game-over sequence
		// still running, before posting after 0.2 s.
		StopAllCoroutines();
		WaitingMaskController.ShowWaiting();
		StartCoroutine (LengthenOnClickShareTwitterOKEvent());
	}
	
	private IEnumerator LengthenOnClickShareTwitterOKEvent(){
		yield return new WaitForSeconds(0.2f);
		ScoreEndWeiBoShare share = shareDialogPanelUI.GetComponent<ScoreEndWeiBoShare>() ;
		PluginInterface.WeiboPost(share.getShareTextFinally() , PluginInterface.PLUGIN_WEIBO_SINA, null ,onWeiboShare) ;
		WeiboBoard.UnbindType();
		CloseShareTwitterDialog ();
	}
	
	
	/// <summary>
	/// Deactivates the coin sprite once its fade-and-rise tween has finished.
	/// </summary>
	private void OnFadeOut350Finished(UITweener tween) { // NGUI sends the finished tween
		tween.gameObject.SetActiveRecursively(false);
	}
	
	private void onWeiboShare(int status , System.Object arg){
		if(status == 0) {//0为微博分享成功了
			// Coins are added only on the first successful share of a day as Tools records it. The
			// coin badge fades while rising 70 units over 1 s, the share button is greyed and
			// disabled, and a notice follows.
			if (!Tools.TodayIsSharedTwitter()){
				Tools.AddCoins (350) ;
			}
			Tools.SetTodayIsSharedTwitter();
			Transform panelObj = null;
			switch(CubeConst.GAME_MODE) {
			case CubeConst.GAME_MODE_LEVEL :
				panelObj = Tools.GetChildByName (PassLevelLevelModeUI.transform, "Panel");
				break;
			case CubeConst.GAME_MODE_CHALLENGE :
				panelObj = Tools.GetChildByName (GameOverDareModeUI.transform, "Panel");
				if (CubeConst.GAME_MODE_IS_CHALLENGE_FRIENDS) {
					WeiboBoard.SetSettings("PK_FRIEND_NAME", null);
					WeiboBoard.SetSettings("PK_FRIEND_SCORE", null);
				}
				break;
			}			
			if (panelObj != null) {
				Transform mainPanelInfoObj = Tools.GetChildByName(panelObj.transform, "mainPanelInfo");
				Transform BtnListObj = Tools.GetChildByName(mainPanelInfoObj, "BtnListObj");
				GameObject tritterBtnObj = Tools.GetChildByName(BtnListObj, "TritterBtnObj").gameObject;
				GameObject tritterBtn = Tools.GetChildByName(tritterBtnObj.transform, "TritterBtn").gameObject;
				GameObject obj350 = Tools.GetChildByName(tritterBtn.transform, "U350").gameObject ;
				if(obj350.active) {
					Color tc = obj350.GetComponent<UISprite>().color;
					tc.a = 0;
					TweenColor tweenColor = TweenColor.Begin(obj350, 1f, tc);
					tweenColor.method = UITweener.Method.EaseOut;
					
					Vector3 localPosition = obj350.GetComponent<UISprite>().transform.localPosition;
					localPosition += Vector3.up * 70;
					TweenPosition obj350Tween = TweenPosition.Begin(obj350, 1f, localPosition);
					obj350Tween.method = UITweener.Method.EaseOut;
					obj350Tween.eventReceiver = gameObject;
					obj350Tween.callWhenFinished = "OnFadeOut350Finished";
				}			
				GameObject backgroundObj = Tools.GetChildByName(tritterBtn.transform, "Background").gameObject ;
				UISprite backgroundSprite =  backgroundObj.GetComponent<UISprite>();
				backgroundSprite.spriteName = "ingame_sina_dead";
				tritterBtn.GetComponent<UIButton>().enabled = false;
				tritterBtn.animation.Stop();
			}		
			CloseShareTwitterDialog();
			ShowDialog (CubeConst.TWITTER_NOTICE_3,CubeConst.DIALOG_MODE_ONE_BUTTON) ;
		}else{
			CloseShareTwitterDialog();
			ShowDialog (CubeConst.TWITTER_NOTICE,CubeConst.DIALOG_MODE_ONE_BUTTON) ;
		}
		WaitingMaskController.HideWaiting();
	}
	
	private void OnClickTwitter(GameObject obj){
		service.PlayClickBtnSound ();
		// A share made just before ends here without locking. Otherwise the button animates first.
		if (Tools.AlreadySharedJustNow()) {
			return ;
		}
		LockScreen();
		
		obj.animation.CrossFade("button", 0.1f) ;
		Utils.callbackWhenAnimationStop (obj.animation, "LengthenOnClickTwitterEvent", gameObject);
	}
	
	private void LengthenOnClickTwitterEvent(){
		// With a network, a logged-in account opens the share panel; otherwise login starts with
		// _onWeiboLogin as callback. Without a network, a notice opens.
		if (PluginInterface.GetNetSignal() != 0) {
			if (WeiboBoard.IsWeiboLogin ()) {
				CubeConst.CHALLENGE_MODE_IS_MANUAL_SHARE = true;
				LockScreen();
				ShowShareTwitterDialog("here is twitter content!");
			}else {
				WaitingMaskController.ShowWaiting();
				PluginInterface.WeiBoLogin(_onWeiboLogin, null) ;
				Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_DialogShowed);
			}
		}else {
			NoConnectionNetWorkNotice() ;
		}	
	}
	private void _onWeiboLogin(int status, System.Object callbackarg) {
		// On success, records achievement 14 and opens the share panel. The waiting mask and
		// dialog back-key flag are cleared on any status.
		WaitingMaskController.HideWaiting();
		if(status == 0) {//微博登陆成功		
			service.GetAchievementAction(14, 0);                 
			LockScreen();
			ShowShareTwitterDialog("");
		}
		Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_DialogShowed);
	}       
	private void OnClickConfirm(GameObject obj){
		service.PlayClickBtnSound () ;
		obj.animation.Play () ; 
		Utils.callbackWhenAnimationStop (obj.animation, "LengthenClickConfirm",gameObject);
	}
	/// <summary>
	/// Closes the one-button dialog. After the lightning prop's pay path (breakColumn), it also
	/// unlocks input.
	/// </summary>
	private void LengthenClickConfirm(){
		HideDialog();
		if (goNextType == CubeConst.breakColumn && lockScreenFlag ){
			lockScreenFlag = false;
		}
	}        
	private void NoConnectionNetWorkNotice() {
		ShowDialog(CubeConst.GO_MAIN_MENU_CHALLENGE_MODE_PASS_LEVEL_ALERT_NOTICE,CubeConst.DIALOG_MODE_ONE_BUTTON);
	}
	//关卡模式解锁游戏或者挑战模式解锁游戏的支付窗口较相似，所以都使用ShowPayDialog函数
	private void ShowPayDialog(int gameMode ,int channelIdIndex ,int payType ,int processNum,string arg){
		// Locks input, then leaves if a pay panel already exists, so only one is open at a time.
		LockScreen();
		Transform PanelObj = Tools.GetChildByName (dialogAnchor.transform, "Panel");
		Transform PayPanelObj = Tools.GetChildByName (PanelObj, "PayDialog");
		if (PayPanelObj != null) return ;
		Transform dialogBoxMaskSpriteObj = Tools.GetChildByName (PanelObj, "dialogBoxMaskSprite");
		Transform DialogLBLObj = Tools.GetChildByName (PanelObj, "DialogLBLObj");
		Transform DialogObj= Tools.GetChildByName (PanelObj, "DialogObj") ;
		NGUITools.SetActive(dialogAnchor ,true);
		NGUITools.SetActive(DialogObj.gameObject ,false);
		NGUITools.SetActive(DialogLBLObj.gameObject ,false);
		NGUITools.SetActive(dialogBoxMaskSpriteObj.gameObject ,false);
		GameObject targetObj = (GameObject)Resources.Load("publicPrefabs/PayDialog") ;
		GameObject PayObj = (GameObject)Instantiate(targetObj);
		PayObj.name = "PayDialog" ;
		PayObj.transform.parent = PanelObj;
		// The new panel takes the parent's layer so the UI camera shows it and sends it clicks.
		Tools.UpdateGameObjectLayer(PayObj.transform, PanelObj.gameObject.layer);
		PayObj.transform.localScale = new Vector3(1 ,1 ,1);
		PayObj.transform.localPosition = new Vector3(0 ,0 ,0);
		Transform SMSPayButtonObj = Tools.GetChildByName (PayObj.transform, "SMSPayButton");
		Transform  AlipayBtnObj= Tools.GetChildByName (PayObj.transform, "AlipayBtn");
		Transform SMSPayBtnBgObj = Tools.GetChildByName (SMSPayButtonObj, "Background");
		Transform AlipayBtnBgObj = Tools.GetChildByName (AlipayBtnObj, "Background");
		Transform PayBtnLblObj = Tools.GetChildByName (SMSPayButtonObj, "payBtnLbl");
		SMSPayBtnBgObj.transform.localScale = new Vector3(273 ,105 ,1);
		AlipayBtnBgObj.transform.localScale = new Vector3(183 ,105 ,1);
		Transform CloseBtnObj = Tools.GetChildByName(PayObj.transform, "CloseBtn") ;
		CloseBtnObj = Tools.GetChildByName(CloseBtnObj, "CloseBtn") ;
		Transform payNoticeLblObj = Tools.GetChildByName(PayObj.transform, "payNoticeLbl") ;
		Transform SMSBtnLblObj = Tools.GetChildByName(SMSPayButtonObj, "payBtnLbl") ;
		//为了兼容安卓电信渠道为未开通支付宝
		if (CubeConst.CHANNEL_ID_FLAG == 8 || CubeConst.CHANNEL_ID_FLAG == 12 ) {
			Transform AlipayBtnLblObj = Tools.GetChildByName(AlipayBtnObj, "Label") ;
			if (AlipayBtnLblObj != null) {
				(AlipayBtnLblObj.GetComponent<UILabel>()).text = PluginInterface.GetString("pay_alipay_other_lbl") ;
			}			
			(AlipayBtnBgObj.gameObject.GetComponent<UISprite>()).spriteName = "alipaybtnbggray";
			(AlipayBtnLblObj.GetComponent<UILabel>()).color = new Color(1f, 1f, 1f);
			AlipayBtnObj.GetComponent<BoxCollider>().enabled = false ;
		}
		
		// All three buttons send their clicks here. Each one carries the same purchase data, which
		// the click handlers read back.
		SMSPayButtonObj.GetComponent<UIButtonMessage>().target = gameObject ;
		AlipayBtnObj.GetComponent<UIButtonMessage>().target = gameObject ;
		CloseBtnObj.GetComponent<UIButtonMessage>().target = gameObject ;
		PayInfoBindBtn payInfoBindSMS = SMSPayButtonObj.GetComponent<PayInfoBindBtn>() ;
		PayInfoBindBtn payInfoBindAlipay = AlipayBtnObj.GetComponent<PayInfoBindBtn>() ;
		PayInfoBindBtn payInfoBindClose = CloseBtnObj.GetComponent<PayInfoBindBtn>() ;
		payInfoBindClose.gameMode = gameMode ;
		payInfoBindClose.channelIdIndex = channelIdIndex ;
		payInfoBindClose.payType = payType ;
		payInfoBindClose.processNum = processNum ;
		payInfoBindClose.arg = arg ;
		payInfoBindSMS.gameMode = gameMode ;
		payInfoBindSMS.channelIdIndex = channelIdIndex ;
		payInfoBindSMS.payType = payType ;
		payInfoBindSMS.processNum = processNum ;
		payInfoBindSMS.arg = arg ;
		payInfoBindAlipay.gameMode = gameMode ;
		payInfoBindAlipay.channelIdIndex = channelIdIndex ;
		payInfoBindAlipay.payType = payType ;
		payInfoBindAlipay.processNum = processNum ;
		payInfoBindAlipay.arg = arg ;
		string noticeStr = string.Empty;
		string btnStr = string.Empty ;
		// Each pay type has a notice text and a button text. The button text has a second variant
		// for when the plugin's SMS pay check fails.
		switch (payType) {
		case CubeConst.PAY_TYPE_BUY_COINS_3K5:
			noticeStr = PluginInterface.GetString("pay_coins3k5_notice" ) ;
			if (PluginInterface.IsCMCCSMSCanPay()) {
				btnStr = PluginInterface.GetString("pay_coins3k5_btn_notice" ) ;
			}else{
				btnStr = PluginInterface.GetString("pay_coins3k5_btn_notice_other_operator" ) ;
			}
			break;
		case CubeConst.PAY_TYPE_BUY_COINS_2K2:
			noticeStr = PluginInterface.GetString("pay_coins2k2_notice" ) ;
			if (PluginInterface.IsCMCCSMSCanPay()) {
				btnStr = PluginInterface.GetString("pay_coins2k2_btn_notice" ) ;
			}else{
				btnStr = PluginInterface.GetString("pay_coins2k2_btn_notice_other_operator" ) ;
			}
			break;
		case CubeConst.PAY_TYPE_BUY_COINS_1K:
			noticeStr = PluginInterface.GetString("pay_coins1k_notice" ) ;
			if (PluginInterface.IsCMCCSMSCanPay()) {
				btnStr = PluginInterface.GetString("pay_coins1k_btn_notice" ) ;
			}else{
				btnStr = PluginInterface.GetString("pay_coins1k_btn_notice_other_operator" ) ;
			}
			break;
		case CubeConst.PAY_TYPE_UNLOCK_DARE_MODE:
			noticeStr = PluginInterface.GetString("pay_daremodeall_notice" ) ;
			if (PluginInterface.IsCMCCSMSCanPay()) {
				btnStr = PluginInterface.GetString("pay_daremodeall_btn_notice" ) ;
			}else{
				btnStr = PluginInterface.GetString("pay_daremodeall_btn_notice_other_operator" ) ;
			}
			break;
		case CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE:
			noticeStr = PluginInterface.GetString("pay_levelmodeall_notice" ) ;
			if (PluginInterface.IsCMCCSMSCanPay()) {
				btnStr = PluginInterface.GetString("pay_levelmodeall_btn_notice" ) ;
			}else{
				btnStr = PluginInterface.GetString("pay_levelmodeall_btn_notice_other_operator" ) ;
			}
			break;
		case CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_2:
			noticeStr = PluginInterface.GetString("pay_level2_notice" ) ;
			if (PluginInterface.IsCMCCSMSCanPay()) {
				btnStr = PluginInterface.GetString("pay_level2_btn_notice" ) ;
			}else{
				btnStr = PluginInterface.GetString("pay_level2_btn_notice_other_operator" ) ;
			}
			break;
		case CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_3:
			noticeStr = PluginInterface.GetString("pay_level3_notice" ) ;
			if (PluginInterface.IsCMCCSMSCanPay()) {
				btnStr = PluginInterface.GetString("pay_level3_btn_notice" ) ;
			}else{
				btnStr = PluginInterface.GetString("pay_level3_btn_notice_other_operator" ) ;
			}
			break;
		case CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_4:
			noticeStr = PluginInterface.GetString("pay_level4_notice" ) ;
			if (PluginInterface.IsCMCCSMSCanPay()) {
				btnStr = PluginInterface.GetString("pay_level4_btn_notice" ) ;
			}else{
				btnStr = PluginInterface.GetString("pay_level4_btn_notice_other_operator" ) ;
			}
			break;
		case CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_5:
			noticeStr = PluginInterface.GetString("pay_level5_notice" ) ;
			if (PluginInterface.IsCMCCSMSCanPay()) {
				btnStr = PluginInterface.GetString("pay_level5_btn_notice" ) ;
			}else{
				btnStr = PluginInterface.GetString("pay_level5_btn_notice_other_operator" ) ;
			}
			break;
		case CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_6:
			noticeStr = PluginInterface.GetString("pay_level6_notice" ) ;
			if (PluginInterface.IsCMCCSMSCanPay()) {
				btnStr = PluginInterface.GetString("pay_level6_btn_notice" ) ;
			}else{
				btnStr = PluginInterface.GetString("pay_level6_btn_notice_other_operator" ) ;
			}
			break;
		}
		
		payNoticeLblObj.GetComponent<UILabel>().text = noticeStr ;
		SMSBtnLblObj.GetComponent<UILabel>().text = btnStr ;
	}
	
	/// <summary>
	/// Restores the UI mask and the idle check. The pay panel is destroyed and the dialog root
	/// hidden only if a panel exists.
	/// </summary>
	private void ClosePayDialog(){
		ReleaseLockScreen() ;
		if (isStopComputeGameOver) {//道具ing
			isStopComputeGameOver = false;
		}
		Transform PanelObj = Tools.GetChildByName (dialogAnchor.transform, "Panel");
		Transform PayPanelObj = Tools.GetChildByName (PanelObj, "PayDialog");
		if (PayPanelObj != null) {
			DestroyObject(PayPanelObj.gameObject) ;
			NGUITools.SetActive(dialogAnchor ,false);
		}
	}
	
	private void OnClickSMSPay(GameObject obj){
		service.PlayClickBtnSound ();
		// Without SMS payment and without a network, the panel closes and the no-network notice
		// opens. Otherwise a non-negative processNum becomes goNextType, and payment runs in pay
		// mode 1 with channel 0.
		if (!PluginInterface.IsCMCCSMSCanPay() && PluginInterface.GetNetSignal() == 0 ) {
			ClosePayDialog() ;
			NoConnectionNetWorkNotice() ;
			return ;
		}
		PayInfoBindBtn payInfoBind = obj.GetComponent<PayInfoBindBtn>() ;
		int processNum = payInfoBind.processNum ;
		if(processNum >= 0 ){
			goNextType = processNum ;
		}
		int payChannelID = 0;
		PayForGame(payInfoBind.gameMode ,1 ,payInfoBind.channelIdIndex ,payChannelID ,payInfoBind.payType, payInfoBind.arg);
	}
	private void OnClickAlipay(GameObject obj){
		service.PlayClickBtnSound ();
		// Needs a network. It runs pay mode 2 with the channel id the plugin supplies.
		if (PluginInterface.GetNetSignal() != 0) {
			PayInfoBindBtn payInfoBind = obj.GetComponent<PayInfoBindBtn>() ;
			int processNum = payInfoBind.processNum ;
			if(processNum >= 0 ){
				goNextType = processNum ;
			}
			int payChannelID = PluginInterface.GetDynamicPayChannelID();			
			PayForGame(payInfoBind.gameMode ,2 ,payInfoBind.channelIdIndex ,payChannelID , payInfoBind.payType, payInfoBind.arg);
		}else {
			ClosePayDialog() ;
			NoConnectionNetWorkNotice() ;
		}
	}
	private void OnClickClosePayPanel(GameObject obj){
		service.PlayClickBtnSound () ;
		obj.animation.Play();
		PayInfoBindBtn payInfoBindClose = obj.GetComponent<PayInfoBindBtn>() ;
		// Packs the pay type and processNum as "type_num", defaulting to "-1_-1", and passes the
		// string through the animation callback.
		string strMsg = "-1";
		string strMsgCombin = "-1_-1";
		if (payInfoBindClose != null) {
			strMsgCombin = payInfoBindClose.payType + "_" + payInfoBindClose.processNum;
		}
		
		Utils.callbackWhenAnimationStop (obj.animation, "LengthenClickClosePayPanel",strMsgCombin ,gameObject);
	}
	
	private void LengthenClickClosePayPanel(string MsgFlag){
		ClosePayDialog() ;
		int payType = -1;
		int paySubtype = -1;
		if( MsgFlag != null && !string.Empty.Equals(MsgFlag)) {
			// Splits on the underscore; "-1_-1" gives -1 and -1, which match no case. Closing a
			// coins purchase, or a dare-mode unlock opened with processNum 5, also unlocks input.
			payType= Int32.Parse(MsgFlag.Split("_".ToCharArray())[0].ToString());
			paySubtype= Int32.Parse(MsgFlag.Split("_".ToCharArray())[1].ToString());
		}
		//挑战模式
		switch(payType) {
		case CubeConst.PAY_TYPE_BUY_COINS_3K5 :  
		case CubeConst.PAY_TYPE_BUY_COINS_2K2 : 
		case CubeConst.PAY_TYPE_BUY_COINS_1K : 	 
			if (lockScreenFlag) {
				lockScreenFlag = false ; 
			}
			break ;
		case CubeConst.PAY_TYPE_UNLOCK_DARE_MODE : 	
			if (paySubtype == 5 && lockScreenFlag) {
				lockScreenFlag = false ;
			}
			break ;
		}
	}
	//发送游戏支付指令
/** 1为关卡模式2为挑战模式 连提供channelIdIndex的运营商特色，之所以不提供channelID是因为channelID可能是11（关卡模式）或者15（挑战模式）*/
	private void PayForGame(int gameMode ,int payTypeMode ,int channelIdIndex ,int payChannel ,int payType ,string arg) {
		// Closes any dialog and the pay panel and shows the waiting mask before the request.
		// PayForGameCallBack hides that mask whatever the status.
		HideDialog();
		ClosePayDialog() ;
		WaitingMaskController.ShowWaiting();
		//微博订单支付日志 
		string userActionLog = Tools.getPayLog(gameMode ,channelIdIndex ,payChannel,payType,false) ;
		WeiboBoard.RecordsUserAction(userActionLog);
		PluginInterface.DoFee (gameMode ,payTypeMode ,channelIdIndex ,payChannel,payType ,PayForGameCallBack ,arg ) ;
	}
	
	private void PayForGameCallBack(int gameMode ,int channelIdIndex ,int payChannel ,int payType ,int status, System.Object obj){
		HideDialog ();
		// Status 0 applies the purchase, logs it, and continues according to goNextType and the
		// mode, then resets goNextType. Status -1 shows the failure notice. Status -2 unlocks
		// input except on the relive path.
		switch (status) {
		case 0: 
			Tools.ProcessPaySuccess(payType) ;
			//记日志
			string payLogInfo = Tools.getPayLog(gameMode ,channelIdIndex ,payChannel ,payType ,true) ;
			WeiboBoard.RecordsUserAction(payLogInfo);
			switch (gameMode) {
			case CubeConst.GAME_MODE_LEVEL:
				// Level mode: 1 replays the level, 2 advances and unlocks the new small level, and
				// anything else only unlocks input.
				if (goNextType == 1) {
					LengthenOnClickRestartOfLevelModePsLevel();
				}else if (goNextType == 2) {
					nextLevel() ;
					service.UnLockLevelModeSmallLevel(CubeConst.BigLevel ,CubeConst.level) ;
				}else{
					if ( lockScreenFlag ) lockScreenFlag = false ;
				}
				goNextType = 0 ;
				break;
			case CubeConst.GAME_MODE_CHALLENGE : 
				// Challenge mode: 1 reopens dialog type 1, the pay-limit value advances, 3
				// restarts, breakReliveProp only resumes the idle check, and anything else also
				// unlocks input.
				if (goNextType == 1) {
					HideDialog();
					ShowDialog (1 ,CubeConst.DIALOG_MODE_TWO_BUTTON);
				}else if (goNextType == CubeConst.challengeMode_Level_Pay_Three_Fail) {
					nextLevel ();
				}else if(goNextType == 3 ) {
					RestartGame() ;
				}else if (goNextType == CubeConst.breakReliveProp){
					if ( isStopComputeGameOver) {
						isStopComputeGameOver = false;
					}
				}else {
					if ( lockScreenFlag ) lockScreenFlag = false ;
					if (isStopComputeGameOver) {
						isStopComputeGameOver = false;
					}
				}				
				goNextType = 0 ;
				break ;
			}		
			WaitingMaskController.HideWaiting() ;	
			break;
		case -1: 
			WaitingMaskController.HideWaiting();
			ShowDialog (CubeConst.LAUNCH_FAIL_NOTICE,CubeConst.DIALOG_MODE_ONE_BUTTON) ;
			break ;
		case -2 : 
			if (goNextType == CubeConst.breakReliveProp) {
				//continue相关的设定
			}else{
				if ( lockScreenFlag ) lockScreenFlag = false ;
			}
			WaitingMaskController.HideWaiting(); 
			break;
		default :
			WaitingMaskController.HideWaiting();
			break;
		}
	}
}
