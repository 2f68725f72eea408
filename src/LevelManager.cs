/*
 * Runs the menu scene: the main menu, a horizontally scrolling carousel of six big-level buttons,
 * a grid of small-level buttons, a challenge-friends leaderboard panel built from a prefab,
 * message dialogs and a pay dialog. Most button handlers play a click sound and the button's
 * animation, then pass the name of a Response or Lengthen method to
 * Utils.callbackWhenAnimationStop, which runs it once the animation ends, so those name strings
 * must match the method names exactly. LockScreen blocks input by saving each UICamera event mask
 * in a static int and zeroing it, and ReleaseLockScreen puts the masks back. Progress is read from
 * XmlManager, and leaving the scene goes through CubeConst statics and LoadingScript.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JalriTo.UI;
using JalriTo.Database;
using JalriTo.Board;
using JalriTo.Board.Database;

/// <summary>
/// One instance per scene is expected: Awake stores it in m_instance, and the static
/// LockScreenAnyWhere and ReleaseScreenAnyWhere call through that field, so they reach whichever
/// instance woke last.
/// </summary>
public class LevelManager : MonoBehaviour
{			
	//#0-显示解锁第一个题;#1-显示加密是否播放;#2-显示新手引导提示.#3-选关提示
	public GameObject unlocktitileLbl;
	/// <summary>
	/// Hidden by InitUI, HideMainMenu and ClickLevelMode; no method in this class switches it back
	/// on.
	/// </summary>
	public GameObject telecomUI;
	/// <summary>
	/// Big-level buttons in order, index i standing for big level i + 1, as InitBigLevelSclae
	/// selects index BigLevel - 1. The carousel logic reads btnList[0]'s x to bound drags and to
	/// choose snap points, so it assumes the buttons sit 500 apart, starting from that first one.
	/// </summary>
	public List<GameObject> btnList;
	/// <summary>
	/// Small-level buttons, indexed by small level minus one up to index 5 in
	/// TurnIntoSmallLevelInitUI, so the list needs at least six entries, each with Background,
	/// StarCountObj and ScoreLbl children.
	/// </summary>
	public List<GameObject> smallBtnList;
	//挑战好友的界面
	public GameObject challengeFriendsUI;
	/// <summary>
	/// Replaced by the SelfAnchor/Panel of the freshly built challenge prefab whenever
	/// ProcessChallengeFriendsUI instantiates it, so any inspector value is overwritten before use.
	/// </summary>
	public GameObject mySelfPanel;
	/// <summary>
	/// Replaced by the challenge prefab's LeftAnchor/Panel; its children Bar1 to Bar5 are the five
	/// leaderboard rows.
	/// </summary>
	public GameObject friendsBarPanel;
	/// <summary>
	/// Default avatars for leaderboard rows with no real friend behind them. One random index picks
	/// from this list and from friendsDefaultNameList together, so the name list must be at least
	/// as long as this one.
	/// </summary>
	public List<Material> friendsDefaultMtPhotoList;
	public List<string> friendsDefaultNameList;
	
	/// <summary>
	/// Root of the big-level carousel; its LevelUIPanel child must contain level1Btn to level6Btn,
	/// each with StarNumLbl and Background children.
	/// </summary>
	public GameObject bigLevelUI;
	public GameObject smallLevelUI;
	public GameObject mainMenuUI;
	/// <summary>
	/// Dialog root, switched by ShowDialog and CloseDialog; the pay dialog prefab is also parented
	/// under its Camera/DialogBoxAnchor/Panel, and ClosePayDialog hides it.
	/// </summary>
	public GameObject dialogBoxUI;
	/// <summary>
	/// Holds the DialogObj child whose buttons and notice label ShowDialog and
	/// SetDialogNoticeContent set up; ShowQuitGameDialog moves it to z = -500.
	/// </summary>
	public GameObject dialogBoxPanelObj;
	public GameObject backBtnUI;
	/// <summary>
	/// Title decorations switched together by ProcessBgTitile: shown on the main menu, hidden on
	/// the carousel, the grid and the challenge panel.
	/// </summary>
	public List<GameObject> bgTitleList;
	/// <summary>
	/// Shown by process91Btn when the plugin channel index is 4; ProcessBgTitile hides it whenever
	/// CubeConst.CHANNEL_ID_FLAG is not 4.
	/// </summary>
	public GameObject  btn91Obj ;
	/// <summary>
	/// Hidden when the plugin channel index is 0 and on the level screens, shown again by InitUI
	/// and GoBackBtn; its Button_JiangBei_2 clip is restarted whenever it goes idle.
	/// </summary>
	public GameObject leaderBoardBtn;
	
	//声音
	public AudioClip clickBtnSound;
	/// <summary>
	/// Played before the continue-or-new-challenge dialog, the no-network notice and the quit
	/// dialog.
	/// </summary>
	public AudioClip showDialogBoxSound;
	/// <summary>
	/// Played for clicks that cannot go ahead: a locked big level, or a small-level button whose
	/// background sprite name contains locked.
	/// </summary>
	public AudioClip noSameColorSound;
	
	/// <summary>
	/// Both title objects have a clip named 2, which Start and Update cross-fade in whenever the
	/// animation has stopped, so it keeps looping without relying on the clip's wrap mode.
	/// </summary>
	public GameObject mainMenuUITopAnime;
	public GameObject mainMenuUIBottomAnime;	
	
	/// <summary>
	/// LockScreen zeroes this object's UICamera event mask, and autoScaleLevelBtn uses its camera
	/// to turn carousel button positions into screen points.
	/// </summary>
	public GameObject uiCameraObj;
	/// <summary>
	/// Optional; LockScreen and ReleaseLockScreen skip it when it is unassigned.
	/// </summary>
	public GameObject telecomUICameraObj;
	
	/// <summary>
	/// Given to every big-level Background sprite in ShowBigLevelUI before big level 1's
	/// illustration sprite is picked.
	/// </summary>
	public UIAtlas bigLevelAtlas;
		//兼报制作测试
	public GameObject qqLable;
	public List<GameObject> textList;
	/// <summary>
	/// Taken in InitSound from the main camera's undersaySound child. Most click handlers play
	/// through it, so Start must have run before any button is pressed.
	/// </summary>
	private AudioSource audioSource;
	//成就解锁界面
	private GameObject achievementUIObj;
		/// <summary>
		/// Static so the AnyWhere helpers can reach the scene's instance without holding a
		/// reference.
		/// </summary>
		private static LevelManager m_instance;
	//电信应用常量
	private const bool telecomUIFlag = false;
	/// <summary>
	/// Resources path prefix for the telecom dialog prefab; the other prefab loads spell out the
	/// same folder in full.
	/// </summary>
	private const string publicPrefabsPathName = "publicPrefabs/";
	/// <summary>
	/// Horizontal spacing used by InitLevelPosition. The presets in SaveOldPos and the snap
	/// thresholds in ComputeMove hard-code the same 500 step, so changing only this value misaligns
	/// snapping.
	/// </summary>
	private float levelBtnGapDis = 500;
	
	/// <summary>
	/// Last-read saved records for big levels 1 to 6, refreshed by ShowBigLevelUI. A null record
	/// means that big level is locked, which OnClickLevel2 to OnClickLevel6 check before opening
	/// it. Being static, the values survive a scene reload until ShowBigLevelUI runs again.
	/// </summary>
	private static BigLevel firstBL = null;
	private static BigLevel secondBL = null;
	private static BigLevel thirdBL = null;
	private static BigLevel fourthBL = null;
	private static BigLevel fivethBL = null;
	private static BigLevel sixthBL = null;
	
	//记录上一次大关按钮点击之前的位置
	private static List<Vector3> btnOldPos = new List<Vector3>();
	/// <summary>
	/// Preset carousel layouts, one per big level N, placing button N at x = 0 and the others 500
	/// apart; Level3BtnOldPos, for example, is -1000, -500, 0, 500, 1000, 1500. InitBigLevelSclae
	/// points btnOldPos at one of these lists, so btnOldPos can share a list with a LevelN field;
	/// when SaveOldPos clears btnOldPos it empties that list too, and the list's Count check then
	/// refills it.
	/// </summary>
	private static List<Vector3> Level1BtnOldPos = new List<Vector3>();
	private static List<Vector3> Level2BtnOldPos = new List<Vector3>();
	private static List<Vector3> Level3BtnOldPos = new List<Vector3>();
	private static List<Vector3> Level4BtnOldPos = new List<Vector3>();
	private static List<Vector3> Level5BtnOldPos = new List<Vector3>();
	private static List<Vector3> Level6BtnOldPos = new List<Vector3>();
	
	
	//大关按钮缩放尺寸
	private Vector3 bigLevelSelectedScale = new Vector3(0.9f,0.9f,0.9f);
	/// <summary>
	/// Carousel buttons scale between these two values: 0.9 at the screen centre, shrinking toward
	/// 0.7 at half a screen width away.
	/// </summary>
	private Vector3 bigLevelUnSelectedScale = new Vector3(0.7f,0.7f,0.7f);
	/// <summary>
	/// Set by Drag from the sign of the horizontal delta. ComputeMove treats 1 as leftward and any
	/// other value, including the initial 0, as rightward.
	/// </summary>
	private int moveDirection = 0;//1 向左,2 向右
	/// <summary>
	/// Screen depth read by GoBackBtn: 0 on the carousel, where back goes to the main menu; 1 on
	/// the grid, where back goes to the carousel; 2, where back redraws the grid.
	/// </summary>
	private int backNumFlag = 0;//关卡选择的返回层级
	
	//时间控制
	private float logoEffectTime = 0;
	/// <summary>
	/// Set in Start only on the first menu load of the process, guarded by the static
	/// CubeConst.GetVersionFlag. Update then sends the version request once, 3 seconds after
	/// updateVersionStartTime.
	/// </summary>
	private bool updateVersionFlag = false;
	private float updateVersionStartTime;
	//检测是否存在sd卡
	private float checkSdCardTime = 0;
	/// <summary>
	/// False while the SD card is not ready. Update polls PluginInterface.SDCardIsReady every 0.5
	/// seconds until it becomes true, then hides the waiting mask that Start showed.
	/// </summary>
	private bool checkSdCardIsOk;
	
	//滚动相关
	private bool lockScreenFlag = true;//禁止滚动
	public string DefaultTwitterName = string.Empty;
	/// <summary>
	/// Download address supplied by GetVersion and opened by OnClickDialogYes for update dialogs 8
	/// and 9; it stays empty unless a different version was reported.
	/// </summary>
	private string downloadpath = string.Empty;
	
	
	/// <summary>
	/// leftHomingFlag and rightHomingFlag ask Update to run a snap: left moves the buttons toward
	/// negative x, right toward positive x. ComputeMove leaves at most one of them set, and while
	/// either is set, drag moves and mouse-ups are ignored. Carousel input and snapping are also
	/// suspended while lockScreenFlag is true; checkedBiglevelInitUI, InitUI and GoBackBtn set it,
	/// and ClickLevelMode and GoBackBtn clear it.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude=true)]
	private bool leftHomingFlag = false;
	[System.Reflection.Obfuscation(Exclude=true)]
	private bool rightHomingFlag = false;
	/// <summary>
	/// Distance, in local x units, still to cover in the current snap; HomingMove shrinks it each
	/// frame.
	/// </summary>
	private float homingLength = 0;
	/// <summary>
	/// Time of the previous homing step. HomingMove measures its frame delta from here, and MouseUp
	/// resets it so the first step does not include time spent dragging.
	/// </summary>
	private float smoothMoveStartTime = 0;
	/// <summary>
	/// Challenge-mode save, reloaded by ClickChallenge; the continue and new-game dialog handlers
	/// then read or reset its lastLevel and lastScore.
	/// </summary>
	private static DareModeDB dareDBObj = new DareModeDB();
	/// <summary>
	/// Saved event masks of the main, challenge-panel and telecom UICameras, written by LockScreen
	/// and restored by ReleaseLockScreen. Zero means nothing is saved; onGesture takes a positive
	/// LayerMaskNum or PKFriendLayerMaskNum to mean input is locked. Being static, a lock still
	/// held when the scene is left carries over into the next load.
	/// </summary>
	private static int LayerMaskNum = 0;
	private static int PKFriendLayerMaskNum = 0;
	private static int TelecomUIMaskNum = 0;
	/// <summary>
	/// Type of the dialog last opened by ShowDialog, reset to 0 by CloseDialog; OnClickDialogYes
	/// and OnClickDialogNo switch on it to choose what follows.
	/// </summary>
	private static int DialogType = 0;
	
	
	//微博排行榜信息
	private List<RecordInfo> recordsList = new List<RecordInfo>();
	
	
	/// <summary>
	/// Unity runs Awake before any Start in the scene, so m_instance is already set when other
	/// objects start.
	/// </summary>
	private void Awake()
	{
		m_instance = this;
	}
	
	public static void LockScreenAnyWhere()
	{
		m_instance.LockScreen();
	}
	
	public static void ReleaseScreenAnyWhere()
	{
		m_instance.ReleaseLockScreen();
	}
	
	//初始化ui界面
	[System.Reflection.Obfuscation(Exclude=true)]
	private void InitUI()
	{
		// Resets the scene to the main menu. It first makes sure big level 1 has a saved record,
		// creating one seeded with new SmallLevel(1,0,0) if missing, so the grid for big level 1
		// has data to draw. It then destroys any challenge panel, hides the other screens, shows
		// or hides the leaderboard button by channel index, blocks carousel input and restarts the
		// 5-second timer for the logo effect.
		XmlManager xmlMangerObj = new XmlManager();
		BigLevel bl = xmlMangerObj.ReadBigLevelModeDB(1);
		if(bl == null)
		{
			bl = new BigLevel(1,1,new SmallLevel(1,0,0));
			xmlMangerObj.SaveBigLevelModeDB(1,bl);
		}
		
		// Tearing down the challenge panel here also releases its backward flag, so coming back to
		// the main menu from any screen leaves no panel behind.
		ProcessChallengeFriendsUI(false,false,false);
		NGUITools.SetActive(unlocktitileLbl.gameObject, false);
		bigLevelUI.SetActiveRecursively(false);
		smallLevelUI.SetActiveRecursively(false);
		mainMenuUI.SetActiveRecursively(true);
		telecomUI.SetActiveRecursively(false);
		
		int channelIndexFlag = PluginInterface.GetChannelIDIndex();
		if(channelIndexFlag == 0)
		{
			leaderBoardBtn.SetActiveRecursively(false);	
		}
		else{
			leaderBoardBtn.SetActiveRecursively(true);
			leaderBoardBtn.animation.CrossFade("Button_JiangBei_1",0.3f);
		}
		
		dialogBoxUI.SetActiveRecursively(false);
		backBtnUI.SetActiveRecursively(false);
		lockScreenFlag = true;
		logoEffectTime = Time.time;
		
		//标记当前为主界面
		Tools.SetBackwardEventFlag(CubeConst.BACKWARD_MainUI);

	}
	
	//电信相关静态界面
	private void ShowTelecomUIDialog(int type)
	{
		// Builds the help screen (type 1) or the about screen (type 2) from the TelecomUI prefab
		// under challengeFriendsUI, naming it TelecomCamera so later calls and
		// ResponseOnClickTelecomback can find it. If one already exists, the method returns right
		// after hiding the main menu and setting the backward flag, leaving the existing screen
		// unchanged. Any other type leaves both the text and the title sprite name empty.
		HideMainMenu();
		
		Tools.SetBackwardEventFlag(CubeConst.BACKWARD_TELECOM_UI_SHOW);
		
		Transform telecomUIObj = Tools.GetChildByName(challengeFriendsUI.transform,"TelecomCamera");
		if(telecomUIObj != null)
		{
			return;	
		}
		
		GameObject telecomUIPrefabs = Resources.Load(publicPrefabsPathName+"TelecomUI") as GameObject;
		GameObject telecomUIPrefabsObj = Instantiate(telecomUIPrefabs) as GameObject;
		telecomUIPrefabsObj.name = "TelecomCamera";
		// Parenting to challengeFriendsUI, then resetting scale and position, places the prefab at
		// the holder's origin at unit scale, wherever Instantiate first put it.
		telecomUIPrefabsObj.transform.parent = challengeFriendsUI.transform;
		telecomUIPrefabsObj.transform.localScale = new Vector3(1,1,1);
		telecomUIPrefabsObj.transform.localPosition = new Vector3(0,0,0);
		
		
		challengeFriendsUI.SetActiveRecursively(true);
		string content = string.Empty;
		string btnSpriteName = string.Empty;
		FileUtils fu = new FileUtils();
		switch(type)
		{
		case 1:
			content = fu.GetContentById(1);
			btnSpriteName = "helpFont";
			break;
		case 2:
			content = fu.GetContentById(2);
			btnSpriteName = "aboutFont";
			break;
		}
		 
		Transform selfTransform = Tools.GetChildByName(telecomUIPrefabsObj.transform,"SelfAnchor");
		if(selfTransform != null)
		{
			Transform selfPanel = Tools.GetChildByName(selfTransform,"Panel");	
			Transform labelTransform = Tools.GetChildByName(selfPanel,"Label");
			UILabel telecomContentLbl = labelTransform.gameObject.GetComponent<UILabel>();
			telecomContentLbl.text = content;
			// Wrap width and left edge are set per text: help wraps at 470 with its left edge at
			// -235, and about wraps at 460 with its left edge at -230, in each case half the width
			// left of centre.
			if(type == 1)
			{
				telecomContentLbl.lineWidth = 470;
				labelTransform.localPosition = new Vector3(-235f,100,0);
			}
			else if(type == 2)
			{
				telecomContentLbl.lineWidth = 460;
				labelTransform.localPosition = new Vector3(-230f,100f,0);
			}
		}
		
		Transform topTransform = Tools.GetChildByName(telecomUIPrefabsObj.transform,"TOPAnchor");
		if(topTransform != null)
		{
			Transform topPanel = Tools.GetChildByName(topTransform,"Panel");			
			Transform topSp = Tools.GetChildByName(topPanel, "Sprite (CF_UI_F_C)");
			UISprite topSprite = topSp.gameObject.GetComponent<UISprite>();
			topSprite.spriteName = btnSpriteName;
			topSprite.MakePixelPerfect();
		}
		
		
		Transform LDAnchor = Tools.GetChildByName(telecomUIPrefabsObj.transform,"LDAnchor");
		if(LDAnchor != null)
		{
			Transform panelT = Tools.GetChildByName(LDAnchor,"Panel");
			Transform btnObj = Tools.GetChildByName(panelT,"BackBtnObj");
			Transform backButton = Tools.GetChildByName(btnObj,"backBtn");
			backButton.gameObject.transform.localScale = new Vector3(1,1,1);
			UIButtonMessage btnMsg = backButton.gameObject.GetComponent<UIButtonMessage>();
			// Points the back button's UIButtonMessage at this component, so its message is
			// delivered here instead of to the prefab's own target.
			btnMsg.target = this.gameObject;
		}
		
	}
	
	/// <summary>
	/// The screen is torn down only after the button animation ends, in ResponseOnClickTelecomback.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickTelecomBack(GameObject obj)
	{
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation,"ResponseOnClickTelecomback",this.gameObject);
	}
	/// <summary>
	/// Does nothing once the telecom screen is gone, so a repeated callback leaves the rebuilt menu
	/// alone.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude=true)]
	private void ResponseOnClickTelecomback()
	{
		Transform telecomUIObj = Tools.GetChildByName(challengeFriendsUI.transform,"TelecomCamera");
		if(telecomUIObj != null)
		{
			Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_TELECOM_UI_SHOW);
			InitUI();
			ProcessBgTitile(true);
			DestroyObject(telecomUIObj.gameObject);
		}
	}
	
	/// <summary>
	/// Input is locked before the animation and released in ResponseOnClickMore, so no other button
	/// can fire while the animation plays.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickMore(GameObject obj)
	{
		LockScreen();
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation,"ResponseOnClickMore",this.gameObject);
	}
	[System.Reflection.Obfuscation(Exclude=true)]
	private void ResponseOnClickMore()
	{
		Application.OpenURL("http://wapgame.189.cn/hd/yx?CAF=YOUR_CAF_ID");
		ReleaseLockScreen();
	}
	
	/// <summary>
	/// Same lock, animate and callback pattern as OnClickMore; the response opens the help screen,
	/// type 1.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickHelp(GameObject obj)
	{
		LockScreen();
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation,"ResponseOnClickHelp",this.gameObject);
	}
	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void ResponseOnClickHelp()
	{
		ShowTelecomUIDialog(1);
		ReleaseLockScreen();
	}
	
	/// <summary>
	/// Same pattern again; the response opens the about screen, type 2.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickAbout(GameObject obj)
	{
		LockScreen();
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation,"ResponseOnClickAbout",this.gameObject);
	}
	[System.Reflection.Obfuscation(Exclude=true)]
	private void ResponseOnClickAbout()
	{
		ShowTelecomUIDialog(2);
		ReleaseLockScreen();
	}
	
	
	//展示挑战好友的UI界面
	private void ProcessChallengeFriendsUI(bool isShowUI,bool showFlag,bool isDisplayWeiboLoginBtn)
	{
		// With isShowUI false, this only destroys an existing panel and clears its backward flag.
		// With true, it builds the CH_FriendsUI prefab as the child named Camera, which is the
		// name LockScreen, ReleaseLockScreen and the teardown branch look for. If such a child
		// already exists it returns early, leaving the existing panel's activation and rows
		// unchanged. showFlag decides whether the holder is activated and whether placeholder rows
		// are drawn, and isDisplayWeiboLoginBtn is passed on to that drawing.
		if(isShowUI)
		{
			// The backward flag is set even when the panel already exists and the method returns
			// early.
			Tools.SetBackwardEventFlag(CubeConst.BACKWARD_ChallengeFriend);
			Transform mainUIObj = Tools.GetChildByName(challengeFriendsUI.transform,"Camera");
			if(mainUIObj != null)
			{
				return;	
			}
			
			GameObject pkFriendsCameraUI = Resources.Load("publicPrefabs/CH_FriendsUI") as GameObject;
			GameObject x = Instantiate(pkFriendsCameraUI) as GameObject;
			x.name = "Camera";
			x.transform.parent = challengeFriendsUI.transform;
			x.transform.localScale = new Vector3(1,1,1);
			x.transform.localPosition = new Vector3(0,0,0);
			// SetActiveRecursively(true) turns on every child, AchievementObj included, which is
			// why that object is switched off again further down.
			challengeFriendsUI.SetActiveRecursively(showFlag);
			
			Transform SelfAnchor = Tools.GetChildByName(x.transform,"SelfAnchor");
			mySelfPanel = (Tools.GetChildByName(SelfAnchor,"Panel")).gameObject;
			
			Transform LeftAnchor = Tools.GetChildByName(x.transform,"LeftAnchor");
			friendsBarPanel = Tools.GetChildByName(LeftAnchor,"Panel").gameObject;
			
			Transform LDAnchor = Tools.GetChildByName(x.transform,"LDAnchor");
			Transform LDPanel = Tools.GetChildByName(LDAnchor,"Panel");
			Transform LDbtnObj = Tools.GetChildByName(LDPanel,"BackBtnObj");
			// The back and start buttons are pointed at this component so their messages reach its
			// handlers.
			Tools.GetChildByName(LDbtnObj,"backBtn").gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
			
			//右下角挑战按钮
			Transform RDAnchor = Tools.GetChildByName(x.transform,"RDAnchor");
			Transform RD_Panel = Tools.GetChildByName(RDAnchor,"Panel");
			Transform RD_Btn = Tools.GetChildByName(RD_Panel,"StartBtnObj");
			Tools.GetChildByName(RD_Btn,"StartBtn").gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
			
			
		
			if(showFlag)
			{
				ProcessPKFriendsUIDisplay(x,isDisplayWeiboLoginBtn);
			}
			//--添加成就显示
			Transform topAnchor = Tools.GetChildByName(x.transform,"TOPAnchor");
			Transform topPanel = Tools.GetChildByName(topAnchor,"Panel");
			// Kept so ShowAchievement can reveal it. It exists only while this panel does, and the
			// teardown branch sets the field back to null.
			achievementUIObj = Tools.GetChildByName(topPanel,"AchievementObj").gameObject;
			NGUITools.SetActive(achievementUIObj,false);
		}
		else{
			Transform mainUIObj = Tools.GetChildByName(challengeFriendsUI.transform,"Camera");
			
			if(mainUIObj != null)
			{
				achievementUIObj = null;
				Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_ChallengeFriend);
				DestroyObject(mainUIObj.gameObject);
			}
		}
	}
	
	//控制挑战好友界面中控件显示于否
	private void ProcessPKFriendsUIDisplay(GameObject PKFriendsCameraUI,bool isDisplayWeiboLoginBtn)
	{
		// Draws the panel for a player without friend data: it hides the logged-in self info,
		// shows or hides the login button, and fills Bar1 to Bar5 with random levels and scores,
		// hiding their challenge buttons. It needs mySelfPanel and friendsBarPanel to point at the
		// current prefab, which ProcessChallengeFriendsUI sets just before calling it.
		if(PKFriendsCameraUI == null)
		{
			return;	
		}
		
		if(mySelfPanel != null)
		{
			//隐藏微博头像
			Transform selfLoginGo = Tools.GetChildByName(mySelfPanel.transform,"LoginTwitterObj");
			if(selfLoginGo != null)
			{
				selfLoginGo.gameObject.SetActiveRecursively(false);	
			}
			Transform showWeiBoLoginUI = Tools.GetChildByName(mySelfPanel.transform,"NoLoginTwitterObj");
			if(showWeiBoLoginUI != null)
			{
				Transform loginGo = Tools.GetChildByName(showWeiBoLoginUI,"loginButtonObj");
				Tools.GetChildByName(loginGo,"loginButton").gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
				if(isDisplayWeiboLoginBtn)
				{
					showWeiBoLoginUI.gameObject.SetActiveRecursively(true);		
				}
				else{
					showWeiBoLoginUI.gameObject.SetActiveRecursively(false);
				}

			}
						
			//随机数据
			Transform barObj = null;
			// Placeholder scores grow with level: a base of 35000 to 40999, plus 30000 to 34999
			// for each level above 1. For level 3 that gives between 35000 + 2 x 30000 = 95000 and
			// 40999 + 2 x 34999 = 110997. Integer Random.Range excludes its upper bound, so levels
			// run from 1 to 39.
			int score = 0;
			int level = 0;
			for(int i=1;i<=5;i++)
			{
				//显示排行榜
				barObj = Tools.GetChildByName(friendsBarPanel.transform,"Bar"+(i));
				if(barObj != null)
				{
					level = UnityEngine.Random.Range(1,40);
					score = UnityEngine.Random.Range(35000,41000)+(level-1)*UnityEngine.Random.Range(30000,35000);				
					Tools.GetChildByName(barObj,"LblLevel").GetComponent<UILabel>().text = "LEVEL "+ level;
					// N0 formats the score with group separators for the current culture, for
					// example 95,000.
					Tools.GetChildByName(barObj,"LblScore").GetComponent<UILabel>().text = score.ToString("N0");
					Transform challengeBtn = Tools.GetChildByName(barObj,"ChallengeBtnObj");
					if(challengeBtn != null)
					{
						challengeBtn.gameObject.SetActiveRecursively(false);
					}
				}	
			}
		}
		
	}
	
	
	
	//登陆微博按钮事件
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickLoginTwitter(GameObject obj)
	{
		// Login is requested only after the button animation ends, in ResponseOnClickLoginTwitter.
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation,"ResponseOnClickLoginTwitter",this.gameObject);
	}
	
	/// <summary>
	/// With no network signal, the no-connection dialog appears instead of a login attempt. After a
	/// successful login, _onWeiboLogin keeps the waiting mask up and starts the friend fetch.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude=true)]
	private void ResponseOnClickLoginTwitter()
	{
		if(PluginInterface.GetNetSignal() != 0)
		{
			WaitingMaskController.ShowWaiting();
			PluginInterface.WeiBoLogin(new PluginInterface.PLUGIN_WEIBO_LOGIN_CALLBACK(_onWeiboLogin),null);
		}
		else{
			NoConnectionNetWorkNotice();	
		}
	
	}
	
	/// <summary>
	/// Dialog type 3 takes its text from the label LBL3. Mode 2 shows a single confirm button that
	/// closes the dialog, and the closeType argument has no effect in mode 2.
	/// </summary>
	private void NoConnectionNetWorkNotice()
	{
		audioSource.PlayOneShot(showDialogBoxSound);
		ShowDialog(3, 2, 1);
	}
	
	/// <summary>
	/// Status 0 is success: the waiting mask stays up while GetFriendsPicture fetches friends. Any
	/// other status just removes the mask and leaves the panel as it was.
	/// </summary>
	private void _onWeiboLogin(int status,object arg)
	{
		if (status == 0)
		{
			WaitingMaskController.ShowWaiting();
			GetFriendsPicture();
		}else{
			WaitingMaskController.HideWaiting();
		}
	}
	
	//显示点击某一个点击触发的成就
	private void ShowAchievement(int type)
	{
		// Shows an achievement's unlock animation once per save. Only type 2 maps to an id (43);
		// other types leave the id at 0, which has no display case, so nothing is shown or stored.
		// A stored record with the same id keeps it from showing again. It needs achievementUIObj,
		// and its one caller runs it after building the challenge panel.
		int achieveId = 0;
		switch(type)
		{
		case 1:
			break;
		case 2:
			achieveId = 43;
			break;
		case 3:
			break;
		}
		//取出之前解锁的成就
		XmlManager xm = new XmlManager();
		AchievementDB achievementDbObj = xm.ReadAchievementData();
		if(achievementDbObj == null)
		{
			achievementDbObj = new AchievementDB();
		}
		
		foreach(Achievement ach in achievementDbObj.achievementIdList)
		{
			if(ach.achievementId == achieveId)
			{
				return;//此成就以前解锁过,不再显示
			}
		}
		
		Debug.Log("achieve id :"+achieveId);
		Transform txtGo = null;
		switch(achieveId)
		{
		case 43:
			txtGo = Tools.GetChildByName(achievementUIObj.transform,"ButtonEnjoyOnline");
			break;
		}
		if(txtGo != null)
		{
			NGUITools.SetActive(achievementUIObj,true);	
			txtGo.animation.CrossFade("chengjiu_logo2",0.2f);
			
			//存储成就
			Achievement ach = new Achievement();	
			ach.achievementId = achieveId;
			ach.awardBackgroundId = 2;
			achievementDbObj.achievementIdList.Add(ach);
			xm.SaveAchievementData(achievementDbObj);
		}
		
	}
	
	//大关界面,统计每一个大关获得的总星数
	private void InitBigLevelStarCount()
	{
		// Writes each big level's star total as count/18, 18 being six small levels times the
		// three star icons on each button; a big level with no saved record shows 0/18.
		Transform levelUIPanelTransform = Tools.GetChildByName(bigLevelUI.transform,"LevelUIPanel");
		for(int i=1;i<=6;i++)
		{
			int starCount = GetStarCount(i);
			Transform par = Tools.GetChildByName(levelUIPanelTransform,"level"+i+"Btn");
			Tools.GetChildByName(par,"StarNumLbl").GetComponent<UILabel>().text = ""+starCount+"/18";
		}
	}
	
	//获取一个大关中的星星数
	public static int GetStarCount(int bigLeve)
	{
		// Reads the big level from storage on every call and adds up its six small levels'
		// starCount; for stars 3, 2, 0, 1, 0, 0 it returns 6. A missing record gives 0.
		BigLevel level = new XmlManager().ReadBigLevelModeDB(bigLeve);
		int count = 0;
		if(level != null)
		{
			count += level.firstLevel.starCount;
			count += level.secondLevel.starCount;
			count += level.thirdLevel.starCount;
			count += level.fourthLevel.starCount;
			count += level.fivethLevel.starCount;
			count += level.sixthLevel.starCount;
		}
		return count;
	}
	[System.Reflection.Obfuscation(Exclude=true)]
	private void ProcessBgTitile(bool showOrHideFlag)
	{
		// This method only ever hides btn91Obj, and only when CubeConst.CHANNEL_ID_FLAG is not 4;
		// showing it is left to process91Btn, which checks the plugin channel index instead.
		foreach (GameObject obj in bgTitleList)
		{
			NGUITools.SetActive(obj, showOrHideFlag);
		}
		
		if(CubeConst.CHANNEL_ID_FLAG != 4)
		{
			NGUITools.SetActive(btn91Obj, false);
		}
	}
	//91注册登陆随机控制按钮
	private void  process91Btn()
	{
		// Called once from Start, after the opening screen has been chosen.
		int channelIDIndex = PluginInterface.GetChannelIDIndex();
		if (channelIDIndex == 4)
		{
			NGUITools.SetActive(btn91Obj, true);
		}
		else {
			NGUITools.SetActive(btn91Obj, false);
		}
	}
	
	//初始化音乐
	private void InitSound()
	{
		// Applies the saved mute setting to both undersaySound, the effects source, and BgSound,
		// the music source, under the main camera; with no saved player data the volume stays 1.
		// It also stores undersaySound as audioSource for click sounds, so it must run before any
		// handler does.
		float volume = 1;
		audioSource = Tools.GetChildByName(Camera.mainCamera.transform,"undersaySound").GetComponent<AudioSource>();
		PlayerDB playerDB = new XmlManager().ReadPlayerData();
		if(playerDB != null)
		{
			if(playerDB.isOFFSound)
			{
				volume = 0;
			}
			else{
				volume = 1;
			}
		}
		Tools.GetChildByName(Camera.mainCamera.transform,"undersaySound").GetComponent<AudioSource>().volume = volume;	
		Tools.GetChildByName(Camera.mainCamera.transform,"BgSound").GetComponent<AudioSource>().volume = volume;
	}
	
	//0:静音；1取消静音
	private void PlaySound(int type)
	{
		// Type 0 mutes and type 1 unmutes, setting CubeDB.playerDB.isOFFSound to match and saving
		// it, so InitSound applies the same choice on the next load. Any other type sets volume 1
		// without touching the flag, but still saves.
		float volume = 1;
		switch(type)
		{
		case 0://mute
			CubeDB.playerDB.isOFFSound = true;
			volume = 0;
			break;
		case 1://unmute
			CubeDB.playerDB.isOFFSound = false;
			volume = 1;
			break;
		}
		Tools.GetChildByName(Camera.mainCamera.transform,"undersaySound").GetComponent<AudioSource>().volume = volume;	
		Tools.GetChildByName(Camera.mainCamera.transform,"BgSound").GetComponent<AudioSource>().volume = volume;
		
		new XmlManager().SavePlayerData(CubeDB.playerDB);
	}
	//获取微博好友(使用微博SDK)
	private void OnReceiveFriends(WeiboState state, int scoreGroup, List<JalriTo.Board.Database.UserInfo> users)
	{	
		// Rebuilds the friend cache keyed by weibo id, skipping null users and keeping the first
		// user seen for a repeated id, then asks for the friends leaderboard through
		// InitChallengeFriendUI. A null list keeps the old cache. On an expired token it resets
		// the login state and shows the panel with its login button; other failures show the panel
		// without that button.
		if (state == WeiboState.STATE_SUCCESS)
		{
			if (users != null)
			{
				CubeDB.friendsInfoDic.Clear();
				foreach (var user in users)
				{
					if (user != null && !CubeDB.friendsInfoDic.ContainsKey(user.weiboid))
					{
						CubeDB.friendsInfoDic.Add(user.weiboid,user);
					}
				}
			}
			InitChallengeFriendUI();
		} else if (state == WeiboState.STATE_WEIBO_TOKEN_OUT_OF_DATE){
			WaitingMaskController.HideWaiting();
			PluginInterface.ResetWeiboLoginStatus();
			HideMainMenu();
			ProcessChallengeFriendsUI(true,true,true);
			
		}else{
			WaitingMaskController.HideWaiting();
			HideMainMenu();
			//展示界面
			ProcessChallengeFriendsUI(true,true,false);
		}
		
	}
	
	private void GetFriendsPicture()
	{
		// Starts the friends chain: GetFriends calls OnReceiveFriends, which calls
		// InitChallengeFriendUI, whose score request is answered in onReceiveScorePage. Without
		// network or login, it only drops the waiting mask, so callers that showed the mask are
		// not left blocked.
		if(PluginInterface.GetNetSignal() != 0 && WeiboBoard.IsWeiboLogin())
		{
			WeiboBoard.GetFriends(0,true,new WEIBO_GETFRIENDS_CALLBACK(OnReceiveFriends));
		}		
		else{
			WaitingMaskController.HideWaiting();
		}
	}
	
	//获取版本信息
	private void GetVersion(int state,string version,int updateMode,string downloadAds)
	{
		// Acts only when the request succeeded (state 0) and the reported version differs from
		// Variables.VERSION; any difference counts, newer or older. It closes any open dialog and
		// keeps the download address. Mode 1 shows dialog 8, whose No button just closes it; mode
		// 2 shows dialog 9, whose No button quits, and sets CubeConst.UPDATE_GAME_FORCE_FLAG. Any
		// other mode shows nothing.
		if(state == 0 && !version.Equals(Variables.VERSION))
		{
			CloseDialog();
			downloadpath = downloadAds;
			switch (updateMode)
			{
				case 1://不更新,测试阶段
					ShowDialog(8, 1, 0);
					break;
				case 2://强制更新
					ShowDialog(9, 1, 0);
					// ShowDialog has just set BACKWARD_DialogShowed; only the forced-update dialog
					// releases it again straight away.
					Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_DialogShowed);
					CubeConst.UPDATE_GAME_FORCE_FLAG = true;
					break;
			}
		}
	}
	
	/// <summary>
	/// Setup order matters. The SD card state and the one-time version check come first; then
	/// player data, star counts and sounds are loaded, because the screen setup that follows needs
	/// audioSource and saved progress. GoBackFlag marks a return from a level: the grid of
	/// CubeConst.BigLevel opens directly and the carousel is restored to that level's layout.
	/// Otherwise the main menu appears with the buttons at their default positions.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude=true)]
	private void Start()
    {	
		PluginInterface.getSignSerialNuber();
		checkSdCardTime = Time.time;
		// When the card is not ready, the waiting mask covers the menu and Update keeps polling
		// until the card becomes ready.
		checkSdCardIsOk = PluginInterface.SDCardIsReady();
		if(!checkSdCardIsOk)
		{
			CubeConst.IS_CHECK_SD_CARD = true;
			WaitingMaskController.ShowWaiting();
		}
		else{
			CubeConst.IS_CHECK_SD_CARD = false;
		}
		
		if(!CubeConst.GetVersionFlag)
		{
			CubeConst.GetVersionFlag = true;
			updateVersionFlag = true;	
		}
		updateVersionStartTime = Time.time;
		
		//动态更新标题动画
		if(!mainMenuUITopAnime.transform.animation.isPlaying)
		{
			mainMenuUITopAnime.transform.animation.CrossFade(""+2+"",0.5f);
		}
		if(!mainMenuUIBottomAnime.transform.animation.isPlaying)
		{
			mainMenuUIBottomAnime.transform.animation.CrossFade(""+2+"",0.5f);
		}
		if(!leaderBoardBtn.animation.isPlaying)
		{
			leaderBoardBtn.transform.animation.CrossFade("Button_JiangBei_2",0.5f);	
		}
		
		CubeConst.GAME_MODE_IS_CHALLENGE_FRIENDS = false;
		CubeConst.Initialized = 1;
		
		//初始化玩家数据
		Tools.InitPlayerProp();

		//统计各个大关的的星星数
		InitBigLevelStarCount();		
		//获取及初始化声音
		InitSound();
		
		// Carousel gestures stay off on this path, because lockScreenFlag keeps its initial true
		// until GoBackBtn returns to the carousel.
		if(CubeConst.GoBackFlag)
		{
			CubeConst.GoBackFlag = false;
			//显示挑战显示界面
			backNumFlag = 1;
			ProcessChallengeFriendsUI(false,false,false);
			mainMenuUI.SetActiveRecursively(false);
			bigLevelUI.SetActiveRecursively(false);
			smallLevelUI.SetActiveRecursively(true);
			dialogBoxUI.SetActiveRecursively(false);
			ProcessBgTitile(false);
			TurnIntoSmallLevelInitUI(CubeConst.BigLevel);
			// Relies on SaveOldPos having run in LoadNewLevel before the level was entered; with
			// empty presets, btnOldPos has no entries and the buttons stay where they are.
			InitBigLevelSclae();
			leaderBoardBtn.SetActiveRecursively(false);
		}
		else{
			InitUI();
			InitLevelPosition();
		}
		
		process91Btn();
		
		// Registers onGesture for the whole screen area; onGesture itself filters the events
		// through the lock flags.
		GestureHandler.Handle(this.gameObject,UIHelper.GetScreenBound(),onGesture);
		int channelIDIndex = PluginInterface.GetChannelIDIndex();
		// Runs once per process, guarded by the static CMCC_MUSIC_Flag: channel index 0 takes its
		// mute setting from the plugin, where 0 mutes and any other value unmutes, and PlaySound
		// saves the result.
		if(channelIDIndex == 0  && !CubeConst.CMCC_MUSIC_Flag)
		{
			CubeConst.CMCC_MUSIC_Flag = true;
			//控制静音
			int temp = PluginInterface.GameMusicIsEnabledOfCMCC_Version();
			if(temp == 0)
			{
				PlaySound(0);
			}
			else{
				PlaySound(1);
			}
		}
    }
	
	//记录大关选关位置
	private void SaveOldPos()
	{
		// Fills the six preset layouts on first use and leaves them alone afterwards. LoadNewLevel
		// calls it so that a return with GoBackFlag can restore the carousel around
		// CubeConst.BigLevel.
		btnOldPos.Clear();
		Vector3 btnPos = Vector3.zero;

		if(Level1BtnOldPos.Count <= 0)
		{
			btnPos = new Vector3(0,0,0);
			Level1BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(500,0,0);
			Level1BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(1000,0,0);
			Level1BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(1500,0,0);
			Level1BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(2000,0,0);
			Level1BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(2500,0,0);
			Level1BtnOldPos.Add(btnPos);
		}
		
		if(Level2BtnOldPos.Count <= 0)
		{
			btnPos = new Vector3(-500,0,0);
			Level2BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(0,0,0);
			Level2BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(500,0,0);
			Level2BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(1000,0,0);
			Level2BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(1500,0,0);
			Level2BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(2000,0,0);
			Level2BtnOldPos.Add(btnPos);
		}
		
		if(Level3BtnOldPos.Count <= 0)
		{
			btnPos = new Vector3(-1000,0,0);
			Level3BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(-500,0,0);
			Level3BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(0,0,0);
			Level3BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(500,0,0);
			Level3BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(1000,0,0);
			Level3BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(1500,0,0);
			Level3BtnOldPos.Add(btnPos);
		}
		
		if(Level4BtnOldPos.Count <= 0)
		{
			btnPos = new Vector3(-1500,0,0);
			Level4BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(-1000,0,0);
			Level4BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(-500,0,0);
			Level4BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(0,0,0);
			Level4BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(500,0,0);
			Level4BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(1000,0,0);
			Level4BtnOldPos.Add(btnPos);
		}
		
		if(Level5BtnOldPos.Count <= 0)
		{
			btnPos = new Vector3(-2000,0,0);
			Level5BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(-1500,0,0);
			Level5BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(-1000,0,0);
			Level5BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(-500,0,0);
			Level5BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(0,0,0);
			Level5BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(500,0,0);
			Level5BtnOldPos.Add(btnPos);
		}
		
		if(Level6BtnOldPos.Count <= 0)
		{
			btnPos = new Vector3(-2500,0,0);
			Level6BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(-2000,0,0);
			Level6BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(-1500,0,0);
			Level6BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(-1000,0,0);
			Level6BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(-500,0,0);
			Level6BtnOldPos.Add(btnPos);
			
			btnPos = new Vector3(0,0,0);
			Level6BtnOldPos.Add(btnPos);
		}
	}
	/// <summary>
	/// Restores the carousel to the preset that puts the chosen big level at x = 0, scaled 0.9,
	/// with the others at 0.7. Both CubeConst.BigLevel and CubeConst.level must be positive, and a
	/// BigLevel outside 1 to 6 keeps whatever btnOldPos already held. For BigLevel 3, button 1 goes
	/// to -1000 and button 3 to 0. Each preset has six entries, so btnList must not hold more than
	/// six.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude=true)]
	//初始化大关选关位置及缩放尺寸
	private void InitBigLevelSclae()
	{
		if(CubeConst.BigLevel > 0 && CubeConst.level > 0)
		{
			
			switch(CubeConst.BigLevel)
			{
				case 1:btnOldPos = Level1BtnOldPos;break;
				case 2:btnOldPos = Level2BtnOldPos;break;
				case 3:btnOldPos = Level3BtnOldPos;break;
				case 4:btnOldPos = Level4BtnOldPos;break;
				case 5:btnOldPos = Level5BtnOldPos;break;
				case 6:btnOldPos = Level6BtnOldPos;break;
				default:break;
			}
			if(btnOldPos.Count > 0)
			{
				GameObject btnObj = null;
				int selectedIndex = CubeConst.BigLevel - 1;
				for(int i=0;i<btnList.Count;i++)
				{
					btnObj = btnList[i];
					Vector3 v = btnOldPos[i];
					btnObj.transform.localPosition = v;
					if(i == selectedIndex)
					{
						btnObj.transform.localScale = bigLevelSelectedScale;
					}
					else{
						btnObj.transform.localScale = bigLevelUnSelectedScale;	
					}
				}	
			}
		}
		
	}

	//启用,禁止大关按钮的点击
	private void EnabledBtnClick(bool isEnabled)
	{
		// Drag calls this with false so that letting go of a drag over a button does not also
		// click it, and MouseUp calls it with true. It covers each big-level button's
		// UIButtonMessage plus the unlock1 and unlockall buttons under its LockObj2 child.
		GameObject btnObj = null;
		Transform lockObj = null;
		Transform unLockObj = null;
		for(int i=0;i<btnList.Count;i++)
		{
			btnObj = btnList[i];
			UIButtonMessage btnMessage = btnObj.GetComponent<UIButtonMessage>();
			btnMessage.enabled = isEnabled;
			lockObj = Tools.GetChildByName(btnObj.transform,"LockObj2");
			if(lockObj != null)
			{
				unLockObj = Tools.GetChildByName(lockObj.transform,"unlock1");		
				if(unLockObj != null)
				{
					unLockObj.GetComponent<UIButtonMessage>().enabled = isEnabled;	
				}
				unLockObj = Tools.GetChildByName(lockObj.transform,"unlockall");
				if(unLockObj != null)
				{
					unLockObj.GetComponent<UIButtonMessage>().enabled = isEnabled;
				}
			}

		}
	}
	
	//初始化大关按钮中心位置
	private void InitLevelPosition()
	{
		// Lays the buttons out from x = 0 in steps of levelBtnGapDis; with six buttons and a gap
		// of 500 they sit at 0, 500, ..., 2500, with big level 1 at the centre.
		float disX = 0;
		GameObject btnObj = null;
		for(int i=0;i<btnList.Count;i++)
		{
			btnObj = btnList[i];
			Vector3 v = new Vector3(disX,0,0);
			btnObj.transform.localPosition = v;
			disX += levelBtnGapDis;
		}
	}
	
	//大关按钮滚动
	private void moveLevelBtn(float moveDis)
	{
		// Shifts every button by the same x offset and resets y and z to 0; a positive moveDis
		// moves the buttons right.
		GameObject btnObj = null;
		for(int i=0;i<btnList.Count;i++)
		{
			btnObj = btnList[i];
			float newX = btnObj.transform.localPosition.x+moveDis;
			Vector3 v = new Vector3(newX,0,0);
			btnObj.transform.localPosition = v;
		}
	}
	
	//处必滚动
	[System.Reflection.Obfuscation(Exclude=true)]
	private void onGesture(GestureType type, GestureStatus status)
	{
		// Ignored while LockScreen holds a saved mask or while lockScreenFlag is set. Drag moves
		// the carousel by the horizontal delta in floatArgs[0], and MouseUp starts a snap through
		// ComputeMove. Both are ignored while a snap is running, so a new drag cannot fight the
		// homing animation.
		if(LayerMaskNum > 0 || PKFriendLayerMaskNum > 0)
		{
			return;	
		}
		
		if(lockScreenFlag)
		{			
			return;	
		}
		switch(type)
		{
		case GestureType.Click:
			break;
		case GestureType.MouseUp:
			if(leftHomingFlag)
			{
				return;	
			}
			if(rightHomingFlag)
			{
				return;	
			}
			//重启按钮的点击
			EnabledBtnClick(true);
			// Restarting the step timer here keeps the first HomingMove delta from covering the
			// whole drag.
			smoothMoveStartTime = Time.time;
			ComputeMove();
			break;
		case GestureType.Drag:
			//禁用按钮的点击
			EnabledBtnClick(false);
			//根据第一个按钮点的坐标,控制拖拽的范围
			GameObject btnObj = btnList[0];
			float posX = btnObj.transform.localPosition.x;
			// Dragging is refused once the first button is beyond x = 100 or below -2700, that is,
			// 100 and 200 past the end positions 0 and -2500. The check happens before the move,
			// so one drag step can overshoot, and the snap pulls it back.
			if(posX > 100 || posX < -2700)
			{
				return;	
			}
			if(leftHomingFlag)
			{
				return;	
			}
			if(rightHomingFlag)
			{
				return;	
			}
			
			// floatArgs[0] is the horizontal delta, and its sign chooses moveDirection for the
			// next snap; the vertical value is read but not used.
			float moveDisX = status.floatArgs[0];
			float moveDisY = status.floatArgs[1];
			if(moveDisX < 0)
			{
				moveDirection = 1;
			}
			else{
				moveDirection = 2;
			}
			
			moveLevelBtn(moveDisX);
			break;
		case GestureType.WipeLeft:
			float x11 = status.floatArgs[0];
			float y11 = status.floatArgs[1];
			
			break;
		case GestureType.WipeRight:
			float x22 = status.floatArgs[0];
			float y22 = status.floatArgs[1];
			break;
		case GestureType.LongPress:
			break;
		}
	}
	//计算需要移动回位的坐标
	private void ComputeMove()
	{
		// Picks a snap target from the first button's x, where 0, -500, ..., -2500 are the rest
		// positions. Moving right mirrors the leftward rule: it goes on to the next rest point
		// unless the drag went less than 100 past the previous one. Example, moving right from
		// -1700: this lies in (-1900, -1500], so rightHomingFlag is set with length 1700 - 1500 =
		// 200, and the carousel settles at -1500, centring big level 4. An x of exactly 0 while
		// moving left sets neither flag.
		GameObject btnObj = btnList[0];
		float posX = btnObj.transform.localPosition.x;
		
		//向左
		if(moveDirection == 1)
		{			
			// Each leftward band is 400 wide toward the next point and 100 wide back toward the
			// previous one. A short drag past a point of less than 100 snaps back instead of
			// advancing.
			if(posX > 0)
			{
				leftHomingFlag = true;
				homingLength = posX;
			}
			
			else if(posX < 0 &&posX >= -100)
			{
				rightHomingFlag = true;
				homingLength = -posX;
			}
			else if(posX < -100 && posX >= -500)
			{
				leftHomingFlag = true;
				homingLength = 500 - Mathf.Abs(posX);
			}
			else if(posX < -500 && posX >= -600)
			{
				rightHomingFlag = true;
				homingLength = Mathf.Abs(posX)-500;
			}
			else if(posX < -600 && posX >= -1000)
			{
				leftHomingFlag = true;
				homingLength = 1000 - Mathf.Abs(posX);
			}
			else if(posX < -1000 && posX >= -1100)
			{
				rightHomingFlag = true;
				homingLength = Mathf.Abs(posX)-1000;
			}
			else if(posX < -1100 && posX >= -1500)
			{
				leftHomingFlag = true;
				homingLength = 1500 - Mathf.Abs(posX);
			}
			else if(posX < -1500 && posX >= -1600)
			{
				rightHomingFlag = true;
				homingLength = Mathf.Abs(posX)-1500;
			}
			else if(posX < -1600 && posX >= -2000)
			{
				leftHomingFlag = true;
				homingLength = 2000 - Mathf.Abs(posX);
			}
			else if(posX < -2000 && posX >= -2100)
			{
				rightHomingFlag = true;
				homingLength = Mathf.Abs(posX)-2000;
			}
			else if(posX < -2100 && posX >= -2500)
			{
				leftHomingFlag = true;
				homingLength = 2500 - Mathf.Abs(posX);
			}
			else if(posX < -2500)
			{
				rightHomingFlag = true;
				homingLength = Mathf.Abs(posX)-2500;
			}	
		}
		//向右
		else{
			
			if(posX > -2500 && posX <= -2400)
			{
				leftHomingFlag = true;
				homingLength = 2500 - Mathf.Abs(posX);
			}
			else if(posX > -2400 && posX <= -2000)
			{
				rightHomingFlag = true;
				homingLength = Mathf.Abs(posX)-2000;
			}
			else if(posX > -2000 && posX <= -1900)
			{
				leftHomingFlag = true;
				homingLength = 2000 - Mathf.Abs(posX);
			}
			else if(posX > -1900 && posX <= -1500)
			{
				rightHomingFlag = true;
				homingLength = Mathf.Abs(posX)-1500;
			}
			else if(posX > -1500 && posX <= -1400)
			{
				leftHomingFlag = true;
				homingLength = 1500 - Mathf.Abs(posX);
			}
			else if(posX > -1400 && posX <= -1000)
			{
				rightHomingFlag = true;
				homingLength = Mathf.Abs(posX)-1000;
			}
			else if(posX > -1000 && posX <= -900)
			{
				leftHomingFlag = true;
				homingLength = 1000 - Mathf.Abs(posX);
			}
			else if(posX > -900 && posX <= -500)
			{
				rightHomingFlag = true;
				homingLength = Mathf.Abs(posX)-500;
			}
			else if(posX > -500 && posX <= -400)
			{
				leftHomingFlag = true;
				homingLength = 500 - Mathf.Abs(posX);
			}
			else if(posX > -400 && posX <= 0)
			{
				rightHomingFlag = true;
				homingLength = Mathf.Abs(posX);
			}
			else if(posX > 0)
			{
				leftHomingFlag = true;
				homingLength = Mathf.Abs(posX);
			}
			else if(posX < -2500)
			{
				rightHomingFlag = true;
				homingLength = Mathf.Abs(posX)-2500;
			}	
		}
		
		
		// Keeps the flags exclusive: if both were set, right wins, because the first check clears
		// left before the second one runs.
		if(rightHomingFlag)
		{
			leftHomingFlag = false;
		}
		if(leftHomingFlag)
		{
			rightHomingFlag = false;	
		}
		
	}
	//停止滚动时(黄色)放大回位
	private void ZoomInBtn()
	{
		// Runs after a snap. For the button now within (-100, 100] of centre, it shows the unlock
		// hint label when that big level has no saved record and hides it otherwise.
		XmlManager xm = new XmlManager();
		GameObject btnObj = null;
		for(int i=0;i<btnList.Count;i++)
		{
			btnObj = btnList[i];
			float posX = btnObj.transform.localPosition.x;
			if(posX > -100&& posX <= 100)
			{
				int btnObjNum = i+1;
				BigLevel bl = xm.ReadBigLevelModeDB(btnObjNum);
				if(bl == null)
				{
					NGUITools.SetActive(unlocktitileLbl.gameObject,true);
				}
				else{
					NGUITools.SetActive(unlocktitileLbl.gameObject, false);
				}
			}
		}
	}
	
	//滚动过程中,大关按钮缩放比例变化
	private void autoScaleLevelBtn()
	{
		// Scale falls linearly with the button's screen distance from the centre: 0.9 - 0.2 x
		// distance / (width / 2). On a 960-pixel-wide screen, a button 240 pixels off centre gets
		// 0.9 - 0.2 x 0.5 = 0.8, and one 480 pixels off gets 0.7. The centre point has z = 1 while
		// WorldToScreenPoint returns depth in z, so any depth difference also counts toward the
		// distance.
		GameObject btnObj = null;
		Vector3 centerPos = new Vector3(Screen.width*0.5f,Screen.height*0.5f,1f);
		for(int i=0;i<btnList.Count;i++)
		{
			btnObj = btnList[i];
			if(btnObj != null)
			{
				float posX = btnObj.transform.localPosition.x;
				Vector3 screenPos = uiCameraObj.camera.WorldToScreenPoint(btnObj.transform.position);
				Vector3 newScale = bigLevelSelectedScale - (bigLevelSelectedScale - bigLevelUnSelectedScale)*(Vector3.Distance(screenPos,centerPos)/(Screen.width*0.5f));
				// The z scale is forced to 1, so only x and y follow the computed value.
				btnObj.transform.localScale = new Vector3(newScale.x,newScale.y,1);
			}
		}
	}
	
	/// <summary>
	/// Each frame this polls the SD card, sends the delayed version request, rescales the carousel
	/// whether or not it is visible, clears the logo star effect every 5 seconds and restarts idle
	/// title animations. The homing step runs only while the carousel is unlocked; once HomingMove
	/// reports completion, ZoomInBtn updates the unlock hint and the flag is cleared.
	/// </summary>
	private void Update()
	{
		if(checkSdCardIsOk == false)
		{
			float diffTime = Time.time - checkSdCardTime;
			if(diffTime > 0.5f)
			{
				checkSdCardIsOk = PluginInterface.SDCardIsReady();
				if(checkSdCardIsOk == true)
				{
					CubeConst.IS_CHECK_SD_CARD = false;
					WaitingMaskController.HideWaiting();
				}
				checkSdCardTime = Time.time;
			}
		}
		if(updateVersionFlag)
		{
			float diff = Time.time - updateVersionStartTime;
			if(diff > 3f)
			{
				updateVersionFlag = false;
				// The user-action record and the version request go out together, once per
				// process, 3 seconds after Start.
				WeiboBoard.RecordsUserAction(null);
				WeiboBoard.GetNewVersion(new GET_VERSION(GetVersion));
			}
		}
		
		//更新大关按钮缩放
		autoScaleLevelBtn();
		
		//logo上星星特效
		float effectStopTime = Time.time - logoEffectTime;
		if(effectStopTime > 5)
		{
			// XingXingEffectObj is found by name and destroyed if present, so the effect is gone
			// within about 5 seconds of InitUI or the previous check.
			GameObject obj = GameObject.Find("XingXingEffectObj");
			if(obj != null)
			{
				DestroyObject(obj);
			}
			logoEffectTime = Time.time;
		}
		
		//动态更新标题动画
		if(!mainMenuUITopAnime.transform.animation.isPlaying)
		{
			mainMenuUITopAnime.transform.animation.CrossFade(""+2+"",0.5f);
		}
		if(!mainMenuUIBottomAnime.transform.animation.isPlaying)
		{
			mainMenuUIBottomAnime.transform.animation.CrossFade(""+2+"",0.5f);
		}
		if(!leaderBoardBtn.animation.isPlaying)
		{
			leaderBoardBtn.transform.animation.CrossFade("Button_JiangBei_2",0.5f);	
		}
		if(lockScreenFlag)
		{
			return;	
		}
		
		//滚动惯性回拉
		if(leftHomingFlag)
		{
			bool ret = HomingMove(true);
			if(ret)
			{
				ZoomInBtn();
				leftHomingFlag = false;
			}
		}
		if(rightHomingFlag)
		{
			bool ret = HomingMove(false);
			if(ret)
			{
				ZoomInBtn();
				rightHomingFlag = false;
			}
		}
	}
	
	/// <summary>
	/// Moves the carousel by a share of the remaining distance proportional to frame time,
	/// homingLength x dt / 0.1, so the snap slows down as it closes in. Example: with 200 left and
	/// a 0.02 s frame it moves 40, leaving 160. When the remainder drops to 1 or less, the last
	/// step moves the whole distance that was left before that step, so the carousel lands exactly
	/// on the rest point and true is returned. isLeft moves toward negative x.
	/// </summary>
	private bool HomingMove(bool isLeft)
	{
		bool isHomingOver = false;
		
		//speed(s/px)
		float moveSpeed = homingLength/0.1f;
		float diTime = Time.time - smoothMoveStartTime;
		float moveDis = moveSpeed*diTime;
		homingLength -= moveDis;
		
		//到达目标
		if( Mathf.Abs(homingLength) <= 1)
		{
			homingLength +=moveDis;
			moveDis = homingLength;
			homingLength = 0;
			isHomingOver = true;
		}
		
		//移动
		if(isLeft)
		{
			moveLevelBtn(-moveDis);
		}
		else{
			moveLevelBtn(moveDis);
		}
		
		// The timestamp is taken after the move, so the next delta covers only one frame.
		smoothMoveStartTime = Time.time;
		return isHomingOver;
	}
	
	//将大关选关UI 转换为 小关选关UI
	private void TurnIntoSmallLevelInitUI(int level)
	{
		// Draws the small-level grid for big level `level` from storage. All buttons are first
		// cleared of stars and scores. With a saved record, each small level whose smallLevel is 0
		// or less gets the locked sprite, and each other one gets the open sprite, its stars and
		// any positive score. Without a record, only the first button is opened, and only when
		// CubeConst.BigLevel and CubeConst.level are both 1.
		NGUITools.SetActive(unlocktitileLbl, false);
		//打开的小关选关界面初始化
		BigLevel bl = new XmlManager().ReadBigLevelModeDB(level);
		//默认恢复状态
		for(int i=0;i<smallBtnList.Count;i++)
		{
			GameObject obj = smallBtnList[i];
			Transform starObj = Tools.GetChildByName(obj.transform,"StarCountObj");
			starObj.gameObject.SetActiveRecursively(false);
			Transform scoreLbl = Tools.GetChildByName(obj.transform,"ScoreLbl");
			scoreLbl.GetComponent<UILabel>().text = "";
		}
		if(bl != null)
		{	
			Dictionary<int ,SmallLevel>temp = new Dictionary<int, SmallLevel>();
			temp.Add(1,bl.firstLevel);
			temp.Add(2,bl.secondLevel);
			temp.Add(3,bl.thirdLevel);
			temp.Add(4,bl.fourthLevel);
			temp.Add(5,bl.fivethLevel);
			temp.Add(6,bl.sixthLevel);
			
			foreach (KeyValuePair<int,SmallLevel> kv in temp)
			{
				GameObject obj = smallBtnList[kv.Key -1];
				Transform background = Tools.GetChildByName(obj.transform,"Background");
				if(kv.Value.smallLevel <= 0)
				{
					background.GetComponent<UISlicedSprite>().spriteName = "select_stage_locked";
				}
				else{
					Transform starObj = Tools.GetChildByName(obj.transform,"StarCountObj");
					Transform s1 = Tools.GetChildByName(starObj.transform,"Star1");
					Transform s2 = Tools.GetChildByName(starObj.transform,"Star2");
					Transform s3 = Tools.GetChildByName(starObj.transform,"Star3");
					background.GetComponent<UISlicedSprite>().spriteName = "select_stage_star0";
					
					//initStar
					int starCount = kv.Value.starCount;
					starObj.gameObject.SetActiveRecursively(true);
					// Star icons follow the count: 0 hides the group, 1 and 2 show that many
					// stars, and 3 leaves all of them shown; any other value leaves the group
					// fully active.
					switch (starCount)
					{
					case 0:
						starObj.gameObject.SetActiveRecursively(false);
						break;
					case 1:
						s1.gameObject.SetActiveRecursively(true);
						s2.gameObject.SetActiveRecursively(false);
						s3.gameObject.SetActiveRecursively(false);
						break;
					case 2:
						s1.gameObject.SetActiveRecursively(true);
						s2.gameObject.SetActiveRecursively(true);
						s3.gameObject.SetActiveRecursively(false);
						break;
					case 3:
						starObj.gameObject.SetActiveRecursively(true);
						break;
					}
					
					if(kv.Value.score > 0)
					{
						Transform scoreLbl = Tools.GetChildByName(obj.transform,"ScoreLbl");
						scoreLbl.GetComponent<UILabel>().text = ""+kv.Value.score+"";
					}
					
				}
			}
		}
		else{
			Debug.Log("++++++++++++++++++++++++++++++++++++++++++++");
			if(CubeConst.BigLevel == 1 && CubeConst.level == 1)
			{
				GameObject obj = smallBtnList[0];
				Transform background = Tools.GetChildByName(obj.transform,"Background");
				background.GetComponent<UISlicedSprite>().spriteName = "select_stage_star0";
			}
			
		}
	}
	
	//选择大关后,界面转换状态
	private void checkedBiglevelInitUI(int level)
	{
		// Switches from the carousel to the grid of `level`, stores the level in
		// CubeConst.BigLevel for later level loading, and sets backNumFlag to 1 so back returns to
		// the carousel. Setting lockScreenFlag stops carousel gestures and snapping while the grid
		// is shown.
		lockScreenFlag = true;
		CubeConst.BigLevel = level;
		bigLevelUI.SetActiveRecursively(false);
		smallLevelUI.SetActiveRecursively(true);
		leaderBoardBtn.SetActiveRecursively(false);
		//初始化小关星星个数与分数
		TurnIntoSmallLevelInitUI(level);
		backNumFlag = 1;
		Tools.SetBackwardEventFlag(CubeConst.BACKWARD_SelectSmallLevel);
	}
	//选关大关按钮点击事件动画
	private IEnumerator ProcessBigLevelBtnEvent(int level,GameObject btnObj)
	{
		// Pops the button to 1.2 over 0.1 s, shrinks it to 0.9 over 0.08 s, and switches screens
		// 0.15 s later, so the bounce finishes before the carousel is hidden.
		TweenScale.Begin (btnObj,0.1f,new Vector3 (1.2f, 1.2f, 1.2f)).method = UITweener.Method.Linear;
		yield return new WaitForSeconds(0.1f);
		TweenScale.Begin (btnObj,0.08f,new Vector3 (0.9f, 0.9f, 0.9f)).method = UITweener.Method.Linear;
		yield return new WaitForSeconds(0.15f);
		checkedBiglevelInitUI(level);
	}
	
	//点击尚未解锁的大关
	private void ProcessClickLockedBigLevel()
	{
		audioSource.PlayOneShot(noSameColorSound);
	}
	
	//选关模式按钮事件
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickLevel1(GameObject obj)
	{
		// Big level 1 has no lock check; InitUI creates its record whenever it is missing.
		audioSource.PlayOneShot(clickBtnSound);//声音是直接执行有声音，动画执行没有声音
		//缩放动画
		StartCoroutine(ProcessBigLevelBtnEvent(1,obj));		
	}
	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickLevel2(GameObject obj)
	{
		// secondBL is the record ShowBigLevelUI read when the carousel was last shown; null means
		// locked, and the click only plays the refusal sound. Levels 3 to 6 below follow the same
		// rule with their own fields.
		if(secondBL == null)
		{
			ProcessClickLockedBigLevel();
			return;
		}
		audioSource.PlayOneShot(clickBtnSound);
		//缩放动画
		StartCoroutine(ProcessBigLevelBtnEvent(2,obj));
	}
	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickLevel3(GameObject obj)
	{
		if(thirdBL == null)
		{
			ProcessClickLockedBigLevel();
			return;
		}
		audioSource.PlayOneShot(clickBtnSound);
		//缩放动画
		StartCoroutine(ProcessBigLevelBtnEvent(3,obj));
	}
	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickLevel4(GameObject obj)
	{
		if(fourthBL == null)
		{
			ProcessClickLockedBigLevel();
			return;
		}
		audioSource.PlayOneShot(clickBtnSound);
		//缩放动画
		StartCoroutine(ProcessBigLevelBtnEvent(4,obj));
	}
	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickLevel5(GameObject obj)
	{
		if(fivethBL == null)
		{
			ProcessClickLockedBigLevel();
			return;
		}
		audioSource.PlayOneShot(clickBtnSound);
		//缩放动画
		StartCoroutine(ProcessBigLevelBtnEvent(5,obj));
	}
	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickLevel6(GameObject obj)
	{
		if(sixthBL == null)
		{
			ProcessClickLockedBigLevel();
			return;
		}
		audioSource.PlayOneShot(clickBtnSound);
		//缩放动画
		StartCoroutine(ProcessBigLevelBtnEvent(6,obj));
	}
		
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickGoBack(GameObject obj)
	{
		// Input stays locked through the animation; GoBackBtn releases it after navigating.
		LockScreen();
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation,"ResponseClickGoBackAfterAnima",this.gameObject);
	}
	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void ResponseClickGoBackAfterAnima()
	{
		GoBackBtn();
	}
	
	//关卡按钮返回事件
	[System.Reflection.Obfuscation(Exclude=true)]
	private void GoBackBtn()
	{
		
		// Steps back one screen according to backNumFlag. 0 returns to the main menu with the
		// carousel reset to its default layout; 1 returns from the grid to the carousel and
		// re-enables gestures; 2 redraws the grid for CubeConst.BigLevel. Every branch clears
		// CubeConst.GoBackFlag and releases the input lock.
		audioSource.PlayOneShot(clickBtnSound);
		//从大关选关按钮返回主界面
		if(backNumFlag == 0)
		{
			leaderBoardBtn.SetActiveRecursively(true);
			InitUI();
			ProcessBgTitile(true);
			lockScreenFlag = true;
			InitLevelPosition();
			Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_SelectBigLevel);
		}
		//从小关选关按钮返回大关选关按钮
		else if(backNumFlag == 1)
		{
			ShowBigLevelUI();
			smallLevelUI.SetActiveRecursively(false);
			mainMenuUI.SetActiveRecursively(false);
			dialogBoxUI.SetActiveRecursively(false);
			backNumFlag = 0;
			lockScreenFlag = false;
			NGUITools.SetActive(unlocktitileLbl.gameObject,false);
			Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_SelectSmallLevel);
		}
		else if(backNumFlag == 2)
		{
			bigLevelUI.SetActiveRecursively(false);
			smallLevelUI.SetActiveRecursively(true);
			mainMenuUI.SetActiveRecursively(false);
			dialogBoxUI.SetActiveRecursively(false);
			backNumFlag = 1;
			TurnIntoSmallLevelInitUI(CubeConst.BigLevel);
			lockScreenFlag = true;
		}
		
		CubeConst.GoBackFlag = false;
		ReleaseLockScreen();
	}
	
	
	//点击小关选关界面中某一个关卡按钮,其做法之前核对完成
	private void ProcessSmallLevelBtnEvent(int level,int score,int gameMode)
	{
		
		// Opens small level `level` of CubeConst.BigLevel when its saved smallLevel is positive,
		// loading the game scene with the given score and game mode. For a locked level, it checks
		// instead whether the whole big level has been bought, and shows the pay dialog if not,
		// tagging it with the arg smallN so that a successful payment opens that big level's grid.
		// If the purchase is already recorded, the lock is simply released.
		bool isSmalllLocked = false;
		BigLevel bl = new XmlManager().ReadBigLevelModeDB(CubeConst.BigLevel);
		switch(level)
		{
			case 1:
				if(bl.firstLevel.smallLevel <= 0)
				{
				 	isSmalllLocked = true;
				}
				break;
			case 2:
				if(bl.secondLevel.smallLevel <= 0)
				{
				 	isSmalllLocked = true;
				}
				break;
			case 3:
				if(bl.thirdLevel.smallLevel <= 0)
				{
				  	isSmalllLocked = true;
				}
				break;
			case 4:
				if(bl.fourthLevel.smallLevel <= 0)
				{
					isSmalllLocked = true;
				}
				break;
			case 5:
				if(bl.fivethLevel.smallLevel <= 0)
				{
					isSmalllLocked = true;
				}
				break;
			case 6:
				if(bl.sixthLevel.smallLevel <= 0)
				{
					isSmalllLocked = true;
				}
				break;
		}
		
	
		if(!isSmalllLocked)//没有上锁
		{
			//记录从选择关卡进入游戏界面backward标识
			Tools.SetBackwardEventFlag(CubeConst.BACKWARD_BACK_SelectLevel);
			
			//数据保存
			LoadNewLevel(level,score,gameMode);
		}
		else{//上锁
			//付款治入
			bool flag = false;
			// Pay types are 9 for big level 1 and 4 to 8 for big levels 2 to 6; big level 3, for
			// example, checks IsUnlockGame(1,5) and tags the dialog small3. The pay dialog path
			// returns without releasing the lock; ShowPayDialog locks input again, and
			// ClosePayDialog releases it.
			switch(CubeConst.BigLevel)
			{
			case 1:
				flag = Tools.IsUnlockGame(1,9);
				if(!flag)
				{
					ShowPayDialog(1,CubeConst.CHANNEL_ID_FLAG,9,0,"small1");
					return;
				}
				break;	
			case 2:
				flag = Tools.IsUnlockGame(1,4);
				if(!flag)
				{
					ShowPayDialog(1,CubeConst.CHANNEL_ID_FLAG,4,0,"small2");
					return;
				}
				break;
			case 3:
				flag = Tools.IsUnlockGame(1,5);
				if(!flag)
				{
					ShowPayDialog(1,CubeConst.CHANNEL_ID_FLAG,5,0,"small3");
					return;
				}
				break;
			case 4:
				flag = Tools.IsUnlockGame(1,6);
				if(!flag)
				{
					ShowPayDialog(1,CubeConst.CHANNEL_ID_FLAG,6,0,"small4");
					return;
				}
				break;
			case 5:
				flag = Tools.IsUnlockGame(1,7);
				if(!flag)
				{
					ShowPayDialog(1,CubeConst.CHANNEL_ID_FLAG,7,0,"small5");
					return;
				}
				break;
			case 6:
				flag = Tools.IsUnlockGame(1,8);
				if(!flag)
				{
					ShowPayDialog(1,CubeConst.CHANNEL_ID_FLAG,8,0,"small6");
					return;
				}
				break;
			}		
		}
		ReleaseLockScreen();
	}
	
	//播放不同的声音提示
	private void PlayBtnSound(GameObject btnObj)
	{
		// Picks the sound from the button's Background sprite name as TurnIntoSmallLevelInitUI
		// drew it, so a name containing locked plays the refusal sound. The click still goes on to
		// ProcessSmallLevelBtnEvent, which decides separately from storage.
		Transform background = Tools.GetChildByName(btnObj.transform,"Background");
		
		string spriteName = background.gameObject.GetComponent<UISlicedSprite>().spriteName;
		if(!spriteName.Contains("locked"))
		{
			audioSource.PlayOneShot(clickBtnSound);
		}
		else{
			audioSource.PlayOneShot(noSameColorSound);	
		}
	}
	
	//小关选关按钮事件
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickSmallLevel1(GameObject obj)
	{
		// Input stays locked until the response path releases it or the scene changes.
		LockScreen();
		PlayBtnSound(obj);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation,"ResponseClickSmallLevel1",this.gameObject);
	}
	
	/// <summary>
	/// In big level 1, the first small level first opens the tutorial prompt, dialog type 2. Both
	/// answers end in ProcessSmallLevelBtnEvent(1,0,1), with
	/// CubeConst.NOVICEGUIDE_IS_PLAY_LEVEL_MODE set to true for Yes and false for No.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude=true)]
	private void ResponseClickSmallLevel1()
	{
		if(CubeConst.BigLevel == 1)
		{
			ShowDialog(2, 1, 1);
		}
		else{
			ProcessSmallLevelBtnEvent(1,0,1);
		}
	}
	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickSmallLevel2(GameObject obj)
	{
		LockScreen();
		PlayBtnSound(obj);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation,"ResponseClickSmallLevel2",this.gameObject);
	}
	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void ResponseClickSmallLevel2()
	{
		// Small levels 2 to 6 go straight to ProcessSmallLevelBtnEvent in game mode 1 with score
		// 0.
		ProcessSmallLevelBtnEvent(2,0,1);
	}
	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickSmallLevel3(GameObject obj)
	{
		LockScreen();
		PlayBtnSound(obj);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation,"ResponseClickSmallLevel3",this.gameObject);
	}
	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void ResponseClickSmallLevel3()
	{
		ProcessSmallLevelBtnEvent(3,0,1);
	}
	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickSmallLevel4(GameObject obj)
	{
		LockScreen();
		PlayBtnSound(obj);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation,"ResponseClickSmallLevel4",this.gameObject);
	}
	[System.Reflection.Obfuscation(Exclude=true)]
	private void ResponseClickSmallLevel4()
	{
		ProcessSmallLevelBtnEvent(4,0,1);
	}
	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickSmallLevel5(GameObject obj)
	{
		LockScreen();
		PlayBtnSound(obj);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation,"ResponseClickSmallLevel5",this.gameObject);
	}
	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void ResponseClickSmallLevel5()
	{
		ProcessSmallLevelBtnEvent(5,0,1);
	}
	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickSmallLevel6(GameObject obj)
	{
		LockScreen();
		PlayBtnSound(obj);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation,"ResponseClickSmallLevel6",this.gameObject);
	}
	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void ResponseClickSmallLevel6()
	{
		ProcessSmallLevelBtnEvent(6,0,1);
	}
	
	//挑战模式按钮点击事件
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickChallenge(GameObject obj)
	{
		LockScreen();
		ClickChallenge();
	}
	
	private void ClickChallenge()
	{
		// A saved challenge run with lastLevel above 0 opens dialog type 1, which offers to
		// continue or start a new game. Otherwise the challenge starts fresh: channel index 0
		// loads level 1 in game mode 2 straight away, while other channels go through the friends
		// leaderboard if logged in with network, or else show the panel with its login button.
		// PayForGameCallBack also runs this after a challenge purchase.
		XmlManager  xmlMangerObj = new XmlManager();
		dareDBObj = xmlMangerObj.ReadDareModeDB();
		int channelIndex = PluginInterface.GetChannelIDIndex();
		if(dareDBObj != null && dareDBObj.lastLevel >0)
		{
			//弹层，继续游戏还是开启新游戏
			audioSource.PlayOneShot(showDialogBoxSound);
			ShowDialog(1, 1, 1);
		}
		else{
			CubeConst.GAME_MODE_CHALLENGE_IS_CONTINUE = false;
			audioSource.PlayOneShot(clickBtnSound);
			if(channelIndex == 0)
			{
				//进入游戏
				LoadNewLevel(1,0,2);
				ReleaseLockScreen();
			}
			else{
				//查询微博接口
				if(WeiboBoard.IsWeiboLogin() && PluginInterface.GetNetSignal() != 0)
				{
					WaitingMaskController.ShowWaiting();
					GetFriendsPicture();					
				}
				else{
					HideMainMenu();
					ProcessChallengeFriendsUI(true,true,true);
				}
			}
		}
	}
	
	//退出挑战
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickCancelBtn(GameObject obj)
	{
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation,"LengthenCancelBtnEvent",this.gameObject);
	}
	/// <summary>
	/// Shared close action for the cancel, confirm and several No buttons; CloseDialog also
	/// releases the input lock and hides the waiting mask.
	/// </summary>
	private void LengthenCancelBtnEvent()
	{
		CloseDialog();	
	}
	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickContinueGame(GameObject obj)
	{
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation,"LengthenContinueGameEvent",this.gameObject);
	}
	
	/// <summary>
	/// Resumes the saved run at the level after lastLevel, carrying lastScore over; lastLevel 4 and
	/// lastScore 12000, for example, start level 5 at 12000. If the saved level was passed, has
	/// reached CHALLENGE_PAY_LEVEL_LIMIT and challenge mode is not bought, the pay dialog for pay
	/// type 10 opens instead. After a successful payment, PayForGameCallBack runs ClickChallenge,
	/// which offers the dialog again. Relies on dareDBObj as loaded by ClickChallenge.
	/// </summary>
	private void LengthenContinueGameEvent()
	{
		CubeConst.GAME_MODE_CHALLENGE_IS_CONTINUE = true;
		//强制继续
		CubeConst.GAME_MODE_CHALLENGE_TEMP_CONTINUE = true;
		int level = (dareDBObj.lastLevel)+1;
		int score = dareDBObj.lastScore;
		CloseDialog();
		bool isUnlockDareMode = Tools.IsUnlockDareMode();
		if(dareDBObj.isPassLevel && dareDBObj.lastLevel >= CubeConst.CHALLENGE_PAY_LEVEL_LIMIT && !isUnlockDareMode)
		{
			ShowPayDialog(2,CubeConst.CHANNEL_ID_FLAG,10,0,null);
		}
		else{
			LoadNewLevel(level,score,2);
		}
		
	}
	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickPlayNewChallenge(GameObject obj)
	{
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation,"LengthenPlayNewChallengeEvent",this.gameObject);
	}
	
	/// <summary>
	/// Resets the saved run to level 0 and score 0 and saves it, so ClickChallenge will not offer
	/// to continue again, then starts the same way as a fresh challenge.
	/// </summary>
	private void LengthenPlayNewChallengeEvent()
	{
		CubeConst.GAME_MODE_CHALLENGE_TEMP_CONTINUE = false;
		CubeConst.GAME_MODE_CHALLENGE_IS_CONTINUE = false;
		//DB
		XmlManager xmlMangerObj = new XmlManager();
		dareDBObj.lastLevel = 0;
		dareDBObj.lastScore = 0;
		xmlMangerObj.SaveDareModeDB(dareDBObj);
		
		CloseDialog();
		int channelIndex = PluginInterface.GetChannelIDIndex();
		if(channelIndex == 0)
		{
			//进入游戏
			LoadNewLevel(1,0,2);
		}
		else{
			//查询微博接口
			if(WeiboBoard.IsWeiboLogin() && PluginInterface.GetNetSignal() != 0)
			{
				WaitingMaskController.ShowWaiting();
				GetFriendsPicture();					
			}
			else{
				HideMainMenu();
				ProcessChallengeFriendsUI(true,true,true);
			}
		}
	}
	
	//隐藏主界面
	private void HideMainMenu()
	{
		// Hides the main menu parts, the grid and the dialog, but not bigLevelUI or the challenge
		// panel; callers handle those.
		NGUITools.SetActive(telecomUI, false);
		leaderBoardBtn.SetActiveRecursively(false);
		mainMenuUI.SetActiveRecursively(false);
		smallLevelUI.SetActiveRecursively(false);
		dialogBoxUI.SetActiveRecursively(false);
		ProcessBgTitile(false);
	}
	
	//处理回调
	private void onReceiveScorePage(WeiboState state, BoardType type, int scoreGroup, int pageSize, int page,
			int pageCount, List<RecordInfo> records)
	{
		// Fills the challenge panel from a friends-only score page. The player's own record goes
		// to the self panel and ends the scan; other records are collected into recordsList, up to
		// five. With fewer than five and an earlier page available, it requests page - 1 and
		// returns, so the list grows across callbacks until five are found or page 1 is reached.
		// Rows then take friend data from CubeDB.friendsInfoDic, leftover rows get default names
		// and avatars, and the panel is shown and unlocked, and the achievement check runs.
		// Failure states are handled as in OnReceiveFriends.
		if (state == WeiboState.STATE_SUCCESS)
		{
			
			if (records != null)
			{
				HideMainMenu();
				// Runs on every page callback; after the first, it finds the existing Camera child
				// and returns early, so rows already drawn stay as they are.
				ProcessChallengeFriendsUI(true,false,false);
				//从微博获取分数榜后，将其填充到分数榜面板的过程中，取最靠前的5名游戏玩家好友（有好友信息的前5名
				for (int i = 0; i < records.Count; i++)
				{
					RecordInfo rd = records[i];
					if(rd.id == WeiboBoard.GetWeiboId())
					{
						ShowTwitterInfo showTwitter = mySelfPanel.GetComponent<ShowTwitterInfo>();
						showTwitter.user = WeiboBoard.GetUserInfo();
						// A positive locally saved challenge best replaces the server high score
						// shown for the player, with the level taken from lastLevelStr, or 1 when
						// that string is empty.
						if(CubeDB.dareModeDBObj.lastTopScore > 0)
						{
							showTwitter.user.highscore = CubeDB.dareModeDBObj.lastTopScore;
							if(CubeDB.dareModeDBObj.lastLevelStr != string.Empty)
							{
								showTwitter.user.i_extra_0 = int.Parse(CubeDB.dareModeDBObj.lastLevelStr);									
							}
							else{
								showTwitter.user.i_extra_0 = 1;
							}

						}
						showTwitter.UpdateInfo();
						break;
					}
					else
					{
						if (recordsList.Count < 5)
						{
							recordsList.Add(rd);
						}
						else
						{
							break;
						}
					}
				}
				
				//客户端自动加载更多素材
				if (recordsList.Count < 5 && page > 1)
				{
					// recordsList keeps what earlier pages gathered; each further request asks for
					// the page before the one just received.
					WeiboBoard.GetScorePage(BoardType.FRIEND_ONLY, 0, page - 1, true, onReceiveScorePage);
					return;
				}
								
				RecordInfo rinfo = null;
				UserInfo user = null;
				for(int index=0;index < recordsList.Count ;index++)
				{
					rinfo =recordsList[index];
					if(rinfo != null)
					{
						user = null;
						// A record with no entry in the friend cache leaves its bar as the prefab
						// had it; the default fill below starts after recordsList.Count, so it
						// does not reach that bar either.
						CubeDB.friendsInfoDic.TryGetValue(rinfo.id,out user);
						
						if(user != null)
						{
							Transform obj = Tools.GetChildByName(friendsBarPanel.transform,"Bar"+(index+1));
							if(obj != null)
							{
								//显示用户排行榜
								ShowTwitterInfo temp = obj.gameObject.GetComponent<ShowTwitterInfo>();
								if(temp != null)
								{
									temp.user = user;
									temp.UpdateInfo(); 
								}
								
								Transform challengeBtn = Tools.GetChildByName(obj,"ChallengeBtnObj");					
								Transform subBtn = Tools.GetChildByName(challengeBtn,"ChallengeBtn");
								// BtnAppendInfo carries the friend's name and high score to
								// PlayChallengeMode when this challenge button is pressed.
								BtnAppendInfo temp2 = subBtn.GetComponent<BtnAppendInfo>();
								if(temp2 != null)
								{
									temp2.appendName = user.name;
									temp2.score = user.highscore;
								}
								subBtn.gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
							}								
						}					
					}
				}
				
		
				if (recordsList.Count < 5)
				{
					//不足5人则用默认数据填充
					int defaultCount = 5 - recordsList.Count;
					// Avatar indices are taken from the front of randomList, one per filled row,
					// and the same index picks the name from friendsDefaultNameList.
					List<int> randomList = Tools.GetNoRepeatRandom(defaultCount,friendsDefaultMtPhotoList.Count);
					
					int randIndex = recordsList.Count;
					Transform obj = null;
					for (int i=randIndex; i <5;i++)
					{
						obj = Tools.GetChildByName(friendsBarPanel.transform,"Bar"+(i+1));
						if(obj != null)
						{
							Transform photoT = Tools.GetChildByName(obj,"photo");						
							int randNum = randomList[0];
							string photoName = friendsDefaultNameList[randNum];
							Tools.GetChildByName(obj,"LblName").GetComponent<UILabel>().text = photoName;
							//挑战分数与关卡保持一致	
							int topScore = 0;
							int topLevel = 0;
							UserInfo uInfo = WeiboBoard.GetUserInfo();
							if(uInfo != null)
							{
								// Default rows are placed just above the player: a score from
								// highscore + 10 to highscore + 10009, and a level from i_extra_0
								// to i_extra_0 + 3, or from 1 when that is 0. For highscore 50000
								// and level 7, that gives scores from 50010 to 60009 and levels 7
								// to 10.
								topScore = uInfo.highscore+10;
								topLevel = uInfo.i_extra_0;
							}
							if(topLevel == 0)
							{
								topLevel = 1;	
							}
							Tools.GetChildByName(obj,"LblLevel").GetComponent<UILabel>().text = "LEVEL "+UnityEngine.Random.Range(topLevel,topLevel+4);
							Tools.GetChildByName(obj,"LblScore").GetComponent<UILabel>().text = UnityEngine.Random.Range(topScore,topScore+10000).ToString("N0");
						
							if(photoT != null)
							{
								photoT.GetComponent<UITexture>().material = friendsDefaultMtPhotoList[randNum];
								randomList.RemoveAt(0);
							}
							
							Transform challengeBtn = Tools.GetChildByName(obj,"ChallengeBtnObj");					
							if(challengeBtn != null)
							{
								// Default rows have no friend behind them, so their challenge
								// buttons are removed.
								DestroyObject(challengeBtn.gameObject);	
							}
						}	
					}
				}
				
				//展示界面
				challengeFriendsUI.SetActiveRecursively(true);
				
				// Shows the logged-in self info and hides the login prompt, the reverse of what
				// ProcessPKFriendsUIDisplay sets up.
				Transform selfLoginGo = Tools.GetChildByName(mySelfPanel.transform,"LoginTwitterObj");
				if(selfLoginGo != null)
				{
					selfLoginGo.gameObject.SetActiveRecursively(true);	
				}
				
				Transform uploadSelfMessage = Tools.GetChildByName(mySelfPanel.transform,"NoLoginTwitterObj");
				if(uploadSelfMessage != null)
				{
					Transform loginGo = Tools.GetChildByName(uploadSelfMessage,"loginButtonObj");
					uploadSelfMessage.gameObject.SetActiveRecursively(false);
				}
				ReleaseLockScreen();
				WaitingMaskController.HideWaiting();
				//显示挑战好友成就
				ShowAchievement(2);
			}
		} else if (state == WeiboState.STATE_WEIBO_TOKEN_OUT_OF_DATE)
		{
			WaitingMaskController.HideWaiting();
			PluginInterface.ResetWeiboLoginStatus();
			HideMainMenu();
			ProcessChallengeFriendsUI(true,true,true);
			
		}else{
			WaitingMaskController.HideWaiting();
			HideMainMenu();
			ProcessChallengeFriendsUI(true,true,false);
		}
	}
	
	//挑战好友按钮事件	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickChallengeFriends(GameObject obj)
	{
		// obj is the row's ChallengeBtn, whose BtnAppendInfo onReceiveScorePage filled in;
		// PlayChallengeMode reads the target from it.
		audioSource.PlayOneShot(clickBtnSound);
		LockScreen();
		//容许修改challge的方式为挑战好友还是玩家分数
		PlayChallengeMode(2,obj);
	}
	
	private void InitChallengeFriendUI()
	{
		// recordsList is cleared before the first request so rows from a previous visit are not
		// reused; -1 is passed as the starting page.
		this.recordsList.Clear();
		WeiboBoard.GetScorePage(BoardType.FRIEND_ONLY, 0, -1, true, onReceiveScorePage);
	}
	
	//获取图片
	private void OnGetPicture(object arg ,Texture2D texture)
	{
		// Callback for a downloaded picture, where arg must be the target UITexture. Each call
		// creates a new Unlit/Transparent Colored material and assigns it even when texture is
		// null, leaving the material without a texture.
		UITexture uiTexture = (UITexture)arg;
		if(uiTexture != null)
		{
			Material tempMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
			if(texture != null)
			{
				tempMaterial.SetTexture("_MainTex",texture);
			}
			uiTexture.material = tempMaterial;
		}
	}
	
	//设置文本内容
	private void SetLBLTextContent(GameObject parentObj,string lblName,string textContent)
	{
		Tools.GetChildByName(parentObj.transform,lblName).GetComponent<UILabel>().text = textContent.ToString();
	}
	
	//初始化大关选关界面
	private void ShowBigLevelUI()
	{
		// Shows the carousel and re-reads all six big-level records into the static fields the
		// click handlers test, so a big level unlocked since the last visit becomes clickable.
		// Each button gets its star total and the big-level atlas. Levels 2 to 6 show both lock
		// overlays when their record is missing and hide them otherwise, while level 1 only gets
		// its illustration sprite when its record exists.
		bigLevelUI.SetActiveRecursively(true);
		leaderBoardBtn.SetActiveRecursively(false);
		XmlManager xmlMangerObj = new XmlManager();
		firstBL = xmlMangerObj.ReadBigLevelModeDB(1);
		secondBL = xmlMangerObj.ReadBigLevelModeDB(2);
		thirdBL = xmlMangerObj.ReadBigLevelModeDB(3);
		fourthBL = xmlMangerObj.ReadBigLevelModeDB(4);
		fivethBL = xmlMangerObj.ReadBigLevelModeDB(5);
		sixthBL = xmlMangerObj.ReadBigLevelModeDB(6);
		
		Transform levelUIPanelTransform = Tools.GetChildByName(bigLevelUI.transform,"LevelUIPanel");
		
		for(int i=1; i<=6; ++i)
		{
			int starCount = GetStarCount(i);
			Transform childP = Tools.GetChildByName(levelUIPanelTransform,"level"+i+"Btn");
			Tools.GetChildByName(childP,"StarNumLbl").GetComponent<UILabel>().text = ""+starCount+"/18";
			Transform backDrop = Tools.GetChildByName(childP,"Background");
			//先清空大关背景
			UISlicedSprite bg = backDrop.gameObject.GetComponent<UISlicedSprite>();
			bg.atlas = bigLevelAtlas;
			Transform lockObj = Tools.GetChildByName(childP,"LockObj");
			Transform lockObj2 = Tools.GetChildByName(childP,"LockObj2");
			switch(i)
			{
			case 1:
				if(firstBL != null)
				{
					bg.atlas = bigLevelAtlas;
					bg.spriteName = "UI_select_illustration1";
				}
				break;
			case 2:
				if(secondBL != null)
				{
					lockObj.gameObject.SetActiveRecursively(false);
					lockObj2.gameObject.SetActiveRecursively(false);
				}
				else{
					lockObj.gameObject.SetActiveRecursively(true);
					lockObj2.gameObject.SetActiveRecursively(true);
				}
				break;
			case 3:
				if(thirdBL != null)
				{
					lockObj.gameObject.SetActiveRecursively(false);
					lockObj2.gameObject.SetActiveRecursively(false);
				}
				else{
					lockObj.gameObject.SetActiveRecursively(true);
					lockObj2.gameObject.SetActiveRecursively(true);
				}
				break;
			case 4:
				if(fourthBL != null)
				{
					lockObj.gameObject.SetActiveRecursively(false);
					lockObj2.gameObject.SetActiveRecursively(false);
				}
				else{
					lockObj.gameObject.SetActiveRecursively(true);
					lockObj2.gameObject.SetActiveRecursively(true);
				}
				break;
			case 5:
				if(fivethBL != null)
				{
					lockObj.gameObject.SetActiveRecursively(false);
					lockObj2.gameObject.SetActiveRecursively(false);
				}
				else{
					lockObj.gameObject.SetActiveRecursively(true);
					lockObj2.gameObject.SetActiveRecursively(true);
				}
				break;
			case 6:
				if(sixthBL != null)
				{
					lockObj.gameObject.SetActiveRecursively(false);
					lockObj2.gameObject.SetActiveRecursively(false);
				}
				else{
					lockObj.gameObject.SetActiveRecursively(true);
					lockObj2.gameObject.SetActiveRecursively(true);
				}
				break;
			default:break;
			}
		}
	}
	
	//大关选关按钮事件
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickLevelMode(GameObject obj)
	{
		audioSource.PlayOneShot(clickBtnSound);
		ClickLevelMode();
	}
	
	/// <summary>
	/// Opens the carousel from the main menu and turns on carousel gestures; the buttons stay
	/// wherever InitLevelPosition or the last snap left them.
	/// </summary>
	private void ClickLevelMode()
	{
		NGUITools.SetActive(telecomUI.gameObject, false);
		ShowBigLevelUI();
		NGUITools.SetActive(unlocktitileLbl.gameObject,false);
		mainMenuUI.SetActiveRecursively(false);
		smallLevelUI.SetActiveRecursively(false);
		dialogBoxUI.SetActiveRecursively(false);
		
		backBtnUI.SetActiveRecursively(true);
		lockScreenFlag = false;
		ProcessBgTitile(false);
		
		//标识当前的界面为大关选关界面
		Tools.SetBackwardEventFlag(CubeConst.BACKWARD_SelectBigLevel);
	}
	
	//挑战好友界面返回按钮事件
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickChallengeFBack(GameObject obj)
	{
		audioSource.PlayOneShot(clickBtnSound);
		LockScreen();
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation,"ResponseChallengeFBackAnima",this.gameObject);
	}
	
	/// <summary>
	/// Returns from the challenge panel to the main menu and releases the lock taken in
	/// OnClickChallengeFBack.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude=true)]
	private void ResponseChallengeFBackAnima()
	{
		InitUI();
		ProcessBgTitile(true);
		ProcessChallengeFriendsUI(false,false,false);
		Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_ChallengeFriend);
		ReleaseLockScreen();
	}
	
	//经典模式按钮事件
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickStarChallengeMode(GameObject obj)
	{
		audioSource.PlayOneShot(clickBtnSound);
		LockScreen();
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation,"ResponseStarChallengeMode",this.gameObject);
	}
	
	/// <summary>
	/// The plain challenge: any friend target is cleared and challenge level 1 starts.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude=true)]
	private void ResponseStarChallengeMode()
	{
		Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_ChallengeFriend);
		PlayChallengeMode(1,null);//1：代表经典挑战
	}
	
	
	//1为经典挑战，2为挑战好友
	private void PlayChallengeMode(int challengeType,GameObject btnObj)
	{
		// Type 1 starts a plain challenge and clears the PK_FRIEND_NAME and PK_FRIEND_SCORE
		// settings. Type 2 starts a friend challenge and copies the target name and score from the
		// button's BtnAppendInfo into CubeConst and those settings. Both then load level 1 in game
		// mode 2 with score 0. A type 2 button without BtnAppendInfo still starts, flagged as a
		// friend challenge but with no new target.
		switch(challengeType)
		{
		case 1:
			CubeConst.GAME_MODE_IS_CHALLENGE_FRIENDS = false;
			WeiboBoard.SetSettings("PK_FRIEND_NAME",null);//清空挑战模式名称
			WeiboBoard.SetSettings("PK_FRIEND_SCORE",null);//清空挑战模式的目标分数
			break;
		case 2:
			CubeConst.GAME_MODE_IS_CHALLENGE_FRIENDS = true;
			BtnAppendInfo info = btnObj.GetComponent<BtnAppendInfo>();
			if(info != null)
			{
				CubeConst.GAME_MODE_CHALLENGE_FRIEND_NAME = info.appendName;
				CubeConst.CHALLENGE_MODE_FRIENDSCORE = info.score;
				//将挑战好友的名称写入sdk设置选项中
				WriteChallengeFriendInfo(info.appendName,info.score.ToString());
			}
			break;
		}
		
		LoadNewLevel(1,0,2);
		ReleaseLockScreen();
	}
	
	//将挑战好友的信息写入sdk设置选项中
	private void WriteChallengeFriendInfo(string name,string score)
	{
		WeiboBoard.SetSettings("PK_FRIEND_NAME",name);
		WeiboBoard.SetSettings("PK_FRIEND_SCORE",score);
	}
	
	/// <summary>
	/// Every level load in this class goes through here. It saves the carousel presets for the way
	/// back, puts the level, the carried score and the mode into CubeConst, zeroes Leve_SCORE and
	/// roleCount, releases the dialog backward flag and starts the scene change through
	/// LoadingScript. Game mode 1 is level mode and 2 is challenge.
	/// </summary>
	private void LoadNewLevel(int level,int score,int gameMode)
	{
		//选关位置保存
		SaveOldPos();
		
		CubeConst.level = level;//进入第几关
		CubeConst.SCORE = score;//累加之后的分数
		CubeConst.Leve_SCORE = 0;
		CubeConst.roleCount = 0;
		CubeConst.GAME_MODE = gameMode;
		
		// The scene index comes from Tools.GetSenceIndexByTime, not from the level number.
		int senceIndex = Tools.GetSenceIndexByTime();
		//回到主界面后，再次计费alert
		Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_DialogShowed);
		
		StartCoroutine(LoadingScript.instance.loadNextScene(senceIndex));
	}
	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickResultList(GameObject obj)
	{
		LockScreen();
		audioSource.PlayOneShot(clickBtnSound);
		ClickResultList();
	}
	
	/// <summary>
	/// Scene index 3 is shared by the achievement, shop and leaderboard entries;
	/// CubeConst.GAME_MODE 3, 4 or 5, together with the backward flag, tells them apart.
	/// </summary>
	private void ClickResultList()
	{
		CubeConst.GAME_MODE = 3;
		Tools.SetBackwardEventFlag(CubeConst.BACKWARD_InAchievement);
		StartCoroutine(LoadingScript.instance.loadNextScene(3));
		ReleaseLockScreen();
	}
	
	//响应排行榜事件
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickLeaderboardList(GameObject obj)
	{
		// Unlike most handlers, this one waits a fixed 0.4 s in a coroutine instead of an
		// animation callback, and it releases the lock at once, so input stays open during the
		// wait.
		LockScreen();
		audioSource.PlayOneShot(clickBtnSound);
		
		obj.animation.Play("button");
		StartCoroutine(LengthenClickLeaderBoardEvent());
		ReleaseLockScreen();
	}
	
	private IEnumerator LengthenClickLeaderBoardEvent()
	{
		yield return new WaitForSeconds(0.4f);
		ClickLeaderBoard();
	}
	
	void ClickLeaderBoard()
	{
		Tools.SetBackwardEventFlag(CubeConst.BACKWARD_InLeaderboard);
		CubeConst.GAME_MODE = 5;//设置为排行榜 界面
		StartCoroutine(LoadingScript.instance.loadNextScene(3));
	}
	
	//商店按钮事件
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickShop(GameObject obj)
	{
		LockScreen();
		audioSource.PlayOneShot(clickBtnSound);
		ClickShop();
	}
	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void ClickShop()
	{
		CubeConst.GAME_MODE = 4;
		//标识当前的界面从哪里进入
		Tools.SetBackwardEventFlag(CubeConst.BACKWARD_InShop);
		
		StartCoroutine(LoadingScript.instance.loadNextScene(3));
		ReleaseLockScreen();
	}
	
	//退出
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickQuit(GameObject obj)
	{
		// Quits at once, without the confirmation that ShowQuitGameDialog offers.
		Application.Quit();
	}
	//清除数据(文本文档)
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickClearData(GameObject obj)
	{
		// Clears saved data through XmlManager without confirmation; cached values such as the
		// static big-level records keep their old contents until they are read again.
		new XmlManager().ClearData();
	}
	
	//展示付款界面
	private void ShowDialog(int dialogType,int dialogMode,int closeType)
	{
		// dialogType picks the message and, through DialogType, what Yes and No do. Mode 1 shows
		// the continue and new-game buttons, plus cancel unless closeType is 0; mode 2 shows a
		// single confirm button. Any other mode leaves the buttons as they were. The method also
		// locks input and sets the dialog backward flag.
		Tools.SetBackwardEventFlag(CubeConst.BACKWARD_DialogShowed);
		CubeConst.LevelManagerScenceDialogFlag = true;
		LockScreen();
		DialogType = dialogType;
		//set info
		SetDialogNoticeContent(dialogType);
		dialogBoxUI.SetActiveRecursively(true);
		
		Transform subDialogObj = Tools.GetChildByName(dialogBoxPanelObj.transform,"DialogObj");
		Transform binaryBtn = Tools.GetChildByName(subDialogObj, "CancelBtnObj");
		Transform ternaryBtn = Tools.GetChildByName(subDialogObj,"ContinueBtnObj");
		Transform ternaryBtn1 = Tools.GetChildByName(subDialogObj,"NewGameBtnObj");
		Transform singleBtn = Tools.GetChildByName(subDialogObj,"ConfirmBtnObj");
		switch(dialogMode)
		{
		//三键付款界面
		case 1:
			binaryBtn.gameObject.SetActiveRecursively(true);
			ternaryBtn.gameObject.SetActiveRecursively(true);
			ternaryBtn1.gameObject.SetActiveRecursively(true);
			singleBtn.gameObject.SetActiveRecursively(false);
			switch(closeType)
			{
			//不显示
			case 0:
				binaryBtn.gameObject.SetActiveRecursively(false);
				break;
			//显示
			case 1:
				binaryBtn.gameObject.SetActiveRecursively(true);
				break;
			}
			break;
		//双键付款
		case 2:
			binaryBtn.gameObject.SetActiveRecursively(false);
			ternaryBtn.gameObject.SetActiveRecursively(false);
			ternaryBtn1.gameObject.SetActiveRecursively(false);
			singleBtn.gameObject.SetActiveRecursively(true);
			break;
		}
	}
	
	//关闭弹出层
	private void CloseDialog()
	{
		// Resetting DialogType to 0 makes a late Yes or No click on this dialog fall through to
		// the default case.
		DialogType = 0;
		ReleaseLockScreen();
		dialogBoxUI.SetActiveRecursively(false);
		Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_DialogShowed);
		WaitingMaskController.HideWaiting();
	}
	
	
	//设置弹出层付费显示的文本内容
	private void SetDialogNoticeContent(int dialogType)
	{
		// Gets the message either straight from the plugin's string table, or, while
		// isConvertString stays true, by copying the text of the hidden label named textName under
		// LBLNoticeObj. For dialog type 3, for example, the text of LBL3 is copied. For types 4
		// and 5, channel indexes 0, 1 and 2 use plugin strings and any other index uses the LBL
		// label.
		Transform subDialogObj = Tools.GetChildByName(dialogBoxPanelObj.transform,"DialogObj");
		Transform noticeObj = Tools.GetChildByName(subDialogObj,"LBLNoticeObj");
		string textName = string.Empty;
		int cmccIDIndex = PluginInterface.GetChannelIDIndex();
		bool isConvertString = true;
		switch(dialogType)
		{
		//继续游乐
		case 1:
			isConvertString = false;
			textName = PluginInterface.GetString("history_file");
			break;
		//第二关以下付款
		case 2:
			textName = "LBL2";
			break;
		//全部关卡付款
		case 3:
			textName = "LBL3";
			break;
		
		case 4:
			if(cmccIDIndex == 2)
			{
				isConvertString = false;
				textName = PluginInterface.GetString("ACTIVE_NOTIFY_TELECOM");
			}
			else if(cmccIDIndex == 1)
			{
				isConvertString = false;
				textName = PluginInterface.GetString("ACTIVE_NOTIFY_UNICOM");
			}
			else if(cmccIDIndex == 0)
			{
				isConvertString = false;
				textName = PluginInterface.GetString("ACTIVE_NOTIFY_CMCC");
			}
			else{
				textName = "LBL4";
			}
			break;
		
		case 5:
			if(cmccIDIndex == 2)
			{
				isConvertString = false;
				textName = PluginInterface.GetString("ACTIVE_NOTIFY_TELECOM");
			}
			else if(cmccIDIndex == 1)
			{
				isConvertString = false;
				textName = PluginInterface.GetString("ACTIVE_NOTIFY_UNICOM");
			}
			else if(cmccIDIndex == 0)
			{
				isConvertString = false;
				textName = PluginInterface.GetString("ACTIVE_NOTIFY_CMCC");
			}
			else{
				textName = "LBL5";
			}
			break;
			
		case 6:
			textName = "LBL6";
			break;
			
		case 7://购买里程碑的提示
			isConvertString = false;
			textName = PluginInterface.GetString("buy_goods_failed_notice");
			break;
			
		case 8://检查版本更新
			textName = "LBL8";
			break;
			
		case 9://强制版本更新
			textName = "LBL8";
			break;
		
		case 10://挑战继续游戏
			textName = "LBL10_will_del";
			break;
			
		case 11://新手引导付费提示
			textName = "LBL11_will_del";
			break;
		//停止访问sd卡
		case 12:
			textName = "LBL12";
			break;
		//pay防盗版jar不存在
		case 13:
			textName = "LBL13";
			break;
		}
		if(isConvertString)
		{
			textName = Tools.GetChildByName(noticeObj,textName).gameObject.GetComponent<UILabel>().text.ToString();
		}
		Tools.GetChildByName(subDialogObj,"DialogNotice").gameObject.GetComponent<UILabel>().text = textName;
	}
	
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickDialogConfirm(GameObject obj)
	{
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation,"LengthenCancelBtnEvent",this.gameObject);
	}
	/// <summary>
	/// What follows depends on DialogType: 1 continues the saved challenge, 2 enters level 1 with
	/// the tutorial, 4 and 5 run PayAndActivateGameLevelMode and PayAndActivateGameDareMode, 6
	/// quits, and 8 and 9 open the download address from GetVersion while the dialog stays open.
	/// Type 12 and unlisted types only play the sound and animation.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickDialogYes(GameObject obj)
	{
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		switch(DialogType)
		{
			case 1:
				Utils.callbackWhenAnimationStop(obj.animation,"LengthenContinueGameEvent" ,this.gameObject);
				break;
			case 2:
				//进入游戏的时候会判定这个标识，并重行执行游戏
				CubeConst.NOVICEGUIDE_IS_PLAY_LEVEL_MODE = true;
				//重玩新手引导
				CubeConst.NOVICEGUIDE_TEMP_SIGN = 0;
				Utils.callbackWhenAnimationStop(obj.animation,"LengthenClickDialogYesOfTwo",this.gameObject);
				break;
			case 4:
				Utils.callbackWhenAnimationStop(obj.animation,"PayAndActivateGameLevelMode",this.gameObject);
				break;
			case 5:
				Utils.callbackWhenAnimationStop(obj.animation,"PayAndActivateGameDareMode",this.gameObject);
				break;
			case 6:
				Utils.callbackWhenAnimationStop(obj.animation,"AndroidQuitGame",this.gameObject);
				break;
			case 8://进入下载页面
			{
				Application.OpenURL(downloadpath);
				break;
			}
			case 9://进入下载页面
			{
				Application.OpenURL(downloadpath);
				break;
			}
			//停止访问sd卡
			case 12:
				break;
			default:break;
		}
	}
	//选择完毕后，播放第二个引导动画，消息传递给GameLevel
	private void LengthenClickDialogYesOfTwo()
	{
		//播放第二个引导动画 
		ProcessSmallLevelBtnEvent(1,0,1);
	}
	
	//完成引导却取消付费时，弹出上次位置处
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickDialogNo(GameObject obj)
	{
		
		// Clears CubeConst.TEMP_CMCC_LEVEL_NUM, then follows DialogType: 1 starts a new challenge,
		// 2 enters level 1 without the tutorial, 9 quits because the update is forced, and the
		// other listed types just close the dialog.
		if(obj != null)
		{
			CubeConst.TEMP_CMCC_LEVEL_NUM = 0;
		}
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		switch(DialogType)
		{
			case 1:
			{
				Utils.callbackWhenAnimationStop(obj.animation,"LengthenPlayNewChallengeEvent",this.gameObject);
				break;
			}
			case 2:
			{
				//取消播放新手引导
				CubeConst.NOVICEGUIDE_IS_PLAY_LEVEL_MODE = false;
				Utils.callbackWhenAnimationStop(obj.animation,"LengthenClickDialogYesOfTwo",this.gameObject);
				break;
			}
			//购买全部关卡
			case 4:
			//购买全部关卡
			case 5:
			//退出游戏
			case 6:
				Utils.callbackWhenAnimationStop(obj.animation,"LengthenCancelBtnEvent",this.gameObject);
				break;
			//版本更新
			case 8://不进入下载页面
				Utils.callbackWhenAnimationStop(obj.animation,"LengthenCancelBtnEvent",this.gameObject);
				break;
			case 9://不进入下载页面
				Utils.callbackWhenAnimationStop(obj.animation,"QuitGameByDontUpdateVersion",this.gameObject);
				break;
			case 10:
				Utils.callbackWhenAnimationStop(obj.animation,"LengthenCancelBtnEvent",this.gameObject);
				break;
			case 11:
				Utils.callbackWhenAnimationStop(obj.animation,"LengthenCancelBtnEvent",this.gameObject);
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// Channel flag 0 exits through the plugin; any other flag uses Application.Quit.
	/// </summary>
	private void QuitGameByDontUpdateVersion()
	{
		if(CubeConst.CHANNEL_ID_FLAG == 0)
		{
			PluginInterface.cmccExitGame();
		}
		else{
			Application.Quit();	
		}
	}
	
	//lock control
	private void LockScreen()
	{
		//mainCamera
		UICamera mainUICam = uiCameraObj.GetComponent<UICamera>();
		// Saves each UICamera's event mask in its static field, but only when nothing is saved
		// yet, then sets the mask to 0 so that no layer receives NGUI events. A second call finds
		// the saved value and does not overwrite it with the zeroed mask, so locks do not count
		// up: a single ReleaseLockScreen undoes any number of calls. The challenge camera is
		// covered only if the panel exists at the moment of the call.
		if(LayerMaskNum == 0)
		{
			LayerMaskNum =(int) mainUICam.eventReceiverMask;
		}
		mainUICam.eventReceiverMask = (LayerMask)0;
		//telecomCamera
		if(telecomUICameraObj != null)
		{
			UICamera telecomUICam = telecomUICameraObj.GetComponent<UICamera>();
			if(TelecomUIMaskNum == 0)
			{
				TelecomUIMaskNum =(int) telecomUICam.eventReceiverMask;
			}
			telecomUICam.eventReceiverMask = (LayerMask)0;
		}
				
		Transform pkCameraUI = Tools.GetChildByName(challengeFriendsUI.transform,"Camera");
		if(pkCameraUI != null)
		{
			UICamera pkUICam = pkCameraUI.GetComponent<UICamera>();
			if(PKFriendLayerMaskNum == 0)
			{
				PKFriendLayerMaskNum = (int) pkUICam.eventReceiverMask;
			}
			pkUICam.eventReceiverMask = (LayerMask)0;
		}
		
	}
	
	/// <summary>
	/// Restores the masks that were saved and zeroes the saved values so the next LockScreen
	/// captures them afresh. A saved value of 0, meaning nothing was saved, leaves that camera's
	/// current mask unchanged. If the challenge panel no longer exists, its saved mask is kept.
	/// </summary>
	private void ReleaseLockScreen()
	{
		//mainCamera
		UICamera mainUICam = uiCameraObj.GetComponent<UICamera>();
		if(LayerMaskNum > 0)
		{
			mainUICam.eventReceiverMask = (LayerMask)LayerMaskNum;
		}
		LayerMaskNum = 0;
		//telecomCamera
		if(telecomUICameraObj != null)
		{
			UICamera telecomUICam = telecomUICameraObj.GetComponent<UICamera>();
			if(TelecomUIMaskNum > 0)
			{
				telecomUICam.eventReceiverMask = (LayerMask)TelecomUIMaskNum;
			}
			TelecomUIMaskNum = 0;
		}
		Transform pkCamera = Tools.GetChildByName(challengeFriendsUI.transform,"Camera");
		if(pkCamera != null)
		{
			UICamera pkUICam = pkCamera.GetComponent<UICamera>();
			if(PKFriendLayerMaskNum > 0)
			{
				pkUICam.eventReceiverMask = (LayerMask)PKFriendLayerMaskNum;
			}
			PKFriendLayerMaskNum = 0;
		}
		
		
	}
	
	//past Game
	private void PayForGame(int gameMode,int payTypeMode,int channelIdIndex,int payChannel,int payType,string arg)
	{
		// Closes both dialogs, shows the waiting mask, logs the attempt and hands the purchase to
		// the plugin. The result comes back in PayForGameCallBack along with the same mode,
		// channel, pay channel, pay type and arg. payTypeMode is 1 from the SMS button and 2 from
		// the Alipay button.
		CloseDialog();
		ClosePayDialog();
		WaitingMaskController.ShowWaiting();
		
		//recordlog
		string ret = Tools.getPayLog(gameMode,channelIdIndex,payChannel,payType,false);
		WeiboBoard.RecordsUserAction(ret);
		
		PluginInterface.DoFee(gameMode,payTypeMode,channelIdIndex,payChannel,payType,new PluginInterface.PLUGIN_PAY_RELEASE_LOCK_CALLBACK(PayForGameCallBack),arg);
		
		
		
	}
	
	/// <summary>
	/// Status 0 records the purchase through Tools.ProcessPaySuccess and logs it, then goes on from
	/// where the payment started. For game mode 1, an arg such as small3 opens that big level's
	/// grid (Substring(5) of small3 is 3), and a null arg refreshes the carousel; game mode 2 runs
	/// ClickChallenge again. Status -1 shows failure dialog type 7 with a single confirm button,
	/// and any other status only drops the waiting mask.
	/// </summary>
	private void PayForGameCallBack(int gameMode,int channelIdIndex,int payChannel,int payType,int status,object obj)
	{
		CloseDialog();
		switch(status)
		{
			//支付成功
			case 0:
		
				#region 解锁同步
				Tools.ProcessPaySuccess(payType);//刷新付费内容
				#endregion
			
				//recordlog
				string ret = Tools.getPayLog(gameMode,channelIdIndex,payChannel,payType,true);
				WeiboBoard.RecordsUserAction(ret);
				switch(gameMode)
				{
					case 1://如果是大关选关界面界面
						int temp = 0;
						bool flag = false;
						if(obj != null)
						{
							if(obj.ToString().IndexOf("small") != -1)
							{
								temp = int.Parse((obj.ToString()).Substring(5));
								flag = true;
							}
						}
						else{
							//进入到解锁状态
							ShowBigLevelUI();
							NGUITools.SetActive(unlocktitileLbl.gameObject,false);//初始隐藏不能解锁提示
						}
						
						if(flag)
						{
							checkedBiglevelInitUI(temp);
						}
						break;
					case 2://模式界面
						//点击挑战
						ClickChallenge();
						break;
				}
				WaitingMaskController.HideWaiting();
				break;
			//购买失败
			case -1:
				WaitingMaskController.HideWaiting();//ProcessPurchaseFailed
				ShowDialog(7,2,1);
				break;
			//中途切换界面
			case -2:
				WaitingMaskController.HideWaiting();
				break;
			//初始化失败
			default:
				WaitingMaskController.HideWaiting();
				break;
		}
	}
	
	/// <summary>
	/// Moves the dialog panel to z = -500 before showing it. Channel flag 0 skips the dialog and
	/// exits through the plugin; otherwise dialog type 6 opens, and its Yes button leads to
	/// AndroidQuitGame.
	/// </summary>
	private void ShowQuitGameDialog()
	{
		audioSource.PlayOneShot(showDialogBoxSound);
		Vector3 v =dialogBoxPanelObj.transform.localPosition;
		dialogBoxPanelObj.transform.localPosition = new Vector3(v.x,v.y,-500);
		if(CubeConst.CHANNEL_ID_FLAG == 0)
		{
			PluginInterface.cmccExitGame();
		}
		else	
		{
			ShowDialog(6, 1, 0);//弹出是否退出层,非移动版本
		}
	}
	
	private void AndroidQuitGame()
	{
		if(CubeConst.CHANNEL_ID_FLAG ==0)
		{
			PluginInterface.cmccExitGame();
		}
		else{
			Application.Quit();	
		}
		
	}
	
	#region 付费相关
	//大关选关按钮单独付费
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickUnlockLevelOne(GameObject obj)
	{
		// The button's PayItem.payId holds a big level from 2 to 6, mapped to pay types 4 to 8
		// (pay type = level + 2); payId 3, for example, checks IsUnlockGame(1,5). Other ids do
		// nothing. No arg is passed, so a successful payment refreshes the carousel instead of
		// opening a grid.
		audioSource.PlayOneShot(clickBtnSound);
		
		PayItem itemObj = obj.GetComponent<PayItem>();
		bool tag = false;
		int idd = int.Parse(itemObj.payId);
		switch(idd)
		{
		case 2:
			tag = Tools.IsUnlockGame(1,4);
			if(!tag)
			{
				ShowPayDialog(1,CubeConst.CHANNEL_ID_FLAG,4,0,null);
			}
			break;
		case 3:
			tag = Tools.IsUnlockGame(1,5);
			if(!tag)
			{
				ShowPayDialog(1,CubeConst.CHANNEL_ID_FLAG,5,0,null);
			}
			break;
		case 4:
			tag = Tools.IsUnlockGame(1,6);
			if(!tag)
			{
				ShowPayDialog(1,CubeConst.CHANNEL_ID_FLAG,6,0,null);
			}
			break;
		case 5:
			tag = Tools.IsUnlockGame(1,7);
			if(!tag)
			{
				ShowPayDialog(1,CubeConst.CHANNEL_ID_FLAG,7,0,null);
			}
			break;
		case 6:
			tag = Tools.IsUnlockGame(1,8);
			if(!tag)
			{
				ShowPayDialog(1,CubeConst.CHANNEL_ID_FLAG,8,0,null);
			}
			break;
		}
	}
	
	//全部级卡通过
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickUnlockAllLevel(GameObject obj)
	{
		// Pay type 9, the same type that a locked small level of big level 1 asks for.
		audioSource.PlayOneShot(clickBtnSound);	
		bool tag = Tools.IsUnlockGame(1,9);
		if(!tag)
		{
			ShowPayDialog(1,CubeConst.CHANNEL_ID_FLAG,9,0,null);
		}
	}
	
	/// <summary>
	/// Builds the PayDialog prefab under the dialog panel and hides the message dialog. If a pay
	/// dialog is already open it returns early, having still locked input and set
	/// BACKWARD_PAYPANEL_FLAG. The purchase parameters are copied onto the PayInfoBindBtn of the
	/// SMS, Alipay and close buttons, so their handlers read back what was asked for. payType picks
	/// the string keys for the notice and button text, with a different button text when
	/// PluginInterface.IsCMCCSMSCanPay is false; an unlisted payType leaves both labels empty.
	/// </summary>
	private void ShowPayDialog(int gameMode,int channelIdIndex,int payType,int processNum,string arg)
	{
		LockScreen();	
		CubeConst.BACKWARD_PAYPANEL_FLAG = true;
		Transform pkCameraUI = Tools.GetChildByName(dialogBoxUI.transform,"Camera");
		Transform dialogBoxAnchor = Tools.GetChildByName(pkCameraUI,"DialogBoxAnchor");
		Transform content = Tools.GetChildByName(dialogBoxAnchor,"Panel");
		Transform payObj = Tools.GetChildByName(content,"PayDialog");
		if(payObj != null)
		{
			return;
		}
		
		Transform dialogObj = Tools.GetChildByName(content,"DialogObj");		
		//显示付款界面
		NGUITools.SetActive(dialogBoxUI, true);
		NGUITools.SetActive(dialogObj.gameObject,false);
		
		GameObject PayDialog = Resources.Load("publicPrefabs/PayDialog") as GameObject;
		GameObject p = Instantiate(PayDialog) as GameObject;
		p.name = "PayDialog";
		p.transform.parent = content;
		// The new dialog is given the panel's layer so it sits on the same rendering and event
		// layer as its parent.
		Tools.UpdateGameObjectLayer(p.transform,content.gameObject.layer);
		p.transform.localScale = new Vector3(1,1,1);
		p.transform.localPosition = new Vector3(0,0,0);
		
		Transform payBtnObj = Tools.GetChildByName(p.transform,"SMSPayButton");
		Transform aliPayObj = Tools.GetChildByName(p.transform,"AlipayBtn");
		
		//兼容不同机型英文未能完全显示在按钮上的背景问题
		Transform payBtnBg = Tools.GetChildByName(payBtnObj,"Background");
		Transform aliPayBtnBg = Tools.GetChildByName(aliPayObj,"Background");
		Transform childPaybntlb1 = Tools.GetChildByName(payBtnObj,"payBtnLbl");
		// Fixed background sizes, applied whatever the prefab had.
		payBtnBg.transform.localScale = new Vector3(273,105,1);
		aliPayBtnBg.transform.localScale = new Vector3(183,105,1);
		
		Transform payCloseBtnObj = Tools.GetChildByName(p.transform,"CloseBtn");
		payCloseBtnObj = Tools.GetChildByName(payCloseBtnObj,"CloseBtn");
		Transform payNoticeObj = Tools.GetChildByName(p.transform,"payNoticeLbl");
		Transform payNoticeObj2 = Tools.GetChildByName(payBtnObj,"payBtnLbl");
		
		//特殊地区修改支付宝的
		if(CubeConst.CHANNEL_ID_FLAG == 8 || CubeConst.CHANNEL_ID_FLAG == 12)//91 充值卡
		{
			Transform txt = Tools.GetChildByName(aliPayObj,"Label");
			if(txt != null)
			{
				txt.GetComponent<UILabel>().text = PluginInterface.GetString("pay_alipay_other_lbl");
			}
			aliPayBtnBg.gameObject.GetComponent<UISprite>().spriteName = "alipaybtnbggray";
			txt.GetComponent<UILabel>().color =  new Color(1,1,1);
			aliPayObj.GetComponent<BoxCollider>().enabled = false;
		}
		
		
		
		
		payBtnObj.GetComponent<UIButtonMessage>().target = this.gameObject;
		aliPayObj.GetComponent<UIButtonMessage>().target = this.gameObject;
		payCloseBtnObj.GetComponent<UIButtonMessage>().target = this.gameObject;
		
		PayInfoBindBtn payBtnTemp = payBtnObj.GetComponent<PayInfoBindBtn>();
		PayInfoBindBtn aliPayBtnTemp = aliPayObj.GetComponent<PayInfoBindBtn>();
		PayInfoBindBtn closeBtnTemp = payCloseBtnObj.GetComponent<PayInfoBindBtn>();
		closeBtnTemp.gameMode = gameMode;
		closeBtnTemp.channelIdIndex = channelIdIndex;
		closeBtnTemp.payType = payType;
		closeBtnTemp.processNum = processNum;
		closeBtnTemp.arg = arg;
		
		payBtnTemp.gameMode = gameMode;
		payBtnTemp.channelIdIndex = channelIdIndex;
		payBtnTemp.payType = payType;
		payBtnTemp.processNum = processNum;
		payBtnTemp.arg = arg;
		
		aliPayBtnTemp.gameMode = gameMode;
		aliPayBtnTemp.channelIdIndex = channelIdIndex;
		aliPayBtnTemp.payType = payType;
		aliPayBtnTemp.processNum = processNum;
		aliPayBtnTemp.arg = arg;
		
		string noticeText = string.Empty;
		string payBtnText = string.Empty;
		switch (payType)
		{
			//3.5
			case 1:
				noticeText = PluginInterface.GetString("pay_coins3k5_notice");
				if(PluginInterface.IsCMCCSMSCanPay())
				{
					payBtnText = PluginInterface.GetString("pay_coins3k5_btn_notice");
				}
				else{
					payBtnText = PluginInterface.GetString("pay_coins3k5_btn_notice_other_operator");
				}
				break;
			//1.5
			case 2:
				noticeText = PluginInterface.GetString("pay_coins2k2_notice");
				if(PluginInterface.IsCMCCSMSCanPay())
				{
					payBtnText =PluginInterface.GetString("pay_coins2k2_btn_notice");
				}
				else{
					payBtnText = PluginInterface.GetString("pay_coins2k2_btn_notice_other_operator");
				}
				break;
			//0.6
			case 3:
				noticeText = PluginInterface.GetString("pay_coins1k_notice");
				if(PluginInterface.IsCMCCSMSCanPay())
				{
					payBtnText =  PluginInterface.GetString("pay_coins1k_btn_notice");
				}
				else{
					payBtnText = PluginInterface.GetString("pay_coins1k_btn_notice_other_operator");
				}
				break;
			//pay10
			case 10:
				noticeText = PluginInterface.GetString("pay_daremodeall_notice");
				if(PluginInterface.IsCMCCSMSCanPay())
				{
					payBtnText =PluginInterface.GetString("pay_daremodeall_btn_notice");
				}
				else{
					payBtnText = PluginInterface.GetString("pay_daremodeall_btn_notice_other_operator");
				}
				break;
			//9
			case 9:
				noticeText = PluginInterface.GetString("pay_levelmodeall_notice");
				if(PluginInterface.IsCMCCSMSCanPay())
				{
					payBtnText = PluginInterface.GetString("pay_levelmodeall_btn_notice");
				}
				else{
					payBtnText = PluginInterface.GetString("pay_levelmodeall_btn_notice_other_operator");
				}
				break;
			//4
			case 4:
				noticeText = PluginInterface.GetString("pay_level2_notice");
				if(PluginInterface.IsCMCCSMSCanPay())
				{
					payBtnText = PluginInterface.GetString("pay_level2_btn_notice");
				}
				else{
					payBtnText = PluginInterface.GetString("pay_level2_btn_notice_other_operator");
				}
				break;
			//5
			case 5:
				noticeText = PluginInterface.GetString("pay_level3_notice");
				if(PluginInterface.IsCMCCSMSCanPay())
				{
					payBtnText = PluginInterface.GetString("pay_level3_btn_notice");
				}
				else{
					payBtnText = PluginInterface.GetString("pay_level3_btn_notice_other_operator");
				}
				break;
			//6
			case 6:
				noticeText = PluginInterface.GetString("pay_level4_notice");
				if(PluginInterface.IsCMCCSMSCanPay())
				{
					payBtnText = PluginInterface.GetString("pay_level4_btn_notice");
				}
				else{
					payBtnText = PluginInterface.GetString("pay_level4_btn_notice_other_operator");
				}
				break;
			//7
			case 7:
				noticeText = PluginInterface.GetString("pay_level5_notice");
				if(PluginInterface.IsCMCCSMSCanPay())
				{
					payBtnText = PluginInterface.GetString("pay_level5_btn_notice");
				}
				else{
					payBtnText = PluginInterface.GetString("pay_level5_btn_notice_other_operator");
				}
				break;
			//8
			case 8:
				noticeText = PluginInterface.GetString("pay_level6_notice");
				if(PluginInterface.IsCMCCSMSCanPay())
				{
					payBtnText =PluginInterface.GetString("pay_level6_btn_notice");
				}
				else{
					payBtnText =PluginInterface.GetString("pay_level6_btn_notice_other_operator");
				}
				break;
			
		}
		payNoticeObj.GetComponent<UILabel>().text = noticeText;
		payNoticeObj2.GetComponent<UILabel>().text = payBtnText;
		
	}
	
	/// <summary>
	/// Always releases the lock and clears BACKWARD_PAYPANEL_FLAG, but hides the dialog root only
	/// when a pay dialog was found and destroyed.
	/// </summary>
	private void ClosePayDialog()
	{
		CubeConst.BACKWARD_PAYPANEL_FLAG = false;
		ReleaseLockScreen();
		Transform pkCameraUI = Tools.GetChildByName(dialogBoxUI.transform,"Camera");
		
		Transform dialogBoxAnchor = Tools.GetChildByName(pkCameraUI,"DialogBoxAnchor");
		Transform content = Tools.GetChildByName(dialogBoxAnchor,"Panel");
		Transform payObj = Tools.GetChildByName(content,"PayDialog");
		
		if(payObj != null)
		{
			DestroyObject(payObj.gameObject);
			NGUITools.SetActive(dialogBoxUI, false);
		}
	}
	
	
	/// <summary>
	/// SMS payment is refused only when the SMS channel reports it cannot pay and there is also no
	/// network; the pay dialog then closes and the no-connection notice appears. Pay channel 0 is
	/// passed because SMS does not use one.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickSMSPay(GameObject obj)
	{
		audioSource.PlayOneShot(clickBtnSound);
		if(PluginInterface.IsCMCCSMSCanPay() == false && PluginInterface.GetNetSignal()==0)
		{
			ClosePayDialog();
			NoConnectionNetWorkNotice();
			return;
		}
		PayInfoBindBtn temp = obj.GetComponent<PayInfoBindBtn>();
		int gameMode = temp.gameMode;
		int payTypeMode = 1;//sms
		int channelIdIndex = temp.channelIdIndex;
		int payChannel = 0;//不管，这是SMS支付类型
		int payType = temp.payType;
		string arg = temp.arg;
		
		PayForGame(gameMode,payTypeMode,channelIdIndex,payChannel,payType,arg);
	}
	
	/// <summary>
	/// Needs a network signal; the pay channel is fetched from the plugin at click time rather than
	/// stored on the button.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickAlipay(GameObject obj)
	{
		audioSource.PlayOneShot(clickBtnSound);
		if(PluginInterface.GetNetSignal() != 0)
		{
			PayInfoBindBtn temp = obj.GetComponent<PayInfoBindBtn>();
			int gameMode = temp.gameMode;
			int payTypeMode = 2;//alipay
			int channelIdIndex = temp.channelIdIndex;
			int payChannel = PluginInterface.GetDynamicPayChannelID();//获取当前的支付宝支付类型
			int payType = temp.payType;
			string arg = temp.arg;
			
			PayForGame(gameMode,payTypeMode,channelIdIndex,payChannel,payType,arg);
		}
		else
		{
			ClosePayDialog();
			NoConnectionNetWorkNotice();
		}
	}
	
	
	
	//关闭付费层
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClickClosePayPanel(GameObject obj)
	{
		// The pay dialog closes only after the close button's animation ends.
		audioSource.PlayOneShot(clickBtnSound);
		
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation,"LengthenClickClosePayPanel",this.gameObject);
	}
	
	private void LengthenClickClosePayPanel()
	{
		ClosePayDialog();
	}
	#endregion
	
	/// <summary>
	/// Opens an external forum page after the button animation ends.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude=true)]
	private void OnClick91Btn(GameObject obj)
	{
		audioSource.PlayOneShot(clickBtnSound);
		obj.animation.Play();
		Utils.callbackWhenAnimationStop(obj.animation,"LengthenClick91Btn",this.gameObject);
	}
	
	private void LengthenClick91Btn()
	{
		Application.OpenURL("http://bbs.18183.com/forum-fxnmz-1.html");
	}
}
