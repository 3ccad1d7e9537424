/*
 * Base Unity component for the game's screens that talks to the game server through a SmartFox
 * client and keeps the shared lobby, room, desk and friend state in GlobalClass up to date. The
 * constructor binds the client's static events to this instance's virtual handlers, and
 * FixedUpdate pumps the client's event queue so those handlers run. Each outgoing request becomes
 * a 20-byte header followed by a struct payload, Base64-encoded and sent as an extension message.
 * Incoming extension messages are split the same way and routed by reflection to the public method
 * named after the message's enum id. Background threads run the heartbeat and the match countdown.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using SmartFoxClientAPI;
using cn.sharesdk.unity3d;

/// <summary>
/// Handlers are found with GetType().GetMethod, so a public method on a subclass that is named
/// after a message id receives that message just as the ones declared here do. Every handler takes
/// one object argument, which is the payload byte array.
/// </summary>
public class CommonParent : MonoBehaviour
{
    #region 游戏界面元素

    public GameStatus gameStatus;

    public PublicGameChat PublicChat;
    public GUISkin ChatSkin;
    public int TheTime;
    public int index;
    /// <summary>
    /// Client used for every send, login and disconnect in this class; it is set once in the
    /// constructor from SmartFox.Connection.
    /// </summary>
    public SmartFoxClient SmartClient;
    /// <summary>
    /// Reason for the last connection loss, stored by ReConnectServer as an InternetLoseType value.
    /// OnConnection treats any non-zero value as a reconnect and logs in again. LobbyLoginSuccess
    /// and BackToHall reset it to DefaultLose once they have handled it.
    /// </summary>
    protected byte LostConnectType;
    public TalkBoxToFriend PrivateDialogBox;
    /// <summary>
    /// True from the start of ReConnectServer until the probe fails, a connection attempt fails in
    /// OnConnection, or LobbyLoginSuccess runs.
    /// </summary>
    protected bool IsConnectIngAnotherServer = false;
    /// <summary>
    /// Port of the last server passed to ConnectServer or ReConnectServer. A value of 0 means none
    /// is known yet, and ReconectServer then does nothing. ReLoginServer also builds its login zone
    /// string from this port.
    /// </summary>
    protected int ReConnectPort = 0;
	
	public GUISkin PublicSkin;
    public ShowRightItems RightItems;

    //===================
    //游戏界面的各种按钮组件元素============
    protected bool bAnotherLogin;

    public GameObject Login; //账号
    public GameObject nickname;//昵称
    public GameObject money; //钱
    public GameObject shenqibi; //神气币
    public GameObject VIP; //VIP

    public GameObject AreaLabel;
    public GameObject CatInput;

    public GameObject ChatArea;
    public GameObject ChatArea_Game;
    public GameObject laba_input; //小喇叭输入框
    public GameObject LaBa;  //小喇叭按钮
    public bool isOnSubmit;//正在发送中
    public bool BlabaWindow;//打开界面了吗

    public bool BlabaCent;//超过内容了吗

    public GameObject touxiang;//头像

    public GameObject MyPlayInfo;
    public bool BMyInfoWindow;
    public bool BRoomInfoWindow;
    public GameObject MyuserNIckname;
    public GameObject MyuserAccount;
    public GameObject Myvip_endtime;//vip时间

    public GameObject level_lable;//等级
    public GameObject Mydengji_Lable;//邓基
    public GameObject sheng_lable;//成败负
    public GameObject ping_lable;
    public GameObject fu_lable;
    public GameObject shenglv_lable;//胜率
    public GameObject qiangtui_lable;//强退
    public GameObject jinbi_count;//个人信息显示的数值
    public GameObject shenqibi_count;
    public GameObject jiangquan_count;

    public GameObject myinfo_close;

    public GameObject Tip1;//提示界面
    /// <summary>
    /// Tip2 is the one shared notice dialog. Handlers activate it, play "creatRoom" to show it, set
    /// the Tip2_content text, and assign new click handlers to Tip2_confirm and TIp2_close;
    /// "creatRoom1" hides it. Because onClick is assigned rather than added to, the handlers from
    /// the most recent caller replace earlier ones.
    /// </summary>
    public GameObject Tip2;
    public GameObject Tip2_content;
    public GameObject Tip2_confirm;
    public GameObject TIp2_close;
    public bool blevel;

    public GameObject myinfo_head;//头像

    public GameObject jinbipaiBtn;//金币排行
    public GameObject chongzhibtn;//充值按钮
    public GameObject vip_icon;//vip

    public GameObject liwu;
    public bool bliwu;

    public GameObject Loading_Sprite;
    public GameObject jinbi_button;
    public GameObject shenqibi_button;
    public GameObject jiangquan_button;
	
	public GameObject shezhi;
    public GameObject Setting;
    public GameObject setting_close;
    public GameObject setting_confirme;

    public GameObject setting_jieshouhaoyoumiliao;
    public GameObject setting_jieshoumiliao;
    public GameObject setting_Nojieshoumiliao;
    public GameObject setting_jieshouhaoyouyaoqing;
    public GameObject setting_jieshouyaoqing;
    public GameObject setting_Nojieshouyaoqing;
    public bool BshezhiWindow=false;


    //===================
    public static GameObject sanshiSQ;
    public static GameObject wushiSQ;

    public GameObject myMissionContent_jushu;
    public GameObject myMissionContent_jinbi;
    public GameObject myMissionContent_jiangquan;
    public GameObject myMissionContent;

    public GameObject YaoQing;
    public GameObject YaoQing_BG;
    public GameObject YaoQingItem;
    public GameObject YaoQingGrid;
    public Dictionary<int, GameObject> YaoQingItemlist;

    public GameObject touchcancel1;
    public GameObject KuaiSuHuanZhuoTip;
    public GameObject QiangTuiTip;

    public GameObject chonglianTip1;
    public GameObject chonglianTip2;
    public GameObject chonglianTip3;
    public GameObject chonglianTip4;
	
    public GameObject fangzhulikai;

    /// <summary>
    /// Nicknames in money-rank order; MoneyRank replaces this with a new list on each reply.
    /// </summary>
    public static List<string> paihangname = new List<string>();//排行名单
    public static List<string> daojuname = new List<string>();

    public GameObject lliaotianjiluBtn;
    public GameObject liaotianjiluicon;
    public bool ToBlink;
    public ShareSDK ssdk;
    public GameObject fenxiangTip;
    public GameObject fuwufei;
    public GameObject MainClose;
    public GameObject CloseTip;
    public bool IsShowTips;
    public int TipsCount;
    #endregion

    /// <summary>
    /// Server address exactly as given to ConnectServer or ReConnectServer, before any host lookup.
    /// An empty value means no server is remembered.
    /// </summary>
    protected string ReConnectIP = string.Empty;
    /// <summary>
    /// Gifts received from friends, appended by ReceivePresent in the order they arrive.
    /// </summary>
    public List<MessageStruct.ReceivedPresent> Present = new List<MessageStruct.ReceivedPresent>();
    public string level1 = "一级";
    public string level2 = "二级";
    public string level3 = "三级";
    public string level4 = "四级";
    public string level5 = "五级";
    public string level6 = "六级";
    public string level7 = "七级";
    public string level8 = "八级";
    public string level9 = "九级";
    public string level10 = "十级";

    /// <summary>
    /// SFSEvent handlers are static delegates, so constructing any CommonParent rebinds all of them
    /// to the newest instance, and earlier instances stop receiving connection, login and extension
    /// events. GlobalClass.MsgBox is likewise replaced with a new MessageDialog on each
    /// construction.
    /// </summary>
    public CommonParent()
    {
        SmartClient = SmartFox.Connection;
        SFSEvent.onConnection = OnConnection;
        SFSEvent.onExtensionResponse = OnExtensionResponse;
        SFSEvent.onRoomListUpdate = OnRoomList;
        SFSEvent.onDebugMessage = OnDebugMessage;
        SFSEvent.onJoinRoom = OnJoinRoom;
        SFSEvent.onUserCountChange = OnUserCountChange;
        SFSEvent.onConnectionLost = OnConnectionLost;
        SFSEvent.onLogin = OnLogin;
        SFSEvent.onLogout = OnLogout;
        GlobalClass.MsgBox = new MessageDialog(100);
    }
	
    #region 一些公用方法
    public static string fenxiang_content = string.Empty;
    public static string fenxiang_ImgUrl = string.Empty;
	public float changeInterval = 0.33f;
	public static string androidbuy_str = string.Empty;

    /// <summary>
    /// 连接服务器
    /// </summary>
    public void ConnectServer(string serverIP, int serverPort)
    {
        Common.Log("连接服务器......" + serverIP + "___" + serverPort);
        // The unresolved address and the port are kept so that ReconectServer can repeat this call
        // later.
        ReConnectIP = serverIP;
        ReConnectPort = serverPort;
        string ip = Common.GetHostByUrl(serverIP);
        // Connect receives the result of Common.GetHostByUrl, not serverIP itself. The outcome is
        // reported later through the onConnection handler, which is OnConnection.
        SmartClient.Connect(ip, serverPort);
    }

    /// <summary>
    /// 用户登陆
    /// </summary>
    /// <param name="userName">用户名</param>
    /// <param name="userPwd">用户密码</param>
    public void LoginIn(string zoneName, string userName, string userPwd)
    {
        // The password passes through DataParse.Encrypt before it is sent; LoginInWX below sends
        // its password unchanged.
        SmartClient.Login(zoneName, userName, DataParse.Encrypt(userPwd));
    }

    public void LoginInWX(string zoneName, string userName, string userPwd)
    {
        SmartClient.Login(zoneName, userName, userPwd);
    }
    /// <summary>
    /// 向服务端发送数据
    /// </summary>
    /// <param name="mainId">发送消息的主ID</param>
    /// <param name="assistantID">发送消息的子ID </param>
    public void SendData(int mainId, int assistantID)
    {
        // A header-only message: uMessageSize is 20 because the header alone is the whole packet.
        // SendHeartData, for example, sends SendData(200, 227) this way.
        byte[] data =
               DataParse.DataPackage<MessageStruct.NetMessageHead>(
                 new MessageStruct.NetMessageHead()
                 {
                     uMessageSize = 20,
                     bMainID = mainId,
                     bAssistantID = assistantID
                 }
             );
        {
            string desData128 = Convert.ToBase64String(data);

            // Every outgoing packet is Base64 text, sent as an extension message to the
            // "sfsplatform" extension with no room id and the "str" protocol.
            SmartClient.SendXtMessage("sfsplatform", desData128, null, "str");
        }
    }

    /// <summary>
    /// 向服务端发送数据
    /// </summary>
    /// <param name="mainId">发送消息的主ID</param>
    /// <param name="assistantID">发送消息的子ID </param>
    public void SendData<T>(T t, int mainId, int assistantID)
        where T : struct
    {
        string desData128;
        byte[] sportData = DataParse.DataPackage<T>(t);
        // Frame length is the 20-byte header plus the payload, and the header's uMessageSize
        // carries the same total. Example: a 36-byte struct gives len 56, with bytes 0–19 taken
        // from the header and bytes 20–55 from the payload.
        int len = 20 + sportData.Length;
        byte[] totalData = new byte[len];
        byte[] headData =
            DataParse.DataPackage<MessageStruct.NetMessageHead>(
              new MessageStruct.NetMessageHead()
              {
                  uMessageSize = 20 + sportData.Length,
                  bMainID = mainId,
                  bAssistantID = assistantID
              }
          );
        // Copies both parts into one array; this relies on DataPackage returning at least 20 bytes
        // for NetMessageHead.
        for (int i = 0; i < len; i++)
        {
            if (i < 20)
            {
                totalData[i] = headData[i];
            }
            else
            {
                totalData[i] = sportData[i - 20];
            }
        }

        desData128 = Convert.ToBase64String(totalData);
        SmartClient.SendXtMessage("sfsplatform", desData128, null, "str");
    }

    public void SendData<T>(T t, int mainId, int assistantID, int len)
        where T : struct
    {
        string desData128;
        // The extra len argument is passed to DataParse.DataPackage. The frame length still comes
        // from the array it returns, so the header always matches the bytes actually sent.
        byte[] sportData = DataParse.DataPackage<T>(t, len);
        int length = 20 + sportData.Length;
        byte[] totalData = new byte[length];
        byte[] headData =
            DataParse.DataPackage<MessageStruct.NetMessageHead>(
              new MessageStruct.NetMessageHead()
              {
                  uMessageSize = 20 + sportData.Length,
                  bMainID = mainId,
                  bAssistantID = assistantID
              }
          );
        for (int i = 0; i < length; i++)
        {
            if (i < 20)
            {
                totalData[i] = headData[i];
            }
            else
            {
                totalData[i] = sportData[i - 20];
            }
        }

        desData128 = Convert.ToBase64String(totalData);
        SmartClient.SendXtMessage("sfsplatform", desData128, null, "str");
    }
    /// <summary>
    /// 更新桌子数据
    /// </summary>
    /// <param name="message">桌子的数据消息</param>
    public virtual void UpdateDeskData(object message)
    {
        // While GlobalClass.IsReconnect is set, desk updates are dropped entirely, so RoomDeskList
        // keeps its previous contents until a later update arrives.
        if (GlobalClass.IsReconnect)
        {
            return;
        }

        MessageStruct.DeskInfo deskinfo = DataParse.AnalysisData<MessageStruct.DeskInfo>((byte[])message);

        // Desks that are not already in RoomDeskList are ignored; this handler only updates desks
        // and never adds them.
        if (!GlobalClass.RoomDeskList.Exists(item => item.DeskID == deskinfo.deskId))
        {

            return;
        }
  
        // The desk found here is modified field by field and then stored back by index at the end.
        ClientDeskInfo deksinfo = GlobalClass.RoomDeskList.Find(item => item.DeskID == deskinfo.deskId);
        deksinfo.deskStatus = deskinfo.deskStatus;
        string otherinfo = deskinfo.deskPlayersInfo;
        // The wire flags use 1 for true; any other value becomes false.
        if (deskinfo.isGuiBin == 1)
        {
            deksinfo.guiBin = true;
        }
        else
        {
            deksinfo.guiBin = false;
        }
  
        if (deskinfo.bJiaBei == 1)
        {
            deksinfo.bJiabei = true;
        }
        else
        {
            deksinfo.bJiabei = false;
        }
        deksinfo.deskPwd = deskinfo.deskPwd;
        deksinfo.moneylimi = deskinfo.moenylimi;
        deksinfo.userCount = deskinfo.userCount;
        
        if ((short)GlobalClass.CurrenDeskInfo.DeskID == deskinfo.deskId)
        {
            Common.Log("==============desk message" + otherinfo + "____deskNO:" + deskinfo.deskId);
        }

        if (otherinfo.Length > 0)
        {
            // deskPlayersInfo lists seats as "seat,userId,state" entries joined by ';', followed
            // by one trailing character that is cut off before the split. Example:
            // "0,1001,3;2,1002,1;" gives the entries "0,1001,3" and "2,1002,1".
            string[] d = otherinfo.Substring(0, otherinfo.Length - 1).Split(new char[] { ';' });

            foreach (string i in d)
            {
                string[] ox = i.Split(new char[] { ',' });
                // int.Parse throws on a malformed entry. That ends this update part-way, and the
                // exception is logged by the catch around the reflective call in
                // OnExtensionResponse.
                int userid = int.Parse(ox[1]);
                
                UserInfo us = GlobalClass.RoomUsersList.Find(item => item.UserID == userid);
                MessageStruct.FriendInfo otheruser = GlobalClass.OtherUsersInRoom.Find(item => item.userId == userid);
                // Users who are not in RoomUsersList are skipped, so their seat in UserList keeps
                // whatever it held before.
                if (us == null)
                {
                    continue;
                }
					 
                int deskIndex = int.Parse(ox[0]);
                us.UserState = (PlayerState)int.Parse(ox[2]);
                // Any state other than looking, watching or 0 counts as seated. The user gets this
                // desk number, a ready flag that is true only for USER_ARGEE, and the seat index.
                if (us.UserState != PlayerState.USER_LOOK_STATE && us.UserState != PlayerState.USER_WATCH_GAME && (int)us.UserState != 0)
                {
                    us.DeskNumber = deskinfo.deskId;
                    us.IsReady = us.UserState == PlayerState.USER_ARGEE ? true : false;
                    us.DeskIndex = (DeskPosition)deskIndex;
                    // The desk stores a clone, so later changes to the room-list UserInfo do not
                    // alter the desk's copy.
                    UserInfo nUse = (UserInfo)us.Clone();

                    deksinfo.UserList[deskIndex] = nUse;
                    otheruser.deskid = deskinfo.deskId;

                }
                else
                {
                    // Looking, watching or state 0 frees the seat: the desk number becomes -1, the
                    // seat becomes Init, and UserList at that seat is cleared.
                    us.DeskNumber = -1;
                    otheruser.deskid = -1;
                    us.DeskIndex = DeskPosition.Init;
                    int index = int.Parse(ox[0]);
                    deksinfo.UserList[index] = null;
                }

                // The old entry for this user is removed and the updated one appended. This keeps
                // one entry per user in OtherUsersInRoom but moves that user to the end.
                GlobalClass.OtherUsersInRoom.Remove(GlobalClass.OtherUsersInRoom.Find(item=>item.userId==otheruser.userId));
                GlobalClass.OtherUsersInRoom.Add(otheruser);
            }
        }

        // Indexing by DeskID assumes that desk n is stored at position n of RoomDeskList.
        GlobalClass.RoomDeskList[deksinfo.DeskID] = deksinfo;
    }

    /// <summary>
    /// Single-seat form of UpdateDeskData. The desk flags are copied as there, then one user's seat
    /// is updated from station, userId and userState.
    /// </summary>
    public void UpdateSigleDesk(object message)
    {
        if (GlobalClass.IsReconnect)
        {
            return;
        }
  
        MessageStruct.OnePersonDeskInfo deskinfo = DataParse.AnalysisData<MessageStruct.OnePersonDeskInfo>((byte[])message);

        if (!GlobalClass.RoomDeskList.Exists(item => item.DeskID == deskinfo.deskId))
        {
            return;
        }
      
        ClientDeskInfo deksinfo = GlobalClass.RoomDeskList.Find(item => item.DeskID == deskinfo.deskId);
        deksinfo.deskStatus = deskinfo.deskStatus;

        if (deskinfo.guiBin == 1)
        {
            deksinfo.guiBin = true;
        }
        else
        {
            deksinfo.guiBin = false;
        }
        if (deskinfo.bJiabei == 1)
        {
            deksinfo.bJiabei = true;
        }
        else
        {
            deksinfo.bJiabei = false;
        }
        deksinfo.deskPwd = deskinfo.deskPwd;
        deksinfo.moneylimi = deskinfo.moenylimi;
        deksinfo.userCount = deskinfo.userCount;

        if ((short)GlobalClass.CurrenDeskInfo.DeskID == deskinfo.deskId)
        {
            Debug.Log("UpdateSigleDesk:" + deskinfo.deskStatus + "____deskIndex:" + deskinfo.station + "___state:" + deskinfo.userState + "____deskNo:" + deskinfo.deskId);
        }
 
        // A station of -1 carries no seat change, so processing stops once the desk-level fields
        // are copied.
        if (deskinfo.station.ToString() == "-1")
        {
            return;
        }

        UserInfo user = GlobalClass.RoomUsersList.Find(item => item.UserID == deskinfo.userId);
        if (user == null)
        {
            return;
        }

        MessageStruct.FriendInfo otheruser = GlobalClass.OtherUsersInRoom.Find(item => item.userId == user.UserID);

        user.UserState = (PlayerState)deskinfo.userState;
        if (user.UserState != PlayerState.USER_LOOK_STATE && user.UserState != PlayerState.USER_WATCH_GAME && (int)user.UserState != 0)
        {
            user.DeskNumber = deskinfo.deskId;
            user.IsReady = user.UserState == PlayerState.USER_ARGEE ? true : false;
            user.DeskIndex = (DeskPosition)deskinfo.station;
            UserInfo nUse = (UserInfo)user.Clone();

            deksinfo.UserList[deskinfo.station] = nUse;
            otheruser.deskid = deskinfo.deskId;

        }
        else
        {
            user.DeskNumber = -1;
            otheruser.deskid = -1;
            user.DeskIndex = DeskPosition.Init;
            deksinfo.UserList[deskinfo.station] = null;
        }

        GlobalClass.OtherUsersInRoom.Remove(GlobalClass.OtherUsersInRoom.Find(item => item.userId == otheruser.userId));
        // The current player's entry goes back to the front of OtherUsersInRoom. Anyone else is
        // placed by SortSingle with isSingle set to true, which puts VIPs near the front.
        if (otheruser.userId == GlobalClass.CurrentPlayer.UserID)
        {
            GlobalClass.OtherUsersInRoom.Insert(0, otheruser);
        }
        else
        {
            SortSingle(otheruser, true);
        }
        GlobalClass.RoomDeskList[deksinfo.DeskID] = deksinfo;
    }

    /// <summary>
    /// debug的响应事件
    /// </summary>
    /// <param name="message"></param>
    public void OnDebugMessage(string message)
    {

    }

    /// <summary>
    /// 接收service的消息
    /// </summary>
    /// <param name="data">消息数据</param>
    /// <param name="type">消息类型</param>
    public virtual void OnExtensionResponse(object data, string type)
    {
        // value receives the payload that follows the header; it is the object argument every
        // handler gets.
        byte[] value;
        byte[] reData = DataParse.ReceiveData(data, out value);//消息的前20个字节（包头），所有的消息都包含的东西
        MessageStruct.NetMessageHead netMessage =
         DataParse.AnalysisData<MessageStruct.NetMessageHead>(reData);//解析消息头
        Debug.Log("MianID:" + netMessage.bMainID + "____bAssistantID:" + netMessage.bAssistantID);
        string methodName = string.Empty;

        // The main id selects the enum whose member name is also the handler's name. Lobby and
        // user messages use MessageID.AssistantID, room messages use RoomDeskID.RoomID, and every
        // other main id uses RoomDeskID.DeskID.
        if (netMessage.bMainID == (int)NetMessageEventID.ON_CS_COMMEND_LOBBY ||
            netMessage.bMainID == (int)NetMessageEventID.ON_CS_COMMEND_USER)
        {
            // Casting an id that has no enum member makes ToString return its digits, for example
            // "999". That string matches no method, so the message is dropped silently.
            methodName = ((MessageID.AssistantID)(int)netMessage.bAssistantID).ToString();

            if (netMessage.bAssistantID != (byte)MessageID.AssistantID.ASS_BROADCAST_TALK)
            {
                DateTime t = DateTime.Now;
                Debug.Log(t.ToString("yyyy-MM-dd HH:mm:ss fff") + "大厅消息：" + methodName);
            }
        }
        else if (netMessage.bMainID == (int)NetMessageEventID.ON_CS_COMMEND_ROOM)
        {
            methodName = ((RoomDeskID.RoomID)(int)netMessage.bAssistantID).ToString();
            DateTime t = DateTime.Now;
            Debug.Log(t.ToString("yyyy-MM-dd HH:mm:ss fff") + "房间消息：" + methodName);
        }
        else
        {
            methodName = ((RoomDeskID.DeskID)(int)netMessage.bAssistantID).ToString();

            Debug.Log(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff") + "桌子消息：" + methodName);

        }

        #region 方法调用

        Type peopleType = this.GetType();

        // GetMethod finds public methods of the runtime type, including those declared on
        // subclasses. Private methods such as ReconectServer cannot be reached this way.
        System.Reflection.MethodInfo method = peopleType.GetMethod(methodName);

        if (method != null)
        {
            if (netMessage.bAssistantID != (byte)MessageID.AssistantID.ASS_BROADCAST_TALK)
            {
                string logmsg = BitConverter.ToString(value);//数据转换下
            }
            // An exception thrown inside a handler arrives wrapped in TargetInvocationException
            // and is only logged, so one bad message does not stop later ones from being handled.
            try
            {
                //调用方法
                method.Invoke(this, new object[] { value });
            }

            catch (Exception ex)
            {
                Debug.Log("=ex=====" + ex);
            }
        }
        #endregion
    }

    /// <summary>
    /// 重新连接服务器
    /// </summary>
    public IEnumerator ReConnectServer(string ip, int port, string username, string pwd, byte lostServerType)
    {


        // Marks a reconnect as in progress; the flag is cleared below if the probe fails.
        IsConnectIngAnotherServer = true;
        TcpClient client = null;

        try
        {

            client = new TcpClient();
            // This socket is only a probe; it is never used to send anything.
            client.Connect(ip, port);
        }



        catch
        {

            // On failure the dialog offers only closing the client: both buttons call
            // Common.CloseClient before hiding the dialog.
            IsConnectIngAnotherServer = false;
            NGUITools.SetActive(Tip2, true);
            Tip2.animation.Play("creatRoom");
            Tip2_content.GetComponent<UILabel>().text = "连接服务器失败.........";
            UIEventListener.Get(Tip2_confirm).onClick = go =>
			{
                Common.CloseClient();
                Tip2.animation.Play("creatRoom1");
            };
            UIEventListener.Get(TIp2_close).onClick = go =>
			{
                Common.CloseClient();
                Tip2.animation.Play("creatRoom1");
            };
            yield break;
        }

        finally
        {
            // Runs on both the success and failure paths, and shuts down the probe only if it
            // actually connected.
            if (client != null)
            {
                if (client.Connected)
                {

                    client.Client.Shutdown(SocketShutdown.Both);
                    client.Client.Close();
                    client = null;

                }
            }
        }

        ReConnectIP = ip;
        ReConnectPort = port;
        // LostConnectType is stored before the request is sent, so OnConnection and
        // LobbyLoginSuccess can tell that this was a reconnect.
        LostConnectType = lostServerType;
        // Sent on SmartClient, not on the probe socket.
        SendData(200, 221);
    }

    /// <summary>
    /// 重新连接login服务器
    /// </summary>
    private void ReconectServer()
    {
        // Reconnects only when the client is down and an earlier ConnectServer call left both an
        // address and a non-zero port.
        if (!(SmartClient.IsConnected()) && ReConnectIP != string.Empty && ReConnectPort != 0)
        {
            Common.Log("重新连接服务器.......");
            ConnectServer(ReConnectIP, ReConnectPort);
        }
    }

    /// <summary>
    /// 重新登陆服务器
    /// </summary>
    private void ReLoginServer()
    {
        // Acts only on a live connection. Account logins go through LoginIn, so the stored
        // password is encrypted; otherwise LoginInWX sends openId and wixinpassword unchanged. The
        // zone string is a fixed host prefix, then a colon, then ReConnectPort.
        if (SmartClient.IsConnected())
        {
            Common.Log("重新登陆服务器....."+"GlobalClass.iswixinilogin.."+GlobalClass.iswixinilogin);
            if (!GlobalClass.iswixinilogin)
            {
                LoginIn("203.0.113.10:" + ReConnectPort, GlobalClass.CurrentPlayer.Account, GlobalClass.CurrentPlayer.Pwd);
            }
            else
            {
                LoginInWX("203.0.113.10:" + ReConnectPort, GlobalClass.openId, GlobalClass.wixinpassword);
            }
        }
    }


    /// <summary>
    /// 收到了朋友的好友列表
    /// </summary>
    /// <param name="data"></param>
    public void ReceiveFriendList(object data)
    {
        // An empty list skips the merge, but the online pass below still runs over the existing
        // friends.
        List<MessageStruct.FriendInfo> FriendList = DataParse.ByteListToStructList<MessageStruct.FriendInfo>((byte[])data);
        if (FriendList.Count > 0)
        {
			foreach (MessageStruct.FriendInfo fi in FriendList)
            {
                // Entries in the MyFriend group go to MyFriendList, and entries in every other
                // group go to MyBlackList.
                if (fi.groupid == (int)MessageStruct.FriendGroup.MyFriend)
                {
                    // Contains uses FriendInfo equality. An equal entry that is already present is
                    // replaced by the new one, which moves it to the end before the sort.
                    if (!GlobalClass.MyFriendList.Contains(fi))
                    {

                        GlobalClass.MyFriendList.Add(fi);
                    }
                    else
                    {
                        GlobalClass.MyFriendList.Remove(fi);
                        GlobalClass.MyFriendList.Add(fi);
                    }

                }
                else
                {
                    if (!GlobalClass.MyBlackList.Contains(fi))
                    {

                        GlobalClass.MyBlackList.Add(fi);
                    }
                    else
                    {
                        GlobalClass.MyBlackList.Remove(fi);
                        GlobalClass.MyBlackList.Add(fi);
                    }
                }
            }

            // Sort with no comparer uses FriendInfo's default comparison and throws
            // InvalidOperationException if the type has none.
            GlobalClass.MyFriendList.Sort();
            GlobalClass.MyBlackList.Sort();
        }

        // Every friend marked Online is put into OnlineFriends again, with remove-then-add
        // avoiding duplicates. Friends who are now offline are not taken out here.
        foreach (MessageStruct.FriendInfo fi in GlobalClass.MyFriendList)
        {
            if (fi.status == (int)MessageStruct.OnOffLineState.Online)
            {
                if (GlobalClass.OnlineFriends.Contains(fi))
                {
                    GlobalClass.OnlineFriends.Remove(fi);
                }
                GlobalClass.OnlineFriends.Add(fi);
            }
        }
    }

    /// <summary>
    /// 收到了朋友的详细信息
    /// </summary>
    /// <param name="data"></param>
    public void ReceiveFriendDetailInfo(object data)
    {
        MessageStruct.GetUserInfoResult fdi =
            DataParse.AnalysisData<MessageStruct.GetUserInfoResult>
            ((byte[])data);

        // Stored as the last viewed friend. UserOtherInfo later merges extra fields into it, but
        // only when the user id matches.
        GlobalClass.LastViewFriendDetail = fdi;
        // A bBoy of 1 passes true as GetLogo's third argument; any other value passes false.
        GlobalClass.LastFriendLogo = LogoLoad.GetLogo(fdi.Logo, fdi.dwUserID, fdi.bBoy == 1 ? true : false);
    }

    public void ReceiveFriendToBlackList(object data)
    {
        MessageStruct.AddToBlackListResult result =
            DataParse.AnalysisData<MessageStruct.AddToBlackListResult>
            ((byte[])data);


        // Only result 1 changes the lists; all other results are ignored without a message.
        if (result.result == 1)//成功
        {
            MessageStruct.FriendInfo item;

            item = new MessageStruct.FriendInfo();

            // finally runs even after the lookup throws, so the blacklist always receives item.
            // That is the removed friend, the room user's record, or the blank FriendInfo created
            // above.
            try
            {

                // A friend is moved out of MyFriendList; a player who is not a friend is built
                // from the matching room user instead.
                if (GlobalClass.MyFriendList.Exists(item1 => item1.userId == result.destUserID))
                {
                    //从我的好友列表里把该好友列表删除
                    item = GlobalClass.MyFriendList.Single(itmel => itmel.userId == result.destUserID);
                    GlobalClass.MyFriendList.Remove(item);
                    GlobalClass.MyFriendList.Sort();

                }
                else
                {

                    // Single throws if the user is not in the room list or appears more than once;
                    // the catch below logs it.
                    UserInfo userInfo = GlobalClass.RoomUsersList.Single(itmel => itmel.UserID == result.destUserID);
                    item = new MessageStruct.FriendInfo(userInfo);
                }
            }
            catch (Exception e)
            {
                Common.Log("加入黑名单出错" + e.Message);
            }
            finally
            {
                //把该玩家加入我的黑名单列表
                GlobalClass.MyBlackList.Add(item);
                GlobalClass.MyBlackList.Sort();

            }
        }

    }

    /// <summary>
    /// 删除好友结果
    /// </summary>
    /// <param name="data"></param>
    public void ReceiveDelFriend(object data)
    {
        MessageStruct.DelFriendResult result =
            DataParse.AnalysisData<MessageStruct.DelFriendResult>
            ((byte[])data);

        // On success the user is removed from both friends and online friends. If the user is not
        // a friend, Single throws and the blacklist is tried instead.
        if (result.result == 1)
        {

            try
            {
                //从我的好友列表里把该好友列表删除
                MessageStruct.FriendInfo item = GlobalClass.MyFriendList.Single
                    (itmel => itmel.userId == result.destUserID);
                GlobalClass.MyFriendList.Remove(item);
                GlobalClass.MyFriendList.Sort();
                GlobalClass.OnlineFriends.Remove(GlobalClass.OnlineFriends.Find(item3 => item3.userId == result.destUserID));

            }
            catch (InvalidOperationException e)
            {

                try
                {
                    MessageStruct.FriendInfo item2 = GlobalClass.MyBlackList.Single
                                (itmel => itmel.userId == result.destUserID);
                    //把该玩家从我的黑名单列表中删除
                    GlobalClass.MyBlackList.Remove(item2);
                    GlobalClass.MyBlackList.Sort();
                }
                catch (InvalidOperationException e3)
                {
                    // If the user is in neither list, the exception propagates to
                    // OnExtensionResponse, which logs it. The log line after this block runs only
                    // when the blacklist removal worked.
                    throw e3;
                }

                Common.Log(e.Message);
            }
        }
    }

    /// <summary>
    /// 收到了回复加好友成功的数据
    /// </summary>
    /// <param name="data"></param>
    public void ReceiveAddFriendOK(object data)
    {
        MessageStruct.AddFriendRequestSuccess sf =
            DataParse.AnalysisData<MessageStruct.AddFriendRequestSuccess>
            ((byte[])data);

        // Results 1 to 4 each queue one message box: request sent, friend limit reached, player
        // not found, or blocked by that player. Any other value shows nothing.
        if (sf.result == 1)
        {
            MessageBufferStruct MsgBuffer = new MessageBufferStruct();
            MsgBuffer.Msg = "已经给玩家【" + sf.nickName + "】发送好友申请，\r\n请等候回应。";
            MsgBuffer.MsgType = MsgDialogType.Infomation;
            GlobalClass.MsgBox.AddToBuffer(MsgBuffer);
        }
        else if (sf.result == 2)
        {
            MessageBufferStruct MsgBuffer = new MessageBufferStruct();
            MsgBuffer.Msg = "您的好友数量已达到上限。";
            MsgBuffer.MsgType = MsgDialogType.Alert;
            GlobalClass.MsgBox.AddToBuffer(MsgBuffer);
        }
        else if (sf.result == 3)
        {
            MessageBufferStruct MsgBuffer = new MessageBufferStruct();
            MsgBuffer.Msg = "您要添加的玩家不存在！！";
            MsgBuffer.MsgType = MsgDialogType.Alert;
            GlobalClass.MsgBox.AddToBuffer(MsgBuffer);
        }
        else if (sf.result == 4)
        {
            MessageBufferStruct MsgBuffer = new MessageBufferStruct();
            MsgBuffer.Msg = "您已被对方列为黑名单！";
            MsgBuffer.MsgType = MsgDialogType.Alert;
            GlobalClass.MsgBox.AddToBuffer(MsgBuffer);
        }

    }

    /// <summary>
    /// 收到了好友添加我为好友等的通知
    /// </summary>
    /// <param name="data"></param>
    public void ReceiveAskForYou(object data)
    {
        MessageStruct.FriendUpdateYou fuy =
            DataParse.AnalysisData<MessageStruct.FriendUpdateYou>
            ((byte[])data);

        // A friend request is offered twice, as a queued MsgBox question and in the Tip2 dialog.
        // Accepting or refusing in either one sends SendAnswerFriendRequest.
        if (fuy.opFlag == (int)MessageStruct.FriendOpFlag.Agree)
        {
            Common.Log("======12312312312312====");
            MessageBufferStruct MsgBuffer = new MessageBufferStruct();
            MsgBuffer.Msg = "【" + fuy.nickName + "】要添加您为好友。\r\n同意请点击“确定”按钮。";
            MsgBuffer.MsgType = MsgDialogType.Question;
            MsgBuffer.MsgOKCallback = () =>
            {
                SendAnswerFriendRequest(fuy.friendID, true);
            };
            MsgBuffer.MsgEscCallBack = () =>
            {
                SendAnswerFriendRequest(fuy.friendID, false);
            };
            GlobalClass.MsgBox.AddToBuffer(MsgBuffer);

            NGUITools.SetActive(Tip2, true);
            Tip2.GetComponent<UIPanel>().Refresh();
            Tip2.animation.Play("creatRoom");
            Tip2_content.GetComponent<UILabel>().text = "【" + fuy.nickName + "】要添加您为好友。\r\n同意请点击“确定”按钮。";
            UIEventListener.Get(Tip2_confirm).onClick = ob =>
            {
                SendAnswerFriendRequest(fuy.friendID, true);
                Tip2.animation.Play("creatRoom1");
            };
            UIEventListener.Get(TIp2_close).onClick = ob =>
            {
                SendAnswerFriendRequest(fuy.friendID, false);
                Tip2.animation.Play("creatRoom1");
            };
           // Any open private chat box reference is dropped when a friend request arrives.
           if (PrivateDialogBox!=null)
            {
               PrivateDialogBox = null;
           }
           
        }

        // opFlag 2 removes the user from MyFriendList and OnlineFriends, or from MyBlackList if
        // the user is not a friend. If the user is in neither list, both exceptions are only
        // logged.
        if (fuy.opFlag == 2)
        {
            MessageStruct.FriendInfo item;
            item = new MessageStruct.FriendInfo();
            try
            {

                item = GlobalClass.MyFriendList.Single(itmel => itmel.userId == fuy.friendID);
                //从我的好友列表里把该好友列表删除
                GlobalClass.MyFriendList.Remove(item);
                GlobalClass.MyFriendList.Sort();
                GlobalClass.OnlineFriends.Remove(GlobalClass.OnlineFriends.Find(item3 => item3.userId == fuy.friendID));

            }
            catch (InvalidOperationException InvOpEx)
            {
                try
                {
                    item = GlobalClass.MyBlackList.Single
                                (itmel => itmel.userId == fuy.friendID);
                    //把该玩家从我的黑名单列表中删除
                    GlobalClass.MyBlackList.Remove(item);
                    GlobalClass.MyBlackList.Sort();
                }
                catch (InvalidOperationException InvOp2Ex)
                {
                    Common.Log(InvOp2Ex.Message);
                    Common.Log(InvOpEx.Message);
                }
            }
        }
        else if (fuy.opFlag == 3)
        {
            // opFlag 3 removes the user from MyFriendList only. OnlineFriends is left as it is,
            // and a missing user is ignored.
            MessageStruct.FriendInfo item;
            item = new MessageStruct.FriendInfo();
            try
            {

                item = GlobalClass.MyFriendList.Single(itmel => itmel.userId == fuy.friendID);
                //从我的好友列表里把该好友列表删除
                GlobalClass.MyFriendList.Remove(item);
                GlobalClass.MyFriendList.Sort();
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// 发送同意加好友
    /// </summary>
    /// <param name="friendID"></param>
    /// <param name="isAgree"></param>
    private void SendAnswerFriendRequest(int friendID, bool isAgree)
    {
        MessageStruct.AgreeOrRefuseFriendRequest fr = new MessageStruct.AgreeOrRefuseFriendRequest();
        fr.friendID = friendID;
        // The answer is encoded in one byte as the FriendOpFlag Agree or Refuse value.
        fr.opFlag = (byte)(isAgree ? MessageStruct.FriendOpFlag.Agree : MessageStruct.FriendOpFlag.Refuse);

        // Sends through a new SmartFox object when its IsConnected reports a connection; otherwise
        // sends through this class's SendData on SmartClient.
        SmartFox sfc = new SmartFox();
        if (sfc.IsConnected)
        {
            sfc.SendData<MessageStruct.AgreeOrRefuseFriendRequest>
            (fr, (int)MessageID.MainID.MSG_MAIN_HALL, (int)MessageID.AssistantID.ASS_FRIEND_REQUEST);
        }
        else
        {
        this.SendData<MessageStruct.AgreeOrRefuseFriendRequest>
            (fr, (int)MessageID.MainID.MSG_MAIN_HALL, (int)MessageID.AssistantID.ASS_FRIEND_REQUEST);
    }
    }

    /// <summary>
    /// 收到了添加好友的结果
    /// </summary>
    /// <param name="data"></param>
    public void ReceiveAddFriendResult(object data)
    {
        MessageStruct.AddFriendResult sf =
            DataParse.AnalysisData<MessageStruct.AddFriendResult>
            ((byte[])data);

        MessageBufferStruct MsgBuffer = new MessageBufferStruct();
        MsgBuffer.MsgType = MsgDialogType.Infomation;

        // Result Agree or result 5 adds the friend. The notice is queued only when result is 1, so
        // other accepted results add the friend without a message.
        if (sf.result == (int)MessageStruct.FriendOpFlag.Agree || sf.result == 5)
        {
            MessageStruct.FriendInfo fi;

            fi = new MessageStruct.FriendInfo();
            fi.bBoy = sf.bBoy;
            fi.deskid = sf.deskid;
            fi.groupid = sf.groupid;
            fi.isVip = sf.isVip;
            fi.loginName = sf.loginName;
            fi.roomid = sf.roomid;
            fi.status = sf.status;
            fi.userId = sf.userId;
            fi.userNick = sf.userNick;
            // The reply carries no game id, so the current room's GameID is used.
            fi.GameID = GlobalClass.CurrentRoomInfo.GameID;
            // The new friend is added only if no equal entry exists; an existing entry is left
            // unchanged.
            if (!GlobalClass.MyFriendList.Contains(fi))
            {
                GlobalClass.MyFriendList.Add(fi);
                GlobalClass.MyFriendList.Sort();
            }
            MsgBuffer.Msg = "玩家【" + sf.userNick + "】同意加好友。";
            if(sf.result==1)
            {
                GlobalClass.MsgBox.AddToBuffer(MsgBuffer);
            }

            // Online friends are also put into OnlineFriends, replacing any equal entry already
            // there.
            if (sf.status == (int)MessageStruct.OnOffLineState.Online)
            {
                if (GlobalClass.OnlineFriends.Contains(fi))
                {
                    GlobalClass.OnlineFriends.Remove(fi);
                }
                GlobalClass.OnlineFriends.Add(fi);
            }
        }
        else if (sf.result == 4)
        {
            // Result 4 shows a refusal; any other value outside the accepted ones does nothing.
            MsgBuffer.Msg = "玩家【" + sf.userNick + "】拒绝加好友。";
            GlobalClass.MsgBox.AddToBuffer(MsgBuffer);
        }
    }

    /// <summary>
    /// 收到了朋友状态更新
    /// </summary>
    /// <param name="message"></param>
    public void FriendStateUpdate(object message)
    {
        MessageStruct.FriendStatusUpdate friendupdate = DataParse.AnalysisData<MessageStruct.FriendStatusUpdate>((byte[])message);

        // The friend is looked up by id. Its status, game and desk are updated, it is re-added so
        // MyFriendList holds the new values, and the list is sorted.
        MessageStruct.FriendInfo fi = GlobalClass.MyFriendList.Find(item => item.userId == friendupdate.userid);


        fi.status = friendupdate.onOrOffline;
        fi.GameID = friendupdate.GameID;

        fi.deskid = friendupdate.deskID;
        GlobalClass.MyFriendList.Remove(fi);
        GlobalClass.MyFriendList.Add(fi);
        GlobalClass.MyFriendList.Sort();
        // A friend not yet in OnlineFriends is added whatever the new status is, offline included.
        if (!GlobalClass.OnlineFriends.Exists(item => item.userId == friendupdate.userid))
        {
            if (GlobalClass.OnlineFriends.Contains(fi))
            {
                GlobalClass.OnlineFriends.Remove(fi);
            }
            GlobalClass.OnlineFriends.Add(fi);
        }
        else
        {
            // A friend already in OnlineFriends is replaced with the updated copy only while
            // online; going offline removes that friend from OnlineFriends.
            MessageStruct.FriendInfo fi2 = GlobalClass.OnlineFriends.Find(item => item.userId == friendupdate.userid);

            fi2.status = friendupdate.onOrOffline;
            fi2.GameID = friendupdate.GameID;

            fi2.deskid = friendupdate.deskID;
            GlobalClass.OnlineFriends.Remove(fi2);
            if (friendupdate.onOrOffline == (int)MessageStruct.OnOffLineState.Online)
            {
                if (GlobalClass.OnlineFriends.Contains(fi2))
                {
                    GlobalClass.OnlineFriends.Remove(fi2);
                }
                GlobalClass.OnlineFriends.Add(fi2);
                
            }
        }
    }
    
    /// <summary>
    /// 收到了总在线数量的更新
    /// </summary>
    /// <param name="message"></param>
    public void AllPlayerCountsUpdate(object message)
    {
        MessageStruct.onlinePlayerCount allpc = DataParse.AnalysisData<MessageStruct.onlinePlayerCount>((byte[])message);

        GlobalClass.HallInfo.onlinePlayers = allpc.playerCount;
    }

    /// <summary>
    /// 收到了房间的在线数量更新
    /// </summary>
    /// <param name="message"></param>
    public void RoomPlayerCountsUpdate(object message)
    {
        List<MessageStruct.roomPlayerCount> rpconts = DataParse.ByteListToStructList<MessageStruct.roomPlayerCount>((byte[])message);
        foreach (MessageStruct.roomPlayerCount t in rpconts)
        {
            // The assignment inside foreach compiles only because RoomInfo is a reference type, so
            // the counts change the objects in GlobalClass.RoomList directly. Rooms missing from
            // the reply keep their old counts.
            foreach (RoomInfo i in GlobalClass.RoomList)
            {
                if (i.RoomID == t.roomID)
                {
                    i.OnlineUser = t.playerCount;
                }
            }
        }
    }

    public void GetMoneyRank()
    {
        MessageStruct.TopList wsv = new MessageStruct.TopList();
        // Asks the hall for the top 20 players by money.
        wsv.topnum = 20;
        this.SendData<MessageStruct.TopList>(wsv, (int)MessageID.MainID.MSG_MAIN_HALL, (int)MessageID.AssistantID.ASS_GET_MONEYTOP);
    }

    /// <summary>
    /// 收到金币排行结果
    /// </summary>
    /// <param name="message"></param>
    public void MoneyRank(object message)
    {
        List<MessageStruct.TopListResult> tl = DataParse.ByteListToStructList<MessageStruct.TopListResult>((byte[])message);
        int i = 1;
            // HallMoneyRank is cleared first, so each reply replaces the previous ranking. The
            // Contains check then only removes duplicates within this reply, keeping the later
            // copy at the end.
            GlobalClass.HallMoneyRank.Clear();
        paihangname = new List<string>();
        foreach (MessageStruct.TopListResult m in tl)
        {
            if (GlobalClass.HallMoneyRank.Contains(m))
            {
                GlobalClass.HallMoneyRank.Remove(m);
            }
            GlobalClass.HallMoneyRank.Add(m);
            i++;
        }
        // paihangname gets the nicknames in the same order as HallMoneyRank.
        for (int a = 0; a < GlobalClass.HallMoneyRank.Count; a++)
        {
            paihangname.Add(GlobalClass.HallMoneyRank[a].userNick);
            paihangname.AsReadOnly();
        }

        
    }
    
    /// <summary>
    /// 有玩家进入房间
    /// </summary>
    /// <param name="message"></param>
    public virtual void UserEnterRoom(object message)
    {
        MessageStruct.PlayerList play =
            DataParse.AnalysisData<MessageStruct.PlayerList>((byte[])message);

        //如果玩家是VIP会员，则将他放到最前边
        SetPlayerInfo(play);

        // Passing isSingle as true lets SortSingle place a VIP near the front instead of at the
        // end.
        AddPlayerInfoToList(play, true);
    }

    /// <summary>
    /// 收到的房间玩家列表
    /// </summary>
    /// <param name="message"></param>
    public void RoomUserList(object message)
    {
        List<MessageStruct.PlayerList> play =
            (List<MessageStruct.PlayerList>)DataParse.ByteListToStructList<MessageStruct.PlayerList>((byte[])message);
        // A full player list replaces both room lists from scratch.
        GlobalClass.RoomUsersList.Clear();
        GlobalClass.OtherUsersInRoom.Clear();

        // SortRoomUserList afterwards needs the current player in the list exactly once. Otherwise
        // Single throws, and the exception is logged by OnExtensionResponse after both lists have
        // already been rebuilt.
        foreach (MessageStruct.PlayerList p in play)
        {
            SetPlayerInfo(p);

            AddPlayerInfoToList(p, false);
        }

        //在房间中重新排序
        SortRoomUserList();


    }

    public virtual void UpdateSingleInfo(object message)
    {
        MessageStruct.PlayerList play =
            DataParse.AnalysisData<MessageStruct.PlayerList>((byte[])message);
        // Only RoomUsersList, and CurrentPlayer for the local player, are refreshed;
        // OtherUsersInRoom is not touched.
        SetPlayerInfo(play);

    }

    /// <summary>
    /// 添加玩家到玩家列表中
    /// </summary>
    /// <param name="play"></param>
    private void AddPlayerInfoToList(MessageStruct.PlayerList play, bool isSignle)
    {
        MessageStruct.FriendInfo fi;

        fi = new MessageStruct.FriendInfo();

        // Entries with a non-positive id or no nickname are skipped, the same check SetPlayerInfo
        // applies.
        if (play.userId <= 0 || string.IsNullOrEmpty(play.userNick))
        {
            return;
        }

        fi.bBoy = play.bBoy;
        // A newly listed player has no desk (-1) and no friend group (-1) and is given status 1.
        fi.deskid = -1;
        fi.groupid = -1;
        fi.isVip = play.vipPoint;
        fi.loginName = play.username;
        fi.roomid = GlobalClass.CurrentRoomInfo.RoomID;
        fi.status = 1;
        fi.userId = play.userId;
        fi.userNick = play.userNick;
        fi.GameID = GlobalClass.CurrentRoomInfo.GameID;

        SortSingle(fi, isSignle);


    }

    private void SetPlayerInfo(MessageStruct.PlayerList play)
    {
     
        // Reuses the existing UserInfo for this id, so references to it elsewhere see the update;
        // a new one is created when none exists.
        UserInfo u = GlobalClass.RoomUsersList.Find(item => item.UserID == play.userId);

        if (u == null)
        {
            u = new UserInfo();
        }

        // Invalid players are logged and not stored.
        if (play.userId <= 0 || string.IsNullOrEmpty(play.userNick))
        {
            Common.Log("UserID:" + play.userId + "UserMoney:" + play.money);

            if (string.IsNullOrEmpty(play.userNick))
            {
                Common.Log("==============================================空昵称玩家");
            }

            return;
        }

        u.Account = play.username;
        u.UserID = play.userId;
        u.NickName = play.userNick;
        // Sex is true for any non-zero bBoy.
        u.Sex = Convert.ToBoolean(play.bBoy);
        u.WalletMoney = play.money;
        u.ShenqiBi = Common.SQChu10(play.virtualMoney);
        u.JiangJuan = play.Lottery;
        u.IsVIP = play.vipPoint;
        u.EscapeCount = play.uCutCount;
        u.WinCount = play.uWinCount;
        u.LoseCount = play.uLostCount;
        u.MidCount = play.uMidCount;
        u.Experience = play.experience;
        u.LogoName = play.logoID;

        // For the local player the same fields are also copied onto GlobalClass.CurrentPlayer,
        // except Account.
        if (GlobalClass.CurrentPlayer.UserID == u.UserID)
        {

            GlobalClass.CurrentPlayer.UserID = play.userId;
            GlobalClass.CurrentPlayer.NickName = play.userNick;
            GlobalClass.CurrentPlayer.Sex = Convert.ToBoolean(play.bBoy);
            GlobalClass.CurrentPlayer.WalletMoney = play.money;
            GlobalClass.CurrentPlayer.ShenqiBi = Common.SQChu10(play.virtualMoney);
            GlobalClass.CurrentPlayer.JiangJuan = play.Lottery;
            GlobalClass.CurrentPlayer.IsVIP = play.vipPoint;
            GlobalClass.CurrentPlayer.EscapeCount = play.uCutCount;
            GlobalClass.CurrentPlayer.WinCount = play.uWinCount;
            GlobalClass.CurrentPlayer.LoseCount = play.uLostCount;
            GlobalClass.CurrentPlayer.MidCount = play.uMidCount;
            GlobalClass.CurrentPlayer.Experience = play.experience;
            GlobalClass.CurrentPlayer.LogoName = play.logoID;
            GlobalClass.CurrentPlayer.Experience = play.experience;
        }

        // An existing entry is removed and re-added, so every update moves that user to the end of
        // RoomUsersList.
        if (!GlobalClass.RoomUsersList.Contains(u))
        {
            GlobalClass.RoomUsersList.Add(u);
        }
        else
        {
            GlobalClass.RoomUsersList.Remove(u);
            GlobalClass.RoomUsersList.Add(u);
        }

    }

    private void SortRoomUserList()
    {
        List<MessageStruct.FriendInfo> roomu = GlobalClass.OtherUsersInRoom;
        // Select(...).ToList() builds a new list, so any code still holding the old
        // OtherUsersInRoom object no longer sees later changes.
        GlobalClass.OtherUsersInRoom = roomu.Select(ri => ri).ToList();

        // Single throws if the current player is missing or listed twice. When it succeeds, the
        // current player ends up at index 0 and everyone else keeps their order.
        MessageStruct.FriendInfo FriendList = GlobalClass.OtherUsersInRoom.Single(item => item.userId == GlobalClass.CurrentPlayer.UserID);
        GlobalClass.OtherUsersInRoom.Remove(FriendList);

        


        GlobalClass.OtherUsersInRoom.Insert(0, FriendList);

    }

    private void SortSingle(MessageStruct.FriendInfo fi, bool isSingle)
    {

        // Non-VIPs, and all players during a full list load, are appended at the end after any
        // equal entry is removed.
        if (!isSingle || fi.isVip <= 0)
        {
            if (GlobalClass.OtherUsersInRoom.Contains(fi))
            {
                GlobalClass.OtherUsersInRoom.Remove(fi);
            }

            GlobalClass.OtherUsersInRoom.Add(fi);

        }
        else if (fi.isVip > 0)
        {

            bool isExcit = false;
            if (GlobalClass.OtherUsersInRoom.Contains(fi))
            {
                GlobalClass.OtherUsersInRoom.Remove(fi);
            }

            // Only entries with isVip exactly 1, other than the current player, count as existing
            // VIPs. A player with an isVip above 1 is placed here but is not counted by this
            // check.
            isExcit = GlobalClass.OtherUsersInRoom.Exists(item => item.isVip == 1 && item.userId != GlobalClass.CurrentPlayer.UserID);


            if (isExcit)
            {

                // The new VIP goes just before the last isVip==1 entry. Example: adding V3 to [me,
                // V1, V2, N1] finds the last VIP at index 2 and gives [me, V1, V3, V2, N1].
                GlobalClass.OtherUsersInRoom.Insert(GlobalClass.OtherUsersInRoom.FindLastIndex(item => item.isVip == 1), fi);
            }
            else
            {
                // With no other VIP the player goes to index 1, right after the current player at
                // index 0. Insert(1, …) throws ArgumentOutOfRangeException if the list is empty.
                GlobalClass.OtherUsersInRoom.Insert(1, fi);
            }


        }
    }

    /// <summary>
    /// 已经登陆上大厅
    /// </summary>
    /// <param name="message"></param>
    public virtual void LobbyLoginSuccess(object message)
    {
        IsConnectIngAnotherServer = false;

        // After a reconnect caused by a loss inside a room, the room state is cleared and the Hall
        // scene is loaded. Other loss types leave that state as it is.
        if (LostConnectType == (byte)InternetLoseType.InRoomLose)
        {
            LostConnectType = (byte)InternetLoseType.DefaultLose;
            GlobalClass.CurrentHallState = CurrentState.RoomSelect;
            GlobalClass.RoomUsersList.Clear();
            GlobalClass.RoomDeskList.Clear();
            GlobalClass.OtherUsersInRoom.Clear();
            GlobalClass.IsRequestDeskData = false;
            Application.LoadLevel("Hall");

        }
    }

    /// <summary>
    /// 玩家返回大厅
    /// </summary>
    public void BackToHall()
    {
		// During a forced leave, flagged by ForceUserLeave, logout and disconnect are deferred to
		// a MyTimer callback built with 1 and false. Otherwise they happen at once.
		if (GlobalClass.IsQiangTuing)
        { 
			Common.Log("强退断开连接1===========");
			MyTimer tiel1=new MyTimer(1,false);
			MyTimer.Delegate_TimeOut tt1=new MyTimer.Delegate_TimeOut(delegate {
				SmartClient.Logout();
				SmartClient.Disconnect();
				Common.Log("强退断开连接2===========");
			});
			tiel1.OnTimeOut=tt1;
			tiel1.StartTimer();
		}else{
        SmartClient.Logout();
        SmartClient.Disconnect();
		}
        // State is reset according to LostConnectType in both cases, without waiting for a
        // deferred disconnect.
        if (LostConnectType == (byte)InternetLoseType.InRoomLose)//如果是游戏中闪断
        {
            // Match rooms also clear the match rank, level and match count.
            if (GlobalClass.CurrentRoomInfo.bMatchRoom)
            {
                GlobalClass.RoomMatchRank.Clear();
                GlobalClass.Level = 0;
                GlobalClass.MatchCount = 0;
            }
            LostConnectType = (byte)InternetLoseType.DefaultLose;
            GlobalClass.CurrentHallState = CurrentState.RoomSelect;
            
            GlobalClass.RoomUsersList.Clear();
            GlobalClass.RoomDeskList.Clear();
            GlobalClass.OtherUsersInRoom.Clear();
            GlobalClass.IsRequestDeskData = false;
            GlobalClass.IsCircleBaoMing = false;
            GlobalClass.LastViewFriendDetail = null;
            Application.LoadLevel("Hall");


        }
        else if (LostConnectType == (byte)InternetLoseType.InHallLose)
        {
            // A loss in the hall clears room data but stays in the current scene.
            LostConnectType = (byte)InternetLoseType.DefaultLose;
            GlobalClass.RoomUsersList.Clear();
            GlobalClass.RoomDeskList.Clear();
            GlobalClass.OtherUsersInRoom.Clear();
            GlobalClass.IsRequestDeskData = false;
        }
        else
        {
            LostConnectType = (byte)InternetLoseType.DefaultLose;
            
        }
    }

    /// <summary>
    /// 账号在其他地方登陆
    /// </summary>
    /// <param name="message"></param>
    public virtual void AnotherLogin(object message)
    {
        Common.Log("收到顶人消息--------------------");
        bAnotherLogin = true;
        if (SmartClient.IsConnected())
        {
            SmartClient.Disconnect();
        }

        // Both connections are closed: SmartClient, and the one a new SmartFox object reports.
        SmartFox _sfc = new SmartFox();
        if (_sfc.IsConnected)
        {
            _sfc.DisConnectServer();
        }
        // Setting IsStartHeartSend makes both heartbeat loops stop counting missed replies, so no
        // heartbeat disconnect follows.
        GlobalClass.IsStartHeartSend = true;
        NGUITools.SetActive(Tip2, true);
        Tip2.animation.Play("creatRoom");
        Tip2_content.GetComponent<UILabel>().text = "您的账号在其他地方登陆，被迫下线！";
        // Both buttons quit the application; the dialog offers no way back into the session.
        UIEventListener.Get(Tip2_confirm).onClick = (GameObject go) => Application.Quit();
        UIEventListener.Get(TIp2_close).onClick = (GameObject go) => Application.Quit();



    }

    /// <summary>
    /// 收到聊天消息
    /// </summary>
    /// <param name="message"></param>
    public virtual void ReceiveChatMessage(object message)
    {
        Debug.Log("==接收私聊消息===接收私聊消息=11111=");
        // A private-chat setting of 2 drops every private message before it is parsed.
        int IsAllowChatInSecre = UserPrefs.getInstance().IsAllowChatInSecret;
        if (IsAllowChatInSecre == 2)
        {
            return;
        }

        MessageStruct.ChatMessageResult ChatResult = DataParse.AnalysisData<MessageStruct.ChatMessageResult>((byte[])message);

        // Messages from senders not in MyFriendList, matched by login name, are dropped.
        if (!GlobalClass.MyFriendList.Exists(item => item.loginName == ChatResult.loginname))
        {
            return;
        }
        Debug.Log("==接收私聊消息===接收私聊消息=22222=");

        string loginname;
        int number = 0;//初始化对话未读消息数量

        loginname = ChatResult.loginname;//好友的账号

        // number counts this sender's messages still in the unread list, and NotReadmsgCount grows
        // only for a sender's first unread message. Example: two messages from A are already
        // stored; when a third arrives, number is 2 and the count stays the same.
        foreach (MessageStruct.ChatMessageResult i in GlobalClass.ChatMessageResultList)//已经被阅读的消息列表
        {
            if (i.loginname.Equals(loginname))//发消息者在消息没被阅读的情况下，不报到未读消息数量
            {
                number+=1;
            }
        }

        if (number == 0)
        {
            GlobalClass.CurrentPlayer.NotReadmsgCount += 1;//未读消息加1
        }
        // The message is stored before it is displayed; the branches below take it back out when
        // it is shown immediately.
        GlobalClass.ChatMessageResultList.Add(ChatResult);
      

        string openuid = string.Empty;
        if (PrivateDialogBox != null)//私聊界面存在，且私聊玩家不为空
        {
            if (PrivateDialogBox.SelectedFriendInfo.loginName != null)
            {
                openuid = PrivateDialogBox.SelectedFriendInfo.loginName;//加载的私聊玩家的账号
            }
        }

		string loginId = string.Empty; //当前接受消息玩家的账号
		if (PrivateDialogBox != null)
		{
			if (ChatResult.loginname != null)
			{
				loginId = ChatResult.loginname;//当前接受消息玩家的账号
			}
		}
		// When the private chat box is open on this sender, the message just added (the last entry
		// in the list) is shown, removed from the unread list, and the unread count is
		// decremented.
		if (PrivateDialogBox != null&&openuid.Equals(loginId))//将匹配到的消息显示到私聊界面上
        {
        
            string name=string.Empty;
            MessageStruct.FriendInfo item; 
            item =
                GlobalClass.MyFriendList.Find(itmel => itmel.loginName.Equals(loginId));//从自己的好友列表查询，返回跟此私聊玩家账号匹配的玩家数据
            
            name = item.userNick;//格式化后的玩家昵称

		
			PrivateDialogBox.AddChatMessage
					(name, GlobalClass.ChatMessageResultList[GlobalClass.ChatMessageResultList.Count - 1].msg,false);

			GlobalClass.ChatMessageResultList.RemoveAt(GlobalClass.ChatMessageResultList.Count - 1);
			GlobalClass.CurrentPlayer.NotReadmsgCount -= 1;
			Debug.Log("==loginname===loginname==" + loginId);
        }
		
		
        else if (PrivateDialogBox != null&&loginId.Equals("admin") && openuid.Equals("admin"))
        {
            string name;
            name = "系统管理员";//格式化后的玩家昵称
            PrivateDialogBox.AddChatMessage
                    (name, GlobalClass.ChatMessageResultList[GlobalClass.ChatMessageResultList.Count - 1].msg,false);
            GlobalClass.ChatMessageResultList.RemoveAt(GlobalClass.ChatMessageResultList.Count - 1);

            GlobalClass.CurrentPlayer.NotReadmsgCount -= 1;
            Debug.Log("==系统管理员===系统管理员==");
        }
		
    }

    /// <summary>
    /// 发送聊天消息
    /// </summary>
    /// <param name="message"></param>
    public virtual void SendChatMessage(string message, char[] account)
    {
        MessageStruct.ChatMessage Chat = new MessageStruct.ChatMessage();
        
        // The account arrives as a fixed char buffer, and NUL padding is trimmed from both ends:
        // {'a','b','\0','\0'} becomes "ab".
        string acc = new string(account).Trim('\0');
        Chat.loginname = acc;
        Chat.msg = message;
        this.SendData<MessageStruct.ChatMessage>(Chat,
            (int)MessageID.MainID.MSG_MAIN_HALL,
            (int)MessageID.AssistantID.ASS_SEND_CHAT);

    }

    /// <summary>
    /// 发送获取道具数量
    /// </summary>
    /// <param name="id">获取道具ID</param>
    public virtual void GetPropCount(int id)
    {
        MessageStruct.GetPropNum gpn = new MessageStruct.GetPropNum();
        gpn.propID = id;
        this.SendData<MessageStruct.GetPropNum>
        (gpn, (int)MessageID.MainID.MSG_MAIN_HALL, (int)MessageID.AssistantID.GET_PROP_COUNT);
    }

    /// <summary>
    /// 收到获取道具数量返回
    /// </summary>
    /// <param name="message"></param>
    public void ReceivedPropCount(object message)
    {
        MessageStruct.GetPropNumResult gpnr =
            DataParse.AnalysisData<MessageStruct.GetPropNumResult>((byte[])message);
        Common.Log("接收返回的道具数量，数量为：" + gpnr.num);
        // Only the PropType.Laba count is stored; counts for other props are logged and discarded.
        if (gpnr.propID.Equals((int)PropType.Laba))
        {
            GlobalClass.LabaCount = gpnr.num;
        }
    }

    /// <summary>
    /// 收到好友赠送的道具
    /// </summary>
    /// <param name="message"></param>
    public void ReceivePresent(object message)
    {
        Present.Add(
            DataParse.AnalysisData<MessageStruct.ReceivedPresent>((byte[])message));
        // Common.FlashWindow signals the new gift. Message 200/232 then goes out on SmartClient if
        // it is connected, and otherwise through a new SmartFox object.
        Common.FlashWindow();
        if (SmartClient.IsConnected())
        {
            SendData(200, 232);
        }
        else
        {
            SmartFox sfc = new SmartFox();
            sfc.SendData(200, 232);
        }

    }

    /// <summary>
    /// 发送房间广播
    /// </summary>
    /// <param name="message"></param>
    /// <param name="account"></param>
    public void SendRoomSpeakerMsg(string message, string account)
    {
        MessageStruct.ChatMessage Chat = new MessageStruct.ChatMessage();
        Chat.loginname = account;
        Chat.msg = message;
        // Uses main id 300 directly rather than a MessageID.MainID value.
        this.SendData<MessageStruct.ChatMessage>(Chat,
            300,
            (int)MessageID.AssistantID.MSG_CHAT);
    }

    /// <summary>
    /// 收到房间内广播
    /// </summary>
    /// <param name="message"></param>
    public virtual void RoomSpeakerMsg(object message)
    {

    }

    
    /// <summary>
    /// 收到大喇叭消息
    /// </summary>
    /// <param name="message"></param>
    public virtual void BigLabaMessage(object message)
    {
        // Only logs here. When a subclass overrides this, the reflective lookup in
        // OnExtensionResponse returns the override.
        Debug.Log("==接收大喇叭消息==1111=");
    }

    /// <summary>
    /// 收到房间广播
    /// </summary>
    public virtual void RoomGeneralMsg(object message)
    {
	
    }

    /// <summary>
    /// 只将消息发送给同桌的
    /// </summary>
    /// <param name="message">广播消息</param>
    public virtual void SendGameChat(string message, string nickname)
    {

    }

    /// <summary>
    /// Empty here; a subclass override is what receives the invite messages, since dispatch looks
    /// methods up on the runtime type.
    /// </summary>
    public virtual void ReceiveInvate(object message)
    {

    }

    /// <summary>
    /// 取得游戏的配置信息
    /// </summary>
    /// <param name="message"></param>
    public void GetGameConfigData(object message)
    {
        GlobalClass.ConfigData =
            DataParse.AnalysisData<MessageStruct.MaJiangSettingData>((byte[])message);
        Common.Log("GetGameConfigData  获取游戏的配置信息 ConfigData.diZhu" + GlobalClass.ConfigData.diZhu);
        // The config is stored first so that a SetGameConfigData override can read
        // GlobalClass.ConfigData.
        SetGameConfigData();

    }

    /// <summary>
    /// 设置游戏配置信息
    /// </summary>
    public virtual void SetGameConfigData()
    {

    }

    public virtual void TuoGuanAction(object message)
    {

    }

    /// <summary>
    /// 获取玩家的金币
    /// </summary>
    public virtual void GetUserMoneyInfo(object message)
    {
        MessageStruct.LobbyLoginResult result =
                DataParse.AnalysisData<MessageStruct.LobbyLoginResult>((byte[])message);
        // Reuses the LobbyLoginResult layout and copies coin, shenqi (through Common.SQChu10) and
        // jiangquan onto CurrentPlayer.
        GlobalClass.CurrentPlayer.WalletMoney = result.coin;
        print("=========================="
            + "ShenQiBi:" + Common.SQChu10(result.shenqi) + "__金币：" + result.coin);



        GlobalClass.CurrentPlayer.ShenqiBi = Common.SQChu10(result.shenqi);
        GlobalClass.CurrentPlayer.JiangJuan = result.jiangquan;
        

    }

    /// <summary>
    /// 获取玩家详细信息
    /// </summary>
    /// <param name="userid"></param>
    public void GetUserDetailInfo(int userid)
    {
        MessageStruct.GetUserInfo gi = new MessageStruct.GetUserInfo();

        gi.userid = userid;

        // Unlike SendAnswerFriendRequest, this prefers SmartClient and falls back to a new
        // SmartFox object.
        if (SmartClient.IsConnected())
        {
            this.SendData<MessageStruct.GetUserInfo>
      (gi, (int)MessageID.MainID.MSG_MAIN_HALL,
      (int)MessageID.AssistantID.ASS_SUPER_USER_GET_USER_INFO);        
        }
        else
        {
            SmartFox sfc = new SmartFox();
            sfc.SendData<MessageStruct.GetUserInfo>
                (gi, (int)MessageID.MainID.MSG_MAIN_HALL,
                (int)MessageID.AssistantID.ASS_SUPER_USER_GET_USER_INFO);
        }
    }

    /// <summary>
    /// 把好友加入黑名单
    /// </summary>
    /// <param name="selectedFriendInfo">被选择的好友信息</param>
    public void ActionAddToBlackList(MessageStruct.FriendInfo selectedFriendInfo)
    {
        MessageBufferStruct MsgBuffer = new MessageBufferStruct();
        MsgBuffer.Msg = "您确定要将好友【" + selectedFriendInfo.userNick + "】放入黑名单吗？";
        MsgBuffer.MsgType = MsgDialogType.Question;
        // Nothing is sent until the player confirms. The OK callback captures selectedFriendInfo
        // and sends on whichever connection is up, trying a new SmartFox object first.
        MsgBuffer.MsgOKCallback = () =>
        {

            MessageStruct.AddToBlackList ack = new MessageStruct.AddToBlackList();
            ack.friendid = selectedFriendInfo.userId;
            SmartFox sfc = new SmartFox();

            if (sfc.IsConnected)
            {
                sfc.SendData<MessageStruct.AddToBlackList>
            (ack, (int)MessageID.MainID.MSG_MAIN_HALL,
            (int)MessageID.AssistantID.SendRequestFriendToBlackList);

            }
            else
            {
            this.SendData<MessageStruct.AddToBlackList>
            (ack, (int)MessageID.MainID.MSG_MAIN_HALL,
            (int)MessageID.AssistantID.SendRequestFriendToBlackList);
        }
        };

        GlobalClass.MsgBox.AddToBuffer(MsgBuffer);
    }

    /// <summary>
    /// vip会员不能把vip会员加入黑名单
    /// </summary>
    /// <param name="selectedFriendInfo"></param>
    public void VipCannotAddToBlackList(MessageStruct.FriendInfo selectedFriendInfo)
    {
        MessageBufferStruct MsgBuffer = new MessageBufferStruct();
        MsgBuffer.Msg = "玩家【" + selectedFriendInfo.userNick + "】是尊贵的VIP会员，无法将其加入黑名单";
        MsgBuffer.MsgType = MsgDialogType.Infomation;
        MsgBuffer.ZheZhao = 2;
        GlobalClass.MsgBox.AddToBuffer(MsgBuffer);
    }

    /// <summary>
    /// 收到有玩家离开房间4
    /// </summary>
    /// <param name="message"></param>
    public void UserLeaveDataClear(int deskIndex, int userCount)
    {
        // Acts only when the leaving seat equals the local player's seat; the desk number is not
        // compared.
        if (deskIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            GlobalClass.CurrentPlayer.DeskIndex = DeskPosition.Init;
            GlobalClass.CurrentPlayer.DeskNumber = -1;
            GlobalClass.IsReconnect = false;
            GlobalClass.CurrentPlayer.IsReady = false;
            GlobalClass.CurrentPlayer.UserState = PlayerState.USER_NO_STATE;
            // Direction -1 is written to every user still on the old desk, then the desk object is
            // replaced with an empty ClientDeskInfo sized by userCount.
            foreach (UserInfo ss in GlobalClass.CurrenDeskInfo.UserList)
            {
                if (ss != null)
                {
                    ss.DeskDirection = (DeskDircetion)(-1);
                }
            }
            GlobalClass.CurrenDeskInfo = new ClientDeskInfo(userCount);
        }
    }

    /// <summary>
    /// 获取服务器的公告
    /// </summary>
    /// <param name="message"></param>
    public virtual void GetAnnouncement(object data)
    {

	
		Debug.Log("收到广播消息=========================");
        List<MessageStruct.ScrollMessage> Announcements = DataParse.ByteListToStructList<MessageStruct.ScrollMessage>((byte[])data);
        foreach (MessageStruct.ScrollMessage Announcement in Announcements)
        {
            Announcement Announcement_New = new Announcement();
            ScrollMsgStruct sms;
            sms = new ScrollMsgStruct();
            Announcement_New.Id = Announcement.id;
	        
	        System.Text.StringBuilder msg = new System.Text.StringBuilder(string.Empty);
            // The fixed-size message field is cut at the first NUL, so "Hi\0\0" gives "Hi".
            foreach (char ch in Announcement.message.ToCharArray())
            {
                if (ch == '\0')
                {
                    break;
                }
                msg.Append(ch);
            }
            Announcement_New.Message =msg.ToString();

	       
		  
	        sms.Msg = Announcement_New.Message;
            // Every announcement goes to announList. The scroll list gets all of them when
            // IsShowZouMa is 1, and otherwise only those of type 1.
            AnnouncementView.announList.AddAtBack(Announcement_New);
            sms.Type = Announcement.type;
            if (GlobalClass.IsShowZouMa == 1)
            {
                AnnouncementView.ScrollMsgList.Add(sms);
            }
        else
        {
            if (sms.Type == 1)
            {
                AnnouncementView.ScrollMsgList.Add(sms);
            }

        }
			
		}
		Debug.Log("收到广播消息========================="+AnnouncementView.ScrollMsgList.Count);
     

    }


    public virtual void ReceiveSystemAffiche(object message)
    {
        MessageStruct.Announcement Announcement =
                DataParse.AnalysisData<MessageStruct.Announcement>((byte[])message);
        Announcement Announcement_New = new Announcement();
        Announcement_New.Id = Announcement.id;
        // Message and url are each copied up to their first NUL. Appending a char to a null string
        // gives a one-character string, so the result is non-null once any character is copied.
        foreach (char ch in Announcement.message.ToCharArray())
        {
            if (ch == '\0')
            {
                break;
            }
            Announcement_New.Message += ch;

        }

        foreach (char ch in Announcement.url.ToCharArray())
        {
            if (ch == '\0')
            {
                break;
            }
            Announcement_New.Url += ch;

        }

        AnnouncementFrameView.AddNewAnnouncement(Announcement_New);
    }

    protected virtual void updateAnnountList()
    {

    }

    public virtual void WEIXIN_Result(object message)
    {
        MessageStruct.WEIXINMoney sendMoney =
            DataParse.AnalysisData<MessageStruct.WEIXINMoney>((byte[])message);
        Debug.Log("====sendMoney.WXMoney=CommonParent==" + sendMoney.WXMoney + "==sendMoney.WXCount==" + sendMoney.WXCount);
        // These are three separate checks, not an else chain, so a reward and a non-zero WXCount
        // can both fire and the later text wins. Example: WXMoney 500 with WXCount 1 ends with the
        // limit message, while the balance refresh still runs.
        if (sendMoney.WXMoney > 0)
        {
			SmartFox sfc = new SmartFox();
            // Sends 200/232 through a new SmartFox object, the same message ReceivePresent sends.
            sfc.SendData(200, 232);
			
            Debug.Log("====sendMoney.currentCount===" + sendMoney.currentCount);
            NGUITools.SetActive(fenxiangTip, false);
            NGUITools.SetActive(Tip2, true);
            Tip2.GetComponent<UIPanel>().Refresh();
            Tip2.animation.Play("creatRoom");
            Tip2_content.GetComponent<UILabel>().text = "恭喜您分享成功,！获得金币:" + sendMoney.WXMoney;
			// delayrefmoney refreshes the balance label 1.5 s later from
			// CurrentPlayer.WalletMoney.
			StartCoroutine(delayrefmoney());
            UIEventListener.Get(Tip2_confirm).onClick = ob =>
            {
                Tip2.animation.Play("creatRoom1");

            };
            UIEventListener.Get(TIp2_close).onClick = ob =>
            {
                Tip2.animation.Play("creatRoom1");

            };

        }
          
        if (sendMoney.WXCount !=0)
        {
            NGUITools.SetActive(Tip2, true);
            Tip2.GetComponent<UIPanel>().Refresh();
            Tip2.animation.Play("creatRoom");
            Tip2_content.GetComponent<UILabel>().text = "您的微信账号已超出每日分享次数限制";
            UIEventListener.Get(Tip2_confirm).onClick = ob =>
            {
                Tip2.animation.Play("creatRoom1");

            };
            UIEventListener.Get(TIp2_close).onClick = ob =>
            {
                Tip2.animation.Play("creatRoom1");

            };

        }
        // The daily-task-done message appears only when both values are 0; a negative WXMoney with
        // WXCount 0 shows nothing.
        if (sendMoney.WXMoney == 0 && sendMoney.WXCount == 0)
        {

            Debug.Log("===sendMoney.WXMoney==0====sendMoney.WXMoney==0==");
            NGUITools.SetActive(Tip2, true);
            Tip2.GetComponent<UIPanel>().Refresh();
            Tip2.animation.Play("creatRoom");
            Tip2_content.GetComponent<UILabel>().text = "您已完成每日分享任务";
            UIEventListener.Get(Tip2_confirm).onClick = ob =>
            {
                Tip2.animation.Play("creatRoom1");

            };
            UIEventListener.Get(TIp2_close).onClick = ob =>
            {
                Tip2.animation.Play("creatRoom1");

            };
        }

    }
	
	
	IEnumerator  delayrefmoney()
	{
		
		
		yield return new WaitForSeconds(1.5f);
		Debug.Log("==GlobalClass.CurrentPlayer.WalletMoney==="+GlobalClass.CurrentPlayer.WalletMoney);
		// N0 formats with group separators and no decimals, so 1234567 becomes 1,234,567 in an
		// English culture.
		money.GetComponent<UILabel>().text =GlobalClass.CurrentPlayer.WalletMoney.ToString ("N0");
		
	}

    /// <summary>
    /// 收到心跳
    /// </summary>
    /// <param name="message"></param>
    public void PutHeartBeat(object message)
    {  
          // Any heartbeat reply resets the miss counter that SendHeartData and SendHeart increase.
          GlobalClass.HeartReceiveCount = 0;
     }

    /// <summary>
    /// 心跳ACK
    /// </summary>
    private void SendHeartData()
    {
        // Runs on the thread started by StartHeart and never returns; each pass sleeps for 10 s.
        int sendTime = 10;
        
		while (true)
        {
            // Message 200/227 goes out on every pass, and a second time while the player is in a
            // room with IsStartHeartSend false.
            SendData(200, 227);
            if (GlobalClass.RoomUsersList.Count > 0 && !GlobalClass.IsStartHeartSend)
            {
                SendData(200, 227);
                int sh = 3;
                // Trace with no replies: the first three passes raise the counter to 3, and the
                // fourth sees 3, disconnects and calls OnConnectionLost, about 30 s after the
                // first pass. The counter is then reset to 0 and immediately raised to 1.
                if (GlobalClass.HeartReceiveCount >= sh)
                {
                    Common.Log("心跳断开连接。。。。。。。。。。");
                    GlobalClass.HeartReceiveCount = 0;
                    SmartClient.Disconnect();
                    // OnConnectionLost runs here on the heartbeat thread, not on Unity's main
                    // thread.
                    OnConnectionLost();

                }
                GlobalClass.HeartReceiveCount += 1;
            }
            else
            {
                // Outside a room, or after IsStartHeartSend is set, misses are not counted.
                GlobalClass.HeartReceiveCount = 0;
            }

            Thread.Sleep(sendTime * 1000);
        }



    }

    /// <summary>
    /// 启动心跳
    /// </summary>
    public void StartHeart()
    {
        // Each call starts another independent loop; nothing in this class stops one.
        Thread heartThread = new Thread(SendHeartData);
        // A background thread, so it ends with the program as the player's threads do on quit.
        heartThread.IsBackground = true;
        heartThread.Start();
    }

    /// <summary>
    /// Counter-only loop: it sends nothing and calls Common.DisConnectServer once 3 misses have
    /// accumulated. The counter is not reset here, so while no reply arrives the disconnect call
    /// repeats every 10 s.
    /// </summary>
    private void SendHeart()
    {
        while (true)
        {
            int rh = 3;
            if (GlobalClass.HeartReceiveCount >= rh)
            {

                Common.Log("客户端心跳断开连接。。。。。。。。。。" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff"));
                Common.DisConnectServer();//客户端进行关闭，不走重连机制
            }
            if (GlobalClass.RoomUsersList.Count > 0 && !GlobalClass.IsStartHeartSend)
            {
                GlobalClass.HeartReceiveCount += 1;
            }
            else
            {
                GlobalClass.HeartReceiveCount = 0;
            }

            int shh = 10;
            Thread.Sleep(shh * 1000);
        }

    }

    /// <summary>
    /// 系统送钱
    /// </summary>
    /// <param name="message"></param>
    public virtual void SystemSendMoney(object message)
    {
        MessageStruct.PresentMoney Money =
            DataParse.AnalysisData<MessageStruct.PresentMoney>((byte[])message);
        NGUITools.SetActive(Tip2, true);
        Tip2.animation.Play("creatRoom");
        Tip2.GetComponent<UIPanel>().Refresh();
        // The notice is built from the reply's lessMoney, currentCount, money and totalCount.
        Tip2_content.GetComponent<UILabel>().text = "您金币少于" + Money.lessMoney.ToString() +
            "，系统第" + Money.currentCount.ToString() + "次赠送" + Money.money.ToString() + "金币，每天赠送" + Money.totalCount.ToString() + "次。";
        UIEventListener.Get(Tip2_confirm).onClick = go => Tip2.animation.Play("creatRoom1");
        UIEventListener.Get(TIp2_close).onClick = go => Tip2.animation.Play("creatRoom1");
    }

    /// <summary>
    /// 加入了房间
    /// </summary>
    /// <param name="room"></param>
    public virtual void OnJoinRoom(SmartFoxClientAPI.Data.Room room)
    {

    }

    /// <summary>
    /// Empty here. SendHeartData calls it from its background thread after a heartbeat timeout.
    /// </summary>
    public virtual void OnConnectionLost()
    {


    }

    /// <summary>
    /// 服务器连接成功
    /// </summary>
    public virtual void OnConnection(bool success, string error)
    {
        // Success with a recorded loss type means a reconnect, so ReLoginServer logs in again.
        // Every other case, including a successful connection while LostConnectType is 0, shows
        // the failure dialog and clears IsConnectIngAnotherServer.
        if (success && LostConnectType != 0)//断线重连成功
        {
            
            ReLoginServer();
            
        }
        else
        {

            IsConnectIngAnotherServer = false;
            NGUITools.SetActive(Tip2, true);
            Tip2.animation.Play("creatRoom");
            Tip2_content.GetComponent<UILabel>().text = "连接服务器失败.........";
            UIEventListener.Get(Tip2_confirm).onClick = go => Tip2.animation.Play("creatRoom1");
            UIEventListener.Get(TIp2_close).onClick = go => Tip2.animation.Play("creatRoom1");

        }
    }

    /// <summary>
    /// 收到房间列表
    /// </summary>
    /// <param name="roomList"></param>
    public virtual void OnRoomList(Hashtable roomList)
    {
        Common.Log("房间列表");
    }

    /// <summary>
    /// 用户登陆结果
    /// </summary>
    /// <param name="success">是否成功</param>
    /// <param name="name">登陆名</param>
    /// <param name="error">错误信息</param>
    public virtual void OnLogin(bool success, string name, string error)
    {
    }

    public virtual void OnApplicationQuit()
    {
        // Disconnects both clients only when running in the editor; in a built player nothing is
        // closed here.
        if (Application.isEditor)
        {
            if (SmartClient.IsConnected())
            {
                SmartClient.Disconnect();
            }
            SmartFox _sfc = new SmartFox();
            if (_sfc.IsConnected)
            {
                _sfc.DisConnectServer();
            }
        }
    }

    public virtual void FixedUpdate()
    {
        // Pumping the queue here runs every SFSEvent handler on Unity's main thread, once per
        // physics step. A subclass override that drops this call stops all server events from
        // being handled.
        SmartClient.ProcessEventQueue();
    }

    public virtual void OnLogout()
    {
    }

    public void OnUserCountChange(SmartFoxClientAPI.Data.Room room)
    {
    }

    IEnumerator ShowTip()
    {
        // IsShowTips stays true for 2 s. Overlapping calls each start their own coroutine, so the
        // first one to finish clears the flag: calls at 0 s and 1.5 s leave it false from 2 s.
        IsShowTips = true;
        yield return new WaitForSeconds(2);
        IsShowTips = false;
    }

    public void ShowTips()
    {
        StartCoroutine(ShowTip());
    }

    IEnumerator CountTip()
    {
        yield return new WaitForSeconds(2);
        // TipsCount is reset to 0 two seconds after CountTips is called, whatever its value is at
        // that moment.
        TipsCount = 0;
    }

    public void CountTips()
    {
        StartCoroutine(CountTip());
    }

    public virtual void LeaveDeskResult(object message)
    {
        
    }

    protected virtual void SendUserLeave()
    {
        MessageStruct.UserLeftAction ua = new MessageStruct.UserLeftAction();
        // Status 0 is a normal leave, while ForceUserLeave sends the same message with status 2;
        // both use main id 301 directly.
        ua.status = 0;
        this.SendData<MessageStruct.UserLeftAction>(ua,
          301,
          (int)MessageID.AssistantID.ASS_USER_LEFT);
    }

    protected virtual void ForceUserLeave()
    {
        MessageStruct.UserLeftAction ua = new MessageStruct.UserLeftAction();
        ua.status = 2;
        // IsQiangTuing makes BackToHall defer its logout and disconnect.
        GlobalClass.IsQiangTuing = true;
        this.SendData<MessageStruct.UserLeftAction>(ua,
          301,
          (int)MessageID.AssistantID.ASS_USER_LEFT);
    }

    public virtual void CloseHelp()
    {
        // Closes the client if the connection is already gone; with a live connection it does
        // nothing.
        if (!SmartClient.IsConnected())
        {
            Common.Log("服务器丢失连接。。。。。。。。。。。。。。。。。。。。。。。。。");
            Common.CloseClient();
            return;
            

        }
    }

    public void GetMantchRank(object message)
    {
        List<MessageStruct.MatchRank> RoomMatchRank =
            DataParse.ByteListToStructList<MessageStruct.MatchRank>((byte[])message);
        // The whole match ranking is replaced with this reply's entries.
        GlobalClass.RoomMatchRank.Clear();
        GlobalClass.RoomMatchRank.AddRange(RoomMatchRank);
    }

    public virtual void UserRank(object message)
    {
        MessageStruct.UserRank RoomMyRank=
            DataParse.AnalysisData<MessageStruct.UserRank>((byte[])message);
        GlobalClass.Level = RoomMyRank.level;
        GlobalClass.WinMoney = RoomMyRank.winMoney;
        GlobalClass.MatchCount = RoomMyRank.matchCount;
    }

    /// <summary>
    /// 更新玩家的个性头像
    /// </summary>
    /// <param name="message"></param>
    public void UserOtherInfo(object message)
    {
        MessageStruct.UserOtherInfo OtherInfo =
            DataParse.AnalysisData<MessageStruct.UserOtherInfo>((byte[])message);
        // .Value throws InvalidOperationException if no friend detail has been stored yet;
        // OnExtensionResponse logs the exception.
        MessageStruct.GetUserInfoResult result = GlobalClass.LastViewFriendDetail.Value;
        // A reply for a user other than the last one viewed is ignored.
        if (OtherInfo.dwUserID != result.dwUserID)
        {
            Debug.Log("请求的玩家ID和返回的ID不一致！请求的ID:" + result.dwUserID + "____返回的ID:" + OtherInfo.dwUserID);
            return;        
        }
        result.age = OtherInfo.age;
        result.city = OtherInfo.city.ToString();
        result.email = OtherInfo.email.ToString();
        result.Logo = OtherInfo.myHeadLogo.ToString();
        GlobalClass.LastFriendLogo = LogoLoad.GetLogo(OtherInfo.myHeadLogo, OtherInfo.dwUserID, result.bBoy == 1 ? true : false);
        // result is a copy of the stored value, so it must be assigned back for the changes to
        // take effect.
        GlobalClass.LastViewFriendDetail = result;         
    }

    /// <summary>
    /// 完成任务的消息
    /// </summary>
    /// <param name="message"></param>
    public virtual void CompleatMisssionMessage(object message)
    { 
        
    }
    /// <summary>
    /// 显示比赛场提示
    /// </summary>
    /// <param name="message"></param>
    public virtual void MatchBeginNotice(object message)
    {

    }

    /// <summary>
    /// 收到GM的消息
    /// </summary>
    /// <param name="message"></param>
    public void GetMsgFroGm(object message)
    {
        MessageStruct.GMToPlayer Msg =
            DataParse.AnalysisData<MessageStruct.GMToPlayer>((byte[])message);

        NGUITools.SetActive(Tip2, true);
        Tip2.animation.Play("creatRoom");
        Tip2_content.GetComponent<UILabel>().text = "GM提示您：\r\n" + Msg.msgContent;
        UIEventListener.Get(Tip2_confirm).onClick = go => Tip2.animation.Play("creatRoom1");
        UIEventListener.Get(TIp2_close).onClick = go => Tip2.animation.Play("creatRoom1");
    }

    /// <summary>
    /// 服务器剩余时间
    /// </summary>
    /// <param name="message"></param>
    public void LeftTime(object message)
    {
        GlobalClass.MatchLeftTime =
            (DataParse.AnalysisData<MessageStruct.LeftTime>((byte[])message)).lefttime;
        // Only one countdown thread is started at a time. Later replies just overwrite
        // MatchLeftTime, which the running thread keeps decrementing.
        if (GlobalClass.GameTime == null)
        {
            GlobalClass.GameTime = new Thread(GameTimer);
            GlobalClass.GameTime.Start();
        }
    }

    /// <summary>
    /// 获取服务器剩余时间
    /// </summary>
    private void GameTimer()
    {
        while (true)
        {
            // Decrements once per second down to 0. A negative value is never decremented and
            // never equals 0, so the loop keeps running.
            if (GlobalClass.MatchLeftTime > 0)
            {
                GlobalClass.MatchLeftTime-=1;
            }
         
            Thread.Sleep(1000);
            if (GlobalClass.MatchLeftTime == 0)
            {
                try
                {
                    GlobalClass.GameTime = null;
                    // GameTime is cleared first so LeftTime can start a new thread. Abort then
                    // raises ThreadAbortException here, and the runtime raises it again at the end
                    // of the catch block, so logging it does not keep the thread alive.
                    Thread.CurrentThread.Abort();
                }
                catch (ThreadAbortException e)
                {
                    Common.Log("终止定时器异常:" + e.Message);
                }
            }

        }
    }

    /// <summary>
    /// 收到强制下线的消息
    /// </summary>
    /// <param name="message"></param>
    public virtual void Get_ServerReset(object message)
    {
        Common.Log("收到服务器维护消息--------------------");
        // Same shutdown as AnotherLogin, except that the buttons close the client and hide the
        // dialog instead of quitting.
        bAnotherLogin = true;
        if (SmartClient.IsConnected())
        {
            SmartClient.Disconnect();
        }

        SmartFox _sfc = new SmartFox();
        if (_sfc.IsConnected)
        {
            _sfc.DisConnectServer();
        }
        GlobalClass.IsStartHeartSend = true;
        NGUITools.SetActive(Tip2, true);
        Tip2.animation.Play("creatRoom");
        Tip2_content.GetComponent<UILabel>().text = "服务器即将例行维护，请及时下线！";
        UIEventListener.Get(Tip2_confirm).onClick = (GameObject go) =>
		{
			Common.CloseClient();
		Tip2.animation.Play("creatRoom1");
	};
        UIEventListener.Get(TIp2_close).onClick = (GameObject go) =>
		{
			Common.CloseClient();
		Tip2.animation.Play("creatRoom1");
	};
    }
    #endregion

    #region 适配
    public static void AdaptiveUI()
    {
        // The reference layout is 1280 units wide by 720 high.
        int initHeight = 1280;
        int initWidth = 720;

        UIRoot mainRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;

        if (mainRoot != null)
        {
            // When the screen's height-to-width ratio exceeds 720/1280 (0.5625), the UI height is
            // scaled so that 1280 units span the width. A 2048×1536 screen (ratio 0.75) gets
            // round(1280 / 2048 × 1536) = 960. A 1920×1080 screen, exactly 0.5625, takes the else
            // branch and keeps 720.
            if (Convert.ToSingle(Screen.height) / Screen.width > Convert.ToSingle(initWidth) / initHeight)
            {

                mainRoot.manualHeight = Mathf.RoundToInt((Convert.ToSingle(initHeight) / Screen.width) * Screen.height);
            }
            else
            {
                mainRoot.manualHeight = initWidth;
            }
        }
    }
    #endregion
}
