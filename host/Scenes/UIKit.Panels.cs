// Scene 5, the panels part: the JalriTo UI kit's modal and scrolling panels (SimpleDialogController,
// ScrollableController with Scrollable, ItemsPanelController, the ScrollController and
// GestureController handlers) and the stand-alone leaderboard panel (WeiboBoardPanelController, its
// rows WeiboRankItem), each on the objects and inspector values its code looks up; UIKitPanelsDemo
// is the caller code of a screen. UI units are screen pixels, (0, 0) the screen's centre.
using System.Collections.Generic;
using System.Linq;
using JalriTo.Database;
using JalriTo.UI;
using UnityEngine;

namespace Host
{
	public static partial class UIKitScene
	{
		static partial void BuildPanels(GameObject root, GameObject cam)
		{
			Camera uiCam = cam.GetComponent<Camera>();
			var demo = cam.Add<UIKitPanelsDemo>();
			PanelButton(cam, "BtnLongDialog", cam, "OnClickLongDialog", "Long dialog", -330, 200);
			PanelButton(cam, "BtnShortDialog", cam, "OnClickShortDialog", "Short dialog", -330, 150);
			demo.dialogResult = Kit.Label(cam, "DialogResult", "", -330, 100);
			PanelButton(cam, "BtnShowItems", cam, "OnClickShowItems", "Items panel", -330, 50);
			PanelButton(cam, "BtnBoard", cam, "OnClickBoard", "Leaderboard", -330, 0);
			// The handlers ScrollHandler.HandleScroll and GestureHandler.Handle use (the one reading the input).
			Kit.Obj("GestureController", root).Add<ScrollController>().gameObject.Add<GestureController>();

			// ---- SimpleDialogController: its panel DialogUI_default; the text scrolls under its own root,
			// whose camera shows the text area (ScrollAreaDefine, scaled to it, bounded by its corner marks).
			GameObject dlgObj = Kit.Obj("SimpleDialog", cam);
			GameObject dlg = Kit.Obj("DialogUI_default", dlgObj);
			dlg.Add<UIPanel>();
			Kit.Sliced(dlg, "Bg", "dialog_bg");
			Kit.Sliced(dlg, "BgTitle", "dialog_title");
			Kit.Label(dlg, "LabelTitle");
			Kit.Label(PanelButton(dlg, "BtnDefault", dlgObj, "OnClickDialogButtonDefault", null, 0, 0).Add<UIButtonOffset>().gameObject, "BtnDefaultLabel");
			GameObject area = Kit.Obj("ScrollAreaDefine", dlg);
			Transform topLeft = Kit.Obj("TopLeft", area, -0.5f, 0.5f).transform, bottomRight = Kit.Obj("BottomRight", area, 0.5f, -0.5f).transform;
			GameObject scroll = Kit.Obj("SimpleDialogScroll", null, 10);   // beside the kit root's view
			scroll.layer = root.layer;
			GameObject scrollPanel = Kit.Obj("Panel", scroll);
			demo.dialog = dlgObj.Add<SimpleDialogController>(d =>
			{
				d.dialogCamera = uiCam;
				d.scrollController = scroll.Add<UIRoot>();
				d.scrollCamera = PanelCamera(scroll, uiCam, topLeft, bottomRight).transform;
				d.scrollArea = scrollPanel.Add<UIPanel>();
				d.scrollContent = Kit.Label(scrollPanel, "Content");
				d.scrollContent.pivot = UIWidget.Pivot.TopLeft;
				d.scrollContent.lineWidth = 450;
			});

			// ---- ScrollableController + Scrollable: a 200x60 window (its corner marks) showing the named
			// panel of the group; the panels stand beside the view, each seen only by its camera, whose
			// rect is the window's as UIViewport leaves it.
			GameObject window = Kit.Obj("ScrollableWindow", cam, -250, -180);
			Kit.Obj("LeftTop", window, -100, 30);
			Kit.Obj("RightBottom", window, 100, -30);
			GameObject panels = Kit.Obj("ScrollablePanels", cam, 2000);
			var sc = panels.Add<ScrollableController>();
			foreach (var page in new[] { ("Page1", 4), ("Page2", 2) })
			{
				GameObject panel = Kit.Obj("ScrollableCUI_" + page.Item1, panels);
				panel.Add<UIPanel>();
				PanelCamera(panel, uiCam, null, null).pixelRect = new Rect(Screen.width / 2f - 350, Screen.height / 2f - 210, 200, 60);
				GameObject grid = Kit.Obj("Grid", panel, 48);   // the items (96 wide) start at x = 0
				for (int i = 1; i <= page.Item2; i++) Kit.Label(Kit.Obj("Item" + i, grid, 100 * (i - 1)), "Label", page.Item1 + " #" + i);
			}
			window.Add<Scrollable>(s => { s.scrollController = sc; s.scrollName = "Page1"; s.scrollGroup = new List<string> { "Page1", "Page2" }; s.scrollType = ScrollType.Horz; s.camCamera = uiCam; s.padding = new Vector2(10, 10); });

			// ---- ItemsPanelController: its panel ItemsPanelUI_Items, closed from inside
			GameObject items = Kit.Obj("ItemsPanel", cam);
			GameObject itemsPanel = Kit.Obj("ItemsPanelUI_Items", items);
			itemsPanel.Add<UIPanel>();
			Kit.Label(itemsPanel, "Title", "Items", 0, 40);
			PanelButton(itemsPanel, "BtnCloseItems", cam, "OnClickCloseItems", "Close", 0, -40);
			demo.items = items.Add<ItemsPanelController>();

			// ---- WeiboBoardPanelController: the signed-in user, the two boards and paging; rows from the
			// prefab (the board's row of scene 3, shown, with the UIDragCamera the panel sets).
			GameObject rowPrefab = Prefabs.Make("UIKit/WeiboRankItem", () =>
			{
				GameObject row = AchievementScene.RankRow(null, "WeiboRankItem");
				row.GetComponent<WeiboRankItem>().setIsNormal();
				return row.Add<UIDragCamera>().gameObject;
			});
			GameObject board = demo.board = Kit.Obj("WeiboBoardPanel", cam, 250, 0);
			board.Add<WeiboBoardPanelController>(b =>
			{
				b.weiboName = Kit.Label(board, "weiboName", "", 0, 210);
				b.weiboPicture = Kit.Obj("weiboPicture", board, -100, 210).Add<UITexture>();
				b.rankList = Kit.Obj("rankList", board, 0, 130).Add<UIGrid>(g => { g.arrangement = UIGrid.Arrangement.Vertical; g.cellHeight = 30; });
				b.rankItemPrefab = rowPrefab;
				b.buttonPreviousPage = PanelButton(board, "BtnPrevPage", board, "onClickPreviousPage", "Previous page", -60, -100).Add<UIButton>();
				b.buttonNextPage = PanelButton(board, "BtnNextPage", board, "onClickNextPage", "Next page", 60, -100).Add<UIButton>();
			});
			PanelButton(board, "BtnShowAll", board, "onClickShowAll", "All players", -60, 170);
			PanelButton(board, "BtnShowFriend", board, "onClickShowFriend", "Friends", 60, 170);
			board.Hidden();
		}

