/*
 * Builds the text for a share dialog in four cases: game end, free coins, level passed and
 * achievement. UpdateText picks the case from the flags and the mode held in CubeConst. Cases that
 * need server data show the waiting mask, ask WeiboBoard for data, and finish in a callback that
 * fills a template, appends @-mentions and opens the dialog. The full text stays in
 * m_shareTextFinally while the label shows a shortened preview, and getShareTextFinally wraps that
 * text for posting.
 */
using UnityEngine;
using JalriTo.Board;
using JalriTo.Board.Database;
using System.Collections.Generic;
using JalriTo.UI;

public class ScoreEndWeiBoShare : MonoBehaviour {
 
	public UILabel lblShareText;
	public UILabel lblRedeemText;
	
	/// <summary>
	/// Templates are filled by string replacement. The game-end and challenge-won texts take
	/// {level} and {score}; the pass-level text takes {score}, {biglevel}, {smalllevel} and
	/// {percent}; {url} is replaced in the final wrapped text.
	/// </summary>
	public string shareTextPrefix = string.Empty;
	public string shareTextSuffix  = string.Empty;
	public string shareTextGameEnd = string.Empty;
	public string shareTextPassLevelMode = string.Empty;
	public string shareTextFreeCoins = string.Empty;
	public string shareTextChallengeWon = string.Empty;
	/// <summary>
	/// The friends callbacks rebuild this list, while the challenge-friend path reuses whatever it
	/// already holds.
	/// </summary>
	public List<UserInfo> friendsList;
	
	/// <summary>
	/// Written after each mentioned name; GetFriendsName then trims one trailing character, which
	/// removes a one-character separator cleanly.
	/// </summary>
	public string comma = string.Empty;
	public string mark_DunHao = string.Empty;
	
	private string m_shareTextFinally;
	
	public GameObject shareTwitterDialogUI;

	void Start () {
		 
	}
	
	public string GetFriendsName () {
		string _comma = "@";
		string frindsName = string.Empty;// "@"+ name + comma;
		if (friendsList != null && friendsList.Count > 0) {
			int _friendsCount = friendsList.Count;
			if (_friendsCount <= 2) {
				foreach (UserInfo info in friendsList) {
					frindsName += _comma + info.name + comma;
				}
			}else{
				int _friend1RandomIndex = UnityEngine.Random.Range(0, friendsList.Count);
				int _friend2RandomIndex = -1;
				// There are more than two friends here, so redrawing until the second index
				// differs from the first always ends.
				while (true) {
					int tmpIndex = UnityEngine.Random.Range(0, friendsList.Count);
					if (tmpIndex != _friend1RandomIndex) {
						_friend2RandomIndex = tmpIndex;
						break;
					} 
				}
				if (_friend1RandomIndex >= 0) {
					var _friend1 = friendsList[_friend1RandomIndex];
					frindsName += _comma + _friend1.name + comma;
				}
				if (_friend2RandomIndex >= 0) {
					var _friend2 = friendsList[_friend2RandomIndex];
					frindsName += _comma + _friend2.name + comma;
				}
			}
		}
		if (frindsName.Length > 0) {
			frindsName = frindsName.Substring(0, frindsName.Length - 1);
		}
		return " " + frindsName + " ";
	}

	#region OnClickButtons
	/// <summary>
	/// The achievement flag is checked first and cleared, so the next call falls through to
	/// shareMode 0, 1 or 2; any other mode does nothing.
	/// </summary>
	public void UpdateText()
	{
        if (CubeConst.shareAchievement)
        {
			CubeConst.shareAchievement = false;
			string shareText = PluginInterface.GetString("shareAchievementNotice_" + CubeConst.shareMode);
			m_shareTextFinally = shareText;

            // Preview only: a 100-character text shows its first 68 characters plus "...", while
            // m_shareTextFinally keeps all of it.
            if (shareText.Length > 68)
            {
                shareText = shareText.Substring(0, 68) + "...";
            }

            if (lblShareText != null)
            {
                lblShareText.text = shareText;
            }

            shareTwitterDialogUI.SetActiveRecursively(true);
            Tools.SetBackwardEventFlag(CubeConst.BACKWARD_TwitterShowed);
        }
        else if (CubeConst.shareMode == 0)
        {
            //游戏结束时的分享
			WaitingMaskController.ShowWaiting();
			// The mask shown above is hidden by whichever builder runs: directly in the challenge
			// case, in the friends callback otherwise.
			if (CubeConst.GAME_MODE_IS_CHALLENGE_FRIENDS) {
				onReceiveFriendsOfGameOverPKFriend ();
			} else {
				WeiboBoard.GetFriends (0, false, this.onReceiveFriendsOfGameOverPKMyselef);
			}
        }
	    else if (CubeConst.shareMode == 1)
	    {
            //游戏中的免费金币
            string shareText = shareTextFreeCoins;

            m_shareTextFinally = shareText; 

            if (shareText.Length > 68)
            {
                shareText = shareText.Substring(0, 68) + "...";
            }

            if (lblShareText != null)
            {
                lblShareText.text = shareText;
            }

            shareTwitterDialogUI.SetActiveRecursively(true);
            Tools.SetBackwardEventFlag(CubeConst.BACKWARD_TwitterShowed);

            // Hides the mask although this branch never shows it, clearing any mask left by an
            // earlier request.
            WaitingMaskController.HideWaiting();
	    }
        else if (CubeConst.shareMode == 2)
        {

            //通关时的分享
			WaitingMaskController.ShowWaiting();
			// The level id is the two numbers joined as text, so BigLevel 3 and level 12 give
			// "312" and then 312.
			string level = CubeConst.BigLevel+string.Empty+CubeConst.level;

			int nLevel = int.Parse(level);

            WeiboBoard.GetFriends(nLevel, false, this.onReceiveFriendsOfPassLevel);
        }
	}
	
	
	#region 【游戏结束时的分享】
	
