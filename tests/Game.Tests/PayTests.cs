using System.Linq;
using Android;
using BoardServerStandIn;
using Xunit;

namespace Game.Tests
{
	/// <summary>The unlock dialogs against the billing stand-in (unpaid unless a test says otherwise) and the App Store callback.</summary>
	public class PayTests : HostTest
	{
		/// <summary>
		/// Only the start of the failure message, as every assertion uses Contains.
		/// </summary>
		const string Failed = "The purchase did not go through";

		[Fact]
		public void UnlockDialogsPaidBySmsOrAlipayFailAndEverythingStaysLocked()
		{
			Start();
			Do("click LevelModeBtn", "click level2Btn/LockObj2/unlock1");
			Assert.Contains(Failed, Do("click SMSPayButton", "wait 1"));
			// No waiting mask may remain once a purchase has failed.
			Assert.Null(Find("WaitingMask"));
			Do("click ConfirmBtnObj", "click level2Btn/LockObj2/unlockall");
			Assert.Contains(Failed, Do("click AlipayBtn", "wait 1"));
			Assert.Null(Find("WaitingMask"));
			Do("click ConfirmBtnObj", "click level3Btn/LockObj2/unlock1");
			// Closing the world 3 dialog sends no request, so only the two payment clicks appear
			// in the list checked below.
			Assert.DoesNotContain("Pay by SMS", Do("click CloseBtn/CloseBtn", "wait 1"));
			Assert.NotNull(Find("level2Btn/LockObj"));
			Assert.False(Tools.IsUnlockGame(CubeConst.GAME_MODE_LEVEL, CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_2));
			Assert.False(Tools.IsUnlockGame(CubeConst.GAME_MODE_LEVEL, CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE));

			// Only entries starting with request, cut at their first parenthesis, are compared:
			// one SMS fee request, then one Alipay request, in that order.
			Assert.Equal(new[] { "requestDoFee", "requestAlipayPay" }, UnityPlayerActivity.Requests.Select(r => r.Split('(')[0]).Where(r => r.StartsWith("request")));
		}

		[Fact]
		public void APaidAnswerSetByTheTestUnlocksExactlyTheBoughtWorldAndLogsIt()
		{
			Start();
			Do("click LevelModeBtn", "click level2Btn/LockObj2/unlock1");
			// Set after the dialog opens and before the pay click, so that only this SMS request
			// is answered as paid.
			UnityPlayerActivity.NextFeeStatus = 0;
			Do("click SMSPayButton", "wait 1");
			Assert.True(Tools.IsUnlockGame(CubeConst.GAME_MODE_LEVEL, CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_2));
			Assert.False(Tools.IsUnlockGame(CubeConst.GAME_MODE_LEVEL, CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_3));
			Assert.False(Tools.IsUnlockDareMode());
			Assert.Null(Find("level2Btn/LockObj"));
			Assert.NotNull(Find("level3Btn/LockObj"));
			// The expected log is built by getPayLog from the same arguments, so the check still
			// holds if its format changes.
			Assert.Contains(BoardServer.Current.Actions, a => a.Contains(Tools.getPayLog(CubeConst.GAME_MODE_LEVEL, 11, 0, CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_2, true)));
			Assert.Null(UnityPlayerActivity.NextFeeStatus);   // the next request is unpaid again
		}

		[Fact]
		public void AppStoreFailureAndCancelCreditNothingAndATestsSuccessCreditsTheProductsCoins()
		{
			Start();
			Do("click ShopBtn", "wait 3", "click BtnBack", "wait 3", "click ShopBtn", "wait 3");   // scene 0 built twice: one listener
			WaitingMaskController.ShowWaiting();   // as the purchase's caller does
			StoreKitManager.FirePurchaseFailed("t1", "declined");
			Assert.Contains("Payment failed.", Do("wait 1"));
			Assert.Null(Find("WaitingMask"));
			Do("click ConfirmBtn");
			WaitingMaskController.ShowWaiting();
			StoreKitManager.FirePurchaseCancelled("t2", "cancelled");
			Do("wait 1");
			Assert.Null(Find("WaitingMask"));
			// Neither the failure nor the cancel has added coins.
			Assert.Equal(0, CubeDB.playerDB.coinsCount);

			// This product credits 3500 coins, shown with a thousands separator in CoinsCountLBL
			// and kept in playerDB.
			StoreKitManager.FirePurchaseSuccessful("t3", "com.jalritohd.luolita.coins3500", "receipt", 1);
			Assert.Contains("Payment succeeded.", Do("wait 1"));
			Assert.Equal("3,500", Host.GameHost.Labels().First(l => l.name == "CoinsCountLBL").text);
			Assert.Equal(3500, CubeDB.playerDB.coinsCount);
		}
	}
}