		/// <summary>A button with its caption (none if null).</summary>
		static GameObject PanelButton(GameObject parent, string name, GameObject target, string function, string caption, float x, float y)
		{
			GameObject b = Kit.Button(parent, name, target, function, x, y);
			if (caption != null) Kit.Label(b, "Label", caption);
			return b;
		}

		/// <summary>A camera drawing only the screen area between two marks (UIViewport).</summary>
		static Camera PanelCamera(GameObject parent, Camera source, Transform topLeft, Transform bottomRight)
		{
			GameObject go = Kit.Obj("Camera", parent);
			go.Add<UIViewport>(v => { v.sourceCamera = source; v.topLeft = topLeft; v.bottomRight = bottomRight; });
			return go.Add<Camera>(c => { c.orthographic = true; c.cullingMask = 1 << parent.layer; });
		}
	}

	/// <summary>The caller code of the panels: what a screen does with the UI kit's panels.</summary>
	public class UIKitPanelsDemo : MonoBehaviour
	{
		public SimpleDialogController dialog;
		public UILabel dialogResult;
		public ItemsPanelController items;
		public GameObject board;

		void OnClickLongDialog(GameObject sender)
		{
			string text = string.Join("\n", Enumerable.Range(1, 12).Select(i => "Line " + i + " of the long text"));
			dialog.ShowDialog("long", "Long text", text, "Close", OnDialog);
		}

		void OnClickShortDialog(GameObject sender) { dialog.ShowDialog("short", "Short text", "Saved.", "OK", OnDialog); }

		void OnDialog(object identifer, SimpleDialogController.ButtonType button) { dialogResult.text = identifer + ": " + button; }

		void OnClickShowItems(GameObject sender) { items.ShowPanel("Items"); }

		void OnClickCloseItems(GameObject sender) { items.HidePanel(); }

		// The leaderboard panel reads the signed-in user when it starts: sign in, then show it on status 0 only.
		void OnClickBoard(GameObject sender)
		{
			PluginInterface.WeiBoLogin(delegate(int status, object arg) { if (status == 0) board.SetActiveRecursively(true); }, null);
		}
	}
}
