/*
 * Draws the right-hand panel of the hall or a room with Unity's immediate-mode GUI: a player list
 * or a friends and blacklist panel chosen by GlobalClass.RNavState, a right-click context menu, a
 * draggable user-detail window and any open private chat box. Show is the drawing entry point and
 * is meant to run on every GUI pass; it picks one list, then draws the menu, the detail window and
 * the chat box over it. Clicking a row stores the clicked FriendInfo in SelectedFriendInfo and
 * sets ShowUsersRightMenuType, and the menu and detail window read these on later passes. Actions
 * chosen there send add, delete, blacklist and info requests through the CommonParent or the
 * SmartFox client, and show prompts through GlobalClass.MsgBox.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HallRightNavUI
{
    /// <summary>
    /// Which context menu is open. None means no menu; while any other value is set, the list rows
    /// are drawn as plain labels so a click cannot reach them.
    /// </summary>
    public enum UsersRightMenuType
    {
        None = 0, Friend = 1, BlackList = 2, Stranger = 3
    }

	/// <summary>
	/// Index in GlobalClass.MyFriendList of the friend last right-clicked, or -1; a right-click on
	/// a blacklist row resets it, so at most one of this and SelectedBlackListID is set.
	/// </summary>
	private int SelectedFriendID = -1;
	
	/// <summary>
	/// Index in GlobalClass.MyBlackList of the entry last right-clicked, or -1; cleared by a friend
	/// right-click and, together with SelectedFriendID, by ActionDelFriend.
	/// </summary>
	private int SelectedBlackListID = -1;
	
	/// <summary>
	/// Player-list index stored when a player row is right-clicked in ShowPlayersList.
	/// </summary>
	private int SelectedUserID = -1;
	
	/// <summary>
	/// Player-list row that gets the selection highlight, or -1 for none; ShowPlayersList pulls it
	/// back to the last row when the room list shrinks.
	/// </summary>
	private int SelectedZhezhaoID = -1;
	
	/// <summary>
	/// Index in GlobalClass.MyFriendList of the highlighted friend row, or -1. Any click on a row
	/// sets it, not only right-clicks.
	/// </summary>
	private int SelectFriendZheZhao = -1;
	
	/// <summary>
	/// Index in GlobalClass.MyBlackList of the highlighted blacklist row, or -1.
	/// </summary>
	private int SelectedBlackZheZhao = -1;
	
	/// <summary>
	/// Set once by the constructor. It chooses the room or hall tab layout and, in GetMoneyRank,
	/// GetUserDetailInfo and GetUserDetailInfoRoom, whether Form or SmartForm sends the request.
	/// </summary>
	private bool IsInRoom = false;

    /// <summary>
    /// Scroll offset of the friends panel. It is kept between passes and subtracted from the stored
    /// click position when the context menu is placed.
    /// </summary>
    private Vector2 FriendListScrollView = Vector2.zero;

    /// <summary>
    /// Mouse position captured when the menu was opened, in the content coordinates of the scroll
    /// view that received the click.
    /// </summary>
    private Vector2 UserListRightMenuPosition = Vector2.zero;

    /// <summary>
    /// Kept between passes because GUI.Window returns the dragged rectangle, so the detail window
    /// stays where the user leaves it.
    /// </summary>
    private Rect FriendDetailWindowRect = new Rect(344.5f, 289.5f, 303, 319);

    /// <summary>
    /// Screen rectangle of the open context menu. It is recomputed on each pass, and Show closes
    /// the menu on any mouse event outside it.
    /// </summary>
    private Rect CurrentRightMenuRect = new Rect();

    /// <summary>
    /// The friends section starts expanded and the blacklist section collapsed.
    /// </summary>
    private bool IsExpendFriend = true;

    private bool IsExpendBlackList;

    private bool IsShowFriendDetailForm;

    private UsersRightMenuType ShowUsersRightMenuType;

    /// <summary>
    /// Room-side client; it also owns PrivateDialogBox, the single private chat box.
    /// </summary>
    private CommonParent Form;

    /// <summary>
    /// Hall-side client. Either client may be null, and Show draws nothing only when both are.
    /// </summary>
    private SmartFox SmartForm;

    /// <summary>
    /// Scroll offset shared by the player list and ShowMatchRank; it is also used to place the
    /// context menu for player rows.
    /// </summary>
    private Vector2 PlayerScrollPosition = Vector2.zero;
    /// <summary>
    /// The three tab slots sit side by side, each 97 wide, at x 720, 817 and 914.
    /// </summary>
    private Rect TAB_1_POSITION = new Rect(720f, 203f, 97f, 29f);
    private Rect TAB_2_POSITION = new Rect(817f, 203f, 97f, 29f);
    private Rect TAB_3_POSITION = new Rect(914f, 203f, 97f, 29f);

    /// <summary>
    /// Text of the player search box, capped at 12 characters by the TextField.
    /// </summary>
    private string SearchName = string.Empty;

    /// <summary>
    /// The user that the context menu, the detail window, the chat box and every send method act
    /// on. It is set by a row click, a search hit or GetDetialInfo.
    /// </summary>
    private MessageStruct.FriendInfo SelectedFriendInfo;

    /// <summary>
    /// Only stores the mode and both clients; nothing is drawn or sent until Show or a public
    /// request method is called.
    /// </summary>
    public HallRightNavUI(bool isInRoom, CommonParent form, SmartFox smartClient)
	{
		this.IsInRoom = isInRoom;
		this.Form = form;
		this.SmartForm = smartClient;
	}

    /// <summary>
    /// Handles one GUI event per call and reads input from Event.current, so every step here runs
    /// again for each layout, repaint and input event.
    /// </summary>
    public void Show()
	{
		// With neither client there is no way to send a request, so the panel is not drawn.
		if (this.Form == null && this.SmartForm == null)
		{
			return;
		}

		// This dismisses the menu when the user clicks elsewhere. The rectangle tested is the one
		// ShowUserListRightMenu computed on an earlier pass.
		if (this.ShowUsersRightMenuType != UsersRightMenuType.None && UnityEngine.Event.current.isMouse && !this.CurrentRightMenuRect.Contains(UnityEngine.Event.current.mousePosition))
		{
			this.CloseRightClickMenu();
		}

        // In a room, the tab 3 button is drawn only while the player list is showing, and clicking
        // it switches to friends; match rooms use a different style for the button.
        if (this.IsInRoom)
		{
			string str = "bt_wdhy1";
			if (GlobalClass.CurrentRoomInfo.bMatchRoom)
			{
				str = "match_title";
			}
			if (GlobalClass.RNavState == RightNavState.ShowPlayerlist)
			{
				if (UnityEngine.GUI.Button(TAB_3_POSITION, string.Empty, str))
				{
					GlobalClass.RNavState = RightNavState.Showfriends;
				}
			}
		}
        else if (!GlobalClass.IsCircleBaoMing)
		{
			// Outside a room, unless GlobalClass.IsCircleBaoMing is set, the player-list and
			// ShowJiangQuan states cannot be shown, so either one is forced back to friends.
			if (GlobalClass.RNavState == RightNavState.ShowPlayerlist || GlobalClass.RNavState == RightNavState.Showjiangjuan)
			{
				GlobalClass.RNavState = RightNavState.Showfriends;
			}
		}
		// Exactly one list view is drawn. An RNavState with no case draws no list, but the menu
		// and detail window below still run.
		switch (GlobalClass.RNavState)
		{
		case RightNavState.ShowPlayerlist: this.ShowPlayersList(); break;
		case RightNavState.Showjiangjuan: this.ShowJiangQuan(); break;
		case RightNavState.Showfriends: this.ShowFriendsList(); break;
		}
		// The menu and detail window are drawn after the list so they layer over it, and the
		// private chat box comes last.
		this.ShowUserListRightMenu();
		this.ShowFriendDetailWindow();
		if (this.Form != null && this.Form.PrivateDialogBox != null)
		{
			this.Form.PrivateDialogBox.Show();
		}
	}

    private void ShowMoneyRank()
    {
    }

    /// <summary>
    /// Draws GlobalClass.RoomMatchRank as rows 25 pixels apart: position number, nick name and
    /// WinMoney with thousands separators. The content height of the scroll view is fixed at 500.
    /// </summary>
    private void ShowMatchRank()
    {
        GUI.Label(TAB_3_POSITION, string.Empty, "match_title2");
        GUI.Label(new Rect(721f, 232f, 289f, 318f), string.Empty, "bailan");
        GUI.Label(new Rect(721f, 232f, 289f, 22f), string.Empty, "jbph");
        Common.ScrollBackGround(new Rect(987f, 254f, 23f, 296.5f), Resources.Load("Login/images/list_scroll") as Texture2D);
        PlayerScrollPosition = GUI.BeginScrollView(new Rect(721f, 254f, 286f, 296.5f), PlayerScrollPosition, new Rect(3f, 3f, 268f, 500));
        for (int i = 0; i < GlobalClass.RoomMatchRank.Count; i++)
        {
            GUI.Label(new Rect(15f, 7 + i * 25, 20f, 20f), (i + 1).ToString(), SetGUIStyle.SetFontStyle(12, new Color(0.5294118f, 0.78431374f, 0.9137255f), FontStyle.Bold));
            var m = GlobalClass.RoomMatchRank[i];
            Rect r0 = new Rect(165f, 5 + i * 25, 95f, 22);

            GUI.Label(r0, m.WinMoney.ToString("N0"), SetGUIStyle.SetFontStyle(12, new Color(0.19215687f, 0.5294118f, 0.7019608f), FontStyle.Normal, TextAnchor.UpperRight));
            GUI.Label(new Rect(60f, 8 + i * 25, 102f, 25), GlobalClass.RoomMatchRank[i].nickName, SetGUIStyle.SetFontStyle(12, new Color(0.19215687f, 0.5294118f, 0.7019608f), FontStyle.Normal));
        }
        GUI.EndScrollView();
    }

    /// <summary>
    /// Draws the other players in the room as clickable rows, with a selection highlight and a
    /// search box below. Rows come from GlobalClass.OtherUsersInRoom; level and money come from the
    /// matching GlobalClass.RoomUsersList entry.
    /// </summary>
    private void ShowPlayersList()
    {
        GUI.Label(new Rect(721f, 253f, 289f, 297f), string.Empty, "bailan");
        GUI.Label(this.TAB_1_POSITION, string.Empty, "bt_wjlb2");
        GUI.Label(new Rect(721f, 232f, 289f, 22f), string.Empty, "UserListTitle");
        // The fixedHeight of this style sets the row pitch for every list in the panel.
        GUIStyle none = GUI.skin.GetStyle("friend_buttongrid");
        // With an empty room user list nothing past the header is drawn, and that includes the
        // search box.
        if (GlobalClass.RoomUsersList.Count <= 0)
        {
            return;
        }
        // Content height grows by 30 for each player beyond 12. For 15 players it is 270 + 3 * 30
        // = 360; for 12 or fewer it equals the 270 view height, so the list does not scroll.
        float totalH = 270 + (((GlobalClass.OtherUsersInRoom.Count != 0 && GlobalClass.OtherUsersInRoom.Count > 12) ? (GlobalClass.OtherUsersInRoom.Count - 12) : 0) *
                                                             30);
        Common.ScrollBackGround(new Rect(987f, 254f, 23f, 270f), Resources.Load("Common/images/playerlist_scroll") as Texture2D);
        // The content rect starts at 721,251, so rows are laid out in the same coordinates as the
        // panel itself. The vertical scroll bar is always shown.
        PlayerScrollPosition = GUI.BeginScrollView(new Rect(721f, 254f, 286f, 270f), PlayerScrollPosition, new Rect(721f, 251f, 268f, totalH), false, true);
        // The highlight is drawn before the rows so it sits beneath them, and it is skipped unless
        // at least two players are listed.
        if (SelectedZhezhaoID > -1 && (GlobalClass.OtherUsersInRoom.Count > 1))
        {
            // Clamps a stale selection after players leave, so the highlight never lands below the
            // last row.
            if (SelectedZhezhaoID > GlobalClass.OtherUsersInRoom.Count - 1)
            {
                SelectedZhezhaoID = GlobalClass.OtherUsersInRoom.Count - 1;
            }
            // The row pitch is fixedHeight - 2. With a fixedHeight of 30, row 3 is highlighted at
            // y 253 + 3 * 28 = 337.
            GUI.Label(new Rect(722f, 253 + SelectedZhezhaoID * (none.fixedHeight - 2), 264f, none.fixedHeight - 2), string.Empty, "friend_rowselectedbg");
        }
        float top = 0f;
        for (int i = 0; i < GlobalClass.OtherUsersInRoom.Count; i++)
        {
            MessageStruct.FriendInfo fi = GlobalClass.OtherUsersInRoom[i];
            UserInfo info = null;
            try
            {
                // Single throws InvalidOperationException for zero matches or for several. Either
                // way info stays null, and the level and money columns for that row are left
                // blank.
                info = GlobalClass.RoomUsersList.Single(item => item.UserID == fi.userId);
            }
            catch (InvalidOperationException)
            {
                info = null;
            }
            // Rows start at y 258 and step by fixedHeight - 2. The button is drawn 5 pixels higher
            // so that it covers the text.
            top = 258 + (none.fixedHeight - 2) * i;
            // While a context menu is open, rows are drawn as labels, so a click meant for the
            // menu cannot also select a row behind it.
            if (this.ShowUsersRightMenuType == UsersRightMenuType.None)
            {
                if (GUI.Button(new Rect(722f, top - 5, 264f, none.fixedHeight - 2), string.Empty, none))
                {
                    SelectedZhezhaoID = i;
                    Event evn = Event.current;
                    // Button 1 is the right mouse button. A right-click opens the stranger menu at
                    // the cursor only when no private chat box exists; any other click on a row
                    // just closes an open menu.
                    if (evn.button == 1 && Form.PrivateDialogBox == null)
                    {
                        this.SelectedFriendInfo = fi;
                        SelectedUserID = i;
                        this.IsShowFriendDetailForm = false;
                        this.ShowUsersRightMenuType = UsersRightMenuType.Stranger;
                        this.UserListRightMenuPosition = evn.mousePosition;
                    }
                    else
                    {
                        CloseRightClickMenu();
                    }
                }
            }
            else
            {
                GUI.Label(new Rect(722f, top - 5, 264f, none.fixedHeight - 2), string.Empty, none);
            }
            // isVip 1, 2 and any larger value map to three different badge styles, and VIP nick
            // names are drawn in red.
            if (fi.isVip > 0)
            {
                string name = (fi.isVip == 1
                                  ? "lanzuan"
                                  : ((fi.isVip == 2
                                         ? "hongzuan"
                                         : "huangguan")));
                GUI.Label(new Rect(723f, top + 2, 16f, 16f), string.Empty, name);
                GUI.Label(new Rect(753f, top + 2, 100f, 26f), fi.userNick, SetGUIStyle.SetFontStyle(12, Color.red, FontStyle.Normal));
            }
            else
            {
                GUI.Label(new Rect(753f, top + 2, 100f, 26f), fi.userNick, SetGUIStyle.SetFontStyle(12, new Color(0.19215687f, 0.5294118f, 0.7019608f), FontStyle.Normal));
            }
            // Any bBoy value other than 1 gets the girl icon.
            if (fi.bBoy == 1)
            {
                GUI.Label(new Rect(743f, top + 2, 8f, 12f), string.Empty, "boy");
            }
            else
            {
                GUI.Label(new Rect(743f, top + 2, 8f, 12f), string.Empty, "girl");
            }
            if (info != null)
            {
                GUI.Label(new Rect(845f, top + 1, 50f, 25f), Common.GetExperienceLevelHelp(GlobalClass.CurrentRoomInfo.GameID, info.Experience), SetGUIStyle.SetFontStyle(13, new Color(0.19215687f, 0.5294118f, 0.7019608f), FontStyle.Normal));
                GUI.Label(new Rect(888f, top + 0, 92f, 25f), string.Empty + info.WalletMoney.ToString("N0"), SetGUIStyle.SetFontStyle(12, new Color(0.19215687f, 0.5294118f, 0.7019608f), FontStyle.Normal, TextAnchor.UpperRight));
            }
        }
        GUI.EndScrollView();

        GUI.Label(new Rect(720f, 525f, 290f, 25f), string.Empty, "seachplayer");
        GUI.SetNextControlName("search"); 
        // contentColor is global GUI state and stays set for the controls drawn after this one.
        GUI.contentColor = new Color(0.19215687f, 0.5294118f, 0.7019608f);
        this.SearchName = GUI.TextField(new Rect(780f, 527f, 200f, 25f), this.SearchName, 12);

        // The search runs on a button click, or on Return while the control named search has
        // focus.
        if ((GUI.Button(new Rect(983f, 525f, 26f, 25f), string.Empty, "bt_serch")
            || (GUI.GetNameOfFocusedControl() == "search" && Event.current.keyCode == KeyCode.Return)))
        {
            // An open private chat box blocks the search entirely.
            if (this.Form.PrivateDialogBox != null)
            {
                return;
            }
            else if (string.IsNullOrEmpty(this.SearchName))
            {
                MessageBufferStruct ms = new MessageBufferStruct();
                ms.Msg = "您输入的格式不正确！";
                ms.MsgType = MsgDialogType.Infomation;
                GlobalClass.MsgBox.AddToBuffer(ms);
                return;
            }
            else if (!GlobalClass.OtherUsersInRoom.Exists(item => item.userNick.Equals(this.SearchName)))
            {
                MessageBufferStruct ms = new MessageBufferStruct();
                ms.Msg = "未能找到您要查找的玩家！";
                ms.MsgType = MsgDialogType.Infomation;
                GlobalClass.MsgBox.AddToBuffer(ms);
                return;
            }
            else
            {
                // First is used here, so if two players share a nick name the earlier one in the
                // list is chosen.
                this.SelectedFriendInfo =
                    GlobalClass.OtherUsersInRoom.First(item => item.userNick.Equals(this.SearchName));

                // Details are fetched only when none are cached or the cached ones belong to
                // another user. The empty result is stored first, so a stale entry for another
                // user is dropped even if GetUserDetailInfoRoom returns early.
                if (GlobalClass.LastViewFriendDetail == null || (GlobalClass.LastViewFriendDetail != null && GlobalClass.LastViewFriendDetail.Value.dwUserID != this.SelectedFriendInfo.userId))
                {
                    GlobalClass.LastViewFriendDetail = new MessageStruct.GetUserInfoResult();
                    GetUserDetailInfoRoom();
                }
                this.IsShowFriendDetailForm = true;
            }
        }
    }


    /// <summary>
    /// Only marks tab 2 as active; this state draws no content.
    /// </summary>
    private void ShowJiangQuan()
    {
        GUI.Label(this.TAB_2_POSITION, string.Empty, "bt_jq2");
    }

    /// <summary>
    /// Draws two collapsible sections in one scroll view: friends first, then the blacklist. The
    /// blacklist header is placed just below however many friend rows were drawn.
    /// </summary>
    private void ShowFriendsList()
	{
		if (this.IsInRoom)
		{
			GUI.Label(this.TAB_3_POSITION, string.Empty, "bt_wdhy2");
		}
		else
		{
			GUI.Label(this.TAB_2_POSITION, string.Empty, "bt_wdhy2");
		}
		GUIStyle none = GUI.skin.GetStyle("friend_buttongrid");
		int currFriendIndex = 0;
		GUI.Label(new Rect(721f, 232f, 289f, 318f), string.Empty, "bailan");
		// Content height adds 30 for each entry beyond 10 across both lists, counted even when a
		// section is collapsed. With 9 friends and 5 blacklisted, 14 entries give 319 + 4 * 30 =
		// 439.
		int count = GlobalClass.MyBlackList.Count + GlobalClass.MyFriendList.Count;
		int totalH = 319 + ((count != 0 && count > 10) ? 30 * (count - 10) : 0);
		Common.ScrollBackGround(new Rect(986f, 232f, 23f, 319), Resources.Load("Login/images/friend_scroll") as Texture2D);
		this.FriendListScrollView = GUI.BeginScrollView(new Rect(717f, 232f, 289f, 319f), this.FriendListScrollView, new Rect(719f, 232, 266, totalH), false, true);
		// While GlobalClass.IsCircleBaoMing is set, the header is a plain label, so clicking the
		// header bar does not toggle the section.
		if (!GlobalClass.IsCircleBaoMing)
		{
			if (GUI.Button(new Rect(723.5f, 232f, 262.5f, 22f), string.Empty, "friend_titlebg_gray"))
			{
				this.IsExpendFriend = !this.IsExpendFriend;
			}
		}
		else
		{
			GUI.Label(new Rect(723.5f, 232f, 262.5f, 22f), string.Empty, "friend_titlebg_gray");
		}
		// Counts the entries with status 1, the same status that draws a friend's nick in full
		// colour with the current game. The header shows that count over the total.
		int num2 = GlobalClass.MyFriendList.Count((MessageStruct.FriendInfo item) => {
		    return item.status == 1;
		});
		this.IsExpendFriend = GUI.Toggle(new Rect(733f, 236f, 11f, 11f), this.IsExpendFriend, "   好友[" + num2 + "/" + GlobalClass.MyFriendList.Count + "]", "toggle_arrow");
		if (this.IsExpendFriend)
		{
			this.ShowMyFriends(none, ref currFriendIndex);
		}
		// currFriendIndex is the number of friend rows ShowMyFriends drew, and 0 when the section
		// is collapsed. With a fixedHeight of 30 and 5 friends, the blacklist header lands at 256
		// + 150 = 406.
		float num3 = 256f + none.fixedHeight * (float)currFriendIndex;
		if (!GlobalClass.IsCircleBaoMing)
		{
			if (GUI.Button(new Rect(723.5f, num3, 262.5f, 22f), string.Empty, "friend_titlebg_gray"))
			{
				this.IsExpendBlackList = !this.IsExpendBlackList;
			}
		}
		else
		{
			GUI.Label(new Rect(723.5f, num3, 262.5f, 22f), string.Empty, "friend_titlebg_gray");
		}
		num2 = GlobalClass.MyBlackList.Count((MessageStruct.FriendInfo item) => {
			return item.status == 1;
		});
		this.IsExpendBlackList = GUI.Toggle(new Rect(733f, num3 + 4f, 11f, 11f), this.IsExpendBlackList, "   黑名单[" + num2 + "/" + GlobalClass.MyBlackList.Count + "]", "toggle_arrow");
		// Blacklist rows begin below the 22-pixel header.
		num3 += 22f;
		if (this.IsExpendBlackList)
		{
			this.ShowMyBlackList(num3, none);
		}
		GUI.EndScrollView();
	}

    /// <summary>
    /// Draws one row per friend. i is advanced once per row so the caller learns how many rows were
    /// drawn; key is the row's index in GlobalClass.MyFriendList and is what gets stored as the
    /// selection.
    /// </summary>
    private void ShowMyFriends(GUIStyle none, ref int i)
    {
        float top = 0f;
        if (this.SelectFriendZheZhao >= 0)
        {
            // The highlight at 255 + index * fixedHeight lines up with the row button, which is
            // drawn at 257 + index * fixedHeight - 2.
            GUI.Label(new Rect(723.5f, 255f + (float)this.SelectFriendZheZhao * none.fixedHeight, 262.5f, none.fixedHeight), string.Empty, "friend_rowselectedbg");
        }
        int key = 0;
        // Walking the enumerator by hand, with Dispose in finally, behaves the same as a foreach
        // loop over the list.
        List<MessageStruct.FriendInfo>.Enumerator enumerator = GlobalClass.MyFriendList.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                MessageStruct.FriendInfo fio = enumerator.Current;
                top = 257f + none.fixedHeight * (float)i;
                // A row is only clickable when neither GlobalClass.IsCircleBaoMing nor an open
                // context menu blocks it.
                if (!GlobalClass.IsCircleBaoMing && this.ShowUsersRightMenuType == UsersRightMenuType.None)
                {
                    if (GUI.Button(new Rect(723.5f, top - 2f, 262.5f, none.fixedHeight), string.Empty, none))
                    {
                        Event evn = Event.current;
                        // Any click moves the highlight. Only a right-click with no private chat
                        // box open opens the friend menu, and it also clears the blacklist
                        // selection.
                        this.SelectFriendZheZhao = key;
                        if (evn.button == 1 && this.Form.PrivateDialogBox == null)
                        {
                            this.IsShowFriendDetailForm = false;
                            this.SelectedFriendID = key;
                            if (this.SelectedBlackListID > -1)
                            {
                                this.SelectedBlackListID = -1;
                            }
                            this.SelectedFriendInfo = fio;
                            this.ShowUsersRightMenuType = UsersRightMenuType.Friend;
                            this.UserListRightMenuPosition = evn.mousePosition;
                        }
                        else
                        {
                            CloseRightClickMenu();
                        }
                    }
                }
                else
                {
                    GUI.Label(new Rect(723.5f, top - 2f, 262.5f, none.fixedHeight), string.Empty, none);
                }
                if (fio.isVip > 0)
                {
                    string text = (fio.isVip == 1
                                      ? "lanzuan"
                                      : ((fio.isVip == 2
                                             ? "hongzuan"
                                             : "huangguan")));
                    GUI.Label(new Rect(733f, top + 6f, 16f, 16f), string.Empty, text);
                }
                if (fio.bBoy == 1)
                {
                    GUI.Label(new Rect(761f, top + 6f, 8f, 12f), string.Empty, "boy");
                }
                else
                {
                    GUI.Label(new Rect(761f, top + 6f, 8f, 12f), string.Empty, "girl");
                }
                // Status 1 draws the nick in red for VIPs and black otherwise, followed by the
                // current game; any other status draws the nick in gray.
                if (fio.status == 1)
                {
                    if (fio.isVip > 0)
                    {
                        GUI.contentColor = Color.red;
                        GUI.Label(new Rect(773f, top + 0f, 100f, 25f), fio.userNick);
                    }
                    else
                    {
                        GUI.contentColor = Color.black;
                        GUI.Label(new Rect(773f, top + 0f, 100f, 25f), fio.userNick);
                    }
                    // contentColor is reset to this blue before the game column because it
                    // persists for all later labels.
                    GUI.contentColor = new Color(0.22f, 0.5f, 0.87f, 1f);
                    // A GameID of 0 or less shows the lobby text in place of a game name.
                    if (fio.GameID <= 0)
                    {
                        GUI.Label(new Rect(885f, top, 100f, 25f), "游戏大厅(闲逛)");
                    }
                    else
                    {
                        try
                        {
                            // Game IDs are stored as strings in GlobalClass.AllGamesInfo, so the
                            // number is converted before comparing. Single throws when there is no
                            // match or more than one; the error is logged and the cell is left
                            // empty.
                            string name = ((from item in GlobalClass.AllGamesInfo
                                            where item.ID == fio.GameID.ToString()
                                            select item).Single<GameInfo>()).Name;
                            GUI.Label(new Rect(885f, top, 100f, 25f), name);
                        }
                        catch (InvalidOperationException ex)
                        {
                            Common.Log(ex.Message);
                        }
                    }
                }
                else
                {
                    GUI.contentColor = Color.gray;
                    GUI.Label(new Rect(773f, top + 0f, 100f, 25f), fio.userNick);
                    GUI.contentColor = Color.black;
                }
                i++;
                key++;
            }
        }
        finally
        {
            enumerator.Dispose();
        }
    }

    /// <summary>
    /// Uses the same row layout as ShowMyFriends, but positions rows from the top passed in by
    /// ShowFriendsList, keeps its own selection fields, opens the BlackList menu type and draws no
    /// game column.
    /// </summary>
    private void ShowMyBlackList(float top, GUIStyle none)
    {
        if (this.SelectedBlackZheZhao >= 0)
        {
            // The highlight at top + 1 + index * fixedHeight matches the row button at top + 2 +
            // index * fixedHeight - 1.
            GUI.Label(new Rect(723.5f, top + 1f + (float)this.SelectedBlackZheZhao * none.fixedHeight, 262.5f, none.fixedHeight), string.Empty, "friend_rowselectedbg");
        }
        float num = top;
        int key = 0;
        List<MessageStruct.FriendInfo>.Enumerator enumerator = GlobalClass.MyBlackList.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                MessageStruct.FriendInfo fio = enumerator.Current;
                // Rows step by the full fixedHeight from 2 pixels below the header.
                num = top + 2f + none.fixedHeight * (float)key;
                if (!GlobalClass.IsCircleBaoMing && this.ShowUsersRightMenuType == UsersRightMenuType.None)
                {
                    if (GUI.Button(new Rect(723.5f, num - 1f, 262.5f, none.fixedHeight), string.Empty, none))
                    {
                        Event evn = Event.current;
                        this.SelectedBlackZheZhao = key;
                        // A right-click here clears SelectedFriendID, so only the blacklist
                        // selection remains.
                        if (evn.button == 1 && this.Form.PrivateDialogBox == null)
                        {
                            this.IsShowFriendDetailForm = false;
                            this.SelectedBlackListID = key;
                            if (this.SelectedFriendID > -1)
                            {
                                this.SelectedFriendID = -1;
                            }
                            this.SelectedFriendInfo = fio;
                            this.ShowUsersRightMenuType = UsersRightMenuType.BlackList;
                            this.UserListRightMenuPosition = evn.mousePosition;
                        }
                        else
                        {
                            CloseRightClickMenu();
                        }
                    }
                }
                else
                {
                    GUI.Label(new Rect(723.5f, num - 1f, 262.5f, none.fixedHeight), string.Empty, none);
                }
                if (fio.isVip > 0)
                {
                    string name = (fio.isVip == 1
                                      ? "lanzuan"
                                      : ((fio.isVip == 2
                                             ? "hongzuan"
                                             : "huangguan")));
                    GUI.Label(new Rect(733f, num + 6, 16f, 16f), string.Empty, name);
                }
                if (fio.bBoy == 1)
                {
                    GUI.Label(new Rect(761f, num + 6, 8f, 12f), string.Empty, "boy");
                }
                else
                {
                    GUI.Label(new Rect(761f, num + 6, 8f, 12f), string.Empty, "girl");
                }
                if (fio.status == 1)
                {
                    if (fio.isVip > 0)
                    {
                        GUI.contentColor = Color.red;
                        GUI.Label(new Rect(773f, num, 100f, 25f), fio.userNick);
                        GUI.contentColor = Color.black;
                    }
                    else
                    {
                        GUI.contentColor = Color.black;
                        GUI.Label(new Rect(773f, num, 100f, 25f), fio.userNick);
                    }
                }
                else
                {
                    GUI.contentColor = Color.gray;
                    GUI.Label(new Rect(773f, num, 100f, 25f), fio.userNick);
                    GUI.contentColor = Color.black;
                }
                key++;
            }
        }
        finally
        {
            enumerator.Dispose();
        }
    }

    /// <summary>
    /// Draws the context menu as GUI window 5 for the type in ShowUsersRightMenuType. The friend
    /// and stranger menus are 122x125 with the blacklist button at y 96; the blacklist menu is
    /// 122x82 with a delete button at y 51.
    /// </summary>
    private void ShowUserListRightMenu()
	{
        if (this.ShowUsersRightMenuType == UsersRightMenuType.None)
		{
			return;
		}
		Vector2 vec = new Vector2(122,125);
		Rect rect = new Rect(32f, 96f, 84f, 23f);
		string backgroundStyleName = "friend_FriendMenu_delBG";
		string style = "friend_FM_ToBlackList_btn";
		// Membership is tested once per pass and captured by the window function below, so the
		// buttons reflect both lists as they stand when the menu is laid out. Contains uses the
		// default equality of FriendInfo.
		bool isMyBlack = GlobalClass.MyBlackList.Contains(this.SelectedFriendInfo);
		bool isMyFriend = GlobalClass.MyFriendList.Contains(this.SelectedFriendInfo);
		switch (this.ShowUsersRightMenuType)
		{
		case UsersRightMenuType.Friend:
			break;
		case UsersRightMenuType.BlackList:
			vec = new Vector2(122, 82);
			rect = new Rect(32f, 51f, 84f, 23f);
			backgroundStyleName = "friend_BlackListMenuBG";
			style = "friend_BLM_Delete_btn";
			break;
		case UsersRightMenuType.Stranger:
			backgroundStyleName = "friend_FriendMenuBG";
			break;
		}
        // Clicks past x 924 move the menu 100 pixels left so it stays on the panel. Because the
        // stored position itself is changed, a click at 950 moves once to 850 and stays there.
        if (this.UserListRightMenuPosition.x > 924)
		{
            this.UserListRightMenuPosition.x = (this.UserListRightMenuPosition.x - 100);
		}
        // The stored click is in scroll content coordinates, so the current scroll offset is
        // subtracted. If RNavState is neither of these states, the previous rectangle is kept.
        if (GlobalClass.RNavState == RightNavState.Showfriends)
		{
			this.CurrentRightMenuRect = new Rect(this.UserListRightMenuPosition.x, this.UserListRightMenuPosition.y - this.FriendListScrollView.y, vec.x, vec.y);
		}
        else if (GlobalClass.RNavState == RightNavState.ShowPlayerlist)
		{
			this.CurrentRightMenuRect = new Rect(this.UserListRightMenuPosition.x, this.UserListRightMenuPosition.y - this.PlayerScrollPosition.y, vec.x, vec.y);
		}
		// The top is clamped to the range 265 to 407 so the whole menu stays over the list area.
		if (this.CurrentRightMenuRect.y < 265)
		{
			this.CurrentRightMenuRect.y = 265;
		}
		if (this.CurrentRightMenuRect.y > 407)
		{
			this.CurrentRightMenuRect.y = 407;
		}
        // Window id 5 must differ from the detail window's id 11. Each button in the menu closes
        // it after acting.
        GUI.Window(5, this.CurrentRightMenuRect, windowID =>
		{
		    if (GUI.Button(new Rect(32f, 5f, 84f, 21f), string.Empty, "friend_CopyNickName_btn"))
		    {
                this.CloseRightClickMenu();
            }
            // Details are fetched only when the cached ones are missing or belong to another user.
            // In the player list they are filled from local room data; anywhere else they come
            // from a server request.
            if (GUI.Button(new Rect(32f, 28f, 84f, 21f), string.Empty, "friend_AboutIt_btn"))
		    {
		        if (GlobalClass.LastViewFriendDetail == null || (GlobalClass.LastViewFriendDetail != null && GlobalClass.LastViewFriendDetail.Value.dwUserID != this.SelectedFriendInfo.userId))
		        {
		            if (GlobalClass.RNavState == RightNavState.ShowPlayerlist)
		            {
		                GetUserDetailInfoRoom();
		            }
		            else
		            {
		                GetUserDetailInfo();
		            }
		        }
		        this.IsShowFriendDetailForm = true;
		        this.CloseRightClickMenu();
            }
            // Talk is offered only to friends with status 1. In the blacklist menu that slot is
            // left empty; in the other menus it shows a grey label.
            if (SelectedFriendInfo.status == 1 && isMyFriend)
			{
				if (GUI.Button(new Rect(32f, 50f, 84f, 21f), string.Empty, "friend_FM_Talk_btn"))
				{
					if (GlobalClass.LastViewFriendDetail == null || (GlobalClass.LastViewFriendDetail != null && GlobalClass.LastViewFriendDetail.Value.dwUserID != this.SelectedFriendInfo.userId))
					{
                        if (GlobalClass.RNavState == RightNavState.ShowPlayerlist)
						{
							GetUserDetailInfoRoom();
						}
						else
						{
							GetUserDetailInfo();
						}
					}
					// Only one private chat box exists at a time. Its callback shows the VIP
					// notice for VIP users and the blacklist prompt for everyone else.
					if (this.Form.PrivateDialogBox == null)
					{
						if (this.SelectedFriendInfo.isVip > 0)
						{
							this.Form.PrivateDialogBox = new TalkBoxToFriend(this.SelectedFriendInfo, this.Form, delegate
							{
							    VipCantAddToBlackList();
							});
						}
						else
						{
							this.Form.PrivateDialogBox = new TalkBoxToFriend(this.SelectedFriendInfo, this.Form, delegate
							{
							    ActionAddToBlackList();
							});
						}
					}
					this.CloseRightClickMenu();
				}
			}
            else if (this.ShowUsersRightMenuType != UsersRightMenuType.BlackList)
			{
				GUI.Label(new Rect(32f, 50f, 84f, 21f), string.Empty, "friend_ml_grey");
			}
			// Delete is queued as a question. The OK callback reads SelectedFriendInfo when it
			// runs, not when the question is queued.
			if (this.ShowUsersRightMenuType == UsersRightMenuType.Friend && GUI.Button(new Rect(32f, 75f, 84f, 21f), string.Empty, "friend_FM_Del_btn"))
			{
                MessageBufferStruct ms = new MessageBufferStruct();
				ms.Msg = "您确定要删除【" + this.SelectedFriendInfo.userNick + "】这个好友吗？\r\n注意：删除后无法再恢复！";
				ms.MsgOKCallback = delegate {
				    ActionDelFriend(this.SelectedFriendInfo.userId);
				};
				ms.MsgType = MsgDialogType.Question;
				GlobalClass.MsgBox.AddToBuffer(ms);
				this.CloseRightClickMenu();
			}
			// Stranger menu only: adding is offered unless the user is the current player or is
			// already in either list.
			if (this.ShowUsersRightMenuType != UsersRightMenuType.Friend && this.ShowUsersRightMenuType != UsersRightMenuType.BlackList)
			{
				if (GlobalClass.CurrentPlayer.UserID != SelectedFriendInfo.userId && !isMyFriend && !isMyBlack)
				{
					if (GUI.Button(new Rect(32f, 75f, 84f, 21f), string.Empty, "friend_FM_Add_btn"))
					{
						this.SendAddUser();
						this.CloseRightClickMenu();
					}
				}
				else
				{
					GUI.Label(new Rect(32f, 75f, 84f, 21f), string.Empty, "add_Tofriend_gray");
				}
			}
			// The last slot is greyed for the current player and for a stranger who is already
			// blacklisted. In the blacklist menu it removes the entry through ActionDelFriend;
			// otherwise VIPs get a notice and everyone else gets the confirmation prompt.
			if ((this.ShowUsersRightMenuType != UsersRightMenuType.Stranger || !isMyBlack) && GlobalClass.CurrentPlayer.UserID != SelectedFriendInfo.userId)
			{
				if (GUI.Button(rect, string.Empty, style))
				{
					if (this.ShowUsersRightMenuType == UsersRightMenuType.BlackList)
					{
						this.ActionDelFriend(this.SelectedFriendInfo.userId);
					}
					else if (this.SelectedFriendInfo.isVip > 0)
					{
						this.VipCantAddToBlackList();
					}
					else
					{
						this.ActionAddToBlackList();
					}
					this.CloseRightClickMenu();
				}
			}
			else
			{
				GUI.Label(rect, string.Empty, "add_tobacklist_gray");
			}
		}, string.Empty, backgroundStyleName);
	}

    /// <summary>
    /// Queues a confirmation question, and only its OK callback sends the request, using
    /// SelectedFriendInfo as it stands when the user confirms.
    /// </summary>
    private void ActionAddToBlackList()
	{
        MessageBufferStruct ms = new MessageBufferStruct();
		ms.Msg = "您确定要将好友【" + this.SelectedFriendInfo.userNick + "】放入黑名单吗？";
		ms.MsgType = MsgDialogType.Question;
		ms.ZheZhao = 2;
		ms.MsgOKCallback = delegate {
		    this.SendActionAddToBlackList(this.SelectedFriendInfo.userId);
		};
		GlobalClass.MsgBox.AddToBuffer(ms);
	}

    /// <summary>
    /// An information-only message with no callback, so nothing is sent.
    /// </summary>
    private void VipCantAddToBlackList()
	{
        MessageBufferStruct ms = new MessageBufferStruct();
		ms.Msg = "玩家【" + this.SelectedFriendInfo.userNick + "】是尊贵的VIP会员，无法将其加入黑名单";
		ms.MsgType = MsgDialogType.Infomation;
		ms.ZheZhao = 2;
		GlobalClass.MsgBox.AddToBuffer(ms);
	}

	/// <summary>
	/// Resets the menu type, position and rectangle together. Clearing the type is what makes the
	/// rows clickable again.
	/// </summary>
	private void CloseRightClickMenu()
	{
		this.ShowUsersRightMenuType = UsersRightMenuType.None;
		this.UserListRightMenuPosition = Vector2.zero;
		this.CurrentRightMenuRect = new Rect();
	}

    /// <summary>
    /// Draws the draggable detail window, id 11, for SelectedFriendInfo while
    /// IsShowFriendDetailForm is set.
    /// </summary>
    private void ShowFriendDetailWindow()
    {
        // An open private chat box always closes the detail window, so the two are never shown
        // together.
        if (Form.PrivateDialogBox != null)
        {
            CloseFDWindow();
            return;
        }
        if (!IsShowFriendDetailForm)
        {
            return;
        }
        UICommon.WindowAbs(ref FriendDetailWindowRect);
        FriendDetailWindowRect = GUI.Window(11, FriendDetailWindowRect, delegate
                                                                            {
            if (GUI.Button(new Rect(280f, 8f, 16f, 16f), string.Empty, "bt_close"))
            {
                CloseFDWindow();
                return;
            }
            // Until LastViewFriendDetail holds data for the selected user, only the close button
            // is drawn; the body appears on the first pass after matching data is stored.
            if (!GlobalClass.LastViewFriendDetail.HasValue || GlobalClass.LastViewFriendDetail.Value.dwUserID != this.SelectedFriendInfo.userId)
            {
                return;
            }
            MessageStruct.GetUserInfoResult gamefi = GlobalClass.LastViewFriendDetail.Value;
            bool isMyfriend = GlobalClass.MyFriendList.Contains(SelectedFriendInfo);
            bool isMyblackList = GlobalClass.MyBlackList.Contains(SelectedFriendInfo);
            ShowFriendDetailInWindow(gamefi);
            // The add, blacklist and talk buttons are all left out when the window shows the
            // current player.
            if (GlobalClass.CurrentPlayer.UserID != SelectedFriendInfo.userId)
            {
                // Add is greyed for anyone already in either list, while blacklist is greyed only
                // for users who are already blacklisted.
                if (!isMyfriend && !isMyblackList)
                {
                    if (GUI.Button(new Rect(54f, 290f, 81f, 20f), string.Empty, "btn_AddToFriend"))
                    {
                        this.SendAddUser();
                        this.CloseFDWindow();
                    }
                }
                else
                {
                    GUI.Label(new Rect(54f, 290f, 81f, 20f), string.Empty, "btn_AddToFriend_grey");
                }
            }

            if (SelectedFriendInfo.userId != GlobalClass.CurrentPlayer.UserID)
            {
                if (!isMyblackList)
                {
                    if (GUI.Button(new Rect(140f, 290f, 93f, 20f), string.Empty, "btn_ToBlackList"))
                    {
                        if (this.SelectedFriendInfo.isVip > 0)
                        {
                            this.VipCantAddToBlackList();
                        }
                        else
                        {
                            this.ActionAddToBlackList();
                        }
                        this.CloseFDWindow();
                    }
                }
                else
                {
                    GUI.Label(new Rect(140f, 290f, 93f, 20f), string.Empty, "btn_ToBlackList_grey");
                }
            }

            if (SelectedFriendInfo.userId != GlobalClass.CurrentPlayer.UserID)
            {
                if (SelectedFriendInfo.status == 1 && isMyfriend)
                {
                    if (GUI.Button(new Rect(238f, 290f, 56f, 20f), string.Empty, "btn_Talk"))
                    {
                        if (this.Form.PrivateDialogBox == null)
                        {
                            if (this.SelectedFriendInfo.isVip > 0)
                            {
                                this.Form.PrivateDialogBox = new TalkBoxToFriend(this.SelectedFriendInfo, this.Form, delegate
                                {
                                    VipCantAddToBlackList();
                                });
                            }
                            else
                            {
                                this.Form.PrivateDialogBox = new TalkBoxToFriend(this.SelectedFriendInfo, this.Form, delegate
                                {
                                    ActionAddToBlackList();
                                });
                            }
                        }
                        this.CloseFDWindow();
                    }
                }
                else
                {
                    GUI.Label(new Rect(238f, 290f, 56f, 20f), string.Empty, "btn_Talk_grey");
                }
            }
            // Called last so the buttons above receive their clicks before the window takes the
            // drag.
            GUI.DragWindow();
        }, string.Empty, "friend_AboutBoxBG");
    }

	private void CloseFDWindow()
	{
		this.IsShowFriendDetailForm = false;
	}

    /// <summary>
    /// Fills the window body from two sources: SelectedFriendInfo gives the nick, sex and online
    /// game, and the fetched GetUserInfoResult gives age, email, money, experience and the game
    /// record.
    /// </summary>
    private void ShowFriendDetailInWindow(MessageStruct.GetUserInfoResult gamefi)
    {
        MessageStruct.FriendInfo fi = this.SelectedFriendInfo;
        GUI.contentColor = Color.white;
        GUI.Label(new Rect(15f, 36f, 80f, 100f), GlobalClass.LastFriendLogo);
        if (fi.isVip > 0)
        {
            string name = (fi.isVip == 1
                              ? "lanzuan"
                              : ((fi.isVip == 2
                                     ? "hongzuan"
                                     : "huangguan")));
            GUI.Label(new Rect(100f, 36f, 16f, 16f), string.Empty, name);
            GUI.Label(new Rect(118f, 32f, 100f, 25f), fi.userNick, SetGUIStyle.SetFontStyle(14, Color.red, FontStyle.Bold));
            GUI.contentColor = Color.black;
        }
        else
        {
            GUI.contentColor = Color.black;
            GUI.Label(new Rect(118f, 32f, 100f, 25f), fi.userNick, SetGUIStyle.SetFontStyle(14, Color.black, FontStyle.Bold));
        }
        // Any bBoy value other than 1 is shown as the female text.
        GUI.Label(new Rect(152f, 57f, 20f, 25f), (fi.bBoy != 1) ? "女" : "男");
        GUI.Label(new Rect(217f, 57f, 20f, 25f), gamefi.age.ToString());
        string email = gamefi.email;
        // An empty or null email is shown as --.
        GUI.Label(new Rect(152f, 113f, 148f, 50f), (!string.IsNullOrEmpty(email)) ? email : "--");
        if (fi.status == 1)
        {
            GUI.contentColor = new Color(0.2f, 0.49f, 0.86f);
            // Uses the same lookup as the friend list: GameID 0 or less shows the lobby text, and
            // a failed lookup is logged and leaves the name empty.
            if (fi.GameID > 0)
            {
                string gameName = string.Empty;
                try
                {
                    gameName = (from item in GlobalClass.AllGamesInfo
                                where item.ID == fi.GameID.ToString()
                                select item).Single<GameInfo>().Name;
                }
                catch (InvalidOperationException ex)
                {
                    Common.Log(ex.Message);
                }
                GUI.Label(new Rect(155f, 165f, 100f, 25f), gameName);
            }
            else
            {
                GUI.Label(new Rect(155f, 165f, 100f, 25f), "游戏大厅(闲逛)");
            }
            GUI.contentColor = Color.black;
        }
        else
        {
            GUI.contentColor = Color.black;
            GUI.Label(new Rect(155f, 165f, 100f, 25f), "--");
        }
        if (fi.bBoy == 1)
        {
            GUI.Label(new Rect(26f, 177f, 36f, 36f), string.Empty, "table_boy");
        }
        else
        {
            GUI.Label(new Rect(26f, 177f, 36f, 36f), string.Empty, "table_girl");
        }
        GUI.Label(new Rect(125f, 187f, 150f, 25f), gamefi.dwMoney.ToString("N0"));
        int maxV = 0;
        int currV = 0;
        if (fi.GameID > 0)
        {
            // GetExperienceLevelHelp returns the level text and sets currV through ref, and the
            // next label shows experience/currV. The level is shown only while the user is in a
            // game, because it depends on GameID.
            GUI.Label(new Rect(125f, 209f, 150f, 25f), Common.GetExperienceLevelHelp(fi.GameID, gamefi.experience, ref maxV, ref currV));
            GUI.Label(new Rect(155f, 209f, 150f, 25f), "("
                                                       + gamefi.experience + "/" + currV
                                                       + ")");
        }
        else
        {
            GUI.contentColor = Color.black;
            GUI.Label(new Rect(125f, 209f, 150f, 25f), "--");
        }
        GUI.Label(new Rect(140f, 232f, 100f, 25f), gamefi.uWinCount.ToString());
        GUI.Label(new Rect(187f, 232f, 100f, 25f), gamefi.uMidCount.ToString());
        GUI.Label(new Rect(236f, 232f, 100f, 25f), gamefi.uLostCount.ToString());
        // Win percent counts wins over wins, mids and losses; escapes are not included. The result
        // is truncated, so 7, 2 and 3 give 7 / 12 = 58.3, shown as 58%. Zero games is handled
        // first, so 0 / 0 never reaches the division.
        int totalGameCount = gamefi.uWinCount + gamefi.uMidCount + gamefi.uLostCount;
        int winPercent = 0;
        if (totalGameCount == 0)
        {
            winPercent = 0;
        }
        else
        {
            winPercent = (int)((float)gamefi.uWinCount / (float)totalGameCount * 100f);
        }
        GUI.Label(new Rect(150f, 253f, 50f, 25f), winPercent.ToString() + "%");
        GUI.Label(new Rect(213f, 253f, 100f, 25f), gamefi.uCutCount.ToString());
    }

    /// <summary>
    /// Requests the top 20 money ranking only while GlobalClass.HallMoneyRank is empty, so repeated
    /// calls send nothing once it is filled. The room client sends inside a room, and the SmartFox
    /// client sends in the hall.
    /// </summary>
    public void GetMoneyRank()
	{
		if (GlobalClass.HallMoneyRank.Count <= 0)
		{
			MessageStruct.TopList topList;
			topList = default(MessageStruct.TopList);
			topList.topnum = 20;
			if (this.IsInRoom)
			{
				this.Form.SendData<MessageStruct.TopList>(topList, 200, 202);
			}
			else
			{
				this.SmartForm.SendData<MessageStruct.TopList>(topList, 200, 202);
			}
		}
	}

    /// <summary>
    /// Used both to delete a friend and to remove a blacklist entry, and it clears both list
    /// selections. It sends through SmartForm when that is connected and falls back to Form;
    /// SmartForm is created if null so that its connection state can be checked.
    /// </summary>
    private void ActionDelFriend(int userID)
    {
        MessageStruct.DelFriend dfo;
        dfo = default(MessageStruct.DelFriend);
        SelectedFriendID = -1;
        SelectedBlackListID = -1;
        dfo.friendid = userID;
        if (this.SmartForm == null)
        {
            SmartForm = new SmartFox();
        }
        if (this.SmartForm.IsConnected)
        {
            this.SmartForm.SendData<MessageStruct.DelFriend>(dfo, 200, 402);
        }
        else
        {
            this.Form.SendData<MessageStruct.DelFriend>(dfo, 200, 402);
        }
    }

    /// <summary>
    /// The friend id is taken from SelectedFriendInfo. Routing is the same SmartForm-then-Form
    /// choice as in ActionDelFriend.
    /// </summary>
    private void SendActionAddToBlackList(int friendID)
	{
		MessageStruct.AddToBlackList atbo;
		atbo = default(MessageStruct.AddToBlackList);
        atbo.friendid = SelectedFriendInfo.userId;
        if (SmartForm == null)
        {
            SmartForm = new SmartFox();
        }
        if (SmartForm.IsConnected)
        {
            this.SmartForm.SendData<MessageStruct.AddToBlackList>(atbo, 200, 403);
        }
        else
        {
            this.Form.SendData<MessageStruct.AddToBlackList>(atbo, 200, 403);
        }
	}

	/// <summary>
	/// Sends an add request for SelectedFriendInfo, routed like ActionDelFriend.
	/// </summary>
	private void SendAddUser()
	{
		MessageStruct.AddFriend afo;
		afo = default(MessageStruct.AddFriend);
        afo.friendid = SelectedFriendInfo.userId;
        if (this.SmartForm == null)
        {
            SmartForm = new SmartFox();
        }
        if (this.SmartForm.IsConnected)
        {
            this.SmartForm.SendData<MessageStruct.AddFriend>(afo, 200, 401);
        }
        else
        {
            this.Form.SendData<MessageStruct.AddFriend>(afo, 200, 401);
        }
	}

	/// <summary>
	/// Stores an empty result first so the previous user's details stop showing, then asks the
	/// server. Unlike the add and delete methods, the client here is chosen by IsInRoom.
	/// </summary>
	private void GetUserDetailInfo()
	{
		GlobalClass.LastViewFriendDetail = new MessageStruct.GetUserInfoResult?(default(MessageStruct.GetUserInfoResult));
		MessageStruct.GetUserInfo guo;
		guo = default(MessageStruct.GetUserInfo);
        guo.userid = SelectedFriendInfo.userId;
		if (this.IsInRoom)
		{
			this.Form.SendData<MessageStruct.GetUserInfo>(guo, 200, 412);
		}
		else
		{
			SmartForm.SendData<MessageStruct.GetUserInfo>(guo, 200, 412);
		}
	}

    /// <summary>
    /// Builds a result from the room's local UserInfo so the detail window can draw at once, then
    /// still sends an info request to the server. A user missing from GlobalClass.RoomUsersList
    /// leaves everything unchanged and sends nothing.
    /// </summary>
    private void GetUserDetailInfoRoom()
    {
        MessageStruct.GetUserInfoResult uif;
        uif = default(MessageStruct.GetUserInfoResult);
        UserInfo ui = GlobalClass.RoomUsersList.Find(item => item.UserID == SelectedFriendInfo.userId);
        if (ui == null)
        {
            return;
        }
        // Sex true maps to bBoy 1, which the detail view shows as male.
        uif.bBoy = ((!ui.Sex) ? (byte)0 : (byte)1);
        uif.dwMoney = ui.WalletMoney;
        uif.dwUserID = ui.UserID;
        uif.experience = ui.Experience;
        uif.nickName = ui.NickName;
        uif.szName = ui.Account;
        uif.uCutCount = ui.EscapeCount;
        uif.uWinCount = ui.WinCount;
        uif.uLostCount = ui.LoseCount;
        uif.uMidCount = ui.MidCount;
        GlobalClass.LastViewFriendDetail = new MessageStruct.GetUserInfoResult?(uif);
        MessageStruct.GetUserInfo guo;
        guo = default(MessageStruct.GetUserInfo);
        guo.userid = ui.UserID;
        if (this.IsInRoom)
        {
            this.Form.SendData(guo, 200, 420);
        }
        else
        {
            this.SmartForm.SendData(guo, 200, 420);
        }
    }

    private void ScrollBg()
    {
        Common.ScrollBackGround(new Rect(991f, 255f, 23f, 348f), Resources.Load("Login/images/list_scroll") as Texture2D);
    }

    /// <summary>
    /// Public way to open the detail window for a player in the room by exact nick name. Single
    /// throws InvalidOperationException unless exactly one entry in GlobalClass.OtherUsersInRoom
    /// has that nick, so callers must pass an existing, unique name.
    /// </summary>
    public void GetDetialInfo(string nickname)
    {
        this.SelectedFriendInfo = GlobalClass.OtherUsersInRoom.Single(item => item.userNick.Equals(nickname));

        if (GlobalClass.LastViewFriendDetail == null || (GlobalClass.LastViewFriendDetail != null && GlobalClass.LastViewFriendDetail.Value.dwUserID != this.SelectedFriendInfo.userId))
        {
            GetUserDetailInfoRoom();
        }
        this.IsShowFriendDetailForm = true;
    }
}
