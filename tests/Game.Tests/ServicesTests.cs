using System.IO;
using System.Linq;
using System.Xml.Linq;
using BoardServerStandIn;
using Host;
using JalriTo.Board;
using Xunit;

namespace Game.Tests
{
	/// <summary>The board server, Weibo sign-in and share, the version check, redeem codes, leaderboards, achievements list and shop.</summary>
	public class ServicesTests : HostTest
	{
		/// <summary>
		/// The two values a signed-in Weibo user needs; they take effect at the next Start.
		/// </summary>
		static void SignedInUser() { Set("WEIBO_USER_ID", "1000001"); Set("WEIBO_TOKEN", "token-1"); }
		/// <summary>
		/// Each logged request is cut at its first space, so only the endpoint name is kept and
		/// tests can match it without its parameters.
		/// </summary>
		static string[] Requests() { return BoardServer.Current.Requests.Select(r => r.Split(' ')[0]).ToArray(); }
		/// <summary>
		/// Opens the redeem dialog, focuses its text field, types the code and confirms. The four
		/// outputs are joined so a caller can look for a notice shown at any step.
		/// </summary>
		static string Redeem(string code) { return GameHost.Execute("click redeemBtnObj") + GameHost.Execute("click RedeemGoodsDialog/LblNotice") + GameHost.Execute("type " + code) + GameHost.Execute("click RedeemGoodsDialog/BtnOkObj/BtnOk"); }

		/// <summary>Plays stage 1-1: after the tutorial's bomb, a column prop under each fire man (turning the view to reach one).</summary>
		void PlayStage()
		{
			// The tutorial start: wait out the intro, then bomb cube 32 as the tutorial asks.
			Do("click LevelModeBtn", "click level1Btn", "click SmallLevel1Btn", "click NewGameBtnObj", "wait 8", "click PropBar/BombOneBtn", "tapcube 32", "wait 2");
			// The 30-turn cap ends the loop even if the stage never clears; otherwise it stops
			// once roleCount reaches 0.
			for (int turn = 0; turn < 30 && CubeConst.roleCount > 0; turn++)
			{
				// The dump's cell rows start with "  r" and end with the row's letters. Reversing
				// puts row 1 at rows[0], since the dump prints the top row first.
				string[] rows = Do("board").Split('\n').Where(l => l.StartsWith("  r")).Select(l => l.Substring(l.LastIndexOf(' ') + 1)).Reverse().ToArray();
				// For each cube of type 2, lists every id below it in its column as (r - 1) * cols
				// + col. It picks the first whose letter in the dump is uppercase. For example, a
				// cube at row 3, column 2 with 5 columns yields ids 2 and 7.
				int below = new CubeService().GetAllCube().Where(kv => kv.Value.type == 2)
					.SelectMany(kv => Enumerable.Range(1, Tools.GetRow(kv.Key) - 1).Select(r => (r - 1) * CubeConst.cols + Tools.GetCol(kv.Key)))
					.FirstOrDefault(id => char.IsUpper(rows[Tools.GetRow(id) - 1][Tools.GetCol(id) - 1]));
				// FirstOrDefault gives 0 when no cell qualifies; ids start at 1, so 0 can only
				// mean none, and a sideways drag turns the view instead.
				if (below == 0) Do("drag 600 240 200 240");
				else Do("click PropBar/LightningColumnBtn", "tapcube " + below, "wait 3");
			}
			// Waits for the stage's result screen.
			Do("wait 8");
		}

		[Fact]
		public void VersionCheckAsksOnlyForANewerVersionAndAForcedOneQuitsOnBack()
		{
			Start();
			// With no newer version set, no prompt shows, yet the version request is still made.
			Assert.DoesNotContain("new version", Do("wait 3"));
			Assert.Contains("getnewversion", Requests());

			Set("BOARD_VERSION", "9.9");
			Start();
			Assert.Contains("A new version is available", Do("wait 3"));
			// A newer, unforced version closes on back and the game keeps running.
			Assert.DoesNotContain("new version", Do("back"));
			Assert.False(GameHost.Quit);

			Set("BOARD_VERSION_FORCE", "1");
			Start();
			Assert.Contains("A new version is available", Do("wait 3"));
			Do("back");
			// With the force flag, back on the prompt quits the game.
			Assert.True(GameHost.Quit);
		}