	/// <summary>
	/// A manual share, whose flag is cleared here, always uses the game-end template. Otherwise the
	/// won text is used only when a friend score was stored and the player's score is strictly
	/// higher: stored 500 with SCORE 600 picks it, SCORE 500 does not.
	/// </summary>
	private void onReceiveFriendsOfGameOverPKFriend () {
		string shareText = string.Empty;

		if (CubeConst.CHALLENGE_MODE_IS_MANUAL_SHARE) {
			CubeConst.CHALLENGE_MODE_IS_MANUAL_SHARE = false;
			shareText = shareTextGameEnd.Replace("{level}", CubeConst.level.ToString()).Replace("{score}", CubeConst.SCORE.ToString());
			shareText += GetFriendsName();
		}else{
			// 【分享给PK好友的】并且【我的成绩大于PK的成绩】，则显示"我赢了" 否则就显示 PK 该好友的文案
			string challengeFriendName = string.Empty;
			int challengeFriendScore = -1;
			ReadChallengeFriendInfo (out challengeFriendName, out challengeFriendScore);
			if (challengeFriendName != null && challengeFriendScore > -1 && CubeConst.SCORE > challengeFriendScore) {
				shareText = shareTextChallengeWon.Replace("{level}", CubeConst.level.ToString()).Replace("{score}", CubeConst.SCORE.ToString());
				shareText =  " @" + challengeFriendName + comma + shareText;
			}else {
				shareText = shareTextGameEnd.Replace("{level}", CubeConst.level.ToString()).Replace("{score}", CubeConst.SCORE.ToString());
				shareText += GetFriendsName();
			}
		}

		m_shareTextFinally = shareText;
		
        if (shareText.Length > 68)
        {
            shareText = shareText.Substring(0, 68) + "...";
        }

        if (lblShareText != null)
        {
            lblShareText.text = shareText;
        }

        shareTwitterDialogUI.SetActiveRecursively(true);
        Tools.SetBackwardEventFlag(CubeConst.BACKWARD_TwitterShowed);

        WaitingMaskController.HideWaiting();
		
	}

	//PK好友成绩
	private void ReadChallengeFriendInfo (out string friendName, out int score) {
		// A missing or empty score becomes -1, which callers treat as no score; a non-numeric one
		// makes int.Parse throw.
		friendName = WeiboBoard.GetSettings("PK_FRIEND_NAME");
		string _score = WeiboBoard.GetSettings("PK_FRIEND_SCORE");
		if (_score != null && _score.Length > 0) {
			score = int.Parse(_score);
		}else {
			score = -1;
		}
	}

	/// <summary>
	/// Keeps only friends whose high score is below the current score, excluding the player's own
	/// entry. A null users list leaves the previous friendsList in use.
	/// </summary>
	private void onReceiveFriendsOfGameOverPKMyselef(WeiboState state, int scoreGroup, List<UserInfo> users)
	{
		string shareText = string.Empty;

		if (users != null) {
			friendsList = new List<UserInfo>();
			long weiboId = WeiboBoard.GetWeiboId();
			foreach (UserInfo user in users) {
				if (user.highscore < CubeConst.SCORE && user.weiboid != weiboId) {
					friendsList.Add (user);
				}
			}
		}

		shareText = shareTextGameEnd.Replace("{level}", CubeConst.level.ToString()).Replace("{score}", CubeConst.SCORE.ToString());
		shareText += GetFriendsName();

		m_shareTextFinally = shareText;
		
        if (shareText.Length > 68)
        {
            shareText = shareText.Substring(0, 68) + "...";
        }

        if (lblShareText != null)
        {
            lblShareText.text = shareText;
        }

        shareTwitterDialogUI.SetActiveRecursively(true);
        Tools.SetBackwardEventFlag(CubeConst.BACKWARD_TwitterShowed);

		WaitingMaskController.HideWaiting();
	}
	
