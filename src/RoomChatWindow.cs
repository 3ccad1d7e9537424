using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 聊天窗口
/// </summary>
public class RoomChatWindow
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
                /// Sender name printed on the header line; system messages use a fixed label
                /// instead.
                /// </summary>
                public string name;
                /// <summary>
                /// Formatted by the Add methods as three spaces followed by zero-padded "HH:mm:ss".
                /// </summary>
                public string time;
                public string message;
                /// <summary>
                /// Set by AddChatMessage and AddLabaMessage when the sender is found in
                /// GlobalClass.RoomUsersList with IsVIP above zero; addChat does not branch on it.
                /// </summary>
                public bool IsVIP;

                #endregion

                #region 构造方法 Constructor

                /// <summary>
                /// 默认构造方法
                /// </summary>
                public ChatMessage()
                {
                        // time is not set here; each Add method assigns it after construction.
                        this.type = ChatType.IGNORE;
                        this.name = string.Empty;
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
                        // Only type and message are set, so name stays null and IsVIP stays false.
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
                        // addChat switches on this value to decide whether an entry produces any
                        // text lines.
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

        #region 字段 Fiels

        /// <summary>
        /// 消息列表
        /// </summary>
        private ArrayList messages = new ArrayList();

        /// <summary>
        /// 新消息
        /// </summary>
        public string newMessage = string.Empty;

        /// <summary>
        /// 喇叭消息
        /// </summary>
        private string LabaMessage = string.Empty;

        /// <summary>
        /// 聊天窗口滚动坐标
        /// </summary>
        private Vector2 chatScrollPosition = Vector2.zero;

        /// <summary>
        /// 表情窗口
        /// </summary>
        private Rect FacesWindow = new Rect(732, 550, 265, 161);

        /// <summary>
        /// 聊天窗口x轴坐标系
        /// </summary>
        private int posX;

        /// <summary>
        /// 聊天窗口y轴坐标系
        /// </summary>
        private int posY;

        /// <summary>
        /// 聊天窗口宽度
        /// </summary>
        private int width;

        /// <summary>
        /// 聊天窗口高度
        /// </summary>
        private int height;

        /// <summary>
        /// 交谈样式
        /// </summary>
        private GUIStyle PublicChatStyle;

        /// <summary>
        /// 系统样式
        /// </summary>
        private GUIStyle SystemStyle;

        /// <summary>
        /// VIP玩家名称样式
        /// </summary>
        private GUIStyle VIPNameStyle;

        /// <summary>
        /// 系统消息名称
        /// </summary>
        private GUIStyle SystemNameStyle;

        /// <summary>
        /// 普通玩家名称样式
        /// </summary>
        private GUIStyle NormalNameStyle;

        /// <summary>
        /// 喇叭消息样式
        /// </summary>
        private GUIStyle LabaStyle;

        /// <summary>
        /// 私聊样式
        /// </summary>
        private GUIStyle PrivateChatStyle;

        /// <summary>
        /// 用户进出房间提示样式
        /// </summary>
        private GUIStyle UserEventStyle;

        /// <summary>
        /// 图片样式
        /// </summary>
        private GUIStyle ImageStyle;

        /// <summary>
        /// 关联的父窗口
        /// </summary>
        private CommonParent Form;

        /// <summary>
        /// 显示表情窗口
        /// </summary>
        private bool ShowFacesWindow;

        /// <summary>
        /// 聊天窗口位置数据
        /// </summary>
        private Rect chatWindow;

        /// <summary>
        /// 喇叭窗口数据
        /// </summary>
        private Rect LabaWindowRect;

        /// <summary>
        /// 显示喇叭窗口
        /// </summary>
        public bool ShowLabaWindow;

        public int k;

        private iPhoneKeyboard Keyboard;

        /// <summary>
        /// Remaining byte budget for the speaker text in LabaWindow, computed as 90 minus
        /// Common.GetByteLengthOfString of the text and reset to 90 after a send; once it reaches
        /// zero, the text field's maximum length is frozen at the current length.
        /// </summary>
        private int Count=90;

        #endregion

        #region 构造方法 Constructor

        /// <summary>
        /// 针对父窗体默认构造方法
        /// </summary>
        /// <param name="from">聊天所关联的父窗体</param>
        public RoomChatWindow(CommonParent from)
                : this(0, 0, 100, 100, from)
        {
        }

        /// <summary>
        /// 聊天窗口构造方法
        /// 
        /// </summary>
        /// <param name="x">显示位置x轴坐标系</param>
        /// <param name="y">显示位置y轴坐标系</param>
        /// <param name="width">显示位置宽度</param>
        /// <param name="height">显示位置高度</param>
        /// <param name="from">聊天所关联的父窗体</param>
        public RoomChatWindow(int x, int y, int width, int height, CommonParent from)
        {
                // Position and size are stored, but the shown drawing code lays out nothing with
                // them.
                posX = x;
                posY = y;
                this.width = width;
                this.height = height;

                // Built with zero width and height from the stored position only.
                chatWindow = new Rect(posX, posY, 0, 0);

                // SetStyle reads no instance state, so calling it before Form is assigned is fine.
                SetStyle();
                Form = from;

                // The 176 offset is half of the 352 width, which centres the window horizontally;
                // the position is computed once from the screen size at construction and is not
                // updated if the screen size changes.
                LabaWindowRect = new Rect(Screen.width / 2 - 176, Screen.height / 2 - 188, 352, 276);
        }

        #endregion

        #region 方法 Methods

        /// <summary>
        /// 设置样式
        /// </summary>
        private void SetStyle()
        {
                #region 聊天样式的设置
                //PublicChatStyle
                PublicChatStyle = new GUIStyle();
                // Color takes 0–1 floats, so each byte value is divided by 255, e.g. 50/255 ≈
                // 0.196.
                PublicChatStyle.normal.textColor = new Color(50f / 255f, 70f / 255f, 90f / 255f);
                PublicChatStyle.wordWrap = true;
                PublicChatStyle.alignment = TextAnchor.LowerLeft;
                // 图片放在文字的上方
                PublicChatStyle.imagePosition = ImagePosition.ImageAbove;
                // Every style built here uses font size 12.
                PublicChatStyle.fontSize = 12;
                PublicChatStyle.padding.left = 4;

                //VIPNameStyle
                VIPNameStyle = new GUIStyle();
                // VIP names are drawn in near-pure red (245/255, 0, 0).
                VIPNameStyle.normal.textColor = new Color(245f / 255f, 0f / 255f, 0f / 255f);
                VIPNameStyle.wordWrap = true;
                VIPNameStyle.alignment = TextAnchor.LowerLeft;
                VIPNameStyle.fontSize = 12;
                // Name styles get top padding (2 here, 4 for system names), while the message body
                // styles get none.
                VIPNameStyle.padding.top = 2;
                VIPNameStyle.padding.left = 2;
                //NormalNameStyle
                NormalNameStyle = new GUIStyle();
                // 夏日新绿
                NormalNameStyle.normal.textColor = new Color(0f / 255f, 150f / 255f, 60f / 255f);
                NormalNameStyle.wordWrap = true;
                NormalNameStyle.alignment = TextAnchor.LowerLeft;
                NormalNameStyle.fontSize = 12;
                NormalNameStyle.padding.top = 2;
                NormalNameStyle.padding.left = 2;

                //LabaStyle
                LabaStyle = new GUIStyle();
                // Speaker text is orange (215, 83, 0 on the 0–255 scale).
                LabaStyle.normal.textColor = new Color(215f / 255f, 83f / 255f, 0f / 255f);
                LabaStyle.wordWrap = true;
                LabaStyle.alignment = TextAnchor.LowerLeft;
                LabaStyle.fontSize = 12;

                //SystemNameStyle
                SystemNameStyle = new GUIStyle();
                // 时之沙
                SystemNameStyle.normal.textColor = new Color(22f / 255f, 77f / 255f, 116f / 255f);
                SystemNameStyle.wordWrap = true;
                SystemNameStyle.alignment = TextAnchor.LowerLeft;
                SystemNameStyle.fontSize = 12;
                SystemNameStyle.padding.top = 4;
                SystemNameStyle.padding.left = 2;
                //SystemStyle
                SystemStyle = new GUIStyle();
                // 时之沙
                SystemStyle.normal.textColor = new Color(22f / 255f, 77f / 255f, 116f / 255f);
                SystemStyle.wordWrap = true;
                SystemStyle.alignment = TextAnchor.LowerLeft;
                // 图片放在文字的上方
                SystemStyle.imagePosition = ImagePosition.ImageAbove;
                SystemStyle.fontSize = 12;
                SystemStyle.padding.left = 5;

                //UserEventStyle
                UserEventStyle = new GUIStyle();
                // Join/leave notices are mid gray, which sets them apart from chat text.
                UserEventStyle.normal.textColor = new Color(0.5f, 0.5f, 0.5f);
                UserEventStyle.wordWrap = true;
                UserEventStyle.alignment = TextAnchor.LowerLeft;
                UserEventStyle.fontSize = 12;
                #endregion
                //ImageStyle
                ImageStyle = new GUIStyle();
                // 夏日新绿
                ImageStyle.normal.textColor = new Color(0f / 255f, 150f / 255f, 60f / 255f);
                ImageStyle.wordWrap = true;
                // Unlike the other styles, this one is anchored upper-left, with its image to the
                // left of the text.
                ImageStyle.alignment = TextAnchor.UpperLeft;
                ImageStyle.fontSize = 12;
                // 图片在左边
                ImageStyle.imagePosition = ImagePosition.ImageLeft;
        }

        /// <summary>
        /// 添加系统消息
        /// 
        /// </summary>
        /// <param name="message">将要添加的系统消息</param>
        public void AddSystemMessage(string message)
        {
                // Null or empty system text is dropped without touching the queue.
                if (string.IsNullOrEmpty(message))
                {
                        return;
                }

                // When 10 or more entries are queued, one oldest entry is dropped first; because
                // addChat empties the list on every flush, this only applies when many messages
                // arrive between two Draw calls.
                if (this.messages.Count >= 10)
                {
                        // 超出指定数量移除头一条
                        this.messages.RemoveAt(0);
                }

                // 新建消息类
                RoomChatWindow.ChatMessage msg = new RoomChatWindow.ChatMessage();
                msg.type = RoomChatWindow.ChatMessage.ChatType.SYSTEM;
                string timeStr = "   ";
                // Each component is zero-padded to two digits, e.g. 9:05:07 becomes "   09:05:07"
                // and 14:30:00 becomes "   14:30:00".
                timeStr += DateTime.Now.Hour <= 9 ? "0" + DateTime.Now.Hour.ToString() : DateTime.Now.Hour.ToString();
                timeStr += ":";
                timeStr += DateTime.Now.Minute <= 9 ? "0" + DateTime.Now.Minute.ToString() : DateTime.Now.Minute.ToString();
                timeStr += ":";
                timeStr += DateTime.Now.Second <= 9 ? "0" + DateTime.Now.Second.ToString() : DateTime.Now.Second.ToString();

                msg.time = timeStr;
                // System entries always carry this fixed label as their name.
                msg.name = "【系统消息】";
                // NUL characters are trimmed from both ends and every space is removed, e.g. "a b
                // c\0" becomes "abc".
                msg.message = message.ToString().Trim('\0').Replace(" ", string.Empty);
                //添加消息列表
                this.messages.Add(msg);
                //滚动
                chatScrollPosition.y = 100000;
        }

        /// <summary>
        /// 添加聊天消息
        /// </summary>
        /// <param name="message">聊天消息</param>
        public void AddChatMessage(string name1,string message)
        {
                // Public chat uses a cap of 30: one oldest entry is removed when 30 or more are
                // queued.
                if (this.messages.Count >= 30)
                {
                        // 超出指定数量移除头一条
                        this.messages.RemoveAt(0);
                }
                // name1 must not be null, because calling ToString on a null reference throws.
                string name = name1.ToString();
                // 新建消息类
                RoomChatWindow.ChatMessage msg = new RoomChatWindow.ChatMessage();
                msg.type = RoomChatWindow.ChatMessage.ChatType.PUBLICCHAT;
                string timeStr = "   ";
                timeStr += DateTime.Now.Hour <= 9 ? "0" + DateTime.Now.Hour.ToString() : DateTime.Now.Hour.ToString();
                timeStr += ":";
                timeStr += DateTime.Now.Minute <= 9 ? "0" + DateTime.Now.Minute.ToString() : DateTime.Now.Minute.ToString();
                timeStr += ":";
                timeStr += DateTime.Now.Second <= 9 ? "0" + DateTime.Now.Second.ToString() : DateTime.Now.Second.ToString();
                msg.time = timeStr;
                msg.name = name;

                msg.message = message;
                Debug.Log(name);
                // message must not be null, since its Length is read for the log and the length
                // check below.
                Debug.Log(msg.message + "====添加公聊内容==cm.messag.Length=" + msg.message.Length);
                // Text over 100 characters keeps only the first 100 and is then trimmed, e.g. a
                // 120-character message keeps characters 0–99 minus any leading or trailing
                // whitespace.
                if (msg.message.Length > 100)
                {
                        msg.message = msg.message.Substring(0, 100).Trim();
                }

                // The first room user whose NickName equals the sender name exactly decides the
                // VIP flag; no match leaves IsVIP false.
                UserInfo _user = GlobalClass.RoomUsersList.Find(item => item.NickName.Equals(name));
                if(_user!=null && _user.IsVIP>0){
                        msg.IsVIP=true;
                }
                // Unlike AddSystemMessage, this does not move the scroll position.
                this.messages.Add(msg);
        }

        /// <summary>
        /// 添加喇叭消息
        /// </summary>
        /// <param name="message"></param>
        public void AddLabaMessage(string name,string message)
        {
                // Same cap of 30 as public chat, removing one oldest entry.
                if (this.messages.Count >= 30)
                {
                        // 超出指定数量移除头一条
                        this.messages.RemoveAt(0);
                }

                // 新建消息类
                RoomChatWindow.ChatMessage msg = new RoomChatWindow.ChatMessage();
                msg.type = RoomChatWindow.ChatMessage.ChatType.LABA;

                msg.name = name;
                string timeStr = "   ";
                timeStr += DateTime.Now.Hour <= 9 ? "0" + DateTime.Now.Hour.ToString() : DateTime.Now.Hour.ToString();
                timeStr += ":";
                timeStr += DateTime.Now.Minute <= 9 ? "0" + DateTime.Now.Minute.ToString() : DateTime.Now.Minute.ToString();
                timeStr += ":";
                timeStr += DateTime.Now.Second <= 9 ? "0" + DateTime.Now.Second.ToString() : DateTime.Now.Second.ToString();
                msg.time = timeStr;
                msg.message = message;
                Debug.Log(msg.message + "====添加喇叭消息==cm.messag.Length=" + msg.message.Length);
                // The test is >= 100, so an exactly 100-character message also passes through
                // Substring and Trim, which only strips its surrounding whitespace.
                if (msg.message.Length >= 100)
                {
                        msg.message = msg.message.Substring(0, 100).Trim();
                }
                // Same exact-nickname VIP lookup as AddChatMessage; a missing user leaves IsVIP
                // false.
                UserInfo _user = GlobalClass.RoomUsersList.Find(item => item.NickName.Equals(name));
                if(_user!=null){
                        if(_user.IsVIP>0){
                                msg.IsVIP=true;
                        }
                }
                this.messages.Add(msg);
        }

        /// <summary>
        /// 添加玩家加入消息
        /// </summary>
        /// <param name="message"></param>
        public void AddPlayerJoinMessage(string message)
        {
        }

        /// <summary>
        /// 添加玩家离开消息
        /// </summary>
        /// <param name="message"></param>
        public void AddPlayerLeftMessage(string message)
        {
        }

        /// <summary>
        /// 绘制聊天窗口的入口
        /// </summary>
        public void Draw()
        {
            
                // Moves any queued entries into the chat area before input is handled.
                addChat();
                // ShowChatWindow calls addChat again, and that second call finds the list already
                // cleared.
                ShowChatWindow(0);
                // A pending message box forces the IMGUI speaker window flag off.
                if (GlobalClass.MsgBox.MessageCount > 0)
                {
                        ShowLabaWindow = false;
                }
                // The speaker send path runs only while the form's LaBa GameObject is active in
                // the hierarchy.
                if (Form.LaBa.activeInHierarchy)
                {
                        // BlabaCent is a send request raised on the form, and every branch below
                        // resets it. The text sent is whatever LabaMessage held from the previous
                        // call, because the input is re-read only after this block.
                        if (Form.BlabaCent)
                        {
                                // With no speaker uses left, the pending text is discarded and
                                // nothing is sent.
                                if (GlobalClass.LabaCount <= 0)
                                {
                                        LabaMessage = string.Empty;
                                        Form.BlabaCent = false;
                                        return;
                                }
                                // Whitespace-only text is not sent and, unlike the branch above,
                                // LabaMessage is left as it is.
                                if (string.IsNullOrEmpty(LabaMessage.Trim()))
                                {
                                        Form.BlabaCent = false;
                                        return;
                                }
                                // A new SmartFox object is created for each send, and the player's
                                // account goes with the text.
                                SmartFox fox = new SmartFox();
                                fox.SendRoomSpeakerMsg(LabaMessage,GlobalClass.CurrentPlayer.Account);
                                // One speaker use is spent for each send call.
                                GlobalClass.LabaCount--;
                                LabaMessage = string.Empty;
                                Form.BlabaCent = false;
                        }
                        string androidSuffix = "【发自安卓手机】";
                        // The text is re-read from the input every call and the fixed suffix is
                        // appended only when the input has content, so a blank input leaves
                        // LabaMessage empty for the emptiness check above.
                        string labaInput = Form.laba_input.GetComponent<UIInput>().value.Trim();
                        // For example, an input of "  hi " becomes "hi" followed by the suffix,
                        // while a blank input yields an empty string.
                        LabaMessage = string.IsNullOrEmpty(labaInput) ? string.Empty : labaInput + androidSuffix;
                        
                        return;
                }
        }

        /// <summary>
        /// 绘制聊天的窗口 
        /// </summary>
        /// <param name="id">聊天窗口id</param>
        private void ShowChatWindow(int id)
        {
                // Flushes queued entries before checking for a send.
                this.addChat();

                // Return key or the NGUI submit flag both send; the input is cleared only after a
                // non-empty send, and the flag is reset either way.
                if ((Event.current.isKey && Event.current.keyCode == KeyCode.Return) || Form.isOnSubmit)
                {
                        // A blank input only resets the submit flag; newMessage is still refreshed
                        // from the widget below.
                        if (string.IsNullOrEmpty(newMessage.Trim()))
                        {
                                Form.isOnSubmit=false;
                                return;
                        }
                        // The sent payload carries the player's account and the trimmed text.
                        MessageStruct.ChatMessage msgChat = new MessageStruct.ChatMessage();
                        msgChat.loginname = GlobalClass.CurrentPlayer.Account;
                        msgChat.msg = newMessage.Trim();
                        Form.SendData(msgChat, 300, 41);
                        // The local copy and the widget are both cleared, so the re-read on the
                        // next line picks up an empty value.
                        newMessage = string.Empty;
                        Form.isOnSubmit=false;
                        Form.CatInput.GetComponent<UIInput>().value=string.Empty;
                }
                // newMessage mirrors the input widget on every call, so the send check above works
                // on the text captured during the previous call.
                newMessage=Form.CatInput.GetComponent<UIInput>().value;
        }

        /// <summary>
        /// 将消息添加进聊天栏的消息集合对象中
        /// </summary>
        public void addChat()
        {
                // Entries are always discarded after this method, whether or not their type
                // produced any lines.
                if (this.messages.Count > 0)
                {
                        for (int i = 0; i < this.messages.Count; i++)
                        {
                                // The cast relies on the list holding only ChatMessage objects,
                                // which all the Add methods guarantee.
                                RoomChatWindow.ChatMessage msg = (ChatMessage)this.messages[i];

                                // SYSTEM, PUBLICCHAT and LABA each write three lines: "name" plus
                                // nine spaces plus the time, the body with NUL characters and
                                // whitespace trimmed, and a blank separator; every other type
                                // writes nothing.
                                switch (msg.GetChatType())
                                {
                                        case ChatMessage.ChatType.SYSTEM:
                                                // For example, a system entry made at 12:03:09
                                                // produces "【系统消息】         " followed by "
                                                // 12:03:09".
                                                Form.ChatArea.GetComponent<UITextList>().Add(msg.name+"         "+msg.time);
                                                Form.ChatArea.GetComponent<UITextList>().Add(msg.message.Trim('\0').Trim());
                                                Form.ChatArea.GetComponent<UITextList>().Add(string.Empty);
                                            break;
                                        case ChatMessage.ChatType.PUBLICCHAT:
                                                Form.ChatArea.GetComponent<UITextList>().Add(msg.name + "         " + msg.time);
                                                Form.ChatArea.GetComponent<UITextList>().Add(msg.message.Trim('\0').Trim());
                                                Form.ChatArea.GetComponent<UITextList>().Add(string.Empty);
                                            break;
                                        case ChatMessage.ChatType.LABA:
                                                Form.ChatArea.GetComponent<UITextList>().Add(msg.name + "         " + msg.time);
                                                Form.ChatArea.GetComponent<UITextList>().Add(msg.message.Trim('\0').Trim());
                                                Form.ChatArea.GetComponent<UITextList>().Add(string.Empty);
                                            break;
                                }
                                
                        }
                }
                //对聊天消息集合对象进行清空 
                this.messages.Clear();
        }

        /// <summary>
        /// 绘制喇叭窗口
        /// </summary>
        /// <param name="id">喇叭窗口id</param>
        private void LabaWindow(int id)
        {
                // IMGUI window callback, so all Rects are relative to the speaker window; closing
                // only clears the public flag.
                if (GUI.Button(new Rect(325, 12, 16, 16), string.Empty, "bt_close"))
                {
                        ShowLabaWindow = false;
                }

                // Form is cast to RoomParent, which throws InvalidCastException if the parent is
                // another type; the shop is opened at 2 and the view then returns to the hall.
                if (GUI.Button(new Rect(145, 59, 35, 19), string.Empty, "bt_buy"))
                {
                        RoomParent pp = (RoomParent)Form;
                        pp.GoToShop(2);
                        pp.BackToHall();
                }

                // Either the send button or a Return key event triggers a send.
                if (GUI.Button(new Rect(146, 233, 74, 27), string.Empty, "bt_send") || (Event.current.isKey && Event.current.keyCode == KeyCode.Return))
                {
                        // With no uses left, the typed text is cleared and nothing is sent.
                        if (GlobalClass.LabaCount <= 0)
                        {
                                LabaMessage = string.Empty;
                                return;
                        }
                        // Empty text returns without sending and without spending a use.
                        if (string.IsNullOrEmpty(LabaMessage))
                        {
                                
                                return;
                        }

                        SmartFox fox = new SmartFox();
                        fox.SendRoomSpeakerMsg(LabaMessage,GlobalClass.CurrentPlayer.Account);
                        GlobalClass.LabaCount--;
                        LabaMessage = string.Empty;
                        // After a successful send the byte budget is restored to 90 and the window
                        // is hidden.
                        Count = 90;
                        ShowLabaWindow = false;                        
                }
                // While budget remains, the field accepts up to 90 characters; at zero or below,
                // its limit is pinned to the current length so nothing more can be typed.
                if(Count>0)
                {
                        LabaMessage = GUI.TextField(new Rect(29, 110, 295, 56), LabaMessage, 90, "LabaMessage");
                }
                else
                {
                        LabaMessage = GUI.TextField(new Rect(29, 110, 295, 56), LabaMessage, LabaMessage.Length, "LabaMessage");
                }
                int CurrentCount = 0;
                if (GUI.changed)
                {
                        // The budget is recomputed only on frames where a GUI control reported a
                        // change.
                        CurrentCount = Common.GetByteLengthOfString(LabaMessage);
                        Count = 90 - CurrentCount;
                        if(Count<0)
                        {
                                // For example, if Count comes out at -3, characters are removed
                                // one at a time from the end, and Count is recomputed after each
                                // removal until it is no longer negative.
                                while(Count<0)
                                {
                                        LabaMessage = LabaMessage.Remove(LabaMessage.Length-1);
                                       CurrentCount = Common.GetByteLengthOfString(LabaMessage);
                                       Count = 90 - CurrentCount;
                                }
                        }
                }
                // Sets the colour for both labels below, then stays in effect for any later GUI
                // content in this pass.
                GUI.contentColor =new Color(0.2352941176470588f,0.5686274509803922f,0.1568627450980392f);
                // First label shows the speaker uses left, the second the remaining byte budget.
                GUI.Label(new Rect(120, 59, 40, 20), GlobalClass.LabaCount.ToString(), "xiaolabaNum");
                GUI.Label(new Rect(104, 82, 40, 20), Count.ToString(), "xiaolabaNum");
                // DragWindow is called last so the buttons and field above get mouse events before
                // the drag handler.
                GUI.DragWindow();
        }

        /// <summary>
        /// 将字符串转转为Unicode编码
        /// </summary>
        /// <param name="srcText">要转换的字符串</param>
        /// <returns>转换后返回的Unicode字符串</returns>
        public string StringToUnicode(string srcText)
        {
                string dst = string.Empty;
                if (!string.IsNullOrEmpty(srcText))
                {
                        for (int i = 0; i < srcText.Length; i++)
                        {
                                // Characters outside the basic plane are written as two escapes,
                                // one per surrogate.
                                dst += "\\u" + ((int) srcText[i]).ToString("x");
                        }
                }
                return dst;
        }

        /// <summary>
        /// 将Unicode编码的内容转换为字符串
        /// </summary>
        /// <param name="str">要转换的unicode字符串</param>
        /// <returns>返回转换后的字符串</returns>
        private string UnicodeToString(string str)
        {
                string outStr = string.Empty;
                if (!string.IsNullOrEmpty(str))
                {
                        str = str.Replace("\\", string.Empty);
                        string[] strlist = str.Replace("\\", "").Split('u');
                        for (int i = 1; i < strlist.Length; i++)
                        {
                                // Each piece must be valid hex; an empty or non-hex piece makes
                                // int.Parse throw FormatException.
                                outStr += (char)int.Parse(strlist[i], System.Globalization.NumberStyles.HexNumber);
                        }

                        return outStr;
                }
                else
                {
                        // Null or empty input returns the four-letter text "null" rather than an
                        // empty string.
                        return "null";
                }
        }

        #endregion

        #region 枚举 Enums

        /// <summary>
        /// Channel values defined separately from ChatMessage.ChatType; the numbers differ, e.g.
        /// LABA is 2 here and 4 there.
        /// </summary>
        private enum ChatEnum
        {
                PUBLIC_CHAT = 0,
                PRIVATE_CHAT = 1,
                LABA=2
        }
        #endregion
}