		[Fact]
		public void WeiboSignInFailsWithoutAUserAndSucceedsWithOne()
		{
			Start();
			string shown = Do("click ChallengeBtn", "click loginButton", "wait 1");
			Assert.Contains("Log in to Weibo", shown);
			Assert.False(WeiboBoard.IsWeiboLogin());
			// A failed sign-in leaves no waiting mask over the screen.
			Assert.Null(Find("WaitingMask"));

			SignedInUser();
			Start();
			shown = Do("click ChallengeBtn", "click loginButton", "wait 1");
			Assert.DoesNotContain("Log in to Weibo", shown);
			Assert.Contains("小红 | LEVEL 8 | 31,500", shown);   // a friend from the board server
			Assert.True(WeiboBoard.IsWeiboLogin());
			// The id is the WEIBO_USER_ID set by SignedInUser, as a number.
			Assert.Equal(1000001, WeiboBoard.GetWeiboId());
		}

		[Fact]
		public void AStageResultIsOfferedOnceADayAndItsFirstSharePays350Coins()
		{
			SignedInUser();
			Start();
			// Signs in, then returns to the menu before playing.
			Do("click ChallengeBtn", "click loginButton", "wait 1", "click backBtn", "wait 1");
			PlayStage();
			string text = Find("ShareDialog/Panel/ShareTextLbl").GetComponent<UILabel>().text;   // the daily prompt opened by itself
			Assert.Contains(CubeConst.SCORE.ToString(), text);
			Assert.Contains("@", text);   // friends of the board server who scored less
			Assert.Contains("Shared to Weibo!", Do("click ShareOkBtn", "wait 1"));
			Assert.Equal(350, CubeDB.playerDB.coinsCount);
			// Only the part before "..." is looked for in the posts file, since the label may cut
			// the text there.
			Assert.Contains(text.Split("...")[0].Trim(), File.ReadAllText(Path.Combine(DataDir, "weibo_posts.txt")));
			Assert.Contains("updatescore", Requests());   // the stage's score went up too

			// The long wait lets the +350 badge fade before sharing again.
			Do("click ConfirmBtnObj", "wait 61");
			Assert.Null(Find("TritterBtn/U350"));   // the +350 badge faded out
			Do("click TritterBtn", "wait 1");
			Assert.Contains("Shared to Weibo!", Do("click ShareOkBtn", "wait 1"));
			// A second share succeeds but pays nothing, so the reward is given once.
			Assert.Equal(350, CubeDB.playerDB.coinsCount);
		}

		[Fact]
		public void BoardClientAsksTheServerAndAFailedRequestReachesThePlayer()
		{
			SignedInUser();
			Start();
			Do("wait 3", "click LeaderBoardBtn", "wait 3", "click weiboLoginFriend", "wait 1");
			// Subset checks that all four endpoint names are among the requests made.
			Assert.Subset(Requests().ToHashSet(), new[] { "register", "getnewversion", "recorduser", "scorelist" }.ToHashSet());

			Set("BOARD_SERVER", "0");
			Start();
			Do("click ShopBtn", "wait 3");
			// With the server off, the redeem fails visibly and grants no coins.
			Assert.Contains("The code could not be checked", Redeem("c2coin500"));
			Assert.Equal(0, CubeDB.playerDB.coinsCount);
		}

		[Fact]
		public void BoardClientSettingsReadTheirDefaultUntilStored()
		{
			Start();
			// Both the int and long overloads return the given default until a value is stored;
			// the stored string "3" is then read as a number.
			Assert.Equal(7, WeiboBoard.GetSettingsInt("never_stored", 7));
			Assert.Equal(7L, WeiboBoard.GetSettingsInt("never_stored", 7L));
			WeiboBoard.SetSettings("never_stored", "3");
			Assert.Equal(3, WeiboBoard.GetSettingsInt("never_stored", 7));
			Assert.Equal(3L, WeiboBoard.GetSettingsInt("never_stored", 7L));
		}

		[Fact]
		public void RedeemCodeGivesItsGoodsOnceAndAnInvalidCodeIsRefused()
		{
			Start();
			Do("click ShopBtn", "wait 3");
			Assert.Contains("Code accepted", Redeem("c2coin500"));
			// The coin label shows 500 as soon as the code is accepted.
			Assert.Equal("500", GameHost.Labels().First(l => l.name == "CoinsCountLBL").text);
			Do("click ConfirmBtn");
			// A used code and an unknown one get the same refusal, and coins stay at 500.
			Assert.Contains("This code is not valid", Redeem("c2coin500"));
			Do("click ConfirmBtn");
			Assert.Contains("This code is not valid", Redeem("nosuchcode"));
			Assert.Equal(500, CubeDB.playerDB.coinsCount);
		}

