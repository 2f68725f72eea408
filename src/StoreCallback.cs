/*
 * Handles store purchase results: failures and cancellations hide the waiting mask, failures also
 * set an error flag, and a success grants coins.
 */
using UnityEngine;

public class StoreCallback : StoreKitEventListener {
	
	static System.Collections.Generic.Dictionary<string, int> bh;
	
	protected override void purchaseFailed(string transactionId, string error) {
		WaitingMaskController.HideWaiting();
		CubeConst.PAY_RMB_IS_ERROR = true;
	}
	
	protected override void purchaseCancelled(string transactionId, string error) {
		WaitingMaskController.HideWaiting();
	}
	
	/// <summary>
	/// Four known product identifiers map to coin amounts. An unknown one leaves amount at 0, yet
	/// still records the action, adds nothing and sets the success flag.
	/// </summary>
	protected override void purchaseSuccessful(string transactionId, string productIdentifier, string receipt, int quantity) {
		
		string key = productIdentifier;
		int amount = 0;
		
		switch (key) {
		case "com.jalritohd.luolita.coins3500":
			amount = 3500;
			break;
		case "com.jalritohd.luolita.coins7000":
			amount = 7000;
			break;
		case "com.jalritohd.luolita.coins20000":
			amount = 20000;
			break;
		case "com.jalritohd.luolita.coins45000":
			amount = 45000;
			break;
			default:
			break;
		}
		
		CubeConst.IOS_BUY_COINS_FLAG = true;
		string callName = "mz_ios_charge_e_" + key;
		JalriTo.Board.WeiboBoard.RecordsUserAction (callName);
		
		Tools.AddCoins (amount);
		
		WaitingMaskController.HideWaiting();
		CubeConst.PAY_RMB_IS_OK = true;
	}	
}
