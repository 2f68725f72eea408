/*
 * Records the outcome of a cleared level and turns game events into achievements, which it queues
 * and persists. It also drives the achievement banner and the sound controls. SavePassLevelDB
 * branches on CubeConst.GAME_MODE. In mode 1 it updates the shared bigLevelDBObj record, saves it,
 * and may create the next big level's record. It then asks GetAchievementAction for star-based
 * awards. In mode 2 it awards the challenge prize and calls UpdateChallengeLastTopScore.
 * GetAchievementAction skips IDs already in achievementDBObj and adds new ones to the display
 * list. MoveAchievement then shows that list one entry per call. Both persist through XmlManager,
 * and the sound helpers set volumes on AudioSources under the main camera.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using JalriTo.Board;

public partial class CubeService : CubeDB
{
	/*
	 * 过关后为当前玩家保存游戏记录信息
	 * */
	public void SavePassLevelDB ()
	{
		// Only mode 1 sets a star count, so modes 2 and 3 log a star count of 0 in the closing
		// action log.
		int starCount = 0;
		XmlManager xmlManager = new XmlManager ();
		// Mode 1 updates the big-level record, mode 2 updates challenge records, and mode 3 does
		// nothing here but still reaches the log.
		switch (CubeConst.GAME_MODE) {
		case 1:
			starCount = GetStarCount ();	
			// The small level that clearing this one unlocks; case 6 ignores it.
			int next = CubeConst.level+1;
			// The stored record is only tested for null. All updates go to the bigLevelDBObj
			// field, and that field is what gets saved afterwards.
			BigLevel bigLevel = xmlManager.ReadBigLevelModeDB (CubeConst.BigLevel);
			//是否是正确的大关卡
			bool isTrueBigLevel = false;
			if (bigLevel != null) {
				// Each case stamps its own slot and raises the slot's score and star count only
				// upward. It unlocks the following slot by writing its smallLevel, except slot 6,
				// which instead decides whether the next big level may open.
				switch (CubeConst.level) {
					case 1:
						{
							bigLevelDBObj.firstLevel.smallLevel = CubeConst.level;
							// Best-so-far rule. A stored 1200 against a new score of 900 stays
							// 1200, while stored 2 stars against 3 earned becomes 3.
							if (bigLevelDBObj.firstLevel.score < CubeConst.SCORE) {	
								bigLevelDBObj.firstLevel.score = CubeConst.SCORE;
							}
							if (bigLevelDBObj.firstLevel.starCount < starCount) {
								bigLevelDBObj.firstLevel.starCount = starCount;
							}
							// Writing the second slot's smallLevel is what marks small level 2 as
							// reached.
							bigLevelDBObj.secondLevel.smallLevel = next;
						}
						break;
					case 2:
						{
							bigLevelDBObj.secondLevel.smallLevel = CubeConst.level;
							if (bigLevelDBObj.secondLevel.score < CubeConst.SCORE) {
								bigLevelDBObj.secondLevel.score = CubeConst.SCORE;
							}
							if (bigLevelDBObj.secondLevel.starCount < starCount) {
								bigLevelDBObj.secondLevel.starCount = starCount;
							}
							bigLevelDBObj.thirdLevel.smallLevel = next;
						}
						break;
					case 3:
						{
							bigLevelDBObj.thirdLevel.smallLevel = CubeConst.level;
							if (bigLevelDBObj.thirdLevel.score < CubeConst.SCORE) {
								bigLevelDBObj.thirdLevel.score = CubeConst.SCORE;
							}
							if (bigLevelDBObj.thirdLevel.starCount < starCount) {
								bigLevelDBObj.thirdLevel.starCount = starCount;
							}
							bigLevelDBObj.fourthLevel.smallLevel = next;
						}
						break;
					case 4:
						{
							bigLevelDBObj.fourthLevel.smallLevel = CubeConst.level;
							if (bigLevelDBObj.fourthLevel.score < CubeConst.SCORE) {
								bigLevelDBObj.fourthLevel.score = CubeConst.SCORE;
							}
							if (bigLevelDBObj.fourthLevel.starCount < starCount) {
								bigLevelDBObj.fourthLevel.starCount = starCount;
							}
							bigLevelDBObj.fivethLevel.smallLevel = next;
						}
						break;
					case 5:
						{
							bigLevelDBObj.fivethLevel.smallLevel = CubeConst.level;
							if (bigLevelDBObj.fivethLevel.score < CubeConst.SCORE) {
								bigLevelDBObj.fivethLevel.score = CubeConst.SCORE;
							}
							if (bigLevelDBObj.fivethLevel.starCount < starCount) {
								bigLevelDBObj.fivethLevel.starCount = starCount;
							}
							bigLevelDBObj.sixthLevel.smallLevel = next;
						}
						break;
					case 6:
						{
							bigLevelDBObj.sixthLevel.smallLevel = CubeConst.level;
							if (bigLevelDBObj.sixthLevel.score < CubeConst.SCORE) {
								bigLevelDBObj.sixthLevel.score = CubeConst.SCORE;
							}
							if (bigLevelDBObj.sixthLevel.starCount < starCount) {
								bigLevelDBObj.sixthLevel.starCount = starCount;
							}
							//最后小关 判断是否开启下一大关
							int type = PluginInterface.GetChannelIDIndex ();
						  	// A channel index of -2 keeps the next big level locked; any other
						  	// value allows the star check below.
						  	if (type == -2) {
								isTrueBigLevel = false;
							} else {
								isTrueBigLevel = true;
							}
						}
						break;
				}
			} else {
				// No saved record for this big level yet, so a fresh one is built from this clear.
				// Only slot 2 is unlocked, as level + 1.
				SmallLevel sl = new SmallLevel (CubeConst.level,starCount,CubeConst.SCORE);
				bigLevelDBObj = new BigLevel (CubeConst.BigLevel,CubeConst.level,sl );
				bigLevelDBObj.secondLevel.smallLevel = CubeConst.level + 1;
			}
			// Saved in both branches, before the unlock check and the achievement checks, which
			// read the updated figures.
			xmlManager.SaveBigLevelModeDB (CubeConst.BigLevel, bigLevelDBObj);
			if (isTrueBigLevel) {
				// The total stars of the whole big level must reach 18 before the next one opens.
				int starCount2 = LevelManager.GetStarCount (CubeConst.BigLevel);
				if (starCount2 >= 18) {
					int next2 =  CubeConst.BigLevel + 1;
					// Big levels stop at 6, so clearing the sixth opens nothing further.
					if (next2 <= 6) {
						BigLevel bigLevel2 = xmlManager.ReadBigLevelModeDB (next2);
						// The next big level is created with small level 1 open and zero stars and
						// score. This only happens when it has no record yet, so existing progress
						// there is never overwritten.
						if (bigLevel2 == null) {
							bigLevel2 = new BigLevel (next2, 1, new SmallLevel (1, 0, 0));
							xmlManager.SaveBigLevelModeDB (next2, bigLevel2);
						}
					}
				}
			}
			//获得成就
			//任一小关卡获得的星数若大于或等于3颗星，得指定成就
			GetAchievementAction (4, 0);
			//指定大关卡中一共获得的星数，若大于或等于18颗星，得指定（大）成就
			GetAchievementAction (5, 0);
			break;
		// Challenge mode awards the level-based prize first, then rewrites the challenge record.
		case 2:
			//挑战模式
			//关卡过后得相应奖励
			GetAchievementAction (6, 0);
			// Written again now that the rescue bonus paid after the clear is in the score.
			UpdateChallengeLastTopScore (true);
			break;
		case 3:
			//成就模式
			break;
		}
		// The log takes the mode, big level, level and star count from this call; true marks a
		// passed level.
		string logString = Tools.getUserActionLog (CubeConst.GAME_MODE, CubeConst.BigLevel, CubeConst.level, starCount,true);
		WeiboBoard.RecordsUserAction (logString);
	}

	/*
	 * 挑战模式过后，得出最好成绩相应等级
	 * */
	private void UpdateChallengeLastTopScore (bool isPassLevel)
	{
		// Only challenge mode keeps this record; any other mode returns without touching storage.
		if (CubeConst.GAME_MODE != 2) {
			return;	
		}
		XmlManager xmlManager = new XmlManager ();
		// The stored copy is only tested for null; the writes go to the dareModeDBObj field.
		DareModeDB dareModeDB = xmlManager.ReadDareModeDB ();
		if (dareModeDB != null) {
			//成功通过
			if (isPassLevel) {
				dareModeDBObj.isPassLevel = true;
				// The top score and the level that earned it change only on a strict improvement.
				// A stored 5000 against a new 5000 keeps the older level string.
				if (CubeConst.SCORE > dareModeDBObj.lastTopScore) {
					dareModeDBObj.lastLevelStr = CubeConst.level + string.Empty;
					dareModeDBObj.lastTopScore = CubeConst.SCORE;
				}
			} else {//不成功
				dareModeDBObj.isPassLevel = false;
			}
		} else {
			// First challenge result ever: the record starts from this level and score.
			dareModeDBObj = new DareModeDB (string.Empty + CubeConst.level, CubeConst.SCORE);
		}
		// The last level and score are overwritten on every call, pass or fail.
		dareModeDBObj.lastLevel = CubeConst.level;
		dareModeDBObj.lastScore = CubeConst.SCORE;
		xmlManager.SaveDareModeDB (dareModeDBObj);
	}

	/*
	 * 获取成就并动画处理
	 * */
	public bool MoveAchievement ()
	{
		// Returns true when no banner was started: either nothing is queued or a banner is still
		// playing. It returns false after starting one.
		List<Achievement> list = GetAchievementList ();
		if (list.Count <= 0) {
			return true;	
		}
		Transform tf = Tools.GetChildByName (achievementBar.transform, "ChengJiu");
		// While the banner animation plays, the queue is left alone, so only one achievement is
		// shown per run of the animation.
		if (tf != null && tf.animation.isPlaying) {
			return true;
		}
		if (list.Count > 0) {
			// Persists the whole achievement record before the banner is shown.
			AddAchievementTODB ();	
		}
		// The entry at index 0 is displayed, and it is removed from the list once its banner has
		// started.
		Achievement achievement = list [0];
		if (achievement != null) {
			Transform tf2 = Tools.GetChildByName (achievementBar.transform, "ChengJiu");
			tf2.transform.parent = achievementBar.transform;
			AchievementName an = Tools.GetAchievementNameByID (achievement.achievementId);
			Transform tf3 = Tools.GetChildByName (tf2.transform, "ChengJIu_G");
			
			(Tools.GetChildByName (tf3.transform, "Label")).GetComponent <UILabel> ().text = an.name;
			Transform tf4 = Tools.GetChildByName (tf3.transform, "AchievementSprite");
			// The achievement's background ID picks the sprite, its scale and the animation clip.
			// IDs outside 1–3 keep the sprite's previous name but still build a clip name from the
			// ID.
			int logoIndex = an.bgId;
			switch (an.bgId) {
			case 1:
				(tf4.GetComponent<UISprite> ()).spriteName = "achievementLogo1";
				break;
			case 2:
				(tf4.GetComponent<UISprite> ()).spriteName = "achievementLogo2";
				break;
			case 3:
				(tf4.GetComponent<UISprite> ()).spriteName = "achievementLogo3";
				break;
			}
			if (logoIndex == 3) {
				// Logo 3 uses a 100×95 scale; every other logo uses 135×84. All are placed at the
				// same local position.
				tf4.gameObject.transform.localScale = new Vector3 (100,95,0);
			} else {
				tf4.gameObject.transform.localScale = new Vector3 (135,84,0);
			}
			tf4.gameObject.transform.localPosition = new Vector3 (-80,2,0);
			// For bgId 2 this cross-fades to "chengjiu_logo2" over 0.2 seconds.
			tf2.animation.CrossFade ("chengjiu_logo" + logoIndex, 0.2f);
		}
		RemoveFromAchievementList (0);
		achievementBar.SetActiveRecursively (true);
		return false;
	}

	public void AddAchievementTODB ()
	{
		// Writes the full achievementDBObj, not just the newest entry.
		new XmlManager().SaveAchievementData (achievementDBObj);
	}
	
	/// <summary>
	/// Returns true when every small level except the current one already has a nonzero stored
	/// score. For example, with level 3 and a stored score of 0 in slot 2, it returns false. Levels
	/// outside 1–6 also give false.
	/// </summary>
	private bool JudgeAchievement ()
	{
		switch (CubeConst.level) {
		case 1:
			if (bigLevelDBObj.secondLevel.score == 0 || bigLevelDBObj.thirdLevel.score
				== 0 || bigLevelDBObj.fourthLevel.score == 0 || bigLevelDBObj.fivethLevel.score
				== 0 || bigLevelDBObj.sixthLevel.score == 0) {
				return false;
			}
			return true;
		case 2:
			if (bigLevelDBObj.firstLevel.score == 0 || bigLevelDBObj.thirdLevel.score
				== 0 || bigLevelDBObj.fourthLevel.score == 0 || bigLevelDBObj.fivethLevel.score
				== 0 || bigLevelDBObj.sixthLevel.score == 0) {
				return false;
			}
			return true;
		case 3:
			if (bigLevelDBObj.firstLevel.score == 0 || bigLevelDBObj.secondLevel.score
				== 0 || bigLevelDBObj.fourthLevel.score == 0 || bigLevelDBObj.fivethLevel.score
				== 0 || bigLevelDBObj.sixthLevel.score == 0) {
				return false;
			}
			return true;
		case 4:
			if (bigLevelDBObj.firstLevel.score == 0 || bigLevelDBObj.secondLevel.score
				== 0 || bigLevelDBObj.thirdLevel.score == 0 || bigLevelDBObj.fivethLevel.score
				== 0 || bigLevelDBObj.sixthLevel.score == 0) {
				return false;
			}
			return true;
		case 5:
			if (bigLevelDBObj.firstLevel.score == 0 || bigLevelDBObj.secondLevel.score
				== 0 || bigLevelDBObj.thirdLevel.score == 0 || bigLevelDBObj.fourthLevel.score
				== 0 || bigLevelDBObj.sixthLevel.score == 0) {
				return false;
			}
			return true;
		case 6:
			if (bigLevelDBObj.firstLevel.score == 0 || bigLevelDBObj.secondLevel.score
				== 0 || bigLevelDBObj.thirdLevel.score == 0 || bigLevelDBObj.fourthLevel.score
				== 0 || bigLevelDBObj.fivethLevel.score == 0) {
				return false;
			}
			return true;
		}
		return false;	
	}

	/// <summary>
	/// Maps an action type and count to a single achievement ID; success decides whether it is
	/// recorded. A new ID is appended to achievementDBObj and the display list and then saved,
	/// while an ID already held is ignored.
	/// </summary>
	public void GetAchievementAction (int actionType, int destroyCount)
	{
		Achievement achievement = new Achievement ();
		bool success = false;
		switch (actionType) {
		//消掉的方块数
		//在挑战模式下，单轮的消除数量
		case 1:
			bool iscd = true;
			// 11–25 blocks give ID 1, 26–50 give 2, 51–80 give 3, 81–100 give 4, and over 100 give
			// 5. For example, 30 blocks give ID 2, while 10 or fewer give nothing.
			if (destroyCount > 10 && destroyCount <= 25) {
				achievement.achievementId = 1;
			} else if (destroyCount > 25 && destroyCount <= 50) {
				achievement.achievementId = 2;
			} else if (destroyCount > 50 && destroyCount <= 80) {
				achievement.achievementId = 3;
			} else if (destroyCount > 80 && destroyCount <= 100) {
				achievement.achievementId = 4;
			} else if (destroyCount > 100) {
				achievement.achievementId = 5;
			} else {
				iscd = false;
			}
			if (iscd) {
				success = true;
			}
			break;
        //同时消掉多块数量
        case 2:
            bool isLebCon = true;
            // 5–9 blocks at once give ID 6, 10–14 give 7, 15–19 give 8, and 20–23 give 9. Exactly
            // 24 gives 10; fewer than 5 or more than 24 give nothing.
            if (destroyCount >= 5 && destroyCount < 10)
            {
                achievement.achievementId = 6;
            }
            else if (destroyCount >= 10 && destroyCount < 15)
            {
                achievement.achievementId = 7;
            }
            else if (destroyCount >= 15 && destroyCount < 20)
            {
                achievement.achievementId = 8;
            }
            else if (destroyCount >= 20 && destroyCount <= 23)
            {
                achievement.achievementId = 9;
            }
            else if (destroyCount == 24)
            {
                achievement.achievementId = 10;
            }
            else
            {
                isLebCon = false;
            }
            if (isLebCon)
            {
                success = true;
            }
            break;
        //本关卡闯关成功
        case 3:
			if (CubeConst.GAME_MODE == 1) {
				bool success3 = false;
				// Big levels 1–6 map to IDs 11–16, each granted only when JudgeAchievement finds
				// every other small level scored.
				switch (CubeConst.BigLevel) {
				case 1:
					success3 = JudgeAchievement ();
					if (success3) {
						achievement.achievementId = 11;
					}
					break;
				case 2:
					success3 = JudgeAchievement ();
					if (success3) {
						achievement.achievementId = 12;
					}
					break;
				case 3:
					success3 = JudgeAchievement ();
					if (success3) {
						achievement.achievementId = 13;
					}
					break;
				case 4:
					success3 = JudgeAchievement ();
					if (success3) {
						achievement.achievementId = 14;
					}
					break;
				case 5:
					success3 = JudgeAchievement ();
					if (success3) {
						achievement.achievementId = 15;
					}
					break;
				case 6:
					success3 = JudgeAchievement ();
					if (success3) {
						achievement.achievementId = 16;
					}
					break;
				}
				if (success3) {
					success = true;
				}
			}
			break;
		//任一小关卡获得的星数若大于或等于3颗星，得相应成就
        case 4:
            if (CubeConst.GAME_MODE == 1)
            {
                // One shared ID 17 is set up front but only counts when some slot of the current
                // big level has at least 3 stars.
                achievement.achievementId = 17;
                int star1 = bigLevelDBObj.firstLevel.starCount;
                int star2 = bigLevelDBObj.secondLevel.starCount;
                int star3 = bigLevelDBObj.thirdLevel.starCount;
                int star4 = bigLevelDBObj.fourthLevel.starCount;
                int star5 = bigLevelDBObj.fivethLevel.starCount;
                int star6 = bigLevelDBObj.sixthLevel.starCount;
                if (star1 >= 3 || star2 >= 3 || star3 >= 3 || star4 >= 3 ||
                    star5 >= 3 || star6 >= 3)
                {
                    success = true;
                }
            }
            break;
		case 5:		
			if (CubeConst.GAME_MODE == 1) {
				if (bigLevelDBObj != null) {
					// Sums the stars of all six slots. If the sum reaches 18, the ID is picked by
					// big level, from 18 for big level 1 to 23 for big level 6.
					int starCount = bigLevelDBObj.firstLevel.starCount + bigLevelDBObj.secondLevel.starCount + bigLevelDBObj.thirdLevel.starCount +
							+bigLevelDBObj.fourthLevel.starCount + bigLevelDBObj.fivethLevel.starCount + bigLevelDBObj.sixthLevel.starCount;
					if (starCount >= 18) {
						success = true;
					}
				}
				if (success) {
					switch (CubeConst.BigLevel) {
					case 1:
						achievement.achievementId = 18;
						break;
					case 2:
						achievement.achievementId = 19;
						break;
					case 3:
						achievement.achievementId = 20;
						break;
					case 4:
						achievement.achievementId = 21;
						break;
					case 5:
						achievement.achievementId = 22;
						break;
					case 6:
						achievement.achievementId = 23;
						break;
					}
				}
			}
			break;
		//在挑战模式中完全达到完成成功，则得相应奖励
		case 6:
			if (CubeConst.GAME_MODE == 2) {
				// Only challenge levels 10, 15, 20, 25 and 30 pay out, as IDs 24–28; every other
				// level gives nothing.
				switch (CubeConst.level) {
					case 10:
						achievement.achievementId = 24;
						success = true;
						break;
					case 15:
						achievement.achievementId = 25;
						success = true;
						break;
					case 20:
						achievement.achievementId = 26;
						success = true;
						break;
					case 25:
						achievement.achievementId = 27;
						success = true;
						break;
					case 30:
						achievement.achievementId = 28;
						success = true;
						break;
				}
			}
			break;
		//在新手引导阶段顺利完成，则得相应的奖励弹出
		case 7:
			achievement.achievementId = 29;
			success = true;
			break;
		//如果10，15，20这三个关卡没有使用道具而顺利通过，则得相应的奖励
		case 8:
			if (CubeConst.GAME_MODE == 2) {
				PlayerDB playerDB = new XmlManager().ReadPlayerData ();
				//是否已经设置过
				bool isSet = false;
				// A missing player record counts the same as a player who has not used a prop.
				if (playerDB != null) {
					//没有用过
					if (!playerDB.isUsedProp) {
						isSet = true;
					}
				} else {
					isSet = true;	
				}
				if (isSet) {
					// Levels 10, 15 and 20 give IDs 30, 31 and 32; other levels give nothing even
					// without props.
					switch (CubeConst.level) {
						case 10:
							success = true;
							achievement.achievementId = 30;
							break;
						case 15:
							success = true;
							achievement.achievementId = 31;
							break;
						case 20:
							success = true;
							achievement.achievementId = 32;
							break;
					}
				}
			}
			break;
		//谁人能敌？
		case 9:
			break;		
		//所向披靡！
		case 10:
			break;
		//屡战屡胜！
		case 11:
			break;
		//天不怕，地不怕！
		case 12:
			break;

		//连横百万
		case 13:
			if (CubeConst.GAME_MODE == 2) {
				int score = CubeConst.SCORE;
				// Bands of 100000: 100000–199999 give ID 37, and so on up to 600000–699999, which
				// give 42. A score of 250000 gives 38; below 100000 or from 700000 up gives
				// nothing.
				if (score >= 100000 && score < 200000) {
					success = true;
					achievement.achievementId = 37;
				} else if (score >= 200000 && score < 300000) {
					success = true;
					achievement.achievementId = 38;
				} else if (score >= 300000 && score < 400000) {
					success = true;
					achievement.achievementId = 39;
				} else if (score >= 400000 && score < 500000) {
					success = true;
					achievement.achievementId = 40;
				} else if (score >= 500000 && score < 600000) {
					success = true;
					achievement.achievementId = 41;
				} else if (score >= 600000 && score < 700000) {
					success = true;
					achievement.achievementId = 42;
				}
			}
			break;
		//黔驴技穷
		case 14:
			// Granted unconditionally whenever this action type is reported.
			achievement.achievementId = 43;
			success = true;
			break;	
		}
		if (success) {
			List<Achievement> list = GetAchievementList ();
			AchievementName name = Tools.GetAchievementNameByID (achievement.achievementId);
			string title = name.name;
			// The background ID stored on the achievement is what MoveAchievement later uses to
			// choose the logo and clip.
			achievement.awardBackgroundId = name.bgId;
			if (achievementDBObj != null) {
				// An ID already held ends the call, so a repeat is neither queued for display nor
				// saved again.
				for (int i = 0; i < achievementDBObj.achievementIdList.Count; i++) {
					Achievement achivement = achievementDBObj.achievementIdList [i];
					if (achivement.achievementId == achievement.achievementId) {
						return;
					}
				}
				achievementDBObj.achievementIdList.Add (achievement);
				AddToAchievementList (achievement);
			} else {
				// The first achievement ever creates the record that later ones are appended to.
				achievementDBObj = new AchievementDB ();
				achievementDBObj.achievementIdList.Add (achievement);
				AddToAchievementList (achievement);
			}
			//添加成就
			AddAchievementTODB ();
		}
	}
	
	/*
	 * 切换声音开关
	 * soundBgObj声音背景图，soundOffImg关闭声音贴图，soundOnImg开启声音贴图
	 * */
	public void ProcessSound (GameObject soundBgObj, Texture soundOffImg, Texture soundOnImg)
	{
		// Flips the stored flag. Both the "undersaySound" and "BgSound" sources go to 0 when off
		// and back to full volume when on, and the icon follows the flag.
		playerDB.isOFFSound = !playerDB.isOFFSound;
		//如果没有声音
		if (playerDB.isOFFSound) {
			Tools.GetChildByName (Camera.mainCamera.transform, "undersaySound").GetComponent<AudioSource> ().volume = 0;
			Tools.GetChildByName (Camera.mainCamera.transform, "BgSound").GetComponent<AudioSource> ().volume = 0;
		} else {
			Tools.GetChildByName (Camera.mainCamera.transform, "undersaySound").GetComponent<AudioSource> ().volume = 1;
			Tools.GetChildByName (Camera.mainCamera.transform, "BgSound").GetComponent<AudioSource> ().volume = 1;
		}
		//设置声音显示图片
		if (playerDB.isOFFSound) {
			soundBgObj.GetComponent<UISlicedSprite> ().spriteName = "ingame_SFXoff";
		} else {
			soundBgObj.GetComponent<UISlicedSprite> ().spriteName = "ingame_SFXon";
		}
		// Persisted immediately, so the choice survives a restart.
		new XmlManager().SavePlayerData (playerDB);
	}
	
	/*
	 * 游戏暂停
	 * */
	public void PauseGameOfUI (GameObject bottomRight, GameObject continueGame1UI, GameObject continueGame2UI,
		GameObject rightTop, GameObject soundBgObj, Texture onImg, Texture offImg)
	{
		// Tools handles the pause panels. This method then resets the continue button's helper
		// component.
		Tools.PauseGameOfUI (playerDB, bottomRight, continueGame1UI, continueGame2UI, rightTop, soundBgObj, onImg, offImg);
		//暂停游戏后，对继续游戏按钮添加动画
		Transform gameTf = Tools.GetChildByName (continueGame1UI.transform, "Panel");
		Transform continueBtnObjTF = Tools.GetChildByName (gameTf, "ContinueBtnObj");
		ContinueBtnList cbl = continueBtnObjTF.gameObject.GetComponent<ContinueBtnList> ();
		if (cbl != null) {
			//清空上次残余状态
			UnityEngine.Object.DestroyObject (cbl);
		}
		continueBtnObjTF.gameObject.AddComponent<ContinueBtnList> ();
	}
	
	/*
	 * 背景声音变小
	 * */
	public void BgVoiceDown ()
	{
		AudioSource bgSoundAS = Tools.GetChildByName (Camera.mainCamera.transform, "BgSound").GetComponent<AudioSource> ();
		// A source at volume 0 (sound switched off) stays silent; only audible music is dimmed to
		// 0.3.
		if (bgSoundAS.volume > 0) {
			bgSoundAS.volume = 0.3f;
		}
	}
	
	/*
	 * 背景声音变大
	 * */
	public void BgVocieUp ()
	{
		AudioSource bgSoundAS = Tools.GetChildByName (Camera.mainCamera.transform, "BgSound").GetComponent<AudioSource> ();
		// Muted music stays at 0; only audible music is raised back to full volume.
		if (bgSoundAS.volume > 0) {
			bgSoundAS.volume = 1;
		}
	}
}
