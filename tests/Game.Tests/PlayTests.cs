// Play (scenes 1 and 2) from the host: a stage to its pass, the camera, props, game over and
// relive, the HUD, the novice guide, an achievement earned in play and the sound setting.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PlayTests : HostTest
	{
		/// <summary>Stage 1 of world 1; without the tutorial the first play's prop guide spends a free bomb on cell bomb.</summary>
		string Stage1(bool tutorial = false, int bomb = 100)
		{
			Start();
			string s = Do("click LevelModeBtn", "click level1Btn", "click SmallLevel1Btn", tutorial ? "click ContinueBtnObj" : "click NewGameBtnObj", "wait 8");
			return tutorial ? s : Do("click PropBar/BombOneBtn", "tapcube " + bomb, "wait 2");
		}

		/// <summary>Selects and clears the group of each cell in turn.</summary>
		string Clear(params int[] cells) { return Do(cells.SelectMany(c => new[] { "tapcube " + c, "tapcube " + c, "wait 1" }).ToArray()); }

		/// <summary>Stage 1-1 played to its pass: each fire man's column lowered (the camera turned to reach them).</summary>
		string PassStage1()
		{
			Stage1();
			Clear(79, 31);                       // the tutorial's column lets the panda down
			Do("drag 300 200 500 200");
			Clear(99, 75, 51, 27);               // the rows beside the second panda
			Do("drag 700 200 100 200");
			Clear(39);                           // one row lets the squirrel jump
			return Do("wait 8");
		}

		[Fact]
		public void AStagePlayedToItsPassGivesStarsSavesTheBestScoreAndOpensTheNextStage()
		{
			Assert.Contains("STAGE CLEAR | 4660 | 4660 | Next", PassStage1());
			BigLevel world = new XmlManager().ReadBigLevelModeDB(1);
			Assert.Equal(2, world.firstLevel.starCount);
			Assert.Equal(4660, world.firstLevel.score);
			Assert.Equal(2, world.secondLevel.smallLevel);
			Assert.Contains("STAGE 1M2 | 0", Do("click nextLevelBtnObj", "wait 8"));
		}

		[Fact]
		public void ADragLowersTheViewOrTurnsItAroundTheCylinder()
		{
			Stage1();
			Transform cam = Camera.main.transform;
			Vector3 start = cam.position;
			Do("drag 400 100 400 300");
			Assert.True(cam.position.y < start.y - 0.4f);
			float before = Mathf.Atan2(cam.position.x, cam.position.z);
			Do("drag 300 200 500 200");
			float turned = Mathf.Atan2(cam.position.x, cam.position.z) - before;
			Assert.InRange(turned * Mathf.Rad2Deg, 20, 90);       // 200 px of 800 wide is at most 45 degrees
			Assert.Contains("colour e: 1 2", Do("board"));         // the cells left of the start are now in reach
		}

		[Fact]
		public void AFlickTurnsTheViewOnAfterTheReleaseAlikeWhateverTheIdleTimeBefore()
		{
			Stage1();
			Transform cam = Camera.main.transform;
			foreach (string idle in new[] { "wait 0", "wait 3" })
			{
				Vector3 before = Vector3.Scale(cam.position, new Vector3(1, 0, 1));
				Do(idle, "drag 700 200 200 200", "wait 3");
				Assert.InRange(Vector3.Angle(before, Vector3.Scale(cam.position, new Vector3(1, 0, 1))), 120, 135);   // the drag alone: 78 degrees
			}
		}

		[Fact]
		public void AnArmedPropCubeGoesOffByItselfOnceItStandsStillAndTapsWaitMeanwhile()
		{
			Start();
			Tools.UnLockLevelModeSmallLevel(1, 3);
			Do("click LevelModeBtn", "click level1Btn", "click SmallLevel3Btn", "click NewGameBtnObj", "wait 8");
			// the bomb at 123 arms the lightning cube beside it; the tap on 52 meanwhile is refused
			Assert.Contains("STAGE 1M3 | 800 |", Do("click PropBar/BombOneBtn", "tapcube 123", "tapcube 52", "wait 4"));   // 100 + 700 as tapped
			Assert.DoesNotContain("prop3", Do("board"));
			Assert.Contains("STAGE 1M3 | 880 |", Do("tapcube 52", "tapcube 52", "wait 1"));
		}

		[Fact]
		public void TheSmogMovesFromTheStart()
		{
			Stage1();
			Assert.Equal(-0.4f * Time.time, Find("piaomiao2").renderer.material.mainTextureOffset.y, 1);   // as SmogStartMove sets it after a pause
		}

		[Fact]
		public void APropFromTheBarFiresAndCountsDownAndOneMoreIsBoughtForCoinsOnlyWhenTheCoinsSuffice()
		{
			Stage1();
			Assert.Contains("STAGE 1M1 | 200 | 2 | 3 | 3 | 3", Do("click PropBar/BombOneBtn", "tapcube 101", "wait 2"));
			Do("click PropBar/BombOneBtn", "tapcube 102", "wait 2", "click PropBar/BombOneBtn", "tapcube 104", "wait 2");
			// none left: buying props needs the challenge mode bought first
			Assert.Contains("Unlock every level of the challenge mode?", Do("click PropBar/BombOneBtn"));
			Android.UnityPlayerActivity.NextFeeStatus = 0;        // this purchase goes through
			Do("click SMSPayButton", "wait 1");
			Assert.Contains("Not enough coins. Buy a coin pack?", Do("click PropBar/BombOneBtn"));
			Android.UnityPlayerActivity.NextFeeStatus = 0;
			Do("click ButtonOkObj", "click SMSPayButton", "wait 1");
			Assert.Equal(1000, CubeDB.playerDB.coinsCount);
			Assert.Contains("Buy one single bomb with coins?", Do("click PropBar/BombOneBtn"));
			Assert.Contains("| 1 | 3 | 3 | 3", Do("click ButtonOkObj", "wait 1"));
			Assert.Equal(800, new XmlManager().ReadPlayerData().coinsCount);
		}

		[Fact]
		public void CarelessPlayLeavesNoPairWhileFireMenRemainAndTheGameIsOver()
		{
			Stage1(bomb: 103);                   // the guide's bomb breaks the tutorial column
			Clear(31);                           // its last pair: the panda stays two cells up
			Do("drag 300 200 500 200");
			Clear(1);                            // the bottom pair first parts the rows beside the panda
			Do("drag 500 200 100 200", "drag 500 200 100 200");
			Clear(13);                           // likewise beside the squirrel
			Assert.Contains("GAME OVER | Retry | Menu", Do("wait 5"));
			Assert.Contains("STAGE 1M1 | 0 | 3 | 3 | 3 | 3", Do("click retryLevelBtnObj", "wait 8"));
		}

		[Fact]
		public void ThePauseMenuContinuesRestartsOrGoesBackToTheMainMenu()
		{
			Stage1();
			Assert.Contains("PAUSED", Do("click PauseBtn"));
			Assert.DoesNotContain("PAUSED", Do("click continueBtn", "wait 1"));
			Assert.Contains("Restart this stage?", Do("click PauseBtn", "click restartBtn"));
			Assert.Contains("STAGE 1M1 | 0 | 3 | 3 | 3 | 3", Do("click ButtonOkObj", "wait 8"));
			Assert.Contains("Leave the game and go back to the main menu?", Do("click PauseBtn", "click menuBtn"));
			Assert.Contains("[scene 0 MainMenu", Do("click ButtonOkObj", "wait 8"));
		}

		[Fact]
		public void TheTutorialShowsEachStepInTurnAndIsRememberedWhenDone()
		{
			Stage1(tutorial: true);
			string[] steps = { "1_1", "1_2", "1_3", "1_4", "2_2", "2_3", "3_1", "3_2", "4_0", "5_0", "6_0" };
			string[] acts = { "tapcube 79", "tapcube 79", "tapcube 50", "tapcube 31|tapcube 31|wait 2", "tapcube 50", "tapcube 50",
				"click PauseBtn", "click continueBtn|wait 1", "drag 300 100 300 400|wait 1", "drag 300 200 600 200|wait 1", "tapcube 50|wait 1" };
			for (int i = 0; i < steps.Length; i++)
			{
				Assert.NotNull(Find("NoviceGuidePanel/NoviceGuide_" + steps[i]));   // the hand of this step
				Do(acts[i].Split('|'));
			}
			Assert.Null(Find("NoviceGuidePanel"));
			Assert.Equal(1, new XmlManager().ReadPlayerData().NoviceGuideSign_1);
		}

		[Fact]
		public void AnAchievementEarnedInPlaySlidesInAndIsSaved()
		{
			Stage1();
			Assert.Contains("Clean Sweep I", Do("click PropBar/FlameLayerBtn", "tapcube 101", "wait 1"));   // a whole layer: 24 cubes
			Assert.Contains(new XmlManager().ReadAchievementData().achievementIdList, a => a.achievementId == 1);
		}

		[Fact]
		public void SoundSwitchedOffInThePauseMenuStaysOffAfterARestartInEveryScene()
		{
			Stage1();
			Assert.Contains("sound off", Do("click PauseBtn", "click sfbBtn", "wait 1"));
			Assert.True(new XmlManager().ReadPlayerData().isOFFSound);
			Do("quit");
			Assert.Matches(@"^\[scene 0 MainMenu[^\]]*\] sound off", Start());
			Assert.Matches(@"^\[scene 3 A_S_L[^\]]*\] sound off", Do("click ResultListBtn", "wait 2"));
			Do("quit");
			Assert.Matches(@"^\[scene \d FireMan_\w+[^\]]*\] sound off", Stage1());
		}

		/// <summary>
		/// A paused challenge run at level 3 whose panda stands on two cubes of two colours (no move
		/// left), with no bombs left, so continuing it ends in game over.
		/// </summary>
		string ContinueStuckRun()
		{
			new XmlManager().SaveDareModeDB(new DareModeDB { lastLevel = 3, lastScore = 5000 });
			var run = new JalriTo.Net.Stream();
			run.writeInt(5000);
			run.writeInt(3);
			run.writeShort(3);
			foreach (int cell in new[] { 6, 0x100, 30, 0x1100, 54, 0x220 }) run.writeShort((short)cell);   // cell, type << 8 | colour << 12 | role << 4
			JalriTo.Board.WeiboBoard.SetSettingsBinary("challenge_data", run.getBytesM());
			return Do("click ChallengeBtn", "click ContinueBtnObj", "wait 10");
		}

		[Fact]
		public void AtGameOverARelivePropReplaysTheLevelOnANewBoard()
		{
			Start();
			foreach (PropInfo p in CubeDB.playerDB.propList) p.currentAllCount = p.propType == CubeConst.PROP_RELIVE ? 1 : 0;
			new XmlManager().SavePlayerData(CubeDB.playerDB);
			Assert.Contains("GAME OVER | 5000", ContinueStuckRun());
			Assert.Contains("Use a relive prop to play this level again?", Do("click reliveBtnObj"));
			Assert.Contains("LEVEL 3 |", Do("click ButtonOkObj", "wait 8"));
			Assert.Equal(0, Tools.GetPropCount(CubeConst.PROP_RELIVE));
			Assert.True(new CubeService().GetAllCube().Count > 100);          // a new board
		}
	}
}
