/*
 * Builds and manages an in-game chat panel drawn with Unity's immediate-mode GUI, and mirrors
 * public and speaker messages into an NGUI text list on the owning form. Incoming messages enter
 * through the Add* methods, which time-stamp them, keep at most 15 entries in a shared list, and
 * push the scroll position to the bottom. ChatDropDown draws that list, PublicChat draws the input
 * line, send button and public/private mode switch, and ShowFriends draws the friend picker for
 * private chat. SendBtn routes typed text to a different sender for each chat mode. Draw only
 * replays the form's blink animation once an Add* method has raised the form's ToBlink flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PublicGameChat
{
    /// <summary>
    /// Outer bounds of the panel; its width sets the scroll column widths in the level named
    /// DdzMain.
    /// </summary>
    private Rect PubChatRect;

    /// <summary>
    /// Left edge minus 2; LaBaTipRect is placed relative to this and posY.
    /// </summary>
    public int posX;

    public int posY;

    /// <summary>
    /// Holds ChatMessage objects, oldest first; every Add* method drops index 0 once 15 are stored,
    /// so the count never exceeds 15.
    /// </summary>
    private ArrayList messages = new ArrayList();

    /// <summary>
    /// Scroll offset of the message list; the Add* methods set its y far past any content height so
    /// the list shows the newest entries.
    /// </summary>
    private Vector2 TalkContentScrollPostion = new Vector2(0f, 0f);

    /// <summary>
    /// Text bound to the input field; SendBtn clears it only after a message was handed to a
    /// sender.
    /// </summary>
    public string TalkContent = string.Empty;

    /// <summary>
    /// Nickname chosen in the friend picker; SendBtn matches it against GlobalClass.MyFriendList by
    /// userNick.
    /// </summary>
    public string SelectFriendName = string.Empty;

    private Vector2 SelectFriendScrollPostion = new Vector2(0f, 0f);

    private GUIStyle PublicChatStyle;

    /// <summary>
    /// One style per kind of message line; each is built in the constructor and chosen by ChatType
    /// in ChatDropDown.
    /// </summary>
    private GUIStyle ImageStyle;
    private GUIStyle SystemStyle;
    private GUIStyle VIPNameStyle;
    private GUIStyle SystemNameStyle;
    private GUIStyle SystemJiesuanNameStyle;
    private GUIStyle SystemJiesuanStyle;
    private GUIStyle NormalNameStyle;

    private GUIStyle LabaStyle;

    private GUIStyle PrivateChatStyle;

    private GUIStyle LabaTipStyle;

    private GUIStyle UserEventStyle;


    /// <summary>
    /// Owning form; supplies the network send methods, the NGUI chat list and the blink icon and
    /// flag.
    /// </summary>
    private CommonParent Form;


    public bool ShowFacesWindow;

    public bool ShowChatWindow;

    /// <summary>
    /// Current send mode; SendBtn picks the destination from it and PublicChat switches it with the
    /// mode buttons.
    /// </summary>
    public PublicGameChat.ChatEnum GameChatEnum;

    /// <summary>
    /// When true, PublicChat shows the alternate mode button above the current one.
    /// </summary>
    private bool ShowSelectChatEnum;

    /// <summary>
    /// Toggled by the friend drop-down button; PublicChat closes it when switching to public mode
    /// and ShowFriends closes it after a pick.
    /// </summary>
    private bool ShowSelectFriends;

    private Rect SelectFriendsRect;

    private Rect ChatRect;

    /// <summary>
    /// One-shot request: PublicChat focuses the input field on the next pass and clears this flag.
    /// </summary>
    public bool SetFocusControl;

    /// <summary>
    /// Online friends who are not seated at the current desk, rebuilt each time the drop-down
    /// button is pressed.
    /// </summary>
    private List<MessageStruct.FriendInfo> tempFriendList = new List<MessageStruct.FriendInfo>();

    /// <summary>
    /// True only when the loaded level is named DdzMain; it selects narrower widgets and
    /// panel-relative scroll widths.
    /// </summary>
    private bool DDZGame;

    /// <summary>
    /// Set when a speaker message arrives under the conditions in AddLabaMessage and cleared when
    /// LaBaTipTimer times out.
    /// </summary>
    public bool bLaBaTip;

    /// <summary>
    /// Set by the close button in LaBaTipWindow.
    /// </summary>
    public bool TipLb;

    public Rect LaBaTipRect;

    /// <summary>
    /// Speaker message shown by LaBaTipWindow; while null that window draws nothing.
    /// </summary>
    private PublicGameChat.ChatMessage LaBaTipMessage;

    /// <summary>
    /// Timer that clears bLaBaTip; a new speaker message stops the running one before replacing it.
    /// </summary>
    private MyTimer LaBaTipTimer;

    /// <summary>
    /// Maximum width of each message's header row (icon, name, time).
    /// </summary>
    private float ScrollviewWidth1;

    /// <summary>
    /// Width of each message's body row.
    /// </summary>
    private float ScrollviewWidth2;


    /// <summary>
    /// The right argument is used as the top (y) coordinate for every rect. In DdzMain the chat
    /// area and scroll widths follow the panel width; for example width 400 gives a ChatRect 380
    /// wide, ScrollviewWidth1 220 and ScrollviewWidth2 347. In other levels they are fixed at 373,
    /// 200 and 350.
    /// </summary>
    public PublicGameChat(int left, int right, int width, int height, CommonParent form)
    {

        // Read once here, so DDZGame keeps the level that was loaded when this object was built.
        if (Application.loadedLevelName.Equals("DdzMain"))
        {
            DDZGame = true;
        }
        Form = form;
        posX = left - 2;
        posY = right;
        SelectFriendsRect = new Rect((float)(left + 41), (float)(right + 41), 106f, 100f);
        PubChatRect = new Rect((float)left, (float)right, (float)width, (float)height);
        if (DDZGame)
        {
            ChatRect = new Rect((float)(left + 12), (float)(right + 23), (float)(width - 20), 113f);
            ScrollviewWidth1 = PubChatRect.width - 180f;
            ScrollviewWidth2 = PubChatRect.width - 53f;
        }
        else
        {
            ChatRect = new Rect((float)(left + 12), (float)(right + 23), 373f, 113f);
            ScrollviewWidth1 = 200f;
            ScrollviewWidth2 = 350f;
        }
        PublicChatStyle = new GUIStyle();
        PublicChatStyle.normal.textColor = new Color(0.627451f, 0.6666667f, 1f);
        PublicChatStyle.wordWrap = true;
        PublicChatStyle.alignment = TextAnchor.LowerLeft;
        PublicChatStyle.imagePosition = ImagePosition.ImageAbove;
        PublicChatStyle.fontSize = 12;
        PublicChatStyle.padding.top = 4;
        PublicChatStyle.padding.left = 5;
        VIPNameStyle = new GUIStyle();
        VIPNameStyle.normal.textColor = new Color(0.8666667f, 0.07058824f, 0.078431375f);
        VIPNameStyle.wordWrap = true;
        VIPNameStyle.alignment = TextAnchor.LowerLeft;
        VIPNameStyle.fontSize = 12;
        VIPNameStyle.padding.top = 4;
        VIPNameStyle.padding.left = 2;
        NormalNameStyle = new GUIStyle();
        NormalNameStyle.normal.textColor = new Color(0.11764706f, 0.50980395f, 0.3529412f);
        NormalNameStyle.wordWrap = true;
        NormalNameStyle.alignment = TextAnchor.LowerLeft;
        NormalNameStyle.fontSize = 12;
        NormalNameStyle.padding.top = 4;
        NormalNameStyle.padding.left = 2;
        LabaStyle = new GUIStyle();
        LabaStyle.normal.textColor = new Color(0.78431374f, 1f, 0f);
        LabaStyle.wordWrap = true;
        LabaStyle.alignment = TextAnchor.LowerLeft;
        LabaStyle.fontSize = 12;
        LabaStyle.padding.top = 2;
        LabaStyle.padding.left = 2;
        PrivateChatStyle = new GUIStyle();
        PrivateChatStyle.normal.textColor = new Color(0.078431375f, 0.54901963f, 0.9019608f);
        PrivateChatStyle.wordWrap = true;
        PrivateChatStyle.alignment = TextAnchor.LowerLeft;
        PrivateChatStyle.fontSize = 12;
        PrivateChatStyle.padding.top = 2;
        PrivateChatStyle.padding.left = 2;
        SystemNameStyle = new GUIStyle();
        SystemNameStyle.normal.textColor = new Color(0.85882354f, 0.07058824f, 0.68235296f);
        SystemNameStyle.wordWrap = true;
        SystemNameStyle.alignment = TextAnchor.LowerLeft;
        SystemNameStyle.fontSize = 12;
        SystemNameStyle.padding.top = 4;
        SystemNameStyle.padding.left = 2;
        SystemStyle = new GUIStyle();
        SystemStyle.normal.textColor = new Color(0.85882354f, 0.07058824f, 0.68235296f);
        SystemStyle.wordWrap = true;
        SystemStyle.alignment = TextAnchor.LowerLeft;
        SystemStyle.imagePosition = ImagePosition.ImageAbove;
        SystemStyle.fontSize = 12;
        SystemStyle.padding.top = 4;
        SystemStyle.padding.left = 3;
        SystemJiesuanNameStyle = new GUIStyle();
        SystemJiesuanNameStyle.normal.textColor = new Color(0.29411766f, 0.9529412f, 0.9764706f);
        SystemJiesuanNameStyle.wordWrap = true;
        SystemJiesuanNameStyle.alignment = TextAnchor.LowerLeft;
        SystemJiesuanNameStyle.fontSize = 12;
        SystemJiesuanNameStyle.padding.top = 4;
        SystemJiesuanStyle = new GUIStyle();
        SystemJiesuanStyle.normal.textColor = new Color(0.29411766f, 0.9529412f, 0.9764706f);
        SystemJiesuanStyle.wordWrap = true;
        SystemJiesuanStyle.alignment = TextAnchor.LowerLeft;
        SystemJiesuanStyle.imagePosition = ImagePosition.ImageAbove;
        SystemJiesuanStyle.fontSize = 12;
        SystemJiesuanStyle.padding.top = 4;
        SystemJiesuanStyle.padding.left = 3;
        SystemJiesuanNameStyle.padding.left = 2;
        UserEventStyle = new GUIStyle();
        UserEventStyle.normal.textColor = new Color(0.5f, 0.5f, 0.5f);
        UserEventStyle.wordWrap = true;
        UserEventStyle.alignment = TextAnchor.LowerLeft;
        UserEventStyle.fontSize = 12;
        ImageStyle = new GUIStyle();
        ImageStyle.normal.textColor = new Color(0f, 0.5882353f, 0.23529412f);
        ImageStyle.wordWrap = true;
        ImageStyle.alignment = TextAnchor.UpperLeft;
        ImageStyle.fontSize = 12;
        ImageStyle.imagePosition = ImagePosition.ImageLeft;
        // Speaker tip box sits 28 right of the left argument (posX is left minus 2) and 32 below
        // the top.
        LaBaTipRect = new Rect((float)(posX + 30), (float)(posY + 32), 281f, 126f);
        LabaTipStyle = new GUIStyle();
        LabaTipStyle.normal.textColor = new Color(0.78431374f, 1f, 0f);
        LabaTipStyle.wordWrap = true;
        LabaTipStyle.fontSize = 13;
    }

    /// <summary>
    /// Plays the chat-history icon's animation once for each time ToBlink is raised. It resets both
    /// TweenScale components before playing so a repeated blink starts from the beginning, then
    /// clears the flag so later calls do nothing until another message arrives.
    /// </summary>
    public void Draw()
    {
        if (Form.ToBlink)
        {
            NGUITools.SetActive(Form.liaotianjiluicon, true);
            Form.liaotianjiluicon.GetComponents<TweenScale>()[0].ResetToBeginning();
            Form.liaotianjiluicon.GetComponents<TweenScale>()[1].ResetToBeginning();
            Form.liaotianjiluicon.GetComponents<TweenScale>()[0].Play();
            Form.liaotianjiluicon.GetComponents<TweenScale>()[1].Play();
            Form.ToBlink = false;
        }
    }

    /// <summary>
    /// Draws the input row and the mode buttons; the int parameter matches Unity's
    /// GUI.WindowFunction signature. Outside DdzMain it also draws a close button and a drag strip
    /// along the top 30 pixels.
    /// </summary>
    private void PublicChat(int id)
    {
        if (!DDZGame)
        {
            if (GUI.Button(new Rect(375f, 1f, 24f, 24f), string.Empty, "bt_close"))
            {
                // Closing discards the unsent text and hides the friend picker as well as the
                // window.
                TalkContent = string.Empty;
                ShowChatWindow = false;
                ShowSelectFriends = false;
            }
            GUI.DragWindow(new Rect(0f, 0f, 345f, 30f));
        }
        if (GameChatEnum != PublicGameChat.ChatEnum.PRIVATE_CHAT)
        {
            // The control name lets GUI.FocusControl target this field.
            GUI.SetNextControlName("txtMessage");
            if (this.DDZGame)
            {
                TalkContent = GUI.TextField(new Rect(43f, 141f, 193f, 25f), TalkContent, "NoneStyle");
            }
            else
            {
                TalkContent = GUI.TextField(new Rect(43f, 141f, 325f, 25f), TalkContent, "NoneStyle");
            }
            if (SetFocusControl)
            {
                SetFocusControl = false;
                // Window 10 is brought to front before the named control is focused.
                GUI.FocusWindow(10);
                GUI.FocusControl("txtMessage");
            }
        }
        if (DDZGame)
        {
            // Event.isKey is true for key-down and key-up alike; after a send TalkContent is
            // empty, so a second Return event stops at the length check.
            if (GUI.Button(new Rect(240f, 143f, 20f, 20f), string.Empty, "chat_enter") || Event.current.isKey && Event.current.keyCode == KeyCode.Return)
            {
                if (TalkContent.Length <= 0)
                {
                    // Returning here, or after the match-room notice, also skips drawing the mode
                    // buttons for this pass.
                    return;
                }
                // In a match room the text is kept, and a notice saying chat is not allowed there
                // is queued in the global message box.
                if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                {
                    MessageBufferStruct item = default(MessageBufferStruct);
                    item.MsgType = MsgDialogType.Infomation;
                    item.Msg = "比赛场不允许聊天！";
                    GlobalClass.MsgBox.AddToBuffer(item);
                    return;
                }
                else
                {
                    SendBtn();
                }
            }
        }
        else if (GUI.Button(new Rect(369f, 143f, 20f, 20f), string.Empty, "chat_enter") || Event.current.isKey && Event.current.keyCode == KeyCode.Return)
        {
            if (TalkContent.Length <= 0)
            {
                return;
            }
            if (GlobalClass.CurrentRoomInfo.bMatchRoom)
            {
                MessageBufferStruct item2 = default(MessageBufferStruct);
                item2.MsgType = MsgDialogType.Infomation;
                item2.Msg = "比赛场不允许聊天！";
                GlobalClass.MsgBox.AddToBuffer(item2);
                return;
            }
            else
            {
                this.SendBtn();
            }
        }
        if (GameChatEnum == PublicGameChat.ChatEnum.PRIVATE_CHAT)
        {
            if (this.DDZGame)
            {
                // Private mode draws a narrower input field starting at x 153, leaving room for
                // the friend box and its drop-down button.
                TalkContent = GUI.TextField(new Rect(153f, 141f, 85f, 25f), TalkContent, "NoneStyle");
            }
            else
            {
                TalkContent = GUI.TextField(new Rect(153f, 141f, 210f, 25f), TalkContent, "NoneStyle");
            }
            // The return value is discarded, so this box only displays SelectFriendName and typing
            // into it changes nothing.
            GUI.TextField(new Rect(41f, 143f, 86f, 20f), SelectFriendName, "friends_box");
            if (GUI.Button(new Rect(128f, 143f, 20f, 20f), string.Empty, "selectFriend_xiala"))
            {
                // Starts from all online friends and removes each one whose userId matches a
                // seated user's UserID, skipping null seats.
                tempFriendList.Clear();
                tempFriendList.AddRange(GlobalClass.OnlineFriends);
                UserInfo[] userList = GlobalClass.CurrenDeskInfo.UserList;
                for (int i = 0; i < userList.Length; i++)
                {
                    UserInfo user = userList[i];
                    if (user != null && tempFriendList.Exists((MessageStruct.FriendInfo item) => item.userId == user.UserID))
                    {
                        tempFriendList.Remove(tempFriendList.Find((MessageStruct.FriendInfo item) => item.userId == user.UserID));
                    }
                }
                if (tempFriendList.Count <= 0)
                {
                    // With no eligible friend the picker is not toggled and the rest of the window
                    // is skipped for this pass.
                    return;
                }
                ShowSelectFriends = !ShowSelectFriends;
            }
            // Chooser open in private mode: the upper button switches to public mode and closes
            // the chooser and picker. The public-mode block below then also runs in this same
            // pass.
            if (ShowSelectChatEnum && GUI.Button(new Rect(12f, 117f, 24f, 24f), string.Empty, "publicchat"))
            {
                GameChatEnum = PublicGameChat.ChatEnum.PUBLIC_CHAT;
                ShowSelectChatEnum = false;
                ShowSelectFriends = false;
            }
            // Clicking the current mode's button keeps the mode and opens or closes the chooser.
            if (GUI.Button(new Rect(12f, 141f, 24f, 24f), string.Empty, "privatechat"))
            {
                GameChatEnum = PublicGameChat.ChatEnum.PRIVATE_CHAT;
                ShowSelectChatEnum = !ShowSelectChatEnum;
            }
        }
        if (GameChatEnum == PublicGameChat.ChatEnum.PUBLIC_CHAT)
        {
            if (ShowSelectChatEnum && GUI.Button(new Rect(12f, 117f, 24f, 24f), string.Empty, "privatechat"))
            {
                GameChatEnum = PublicGameChat.ChatEnum.PRIVATE_CHAT;
                ShowSelectChatEnum = false;
            }
            if (GUI.Button(new Rect(12f, 141f, 24f, 24f), string.Empty, "publicchat"))
            {
                GameChatEnum = PublicGameChat.ChatEnum.PUBLIC_CHAT;
                ShowSelectChatEnum = !ShowSelectChatEnum;
            }
        }
    }

    /// <summary>
    /// Draws the speaker tip: icon, sender name in the VIP style, and the body text. Its close
    /// button only sets TipLb; it does not clear bLaBaTip or LaBaTipMessage.
    /// </summary>
    private void LaBaTipWindow(int id)
    {
        if (LaBaTipMessage == null)
        {
            return;
        }
        GUI.Label(new Rect(10f, 20f, 13f, 16f), string.Empty, "labalaba");
        GUI.Label(new Rect(25f, 15f, 100f, 20f), LaBaTipMessage.name, VIPNameStyle);
        GUI.Label(new Rect(10f, 50f, 255f, 50f), LaBaTipMessage.message, LabaTipStyle);
        if (GUI.Button(new Rect(175f, 20f, 70f, 22f), string.Empty, "laba_close"))
        {
            TipLb = true;
        }
    }

    /// <summary>
    /// Sends TalkContent in the current mode and clears it on success. Empty text, or text whose
    /// byte length from Common.GetByteLengthOfString is 256 or more, returns with the text kept.
    /// ShowFacesWindow is closed in every case.
    /// </summary>
    public void SendBtn()
    {
        ShowFacesWindow = false;
        if (TalkContent.Length <= 0)
        {
            return;
        }
        if (Common.GetByteLengthOfString(TalkContent) >= 256)
        {
            return;
        }
        if (GameChatEnum == PublicGameChat.ChatEnum.PRIVATE_CHAT)
        {
            MessageStruct.FriendInfo friend = default(MessageStruct.FriendInfo);
            // Lookup is by nickname in the full friend list; the result's loginName is the
            // private-chat destination.
            friend = GlobalClass.MyFriendList.Find((MessageStruct.FriendInfo item) => item.userNick.Equals(SelectFriendName.ToString()));
            if (SelectFriendName.Length <= 0)
            {
                return;
            }
            // The sender's own line is added to the local history before sending, with the current
            // player's nickname as the name.
            AddPrivateChatMessage(GlobalClass.CurrentPlayer.NickName, TalkContent, 0);
            SmartFox smartFoxClient = new SmartFox();
            if (smartFoxClient.IsConnected)
            {
                // Goes through the SmartFox client when it reports a connection, otherwise through
                // the form's own private-chat sender.
                smartFoxClient.SendChatMessage(TalkContent, friend.loginName.ToCharArray());
            }
            else
            {
                Form.SendChatMessage(TalkContent, friend.loginName.ToCharArray());
            }
        }
        else if (GameChatEnum == PublicGameChat.ChatEnum.PUBLIC_CHAT)
        {
            Form.SendGameChat(TalkContent, GlobalClass.CurrentPlayer.NickName);
        }
        else if (GameChatEnum == PublicGameChat.ChatEnum.LABA)
        {
            Form.SendRoomSpeakerMsg(TalkContent, GlobalClass.CurrentPlayer.Account);
            // Each speaker message sent lowers the global speaker count by one.
            GlobalClass.LabaCount--;
        }
        else
        {
            // BALANCE has no sender, so the text is left in place.
            return;
        }
        TalkContent = string.Empty;
    }

    private void ChatDropDown(int id)
    {
        TalkContentScrollPostion = GUILayout.BeginScrollView(TalkContentScrollPostion, new GUILayoutOption[0]);
        for (int i = 0; i < messages.Count; i++)
        {
            ChatMessage chatMessage = (ChatMessage)messages[i];
            GUILayout.BeginVertical(new GUILayoutOption[0]);
            switch (chatMessage.type)
            {
                case PublicGameChat.ChatMessage.ChatType.JIESUAN:
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    GUILayout.Label(string.Empty, GUILayout.Width(5f), GUILayout.Height(5f));
                    GUILayout.Label(chatMessage.name, SystemJiesuanNameStyle, GUILayout.Width(100f));
                    GUILayout.Label(chatMessage.time, SystemJiesuanNameStyle, GUILayout.Width(100f));
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, SystemJiesuanStyle, GUILayout.Width(14f));
                    // System and settlement bodies are drawn as buttons; clicking one opens the
                    // URL stored under URlConfig/IndexUrl.
                    if (GUILayout.Button(chatMessage.message, SystemJiesuanStyle, new GUILayoutOption[0]))
                    {
                        Application.OpenURL(UrlConfig.Instance.GetNode("URlConfig/IndexUrl"));
                    }
                    GUILayout.EndHorizontal();
                    break;
                case PublicGameChat.ChatMessage.ChatType.SYSTEM:
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    GUILayout.Label(string.Empty, GUILayout.Width(5f), GUILayout.Height(5f));
                    GUILayout.Label(chatMessage.name, SystemNameStyle, GUILayout.Width(100f));
                    GUILayout.Label(chatMessage.time, SystemNameStyle, GUILayout.Width(100f));
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, SystemStyle, GUILayout.Width(14f));
                    if (GUILayout.Button(chatMessage.message, SystemStyle, new GUILayoutOption[0]))
                    {
                        Application.OpenURL(UrlConfig.Instance.GetNode("URlConfig/IndexUrl"));
                    }
                    GUILayout.EndHorizontal();
                    break;
                case PublicGameChat.ChatMessage.ChatType.PUBLICCHAT:
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    GUILayout.Label(string.Empty, "chat_rentou", GUILayout.Width(16f), GUILayout.Height(16f));
                    // Public chat names use the red VIP style when IsVIP is set; in the private
                    // and speaker cases below both branches use the same style.
                    if (chatMessage.IsVIP)
                    {
                        GUILayout.Label(chatMessage.name, VIPNameStyle, GUILayout.Width(100f));
                    }
                    else
                    {
                        GUILayout.Label(chatMessage.name, NormalNameStyle, GUILayout.Width(100f));
                    }
                    GUILayout.Label(chatMessage.time, PublicChatStyle, GUILayout.Width(100f));
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal(GUILayout.Width(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, PublicChatStyle, GUILayout.Width(12f));
                    GUILayout.Label(chatMessage.message, PublicChatStyle, new GUILayoutOption[0]);
                    GUILayout.EndHorizontal();
                    break;
                case PublicGameChat.ChatMessage.ChatType.PRIVATECHAT:
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    GUILayout.Label(string.Empty, "privatechat_flag", GUILayout.Width(14f), GUILayout.Height(13f));
                    if (chatMessage.IsVIP)
                    {
                        GUILayout.Label(chatMessage.name, PrivateChatStyle, GUILayout.Width(100f));
                    }
                    else
                    {
                        GUILayout.Label(chatMessage.name, PrivateChatStyle, GUILayout.Width(100f));
                    }
                    GUILayout.Label(chatMessage.time, PrivateChatStyle, GUILayout.Width(100f));
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal(GUILayout.Width(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, PrivateChatStyle, GUILayout.Width(14f));
                    GUILayout.Label(chatMessage.message, PrivateChatStyle, new GUILayoutOption[0]);
                    GUILayout.EndHorizontal();
                    break;
                case PublicGameChat.ChatMessage.ChatType.LABA:
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    GUILayout.Label(string.Empty, "labalaba", GUILayout.Width(13f), GUILayout.Height(16f));
                    if (chatMessage.IsVIP)
                    {
                        GUILayout.Label(chatMessage.name, LabaStyle, GUILayout.Width(100f));
                    }
                    else
                    {
                        GUILayout.Label(chatMessage.name, LabaStyle, GUILayout.Width(100f));
                    }
                    GUILayout.Label(chatMessage.time, LabaStyle, GUILayout.Width(100f));
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal(GUILayout.Width(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, LabaStyle, GUILayout.Width(14f));
                    GUILayout.Label(chatMessage.message, LabaStyle, new GUILayoutOption[0]);
                    GUILayout.EndHorizontal();
                    break;
                case PublicGameChat.ChatMessage.ChatType.JOIN:
                case PublicGameChat.ChatMessage.ChatType.LEAVE:
                    // Join and leave entries have no name or time, which matches the two-argument
                    // ChatMessage constructor leaving time unset.
                    GUILayout.Label(chatMessage.message, UserEventStyle, GUILayout.Height(25f));
                    break;
            }
            GUILayout.EndVertical();
        }
        GUILayout.EndScrollView();
    }

    /// <summary>
    /// Draws the friend picker as a 106 by 100 scroll view with one 20-high button per entry in
    /// tempFriendList.
    /// </summary>
    private void ShowFriends(int id)
    {
        // Content height grows 20 per friend past the fifth; for example 8 friends give 100 + 3 ×
        // 20 = 160, while 0 to 5 friends give 100.
        float num = (float)(100 + ((tempFriendList.Count != 0 && tempFriendList.Count > 5) ? ((tempFriendList.Count - 5) * 20) : 0));
        SelectFriendScrollPostion = GUI.BeginScrollView(new Rect(0f, 0f, 106f, 100f), SelectFriendScrollPostion, new Rect(0f, 0f, 90f, num), false, false);
        for (int i = 0; i < tempFriendList.Count; i++)
        {
            if (GUI.Button(new Rect(0f, (float)(i * 20), 90f, 20f), tempFriendList[i].userNick, "FriendName"))
            {
                // Picking a friend stores the nickname and closes the picker.
                SelectFriendName = tempFriendList[i].userNick;
                ShowSelectFriends = false;
            }
        }
        GUI.EndScrollView();
    }

    /// <summary>
    /// Adds a line under a fixed system-message label, time-stamped as "   hh:mm:ss" with values up
    /// to 9 zero-padded; 9:05:30 becomes "   09:05:30". The text loses leading and trailing NUL
    /// characters and every space.
    /// </summary>
    public void AddSystemMessage(string message)
    {
        // Keeps the history at 15: with 15 stored, the oldest is dropped before adding, so the
        // count stays 15.
        if (messages.Count >= 15)
        {
            messages.RemoveAt(0);
        }
        PublicGameChat.ChatMessage chatMessage = new PublicGameChat.ChatMessage();
        chatMessage.type = PublicGameChat.ChatMessage.ChatType.SYSTEM;
        chatMessage.name = "【系统消息】";
        string text = "   ";
        text = ((System.DateTime.Now.Hour > 9) ? (text + System.DateTime.Now.Hour.ToString()) : (text + "0" + System.DateTime.Now.Hour.ToString()));
        text += ":";
        text = ((System.DateTime.Now.Minute > 9) ? (text + System.DateTime.Now.Minute.ToString()) : (text + "0" + System.DateTime.Now.Minute.ToString()));
        text += ":";
        text = ((System.DateTime.Now.Second > 9) ? (text + System.DateTime.Now.Second.ToString()) : (text + "0" + System.DateTime.Now.Second.ToString()));
        chatMessage.time = text;
        chatMessage.message = message.ToString().Trim(new char[1]).Replace(" ", string.Empty);
        messages.Add(chatMessage);
        TalkContentScrollPostion.y = 100000f;
    }

    /// <summary>
    /// Adds a public line to the history and mirrors it into the form's NGUI chat list, then raises
    /// ToBlink. VIP status comes from the room user whose NickName equals name; when none matches,
    /// a fresh UserInfo is used in its place.
    /// </summary>
    public void AddPublicChatMessage(string name, string message)
    {
        if (messages.Count >= 15)
        {
            messages.RemoveAt(0);
        }
        UserInfo user = new UserInfo();
        user = GlobalClass.RoomUsersList.Find((UserInfo item) => item.NickName.Equals(name)) ?? user;

        PublicGameChat.ChatMessage chatMessage = new PublicGameChat.ChatMessage();
        chatMessage.type = PublicGameChat.ChatMessage.ChatType.PUBLICCHAT;
        string time = "   ";
        time = ((System.DateTime.Now.Hour > 9) ? (time + System.DateTime.Now.Hour.ToString()) : (time + "0" + System.DateTime.Now.Hour.ToString()));
        time += ":";
        time = ((System.DateTime.Now.Minute > 9) ? (time + System.DateTime.Now.Minute.ToString()) : (time + "0" + System.DateTime.Now.Minute.ToString()));
        time += ":";
        time = ((System.DateTime.Now.Second > 9) ? (time + System.DateTime.Now.Second.ToString()) : (time + "0" + System.DateTime.Now.Second.ToString()));
        chatMessage.time = time;
        if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
        {
            // Outside match rooms the name loses NUL padding and all spaces; in a match room every
            // sender shows the same fixed placeholder name.
            chatMessage.name = name.ToString().Trim(new char[1]).Replace(" ", string.Empty);
        }
        else
        {
            chatMessage.name = "玩家";
        }
        chatMessage.message = message;
        Debug.Log(name);
        Debug.Log(chatMessage.message + "====添加公聊内容==cm.messag.Length=" + chatMessage.message.Length);
        // Only messages over 257 characters are cut, and they are cut to 200; a 300-character
        // message becomes 200, while one of 257 stays whole.
        if (chatMessage.message.Length > 257)
        {
            chatMessage.message = chatMessage.message.Substring(0, 200).Trim();
        }
        Debug.Log(chatMessage.message + "====添加公聊内容==cm.messag.Length=" + chatMessage.message.Length);
        if (user.IsVIP > 0)
        {
            chatMessage.IsVIP = true;
        }
        messages.Add(chatMessage);
        TalkContentScrollPostion.y = 1000000f;
        if (user.IsVIP > 0)
        {
            // Three NGUI entries per message: a red header with name and trimmed time, the
            // indented body, and a blank separator line; non-VIP uses [6a9bff] instead.
            Form.ChatArea_Game.GetComponent<UITextList>().Add("[ff0000]" + chatMessage.name + "     " + chatMessage.time.Trim() + "[-]");
            Form.ChatArea_Game.GetComponent<UITextList>().Add("     [ff0000]" + chatMessage.message.Trim(new char[1]).Trim() + "[-]");
            Form.ChatArea_Game.GetComponent<UITextList>().Add(string.Empty);
        }
        else
        {
            Form.ChatArea_Game.GetComponent<UITextList>().Add("[6a9bff]" + chatMessage.name + "     " + chatMessage.time.Trim() + "[-]");
            Form.ChatArea_Game.GetComponent<UITextList>().Add("     [6a9bff]" + chatMessage.message.Trim(new char[1]).Trim() + "[-]");
            Form.ChatArea_Game.GetComponent<UITextList>().Add(string.Empty);
        }
        Form.ToBlink = true;
    }

    /// <summary>
    /// Adds a private line without touching the NGUI chat list. Messages of 100 characters or more
    /// are cut to their first 100 and then trimmed, so the stored length is at most 100. The flag
    /// argument is not stored.
    /// </summary>
    public void AddPrivateChatMessage(string name, string message, int flag)
    {
        if (messages.Count >= 15)
        {
            messages.RemoveAt(0);
        }
        PublicGameChat.ChatMessage chatMessage = new PublicGameChat.ChatMessage();
        chatMessage.type = PublicGameChat.ChatMessage.ChatType.PRIVATECHAT;
        chatMessage.name = name;
        string text = "   ";
        text = ((System.DateTime.Now.Hour > 9) ? (text + System.DateTime.Now.Hour.ToString()) : (text + "0" + System.DateTime.Now.Hour.ToString()));
        text += ":";
        text = ((System.DateTime.Now.Minute > 9) ? (text + System.DateTime.Now.Minute.ToString()) : (text + "0" + System.DateTime.Now.Minute.ToString()));
        text += ":";
        text = ((System.DateTime.Now.Second > 9) ? (text + System.DateTime.Now.Second.ToString()) : (text + "0" + System.DateTime.Now.Second.ToString()));
        chatMessage.time = text;
        chatMessage.message = message;
        Debug.Log(name);
        Debug.Log(chatMessage.message + "====添加公聊内容==cm.messag.Length=" + chatMessage.message.Length);
        if (chatMessage.message.Length >= 100)
        {
            chatMessage.message = chatMessage.message.Substring(0, 100).Trim();
        }
        Debug.Log(chatMessage.message + "====添加公聊内容==cm.messag.Length=" + chatMessage.message.Length);
        messages.Add(chatMessage);
        TalkContentScrollPostion.y = 100000f;
        Form.ToBlink = true;
    }

    /// <summary>
    /// Adds a speaker message to the history, mirrors it in yellow to the NGUI chat list with a
    /// speaker tag, and raises ToBlink. Text of 100 characters or more is cut to 100 and trimmed.
    /// </summary>
    public void AddLabaMessage(string name, string message)
    {
        if (messages.Count >= 15)
        {
            messages.RemoveAt(0);
        }
        PublicGameChat.ChatMessage chatMessage = new PublicGameChat.ChatMessage();
        chatMessage.type = PublicGameChat.ChatMessage.ChatType.LABA;
        chatMessage.name = name;
        string text = "   ";
        text = ((System.DateTime.Now.Hour > 9) ? (text + System.DateTime.Now.Hour.ToString()) : (text + "0" + System.DateTime.Now.Hour.ToString()));
        text += ":";
        text = ((System.DateTime.Now.Minute > 9) ? (text + System.DateTime.Now.Minute.ToString()) : (text + "0" + System.DateTime.Now.Minute.ToString()));
        text += ":";
        text = ((System.DateTime.Now.Second > 9) ? (text + System.DateTime.Now.Second.ToString()) : (text + "0" + System.DateTime.Now.Second.ToString()));
        chatMessage.time = text;
        chatMessage.message = message;
        Debug.Log(chatMessage.message + "====添加喇叭消息==cm.messag.Length=" + chatMessage.message.Length);
        if (chatMessage.message.Length >= 100)
        {
            chatMessage.message = chatMessage.message.Substring(0, 100).Trim();
            Debug.Log(chatMessage.message + "======laba.Length=" + chatMessage.message.Length);
        }
        messages.Add(chatMessage);
        TalkContentScrollPostion.y = 1000000f;
        // The pop-up tip is only raised for these two game IDs and only while the chat window is
        // hidden.
        if (GlobalClass.CurrentRoomInfo.GameID == 20038400 || GlobalClass.CurrentRoomInfo.GameID == 20000400)
        {
            if (!ShowChatWindow)
            {
                // Stopping the old timer first keeps its timeout from clearing bLaBaTip while the
                // new tip is shown.
                if (LaBaTipTimer != null)
                {
                    LaBaTipTimer.StopTimer();
                }
                LaBaTipMessage = chatMessage;
                bLaBaTip = true;
                // The timeout delegate clears bLaBaTip but leaves LaBaTipMessage set.
                LaBaTipTimer = new MyTimer(5, false);
                LaBaTipTimer.OnTimeOut = delegate
                {
                    bLaBaTip = false;
                };
                LaBaTipTimer.StartTimer();
            }
        }
        Form.ChatArea_Game.GetComponent<UITextList>().Add("[ffff00]" + chatMessage.name + "     " + chatMessage.time.Trim() + "   【喇叭】[-]");
        Form.ChatArea_Game.GetComponent<UITextList>().Add("     [ffff00]" + chatMessage.message.Trim(new char[1]).Trim() + "[-]");
        Form.ChatArea_Game.GetComponent<UITextList>().Add(string.Empty);
        Form.ToBlink = true;
    }

    /// <summary>
    /// Adds a grey join line with no name or time; it does not mirror to the NGUI list or raise
    /// ToBlink.
    /// </summary>
    public void AddPlayerJoinMessage(string message)
    {
        if (messages.Count >= 15)
        {
            messages.RemoveAt(0);
        }
        messages.Add(new PublicGameChat.ChatMessage(PublicGameChat.ChatMessage.ChatType.JOIN, message));
        TalkContentScrollPostion.y = 1000000f;
    }

    /// <summary>
    /// Leave counterpart of AddPlayerJoinMessage, with the same 15-entry cap.
    /// </summary>
    public void AddPlayerLeftMessage(string message)
    {
        if (messages.Count >= 15)
        {
            messages.RemoveAt(0);
        }
        messages.Add(new PublicGameChat.ChatMessage(PublicGameChat.ChatMessage.ChatType.LEAVE, message));
        TalkContentScrollPostion.y = 1000000f;
    }

    /// <summary>
    /// Adds a settlement line under a fixed settlement label with the same time stamp format;
    /// unlike AddSystemMessage, the text is kept as given.
    /// </summary>
    public void AddPublicJiesuanMessage(string message)
    {
        if (messages.Count >= 15)
        {
            messages.RemoveAt(0);
        }
        PublicGameChat.ChatMessage chatMessage = new PublicGameChat.ChatMessage();
        chatMessage.type = PublicGameChat.ChatMessage.ChatType.JIESUAN;
        chatMessage.name = "【结算信息】";
        string text = "   ";
        text = ((System.DateTime.Now.Hour > 9) ? (text + System.DateTime.Now.Hour.ToString()) : (text + "0" + System.DateTime.Now.Hour.ToString()));
        text += ":";
        text = ((System.DateTime.Now.Minute > 9) ? (text + System.DateTime.Now.Minute.ToString()) : (text + "0" + System.DateTime.Now.Minute.ToString()));
        text += ":";
        text = ((System.DateTime.Now.Second > 9) ? (text + System.DateTime.Now.Second.ToString()) : (text + "0" + System.DateTime.Now.Second.ToString()));
        chatMessage.time = text;
        chatMessage.message = message.ToString();
        messages.Add(chatMessage);
        TalkContentScrollPostion.y = 1000000f;
    }

    /// <summary>
    /// One history entry; time is set only by the Add* methods that stamp it, and flag is not
    /// assigned anywhere in this class.
    /// </summary>
    internal class ChatMessage
    {
        public ChatType type;

        public string name;

        public string time;

        public string message;

        public int flag;

        public bool IsVIP;

        /// <summary>
        /// Defaults to IGNORE, which ChatDropDown draws as an empty group.
        /// </summary>
        public ChatMessage()
        {
            type = PublicGameChat.ChatMessage.ChatType.IGNORE;
            name = string.Empty;
            message = string.Empty;
            IsVIP = false;
        }

        /// <summary>
        /// Used for join and leave lines, which carry only type and message.
        /// </summary>
        public ChatMessage(PublicGameChat.ChatMessage.ChatType type, string message)
        {
            this.type = type;
            name = string.Empty;
            this.message = message;
            IsVIP = false;
        }

        public enum ChatType
        {
            IGNORE,
            SYSTEM,
            PUBLICCHAT,
            PRIVATECHAT,
            LABA,
            JOIN,
            LEAVE,
            JIESUAN
        }
    }

    /// <summary>
    /// Send modes for SendBtn; BALANCE has no send branch.
    /// </summary>
    public enum ChatEnum
    {
        PUBLIC_CHAT,
        PRIVATE_CHAT,
        LABA,
        BALANCE
    }
}
