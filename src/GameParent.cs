/*
 * Client-side base for game rooms, sitting between the network clients and the game-specific
 * scenes. OnExtensionResponse turns each server message's main and assistant IDs into a method
 * name and invokes the public method of that name, so handlers here and in subclasses are found by
 * name and receive the raw body bytes. Those handlers keep the shared room, desk, user and
 * announcement lists in GlobalClass current and drive the kick, leave-desk and room-switch flows.
 * Connection loss goes through OnConnectionLost, which reconnects either to the game room through
 * ConnectRoom or to the hall; OnConnection then uses bHallConnceting to tell which attempt
 * finished. BChangeDesk, BChangeRoom and BChangeRoomIng carry a desk or room switch across the
 * room login, desk list and join-desk responses, and FixedUpdate pumps both clients' event queues
 * each fixed step.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.Linq;
using System.Text;

/// <summary>
/// Subclasses fill in the empty virtual handlers and the SendReady, LostConnectDeal and
/// ChangeRoomClearSence hooks. Any public method they add whose name matches a message enum member
/// becomes a message handler.
/// </summary>
public class GameParent : CommonParent
{

    /// <summary>
    /// Set to true by both exit buttons in the connection-loss dialogs, just before LostConnectType
    /// is set to 0 and scene 0 is loaded.
    /// </summary>
    public bool IsLostConnect = false;//玩家用户点击退出按钮

    public Dictionary<string, Texture> ExpLevel_Textures;

    // 窗口状态
    public GameInvate GameInvateShow;//游戏邀请窗体
    protected LaBaInvate LaBaInvateShow;//喇叭邀请窗体

    public bool IsFullScrren   ;//喇叭满屏提示

    // 断线重连相关
    protected bool bGameReConnect;
    /// <summary>
    /// Start of the current room reconnect window. OnConnection keeps retrying ConnectRoom once a
    /// second while fewer than 5 seconds have passed since this time.
    /// </summary>
    DateTime ReConnectTime;
    GameObject ReConnectObject;
    // 换桌、换房
    protected bool BChangeDesk = false;
    /// <summary>
    /// Set when the player accepts a jump to a bigger room. While it is set, a lost room connection
    /// reconnects straight to the new room, RoomLoginResult skips the reconnect handling,
    /// RoomDeskInfo sends a quick join and JoinDeskResult requests a scene update.
    /// </summary>
    protected bool BChangeRoom = false;
    protected GameRank gameRank;
    /// <summary>
    /// Centred 428 by 153 rectangle, computed once when the object is created. On a 1280 by 720
    /// screen it starts at x 426, y 284.
    /// </summary>
    protected Rect ExitRect = new Rect(Screen.width / 2 - 214, Screen.height / 2 - 76, 428, 153);

    /// <summary>
    /// True while a hall reconnect is in flight, so that OnConnection treats the next result as the
    /// hall's. ConnectRoom clears it, and so does a successful hall login.
    /// </summary>
    private bool bHallConnceting = false;
    /// <summary>
    /// Raised only while OnConnectionLost calls ConnectRoom for a room switch, so a nested loss
    /// event during that call does not start a second connect.
    /// </summary>
    bool IsBigRoomConnect = false;

    protected GameObject JumpObject;
    protected GameObject Jumping_BG;
    protected GameObject MatchTip;
    protected GameObject MatchTip2;
    /// <summary>
    /// Target of the four SystemMision handlers. It has to be assigned before those messages
    /// arrive, or the forwarding calls throw NullReferenceException.
    /// </summary>
    public GameTask RoomTaskInstance;//玩家游戏任务

    /// <summary>
    /// Set when a server reset arrives during play. NoMoneyQuitRoom then runs the base reset
    /// instead of quitting.
    /// </summary>
    private bool bServerReset;
    protected bool BChangeRoomIng;
    /// <summary>
    /// Room named by the latest match-begin notice. It is either found in RoomList or built as a
    /// placeholder, and GameRoomList replaces it with the refreshed list entry that has the same
    /// RoomID.
    /// </summary>
    private RoomInfo MatchRoom;
    /// <summary>
    /// Records that a match tip is owed because it arrived during play. JumpBigRoom does nothing
    /// while this is set, and MatchTip_isGaming clears it.
    /// </summary>
    protected bool isGamingTip;
    private Hall hall;
    /// <summary>
    /// Once the player cancels the quick desk-change tip, ChangeDesk never opens it again. Nothing
    /// in this class sets the flag back to false.
    /// </summary>
    private bool isclickclose;
    public GameObject NoVIPTip;
    public bool bShowRank;
    public GameObject Match;
    public GameObject Match_BG;
    public GameObject MatchItem;
    public GameObject MatchGrid;
    public Dictionary<int, GameObject> MatchItemlist;
    public GameObject touchcancel2;
    private static Predicate<UserInfo> ul;
    public List<MessageStruct.FriendInfo> OnlineFriends = new List<MessageStruct.FriendInfo>();
    /// <summary>
    /// Stays -1 until the player confirms a kick; SendKickUser then stores the targeted seat here.
    /// </summary>
    public int KickUserDeskIndex = -1;


    /// <summary>
    /// Returns at once when another login took the account. If the room client SmartClient is down
    /// and the player is in Gameing or Waiting, the method either reconnects straight to the room
    /// during a room switch or starts one auto-reconnect. In any other status it shows the
    /// return-to-hall dialog. If SmartClient is still connected, the lost link is taken to be the
    /// hall's and is reopened.
    /// </summary>
    override public void OnConnectionLost()
    {
     if (bAnotherLogin)//另一个玩家登陆 掉线
         {
             return;
         }
        Debug.Log("====bAnotherLogin==="+ bAnotherLogin);
        if (!SmartClient.IsConnected())//第二SmartFox
            {

            // Both Gameing and Waiting count as seated at a desk, so a reconnect is tried. Any
            // other status goes to the hall dialog.
            if (gameStatus == GameStatus.Gameing || gameStatus == GameStatus.Waiting)
                {//在打牌中

                //换桌、换房、自动重连
                if (BChangeRoom || BChangeRoomIng)
                    {
                        // 换桌、换房，直接连接游戏房间
                        if (!IsBigRoomConnect)
                        {
                            IsBigRoomConnect = true;
                            ConnectRoom();
                            Debug.Log("===============ConnectRoom");
                            IsBigRoomConnect = false;
                        }
                    }
                    else
                    {
                        // 自动重连
                        if (bGameReConnect)
                        {
                            // A reconnect window is already running. Returning here stops a
                            // repeated loss event from restarting ReConnectTime or firing another
                            // connect.
                            return;
                        }
                        Debug.Log( "自动重连1");
                        NGUITools.SetActive(chonglianTip1, true);//打开重连界面
                        bGameReConnect = true;
                      GlobalClass.IsStartHeartSend = true;//自动重连

                     LostConnectType = 1; /// 断线重连

                     // Opens the 5 second retry window that the failure branch of OnConnection
                     // measures against.
                     ReConnectTime = System.DateTime.Now;//计算时间差
                       ConnectRoom();//连接服务器
                    }

                }
                else//玩家不在打牌中
                {
                    // 掉线--返回大厅
                    NGUITools.SetActive(chonglianTip3, true);//智能返回大厅
                    // Assigning onClick with = replaces any earlier handler, so showing this tip
                    // again does not stack handlers.
                    UIEventListener.Get(Common.FindChild(chonglianTip3, "tuichuButton")).onClick = delegate(GameObject go)//点击按钮退出
                    {
                        IsLostConnect = true;//断线标志
                        LostConnectType = 0;//-1为强制退出，0为手动退出房间，1为断线，2为切换房间，3为连线失败

                        //======断开房间服务器=======
                        SmartFox Sm = new SmartFox();
                        // The room and hall connections are both torn down before scene 0 loads,
                        // so the hall scene starts without live connections.
                        Sm.DisConnectServer();
                        //==========================

                        if (SmartClient.IsConnected())
                          SmartClient.Disconnect();

                        SmartFox sm = new SmartFox();
                        if (sm.IsConnected)
                        {
                            sm.DisConnectServer();
                        }

                        GlobalClass.IsStartHeartSend = true;
                        GlobalClass.IsRequestHallData = false;//回到大厅重新加载数据
                        Application.LoadLevel(0);

                        NGUITools.SetActive(chonglianTip3, false);
                    };
                }



            }
            else
            {
                SmartFox sm = new SmartFox();
                if(!sm.IsConnected)
                {
                    //===开启大厅线程
                    Debug.Log("大厅开始自动重连--------");
                    // Raised before ConnectServer so that the OnConnection result of this attempt
                    // is routed to the hall branch, not the room branch.
                    bHallConnceting = true;
                     sm.ConnectServer(GlobalClass.HallInfo.lobbyIpAddr, GlobalClass.HallInfo.port);//开始connect，同时开启新线程
                }
            }

    }

    /// <summary>
    /// When isQiangtui is true, it only raises the caller's flag through ref so that the caller can
    /// show its exit dialog; nothing is sent. Otherwise it clears the player's seat data, marks the
    /// player's RoomUsersList entry as seated nowhere, sets IsLeaveDesktop and leaves through
    /// GoBackToHall.
    /// </summary>
    protected void ProcessQuit(ref bool showExitDialog, string senceName, bool isQiangtui)
    {
        if (isQiangtui)
        {
            if (!showExitDialog)
                showExitDialog = true;
        }
        else
        {
            UserLeaveDataClear((int)GlobalClass.CurrentPlayer.DeskIndex,4);//离开桌子
            // Find returns the first user whose NickName equals the current player's, so that
            // entry gets DeskNumber -1.
            UserInfo temp = GlobalClass.RoomUsersList.Find(item => item.NickName == GlobalClass.CurrentPlayer.NickName);
            if (temp != null)
            {
                temp.DeskNumber = -1;
            }
            GlobalClass.IsLeaveDesktop = true;
            GoBackToHall(senceName);
        }
    }

    /// <summary>
    /// 设置连接状态
    /// </summary>
    /// <param name="success"></param>
    override public void OnConnection(bool success, string error)
    {

        // bHallConnceting tells which connect finished: false means a room connect started by
        // ConnectRoom, true means the hall connect started by OnConnectionLost. A successful room
        // connect goes to the base handler, and during an auto-reconnect the hall connection is
        // then closed.
        if (!bHallConnceting)
        {
            if (success)
            {
                base.OnConnection(success, error);
                //连接房间成功
                if (bGameReConnect)
                {
                   SmartFox sm = new SmartFox();
                   sm.DisConnectServer();
                }
            }
            else
            {
                Common.Log("重连失败--------------------");
            
                // Retry or give up. Example: if ReConnectTime is 10:00:00 and a failure comes at
                // 10:00:03, ConnectRoom is invoked again one second later. A failure at 10:00:06
                // opens the retry-or-quit dialog instead.
                if (ReConnectTime.AddSeconds(5) > System.DateTime.Now)
                {
                    // Invoke looks the method up by its string name, so renaming ConnectRoom would
                    // silently stop these retries.
                    Invoke("ConnectRoom", 1);
                    Common.Log("重连失败--------------11111------");
                }
                else
                {
                    Common.Log("重连失败-----2222---------------");
                    MessageBufferStruct msg = new MessageBufferStruct();
                    msg.MsgType = MsgDialogType.Question;
                    NGUITools.SetActive(chonglianTip1, false);
                    NGUITools.SetActive(chonglianTip2, true);
                    // The retry button resets ReConnectTime and LostConnectType before
                    // reconnecting, so the one-second retry loop runs for a fresh 5 seconds.
                    UIEventListener.Get(Common.FindChild(chonglianTip2, "quedingButton")).onClick = delegate(GameObject ob)
                        {
                        NGUITools.SetActive(chonglianTip1, true);
                        ReConnectTime = System.DateTime.Now;
                        LostConnectType = 1; /// 断线重连
                        ConnectRoom();
                        NGUITools.SetActive(chonglianTip2, false);
                    };

                    // The quit button takes the same path as the hall dialog in OnConnectionLost:
                    // both connections are closed, hall data is marked for reload and scene 0 is
                    // loaded.
                    UIEventListener.Get(Common.FindChild(chonglianTip2, "tuichuButton")).onClick = delegate(GameObject ob)
                        {
                        IsLostConnect = true;//断线标志
                        LostConnectType = 0;//-1为强制退出，0为手动退出房间，1为断线，2为切换房间，3为连线失败
                        //====断开游戏服务器=====
                        SmartFox Sm = new SmartFox();
                        Sm.DisConnectServer();
                        NGUITools.SetActive(chonglianTip2, false);

                        //没有连接生成的房间服务器
                        if (SmartClient.IsConnected())
                            SmartClient.Disconnect();

                        SmartFox sm = new SmartFox();
                        if (sm.IsConnected)
                        {
                           
                            sm.DisConnectServer();
                        }

                        GlobalClass.IsStartHeartSend = true;
                        GlobalClass.IsRequestHallData = false;//回到大厅重新加载数据
                         Application.LoadLevel(0);
                    };
                }
            }
        }
        else
        {
            // Hall reconnect finished. When the SmartFox check confirms the connection, the player
            // logs in again with the stored account and password on the hall port.
            if (success)
            {
                SmartFox sm = new SmartFox();
                Debug.Log("大厅登录1");
                if (sm.IsConnected)
                {
                    Debug.Log("大厅登录2");
                    LostConnectType = 0;
                    if (!GlobalClass.iswixinilogin)
                    {
                        //======登录大厅=======
                        sm.LoginIn("203.0.113.10:" + GlobalClass.HallInfo.port, GlobalClass.CurrentPlayer.Account, GlobalClass.CurrentPlayer.Pwd);

                    }
                    else
                    {
                        sm.LoginIn("203.0.113.10:" + GlobalClass.HallInfo.port, GlobalClass.CurrentPlayer.Account, GlobalClass.CurrentPlayer.Pwd);


                        Debug.Log("===LoginInWX===1111111111====");
                    }
                    // Cleared only inside the connected check. If that check fails, the flag stays
                    // set and the next OnConnection is still handled as a hall result.
                    bHallConnceting = false;
                }
            }
            else
            {
                Debug.Log("大厅连接失败---------------");
            }
        }
    }

    /// <summary>
    /// Clears bHallConnceting so that the connect result is handled as the room's. The address and
    /// port come from GlobalClass.CurrentRoomInfo, which must not be null here.
    /// </summary>
    private void ConnectRoom()
    {
        bHallConnceting = false;
        base.ConnectServer(GlobalClass.CurrentRoomInfo.ServiceIP, GlobalClass.CurrentRoomInfo.ServicePort);
    }
    /// <summary>
    /// 返回大厅
    /// </summary>
    public void GoBackToHall(string senceName)
    {
        // With no current room, it loads the "Hall" scene with a hall data reload and ignores
        // senceName.
        if (GlobalClass.CurrentRoomInfo == null)
        {
            GlobalClass.IsRequestHallData = false;
            Application.LoadLevel("Hall");
            return;
        }

        // One-round rooms (Yiquan) leave through BackToHall with LostConnectType 2 and never load
        // senceName. Other rooms set the hall state to desk selection and load the given scene.
        if (GlobalClass.CurrentRoomInfo.Yiquan)
        {
               LostConnectType = 2;
                BackToHall();
            
        }
        else
        {
            GlobalClass.CurrentHallState = CurrentState.DeskSelect;//返回桌子状态
        }

        if (!GlobalClass.CurrentRoomInfo.Yiquan)     
            Application.LoadLevel(senceName);        
    }

    /// <summary>
    /// 余额不足退出房间
    /// </summary>
    public void NoMoneyQuitRoom(string senceName)
    {
        // A reset deferred by Get_ServerReset takes priority over the kick handling below.
        if (bServerReset)//游戏终止
        {
            base.Get_ServerReset(null);
            return;
        }

        // Only KickUserTip 3 or 4 leads to a quit here. KickUserResult sets those values for
        // bResult 2 and 4 and skips its own ProcessQuit call for them.
        if (GlobalClass.KickUserTip == 3 || GlobalClass.KickUserTip == 4)
        {
            bool showExitDialog = false;
            ProcessQuit(ref showExitDialog, senceName, false);
        }
    }

    /// <summary>
    /// 更新玩家数据
    /// </summary>
    /// <param name="play"></param>
    /// <param name="otherPlayer"></param>
    protected void UpdateDeskOtherUserInfo(MessageStruct.PlayerList play, UserInfo otherPlayer)
    {
        // Copies one desk player's wire record onto the UserInfo. A nonzero bBoy becomes true, and
        // virtualMoney is passed through Common.SQChu10 before it is stored.
        otherPlayer.UserID = play.userId;
        otherPlayer.NickName = play.userNick;
        otherPlayer.Sex = Convert.ToBoolean(play.bBoy);
        otherPlayer.WalletMoney = play.money;
        otherPlayer.ShenqiBi = Common.SQChu10(play.virtualMoney);
        otherPlayer.JiangJuan = play.Lottery;
        otherPlayer.IsVIP = play.vipPoint;
        otherPlayer.EscapeCount = play.uCutCount;
        otherPlayer.WinCount = play.uWinCount;
        otherPlayer.LoseCount = play.uLostCount;
        otherPlayer.MidCount = play.uMidCount;
        otherPlayer.Experience = play.experience;
        otherPlayer.LogoName = play.logoID;
    }

    /// <summary>
    /// Overrides the base without calling it. Each fixed step it pumps the SmartClient room queue
    /// and then the SmartFox hall queue.
    /// </summary>
    public override void FixedUpdate()
    {
        SmartClient.ProcessEventQueue();
        SmartFox sm = new SmartFox();
        sm.ProcessEventQueue();
    }

   

    public override void OnExtensionResponse(object data,string type)
    {
        byte[] bs;
        // ReceiveData returns the header bytes and puts the message body in bs; only the body is
        // passed to the handler.
        var bs1 = DataParse.ReceiveData(data, out bs);
      
      
       MessageStruct.NetMessageHead head = DataParse.AnalysisData<MessageStruct.NetMessageHead>(bs1);
        object obj = this;
        Debug.Log("MianID:" + head.bMainID + "____bAssistantID:" + head.bAssistantID);

           
        string methodName = string.Empty;

        // Main IDs 100 and 200 are named through MessageID.AssistantID, 300 through RoomID and 301
        // through DeskID. Any other main ID is a game message and gets a name only when the game
        // is YBMJ; otherwise methodName stays empty.
        if (head.bMainID == 200 || head.bMainID == 100)
        {
            // Enum ToString gives the member name. For a value with no named member it gives the
            // digits, for example "250", which matches no handler method.
            methodName = ((MessageID.AssistantID)head.bAssistantID).ToString();
            DateTime d = System.DateTime.Now;
            Common.Log(d.ToString("yyyy-MM-dd HH:mm:ss fff") + "ybmjroom大厅消息：" + methodName);
        }
        else if (head.bMainID == 300)
        {
            methodName = ((RoomDeskID.RoomID)head.bAssistantID).ToString();
            DateTime d = System.DateTime.Now;
            Common.Log(d.ToString("yyyy-MM-dd HH:mm:ss fff") + "房间消息：" + methodName);
        }
        else if (head.bMainID == 301)
        {
            methodName = ((RoomDeskID.DeskID)head.bAssistantID).ToString();
            DateTime d = System.DateTime.Now;
            Common.Log(d.ToString("yyyy-MM-dd HH:mm:ss fff") + "桌子消息：" + methodName);
        }
        else
        {
            int gameid = GlobalClass.CurrentRoomInfo.GameID;
            if (gameid == GameID.YBMJ)
            {
                methodName = ((YbmjMessageID.ReceiveID)head.bAssistantID).ToString();
            }
            Common.Log(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff") + "游戏消息：" + methodName);
        }

        System.Type type1 = obj.GetType();
        // GetMethod finds only public methods, so a private handler is never reached. If a handler
        // name is overloaded, GetMethod throws AmbiguousMatchException.
        System.Reflection.MethodInfo mi = type1.GetMethod(methodName);
        if (mi != null)
        {
            // An exception inside the handler comes back wrapped in TargetInvocationException.
            mi.Invoke(obj, new object[] { bs });
        }
    }

    /// <summary>
    /// 用户被管理员强制离开房间
    /// </summary>
    /// <param name="message"></param>
    public virtual void UserForceExit(object message)
    {

    }
    /// <summary>
    /// 玩家进入某桌子,通知玩家桌子内已有玩家信息
    /// </summary>
    /// <param name="message"></param>
    public virtual void UserJoin(object message)
    {

    }
    /// <summary>
    /// 用户进入房间
    /// </summary>
    /// <param name="message"></param>
    public override void UserEnterRoom(object message)
    {
        base.UserEnterRoom(message);
    }
    /// <summary>
    /// 用户离开桌子
    /// </summary>
    /// <param name="message"></param>
    public virtual void UserLeave(object message)
    {

    }
    /// <summary>
    /// 玩家 逃跑(断线/掉线/断网/强行退出 非正常状态下退出游戏)
    /// </summary>
    /// <param name="message"></param>
    public virtual void UserCut(object message)
    {

    }
    /// <summary>
    /// 玩家点击准备按钮返回自己开始游戏
    /// </summary>
    /// <param name="message"></param>
    public virtual void UserReady(object message)
    {

    }
    /// <summary>
    /// 玩家重返游戏
    /// </summary>
    /// <param name="message"></param>
    public virtual void UserReCome(object message)
    {

    }
    /// <summary>
    /// 用户离开房间
    /// </summary>
    /// <param name="message"></param>
    public virtual void UserLeaveRoom(object message)
    {
        // Looks the leaving user up in RoomUsersList first and stops if the user is unknown.
        MessageStruct.RoomUserLeft playerInfo = DataParse.AnalysisData<MessageStruct.RoomUserLeft>((byte[])message);

        UserInfo userInfoTemp = GlobalClass.RoomUsersList.Find(item => item.UserID == playerInfo.userID);
        if (userInfoTemp == null)
        {
            return;
        }

        MessageStruct.FriendInfo friend = new MessageStruct.FriendInfo();
        // Only InvalidOperationException is caught here; it is logged and the RoomUsersList
        // removal below still runs.
        try
        {
            if (!GlobalClass.OtherUsersInRoom.Exists(item => item.userId == playerInfo.userID))
            {
                return;
            }
            friend = GlobalClass.OtherUsersInRoom.Find(item => item.userId == playerInfo.userID);
            GlobalClass.OtherUsersInRoom.Remove(friend);
        }
        catch (InvalidOperationException exp)
        {
           Common.Log( exp.Message);
        }
        
        GlobalClass.RoomUsersList.Remove(userInfoTemp);
    }
    /// <summary>
    /// 服务端下传道具类型
    /// </summary>
    /// <param name="message"></param>
    public virtual void UserProp(object message)
    {

    }

    override public void ReceiveChatMessage(object message)//私聊
    {
        // A setting of 2 means private chat is turned off, and the message is dropped before it is
        // parsed.
        int flag = UserPrefs.getInstance().IsAllowChatInSecret;
        if (flag == 2)
        {
            return;
     
        }
        MessageStruct.ChatMessageResult chatMsg = DataParse.AnalysisData<MessageStruct.ChatMessageResult>((byte[])message);

        string fromPlayerName = chatMsg.loginname;//发消息者的登录名
        string messageText = chatMsg.msg;
		
	    string fromPlayerNickName = string.Empty;

        // The login name "admin" is shown as the system administrator. Other senders show their
        // friend nickname if they are found. If not, the sender's own login name is shown.
        if (fromPlayerName.Equals("admin"))
        {
            fromPlayerNickName = "系统管理员";
        }
        else
        {
            fromPlayerNickName = fromPlayerName;
            for (int i = 0; i < GlobalClass.MyFriendList.Count; i++)
            {
                MessageStruct.FriendInfo player = GlobalClass.MyFriendList[i];
                if (fromPlayerName.Equals(player.loginName))
                {
                    fromPlayerNickName = GlobalClass.MyFriendList[i].userNick;
                    break;
                }
            }
        }
        // Long messages keep only their first 200 characters and are then trimmed. For example, a
        // 250-character text whose 200th character is a space ends up shorter than 200.
        if (messageText.Length > 200)
        {
            messageText = messageText.Substring(0, 200).Trim();
        }
        Debug.Log("=====mess==="+ messageText+ "====mess.len=="+messageText.Length);
        PublicChat.AddPrivateChatMessage(fromPlayerNickName, messageText, 1);


    }

    /// <summary>
    /// 游戏大厅广播聊天
    /// </summary>
    /// <param name="message"></param>
    public override void RoomGeneralMsg(object message)
    {
        // Public room chat shows the sender's login name as it is, with no friend-nickname lookup.
        MessageStruct.ChatMessageResult chatMsg = DataParse.AnalysisData<MessageStruct.ChatMessageResult>((byte[])message);

        PublicChat.AddPublicChatMessage(chatMsg.loginname, chatMsg.msg);

    }

    /// <summary>
    /// 获取系统通知
    /// </summary>
    /// <param name="message"></param>
    public override void ReceiveSystemAffiche(object message)
    {
        // The message and url fields are fixed-width strings padded with NUL characters; each loop
        // keeps only the characters before the first NUL. The result goes both to the announcement
        // frame and to the system chat line.
        MessageStruct.Announcement result = DataParse.AnalysisData<MessageStruct.Announcement>((byte[])message);

        Announcement announcement = new Announcement();
        announcement.Id = result.id;
        foreach (char v in result.message.ToCharArray())
        {
            if (v == 0) break;
            announcement.Message += v;
        }
        foreach (char v in result.url.ToCharArray())
        {
            if (v == 0) break;
            announcement.Url += v;
        }
        AnnouncementFrameView.AddNewAnnouncement(announcement);
        PublicChat.AddSystemMessage(announcement.Message);
    }
    /// <summary>
    /// 管理员踢人结果
    /// </summary>
    /// <param name="message"></param>
    public virtual void KickUserResult(object message)
    {
        // The main block runs when station2 is this player's seat and bResult is not 1, meaning
        // the kick went through. It maps bResult to KickUserTip, works out the room scene for the
        // game and quits the desk, except for tips 3 and 4.
        MessageStruct.KickPlayerResult result = DataParse.AnalysisData<MessageStruct.KickPlayerResult>((byte[])message);
        Debug.Log("station2:" + result.station2 + "_____resutl:" + result.bResult);
        if (result.station2 == (byte)GlobalClass.CurrentPlayer.DeskIndex && result.bResult != 1)//1玩家已着手不可踢
        {
            #region 判断踢人玩家有没有发牌

            // Mapping: 0 gives tip 1 and records the kicked user, 2 gives 3, 3 gives 2 and 4 gives
            // 4. Any other value leaves KickUserTip as it was.
            switch (result.bResult)
            {
                case 0://没发牌
                    {
                        // The seat is used as a direct array index, so a station outside UserList
                        // throws IndexOutOfRangeException.
                        UserInfo tempUser = GlobalClass.CurrenDeskInfo.UserList[result.station];
                        if (tempUser != null)
                        {
                            GlobalClass.kickUser = GlobalClass.CurrenDeskInfo.UserList[result.station];
                        }
                        GlobalClass.KickUserTip = 1;
                        break;
                    }
                case 2:
                    {
                        GlobalClass.KickUserTip = 3;
                        break;
                    }
                case 3:
                    {
                        GlobalClass.KickUserTip = 2;
                        break;
                    }
                case 4:
                    { 
                        GlobalClass.KickUserTip = 4;
                        break;
                    }
            }
            #endregion
            string sceneName = string.Empty;
            switch (GlobalClass.CurrentRoomInfo.GameID)
            {
                // The two HongShi games also clear HasSelectedRole. A game ID not listed leaves
                // sceneName empty.
                case GameID.YanBianHongShi:
                    {
                        sceneName = "YanBianHongShiRoom";
                        GlobalClass.CurrentPlayer.HasSelectedRole = false;
                        break;
                    }
                case GameID.JiLinHongShi:
                    {
                        sceneName = "JiLinHongShiRoom";
                        GlobalClass.CurrentPlayer.HasSelectedRole = false;
                        break;
                    }
                case GameID.YBMJ:
                    {
                        sceneName = "YbmjRoom";
                        break;
                    }
                case GameID.DDZ:
                    {
                        sceneName = "DdzRoom";
                        break;
                    }
                case GameID.JLMJ:
                    {
                        sceneName = "JlmjRoom";
                        break;
                    }
                case GameID.DZMJ:
                    {
                        sceneName = "DzmjRoom";
                        break;
                    }
            }

            if (GlobalClass.KickUserTip != 3 && GlobalClass.KickUserTip != 4)
            {
                bool showExitDialog = false;
                ProcessQuit(ref showExitDialog, sceneName, false);
            }
        }
        #region 踢人不成功提示
        // Checked separately from the block above: when station is this player's seat and bResult
        // is 1, the player is told that the kick failed.
        if (result.station == (byte)GlobalClass.CurrentPlayer.DeskIndex && result.bResult == 1)
        {
            MessageBufferStruct msg = new MessageBufferStruct();
            msg.MsgType = MsgDialogType.Infomation;
            msg.Msg = "踢人失败！";
            GlobalClass.MsgBox.AddToBuffer(msg);
        }
        #endregion
    }
    /// <summary>
    /// 系统任务
    /// </summary>
    /// <param name="message"></param>
    public virtual void SystemMision(object message)//系统任务
    {
        // These four handlers pass the raw message on to the matching RoomTaskInstance response
        // method.
        RoomTaskInstance.ResponseRoomConfig(message);
    }
    public void SystemMisionType(object message)//系统任务
    {
        RoomTaskInstance.ResponsePrizeType(message);
    }
    public void SystemMisionCount(object message)//系统任务
    {
        RoomTaskInstance.ResponseGameCount(message);
    }
    public void SystemMisionGameCountLimit(object message)
    {
        Debug.Log("==================SystemMisionGameCountLimit===============");
        RoomTaskInstance.ResponseMissionCount(message);
    }
    /// <summary>
    /// 发送准备
    /// </summary>
    protected virtual void SendReady()
    {

    }
    /// <summary>
    /// 发送游戏桌内聊天
    /// </summary>
    /// <param name="message"></param>
    public override void SendGameChat(string message, string nickname)
    {
        // The nickname is sent in the loginname field, under the desk main ID with the group-chat
        // assistant ID.
        MessageStruct.ChatMessage chatMsg = new MessageStruct.ChatMessage();
        chatMsg.loginname = nickname;
        chatMsg.msg = message;

        Debug.Log("发送游戏公聊-------------：" + message);

        this.SendData<MessageStruct.ChatMessage>(chatMsg,
            (int)RoomDeskID.DeskID.DeskID_ID,
            (int)RoomDeskID.DeskID.桌子群聊请求);
    }
    /// <summary>
    /// 桌内踢人
    /// </summary>
    /// <param name="deskindex"></param>
    public void SendKickUser(short deskindex)
    {
        // Nothing is sent until the player confirms the question box; KickUserDeskIndex is set
        // only inside that callback.
        MessageBufferStruct msg = new MessageBufferStruct();
        msg.MsgType = MsgDialogType.Question;
        msg.Msg = "确定将此人踢出游戏？";
        msg.MsgOKCallback = () =>
        {
            KickUserDeskIndex = deskindex;
            MessageStruct.KickPlayer kickplayer = new MessageStruct.KickPlayer();
            kickplayer.station = deskindex;
            this.SendData<MessageStruct.KickPlayer>(kickplayer, (int)RoomDeskID.DeskID.DeskID_ID,
                (int)RoomDeskID.DeskID.管理员踢人);
        };
        GlobalClass.MsgBox.AddToBuffer(msg);
    }
    /// <summary>
    /// 收到客户端请求房间登录结果
    /// </summary>
    /// <param name="message"></param>
    public void RoomLoginResult(object message)
    {
        SendData(MessageID.FriendList.FriendList_ID,
            MessageID.FriendList.FriendList_Req);

        // resultID 0 means success. Any other value sets LostConnectType 3 and shows the number in
        // the error text.
        MessageStruct.RoomLoginInfo result = DataParse.AnalysisData<MessageStruct.RoomLoginInfo>((byte[])message);
        if (result.resultID == 0)
        {
            SendData(MessageID.FriendList.FriendList_ID,
                MessageID.FriendList.FriendList_Req);

            SendData((int)RoomDeskID.RoomID.RoomID_ID,
            (int)RoomDeskID.RoomID.房间玩家列表请求);


            #region 加入游戏，最后进入房间逻辑

            // During a room switch this only clears the heart flag; the desk join follows when
            // RoomDeskInfo arrives.
            if (BChangeRoom || BChangeRoomIng)
            {
                GlobalClass.IsStartHeartSend = false;
            }
            else
            {
                GlobalClass.IsQiangTuing = false;
                GlobalClass.CurrentRoomInfo.GameID = result.uNameID;//* 发到房间是uNameID,发到大厅是gameid
                GlobalClass.LabaCount = result.labaCount;

                // deskId -1 means the server has no desk to return the player to. The reconnect is
                // dropped and the player leaves through ProcessQuit with the "YbmjRoom" scene.
                if (result.deskId == -1)
                {
                    GlobalClass.IsReconnect = false;//坐到桌子

                    MessageBufferStruct msg = new MessageBufferStruct();
                    msg.MsgType = MsgDialogType.Infomation;

                    NGUITools.SetActive(chonglianTip1, false);
                    
                    Debug.Log("======断线重连失败======");
                    bool showExitDialog = false;
                    GlobalClass.IsStartHeartSend = false;
                    ProcessQuit(ref showExitDialog, "YbmjRoom", false);
                    NGUITools.SetActive(chonglianTip4, false);//隐藏重连3次失败ui 复位
                    
                }
                else
                {

                    // Otherwise the desk is stored in Src_DeskNum, the LostConnectDeal hook runs
                    // and a desk join request is sent to rejoin the game.
                    GlobalClass.IsReconnect = true;
                    GlobalClass.Src_DeskNum = result.deskId;
                    NGUITools.SetActive(chonglianTip1, false);
                    LostConnectDeal();//断线重连
                    SendData((int)RoomDeskID.DeskID.DeskID_ID,
                       (int)RoomDeskID.DeskID.桌子加入请求);//断线 重连 桌号
                    GlobalClass.IsStartHeartSend = false;
                    Debug.Log("======请求断线重连=========1111111111=====");
                }
            }

            #endregion
          
        }
        else
        {
            IsConnectIngAnotherServer = false;
            LostConnectType = 3;//-1为强制退出，0为手动退出房间，1为断线，2为切换房间，3为房间登陆失败
            MessageBufferStruct msg = new MessageBufferStruct();
            msg.MsgType = MsgDialogType.Infomation;
            msg.Msg = "房间登陆失败，未知错误。ErrorType=" + result.resultID;
            GlobalClass.MsgBox.AddToBuffer(msg);
            Debug.Log("======房间登陆失败=========000000000000=====");
        }
    } 

    /// <summary>
    /// 房间里所有房间和桌子列表
    /// </summary>
    /// <param name="message"></param>
    public void RoomDeskInfo(object message)
    {
        Debug.Log("================RoomDeskInfo======================================");
        // The desk list is rebuilt from scratch on every message, so stale desks disappear.
        GlobalClass.RoomDeskList.Clear();
        
        List<MessageStruct.DeskInfo> RoomDeskInfoList = DataParse.ByteListToStructList<MessageStruct.DeskInfo>((byte[])message);
        foreach (var room in RoomDeskInfoList)
        {
            // Every desk gets a UserList of 4 seats, whatever game is running.
            ClientDeskInfo desk = new ClientDeskInfo(4);	////YBMJ的桌子人数为4
            desk.DeskID = room.deskId;
            desk.deskPwd = room.deskPwd;
            desk.moneylimi = room.moenylimi;
            desk.deskStatus = room.deskStatus;
            desk.userCount = room.userCount;
            if (room.isGuiBin == 1)
            {
                desk.guiBin = true;
            }
            else
            {
                desk.guiBin = false;
            }
            if (room.bJiaBei == 1)
            {
                desk.bJiabei = true;
            }
            else
            {
                desk.bJiabei = false;
            }
            string playersInfo = room.deskPlayersInfo;//桌子上的玩家列表
            if (playersInfo.Length > 0)
            {
                // deskPlayersInfo holds "seat,userId,status;" entries ending with a separator,
                // which is cut off before splitting. Example: "0,1001,3;2,1002,1;" gives seat 0
                // ready (status "3") and seat 2 not ready.
                string[] singlePlayersInfo = playersInfo.Substring(0, playersInfo.Length - 1).Split(';');

                foreach (string strSingleUserInfo in singlePlayersInfo)
                {
                    string[] strSingleUser = strSingleUserInfo.Split(',');


                    // int.Parse throws FormatException on a malformed entry. Users not yet in
                    // RoomUsersList are skipped and leave their seat null.
                    UserInfo userInfo = GlobalClass.RoomUsersList.Find(item => item.UserID == int.Parse(strSingleUser[1]));

                    if (userInfo == null)
                    {
                        continue;
                    }
                    userInfo.DeskNumber = room.deskId;
                    userInfo.IsReady = strSingleUser[2] == "3";
                    userInfo.DeskIndex = (DeskPosition)int.Parse(strSingleUser[0]);
                    // The seat number indexes the 4-slot UserList, so seat values must be 0 to 3.
                    desk.UserList[int.Parse(strSingleUser[0])] = userInfo;
                }
            }
            if (GlobalClass.RoomDeskList.Contains(desk))
            {
                GlobalClass.RoomDeskList.Remove(desk);
            }

            GlobalClass.RoomDeskList.Add(desk);
 
        }
        // During a room switch, once the desks are known, a quick join (quickJoin 1) is requested
        // and IsRequestDeskData is set.
        if (BChangeRoom || BChangeRoomIng)
        {
            MessageStruct.JoinDesk msg = new MessageStruct.JoinDesk();
            msg.quickJoin = 1;
            this.SendData<MessageStruct.JoinDesk>(msg, (int)RoomDeskID.DeskID.DeskID_ID,
                (int)RoomDeskID.DeskID.桌子加入请求);

            GlobalClass.IsStartHeartSend = false;
            GlobalClass.IsRequestDeskData = true;
        }
    }
    /// <summary>
    /// 加入桌子结果
    /// </summary>
    /// <param name="message"></param>
    public void JoinDeskResult(object message)
    {
        MessageStruct.JoinGameDeskResult joindeskResult = DataParse.AnalysisData<MessageStruct.JoinGameDeskResult>((byte[])message);
        Common.Log("加入桌子结果：" + joindeskResult.result + "__桌子ID:" + joindeskResult.deskId);
        switch ((RoomDeskID.JoinDeskError)joindeskResult.result)
        {
            case RoomDeskID.JoinDeskError.成功坐下:
                {
                    #region 加入成功，游戏桌子

                    // Find returns null if the desk ID is not in RoomDeskList, and CurrenDeskInfo
                    // then becomes null.
                    ClientDeskInfo temp = GlobalClass.RoomDeskList.Find(item =>
                        item.DeskID == joindeskResult.deskId);

                    GlobalClass.CurrenDeskInfo = temp;
                    // While switching, the seat is reset to Init and a scene update is requested
                    // for the new desk.
                    if (BChangeDesk || BChangeRoom || BChangeRoomIng)
                    {
                        GlobalClass.CurrentPlayer.DeskIndex = DeskPosition.Init;

                        SendData((int)RoomDeskID.DeskID.DeskID_ID,
                (int)RoomDeskID.DeskID.桌子请求更新场景);
                    }
                    break;

                    #endregion
                }
            default:
                {
                    MessageBufferStruct msg = new MessageBufferStruct();
                    msg.MsgType = MsgDialogType.Infomation;
                    // Only the blacklist result sets the box text. Result 53 opens the separate
                    // Tip2 panel with the same-IP text, and the message box is still queued after
                    // it.
                    if (joindeskResult.result == (byte)RoomDeskID.JoinDeskError.黑名单)
                    {
                        msg.Msg = "对不起，本桌有玩家将您加入了黑名单，请选择其它桌就座。";
                    }
               else if (joindeskResult.result == 53)
                    {
                        NGUITools.SetActive(Tip2, true);//同IP不可坐下提示
                        Tip2.animation.Play("creatRoom");
                        Tip2_content.GetComponent<UILabel>().text = "此桌已有相同IP玩家，请选择其他游戏桌！";
                        UIEventListener.Get(Tip2_confirm).onClick = delegate(GameObject go)
                        {
                            Tip2.animation.Play("creatRoom1");//关闭窗口
                        };
                        UIEventListener.Get(TIp2_close).onClick = delegate(GameObject go)
                        {
                            Tip2.animation.Play("creatRoom1");//关闭窗口
                        };
                        

                    }
                     // Confirming the box leaves the desk and returns to the room scene for the
                     // current game. An unlisted game gives an empty scene name.
                     msg.MsgOKCallback = () =>
                {
                    //换桌换房时间到离开桌子
                    bool showExitDialog = false;
                    string sceneName=string.Empty ;
                    switch (GlobalClass.CurrentRoomInfo.GameID)
                    {
                        case GameID.YanBianHongShi:
                            {
                                sceneName = "YanBianHongShiRoom";
                                break;
                            }
                        case GameID.JiLinHongShi:
                            {
                                sceneName = "JiLinHongShiRoom";
                                break;
                            }
                        case GameID.YBMJ:
                            {
                                sceneName = "YbmjRoom";
                                break;
                            }
                        case GameID.DZMJ:
                            {
                                sceneName = "DzmjRoom";
                                break;
                            }
                        case GameID.DDZ:
                            {
                                sceneName = "DdzRoom";
                                break;
                            }
                    }
                    ProcessQuit(ref showExitDialog, sceneName, false);
                };
                GlobalClass.MsgBox.AddToBuffer(msg);
                break;
        }
        }
    }
    /// <summary>
    /// 收到广播聊天
    /// </summary>
    /// <param name="message"></param>
    public override void RoomSpeakerMsg(object message)
    {
        // Room speaker messages and the hall broadcast below both land in the same laba chat list.
        MessageStruct.ChatMessage chatMsg = DataParse.AnalysisData<MessageStruct.ChatMessage>((byte[])message);


        PublicChat.AddLabaMessage(chatMsg.loginname, chatMsg.msg);
        Debug.Log("==RoomSpeakerMsg=====" + chatMsg.msg);

    }
    /// <summary>
    /// 收到喇叭聊天（大厅广播）
    /// </summary>
    /// <param name="message"></param>
    override public void BigLabaMessage(object message)//收到喇叭聊天
    {
        MessageStruct.ChatMessage chatMsg = DataParse.AnalysisData<MessageStruct.ChatMessage>((byte[])message);

        PublicChat.AddLabaMessage(chatMsg.loginname, chatMsg.msg);
        Debug.Log("==BigLabaMessage=====" + chatMsg.msg);
    }
    /// <summary>
    /// 收到任务消息
    /// </summary>
    /// <param name="message"></param>
    override public void CompleatMisssionMessage(object message)//广播任务消息
    {
        // Cuts the content at the first NUL and queues it as type 3 at the end of the scroll list,
        // with the broadcast count set to 1.
        MessageStruct.taskSystemTip tip = DataParse.AnalysisData<MessageStruct.taskSystemTip>((byte[])message);
        ScrollMsgStruct temp = new ScrollMsgStruct();
        StringBuilder messageSB = new StringBuilder(string.Empty);
        string content = tip.Content;
        for (int i = 0; i < content.Length; i++)
        {
            char c = content[i];
            if (c == '\0')
            {
                break;
            }
            else
            {
                messageSB.Append(c);
            }
        }
        Common.Log("content:" + messageSB);
        temp.Type = 3;
        temp.Msg = messageSB.ToString();
        AnnouncementView.iBroadcastCount = 1;
        AnnouncementView.ScrollMsgList.Add(temp);
    }
    /// <summary>
    /// 收到普通信息/系统消息类型
    /// </summary>
    /// <param name="data"></param>
    override public void GetAnnouncement(object data)
    {
        // Each message is trimmed at its first NUL. Type 1 goes to the front of the scroll list
        // and every other type to the end. Example: [type 0 A, type 1 B] added to an empty list
        // gives [B, A]. The broadcast count is set to 3 for each message.
        Debug.Log("收到广播---------------------" + System.DateTime.Now.ToString("yyyy-MM-ss hh:mm:ss"));//测试
        List<MessageStruct.ScrollMessage> scrolllist = DataParse.ByteListToStructList<MessageStruct.ScrollMessage>((byte[])data);
        foreach (var msg in scrolllist)
        {
           
            System.Text.StringBuilder messageSB= new System.Text.StringBuilder ();
            foreach (char b in msg.message.ToCharArray())
            {
                if (b == '\0')
                {
                    break;
                }
                else
                {
                    messageSB.Append(b);
                }
            }
            ScrollMsgStruct temp = new ScrollMsgStruct();
            
            temp.Msg = messageSB.ToString();
            Debug.Log("Message:" + temp.Msg);
            temp.Type = msg.type;
            AnnouncementView.iBroadcastCount = 3;
            if (temp.Type == 1)//系统消息类型0喇叭 1滚动公告
            {
                AnnouncementView.ScrollMsgList.Insert(0, temp);
            }
            else
            {
                AnnouncementView.ScrollMsgList.Add(temp);
            }
        }
    }
    #region 处理通用逻辑
    /// <summary>
    /// 服务器关闭处理
    /// </summary>
    /// <param name="message"></param>
    public override void Get_ServerReset(object message)
    {
    

        // The reset is handled at once only in Waiting. During play it is deferred through
        // bServerReset, which NoMoneyQuitRoom picks up.
        if (gameStatus == GameStatus.Waiting)
        {
            base.Get_ServerReset(message);
        }
        else
        {
            bServerReset = true;
        }
    }
    #endregion
    /// <summary>
    /// 游戏房间列表
    /// </summary>
    /// <param name="message"></param>
    public void GameRoomList(object message)
    {
        // Reply to the room list request sent by MatchBeginNotice. MatchRoom must already be set,
        // because its RoomID is used to find the announced room.
        List<MessageStruct.GameRoomInfo> gameRoomInfoList = DataParse.ByteListToStructList<MessageStruct.GameRoomInfo>((byte[])message);

        MessageStruct.GameRoomInfo nextRoom = gameRoomInfoList.Find(item => item.uRoomID == MatchRoom.RoomID);//寻找跳转房间


        if (gameStatus == GameStatus.Waiting)//若在非打牌状态 打开提示
        {
            MatchTip_isGaming(true);
        }
        else
        {
            isGamingTip = true;
        }

        // If the wallet is below the announced room's limit, only that limit is stored in
        // MatchRoom and RoomList is left as it was.
        if (GlobalClass.CurrentPlayer.WalletMoney < nextRoom.limitMoney)
        {
            MatchRoom.LimitMoney = nextRoom.limitMoney;
            return;
        }
        
        GlobalClass.RoomList.Clear();
        foreach(var room in gameRoomInfoList) 
        {
            Common.Log("房间名称：___" + room.szGameRoomName + "IP：" +
                room.szServiceIP + "___Port：" + room.uServicePort + "___金币限制:" + room.limitMoney);

            RoomInfo temp = new RoomInfo();

            #region  room信息数据
            temp.Coin = room.coin;//房间等级
            temp.GameID = room.uGameID;//游戏ID
            temp.Maxuser = room.maxRoomPlayers;//房间最大玩家数
            temp.RoomID = room.uRoomID;//房間id
            temp.Yiquan = Convert.ToBoolean(room.isOneRound);//是否一圈定胜负
            temp.RoomName = room.szGameRoomName;//房间名称
            temp.ServiceIP = room.szServiceIP;//IP地址
            temp.ServicePort = room.uServicePort;//房间服务端口
            temp.OnlineUser = room.uPeopleCount;//房间在线人数
            temp.ApplyMoney = room.applyMoney;//进入房间报名费
            temp.LimitMoney = room.limitMoney;//最低要求剩余金额数
            temp.Tax = room.serversMoney;//房间服务费
            temp.bMatchRoom = room.bMatchRoom == 1;
            temp.BeginTime = room.beginTime;
            temp.EndTime = room.endTime;
            #endregion
            if (temp.bMatchRoom)
            {
                // Match rooms drop the last five characters of their begin and end times. A string
                // shorter than five characters throws ArgumentOutOfRangeException.
                temp.BeginTime = temp.BeginTime.Substring(0, temp.BeginTime.Length - 5);
                temp.EndTime = temp.EndTime.Substring(0, temp.EndTime.Length - 5);
                if (temp.RoomID == MatchRoom.RoomID)
                {
                    MatchRoom = temp;
                }
            }

            // Replaces an equal entry or appends a new one, then sorts the list, so that
            // JumpBigRoom sees the rooms in sorted order.
            if (!GlobalClass.RoomList.Contains(temp))
            {
                GlobalClass.RoomList.Add(temp);
            }
            else
            {
                GlobalClass.RoomList.Remove(temp);
                GlobalClass.RoomList.Add(temp);
            }
        }
        // MatchRoom now holds the listed entry of the announced room, when the list names it.
        GlobalClass.RoomList.Sort();
    }
    /// <summary>
    /// 断线重连
    /// </summary>
    protected virtual void LostConnectDeal()
    {

    }

    #region 房间切换
    /// <summary>
    /// 快速换桌
    /// </summary>
    protected void ChangeDesk()
    {

        // An offer is made only while waiting, ready, not already switching and not in a one-round
        // match. Occupied seats are counted over the desk's seats, or over 3 for DDZ.
        if (gameStatus == GameStatus.Waiting && !BChangeDesk && GlobalClass.CurrentPlayer.IsReady && !GlobalClass.IsYiQuanSai)
        {
            int userCount = 0;
            int deskUserCount = GlobalClass.CurrenDeskInfo.UserList.Length;
            if (GlobalClass.CurrentRoomInfo.GameID == GameID.DDZ)
            {
                deskUserCount = 3;
            }
            for (int i = 0; i < deskUserCount; i++)
            {
                if (GlobalClass.CurrenDeskInfo.UserList[i] != null)
                {
                    userCount++;
                }
            }
            // A full desk gets no offer. Otherwise the search looks for another desk with
            // deskUserCount-1 players, then one fewer, down to this desk's own count. Example:
            // with 2 of 4 seats taken it looks for 3 players, then 2.
            if (userCount < deskUserCount)
            {
                int beginCount = deskUserCount - 1;
                bool findDesk = false;
                int findDeskIndex = -1;
                for (;beginCount >= userCount;beginCount--)
                {
                    for (int i = 0; i < GlobalClass.RoomDeskList.Count; i++)
                    {
                        // Desks with status 1, the current desk and guiBin desks are skipped, and
                        // the first match in list order wins. Other desks are counted over their
                        // full UserList.
                        if (GlobalClass.RoomDeskList[i].deskStatus != 1 && GlobalClass.RoomDeskList[i].DeskID != GlobalClass.CurrenDeskInfo.DeskID)
                        {
                            int otherDeskUserCount = 0;
                            int j = 0;
                            for (; j < GlobalClass.RoomDeskList[i].UserList.Length; j++)
                            {
                                if (GlobalClass.RoomDeskList[i].UserList[j] != null)
                                {
                                    otherDeskUserCount++;
                                }
                            }
                            if (otherDeskUserCount == beginCount && !GlobalClass.RoomDeskList[i].guiBin)//鬼宾不可换桌
                            {
                                findDesk = true;
                                findDeskIndex = i;
                                break;
                            }
                        }
                    }
                    if (findDesk)
                    {
                        break;
                    }
                }
                if (findDesk && !isclickclose)
                {
                    NGUITools.SetActive(KuaiSuHuanZhuoTip, true);
                    if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                    {
                        KuaiSuHuanZhuoTip.GetComponent<UISprite>().spriteName = "快速换桌提示BG1";
                        Common.FindChild(KuaiSuHuanZhuoTip, "zuonumber").GetComponent<UILabel>().text = string.Empty;
                    }
                    else
                    {
                        // The number shown is the desk's list position plus one, not its DeskID.
                        // Match rooms hide it and use another background sprite.
                        Common.FindChild(KuaiSuHuanZhuoTip, "zuonumber").GetComponent<UILabel>().text = (findDeskIndex + 1).ToString();
                    }
                    Common.FindChild(KuaiSuHuanZhuoTip, "zuousercount").GetComponent<UILabel>().text = beginCount.ToString();
                    UIEventListener.Get(Common.FindChild(KuaiSuHuanZhuoTip, "KuaiSuHuanZhuoButton")).onClick = delegate(GameObject ob)
                        {
                            // Non-VIP players (IsVIP 0 or less) get the animated NoVIPTip and
                            // nothing else happens. VIP players set BChangeDesk, which
                            // JoinDeskResult checks.
                            if (GlobalClass.CurrentPlayer.IsVIP <= 0)//非VIP不可换桌
                            {
                                NGUITools.SetActive(NoVIPTip, true);
                                NoVIPTip.GetComponent<TweenPosition>().ResetToBeginning();
                                NoVIPTip.GetComponent<TweenAlpha>().ResetToBeginning();
                                NoVIPTip.GetComponent<TweenPosition>().Play();
                                NoVIPTip.GetComponent<TweenAlpha>().Play();
                            }
                            else
                            {
                                BChangeDesk = true;
                                CloseHelp();
                                NGUITools.SetActive(KuaiSuHuanZhuoTip, false);
                            }
                        };
                    UIEventListener.Get(Common.FindChild(KuaiSuHuanZhuoTip, "cancel")).onClick = delegate(GameObject ob)
                        {
                            NGUITools.SetActive(KuaiSuHuanZhuoTip, false);
                            isclickclose = true;
                        };
                }
                else
                {
                    NGUITools.SetActive(KuaiSuHuanZhuoTip, false);
                }
            }
        }
    }
    /// <summary>
    /// Only normal rooms are checked. Integer division of the win by the room's Coin must reach 30:
    /// with Coin 100, a win of 2500 gives 25 and stops, while 3000 gives 30 and goes on. A pending
    /// match tip also blocks the offer.
    /// </summary>
    protected void JumpBigRoom(int winMoney)
    {
        if (GlobalClass.IsYiQuanSai || GlobalClass.CurrentRoomInfo.bMatchRoom)
            return;
        if (winMoney / GlobalClass.CurrentRoomInfo.Coin < 30)
        {
            return;
        }
        if (isGamingTip)
        {
            return;
        }
        List<RoomInfo> jumproomlist = new List<RoomInfo>();
        // Candidates are normal, non-one-round rooms with a higher Coin whose LimitMoney the
        // wallet covers.
        foreach (RoomInfo room in GlobalClass.RoomList)
        {
            if (room.bMatchRoom)
            {
                continue;
            }
            if (room.Yiquan)
            {
                continue;
            }
            if (room.Coin <= GlobalClass.CurrentRoomInfo.Coin)
            {
                continue;
            }
            if (GlobalClass.CurrentPlayer.WalletMoney >= room.LimitMoney)
            {
                jumproomlist.Add(room);
            }
        }
        if (jumproomlist.Count > 0)
        {
            JumpObject = Instantiate(Resources.Load("MaJiang/spare1/jump_button_UI")) as GameObject;
            // Looked up by name after the prefab is created, so the instance must contain a
            // "Jump_close_btn" object.
            GameObject closebutton = GameObject.Find("Jump_close_btn");
            JumpObject.GetComponent<ButtonAction>().OnClicked = () =>
                {
                    // Confirming logs out of the room, clears the room lists, sets BChangeRoom and
                    // picks the last candidate in RoomList order. A later OnConnectionLost during
                    // Gameing or Waiting then connects to that room.
                    SmartClient.Logout();
                    SmartClient.Disconnect();
                    GlobalClass.RoomUsersList.Clear();
                    GlobalClass.RoomDeskList.Clear();
                    GlobalClass.OtherUsersInRoom.Clear();
                    GlobalClass.IsRequestDeskData = false;
                    LostConnectType = 2;//-1为强制退出，0为手动退出房间，1为断线，2为切换房间
                    BChangeRoom = true;
                    GlobalClass.IsStartHeartSend = true;
                    GlobalClass.CurrentRoomInfo = jumproomlist[jumproomlist.Count - 1];
                    Destroy(JumpObject);
                    if (RoomTaskInstance.Mission_Button != null)
                    {
                        Destroy(RoomTaskInstance.Mission_Button);
                    }
                    if (RoomTaskInstance.Mission_Content != null)
                    {
                        Destroy(RoomTaskInstance.Mission_Content);
                    }
                    ChangeRoomClearSence();

                };
            closebutton.GetComponent<ButtonAction>().OnClicked = () =>
                {
                    Destroy(JumpObject);
                };
        }
    }
    protected virtual void ChangeRoomClearSence()
    {

    }
    /// <summary>
    /// 大奖赛发放奖杯开始通知
    /// </summary>
    /// <param name="message"></param>
    public override void MatchBeginNotice(object message)
    {
        // Ignored inside a match room. A room already in RoomList gets its tip now or after the
        // game. An unknown room gets a placeholder, and a room list request goes to the hall,
        // whose answer GameRoomList handles.
        if (GlobalClass.CurrentRoomInfo.bMatchRoom)
            return;
        MessageStruct.MatchBeginNotcie nb = DataParse.AnalysisData<MessageStruct.MatchBeginNotcie>((byte[])message);
        MatchRoom = GlobalClass.RoomList.Find(item => item.RoomID == nb.roomid);
        if (MatchRoom == null)
        {
            MatchRoom = new RoomInfo();
            MatchRoom.RoomID = nb.roomid;
            MatchRoom.GameID = nb.gameid;
            MessageStruct.GameList sendgamelist1 = new MessageStruct.GameList();
            sendgamelist1.uGameID = nb.gameid;
            new SmartFox().SendData<MessageStruct.GameList>(sendgamelist1, MessageID.GameList.GameList_ID,
                YunUDPDataID.RequestMessageID.RoomList);//手机端游戏房间请求(游戏11105)
        }
        else
        {
            if (gameStatus == GameStatus.Waiting)//若在非打牌状态 打开提示
            {
                MatchTip_isGaming(true);
            }
            else
            {
                isGamingTip = true;
            }
        }
    }
    /// <summary>
    /// 大奖赛发放提示框
    /// </summary>
    /// <param name="MovePos"></param>
    public void MatchTip_isGaming(bool MovePos)
    {
        // Clears the pending-tip flag first, so that a later JumpBigRoom is no longer blocked.
        isGamingTip = false;
        if (MatchTip == null && GlobalClass.CurrentRoomInfo == null)
        {
            return;
        }

    }
    #endregion
    /// <summary>
    /// Coroutine that waits the given time and then writes the desk title. Jiabei desks show double
    /// the coin. Example: Coin 50, DeskID 4 and jiabei give "贵宾房100金币场-5桌".
    /// </summary>
    public IEnumerator ChangDeskInfo(GameObject ob,float time)
    {
        yield return new WaitForSeconds(time);
        if (GlobalClass.CurrenDeskInfo.bJiabei)
        {
            ob.GetComponent<TextMesh>().text = "贵宾房" + GlobalClass.CurrentRoomInfo.Coin * 2 + "金币场-" + (GlobalClass.CurrenDeskInfo.DeskID + 1) + "桌";
        }
        else
        {
            ob.GetComponent<TextMesh>().text = GlobalClass.CurrentRoomInfo.Coin + "金币场-" + (GlobalClass.CurrenDeskInfo.DeskID + 1) + "桌";
        }
    }
}
