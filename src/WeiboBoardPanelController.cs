/*
 * Shows a scrollable leaderboard that switches between an all-user board and a friend-only board,
 * with paging. Start fills in the current user's name and picture, disables both page buttons and
 * asks WeiboBoard for the all-user board. The show and page handlers issue further requests, each
 * naming onReceiveScorePage as its callback. onReceiveScorePage rebuilds the grid's rows, sets the
 * page buttons and records the page position for the board it received. Row pictures go through
 * onGetPicture, which gets the target UITexture back as its argument.
 */
using UnityEngine;
using System.Collections.Generic;
using JalriTo.Board;
using JalriTo.Board.Database;

public class WeiboBoardPanelController : MonoBehaviour {
    /// <summary>
    /// Takes no arguments; onClickCloseButton invokes it when the panel is closed.
    /// </summary>
    public delegate void ONCLOSE_CALLBACK();

	/// <summary>
	/// Holds one row per child; onReceiveScorePage destroys every child and rebuilds the rows on
	/// each successful page.
	/// </summary>
	public UIGrid rankList;
    /// <summary>
    /// Each instance needs both a UIDragCamera and a WeiboRankItem component, because their
    /// GetComponent results are used without a null check.
    /// </summary>
    public GameObject rankItemPrefab;
    /// <summary>
    /// Handed to every row's UIDragCamera, so dragging on a row moves this camera.
    /// </summary>
    public UIDraggableCamera dragableCamera;

    public UILabel weiboName;
    public UITexture weiboPicture;

    public UIButton buttonPreviousPage;
    public UIButton buttonNextPage;

    /// <summary>
    /// Board of the last successful page. The next and previous handlers use it to choose a page
    /// counter; before the first success it holds the enum's default value.
    /// </summary>
    private BoardType m_boardType;
    /// <summary>
    /// The current page and page count for each board, copied from the last successful response for
    /// that board.
    /// </summary>
    private int m_pageCurAll;
    private int m_pageCountAll;
    private int m_pageCurFriend;
    private int m_pageCountFriend;

    /// <summary>
    /// When true, the show methods build fixed records and pass them straight to onReceiveScorePage
    /// instead of calling WeiboBoard.
    /// </summary>
    public static bool DEBUG_MODE = false;

	void Start () {
        UserInfo info = WeiboBoard.GetUserInfo();
        // With no user info, the name label and picture keep whatever the scene set.
        if (info != null)
        {
            weiboName.text = info.name;
            // The UITexture passed here comes back as onGetPicture's argument.
            WeiboBoard.GetPicture(info.picture, false, weiboPicture, onGetPicture);
        }

        // Both stay disabled until a successful page sets them from its page and pageCount.
        buttonNextPage.isEnabled = false;
        buttonPreviousPage.isEnabled = false;

        showAllRank();
	}

    /// <summary>
    /// Must be assigned before the close button is clicked, because onClickCloseButton invokes it
    /// directly.
    /// </summary>
    public ONCLOSE_CALLBACK onCloseCallback;

    public void onClickShowAll(GameObject sender)
    {
        showAllRank();
    }

    public void onClickShowFriend(GameObject sender)
    {
        showFriendRank();
    }

    /// <summary>
    /// Asks for score group 0 with page argument -1, the same arguments showFriendRank uses apart
    /// from the board type.
    /// </summary>
    public void showAllRank()
    {
        if (DEBUG_MODE)
        {
            // this is for debug
            List<RecordInfo> retrecords = new List<RecordInfo>();
            RecordInfo info = new RecordInfo();
            info.id = 1;
            info.page = 1;
            info.pageSize = 10;
            info.ranking = 1;
            info.info = new UserInfo();
            info.info.highscore = 8965015;
            info.info.i_extra_0 = 4759;
            info.info.i_extra_1 = 829;
            info.info.i_extra_2 = 0;
            info.info.i_extra_3 = 0;
            info.info.name = "111";
            info.info.picture = string.Empty;
            // This record's id matches the current user's, so onReceiveScorePage highlights its
            // row.
            info.info.weiboid = WeiboBoard.GetWeiboId();
            retrecords.Add(info);
            info = new RecordInfo();
            info.id = 2;
            info.page = 1;
            info.pageSize = 10;
            info.ranking = 2;
            info.info = new UserInfo();
            info.info.highscore = 6323535;
            info.info.i_extra_0 = 3759;
            info.info.i_extra_1 = 129;
            info.info.i_extra_2 = 0;
            info.info.i_extra_3 = 0;
            info.info.name = "222";
            info.info.picture = string.Empty;
            info.info.weiboid = 222;
            retrecords.Add(info);
            info = new RecordInfo();
            info.id = 2;
            info.page = 1;
            info.pageSize = 10;
            info.ranking = 2;
            info.info = new UserInfo();
            info.info.highscore = 2323535;
            info.info.i_extra_0 = 1759;
            info.info.i_extra_1 = 109;
            info.info.i_extra_2 = 0;
            info.info.i_extra_3 = 0;
            info.info.name = "333";
            info.info.picture = string.Empty;
            info.info.weiboid = 333;
            retrecords.Add(info);
            // Reports page 1 of 1, so both page buttons end up disabled. With three records, four
            // blank rows are added to reach seven.
            onReceiveScorePage(WeiboState.STATE_SUCCESS, BoardType.ALL_USER, 0, 10, 1, 1, retrecords);
            // end debug
        }
        else
        {
            WeiboBoard.GetScorePage(BoardType.ALL_USER, 0, -1, false, onReceiveScorePage);
        }
    }

