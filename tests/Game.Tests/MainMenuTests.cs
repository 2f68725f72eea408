/*
 * Drives scene 0 through the host's text commands and checks the printed screen text, sprite names
 * found by path, transform positions or saved records. HostTest gives each test a fresh data
 * folder, and Do returns what the last command printed. Records written through XmlManager before
 * a second Start are read back by that start, so progress can be set up without playing. One test
 * steps the engine frame by frame with raw mouse input to shape a single touch.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Scene 0: start, the level map, Help/About, the Back key, scene changes, saves.</summary>
	public class MainMenuTests : HostTest
	{
		/// <summary>
		/// The object at the path must exist and carry a UISprite, or this throws a null reference
		/// error instead of failing an assertion.
		/// </summary>
		static string Sprite(string path) { return Find(path).GetComponent<UISprite>().spriteName; }

		[Fact]
		public void StartShowsTheMainMenuWithThePersistentServices()
		{
			string shown = Start();
			Assert.Contains("[scene 0 MainMenu", shown);
			Assert.Contains("Level Mode", shown);
			foreach (string name in new[] { "PluginInterface", "WeiboBoardController", "LoadingScript", "AutoGCController", "Utils" })
				Assert.NotNull(GameObject.Find(name));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void AFreshPlayerHasOnlyTheFirstStageOpenAndItLoadsTheGameScene()
		{
			Start();
			Do("click LevelModeBtn");
			string row = Do("click level2Btn");
			Assert.Contains("Locked", row);
			Assert.DoesNotContain("Stage 1", row);

			Do("click level1Btn");
			Assert.Equal("select_stage_locked", Sprite("SmallLevel2Btn/Background"));
			Assert.NotEqual("select_stage_locked", Sprite("SmallLevel1Btn/Background"));
			Assert.Contains("Unlock all worlds", Do("click SmallLevel2Btn"));
			Do("back", "click SmallLevel1Btn");
			Assert.Matches(@"\[scene [12] FireMan_(Day|Night)", Do("click NewGameBtnObj", "wait 3"));
		}

		[Fact]
		public void WhatTheRecordsHoldOpensTheNextStageOnTheNextStart()
		{
			Start();
			// as passing stage 1 leaves it: its stars and score, and stage 2 opened
			var world = new BigLevel(1, 1, new SmallLevel(1, 3, 12345)) { secondLevel = new SmallLevel(2, 0, 0) };
			Assert.True(new XmlManager().SaveBigLevelModeDB(1, world));

			// A second Start is needed so that the saved record, not the state left in memory by
			// the first start, has to open stage 2.
			Start();
			Do("click LevelModeBtn");
			// The three stars saved for stage 1 appear in the world's star count.
			Assert.Contains("3/18", Do("scene"));
			Do("click level1Btn");
			Assert.NotEqual("select_stage_locked", Sprite("SmallLevel2Btn/Background"));
			Assert.Contains("12345", Do("scene"));
		}

		[Fact]
		public void TheWorldRowSnapsBackToTheLastWorldAfterADragPastItThatTurnsBackBeforeTheRelease()
		{
			Start();
			Do("click LevelModeBtn");
			// Five drags of 600 px to the left, after which world 1 rests at x -2500, the place
			// the later release must bring it back to.
			for (int i = 0; i < 5; i++) Do("drag 700 240 100 240");
			Transform world1 = Find("level1Btn").transform;
			Assert.Equal(-2500, world1.localPosition.x, 0);
			// one touch: 200 px left past the last world, then 20 px back right, then released
			Input.mousePosition = new Vector3(500, 240, 0);
			// Pressing once and stepping one frame per position keeps all moves in one touch, from
			// x 500 to 400, then 300, then back to 320 before the release.
			Input.HostButton(0, true);
			Engine.Step();
			foreach (int x in new[] { 400, 300, 320 })
			{
				Input.mousePosition = new Vector3(x, 240, 0);
				Engine.Step();
			}
			Input.HostButton(0, false);
			Do("wait 1");
			// After a second of settling the row is back on the last world, despite both the
			// overshoot and the small turn back.
			Assert.Equal(-2500, world1.localPosition.x, 0);
		}

		[Fact]
		public void HelpAndAboutShowTheirTextsFromFileContent()
		{
			Start();
			Assert.Contains("How to play", Do("click HelpBtn"));
			Assert.DoesNotContain("How to play", Do("back"));
			Assert.Contains("About this game", Do("click AboutBtn"));
		}

		[Fact]
		public void BackClosesTheOpenScreenElseAsksToQuit()
		{
			Start();
			Do("click LevelModeBtn", "click level1Btn");
			Assert.Contains("World 1", Do("back"));
			Assert.Contains("Level Mode", Do("back"));
			Assert.Contains("Quit the game?", Do("back"));
			// With the quit dialog open, NewGameBtnObj closes it without quitting, and only
			// ContinueBtnObj in that dialog sets GameHost.Quit.
			Assert.DoesNotContain("Quit the game?", Do("click NewGameBtnObj"));
			Assert.False(GameHost.Quit);
			Do("back", "click ContinueBtnObj");
			Assert.True(GameHost.Quit);
		}

		[Fact]
		public void ASceneChangeGoesThroughTheLoadingScene()
		{
			Start();
			// ResultListBtn first lands in scene 4, the loading scene, and scene 3 comes only
			// after waiting.
			Assert.Contains("[scene 4 Loading", Do("click ResultListBtn"));
			Assert.StartsWith("loading", Sprite("LoadingSprite"));
			Assert.Contains("[scene 3 A_S_L", Do("wait 3"));
			// Exactly one PluginInterface after the change, so the object kept across scenes is
			// not duplicated by it.
			Assert.Single(Object.FindObjectsOfType(typeof(PluginInterface)));
		}
	}
}
