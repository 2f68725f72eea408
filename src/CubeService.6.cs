/*
 * Runs the end-of-round screens for the level and challenge modes. It fills and shows the
 * game-over and pass-level panels, runs a scrambled-digit score counter, spawns the new-record and
 * star animations, and updates coins, the local leaderboard and the stored best scores. Panels are
 * found by child name under a "Panel" / "mainPanelInfo" hierarchy. Controller components such as
 * GameOverBtnList, DareModeRecord and LevelModeRecord are destroyed and re-added on each call so a
 * fresh one is attached. Shared state lives in CubeConst (mode, score, level, star bits) and the
 * CubeDB records, which XmlManager writes back after changes. The counters need InitRunScore
 * first, and PlayStarAnimeSound paces its sounds across repeated calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using JalriTo.Board;

public partial class CubeService:CubeDB {
	/// <summary>
	/// Shows the game-over button row for the current mode and attaches a new GameOverBtnList to
	/// it. In challenge mode it also hands that component the share button and the novice-guide
	/// object; a mode matching neither case does nothing.
	/// </summary>
	public void ShowGameOverBtn(GameObject gameOverLevelModeUI, GameObject gameOverDareModeUI){
		switch(CubeConst.GAME_MODE){
		case CubeConst.GAME_MODE_LEVEL:
			Transform fatherTrans1 = Tools.GetChildByName(gameOverLevelModeUI.transform, "Panel");
			Transform mainPanelInfo1 = Tools.GetChildByName(fatherTrans1.transform,"mainPanelInfo");
			Transform gameOverBtnListObj1 = Tools.GetChildByName(mainPanelInfo1, "BtnListObj");
			gameOverBtnListObj1.gameObject.SetActiveRecursively(true);
			
			// Any GameOverBtnList left from an earlier showing is destroyed before a new one is
			// added, so the added component is the one configured below.
			GameOverBtnList gameOverBtnList1 = gameOverBtnListObj1.gameObject.GetComponent<GameOverBtnList>();
			if(gameOverBtnList1!=null){
				UnityEngine.Object.DestroyObject(gameOverBtnList1);
			}
			gameOverBtnListObj1.gameObject.AddComponent<GameOverBtnList>();
			break;
		case CubeConst.GAME_MODE_CHALLENGE:
			Transform fatherTrans2 = Tools.GetChildByName(gameOverDareModeUI.transform, "Panel");
			Transform mainPanelInfo2 = Tools.GetChildByName(fatherTrans2.transform, "mainPanelInfo");
			
			Transform gameOverBtnListObj2 = Tools.GetChildByName(mainPanelInfo2,"BtnListObj");
			gameOverBtnListObj2.gameObject.SetActiveRecursively(true);
			
			Transform noviceGuideObj = Tools.GetChildByName(mainPanelInfo2, "NoviceGuideObj");
			
			Transform reliveBtnObj2 = Tools.GetChildByName(gameOverBtnListObj2, "reliveBtnObj");
			reliveBtnObj2.gameObject.SetActiveRecursively(true);
			
			GameObject twitterBtnObj2 = Tools.GetChildByName(gameOverBtnListObj2, "TritterBtnObj").gameObject;
			GameOverBtnList gameOverBtnList2 = null;
			// A nonzero CHANNEL_ID_FLAG shows the share button. Zero (the branch commented as app
			// store) hides the share and leaderboard buttons and leaves twitterBtn null.
			if(CubeConst.CHANNEL_ID_FLAG!=0){
				//新浪微博,进入界面每次都检查
				//检查是否分享过新浪微博
				bool sinaShareFlag=false;
				if(sinaShareFlag==false){
					sinaShareFlag = Tools.TodayIsSharedTwitter();
				}
				twitterBtnObj2.SetActiveRecursively(true);
				
				GameObject twitterBtn=Tools.GetChildByName(twitterBtnObj2.transform, "TritterBtn").gameObject;
				// When Tools.TodayIsSharedTwitter reports a share today, the "U350" child of the
				// button is hidden.
				if(sinaShareFlag==true){
					GameObject u350Sprite = Tools.GetChildByName(twitterBtn.transform, "U350").gameObject;
					u350Sprite.SetActiveRecursively(false);
				}
				
				GameOverBtnList gameOverBtnListOrigin = gameOverBtnListObj2.gameObject.GetComponent<GameOverBtnList>();
				if(gameOverBtnListOrigin!=null){
					UnityEngine.Object.DestroyObject(gameOverBtnListOrigin);
				}
				gameOverBtnList2 = gameOverBtnListObj2.gameObject.AddComponent<GameOverBtnList>();
				// After a share made just now, twitterBtn stays null, so the new GameOverBtnList
				// gets no share button reference.
				if(Tools.AlreadySharedJustNow()==true){
					gameOverBtnList2.twitterBtn = null;
				}else{
					gameOverBtnList2.twitterBtn = twitterBtn;
				}
			}else{
				//appstore
				//不显示分享新浪微博按钮
				twitterBtnObj2.SetActiveRecursively(false);
				GameOverBtnList gameOverBtnList2Origin = gameOverBtnListObj2.gameObject.GetComponent<GameOverBtnList>();
				if(gameOverBtnList2Origin!=null){
					UnityEngine.Object.DestroyObject(gameOverBtnList2Origin);
				}
				gameOverBtnList2 = gameOverBtnListObj2.gameObject.AddComponent<GameOverBtnList>();
				gameOverBtnList2.twitterBtn = null;
				
				GameObject leaderBoardBtnObj=Tools.GetChildByName(gameOverBtnListObj2, "LeaderBoardBtnObj").gameObject;
				if(leaderBoardBtnObj!=null){
					leaderBoardBtnObj.SetActiveRecursively(false);
				}
				
			}
			// The novice-guide object is passed only while NoviceGuideSign_4 is 0; any other value
			// gives null.
			if(CubeDB.playerDB.NoviceGuideSign_4==0){
				gameOverBtnList2.gameOverNoviceGuideSprite = noviceGuideObj.gameObject;
			}else{
				gameOverBtnList2.gameOverNoviceGuideSprite = null;
			}
			break;
		}
	}
	/// <summary>
	/// Returns the stored challenge best only; the current SCORE is not compared here.
	/// </summary>
	public int GetDareModeHighScore(){
		return CubeDB.dareModeDBObj.lastTopScore;
	}
	
	/// <summary>
	/// Sets the time origin read by RunScore and GameOverRunScore, so it must run before their
	/// first call.
	/// </summary>
	public void InitRunScore(){
		runScoreStartTime = Time.time;
	}
	/// <summary>
	/// Meant to be called each frame. For 0.4 s after InitRunScore, the mode's label shows random
	/// digits, as many as SCORE has, and the method returns false. From then on it writes the real
	/// score and returns true. Example: SCORE 1234 shows something like "8051" at 0.2 s and "1234"
	/// from 0.4 s.
	/// </summary>
	public bool RunScore(UILabel levelModeLbl, UILabel dareModeLbl, 
						GameObject PassLevelDareModeUI, GameObject PassLevelLevelModeUI){
		float timeInterval = Time.time - runScoreStartTime;
		if(timeInterval>=0.4f){
			switch(CubeConst.GAME_MODE){
			case CubeConst.GAME_MODE_LEVEL:
				levelModeLbl.text = CubeConst.SCORE+"";
				return true;
			case CubeConst.GAME_MODE_CHALLENGE:
				dareModeLbl.text = CubeConst.SCORE+"";
				return true;
			}
		}
		int numCount = 0;
		switch(CubeConst.GAME_MODE){
		case CubeConst.GAME_MODE_LEVEL:
			numCount = CubeConst.SCORE.ToString().Length;
			levelModeLbl.text = GetDisOrderNum(CubeConst.SCORE);
			break;
		case CubeConst.GAME_MODE_CHALLENGE:
			dareModeLbl.text = GetDisOrderNum(CubeConst.SCORE);
			break;
		}
		return false;
	}
	//获取乱序数字
	private string GetDisOrderNum(int num){
		int numCount = num.ToString().Length;
		string resultStr = "";
		for(int i=1; i<=numCount; i++){
			resultStr = resultStr + UnityEngine.Random.Range(0, 10) +"";
		}
		return resultStr;
	}
	
	/// <summary>
	/// Fills the challenge pass-level panel. The record block shows the better of the current run
	/// and the stored best, the main info shows coins and the current level, and a fresh
	/// DareModeRecord is attached last.
	/// </summary>
	public void TrimPassLevelDareModeRecord(GameObject passLevelDareModeUI){
		Transform fatherTrans = Tools.GetChildByName(passLevelDareModeUI.transform, "Panel");
		Transform record = Tools.GetChildByName(fatherTrans, "record");
		DareModeRecord dareRecord = record.gameObject.GetComponent<DareModeRecord>();
		if(dareRecord!=null){
			UnityEngine.Object.DestroyObject(dareRecord);
		}
		record.gameObject.SetActiveRecursively(true);
		// The record block is reactivated and returned to x = 550 each time, before the new
		// DareModeRecord is added.
		record.localPosition = new Vector3(550,0,0);
		
		String levelStr = "";
		// The current run is shown as the best when it beats lastTopScore or no best is stored yet
		// (0). Example: with lastTopScore 800, SCORE 950 shows "950" and the current level, while
		// SCORE 700 shows "800" and lastLevelStr.
		if(CubeConst.SCORE>CubeDB.dareModeDBObj.lastTopScore||CubeDB.dareModeDBObj.lastTopScore==0){
			Transform lblHighScore2 = Tools.GetChildByName(record, "Lbl_HighScore");
			Transform lblHighLevel2 = Tools.GetChildByName(record, "Lbl_HighLevel");
			lblHighScore2.GetComponent<UILabel>().text = CubeConst.SCORE+"";
			lblHighLevel2.GetComponent<UILabel>().text = 	"LEVEL "+CubeConst.level;
		}else{
			Transform lblHighScore2 = Tools.GetChildByName(record, "Lbl_HighScore");
			Transform lblHighLevel2 = Tools.GetChildByName(record, "Lbl_HighLevel");
			lblHighScore2.GetComponent<UILabel>().text = CubeDB.dareModeDBObj.lastTopScore+"";
			lblHighLevel2.GetComponent<UILabel>().text = "LEVEL "+CubeDB.dareModeDBObj.lastLevelStr;
		}
		levelStr = "LEVEL ";
		
		Transform mainPanelInfo = Tools.GetChildByName(fatherTrans, "mainPanelInfo");
		
		Transform lblCoins = Tools.GetChildByName(mainPanelInfo, "Lbl_Coins");
		lblCoins.GetComponent<UILabel>().text = "" + Tools.GetConvertCoins();
		
		Transform lblLevel = Tools.GetChildByName(mainPanelInfo, "Lbl_Level");
		lblLevel.GetComponent<UILabel>().text = levelStr + CubeConst.level;
		
		record.gameObject.AddComponent<DareModeRecord>();
	}
	
	/// <summary>
	/// Maps a single digit 0–9 to its sprite name; any other value, such as 10 or -1, gives an
	/// empty string.
	/// </summary>
	private string GetSpriteNameByScore(int score){
		switch(score){
		case 0:
			return "0_ui_score";
		case 1:
			return "1_ui_score";
		case 2:
			return "2_ui_score";
		case 3:
			return "3_ui_score";
		case 4:
			return "4_ui_score";
		case 5:
			return "5_ui_score";
		case 6:
			return "6_ui_score";
		case 7:
			return "7_ui_score";
		case 8:
			return "8_ui_score";
		case 9:
			return "9_ui_score";
		default:
			return "";	
		}
	}
	/// <summary>
	/// Returns the stored best for the big-level slot matching CubeConst.level 1–6. Any other level
	/// returns 0, which the callers below treat as no record.
	/// </summary>
	public int GetLevelModeScoreByLevel(){
		int orginLastScore = 0;
		switch(CubeConst.level){
		case 1:
			orginLastScore = CubeDB.bigLevelDBObj.firstLevel.score;
			break;
		case 2:
			orginLastScore = CubeDB.bigLevelDBObj.secondLevel.score;
			break;
		case 3:
			orginLastScore = CubeDB.bigLevelDBObj.thirdLevel.score;
			break;
		case 4:
			orginLastScore = CubeDB.bigLevelDBObj.fourthLevel.score;
			break;
		case 5:
			orginLastScore = CubeDB.bigLevelDBObj.fivethLevel.score;
			break;
		case 6:
			orginLastScore = CubeDB.bigLevelDBObj.sixthLevel.score;
			break;
		}
		return orginLastScore;
	}
	/// <summary>
	/// Fills the level-mode best-score bar. It activates and repositions the bar, then shows SCORE
	/// if it beats the stored best or none is stored, and the stored best otherwise. A new
	/// LevelModeRecord is attached last.
	/// </summary>
	public void TrimLevelModePassLevelRecord(GameObject PassLevelLevelModeUI){
		int score = GetLevelModeScoreByLevel();
		Transform fatherTrans = Tools.GetChildByName(PassLevelLevelModeUI.transform, "Panel");
		Transform mainPanelInfo = Tools.GetChildByName(fatherTrans.transform, "mainPanelInfo");
		Transform bestScoreBar = Tools.GetChildByName(mainPanelInfo, "HighScoreBar");
		bestScoreBar.gameObject.SetActiveRecursively(true);
		LevelModeRecord record = bestScoreBar.GetComponent<LevelModeRecord>();
		if(record!=null){
			UnityEngine.Object.DestroyObject(record);
		}
		bestScoreBar.localPosition = new Vector3(550,145.4727f,0);
		Transform lblHighScore = Tools.GetChildByName(bestScoreBar, "Lbl_HighScore");
		if(score<CubeConst.SCORE || score==0){
			//破纪录了
			lblHighScore.GetComponent<UILabel>().text = CubeConst.SCORE+"";
		}else{
			lblHighScore.GetComponent<UILabel>().text = score+"";
		}
		bestScoreBar.gameObject.AddComponent<LevelModeRecord>();
	}
	/// <summary>
	/// Spawns the new-record prefab under UICamera.currentCamera when this run sets a record. Level
	/// mode needs a strictly higher score than the stored one. Challenge mode also counts a tie
	/// with lastTopScore, and both modes count any score when the stored best is 0.
	/// </summary>
	public void PlayNewRecordAnim(float aminHeight){
		bool haveNewRecord = false;
		switch(CubeConst.GAME_MODE){
		case CubeConst.GAME_MODE_LEVEL:
			int score = GetLevelModeScoreByLevel();
			if(score<CubeConst.SCORE || score==0){
				//破纪录了
				haveNewRecord = true;
			}
			break;
		case CubeConst.GAME_MODE_CHALLENGE:
			if(CubeConst.SCORE>=CubeDB.dareModeDBObj.lastTopScore ||CubeDB.dareModeDBObj.lastTopScore==0 ){
				//破纪录了
				haveNewRecord = true;
			}
			break;
		}
		if(haveNewRecord==true){
			
			Camera cameraObj =  UICamera.currentCamera;
			GameObject xinjiluObj = (GameObject)Resources.Load("publicPrefabs/xinjilu");
			Vector3 emptyPos=new Vector3();
			GameObject xinjiluObjInstance = (GameObject)GameObject.Instantiate(xinjiluObj, emptyPos , xinjiluObj.transform.rotation);
			// Layer 8 is set on the root, and through Tools.UpdateTransFormLayer on its children,
			// so the whole instance shares that layer.
			xinjiluObjInstance.layer = 8;
			Tools.UpdateTransFormLayer(xinjiluObjInstance.transform, 8);
			
			// After parenting, position, rotation and scale are relative to the camera. The object
			// is turned 180° on Y and scaled by 150 on each axis.
			xinjiluObjInstance.transform.parent = cameraObj.transform;
			xinjiluObjInstance.transform.localPosition = new Vector3(152.4f, aminHeight,-10);
			
			xinjiluObjInstance.transform.localEulerAngles = new Vector3(0, 180, 0);
			
			xinjiluObjInstance.transform.localScale = new Vector3(150, 150, 150);
			
			xinjiluObjInstance.name = "newRecordAnime";
			AddPassLevelScoreObjList(xinjiluObjInstance);
		}
	}
	/// <summary>
	/// Spawns the star prefab, stores startCount in CubeConst.TempStarCount and attaches
	/// XingXingAnim with the three star clips. It then destroys the star children beyond the earned
	/// count. Example: 1 keeps xing_1/xing_1h and removes the 2 and 3 pairs. 0 also stops the
	/// animation and removes all six, while 3 or any unlisted value keeps them all.
	/// </summary>
	public void TrimPassLevelAnime(int startCount){	
		GameObject passLevelAnimeObj = (GameObject)Resources.Load("publicPrefabs/xingxing");
		Vector3 cameraPos = Camera.mainCamera.transform.position;
		// This spawn position holds only briefly: the instance is reparented to the main camera
		// and given a fixed localPosition further down.
		Vector3 item = GetFrontPosition(cameraPos, -3.5f);
		
		GameObject animeInstanceObj = (GameObject) GameObject.Instantiate(
				passLevelAnimeObj, item , passLevelAnimeObj.transform.rotation);
		CubeConst.TempStarCount = startCount;
		GameObject xing3Obj = Tools.GetChildByName(animeInstanceObj.transform, "sanxing").gameObject;
		xing3Obj.AddComponent<XingXingAnim>();
		xing3Obj.GetComponent<XingXingAnim>().InitStarClip(CubeService.audioSource, firstStarSound, secondStarSound, thirdStarSound);
		//处理星星数定制动画
		switch(startCount){
		case 0:
		{
			xing3Obj.transform.animation.Stop();
			Transform xing_1 = Tools.GetChildByName(xing3Obj.transform, "xing_1");
			Transform xing_1h = Tools.GetChildByName(xing3Obj.transform, "xing_1h");
			Transform xing_2 = Tools.GetChildByName(xing3Obj.transform, "xing_2");
			Transform xing_2h = Tools.GetChildByName(xing3Obj.transform, "xing_2h");
			Transform xing_3 = Tools.GetChildByName(xing3Obj.transform, "xing_3");
			Transform xing_3h = Tools.GetChildByName(xing3Obj.transform, "xing_3h");
			UnityEngine.Object.DestroyObject(xing_1.gameObject);
			UnityEngine.Object.DestroyObject(xing_1h.gameObject);
			UnityEngine.Object.DestroyObject(xing_2.gameObject);
			UnityEngine.Object.DestroyObject(xing_2h.gameObject);
			UnityEngine.Object.DestroyObject(xing_3.gameObject);
			UnityEngine.Object.DestroyObject(xing_3h.gameObject);
			break;
		}
		case 1:
		{
			Transform xing_2 = Tools.GetChildByName(xing3Obj.transform, "xing_2");
			Transform xing_2h = Tools.GetChildByName(xing3Obj.transform, "xing_2h");
			Transform xing_3 = Tools.GetChildByName(xing3Obj.transform, "xing_3");
			Transform xing_3h = Tools.GetChildByName(xing3Obj.transform, "xing_3h");
			UnityEngine.Object.DestroyObject(xing_2.gameObject);
			UnityEngine.Object.DestroyObject(xing_2h.gameObject);
			UnityEngine.Object.DestroyObject(xing_3.gameObject);
			UnityEngine.Object.DestroyObject(xing_3h.gameObject);
			break;
		}
		case 2:
		{
			Transform xing_3 = Tools.GetChildByName(xing3Obj.transform, "xing_3");
			Transform xing_3h = Tools.GetChildByName(xing3Obj.transform, "xing_3h");
			UnityEngine.Object.DestroyObject(xing_3.gameObject);
			UnityEngine.Object.DestroyObject(xing_3h.gameObject);
			break;
		}
		case 3:
			//do nothing
			break;
		}
		// The instance is registered both in Tools.destroyList and through
		// AddPassLevelScoreObjList, and named "passLevelAnime".
		Tools.destroyList.Add(animeInstanceObj);
		animeInstanceObj.transform.parent = Camera.mainCamera.transform;
		animeInstanceObj.transform.localPosition = new Vector3(-0.01f, 1.05f, 3.3f);
		animeInstanceObj.name = "passLevelAnime";
		// LookAt runs after the local position is set, so the instance faces the main camera from
		// its final spot.
		animeInstanceObj.transform.LookAt(Camera.mainCamera.transform);
		AddPassLevelScoreObjList(animeInstanceObj);
	}
	
	/// <summary>
	/// Plays the queued star sounds in order 1, 2, 3, at most one per call, and removes each played
	/// index. Index 1 plays at once; 2 and 3 wait until 0.5 s after the previous sound. Example
	/// with all three queued: a call at t=0 plays 1, t=0.3 plays nothing, t=0.5 plays 2 and t=1.0
	/// plays 3. An empty queue keeps moving the timer to now.
	/// </summary>
	public void PlayStarAnimeSound(){
		List<int> starSoundIndexList = GetStarSoundIndexList();
		if(starSoundIndexList.Count<=0){
			playStarAnimStartTime = Time.time;
			return;
		}
		// The loop runs over a sorted copy, so RemoveFromStarIndexList can change the source list
		// inside the loop without disturbing the foreach.
		List<int> tempList = new List<int>();
		foreach(int soundIndex in starSoundIndexList){
			tempList.Add(soundIndex);
		}
		tempList.Sort();
		foreach(int index in tempList){
			switch(index){
			case 1:
				audioSource.PlayOneShot(firstStarSound);
				playStarAnimStartTime = Time.time;
				RemoveFromStarIndexList(1);
				break;
			case 2:
				float timeInterval = Time.time - playStarAnimStartTime;
				if(timeInterval>=0.5f){
					audioSource.PlayOneShot(secondStarSound);
					playStarAnimStartTime = Time.time;
					RemoveFromStarIndexList(2);
				}
				break;
			case 3:
				timeInterval = Time.time - playStarAnimStartTime;
				if(timeInterval>=0.5f){
					audioSource.PlayOneShot(thirdStarSound);
					playStarAnimStartTime = Time.time;
					RemoveFromStarIndexList(3);
				}
				break;
			}
		}
		return;
	}
	
	/// <summary>
	/// Only challenge mode pays coins: Mathf.RoundToInt(SCORE * 0.004). Example: 1000 gives 4 and
	/// 1250 gives 5. The reward is added to the player's coins, kept in LEVEL_COINS and saved.
	/// Level mode changes nothing.
	/// </summary>
	public void ConvertCoins(){
		int thisGameReward =0;
		switch(CubeConst.GAME_MODE){
		case CubeConst.GAME_MODE_LEVEL:
			break;
		case CubeConst.GAME_MODE_CHALLENGE:
			thisGameReward = Mathf.RoundToInt(CubeConst.SCORE * 0.004f);
			CubeDB.playerDB.coinsCount = CubeDB.playerDB.coinsCount + thisGameReward;
			CubeConst.LEVEL_COINS = thisGameReward;
			XmlManager xmlManager = new XmlManager();
			xmlManager.SavePlayerData(CubeDB.playerDB);
			break;
		}
	}
	
	/// <summary>
	/// Clears LEVEL_COINS, subtracts coins and saves. No bound is applied, so the count goes below
	/// zero when coins exceeds it.
	/// </summary>
	public void DeductionCoins(int coins){
		CubeConst.LEVEL_COINS = 0;
		CubeDB.playerDB.coinsCount = CubeDB.playerDB.coinsCount - coins;
		XmlManager xmlManager = new XmlManager();
		xmlManager.SavePlayerData(CubeDB.playerDB);
	}
	
	/// <summary>
	/// In challenge mode it clears lastLevel and lastScore but keeps lastTopScore, or creates a new
	/// DareModeDB if none exists. The record is saved in either case.
	/// </summary>
	public void ResetGameOverDB(){
		switch(CubeConst.GAME_MODE){
		case CubeConst.GAME_MODE_LEVEL:
			//这里不操作了，因为在首页修改小关卡的时候统一处理了
			break;
		case CubeConst.GAME_MODE_CHALLENGE:
			XmlManager xmlManager = new XmlManager();
			if(CubeDB.dareModeDBObj!=null){
				CubeDB.dareModeDBObj.lastLevel = 0;
				CubeDB.dareModeDBObj.lastScore = 0;
			}else{
				CubeDB.dareModeDBObj=new DareModeDB();
			}
			xmlManager.SaveDareModeDB(CubeDB.dareModeDBObj);
			break;
		}
	}
	
	//在这里山发排行榜的统计结果
	public void NoteLocalLeaderboard(){
		// Challenge mode only. The local leaderboard holds up to 10 entries: under 10, the run is
		// appended. When full, the scan tracks the lowest score below SCORE, first found on ties,
		// and replaces it. Example: with a lowest entry of 200 and SCORE 250, the 200 entry is
		// removed and the run is appended at the end. If no entry is below SCORE, nothing changes.
		// Entries are not sorted.
		if(CubeConst.GAME_MODE == CubeConst.GAME_MODE_CHALLENGE){
		XmlManager xmlManager = new XmlManager();
		if(CubeDB.localLeaderboardDB.leaderboardList.Count<10){
			LocalLeaderboard localLeaderBoard = new LocalLeaderboard(CubeConst.SCORE, CubeConst.level, "");
			CubeDB.localLeaderboardDB.leaderboardList.Add(localLeaderBoard);
		}else{
			int tmpScore = CubeConst.SCORE;
			int removeIndex = -1;
			for(int i=0;i<CubeDB.localLeaderboardDB.leaderboardList.Count; i++){
				LocalLeaderboard localLeaderBoard = CubeDB.localLeaderboardDB.leaderboardList[i];
				if(localLeaderBoard.score < tmpScore){
					tmpScore = localLeaderBoard.score;
					removeIndex = i;
				}
			}
			if(removeIndex>-1){
				CubeDB.localLeaderboardDB.leaderboardList.RemoveAt(removeIndex);
				LocalLeaderboard localLeaderBoard = new LocalLeaderboard(CubeConst.SCORE, CubeConst.level, "");
				CubeDB.localLeaderboardDB.leaderboardList.Add(localLeaderBoard);
			}
		}
		xmlManager.SaveLocalLeaderboardData(CubeDB.localLeaderboardDB);
		//方便传给网络端当前挑战的最高分数
		if(CubeConst.SCORE > CubeDB.dareModeDBObj.lastTopScore){
			CubeDB.dareModeDBObj.lastLevelStr = CubeConst.level+"";
			CubeDB.dareModeDBObj.lastTopScore = CubeConst.SCORE;
		}
		xmlManager.SaveDareModeDB(CubeDB.dareModeDBObj);
	}
	}
	/// <summary>
	/// The game-over sound plays in every mode; the animation prefab is spawned only in challenge
	/// mode.
	/// </summary>
	public void PlayGameOverFontAnime(){
			audioSource.PlayOneShot(gameOverSound);
		switch(CubeConst.GAME_MODE){
		case CubeConst.GAME_MODE_CHALLENGE:
			//GameOver动画效果：放到后7行中间位置做动画效果，并最终消失掉
			GameObject gameOverAnimeObj = (GameObject)Resources.Load("publicPrefabs/GameOverAnime");
			GameObject gameOverAnimeInstanceObj = (GameObject)GameObject.Instantiate(gameOverAnimeObj,gameOverAnimeObj.transform.position,gameOverAnimeObj.transform.rotation);
			gameOverAnimeInstanceObj.transform.parent = uiCameraObj.transform;
			Vector3 oldPosition = gameOverAnimeInstanceObj.transform.localPosition;
			// The instance keeps the prefab's y and z under uiCameraObj; only x is set to 15.
			gameOverAnimeInstanceObj.transform.localPosition = new Vector3(15,oldPosition.y,oldPosition.z);
			AddAnimationTempList(gameOverAnimeInstanceObj);
			break;
		}
	}
	
	/// <summary>
	/// Activates the mode's game-over panel, sets the back-event flag and hides the button row.
	/// ShowGameOverBtn shows that row again. In challenge mode it also saves the best score and
	/// level to WeiboBoard settings and, when the network signal is nonzero, uploads them and
	/// styles the share button.
	/// </summary>
	public void ShowGameOverUI(GameObject GameOverDareModeUI, GameObject GameOverLevelModeUI){
		switch(CubeConst.GAME_MODE){
		case CubeConst.GAME_MODE_CHALLENGE:
			//显示UI层
			Tools.SetBackwardEventFlag(CubeConst.BACKWARD_DareMode_GameOver);
			GameOverDareModeUI.SetActiveRecursively(true);
			Transform fatherTrans = Tools.GetChildByName(GameOverDareModeUI.transform, "Panel");
			Transform mainPanelInfo = Tools.GetChildByName(fatherTrans.transform, "mainPanelInfo");
			Transform gameOverBtnListObj = Tools.GetChildByName(mainPanelInfo,"BtnListObj");
			gameOverBtnListObj.gameObject.SetActiveRecursively(false);
			
			Transform noviceGuideObj = Tools.GetChildByName(mainPanelInfo, "NoviceGuideObj");
			
			int historyHighScore = WeiboBoard.GetSettingsInt("ahighscore", 0);
			int historyHighLevel = WeiboBoard.GetSettingsInt("alevel", 0);
			// Only strict improvements update the stored value and set its two update flags. A
			// flag stays at 1 until onUpdateScore clears it, so a later game-over retries the
			// upload.
			if(CubeConst.SCORE > historyHighScore){
				WeiboBoard.SetSettings("ahighscore", CubeConst.SCORE.ToString());
				WeiboBoard.SetSettings("ahighscore_updated", "1");
				WeiboBoard.SetSettings("ahighscore_updated_gamecenter", "1");
			}
			
			if(CubeConst.level > historyHighLevel){
				WeiboBoard.SetSettings("alevel", CubeConst.level.ToString());
				WeiboBoard.SetSettings("alevel_updated", "1");
				WeiboBoard.SetSettings("alevel_updated_gamecenter", "1");
			}
			
			// With no network signal (0), both the upload and the share-button styling are
			// skipped.
			if(PluginInterface.GetNetSignal() != 0){
				if(WeiboBoard.IsWeiboLogin()){
					int score = WeiboBoard.GetSettingsInt("ahighscore", 0);
					int level = WeiboBoard.GetSettingsInt("alevel", 0);
					int scoreChanged = WeiboBoard.GetSettingsInt("ahighscore_updated", 0);
					int levelChanged = WeiboBoard.GetSettingsInt("alevel_updated", 0);
					if(scoreChanged == 1 || levelChanged == 1){
						WeiboBoard.UpdateScore(null, 0, score, level, 0, 0, 0, onUpdateScore);
					}
				}
				
				if(Social.localUser.authenticated){
					int gameCenterHighScore = WeiboBoard.GetSettingsInt("ahighscore", 0);
					int gameCenterHighLevel = WeiboBoard.GetSettingsInt("alevel", 0);
					int gameCenterScoreChanged = WeiboBoard.GetSettingsInt("ahighscore_updated_gamecenter", 0);
					int gameCenterLevelChanged = WeiboBoard.GetSettingsInt("alevel_updated_gamecenter", 0);
					if(gameCenterScoreChanged == 1) {}
					if(gameCenterLevelChanged == 1) {}
				}
				
				GameObject twitterBtnObj2 = Tools.GetChildByName(gameOverBtnListObj, "TritterBtnObj").gameObject;
				GameObject twitterBtn = Tools.GetChildByName(twitterBtnObj2.transform, "TritterBtn").gameObject;
				GameObject twitterBtnBg = Tools.GetChildByName(twitterBtn.transform, "Background").gameObject;
				UISprite twitterBtnSprite = twitterBtnBg.GetComponent<UISprite>();
				// After a share made just now, the button shows "ingame_sina_dead" and its
				// UIButton is disabled; otherwise it shows "ingame_sina" and is enabled.
				if(Tools.AlreadySharedJustNow()){
					twitterBtnSprite.spriteName = "ingame_sina_dead";
					twitterBtn.GetComponent<UIButton>().enabled = false;
				}else{
					twitterBtnSprite.spriteName = "ingame_sina";
					twitterBtn.GetComponent<UIButton>().enabled = true;
				}
				// The background is set to 115×114 on x and y, keeping its z scale.
				Vector3 change = twitterBtnBg.transform.localScale;
				twitterBtnBg.transform.localScale = new Vector3(115, 114, change.z);
			}
			
			break;
		case CubeConst.GAME_MODE_LEVEL:
			//显示UI层
			Tools.SetBackwardEventFlag(CubeConst.BACKWARD_LEVELMODE_GameOver);
			GameOverLevelModeUI.SetActiveRecursively(true);
			Transform fatherTrans2 = Tools.GetChildByName(GameOverLevelModeUI.transform, "Panel");
			Transform mainPanelInfo2 = Tools.GetChildByName(fatherTrans2.transform, "mainPanelInfo");
			Transform gameOverBtnListObj2 = Tools.GetChildByName(mainPanelInfo2,"BtnListObj");
			gameOverBtnListObj2.gameObject.SetActiveRecursively(false);
			break;
		}
	}
	
	/// <summary>
	/// On success it clears only the two WeiboBoard upload flags, so later game-overs don't resend
	/// until a new best sets them. The "_gamecenter" flags are left as they are.
	/// </summary>
	void onUpdateScore(WeiboState state, int scoreGroup, object callbackarg){
		if(state == WeiboState.STATE_SUCCESS) {
			WeiboBoard.ClearSettings("ahighscore_updated");
			WeiboBoard.ClearSettings("alevel_updated");
		}
	}
	
	/// <summary>
	/// Game-over version of RunScore with a 0.5 s window. Level mode returns true at once and
	/// leaves its label untouched. Challenge mode shows random digits until 0.5 s after
	/// InitRunScore, then writes SCORE and returns true.
	/// </summary>
	public bool GameOverRunScore(UILabel levelModeLbl, UILabel dareModeLbl, 
								GameObject GameOverDareModeUI, GameObject GameOverLevelModeUI){
		switch(CubeConst.GAME_MODE){
		case CubeConst.GAME_MODE_LEVEL:
			return true;
		}
		float timeInterval = Time.time - runScoreStartTime;
		if(timeInterval>=0.5f){
			switch(CubeConst.GAME_MODE){
			case CubeConst.GAME_MODE_LEVEL:
				levelModeLbl.text = CubeConst.SCORE+"";
				return true;
			case CubeConst.GAME_MODE_CHALLENGE:
				dareModeLbl.text = CubeConst.SCORE+"";
				return true;
			}
		}
		switch(CubeConst.GAME_MODE){
		case CubeConst.GAME_MODE_LEVEL:
			levelModeLbl.text = GetDisOrderNum(CubeConst.SCORE);
			break;
		case CubeConst.GAME_MODE_CHALLENGE:
			dareModeLbl.text = GetDisOrderNum(CubeConst.SCORE);
			break;
		}
		return false;
	}
	
	/// <summary>
	/// Same fill-in as TrimPassLevelDareModeRecord, except the best-score labels sit under the
	/// "moveInfo" child and the record block is not activated here.
	/// </summary>
	public void TrimDareModeGameOverRecord(GameObject GameOverDareModeUI){
		Transform fatherTrans = Tools.GetChildByName(GameOverDareModeUI.transform, "Panel");
		Transform record = Tools.GetChildByName(fatherTrans, "record");
		// As in the pass-level version, any existing DareModeRecord is removed before a new one is
		// added.
		DareModeRecord dareRecord = record.gameObject.GetComponent<DareModeRecord>();
		if(dareRecord!=null){
			UnityEngine.Object.DestroyObject(dareRecord);
		}
		record.localPosition = new Vector3(550,0,0);
		Transform moveInfo = Tools.GetChildByName(record, "moveInfo");
		String levelStr = "";
		if(CubeConst.SCORE>CubeDB.dareModeDBObj.lastTopScore||CubeDB.dareModeDBObj.lastTopScore==0){
			Transform lblHighScore2 = Tools.GetChildByName(moveInfo, "Lbl_HighScore");
			Transform lblHighLevel2 = Tools.GetChildByName(moveInfo, "Lbl_HighLevel");
			lblHighScore2.GetComponent<UILabel>().text = CubeConst.SCORE+"";
			lblHighLevel2.GetComponent<UILabel>().text = 	"LEVEL "+CubeConst.level;
		}else{
			Transform lblHighScore2 = Tools.GetChildByName(moveInfo, "Lbl_HighScore");
			Transform lblHighLevel2 = Tools.GetChildByName(moveInfo, "Lbl_HighLevel");
			lblHighScore2.GetComponent<UILabel>().text = CubeDB.dareModeDBObj.lastTopScore+"";
			lblHighLevel2.GetComponent<UILabel>().text = "LEVEL "+CubeDB.dareModeDBObj.lastLevelStr;
		}
		levelStr = "LEVEL ";
		
		Transform mainPanelInfo = Tools.GetChildByName(fatherTrans, "mainPanelInfo");
		
		Transform lblCoins = Tools.GetChildByName(mainPanelInfo, "Lbl_Coins");
		lblCoins.GetComponent<UILabel>().text = "" + Tools.GetConvertCoins();
		
		Transform lblLevel = Tools.GetChildByName(mainPanelInfo, "Lbl_Level");
		lblLevel.GetComponent<UILabel>().text = levelStr + CubeConst.level;
		
		record.gameObject.AddComponent<DareModeRecord>();
	}
	
	/// <summary>
	/// Counts which of bits 1, 2 and 4 of Level_Star_Count are set; higher bits are ignored.
	/// Example: 5 (binary 101) gives 2, and 8 gives 0.
	/// </summary>
	public int GetStarCount(){
		int starCount=0;
		if((CubeConst.Level_Star_Count&1)>0){
			starCount++;
		}
		if((CubeConst.Level_Star_Count&2)>0){
			starCount++;
		}
		if((CubeConst.Level_Star_Count&4)>0){
			starCount++;
		}
		return starCount;
	}
	
	/// <summary>
	/// Reads the big-level record for CubeConst.BigLevel only to check that it exists. If it does,
	/// the slot numbered smallLevel (1–6) has its smallLevel set to that number; for example, 3
	/// sets thirdLevel.smallLevel to 3. CubeDB.bigLevelDBObj is then saved under the bigLevel
	/// argument whether or not the read succeeded, and the save result is returned.
	/// </summary>
	public bool UnLockLevelModeSmallLevel(int bigLevel, int smallLevel){
		XmlManager xmlManager = new XmlManager();
		BigLevel levelObj = xmlManager.ReadBigLevelModeDB(CubeConst.BigLevel);
		if(levelObj!=null){
			switch(smallLevel){
			case 1:
				CubeDB.bigLevelDBObj.firstLevel.smallLevel = smallLevel;
				break;
			case 2:
				CubeDB.bigLevelDBObj.secondLevel.smallLevel = smallLevel;
				break;
			case 3:
				CubeDB.bigLevelDBObj.thirdLevel.smallLevel = smallLevel;
				break;
			case 4:
				CubeDB.bigLevelDBObj.fourthLevel.smallLevel = smallLevel;
				break;
			case 5:
				CubeDB.bigLevelDBObj.fivethLevel.smallLevel = smallLevel;
				break;
			case 6:
				CubeDB.bigLevelDBObj.sixthLevel.smallLevel = smallLevel;
				break;
			}
		}
		return xmlManager.SaveBigLevelModeDB(bigLevel, CubeDB.bigLevelDBObj);
	}
}
