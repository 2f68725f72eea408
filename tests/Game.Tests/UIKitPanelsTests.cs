/*
 * Opens the kit scene with the "kit" command and checks its panels through transforms, labels and
 * button states. It covers the simple dialog's fitted size and scroll limits, a scrollable group's
 * camera bounds, the items panel's modal level, and the Weibo board panel's paging. At and Size
 * read a found object's local position and scale, and PagingButtons compares both paging buttons'
 * enabled flags. Panel content shown on screen comes back as the text of each command.
 */
using Host;
using JalriTo.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>J30 (issue 13): the UI kit's panels and the stand-alone leaderboard panel in the kit scene (800x480).</summary>
	public class UIKitPanelsTests : HostTest
	{
		static Vector3 At(string path) { return Find(path).transform.localPosition; }
		static Vector3 Size(string path) { return Find(path).transform.localScale; }

		static void PagingButtons(bool previous, bool next)
		{
			Assert.Equal(previous, Find("BtnPrevPage").GetComponent<UIButton>().isEnabled);
			Assert.Equal(next, Find("BtnNextPage").GetComponent<UIButton>().isEnabled);
		}

		[Fact]
		public void SimpleDialogIsFittedToItsTextScrollsALongOneAndReportsCancel()
		{
			Start();
			Do("kit", "click BtnLongDialog");
			// 12 lines (288x288) shown in at most 200 high: a 328x340 frame, the button at its foot
			Assert.Equal(328f, Size("DialogUI_default/Bg").x);
			Assert.Equal(340f, Size("DialogUI_default/Bg").y);
			Assert.Equal(-135f, At("BtnDefault").y);
			Do("drag 400 200 400 250");
			// Dragging down 50 moves the camera down 50, one to one.
			Assert.Equal(-50f, At("SimpleDialogScroll/Camera").y);
			Do("drag 400 200 400 350");
			// 288 of text in a 200-high view leaves 88 to scroll, so the further 150 that would
			// reach -200 is held at -88.
			Assert.Equal(-88f, At("SimpleDialogScroll/Camera").y);   // no further than the text's end
			Assert.Contains("long: Cancel", Do("click BtnDefault"));
			Assert.Null(Find("DialogUI_default"));

			Do("click BtnShortDialog", "drag 400 250 400 350");
			// The short text fits its frame, so the frame is 164 high and a drag leaves the camera
			// at 0.
			Assert.Equal(164f, Size("DialogUI_default/Bg").y);
			Assert.Equal(0f, At("SimpleDialogScroll/Camera").y);
			Assert.Contains("short: Cancel", Do("click BtnDefault"));
			// Neither dialog logged an engine error.
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void ScrollableShowsTheNamedPanelOfItsGroupAndADragScrollsItWithinItsBounds()
		{
			Start();
			string shown = Do("kit");
			Assert.Contains("Page1 #4", shown);
			Assert.DoesNotContain("Page2", shown);
			// the 200 wide window over 396 of items: its camera goes from 100 to 296
			Assert.Equal(100f, At("ScrollableCUI_Page1/Camera").x);
			Do("drag 200 60 100 60");
			// Dragging left by 100 moves the camera right by 100.
			Assert.Equal(200f, At("ScrollableCUI_Page1/Camera").x);
			Do("drag 200 60 0 60");
			// A further 200 would reach 400 but stops at 296, that is 100 plus the 196 by which
			// 396 exceeds 200.
			Assert.Equal(296f, At("ScrollableCUI_Page1/Camera").x);
			Do("drag 100 60 500 60");
			// A long drag right stops at the lower bound of 100.
			Assert.Equal(100f, At("ScrollableCUI_Page1/Camera").x);
		}

		[Fact]
		public void ItemsPanelStartsHiddenAndIsShownAndHiddenAsAModalPanel()
		{
			Start();
			Do("kit");
			Assert.Null(Find("ItemsPanelUI_Items"));
			Assert.Contains("Items | Close", Do("click BtnShowItems"));
			// Showing the panel raises the modal level to 1, and closing it returns it to 0.
			Assert.Equal(1, EnvVariables.ModalLevel);
			Assert.DoesNotContain("Items | Close", Do("click BtnCloseItems"));
			Assert.Equal(0, EnvVariables.ModalLevel);
		}

		[Fact]
		public void WeiboBoardPanelPagesBothBoardsOfTheSignedInUserAndIsNotShownWithoutTheServer()
		{
			Set("BOARD_SERVER", "0");
			Set("WEIBO_USER_ID", "1000001");
			Set("WEIBO_TOKEN", "token-1");
			Start();
			Do("kit", "click BtnBoard", "wait 1");
			// The server is off, so the sign-in fails and no panel opens, without errors.
			Assert.Null(Find("WeiboBoardPanel"));   // the sign-in failed: no board
			Assert.Empty(Engine.Errors);

			Set("BOARD_SERVER", "1");
			Start();
			string all = Do("kit", "click BtnBoard", "wait 1");
			Assert.Contains("weibo user", all);
			Assert.Contains("1 | Xiaoming | Level 12 | 52,000 | 2 | 小红", all);
			// All players' first page: previous is off and next is on; the second page reverses
			// this.
			PagingButtons(false, true);
			Assert.Contains("6 | Meimei | Level 2 | 4,100 | 7 | Laowang", Do("click BtnNextPage", "wait 1"));
			PagingButtons(true, false);
			Assert.Contains("1 | Xiaoming", Do("click BtnPrevPage", "wait 1"));
			Assert.Contains("2 | 小红 | Level 8 | 31,500 | 3 | Lili", Do("click BtnShowFriend", "wait 1"));
			Assert.Equal(7, Find("rankList").transform.childCount);   // 3 friends and 4 blank rows
			// The friends board fits on one page, so both paging buttons are off.
			PagingButtons(false, false);
			Assert.Empty(Engine.Errors);
		}
	}
}
