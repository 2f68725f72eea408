using System.Linq;
using System.Text.RegularExpressions;
using JalriTo.Board;
using Xunit;

namespace Game.Tests
{
	/// <summary>The challenge mode: its entry in scene 0, endless levels, the paywall, the saved run, game over.</summary>
	public class ChallengeTests : HostTest
	{
		const int Cube = 0x100, Panda = 0x220, Bomb = 0x301;   // packed cells of the saved board: type << 8, colour << 12, role << 4, prop

		/// <summary>A saved run as pausing leaves it: DareModeGame.xml and WeiboBoard's challenge_data (score, level, cells).</summary>
		static void SaveRun(int level, int score, params int[] cells)
		{
			new XmlManager().SaveDareModeDB(new DareModeDB { lastLevel = level, lastScore = score });
			var s = new JalriTo.Net.Stream();
			s.writeInt(score);
			s.writeInt(level);
			s.writeShort((short)(cells.Length / 2));
			for (int i = 0; i < cells.Length; i++) s.writeShort((short)cells[i]);
			WeiboBoard.SetSettingsBinary("challenge_data", s.getBytesM());
		}

		/// <summary>A panda on two cubes of one colour in column 6 (in view after continue): one move clears the level.</summary>
		static readonly int[] OneMoveLeft = { 6, Cube, 30, Cube, 54, Panda };

		string Continue() { return Do("click ChallengeBtn", "click ContinueBtnObj", "wait 4"); }

		[Fact]
		public void ChallengeListsTheRivalsThenTheBoardFriendsAndPlaysThePickedOne()
		{
			Set("WEIBO_USER_ID", "1000001");
			Set("WEIBO_TOKEN", "t");
			Start();
			string rivals = Do("click ChallengeBtn");
			Assert.Contains("Log in to Weibo", rivals);
			Assert.DoesNotContain("Challenge |", rivals);   // the fallback rivals cannot be picked

			string friends = Do("click loginButton", "wait 3");
			Assert.Contains("Lili | LEVEL 3 | 9,600 | Challenge", friends);
			Assert.Equal(3, Regex.Matches(friends, @"\| Challenge").Count);   // three friends on the board server, two rivals
			string game = Do("click Bar3/ChallengeBtnObj/ChallengeBtn", "wait 8");
			Assert.Matches(@"\[scene [12] FireMan", game);
			Assert.Contains("LEVEL 1 | 0 |", game);
			Assert.Equal("Lili", WeiboBoard.GetSettings("PK_FRIEND_NAME"));
			Assert.Equal("9600", WeiboBoard.GetSettings("PK_FRIEND_SCORE"));
		}

		[Fact]
		public void ClearingALevelGoesOnToTheNextWithTheScore()
		{
			Start();
			SaveRun(1, 1000, OneMoveLeft);
			Assert.Contains("LEVEL 1 | 1000", Continue());
			Assert.Contains("LEVEL CLEAR", Do("tapcube 6", "tapcube 6", "wait 6"));
			string next = Do("click PassLevelDareModeUI/Panel/mainPanelInfo/BtnListObj/nextLevelBtnObj", "wait 8");
			Assert.Matches(@"LEVEL 2 \| [1-9]\d{3,} ", next);
			Assert.True(new CubeService().GetAllCube().Count > 100);   // a new board
		}

		[Fact]
		public void AfterAClearedLevelContinueBringsTheNextLevelNotTheBoardSavedInIt()
		{
			Start();
			SaveRun(1, 1000, 6, Cube, 30, Cube, 54, Panda, 10, Cube | 0x1000, 11, Cube | 0x1000);
			Continue();
			Do("tapcube 10", "tapcube 10", "wait 2", "pause", "pause off");   // a move, then the pause saves the board
			Assert.Contains("LEVEL CLEAR", Do("tapcube 1", "tapcube 1", "wait 6"));   // the panda's column slid to 1
			Do("click PassLevelDareModeUI/Panel/mainPanelInfo/BtnListObj/menuLevelBtnObj", "click ButtonOkObj", "wait 6");
			Assert.Contains("LEVEL 2 | 2160 ", Continue());
		}

		[Fact]
		public void ContinueAndTheBestScoreHoldTheRescueBonusTheClearScreenShows()
		{
			Start();
			SaveRun(1, 1000, 6, Cube, 7, Cube, 30, Cube, 31, Cube, 54, Panda, 55, Panda);   // one clear rescues both pandas
			Continue();
			string clear = Regex.Match(Do("tapcube 6", "tapcube 6", "wait 6"), @"LEVEL CLEAR \| (\d+)").Groups[1].Value;
			Do("click PassLevelDareModeUI/Panel/mainPanelInfo/BtnListObj/menuLevelBtnObj", "click ButtonOkObj", "wait 6");
			Assert.Contains("LEVEL 2 | " + clear + " ", Continue());
			Assert.Equal(clear, new XmlManager().ReadDareModeDB().lastTopScore.ToString());
		}

