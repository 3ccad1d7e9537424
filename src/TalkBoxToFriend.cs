/*
 * Draws a private one-to-one chat dialog with Unity IMGUI and keeps its message history in
 * MessageList. Show runs each frame and draws two windows. The outer box (id 10) shows the
 * selected friend's profile, a blacklist button, a text field and a send button. The scrolling
 * message list (id 60) is placed at a fixed offset from the outer box, so it follows it when
 * dragged. A send first echoes the text into MessageList through AddChatMessage, then sends it
 * through a connected SmartFox object or, failing that, through the parent form's client, and
 * counts it against the form's TipsCount. In admin mode the dialog uses a different background, a
 * shorter box, a taller list and a single confirm button. Closing clears the form's
 * PrivateDialogBox reference.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class TalkBoxToFriend
{
        #region 内部类  Inner Class

        /// <summary>
        /// 消息类
        /// </summary>
        internal class ChatMessage
        {
                #region 属性 Props

                /// <summary>
                /// 消息类型
                /// </summary>
                public ChatType type;
                /// <summary>
                /// Sender name; Chat shows "系统管理员" when it is null or empty.
                /// </summary>
                public string name;
                /// <summary>
                /// Formatted by AddChatMessage as three spaces followed by zero-padded "HH:mm:ss".
                /// </summary>
                public string time;
                public string message;
                /// <summary>
                /// Chooses between the red VIP name style and the normal name style in Chat.
                /// </summary>
                public bool IsVIP;

                #endregion

                #region 构造方法 Constructor

                /// <summary>
                /// 默认构造方法
                /// </summary>
                public ChatMessage()
                {
                        // name and time are not set here; AddChatMessage assigns both.
                        this.type = ChatType.IGNORE;
                        this.message = string.Empty;
                        this.IsVIP = false;
                }

                /// <summary>
                /// 传入消息设置构造方法
                /// </summary>
                /// <param name="type">消息类型</param>
                /// <param name="message">消息内容</param>
                public ChatMessage(ChatType type, string message)
                {
                        // Only type and message are set; IsVIP stays false.
                        this.type = type;
                        this.message = message;
                }

                #endregion

                #region 方法 Methods

                /// <summary>
                /// 获取消息类型
                /// </summary>
                /// <returns>返回消息类型</returns>
                public ChatType GetChatType()
                {
                        return this.type;
                }

                /// <summary>
                /// 获取消息内容
                /// </summary>
                /// <returns>返回消息内容字符串</returns>
                public string GetMessage()
                {
                        return this.message;
                }

                #endregion

                #region 枚举 Enums

                /// <summary>
                /// 消息类型
                /// </summary>
                public enum ChatType
                {
                        /// <summary>
                        /// 默认不产生消息
                        /// </summary>
                        IGNORE = 0,
                        /// <summary>
                        /// 系统消息
                        /// </summary>
                        SYSTEM = 1,
                        /// <summary>
                        /// 公聊消息
                        /// </summary>
                        PUBLICCHAT = 2,
                        /// <summary>
                        /// 私聊消息
                        /// </summary>
                        PRIVATECHAT = 3,
                        /// <summary>
                        /// 喇叭消息
                        /// </summary>
                        LABA = 4,
                        /// <summary>
                        /// 玩家加入消息
                        /// </summary>
                        JOIN = 5,
                        /// <summary>
                        /// 玩家离开消息
                        /// </summary>
                        LEAVE = 6
                }

                #endregion
        }

        #endregion

        #region 公共委托 Delegaes

        /// <summary>
        /// Callback run when the blacklist button is pressed, just before the dialog closes.
        /// </summary>
        public delegate void OnAddToBlackListButtonClick();

        #endregion

        #region 字段 Fiels

        /// <summary>
        /// 交谈样式
        /// </summary>
        private GUIStyle PublicChatStyle;

        /// <summary>
        /// VIP玩家名称样式
        /// </summary>
        private GUIStyle VIPNameStyle;

        /// <summary>
        /// 普通玩家名称样式
        /// </summary>
        private GUIStyle NormalNameStyle;

        /// <summary>
        /// 图片样式
        /// </summary>
        private GUIStyle ImageStyle;

        /// <summary>
        /// 显示表情窗口
        /// </summary>
        private bool ShowFacesWindow;

        /// <summary>
        /// 聊天窗口位置
        /// </summary>
        private Rect ChatWindowRect = new Rect(25f, 300f, 292f, 131f);

        /// <summary>
        /// 聊天窗口的滚动条
        /// </summary>
        private Vector2 ChatScrollPostion = new Vector2(0, 0);

        /// <summary>
        /// 选中的好友
        /// </summary>
        public MessageStruct.FriendInfo SelectedFriendInfo;

        /// <summary>
        /// 父表单
        /// </summary>
        private CommonParent Form;

        /// <summary>
        /// 聊天内容
        /// </summary>
        private string TalkContent = string.Empty;

        /// <summary>
        /// 聊天对话框位置
        /// </summary>
        private Rect TalkBoxWindowRect = new Rect((Screen.width - 335) / 2f, (Screen.height - 361) / 2f, 335, 361);

        /// <summary>
        /// 聊天窗口滚动条
        /// </summary>
        private Vector2 TalkContentScrollPostion = new Vector2(0, 0);

        /// <summary>
        /// 黑名单事件
        /// </summary>
        private OnAddToBlackListButtonClick BtnAddBlackListClick;

        /// <summary>
        /// 聊天消息历史记录
        /// </summary>
        public ArrayList MessageList = new ArrayList();

        /// <summary>
        /// 是否是系统消息
        /// </summary>
        private bool IsAdminMessage = false;

        #endregion

        #region 构造方法 Constructor

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="fi"></param>
        /// <param name="form"></param>
        /// <param name="click"></param>
        public TalkBoxToFriend(MessageStruct.FriendInfo fi, CommonParent form, OnAddToBlackListButtonClick click)
                : this(fi, form, click, false)
        {
                
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="fi"></param>
        /// <param name="form"></param>
        /// <param name="click"></param>
        /// <param name="isAdmin"></param>
        public TalkBoxToFriend(MessageStruct.FriendInfo fi, CommonParent form, OnAddToBlackListButtonClick click,bool isAdmin)
        {
                // The friend record supplies the nick, status, VIP level, game ID and login name
                // used for display and sending.
                SelectedFriendInfo = fi;
                Form = form;
                // May be null; ShowWidow checks for null before invoking it.
                BtnAddBlackListClick = click;
                PublicChatStyle = new GUIStyle();
                PublicChatStyle.normal.textColor = new Color(50f / 255f, 70f / 255f, 90f / 255f);
                PublicChatStyle.wordWrap = true;
                PublicChatStyle.alignment = TextAnchor.LowerLeft;
                PublicChatStyle.fontSize = 12;
                PublicChatStyle.padding.left = 4;
                // This body style has 4 pixels of top padding.
                PublicChatStyle.padding.top=4;
                VIPNameStyle = new GUIStyle();
                VIPNameStyle.normal.textColor = new Color(245f / 255f, 0f / 255f, 0f / 255f);
                VIPNameStyle.wordWrap = true;
                // VIP names anchor upper-left, while normal names anchor lower-left.
                VIPNameStyle.alignment = TextAnchor.UpperLeft;
                VIPNameStyle.fontSize = 12;
                VIPNameStyle.padding.top=4;
                VIPNameStyle.padding.left=2;
                NormalNameStyle = new GUIStyle();
                // Normal names use a green of 30, 130, 90 on the 0–255 scale.
                NormalNameStyle.normal.textColor = new Color(30f / 255f, 130f / 255f, 90f / 255f);
                NormalNameStyle.wordWrap = true;
                NormalNameStyle.alignment = TextAnchor.LowerLeft;
                NormalNameStyle.fontSize = 12;
                NormalNameStyle.padding.top=4;
                NormalNameStyle.padding.left=2;
                
                ImageStyle = new GUIStyle();
                ImageStyle.normal.textColor = new Color(0f / 255f, 150f / 255f, 60f / 255f);
                ImageStyle.wordWrap = true;
                ImageStyle.alignment = TextAnchor.UpperLeft;
                ImageStyle.fontSize = 12;
                ImageStyle.imagePosition = ImagePosition.ImageLeft;
                // Stored because Show, ShowWidow and Chat all branch on it.
                IsAdminMessage = isAdmin;
                if (isAdmin)
                {
                    // For example, the outer box shrinks from 361 to 278 pixels high.
                    this.TalkBoxWindowRect.height -= 83;
                    // The message list grows from 131 to 151 pixels high.
                    this.ChatWindowRect.height += 20;
                }
        }

        #endregion

        #region 方法 Methods

        /// <summary>
        /// 显示对话框
        /// </summary>
        public void Show()
        {
                // Background skin for the outer box, switched for admin messages.
                string style = "friend_TalkBoxBG";
                if (IsAdminMessage) { style = "message_admin_bg"; }
                // The rect is passed by ref so the helper can adjust it before the window is
                // drawn.
                UICommon.WindowAbs(ref TalkBoxWindowRect);
                // GUI.Window returns the dragged rect, and storing it back keeps drag moves across
                // frames.
                TalkBoxWindowRect = GUI.Window(10, TalkBoxWindowRect, ShowWidow,string.Empty,style);
                GUI.BringWindowToFront(10);
                // The list sits 185 pixels below the box top normally and 58 in admin mode, always
                // 20 pixels in from the left edge.
                int poy = 185;
                if (IsAdminMessage) { poy = 58; }
                // The list's position is rebuilt from the outer box every frame, so only its
                // stored width and height carry over.
                ChatWindowRect = GUI.Window(60, new Rect(TalkBoxWindowRect.x+20, TalkBoxWindowRect.y+poy, ChatWindowRect.width, ChatWindowRect.height), Chat, string.Empty,GUIStyle.none);
                // Raised after window 10 so the list draws above the box.
                GUI.BringWindowToFront(60);
        }

        /// <summary>
        /// 显示聊天窗口
        /// </summary>
        /// <param name="id"></param>
        public void ShowWidow(int id)
        {
                // Closing returns at once, so nothing else in the box is drawn this frame.
                if (GUI.Button(new Rect(306, 12, 16, 16), string.Empty, "bt_close"))
                {
                        CloseTalkBox();
                        return;
                }
                if (!IsAdminMessage)
                {
                    // Nothing else is drawn, including the drag handle, until the last fetched
                    // profile belongs to the selected friend.
                    if (!GlobalClass.LastViewFriendDetail.HasValue || GlobalClass.LastViewFriendDetail.Value.dwUserID != SelectedFriendInfo.userId)
                    {
                        return;
                    }
                
                    // A copy of the fetched profile, used for age and city.
                    MessageStruct.GetUserInfoResult _data = GlobalClass.LastViewFriendDetail.Value;
                
                    GUI.contentColor = Color.white;
                
                    GUI.Label(new Rect(23,57,80,100), GlobalClass.LastFriendLogo);
                    if (SelectedFriendInfo.isVip > 0)
                    {
                        string vipStyle="";
                        // isVip 1 maps to "lanzuan", 2 to "hongzuan", and any other positive value
                        // to "huangguan".
                        vipStyle = SelectedFriendInfo.isVip == 1 ? "lanzuan" : SelectedFriendInfo.isVip == 2 ? "hongzuan" : "huangguan";
                        GUI.Label(new Rect(109, 65, 16, 16), string.Empty, vipStyle);
                    }
                    // Status 1 counts as online; any other value takes the offline branch.
                    String gameName;
                        // 在线
                        if (SelectedFriendInfo.status == 1)
                        {
                                if (SelectedFriendInfo.isVip > 0)
                                {
                                        // Online VIP nicks are red, then the colour is set back to
                                        // black.
                                        GUI.contentColor = Color.red;
                                        GUI.Label(new Rect(125, 59, 100, 25), SelectedFriendInfo.userNick);
                                        GUI.contentColor = Color.black;
                                }
                                else
                                {
                                        GUI.contentColor = new Color(0.11764706f, 0.50980395f, 0.3529412f, 1);
                                        GUI.Label(new Rect(125, 59, 100, 25), SelectedFriendInfo.userNick);
                                }
                                // Game name text is drawn in this blue.
                                GUI.contentColor = new Color(0.22f, 0.5f, 0.87f, 1f);

                                // 获取所在的游戏的名称
                                if (SelectedFriendInfo.GameID > 0)
                                {
                                        gameName = string.Empty;
                                        try
                                        {
                                                // Single throws if no game or more than one game
                                                // matches the ID; the catch logs it and the game
                                                // name stays empty.
                                                gameName = GlobalClass.AllGamesInfo.Single(item => item.ID == SelectedFriendInfo.GameID.ToString()).Name;
                                        }
                                        catch (InvalidOperationException ex)
                                        {
                                                Common.Log(ex.Message);
                                        }
                                        // An empty name is drawn if the lookup failed.
                                        GUI.Label(new Rect(184, 129, 100, 25), gameName);
                                }
                                else
                                {
                                        // A GameID of zero or below shows the lobby text instead
                                        // of a game name.
                                        GUI.Label(new Rect(184, 129, 100, 25), "游戏大厅(闲逛)");
                                }

                        }
                        else
                        {
                                // 不在线
                                GUI.contentColor = Color.gray;
                                GUI.Label(new Rect(124, 59, 100, 25), SelectedFriendInfo.userNick);
                                GUI.contentColor = Color.black;
                        }

                        // bBoy equal to 1 shows "男"; any other value shows "女".
                        GUI.Label(new Rect(158, 76, 20, 25), SelectedFriendInfo.bBoy == 1 ? "男" : "女");
                        GUI.Label(new Rect(230, 76, 20, 25), _data.age.ToString());
                        GUI.Label(new Rect(158, 101, 150, 25), _data.city.Trim());
                        // Ignored while the faces window flag is set; otherwise it runs the
                        // callback, if any, and closes the dialog.
                        if (GUI.Button(new Rect(216, 155, 93, 20), string.Empty, "btn_ToBlackList"))
                        {
                                if (ShowFacesWindow)
                                {
                                        return;
                                }
                                if (BtnAddBlackListClick != null)
                                {
                                        BtnAddBlackListClick();
                                }
                                CloseTalkBox();
                        }
                        GUI.contentColor = Color.white;
                        GUI.Label(new Rect(19, 317, 297, 25), string.Empty, "private_chat_box");

                        // The field is re-bound every frame, so TalkContent always holds the
                        // current text.
                        TalkContent = GUI.TextField(new Rect(23, 317, 263, 25), TalkContent,"private_chat_none");
                        // Either the enter button or a Return KeyDown event sends the text.
                        if (GUI.Button(new Rect(293, 321, 16, 16), string.Empty, "chat_enter") || (Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Return))
                        {
                                // Empty text shows the form's tip instead of sending anything.
                                if (TalkContent.Length <= 0)
                                {
                                        Form.ShowTips();
                                        return;
                                }
                                // Sending is refused once the form's TipsCount reaches 2; each
                                // send increments it and calls Form.CountTips.
                                if (Form.TipsCount >= 2)
                                {
                                        return;
                                }
                                // Echoed locally first, with self set to true so the VIP flag
                                // comes from the current player.
                                this.AddChatMessage(GlobalClass.CurrentPlayer.NickName,TalkContent, true);
                                // The SmartFox connection is preferred; the form's client is used
                                // only if it is not connected, and if neither is connected the
                                // text stays local while the counter still advances.
                                SmartFox fox = new SmartFox();
                                if (fox.IsConnected)
                                {
                                        // The friend's login name is passed as a char array.
                                        fox.SendChatMessage(TalkContent, SelectedFriendInfo.loginName.ToCharArray());
                                }
                                else if (Form != null && Form.SmartClient.IsConnected())
                                {
                                        Form.SendChatMessage(TalkContent, SelectedFriendInfo.loginName.ToCharArray());
                                }
                                TalkContent = string.Empty;
                                Form.TipsCount++;
                                Form.CountTips();
                        }
                
                }
                else
                {
                        // Admin dialogs show only a confirm button, which closes them.
                        if (GUI.Button(new Rect(130, 237, 74, 27), string.Empty, "bt_confirm"))
                        {
                                CloseTalkBox();
                                return;
                        }
                }
                // Reached only by the admin branch and by the normal branch once the profile
                // matches.
                GUI.DragWindow();
        }

        private void Chat(int id)
        {
                GUI.contentColor = Color.white;
                // The list is 130 pixels high normally and 154 in admin mode.
                int Height = 130;
                if (!IsAdminMessage)
                {
                    // The scrollbar background texture at x 270 is loaded from Resources on every
                    // frame.
                    Common.ScrollBackGround(new Rect(270, 0, 23, 129), Resources.Load("Login/images/privately_scroll") as Texture2D);
                }
                else
                {
                    Height = 154;
                }
                // The vertical scrollbar is always shown; the width is fixed at 290.
                TalkContentScrollPostion = GUILayout.BeginScrollView(TalkContentScrollPostion, false, true, GUILayout.Width(290), GUILayout.Height(Height));
                for (int i = 0; i < MessageList.Count; i++)
                {
                        ChatMessage msg = (ChatMessage)MessageList[i];
                        // The header row holds an icon, the sender name and the time.
                        GUILayout.BeginHorizontal(GUILayout.MaxWidth(210));
                        GUILayout.Label(string.Empty, "chat_rentou", GUILayout.Width(16), GUILayout.Height(16));
                        if (msg.IsVIP)
                        {
                                // An empty name is shown as "系统管理员".
                                GUILayout.Label(!string.IsNullOrEmpty(msg.name) ? msg.name : "系统管理员", VIPNameStyle);
                        }
                        else
                        {
                                GUILayout.Label(!string.IsNullOrEmpty(msg.name) ? msg.name : "系统管理员", NormalNameStyle);
                        }
                        GUILayout.Label(msg.time, PublicChatStyle);
                        GUILayout.EndHorizontal();
                        // The body row is indented 12 pixels before the message text.
                        GUILayout.BeginHorizontal(GUILayout.Width(260));
                        GUILayout.Label(string.Empty, PublicChatStyle, GUILayout.Width(12));
                        GUILayout.Label(msg.message, PublicChatStyle);
                        GUILayout.EndHorizontal();
                }
                GUILayout.EndScrollView();
                // The form's tip bubble is drawn over the list while IsShowTips is set.
                if (Form.IsShowTips)
                {
                        GUI.Label(new Rect(25, 100, 214, 32), string.Empty, "Dontsendemptypopo");
                }
        }

        /// <summary>
        /// 关闭聊天窗口
        /// </summary>
        private void CloseTalkBox()
        {
                // 清空引用
                Form.PrivateDialogBox = null;
        }

        /// <summary>
        /// 添加聊天消息
        /// </summary>
        /// <param name="message">聊天消息</param>
        public void AddChatMessage(string name, string message, bool self)
        {
                // 新建消息类
                ChatMessage msg = new ChatMessage();
                // Every entry is stored as PUBLICCHAT; Chat draws all entries the same way
                // regardless of type.
                msg.type = ChatMessage.ChatType.PUBLICCHAT;
                string timeStr = "   ";
                // Each component is zero-padded, e.g. 8:04:09 becomes "   08:04:09".
                timeStr += DateTime.Now.Hour <= 9 ? "0" + DateTime.Now.Hour.ToString() : DateTime.Now.Hour.ToString();
                timeStr += ":";
                timeStr += DateTime.Now.Minute <= 9 ? "0" + DateTime.Now.Minute.ToString() : DateTime.Now.Minute.ToString();
                timeStr += ":";
                timeStr += DateTime.Now.Second <= 9 ? "0" + DateTime.Now.Second.ToString() : DateTime.Now.Second.ToString();
                msg.time = timeStr;
                msg.name = name;

                msg.message = message;

                // Own messages take the VIP flag from the current player; all others take it from
                // the selected friend.
                if (self)
                {
                        if (GlobalClass.CurrentPlayer.IsVIP > 0)
                        {
                                msg.IsVIP = true;
                        }
                }
                else
                {
                        if (SelectedFriendInfo.isVip > 0)
                        {
                                msg.IsVIP = true;
                        }
                }

                // The history has no size cap here.
                this.MessageList.Add(msg);
                // An oversized offset scrolls the list to the bottom, since the scroll view clamps
                // it to the content height.
                TalkContentScrollPostion.y = 1000000;
        }
        #endregion
}