		[Fact]
		public void TheBoardServerKeepsUsedCodesAndUploadedScoresOverARestart()
		{
			SignedInUser();
			Start();
			Do("click ShopBtn", "wait 3");
			Assert.Contains("Code accepted", Redeem("c2coin500"));
			// Plays a challenge game with one bomb, quits through the pause menu and opens the
			// friends board, which uploads the score.
			Do("click ConfirmBtn", "click BtnBack", "wait 3", "click ChallengeBtn", "click StartBtn", "wait 8", "click PropBar/BombOneBtn", "tapcube 32", "wait 2");
			Do("click PauseBtn", "click menuBtn", "click ButtonOkObj", "wait 6", "click LeaderBoardBtn", "wait 3", "click weiboLoginFriend", "wait 1");
			int best = CubeConst.SCORE;
			Start();   // a new server on the same data folder
			Do("click ShopBtn", "wait 3");
			Assert.Contains("This code is not valid", Redeem("c2coin500"));
			// After the restart, the own row keeps place 4 and the uploaded best.
			Assert.Contains("4 | weibo user | Level 1 | " + best, Do("click ConfirmBtn", "click BtnBack", "wait 3", "click LeaderBoardBtn", "wait 3", "click weiboLoginFriend", "wait 1"));
		}

		[Fact]
		public void LeaderboardsUploadTheLocalBestAndPageFriendsAndAllPlayersWithTheOwnRow()
		{
			SignedInUser();
			Start();
			Do("click ChallengeBtn", "click StartBtn", "wait 8", "click PropBar/BombOneBtn", "tapcube 32", "wait 2");
			int best = CubeConst.SCORE;
			Assert.True(best > 0);
			Do("click PauseBtn", "click menuBtn", "click ButtonOkObj", "wait 6", "click LeaderBoardBtn", "wait 3");
			string friends = Do("click weiboLoginFriend", "wait 1");
			// The upload carries the local best as a parameter value followed by '&'.
			Assert.Contains(BoardServer.Current.Requests, r => r.StartsWith("updatescore") && r.Contains("=" + best + "&"));
			Assert.Contains("1 | Xiaoming | Level 12 | 52,000 | 2 | 小红", friends);
			Assert.Contains("4 | weibo user | Level 1 | " + best, friends);   // the own row among the friends

			string all = Do("click AllBtn", "wait 1");
			// Page one of all players ends at place 5 yet still shows the own place 8. Page two
			// runs from 6 and drops place 1.
			Assert.Contains("| 8 |", all);   // own place among all players
			Assert.Contains("5 | Ahao", all);
			Assert.DoesNotContain("Meimei", all);
			all = Do("click ButtonNextPage", "wait 1");
			Assert.Contains("6 | Meimei", all);
			Assert.Contains("8 | weibo user", all);
			Assert.DoesNotContain("Xiaoming", all);
		}

		[Fact]
		public void AchievementsListShowsEveryEntryOfTheNameList()
		{
			Start();
			Do("click ResultListBtn", "wait 3");
			var texts = GameHost.Labels().Select(l => l.text).ToList();
			var names = XDocument.Load(Path.Combine(UnityEngine.Application.streamingAssetsPath, "AchievementNameList.xml")).Descendants("name").Select(n => n.Value).ToList();
			// The list file holds 39 names, and each must appear among the labels.
			Assert.Equal(39, names.Count);
			Assert.All(names, n => Assert.Contains(n, texts));
		}

		[Fact]
		public void ShopBuysAPropForCoinsAndRefusesWhenCoinsAreShort()
		{
			Start();
			Do("click ShopBtn", "wait 3");
			Redeem("c2coin500");
			Do("click ConfirmBtn", "click Item01", "wait 1");
			string shown = Do("click BtnOk", "wait 1");
			Assert.Contains("Bomb | 200 coins | 4", shown);
			// The 200-coin bomb takes 500 down to 300.
			Assert.Equal(300, CubeDB.playerDB.coinsCount);

			shown = Do("click Item04", "wait 1");   // the layer bomb costs 600
			Assert.Contains("Layer bomb | 600 coins | 3", shown);
			// With 300 coins the 600-coin item is not bought; the pay offer shows and coins stay
			// unchanged.
			Assert.Contains("Unlock every level of the challenge mode?", shown);   // short: the pay dialog instead
			Assert.Equal(300, CubeDB.playerDB.coinsCount);
		}
	}
}
