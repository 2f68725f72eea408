// Prefabs used by the Achievement scene's scripts: the achievement row (AchievementManager's
// AchievementItemPrefab) and publicPrefabs/RedeemGoodsDialog. The shared publicPrefabs/PayDialog
// is in Prefabs.Game.cs (written by the game scene helper).
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		/// <summary>AchievementManager.AchievementItemPrefab: one row of the achievements list.</summary>
		public static GameObject AchievementItem;

		static void RegisterAchievement()
		{
			// A row: UIButtonMessage "OnClickAchieveItem" (removed for unearned rows), UIDragCamera,
			// and the child "Item" (its Animation plays on a click) with the labels and sprites.
			AchievementItem = Make("A_S_L/AchievementItem", () =>
			{
				GameObject row = Kit.Obj("AchievementItem");
				row.layer = AchievementScene.AchievementLayer;
				row.Add<BoxCollider>(b => b.size = new Vector3(561, 120, 1));
				row.Add<UIButtonMessage>(m => m.functionName = "OnClickAchieveItem");
				row.Add<UIDragCamera>();
				GameObject item = Kit.Obj("Item", row);
				item.Add<Animation>(a => { a.playAutomatically = false; a.clip = new AnimationClip { name = "achievement", length = 0.2f }; });
				Kit.Label(item, "UILabel");
				Kit.Label(item, "des");
				Kit.Sprite(item, "Sprite (selected)", "selected");
				Kit.Sprite(item, "UISprite");
				Kit.Sprite(item, "UISpriteLogo");
				return row;
			});

			// The redeem dialog, placed under the share dialog panel (its layer): the code label and
			// the blank sprite open the keyboard through ScoreEndWeiBoShare; OK sends the code.
			Make("publicPrefabs/RedeemGoodsDialog", () =>
			{
				GameObject dlg = Kit.Obj("RedeemGoodsDialog");
				dlg.layer = AchievementScene.DialogLayer;
				Kit.Label(dlg, "LblTitle", "Enter your redeem code:");
				// (AchievementManager sets the OK and Cancel targets to itself.)
				AchievementScene.Btn(Kit.Obj("BtnCancelObj", dlg), "BtnCancel", "OnClickCloseRedeemDialog", "Cancel").GetComponent<UIButtonMessage>().target = null;
				AchievementScene.Btn(Kit.Obj("BtnOkObj", dlg), "BtnOk", "OnClickRedeemGoodsOK", "OK").GetComponent<UIButtonMessage>().target = null;
				GameObject code = Kit.Label(dlg, "LblNotice").gameObject;
				code.Add<BoxCollider>(b => b.size = new Vector3(400, 60, 1));
				code.Add<UIButtonMessage>(m => m.functionName = "OnClickEditRedeemCodeText");
				GameObject blank = Kit.Sprite(dlg, "Sprite (blank)", "blank").gameObject;
				blank.Add<BoxCollider>(b => b.size = new Vector3(420, 80, 1));
				blank.Add<UIButtonMessage>(m => m.functionName = "OnClickEditRedeemCodeText");
				return dlg;
			});
		}
	}
}