    public void showFriendRank()
    {
        if (DEBUG_MODE)
        {
            // this is for debug
            List<RecordInfo> retrecords = new List<RecordInfo>();
            RecordInfo info = new RecordInfo();
            info.id = 1;
            info.page = 1;
            info.pageSize = 10;
            info.ranking = 1;
            info.info = new UserInfo();
            info.info.highscore = 8965015;
            info.info.i_extra_0 = 4759;
            info.info.i_extra_1 = 829;
            info.info.i_extra_2 = 0;
            info.info.i_extra_3 = 0;
            info.info.name = "111";
            info.info.picture = string.Empty;
            info.info.weiboid = WeiboBoard.GetWeiboId();
            retrecords.Add(info);
            info = new RecordInfo();
            info.id = 2;
            info.page = 1;
            info.pageSize = 10;
            info.ranking = 2;
            info.info = new UserInfo();
            info.info.highscore = 6323535;
            info.info.i_extra_0 = 3759;
            info.info.i_extra_1 = 129;
            info.info.i_extra_2 = 0;
            info.info.i_extra_3 = 0;
            info.info.name = "222";
            info.info.picture = string.Empty;
            info.info.weiboid = 222;
            retrecords.Add(info);
            // Two records here, so five blank rows pad the list to seven.
            onReceiveScorePage(WeiboState.STATE_SUCCESS, BoardType.FRIEND_ONLY, 0, 10, 1, 1, retrecords);
            // end debug
        }
        else
        {
            WeiboBoard.GetScorePage(BoardType.FRIEND_ONLY, 0, -1, false, onReceiveScorePage);
        }
    }