		[Fact]
		public void ABombOverAClearedPairIsArmedWhereItLandsOnTheBottomRow()
		{
			Start();
			SaveRun(1, 1000, 6, Cube, 7, Cube, 30, Bomb, 12, Cube | 0x1000, 36, Cube | 0x2000, 60, Panda);
			Continue();
			Do("tapcube 6", "tapcube 6");   // the pair under the bomb: its column is empty below
			var armed = new CubeService().GetPropCubeList();
			Assert.Contains(6, armed);
			Assert.All(armed, cell => Assert.True(cell >= 1));
		}

		[Fact]
		public void TheBoardShowsTheDinosaurApartFromColourD()
		{
			Start();
			SaveRun(1, 1000, 6, Cube | 0x3000, 30, Cube | 0x3000, 54, 0x240);   // a dinosaur on two cubes of colour d
			Continue();
			string board = Do("board").ToLowerInvariant();
			Assert.Contains("49 .....x", board);
			Assert.Contains("25 .....d", board);
		}

		[Fact]
		public void UnpaidTheRunStopsAtThePayLevelInPlayAndOnContinue()
		{
			Start();
			SaveRun(CubeConst.CHALLENGE_PAY_LEVEL_LIMIT, 1000, OneMoveLeft);
			Continue();
			Do("tapcube 6", "tapcube 6", "wait 6");
			Assert.Contains("Unlock every level of the challenge mode?", Do("click PassLevelDareModeUI/Panel/mainPanelInfo/BtnListObj/nextLevelBtnObj"));
			Assert.Contains("did not go through", Do("click SMSPayButton", "wait 2"));
			Assert.Equal(CubeConst.CHALLENGE_PAY_LEVEL_LIMIT, CubeConst.level);

			// the run passed the pay level: continuing it asks to unlock again, and stays in the menu
			Do("click ConfirmBtnObj", "click PassLevelDareModeUI/Panel/mainPanelInfo/BtnListObj/menuLevelBtnObj", "click ButtonOkObj", "wait 6");
			Assert.Contains("Unlock every level", Continue());
			string after = Do("click SMSPayButton", "wait 4");
			Assert.Contains("[scene 0 MainMenu", after);
			Assert.False(Tools.IsUnlockDareMode());
		}

		[Fact]
		public void APausedRunContinuesOnTheNextStartWithItsLevelScoreAndBoard()
		{
			Start();
			Do("click ChallengeBtn", "click StartBtn", "wait 10");
			// the characters placed on the last row cross-fade into their run within a second
			var runs = new CubeService().GetRoleDic().Values.SelectMany(r => r.gameObj.animation.Cast<UnityEngine.AnimationState>()).Where(a => a.name.StartsWith("run") && a.fadeLength > 0).ToList();
			Assert.NotEmpty(runs);
			Assert.All(runs, a => Assert.InRange(a.fadeLength, 0.1f, 1f));
			string first = Regex.Match(Do("board"), @"colour \w: (\d+)").Groups[1].Value;
			Do("click PropBar/BombOneBtn", "tapcube " + first, "wait 2");   // the novice guide's bomb: a move
			string saved = Cells(Do("board"));
			Do("pause");

			Start();
			Assert.Contains("A saved challenge run was found", Do("click ChallengeBtn"));
			Assert.Contains("LEVEL 1 | 100 ", Do("click ContinueBtnObj", "wait 4"));
			Assert.Equal(saved, Cells(Do("board")));
		}

		/// <summary>The board's header and cells, whatever the view.</summary>
		static string Cells(string board) { return string.Join("\n", board.ToLowerInvariant().Split('\n').Where(l => !l.Contains("tappable"))); }

		[Fact]
		public void GameOverNotesTheLocalTopTenAndTheBestScore()
		{
			Start();
			foreach (PropInfo p in CubeDB.playerDB.propList) p.currentAllCount = 0;
			new XmlManager().SavePlayerData(CubeDB.playerDB);
			var top = new LocalLeaderbordDB();
			for (int i = 1; i <= 10; i++) top.leaderboardList.Add(new LocalLeaderboard(i * 100, 1, ""));
			new XmlManager().SaveLocalLeaderboardData(top);
			SaveRun(3, 5000, 6, Cube, 30, Cube | 0x1000, 54, Panda);   // two colours under the panda: no move left

			Assert.Contains("GAME OVER | 5000", Continue() + Do("wait 6"));
			var scores = new XmlManager().ReadLocalLeaderboardData().leaderboardList.Select(l => l.score).ToList();
			Assert.Equal(10, scores.Count);
			Assert.Contains(5000, scores);
			Assert.DoesNotContain(100, scores);
			DareModeDB dare = new XmlManager().ReadDareModeDB();
			Assert.Equal(5000, dare.lastTopScore);
			Assert.Equal("3", dare.lastLevelStr);
			Assert.Equal(0, dare.lastLevel);   // the run is over: no continue
		}
	}
}