	#endregion
	
	#region 【通关时的分享】
	
	/// <summary>
	/// Filters friends the same way, then requests the percentage this score beats. The text is
	/// built in onReceiveGetOutrideOfPassLevel, so the mask stays up until that reply. The level
	/// argument is replaced by the id rebuilt from CubeConst.
	/// </summary>
	private void onReceiveFriendsOfPassLevel(WeiboState state, int level, List<UserInfo> users)
	{
		string shareText = string.Empty;
		
		if (users != null) {
			friendsList = new List<UserInfo>();
			long weiboId = WeiboBoard.GetWeiboId();
			foreach (UserInfo user in users) {
				if (user.highscore < CubeConst.SCORE && user.weiboid != weiboId) {
					friendsList.Add (user);
				}
			}
		}
		
		//每次从服务器获取通关超越的百分比
		string level_ = CubeConst.BigLevel+string.Empty+CubeConst.level;
		level = int.Parse(level_);
		WeiboBoard.GetOutride(null, level, CubeConst.SCORE, this.onReceiveGetOutrideOfPassLevel);
		
	}
	
	
	private void onReceiveGetOutrideOfPassLevel(WeiboState state, int scoreGroup, int percent, object callbackArg)
	{
		string shareText = string.Empty;
		
		// Replies below 10 are raised to 10, so 4 shows as 10.
		if (percent < 10) {
			percent = 10;
		}
		
		shareText = shareTextPassLevelMode.Replace("{score}", CubeConst.SCORE.ToString()).Replace("{biglevel}", CubeConst.BigLevel.ToString()).Replace ("{smalllevel}", CubeConst.level.ToString()).Replace("{percent}", percent + string.Empty);
		shareText += GetFriendsName();

		m_shareTextFinally = shareText;
		
        if (shareText.Length > 68)
        {
            shareText = shareText.Substring(0, 68) + "...";
        }

        if (lblShareText != null)
        {
            lblShareText.text = shareText;
        }

        shareTwitterDialogUI.SetActiveRecursively(true);
        Tools.SetBackwardEventFlag(CubeConst.BACKWARD_TwitterShowed);

		WaitingMaskController.HideWaiting();
		
	}
	
	#endregion
	
	#endregion
	
	#region 【分号编辑相关】
	protected void OnClickEditShareText(GameObject sender)
    {
        WeiboBoard.BindTypeToText(m_shareTextFinally, null, this.onShareTextChanged);
    }

    /// <summary>
    /// Keeps the edit in full and shows the same 68-character preview as the builders.
    /// </summary>
    private void onShareTextChanged(object callbackArg, string text)
    {
        m_shareTextFinally = text;

        if (text.Length > 68)
        {
            text = text.Substring(0, 68) + "...";
        }

        lblShareText.text = text;
    }


    protected void OnClickEditRedeemCodeText(GameObject obj)
    {
        // Seeds the editor from the redeem label, which also replaces the text that
        // getShareTextFinally returns.
        m_shareTextFinally = lblRedeemText.text;
        WeiboBoard.BindTypeToText(m_shareTextFinally, null, this.onRedeemGoodsTextChanged);
    }

    private void onRedeemGoodsTextChanged(object callbackArg, string text)
    {
        m_shareTextFinally = text;

        // Cut to 32 characters with no ellipsis, so 40 characters show the first 32;
        // m_shareTextFinally still gets the whole edit.
        int maxLength = 32;
        if (text.Length > maxLength)
        {
            text = text.Substring(0, maxLength);
        }

        lblRedeemText.text = text;
    }

	
	/// <summary>
	/// Appends client and user ids to the store URL. Prefix, text and suffix are then joined with
	/// spaces, and every {url} is replaced by the URL with a leading space.
	/// </summary>
	public string getShareTextFinally () {
        string url = CubeConst.APP_STORE_URL;
        url = url + "&cid=" + WeiboBoard.GetClientId() + "&weiboid=" + WeiboBoard.GetWeiboId();


        url = " " + url;
		return (shareTextPrefix + " " + m_shareTextFinally +  " " + shareTextSuffix).Replace ("{url}", url);
	}
	#endregion
}