    /// <summary>
    /// Handles every score-page result. On success it clears the old rows, sets the page buttons,
    /// records the board and its page position, adds record rows and blank padding, then lays out
    /// the grid. A failure only logs.
    /// </summary>
    void onReceiveScorePage(WeiboState state, BoardType type, int scoreGroup, int pageSize, int page, int pageCount, List<RecordInfo> records)
    {
        GameObject obj = null;
        if (state == WeiboState.STATE_SUCCESS)
        {
            // records must be non-null on success, since its Count is read before anything else.
            Debug.Log("onReceiveScorePage:" + state + ", type:" + type + ", scoreGroup:" + scoreGroup + ", pagesize:" + pageSize + ", page:" + page + ", pageCount:" + pageCount + ", records:" + records.Count);
            m_boardType = type;
            // Destroy removes objects only after the current frame, so childCount and the child
            // indices stay stable inside this loop. Deactivating first hides the old rows at once.
            for (int i = 0; i < rankList.transform.childCount; i++)
            {
                rankList.transform.GetChild(i).gameObject.SetActiveRecursively(false);
                GameObject.DestroyObject(rankList.transform.GetChild(i).gameObject);
            }
            // Example: page 2 of 3 enables both buttons; page 3 of 3 disables next; page 1
            // disables previous.
            if (page == pageCount)
            {
                buttonNextPage.isEnabled = false;
            }
            else
            {
                buttonNextPage.isEnabled = true;
            }
            if (page == 1)
            {
                buttonPreviousPage.isEnabled = false;
            }
            else
            {
                buttonPreviousPage.isEnabled = true;
            }
            // The two cases build rows the same way and differ only in which page fields they
            // store. Any other type stores nothing and gets only blank rows.
            switch (type)
            {
                case BoardType.ALL_USER:
                    m_pageCurAll = page;
                    m_pageCountAll = pageCount;
                    
                    for (int i = 0; i < records.Count; i++)
                    {
                        RecordInfo record = records[i];
                        // Created at the origin, then scale and local position are reset after
                        // reparenting, because parenting keeps the world transform. Reposition
                        // then places the row.
                        obj = (GameObject)Object.Instantiate(rankItemPrefab, Vector3.zero, Quaternion.identity);
						UIDragCamera uidragcamera = obj.GetComponent<UIDragCamera>();
						uidragcamera.draggableCamera = dragableCamera;
                        WeiboRankItem item = obj.GetComponent<WeiboRankItem>();
                        item.setID(record.info.name);
                        // A picture is requested only when the prefab has a picture slot, and the
                        // row's own UITexture is passed as the callback argument.
                        if (item.isNeedPicture())
                        {
                            WeiboBoard.GetPicture(record.info.picture, false, item.getPicture(), onGetPicture);
                        }
                        item.setRank(record.ranking);
                        item.setScore(record.info.highscore);
                        item.setScore1(record.info.i_extra_0);
                        item.setScore2(record.info.i_extra_1);
                        item.setScore3(record.info.i_extra_2);
                        item.setScore4(record.info.i_extra_3);
                        // Only the row whose weiboid equals the current user's id is highlighted.
                        if (record.info.weiboid == WeiboBoard.GetWeiboId())
                        {
                            item.setHighlightMode(true);
                        }
                        else
                        {
                            item.setHighlightMode(false);
                        }
                        // item sits on obj, so item.transform and obj.transform are the same
                        // transform.
                        item.transform.parent = rankList.transform;
                        obj.transform.localScale = Vector3.one;
                        obj.transform.localPosition = Vector3.zero;
                    }
                    break;
                case BoardType.FRIEND_ONLY:
                    m_pageCurFriend = page;
                    m_pageCountFriend = pageCount;

                    for (int i = 0; i < records.Count; i++)
                    {
                        RecordInfo record = records[i];
                        obj = (GameObject)Object.Instantiate(rankItemPrefab, Vector3.zero, Quaternion.identity);
						UIDragCamera uidragcamera = obj.GetComponent<UIDragCamera>();
						uidragcamera.draggableCamera = dragableCamera;
                        WeiboRankItem item = obj.GetComponent<WeiboRankItem>();
                        item.setID(record.info.name);
                        if (item.isNeedPicture())
                        {
                            WeiboBoard.GetPicture(record.info.picture, false, item.getPicture(), onGetPicture);
                        }
                        item.setRank(record.ranking);
                        item.setScore(record.info.highscore);
                        item.setScore1(record.info.i_extra_0);
                        item.setScore2(record.info.i_extra_1);
                        item.setScore3(record.info.i_extra_2);
                        item.setScore4(record.info.i_extra_3);
                        if (record.info.weiboid == WeiboBoard.GetWeiboId())
                        {
                            item.setHighlightMode(true);
                        }
                        else
                        {
                            item.setHighlightMode(false);
                        }
                        item.transform.parent = rankList.transform;
                        obj.transform.localScale = Vector3.one;
                        obj.transform.localPosition = Vector3.zero;
                    }
                    break;
            }
            // Pads the list to seven rows. For example, 3 records give blanks for i = 3 to 6,
            // which is four rows; 7 or more records give none.
            for (int i = records.Count; i < 7; i++)
            {
                obj = (GameObject)Object.Instantiate(rankItemPrefab, Vector3.zero, Quaternion.identity);
				UIDragCamera uidragcamera = obj.GetComponent<UIDragCamera>();
				uidragcamera.draggableCamera = dragableCamera;
                WeiboRankItem item = obj.GetComponent<WeiboRankItem>();
                item.setIsBlank();
                item.transform.parent = rankList.transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
            }
            // Lays out the freshly added rows in grid order.
            rankList.Reposition();
        }
        else
        {
            // On failure the existing rows, buttons and page fields are left unchanged.
            Debug.Log("onReceiveScorePage:" + state + ", type:" + type);
        }
    }

    /// <summary>
    /// arg is the UITexture given to WeiboBoard.GetPicture. A null arg does nothing. A null texture
    /// still assigns a fresh material that has no texture set.
    /// </summary>
    void onGetPicture(object arg, Texture2D texture)
    {
        UITexture sprite = (UITexture)arg;
        if (sprite != null)
        {
            Material material = new Material(Shader.Find("Unlit/Transparent Colored"));
            if (texture != null)
            {
                material.SetTexture("_MainTex", texture);
            }
            sprite.material = material;
        }
    }

    /// <summary>
    /// Asks for the page after the one last received for the active board; for example, page 2
    /// requests 3.
    /// </summary>
    void onClickNextPage(GameObject sender)
    {
        if (m_boardType == BoardType.ALL_USER)
        {
            WeiboBoard.GetScorePage(BoardType.ALL_USER, 0, m_pageCurAll + 1, false, onReceiveScorePage);
        }
        else
        {
            WeiboBoard.GetScorePage(BoardType.FRIEND_ONLY, 0, m_pageCurFriend + 1, false, onReceiveScorePage);
        }
    }

    /// <summary>
    /// Asks for the page before the one last received for the active board; for example, page 2
    /// requests 1.
    /// </summary>
    void onClickPreviousPage(GameObject sender)
    {
        if (m_boardType == BoardType.ALL_USER)
        {
            WeiboBoard.GetScorePage(BoardType.ALL_USER, 0, m_pageCurAll - 1, false, onReceiveScorePage);
        }
        else
        {
            WeiboBoard.GetScorePage(BoardType.FRIEND_ONLY, 0, m_pageCurFriend - 1, false, onReceiveScorePage);
        }
    }

    void onClickCloseButton(GameObject sender)
    {
        onCloseCallback();
    }
}
