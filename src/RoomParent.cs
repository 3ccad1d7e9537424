/*
 * Runs the desk-selection lobby of a game room. Awake checks the room connection, requests desk
 * and user data once per session, caches scene widgets by name, builds a fixed pool of 60 desk
 * tiles or 20 match-rank rows, and binds click handlers. Update redraws that pool every 30th frame
 * from GlobalClass.RoomUsersList and RoomDeskList, which the network handlers rewrite. Handlers
 * mostly raise flags that OnGUI acts on in its next pass, and every join request is sent through
 * Joindesk. A room switch logs out, clears the shared lists and sets BChangeRoomIng so
 * OnConnectionLost reconnects instead of prompting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SmartFoxClientAPI;
using UnityEngine;

/// <summary>
/// ShowDesktopsList and ShowLoading are empty here, and OnGUI calls them on every pass, so nothing
/// is drawn through them unless a derived class overrides them. Awake, Chatsubmit, PopupItem and
/// RoomDeskInfo are virtual as well. Members used here without a declaration, such as Tip2, LaBa,
/// money and LostConnectType, come from CommonParent.
/// </summary>
public class RoomParent : CommonParent
{
    /// <summary>
    /// Static, so a single list is shared by every instance of this class and its derived scenes
    /// for the life of the app.
    /// </summary>
    protected static List<string> pattern = new List<string>();

    /// <summary>
    /// 是否正在加载数据
    /// </summary>
    protected bool IsLoadingRes = false;

    /// <summary>
    /// When true, OnConnectionLost returns at once, neither prompting nor reconnecting.
    /// </summary>
    protected bool shuttingDown;

    protected string[] RoomsName = null;

    /// <summary>
    /// Set in Awake only after the room connection check passes. FixedUpdate and OnGUI do nothing
    /// until it is true, and OnApplicationQuit only intercepts quitting while it is true. The
    /// lost-connection dialog clears it before reloading scene 0.
    /// </summary>
    protected bool started = false;

    protected GUISkin GameSkin;
    protected Texture bg = null;
    protected Texture PlayerHead = null;
    /// <summary>
    /// Scratch value for Creatdesk: the one-based number of the desk being refreshed. The Find
    /// lambdas there read this field rather than a copy, so they must run before it changes; they
    /// match DeskNumber and DeskID against DeskNum - 1.
    /// </summary>
    protected int DeskNum = 0;
    protected string msg;
    protected Texture Hall_BG = null;
    protected Texture Room_BK = null;

    /// <summary>
    /// Built in Awake after the connection check. The chat, speaker, leave and announcement
    /// handlers all write into it, so they depend on Awake having passed that check.
    /// </summary>
    protected RoomChatWindow ChatWindow = null;
    private ToolBar toolBar = null;
    protected HallRightNavUI hrnav = null;
    private AnnouncementView announcementView = null;

    private HallShop hallshop = null;
    /// <summary>
    /// Breadcrumb text built from the coin value and the room's position among rooms with the same
    /// coin. Positions 0 to 9 get a '0' before the one-based number: position 2 yields '房间-03', and
    /// position 12 yields '房间-13'.
    /// </summary>
    private string RoomName = string.Empty;

    public Vector2 deskScrollPosition = Vector2.zero;

    /// <summary>
    /// Raised by Joindesk when a seat request is sent. While it is true, the hall, shop, quick-join
    /// and desk-entry handlers ignore clicks, and OnApplicationQuit does not return to the hall.
    /// </summary>
    protected bool IsJoinDeskIng = false;

    private Hall Main;
    public Activitys Activity;

    protected Hashtable AllRoomList = new Hashtable();

    private GameObject qiehuan;
    private GameObject XiaXianTip, XX_confirm;

    /// <summary>
    /// Step rate for the animation index in Update. Because index = (int)(Time.time * 12 % 16), the
    /// index advances 12 times a second through 0..15 and wraps about every 1.33 s.
    /// </summary>
    private int Persecond = 12;
    #region 比赛开赛提示比赛跳转

    /// <summary>
    /// True from logging out of one room server until RoomLoginResult reports success.
    /// OnConnectionLost reads it to connect to GlobalClass.CurrentRoomInfo instead of showing the
    /// lost-connection dialog.
    /// </summary>
    private bool BChangeRoomIng;
    /// <summary>
    /// Raised by MatchBeginNotice outside match rooms. While it is true, OnGUI rebinds the match
    /// dialog's buttons on every pass, and those buttons lower it.
    /// </summary>
    private bool BMatchTipRoom = false;
    public bool flg = true;
    public bool flag = true;
    private Rect MatchTipWindow = new Rect(340f, 289.5f, 457f, 318f);
    private RoomInfo MatchRoom;
    /// <summary>
    /// Latest match-start notice. Its gameid decides whether the match dialog asks the hall for
    /// another game's room list. Its roomid picks the room in that list or in GlobalClass.RoomList.
    /// </summary>
    MessageStruct.MatchBeginNotcie nb = new MessageStruct.MatchBeginNotcie();

    #endregion

    #region 密码房间

    /// <summary>
    /// Raised when the chosen desk needs a password. OnGUI then drops the VIP-create flag, opens
    /// PassWordTip once and binds its confirm button to resend joindesk with the typed password.
    /// </summary>
    protected bool BPaswindow = false;
    private bool BVipRoomWindow = false;
    private Rect VipCreatRoomWindow = new Rect(340f, 289.5f, 312f, 205f);
    /// <summary>
    /// 房间类型（true 表示地主，false 表示斗地主）
    /// </summary>
    private bool toggleDizhu = true;

    #endregion


    /// <summary>
    /// Pending seat request, shared between the click that builds it and whatever fills in its
    /// password later. The PassWordTip confirm closure and ASS_RESPONSE_DESK_PWD both send this
    /// same object.
    /// </summary>
    private MessageStruct.JoinDesk joindesk;
    private CommonParent Form;
    /// <summary>
    /// Password read from mima_input, trimmed, when the create button is pressed. An empty value
    /// makes the create request carry the fixed default literal. It is cleared whenever the
    /// VIP-create panel closes.
    /// </summary>
    private string PassWorld = string.Empty;
    /// <summary>
    /// Text that PassWordWindow checks: a non-empty value that does not parse as an integer loses
    /// its last character.
    /// </summary>
    private string pwtip = string.Empty;
    private Rect PWWindow = new Rect(340f, 289.5f, 312f, 165f);
    /// <summary>
    /// Open state of the IMGUI limit dropdown driven by VIPCreat; picking any entry in ShowLimi
    /// closes it.
    /// </summary>
    private bool BMoneyLimi = false;
    private Rect SelectlimiRect = new Rect(380f, 320f, 80f, 100f);
    private Vector2 SelectLimiScrollPostion = new Vector2(0, 0);
    /// <summary>
    /// Minimum-coin setting for a created desk, where 1 means none was chosen. Any other value
    /// needs VIP level 3 or higher in both the NGUI and the IMGUI create paths.
    /// </summary>
    private int Moenylimit = 1;
    /// <summary>
    /// Caption of the IMGUI limit dropdown. ShowLimi sets it to the chosen number, or back to the
    /// 'choose' text for 0 or 1.
    /// </summary>
    private string tex = "请选择";


    #region 大厅房间

    private List<UserInfo> utempUsers;
    private ClientDeskInfo udesk;
    public GUISkin MsgBoxSkin;
    private GameObject DeskIns, MatchIns, MatchHead;
    private GameObject Grid;
    private UIGrid ngui_grid;
    private int iscreat;
    private List<UserInfo> tempUsers;
    private ClientDeskInfo desk;
    /// <summary>
    /// Desk tiles keyed 0..59 by zero-based desk index. creatDs fills it once, and Creatdesk reuses
    /// the same objects, toggling, renaming and restyling them instead of creating new ones.
    /// </summary>
    Dictionary<int, GameObject> nroom;
    /// <summary>
    /// Match-rank rows keyed 0..19, built by creatDs in match rooms and refilled by CreatMatchItem.
    /// </summary>
    Dictionary<int, GameObject> nMatchList;
    private Transform[] allChildren;
    bool isHuangGuan;

    private GameObject Enter, quickjoin, fanhui, creattable, VipRoom, close,
                       bujiabei, jiabei;
    /// <summary>
    /// Double-stakes choice in the VIP-create panel, which becomes DiZhuChenger 1 or 0 in the
    /// create request. Awake resets it to false.
    /// </summary>
    private bool Bjiabei = false;
    private GameObject mima_input;
    private int val = 0;
    public Vector2 playerScrolPosition = Vector2.zero;

    private GameObject PopupList, poplable, xianzhilable;
    private GameObject ButtonCreat;
    /// <summary>
    /// One-shot flag raised by ButtonCreat_btn. On its next pass while VipRoom is active, OnGUI
    /// validates VIP rights, sends or rejects the request and lowers the flag, so each press sends
    /// at most one request.
    /// </summary>
    private bool Bcrear = false;

    /// <summary>
    /// Marquee object handed to announcementView.show on each OnGUI pass while the hall state is
    /// DeskSelect; it starts hidden.
    /// </summary>
    public GameObject zouma;
    private GameObject laba_button, laba_close, laba_count;
    /// <summary>
    /// Cached label for the speaker count, written from GlobalClass.LabaCount on every OnGUI pass
    /// outside match rooms.
    /// </summary>
    private UILabel labaCount;
    private GameObject ButtonCent;
    private GameObject RoomInfoOb, RoomInfo_close;
    private List<string> deskinsNum;
    /// <summary>
    /// Zero-based desk index of the tile last opened in the room-info panel, parsed from the name
    /// of its Enter child. RoomIFEnterBtn joins this desk.
    /// </summary>
    private int RoomClickNum = 0;
    private GameObject Player0_nickname, Player1_nickname, Player2_nickname, Player3_nickname;
    private GameObject jinbiPlayer0_count, jinbiPlayer1_count, jinbiPlayer2_count, jinbiPlayer3_count;
    private GameObject Player0_icon, Player1_icon, Player2_icon, Player3_icon;
    private GameObject RoomInfo_EnterBtn;

    private GameObject roomshopbtn;

    #endregion

    #region 登录界面的提示语

    /// <summary>
    /// These public text fields are serialized on the component, so their values are set in the
    /// scene, not here. The dialogs join them to names, numbers and VIP levels.
    /// </summary>
    public string enterRoomInfo;
    public string enterRoomInfo1;
    public string yaoqingstr;
    public string vipCreatstr1;
    public string vipCreatstr2;
    public string KickUserTipstr1_1;
    public string KickUserTipstr1_2;
    public string KickUserTipstr1_3;
    public string KickUserTipstr1_4;
    public string KickUserTipstr11;
    public string KickUserTipstr2;
    public string KickUserTipstr3;
    public string KickUserTipstr4;
    public string blackListPlayer;
    public string deskfullstr;
    public string MatchLeftTime;
    public string MatchLeftTime1;
    public string moenylimit;

    public string lostconnect1;
    public string lostconnect2;
    public string matchTipstr;
    public string matchmoneyLimitstr;

    #endregion

    #region 密码弹框

    private GameObject PassWordTip, PassWordTip_confirm, PassWordTip_close, PassWordTip_input;
    /// <summary>
    /// Lets the PassWordTip open animation play once per attempt. The desk-entry handlers raise it,
    /// OnGUI lowers it right after opening the dialog, and Awake and the match dialog lower it too.
    /// </summary>
    public bool isShowjoindesktip = true;
    private string PWstr;
    /// <summary>
    /// One-shot that makes OnGUI fill and open Tip2 with matchTipstr only on the first pass after a
    /// match notice. The share-failure handler also lowers it.
    /// </summary>
    private bool ismatchtipshow = false;
    /// <summary>
    /// Raised by GameRoomList when the player's coins are below the limit of the notice's room.
    /// </summary>
    private bool isMatchmonetlimit;
    #endregion

    #region 个人信息面板

    private GameObject left_top, RoomHall, leftTime;
    private GameObject money_get, shenqibi_get, LaBabuy_button;

    #endregion

    #region 设置界面
    /// <summary>
    /// Let OnGUI copy the saved UserPrefs choices into the setting toggles only on the first pass
    /// after the panel opens, so later clicks by the user are not overwritten. shezhi_Event lowers
    /// both.
    /// </summary>
    private bool BshezhiChange = false;
    private bool BshezhiyaoqingChange = false;
    /// <summary>
    /// Private-chat and invite choices (0, 1 or 2). OnGUI reads them from the toggles on each pass
    /// while the settings panel is visible, and setting_confirme_Event writes them to UserPrefs.
    /// They stay -1 until then.
    /// </summary>
    private int miliaotype = -1;
    private int yaoqingtype = -1;
    #endregion

    #region 密码弹框

    /// <summary>
    /// Share button and room tag label, found by name in Awake.
    /// </summary>
    private GameObject fenxiang, roomtag;

    #endregion

    /// <summary>
    /// Runs before the lobby's first frame. With no room connection it disconnects and returns
    /// before anything else, so started stays false and FixedUpdate and OnGUI stay idle. Otherwise
    /// it sets the chat handler, builds helper views, finds every widget by name, builds the tile
    /// pool and binds handlers. Order matters: creatDs needs Grid, ngui_grid, RoomHall and the
    /// buttons already found, jinbixianzhi needs PopupList, and the fee text needs fuwufei.
    /// </summary>
    public virtual void Awake()
    {
         
        // Keeps the app running without focus, so FixedUpdate still drains the network event
        // queues.
        Application.runInBackground = true;
        Application.targetFrameRate = 60;
        GlobalClass.HeartReceiveCount = 0;
        foreach (Camera cam in Camera.allCameras)
        {
            cam.aspect = 16.0f / 9.0f; // 将camera的比例强制设置成16:9
        }

        // Returns before started, ChatWindow or any widget is assigned.
        if ( !SmartClient.IsConnected() )
        {
            Common.Log( "进入房间丢失连接。。。。。。。。。。" );
            Common.DisConnectServer();
            return;
        }
        // The two room requests go out only on the first Awake of a room session, tracked by
        // GlobalClass.IsRequestDeskData. flg then keeps the loading sprite visible through
        // ConnectSeverLoading until RoomDeskInfo lowers it. If the flag was already set, neither
        // the requests nor the sprite appear.
        if ( !GlobalClass.IsRequestDeskData )
        {
            Common.Log( "请求桌子数据" );
            SendData( 300, 47 );
            SendData( 300, 31 );
            GlobalClass.IsRequestDeskData = true;
            flg = true;
        }
        else { flg = false; }
        // OnGUI draws the announcement marquee only in this state.
        GlobalClass.CurrentHallState = CurrentState.DeskSelect;
        // Plain assignment replaces any previously set public-message delegate, so room chat from
        // the SmartFox client reaches only this instance's OnPublicMessage.
        SmartFoxClientAPI.SFSEvent.onPublicMessage = new SmartFoxClientAPI.SFSEvent.OnPublicMessageDelegate( OnPublicMessage );
        started = true;
        // Must exist before AddSystemMessage below, which writes into it.
        ChatWindow = new RoomChatWindow( 720, 560, 309, 180, this );
        AddSystemMessage( msg );


        if ( GlobalClass.IsLeaveDesktop )
        {
            GlobalClass.IsLeaveDesktop = false;
        }

        toolBar = new ToolBar();
        hrnav = new HallRightNavUI( true, this, null ); //游戏大厅
        // The lobby starts with the local player's desk number at -1.
        GlobalClass.CurrentPlayer.DeskNumber = -1;

        PublicSkin = Resources.Load( "Login/Guiskin/HallSkin" ) as GUISkin;
        MsgBoxSkin = Resources.Load( "Login/Guiskin/MsgBoxSkin" ) as GUISkin;

        roomtag = GameObject.Find( "roomtag" );

        // updateAnnountList points the view at the newest announcement before the Chang coroutine
        // starts.
        announcementView = new AnnouncementView( PublicSkin );
        updateAnnountList();
        StartCoroutine( announcementView.Chang() );
        // Builds the room labels from the current room's position among rooms with the same coin.
        // Example: with three rooms at Coin 500 and the current one second, index is 1, RoomName
        // becomes '500金币场>房间-02', and Label1 becomes 500, then the Label text, then 2. The empty
        // catch leaves the labels unchanged on any failure, such as a roomtag child not being
        // found.
        if ( GlobalClass.CurrentRoomInfo != null )
        {
            try
            {
                List<RoomInfo> temppList = GlobalClass.RoomList.FindAll( item => item.Coin == GlobalClass.CurrentRoomInfo.Coin );
                int index = temppList.IndexOf( GlobalClass.CurrentRoomInfo );
                if ( index.ToString().Length == 1 )
                {
                    RoomName = GlobalClass.CurrentRoomInfo.Coin + "金币场>房间-0" + ( index + 1 );
                }
                else
                {
                    RoomName =  GlobalClass.CurrentRoomInfo.Coin + "金币场>房间-" + ( index + 1 );
                }
                string tagName = FindChild( roomtag, "Label" ).GetComponent<UILabel>().text;

                FindChild( roomtag, "Label1" ).GetComponent<UILabel>().text = GlobalClass.CurrentRoomInfo.Coin + tagName +( index + 1 );
            }
            catch { }
        }

        // A match room was picked before this scene loaded. It becomes current, the room
        // connection is closed and the shared lists are cleared. BChangeRoomIng then makes the
        // resulting OnConnectionLost connect to the new room's server. Every room switch in this
        // class repeats this sequence.
        if ( GlobalClass.JoinMatchRoom != null )
        {
            GlobalClass.CurrentRoomInfo = GlobalClass.JoinMatchRoom;
            GlobalClass.JoinMatchRoom = null;
            SmartClient.Logout();
            SmartClient.Disconnect();
            GlobalClass.RoomUsersList.Clear();
            GlobalClass.RoomDeskList.Clear();
            GlobalClass.OtherUsersInRoom.Clear();
            BChangeRoomIng = true;
            LostConnectType = 1; //连接到房间服务器
            GlobalClass.IsStartHeartSend = true;
            try
            {
                List<RoomInfo> temppList = GlobalClass.RoomList.FindAll( item => item.Coin == GlobalClass.CurrentRoomInfo.Coin );
                int index = temppList.IndexOf( GlobalClass.CurrentRoomInfo );
                if ( index.ToString().Length == 1 )
                {
                    RoomName =MatchRoom.Coin + "金币场>房间-0"+ ( index + 1 );
                }
                else
                {
                    RoomName = MatchRoom.Coin+"金币场>房间-"+ ( index + 1 );
                }
            }
            catch { }
        }

        // Created before creatDs, which adds the 60 desk tiles to it.
        nroom = new Dictionary<int, GameObject>();
        Login = GameObject.Find( "Login" );
        nickname = GameObject.Find( "nickname" );
        money = GameObject.Find( "money" );
        shenqibi = GameObject.Find( "shenqibi" );
        VIP = GameObject.Find( "VIP" );

        Grid = GameObject.Find( "Grid" );
        NGUITools.SetActive( VIP, false );
        // Grid must be present in the scene, because creatDs, CreatMatchItem and Creatdesk all use
        // ngui_grid.
        ngui_grid = Grid.GetComponent<UIGrid>();

        //获取按钮
        quickjoin = GameObject.Find( "quickjoin" );
        fanhui = GameObject.Find( "fanhui" );
        VipRoom = GameObject.Find( "VipRoom" );
        creattable = GameObject.Find( "creattable" );
        close = GameObject.Find( "close" );
        bujiabei = GameObject.Find( "bujiabei" );
        jiabei = GameObject.Find( "jiabei" );
        PopupList = GameObject.Find( "PopupList" );
        poplable = GameObject.Find( "poplable" );
        xianzhilable = GameObject.Find( "xianzhilable" );
        ButtonCreat = GameObject.Find( "ButtonCreat" );
        mima_input = GameObject.Find( "mima_input" );
        Bjiabei = false;
        zouma = GameObject.Find( "zoumadeng" );
        //公告
        AreaLabel = GameObject.Find( "AreaLabel" );
        //聊天输入框
        CatInput = GameObject.Find( "ChatInput" );
        ChatArea = GameObject.Find( "ChatArea" );
        //喇叭
        laba_button = GameObject.Find( "laba_button" );
        LaBa = GameObject.Find( "LaBa" );
        laba_close = GameObject.Find( "laba_close" );
        laba_input = GameObject.Find( "laba_input" );
        laba_count = GameObject.Find( "laba_count" );

        // Cached once because OnGUI writes the speaker count on every pass.
        labaCount = laba_count.GetComponent<UILabel>();

        Bcrear = false;
        isOnSubmit = false;
        BlabaCent = false;
        BMyInfoWindow = false;
        ButtonCent = GameObject.Find( "ButtonCent" );
        MyPlayInfo = GameObject.Find( "MyPlayInfo" );
        touxiang = GameObject.Find( "touxiang" );
        myinfo_close = GameObject.Find( "myinfo_close" );
        MyuserNIckname = GameObject.Find( "MyuserNIckname" );
        MyuserAccount = GameObject.Find( "MyuserAccount" );
        vip_icon = GameObject.Find( "vip_icon" );
        Myvip_endtime = GameObject.Find( "Myvip_endtime" );
        Mydengji_Lable = GameObject.Find( "Mydengji_Lable" );
        level_lable = GameObject.Find( "myinfo_level" );
        sheng_lable = GameObject.Find( "sheng_lable" );
        ping_lable = GameObject.Find( "ping_lable" );
        fu_lable = GameObject.Find( "fu_lable" );
        shenglv_lable = GameObject.Find( "shenglv_lable" );
        qiangtui_lable = GameObject.Find( "qiangtui_lable" );
        jinbi_count = GameObject.Find( "jinbi_count" );
        shenqibi_count = GameObject.Find( "shenqibi_count" );
        jiangquan_count = GameObject.Find( "jiangquan_count" );
        RoomInfoOb = GameObject.Find( "RoomInfo" );
        RoomInfo_close = GameObject.Find( "RoomInfo_close" );

        BRoomInfoWindow = false;

        Player0_nickname = GameObject.Find( "Player0_nickname" );
        Player1_nickname = GameObject.Find( "Player1_nickname" );
        Player2_nickname = GameObject.Find( "Player2_nickname" );
        Player3_nickname = GameObject.Find( "Player3_nickname" );
        jinbiPlayer0_count = GameObject.Find( "jinbiPlayer0_count" );
        jinbiPlayer1_count = GameObject.Find( "jinbiPlayer1_count" );
        jinbiPlayer2_count = GameObject.Find( "jinbiPlayer2_count" );
        jinbiPlayer3_count = GameObject.Find( "jinbiPlayer3_count" );
        Player0_icon = GameObject.Find( "Player0_icon" );
        Player1_icon = GameObject.Find( "Player1_icon" );
        Player2_icon = GameObject.Find( "Player2_icon" );
        Player3_icon = GameObject.Find( "Player3_icon" );
        RoomInfo_EnterBtn = GameObject.Find( "RoomInfo_EnterBtn" );

        roomshopbtn = GameObject.Find( "roomshopbtn" );

        Tip2 = GameObject.Find( "Tip2" );
        Tip2_confirm = GameObject.Find( "Tip2_confirm" );
        Tip2_content = GameObject.Find( "Tip2_content" );
        TIp2_close = GameObject.Find( "TIp2_close" );

        // Kept lowered until a desk is picked, so OnGUI does not open PassWordTip early.
        isShowjoindesktip = false;

        PassWordTip = GameObject.Find( "PassWordTip" );
        PassWordTip_confirm = GameObject.Find( "PassWordTip_confirm" );
        PassWordTip_close = GameObject.Find( "PassWordTip_close" );
        PassWordTip_input = GameObject.Find( "PassWordTip_input" );

        left_top = GameObject.Find( "left_top" );
        RoomHall = GameObject.Find( "RoomHall" );
        leftTime = GameObject.Find( "leftTime" );

        myinfo_head = GameObject.Find( "myinfo_head" );
        jinbipaiBtn = GameObject.Find( "jinbipaiBtn" );
        blevel = false;
        liwu = GameObject.Find( "liwu" );

        Loading_Sprite = GameObject.Find( "Loading_Sprite" );
        money_get = GameObject.Find( "money_get" );
        jinbi_button = GameObject.Find( "jinbi_button" );
        LaBabuy_button = GameObject.Find( "LaBabuy_button" );

        //设置界面
        shezhi = GameObject.Find( "shezhi" );
        Setting = GameObject.Find( "Setting" );
        setting_close = GameObject.Find( "setting_close" );
        setting_confirme = GameObject.Find( "setting_confirme" );
        setting_jieshouhaoyoumiliao = GameObject.Find( "setting_jieshouhaoyoumiliao" );
        setting_jieshouhaoyouyaoqing = GameObject.Find( "setting_jieshouhaoyouyaoqing" );
        setting_jieshoumiliao = GameObject.Find( "setting_jieshoumiliao" );
        setting_jieshouyaoqing = GameObject.Find( "setting_jieshouyaoqing" );
        setting_Nojieshoumiliao = GameObject.Find( "setting_Nojieshoumiliao" );
        setting_Nojieshouyaoqing = GameObject.Find( "setting_Nojieshouyaoqing" );

        //分享账号
        fenxiang = GameObject.Find( "fenxiang" );
        fenxiangTip = GameObject.Find( "fenxiangTip" );

        fuwufei = GameObject.Find( "fuwufei" );
        qiehuan = GameObject.Find( "qiehuan" );
        //未成年防止游戏过度沉迷，已达和谐游戏时间通知游戏将closeapp掉

        XiaXianTip = GameObject.Find( "XiaXianTip" );
        XX_confirm = GameObject.Find( "XX_confirm" );


        // ShareSDK component on the object named Camera. Its share and user-info callbacks come
        // back to the two handlers bound here.
        ssdk = GameObject.Find( "Camera" ).GetComponent<cn.sharesdk.unity3d.ShareSDK>();

        ssdk.shareHandler = OnShareResultHandler;
        ssdk.showUserHandler = OnGetUserInfoResultHandler;

        nMatchList = new Dictionary<int, GameObject>();
        deskinsNum = new List<string>();

        // Every popup starts hidden; button handlers and OnGUI open them later.
        NGUITools.SetActive( zouma, false );
        NGUITools.SetActive( VipRoom, false );
        NGUITools.SetActive( LaBa, false );
        NGUITools.SetActive( MyPlayInfo, false );
        NGUITools.SetActive( RoomInfoOb, false );
        NGUITools.SetActive( leftTime, false );
        NGUITools.SetActive( Tip2, false );
        NGUITools.SetActive( PassWordTip, false );
        NGUITools.SetActive( Loading_Sprite, false );

        NGUITools.SetActive( Setting, false );
        NGUITools.SetActive( fenxiangTip, false );
        NGUITools.SetActive( XiaXianTip, false );

        //创建房间快速加入
        UIEventListener.Get( quickjoin ).onClick += kuaisuruzhuo;
        //返回大厅
        UIEventListener.Get( fanhui ).onClick += fanhuidating;
        //创建VIP房间
        UIEventListener.Get( creattable ).onClick += VipCreatroom;
        UIEventListener.Get( close ).onClick += VipClose;
        UIEventListener.Get( bujiabei ).onPress += BuJiabei_btn;
        UIEventListener.Get( jiabei ).onPress += jiabei_btn;
        // PopupItem runs whenever the popup selection changes and turns the selected text into
        // Moenylimit.
        EventDelegate.Add( PopupList.GetComponent<UIPopupList>().onChange, PopupItem );
        UIEventListener.Get( ButtonCreat ).onClick += ButtonCreat_btn;
        //喇叭button
        UIEventListener.Get( laba_button ).onClick += lababtn;
        UIEventListener.Get( laba_close ).onClick += labaclosebtn;
        EventDelegate.Add( CatInput.GetComponent<UIInput>().onSubmit, Chatsubmit );
        //喇叭发送按钮
        UIEventListener.Get( ButtonCent ).onClick += LaBaCent;
        //我的个人信息面板
        UIEventListener.Get(touxiang).onClick += MyPlayerInfo;
        UIEventListener.Get( myinfo_close ).onClick += myinfo_closebtn;
        //房间属性面板
        UIEventListener.Get( RoomInfo_close ).onClick += CloseRoominfowindow;
        UIEventListener.Get( RoomInfo_EnterBtn ).onClick += RoomIFEnterBtn;
        //快速商城按钮
        UIEventListener.Get( roomshopbtn ).onClick += roomshopbtnEvn;
        //房间提示弹框按钮
        UIEventListener.Get( Tip2_confirm ).onClick += Tip2_confirmEvn;
        //个人信息金币牌按钮
        UIEventListener.Get( jinbipaiBtn ).onClick = jinbipaibtn;
        //money购买按钮
        UIEventListener.Get( money_get ).onClick = money_getEvebt;
        UIEventListener.Get( jinbi_button ).onClick = MyInfojinbi_Event;
        UIEventListener.Get( LaBabuy_button ).onClick = MyInfojinbi_Event;
        //设置按钮
        UIEventListener.Get( shezhi ).onClick = shezhi_Event;
        UIEventListener.Get( setting_close ).onClick = setting_close_Event;
        UIEventListener.Get( setting_confirme ).onClick = setting_confirme_Event;
        UIEventListener.Get( fenxiang ).onClick = fenxiang_Event;
        UIEventListener.Get( qiehuan ).onClick = qiehuan_Event;
        //未成年防止游戏过度沉迷，已达和谐游戏时间通知游戏将closeapp掉
        UIEventListener.Get( XX_confirm ).onClick += ShiMingLogoutEvent;


        // Needs nroom and nMatchList, both created above, and the widgets found above.
        creatDs();
        // Fills the four popup entries from the current room's coin value.
        jinbixianzhi();
        isinvoking = false;
        // Normal rooms show both the single and the doubled tax (Tax 100 shows 100 and 200); match
        // rooms show only the single tax. RoomDeskInfo later rewrites this label using its own
        // GameID test.
        if ( !GlobalClass.CurrentRoomInfo.bMatchRoom )
        {
            string fei = "普通场消耗服务费" + GlobalClass.CurrentRoomInfo.Tax + "金币, 加倍场消耗服务费" + GlobalClass.CurrentRoomInfo.Tax * 2 + "金币";
            fuwufei.GetComponent<UILabel>().text = fei;
        }
        else
        {
            string fei = "比赛场消耗服务费" + GlobalClass.CurrentRoomInfo.Tax + "金币";
            fuwufei.GetComponent<UILabel>().text = fei;
        }
        // After a WeChat login, GlobalClass.WXHeadTex becomes the avatar texture.
        if ( GlobalClass.iswixinilogin )
        {

            touxiang.GetComponent<UITexture>().mainTexture = GlobalClass.WXHeadTex;
        }
    }

    /// <summary>
    /// Runs every frame and relies on fields that Awake sets: CurrentRoomInfo, the grids and the
    /// tile dictionaries.
    /// </summary>
    void Update()
    {
        TheTime = (int)( Time.time / 0.33f ) % 2; //这里稍大于0.25f保证close按钮闪烁时字不乱
        // Example at Time.time 1.0: TheTime = (int)(3.03) % 2 = 1, and index = (int)(12 % 16) =
        // 12.
        index = ( int )( Time.time * Persecond % 16.0f );
        // Every 30th frame, about twice a second at the 60 fps target set in Awake, it rebuilds
        // either the match ranking or the desk tiles from the shared lists.
        if ( Time.frameCount % 30 == 0 )
        {
            if ( GlobalClass.CurrentRoomInfo.bMatchRoom )
            {
                CreatMatchItem();
            }
            else
                Creatdesk();
        }

    }

    /// <summary>
    /// In the editor it also closes the hall and room connections. While the lobby is running, the
    /// quit is cancelled and the player is sent back to the hall. If a seat request is pending, the
    /// quit is still cancelled but nothing else happens.
    /// </summary>
    public override void OnApplicationQuit()
    {
        if ( UnityEngine.Application.isEditor )
        {
            SmartFox nowconnect = new SmartFox();
            nowconnect.DisConnectServer();
            SmartClient.Disconnect();
        }
        if ( started )
        {
            UnityEngine.Application.CancelQuit();
            if ( !IsJoinDeskIng )
            {
                LostConnectType = 2; //连接到大厅
                BackToHall();
            }

        }
    }

    /// <summary>
    /// A successful connection is passed to CommonParent. A failure clears
    /// IsConnectIngAnotherServer so the navigation handlers work again, then shows lostconnect1;
    /// either button returns to the hall.
    /// </summary>
    public override void OnConnection( bool success, string error )
    {
        if ( success )
        {
            base.OnConnection( success, error );
        }
        else
        {
            IsConnectIngAnotherServer = false;
            NGUITools.SetActive( Tip2, true );
            Tip2.animation.Play( "creatRoom" );
            Tip2.GetComponent<UIPanel>().Refresh();//刷新UIPanel
            Tip2_content.GetComponent<UILabel>().text = lostconnect1;
            // Tip2 is a single popup shared by every dialog in this class. Assigning onClick with
            // = replaces the previous dialog's actions, so each caller sets both its confirm and
            // its close behaviour.
            UIEventListener.Get( Tip2_confirm ).onClick = delegate ( GameObject go )
            {
                LostConnectType = 2; //连接到大厅
                BackToHall();
                Tip2.animation.Play( "creatRoom1" );
            };
            UIEventListener.Get( TIp2_close ).onClick = delegate ( GameObject go )
            {
                LostConnectType = 2; //连接到大厅
                BackToHall();
                Tip2.animation.Play( "creatRoom1" );
            };
        }
    }

    /// <summary>
    /// Network events are processed here on the main thread, once per physics step: the room
    /// client's queue first, then the hall SmartFox queue. Nothing is processed before started is
    /// set.
    /// </summary>
    public override void FixedUpdate()
    {
        if ( !started )
        {
            return;
        }
        SmartClient.ProcessEventQueue();
        SmartFox nowconnect = new SmartFox();
        nowconnect.ProcessEventQueue();
    }

    /// <summary>
    /// Ignored when the account was logged in elsewhere or the lobby is shutting down. With the
    /// room client down and no room switch under way, it shows lostconnect2; either button closes
    /// every connection, resets the session flags and lists, and reloads scene 0. During a room
    /// switch it connects to CurrentRoomInfo's server instead, and RoomLoginResult lowers
    /// BChangeRoomIng on success.
    /// </summary>
    public override void OnConnectionLost()
    {

        Debug.Log( "==11==bAnotherLogin===" + bAnotherLogin );
        if ( bAnotherLogin ) return;
        if ( shuttingDown ) return;
        else
        {
            Debug.Log( "=============fangjian duanxian==========1111111111=====" );
            // Captured by both button closures so they can close the hall connection when the
            // player confirms.
            SmartFox hallconnet = new SmartFox();

            if ( !SmartClient.IsConnected() && !BChangeRoomIng )
            {
                NGUITools.SetActive( Tip2, true );
                Tip2.GetComponent<UIPanel>().Refresh();//刷新UIPanel
                Tip2.animation.Play( "creatRoom" );
                Tip2_content.GetComponent<UILabel>().text = lostconnect2;
                Debug.Log( "=============fangjian duanxian==========222222=====" );
                UIEventListener.Get( Tip2_confirm ).onClick = delegate ( GameObject go )
                {
                    Tip2.animation.Play( "creatRoom1" );
                    started = false;
                    LostConnectType = 0; //与大厅或者房间断开连接
                    if ( hallconnet.IsConnected )
                    {
                        hallconnet.DisConnectServer();
                    }
                    if ( SmartClient.IsConnected() )
                    {
                        SmartClient.Logout();
                        SmartClient.Disconnect();
                    }
                    SmartFox nowconnect = new SmartFox();
                    if ( nowconnect.IsConnected )
                    {
                        nowconnect.DisConnectServer();
                    }
                    // Resetting these globals makes the next lobby Awake request desk data again,
                    // and lets the next session start without the old room's users, desks or
                    // friend detail.
                    GlobalClass.IsStartHeartSend = true;
                    GlobalClass.IsRequestHallData = false;
                    GlobalClass.RoomUsersList.Clear();
                    GlobalClass.RoomDeskList.Clear();
                    GlobalClass.OtherUsersInRoom.Clear();
                    GlobalClass.IsRequestDeskData = false;
                    GlobalClass.IsCircleBaoMing = false;

                    GlobalClass.LastViewFriendDetail = null;
                    Application.LoadLevel( 0 );
                };

                UIEventListener.Get( TIp2_close ).onClick = delegate ( GameObject go )
                {
                    Tip2.animation.Play( "creatRoom1" );
                    started = false;
                    if ( hallconnet.IsConnected )
                    {
                        hallconnet.DisConnectServer();
                    }
                    LostConnectType = 0; //与大厅或者房间断开连接
                    SmartFox nowconnect = new SmartFox();
                    nowconnect.DisConnectServer();
                    if ( SmartClient.IsConnected() )
                    {
                        SmartClient.Logout();
                        SmartClient.Disconnect();
                    }
                    SmartFox Curconnect = new SmartFox();
                    if ( Curconnect.IsConnected )
                    {
                        Curconnect.DisConnectServer();
                    }
                    GlobalClass.IsStartHeartSend = true;
                    GlobalClass.IsRequestHallData = false;
                    GlobalClass.RoomUsersList.Clear();
                    GlobalClass.RoomDeskList.Clear();
                    GlobalClass.OtherUsersInRoom.Clear();
                    GlobalClass.IsRequestDeskData = false;
                    GlobalClass.IsCircleBaoMing = false;

                    GlobalClass.LastViewFriendDetail = null;
                    Application.LoadLevel( 0 );
                };
                Debug.Log( "=============fangjian duanxian==========0000=====" );
            }
            else if ( BChangeRoomIng )
            {
                // A room switch is in progress: connect to the newly chosen room, and OnConnection
                // reports the outcome.
                ConnectServer( GlobalClass.CurrentRoomInfo.ServiceIP, GlobalClass.CurrentRoomInfo.ServicePort );
            }
        }
    }


    /// <summary>
    /// Shows the play-time-limit notice and raises GlobalClass.isweichengnian, which makes OnGUI
    /// show it again on every pass so it cannot stay closed. Its only button quits the app.
    /// </summary>
    public void YOUNG_MAN_GAME_TIME_EXPIRED( object message )
    {
        Debug.Log( "===532====YOUNG_MAN_GAME_TIME_EXPIRED===YOUNG_MAN_GAME_TIME_EXPIRED==1111111111111111111111111111111111111=" );
        NGUITools.SetActive( XiaXianTip, true );
        GlobalClass.isweichengnian = true;
    }

    /// <summary>
    /// Coroutine that waits for the WWW request to finish, then uses its texture as the avatar.
    /// </summary>
    IEnumerator downloadWXHead()
    {

        WWW www = new WWW(GlobalClass.wixinimageURl);
        yield return www;
        touxiang.GetComponent<UITexture>().mainTexture = www.texture;
    }

    /// <summary>
    /// Switch-account button. It deletes the saved WeChat login key, lowers the auto-login and
    /// WeChat flags and raises isqiehuan. It then closes every connection and resets the same
    /// session state as the lost-connection dialog before loading scene 0.
    /// </summary>
    void qiehuan_Event( GameObject go )
    {
        if ( PlayerPrefs.HasKey( "playerwxlogininfolist" ) )
        {
            PlayerPrefs.DeleteKey( "playerwxlogininfolist" );
        }
        GlobalClass.autoLogined = false;
        GlobalClass.iswixinilogin = false;
        GlobalClass.isqiehuan = true;
        LostConnectType = 0; //与大厅或者房间断开连接
        SmartFox nowconnect = new SmartFox();
        nowconnect.DisConnectServer();
        NGUITools.SetActive( chonglianTip2, false );
        if ( SmartClient.IsConnected() )
        {
            SmartClient.Logout();
            SmartClient.Disconnect();
        }
        SmartFox Curconnect = new SmartFox();
        if ( Curconnect.IsConnected )
        {
            Curconnect.DisConnectServer();
        }
        GlobalClass.IsStartHeartSend = true;
        GlobalClass.IsRequestHallData = false;
        GlobalClass.RoomUsersList.Clear();
        GlobalClass.RoomDeskList.Clear();
        GlobalClass.OtherUsersInRoom.Clear();
        GlobalClass.IsRequestDeskData = false;
        GlobalClass.IsCircleBaoMing = false;

        GlobalClass.LastViewFriendDetail = null;
        Application.LoadLevel( 0 );
    }

    /// <summary>
    /// Shares a webpage card to WeChat Moments, taking the title and image from CommonParent's
    /// static fields. ShareSDK reports the outcome to OnShareResultHandler, which Awake bound.
    /// </summary>
    void fenxiang_Event( GameObject go )
    {

        cn.sharesdk.unity3d.ShareContent content = new cn.sharesdk.unity3d.ShareContent();
        content.SetText( "乐游天地【延边养风麻将】玩游戏还能赢话费！延边人手机没这个你就OUT啦！" );
        content.SetImageUrl( CommonParent.fenxiang_ImgUrl );
        content.SetTitle( CommonParent.fenxiang_content );
        Debug.Log( "===fenxiang_Event====fenxiang_content==" + CommonParent.fenxiang_content );
        Debug.Log( "===fenxiang_Event====fenxiang_ImgUrl==" + CommonParent.fenxiang_ImgUrl );
        content.SetTitleUrl( "http://app.gamehall.example/AppContent.html" );
        content.SetSite( "Mob-ShareSDK" );
        content.SetSiteUrl( "http://app.gamehall.example" );
        content.SetUrl( "http://app.gamehall.example" );
        content.SetComment( "test description" );
        content.SetShareType( ( int )cn.sharesdk.unity3d.ContentType.Webpage );

        ssdk.ShareContent( cn.sharesdk.unity3d.PlatformType.WeChatMoments, content );


    }

    /// <summary>
    /// On success it counts the share in fenxiangcount, which makes OnGUI hide the share hint, and
    /// asks ShareSDK for the user info so the openid can be sent on. On failure it shows a retry
    /// message on Tip2; a cancel is only logged.
    /// </summary>
    void OnShareResultHandler( int reqID, cn.sharesdk.unity3d.ResponseState state,
                               cn.sharesdk.unity3d.PlatformType type, Hashtable result )
    {
        if ( state == cn.sharesdk.unity3d.ResponseState.Success )
        {
            print( "========================share successfully - share result :======================" );
            print( MiniJSON.jsonEncode( result ) );
            GlobalClass.CurrentPlayer.fenxiangcount++;

            ssdk.GetUserInfo( cn.sharesdk.unity3d.PlatformType.WeChatMoments );
        }
        else if ( state == cn.sharesdk.unity3d.ResponseState.Fail )
        {
            print( "fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"] );
            print( "fail! error code = " + result["error_code"] + "; error msg = " + result["error_msg"] );

            NGUITools.SetActive( Tip2, true );
            Tip2.GetComponent<UIPanel>().Refresh();//刷新UIPanel
            Tip2.animation.Play( "creatRoom" );
            Tip2_content.GetComponent<UILabel>().text = "分享失败，请稍后再试！";
            ismatchtipshow = false;
            UIEventListener.Get( Tip2_confirm ).onClick = delegate ( GameObject ob )
            {
                Tip2.animation.Play( "creatRoom1" );
            };
            UIEventListener.Get( TIp2_close ).onClick = delegate ( GameObject ob )
            {
                Tip2.animation.Play( "creatRoom1" );
            };
        }
        else if ( state == cn.sharesdk.unity3d.ResponseState.Cancel )
        {
            print( "===========================cancel ===============================!" );
        }
    }

    /// <summary>
    /// On success the openid from the result is sent as a Send_WEIXIN message with codes 200 and
    /// 520 through this scene's SendData. Failure and cancel are only logged.
    /// </summary>
    void OnGetUserInfoResultHandler( int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result )
    {
        if ( state == cn.sharesdk.unity3d.ResponseState.Success )
        {

            print( "=============get user info result :===================" );
            print( MiniJSON.jsonEncode( result ) );


            MessageStruct.Send_WEIXIN weixin = new MessageStruct.Send_WEIXIN();
            weixin.uid = result["openid"].ToString();

            this.SendData( weixin, 200, 520 );

            print( "=========Get userInfo success !Platform :=======ob====" + result["openid"] + "==============" );
        }
        else if ( state == cn.sharesdk.unity3d.ResponseState.Fail )
        {
            print( "fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"] );
        }
        else if ( state == cn.sharesdk.unity3d.ResponseState.Cancel )
        {
            print( "================cancel ================1111111=========!" );
        }

    }

    /// <summary>
    /// These are three separate checks, not an else-if chain. Positive WXMoney reports the reward,
    /// notifies the hall and redraws the coins after 1.5 s. Nonzero WXCount reports the daily
    /// limit, and both zero reports the daily task complete. If WXMoney is positive and WXCount is
    /// nonzero, both dialogs run and the second text replaces the first on the shared Tip2.
    /// </summary>
    public override void WEIXIN_Result( object message )
    {

        MessageStruct.WEIXINMoney sendMoney = DataParse.AnalysisData<MessageStruct.WEIXINMoney>( ( byte[] )message );
        Debug.Log( "====sendMoney.WXMoney=11111111=room=" + sendMoney.WXMoney + "==sendMoney.WXCount==" + sendMoney.WXCount );
        if ( sendMoney.WXMoney > 0 )
        {
            SmartFox smart = new SmartFox();
            smart.SendData( 200, 232 ); //分享给服务器
            Debug.Log( "====sendMoney.currentCount===" + sendMoney.currentCount );
            NGUITools.SetActive( Tip2, true );
            Tip2.GetComponent<UIPanel>().Refresh();//刷新UIPanel
            Tip2.animation.Play( "creatRoom" );
            Tip2_content.GetComponent<UILabel>().text = "恭喜您分享成功,！获得金币:" + sendMoney.WXMoney;
            StartCoroutine( delayrefmoney() );
            UIEventListener.Get( Tip2_confirm ).onClick = delegate ( GameObject ob )
            {
                Tip2.animation.Play( "creatRoom1" );
            };
            UIEventListener.Get( TIp2_close ).onClick = delegate ( GameObject ob )
            {
                Tip2.animation.Play( "creatRoom1" );
            };
        }


        if ( sendMoney.WXCount != 0 )
        {
            NGUITools.SetActive( Tip2, true );
            Tip2.GetComponent<UIPanel>().Refresh();//刷新UIPanel
            Tip2.animation.Play( "creatRoom" );
            Tip2_content.GetComponent<UILabel>().text = "您的微信账号已超出每日分享次数限制";
            UIEventListener.Get( Tip2_confirm ).onClick = delegate ( GameObject ob )
            {
                Tip2.animation.Play( "creatRoom1" );
            };
            UIEventListener.Get( TIp2_close ).onClick = delegate ( GameObject ob )
            {
                Tip2.animation.Play( "creatRoom1" );
            };
        }

        if ( sendMoney.WXMoney == 0 && sendMoney.WXCount == 0 )
        {
            Debug.Log( "===sendMoney.WXMoney==0====sendMoney.WXMoney==0==" );
            NGUITools.SetActive( Tip2, true );
            Tip2.GetComponent<UIPanel>().Refresh();//刷新UIPanel
            Tip2.animation.Play( "creatRoom" );
            Tip2_content.GetComponent<UILabel>().text = "您已完成每日分享任务";
            UIEventListener.Get( Tip2_confirm ).onClick = delegate ( GameObject ob )
            {
                Tip2.animation.Play( "creatRoom1" );
            };
            UIEventListener.Get( TIp2_close ).onClick = delegate ( GameObject ob )
            {
                Tip2.animation.Play( "creatRoom1" );
            };
        }


    }

    /// <summary>
    /// Redraws the money label 1.5 s later from whatever WalletMoney holds at that moment. N0 adds
    /// group separators and drops decimals, so 12345 becomes '12,345' under a culture that groups
    /// with commas.
    /// </summary>
    IEnumerator delayrefmoney()
    {
        yield return new WaitForSeconds( 1.5f );
        Debug.Log( "==GlobalClass.CurrentPlayer.WalletMoney==1111=" + GlobalClass.CurrentPlayer.WalletMoney );
        money.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.WalletMoney.ToString( "N0" );
    }

    #region 未成年防止游戏过度沉迷，已达和谐游戏时间通知游戏将closeapp掉
    /// <summary>
    /// Quits the app; inside the editor Application.Quit has no effect.
    /// </summary>
    public void ShiMingLogoutEvent( GameObject go )
    {
        Debug.Log( "====ShiMingLogoutEvent==ShiMingLogoutEvent=====ShiMingLogoutEvent===" );
        Application.Quit();
    }

    #endregion

    /// <summary>
    /// Immediate-mode callback, called several times per frame, which stays idle until Awake sets
    /// started. Each pass it syncs overlays with global flags and consumes one-shot flags raised by
    /// click handlers and network callbacks. It also rebinds the password and match dialog buttons
    /// while their flags stay raised. GlobalClass.MsgBox is drawn last, so it appears on top.
    /// </summary>
    void OnGUI()
    {
        if ( !started ) return;

        // Shown again on every pass once the time limit is reached, so closing it has no lasting
        // effect.
        if ( GlobalClass.isweichengnian )
        {
            NGUITools.SetActive( XiaXianTip, true );
        }
        // The share hint stays visible until a share succeeds. SetActive is called only when the
        // state has to change.
        if ( GlobalClass.CurrentPlayer.fenxiangcount > 0 )
        {
            if ( fenxiangTip.activeInHierarchy )
            {
                NGUITools.SetActive( fenxiangTip, false );
            }
        }
        else
        {
            if ( !fenxiangTip.activeInHierarchy )
            {
                NGUITools.SetActive( fenxiangTip, true );
            }
        }
        // The create request is built only while the VIP panel object is active, and is sent only
        // when the create button has raised Bcrear.
        if ( !GlobalClass.CurrentRoomInfo.bMatchRoom )
        {
            if ( VipRoom.activeInHierarchy )
            {
                // This is a new local that hides the joindesk field for this block, so the
                // password dialog and ASS_RESPONSE_DESK_PWD never see this create request.
                MessageStruct.JoinDesk joindesk = new MessageStruct.JoinDesk();
                joindesk.lookMode = 0;
                joindesk.GuiBin = 1;
                if ( Bjiabei )
                {
                    joindesk.DiZhuChenger = 1;
                }
                else
                {
                    joindesk.DiZhuChenger = 0;
                }
                Debug.Log( "=====joindesk.DiZhuChenger======" + joindesk.DiZhuChenger );
                joindesk.moenylimi = Moenylimit;

                if ( Bcrear )
                {
                    if ( GlobalClass.CurrentPlayer.IsVIP < 2 && Moenylimit == 1 && !Bjiabei && string.IsNullOrEmpty( PassWorld ) )
                    {
                        Debug.Log( "====12312312=========" );
                    }
                    //普通用户不能创建VIP房间
                    if ( GlobalClass.CurrentPlayer.IsVIP < 2 )
                    {
                        if ( Moenylimit != 1 || Bjiabei || !string.IsNullOrEmpty( PassWorld ) )
                        {
                            NGUITools.SetActive( Tip2, true );
                            Tip2.animation.Play( "creatRoom" );
                            Tip2.GetComponent<UIPanel>().Refresh();//刷新UIPanel
                            Tip2_content.GetComponent<UILabel>().text = vipCreatstr1;
                            UIEventListener.Get( Tip2_confirm ).onClick = delegate ( GameObject go )
                            {
                                Tip2.animation.Play( "creatRoom1" );
                            };
                            UIEventListener.Get( TIp2_close ).onClick = delegate ( GameObject go )
                            {
                                Tip2.animation.Play( "creatRoom1" );
                            };
                            // Lowering Bcrear stops the next pass from showing the same rejection
                            // again.
                            Bcrear = false;
                            BVipRoomWindow = false;
                            return;
                        }



                    }
                    if ( GlobalClass.CurrentPlayer.IsVIP < 3 && Moenylimit != 1 )
                    {

                        NGUITools.SetActive( Tip2, true );
                        Tip2.animation.Play( "creatRoom" );
                        Tip2.GetComponent<UIPanel>().Refresh();//刷新UIPanel
                        Tip2_content.GetComponent<UILabel>().text = vipCreatstr2;
                        UIEventListener.Get( Tip2_confirm ).onClick = delegate ( GameObject go )
                        {
                            Tip2.animation.Play( "creatRoom1" );
                        };
                        UIEventListener.Get( TIp2_close ).onClick = delegate ( GameObject go )
                        {
                            Tip2.animation.Play( "creatRoom1" );
                        };
                        Bcrear = false;
                        BVipRoomWindow = false;
                        return;
                    }
                    // A typed password is sent as entered; otherwise the request carries the same
                    // fixed literal that the desk-entry paths send.
                    if ( !string.IsNullOrEmpty( PassWorld ) )
                    {
                        joindesk.password = PassWorld;
                    }
                    else
                    {
                        joindesk.password = "torsarix";
                    }
                    // Bcrear is lowered after sending, so each press sends at most one request.
                    Joindesk( joindesk );
                    Debug.Log( "=creat111111==" );
                    Bcrear = false;
                }
            }
            // The speaker count is refreshed every pass, outside match rooms only.
            labaCount.text = GlobalClass.LabaCount.ToString();
        }




        UICommon.Default.ShowMyInfo( this );


        // A nonzero KickUserTip means a kick notice is pending. BackHallTipe shows it and resets
        // the value to 0, so it appears only once.
        if ( GlobalClass.KickUserTip > 0 )
        {
            BackHallTipe();



        }
        // While the password flag is raised, the VIP-create flag is held down and PassWordTip
        // opens only on the pass where isShowjoindesktip is still set.
        if ( BPaswindow )
        {
            BVipRoomWindow = false;
            if ( isShowjoindesktip )
            {
                NGUITools.SetActive( PassWordTip, true );
                PassWordTip.GetComponent<UIPanel>().Refresh();//刷新UIPanel            
                PassWordTip.animation.Play( "creatRoom" );
                isShowjoindesktip = false;
            }
            // Read and trimmed on every pass, so the confirm closure below sees the latest text
            // when clicked.
            PWstr = PassWordTip_input.GetComponent<UIInput>().value.Trim();
            UIEventListener.Get( PassWordTip_confirm ).onClick = delegate ( GameObject ob )
            {
                // Confirming with empty text does nothing and keeps the dialog open.
                if ( string.IsNullOrEmpty( PWstr ) )
                {
                    return;
                }
                // The text, a length of 6 and a space character go to DataParse.InitCharArray. Its
                // characters become the password on the pending joindesk, which is then sent and
                // the flag lowered.
                joindesk.password = new string( DataParse.InitCharArray( PWstr.ToString().ToCharArray(), 6, ' ' ) );
                Debug.Log( "==11111==" );
                Joindesk( joindesk );
                BPaswindow = false;

                PWstr = string.Empty;
                PassWordTip_input.GetComponent<UIInput>().value = string.Empty;
                PassWordTip.animation.Play( "creatRoom1" );
            };

            // Close only plays the hide animation; BPaswindow stays raised until a confirm
            // succeeds.
            UIEventListener.Get( PassWordTip_close ).onClick = delegate ( GameObject ob )
            {
                PassWordTip.animation.Play( "creatRoom1" );
            };


        }
        if ( GlobalClass.CurrentRoomInfo.bMatchRoom )
        {
            MatchRoom_ZheZhao();
        }

        if ( GlobalClass.CurrentHallState == CurrentState.DeskSelect )
        {

            announcementView.show( zouma );

        }

        // Both calls are virtual and empty in this class.
        ShowDesktopsList();
        //Draw System Message List
        ChatWindow.Draw();
        // Shows the loading sprite while flg is raised.
        ShowLoading();
        ConnectSeverLoading();

        // Match-start dialog. Its text is filled only on the first pass after the notice, while
        // its buttons are rebound on every pass as long as BMatchTipRoom is raised.
        if ( BMatchTipRoom )
        {

            // Filling the text once per notice keeps the open animation from replaying on every
            // pass.
            if ( ismatchtipshow )
            {
                NGUITools.SetActive( Tip2, true );
                Tip2.GetComponent<UIPanel>().Refresh();//刷新UIPanel
                Tip2.animation.Play( "creatRoom" );
                Tip2_content.GetComponent<UILabel>().text = matchTipstr;
                isShowjoindesktip = false;
                ismatchtipshow = false;
            }


            UIEventListener.Get( Tip2_confirm ).onClick = delegate ( GameObject ob )
            {
                Tip2.animation.Play( "creatRoom1" );
                BMatchTipRoom = false;

                // For a match in another game, it asks the hall for that game's room list with
                // codes 200 and 206, and GameRoomList finishes the switch from that list.
                if ( GlobalClass.CurrentRoomInfo.GameID != nb.gameid )
                {
                    MessageStruct.GameList gl = new MessageStruct.GameList();
                    gl.uGameID = nb.gameid;
                    SmartFox smart = new SmartFox();
                    smart.SendData<MessageStruct.GameList>( gl, 200, 206 );
                }
                else
                {
                    // For the same game, it finds the notice's room locally and compares coins
                    // with its LimitMoney. If coins are short, a shortfall dialog replaces this
                    // one and the method returns; otherwise the room switch runs.
                    MatchRoom = GlobalClass.RoomList.Find( item => item.RoomID == nb.roomid );
                    if ( GlobalClass.CurrentPlayer.WalletMoney < MatchRoom.LimitMoney )
                    {
                        bool tipShown = false;
                        if ( !tipShown )
                        {
                            NGUITools.SetActive( Tip2, true );
                            Tip2_content.GetComponent<UILabel>().text = matchmoneyLimitstr + MatchRoom.LimitMoney;
                            Tip2.animation.Play( "creatRoom" );
                            Tip2.GetComponent<UIPanel>().Refresh();//刷新UIPanel
                            tipShown = true;
                        }

                        UIEventListener.Get( Tip2_confirm ).onClick = delegate ( GameObject go )
                        {
                            Tip2.animation.Play( "creatRoom1" );
                        };
                        UIEventListener.Get( TIp2_close ).onClick = delegate ( GameObject go )
                        {
                            Tip2.animation.Play( "creatRoom1" );
                        };
                        return;
                    }

                    // The chosen match room becomes current and the connection is dropped;
                    // BChangeRoomIng makes OnConnectionLost reconnect to that room.
                    GlobalClass.CurrentRoomInfo = MatchRoom;
                    SmartClient.Logout();
                    SmartClient.Disconnect();
                    GlobalClass.RoomUsersList.Clear();
                    GlobalClass.RoomDeskList.Clear();
                    GlobalClass.OtherUsersInRoom.Clear();
                    BChangeRoomIng = true;
                    LostConnectType = 1; //连接到房间服务器
                    GlobalClass.IsStartHeartSend = true;

                    try
                    {
                        List<RoomInfo> temppList = GlobalClass.RoomList.FindAll( item => item.Coin == GlobalClass.CurrentRoomInfo.Coin );
                        int index = temppList.IndexOf( GlobalClass.CurrentRoomInfo );
                        if ( index.ToString().Length == 1 )
                        {
                            RoomName = MatchRoom.Coin + "金币场>房间-0" + ( index + 1 );
                        }
                        else
                        {
                            RoomName = MatchRoom.Coin + "金币场>房间-" + ( index + 1 );
                        }
                    }
                    catch { }
                }
            };

            // Close dismisses the tip without switching rooms.
            UIEventListener.Get( TIp2_close ).onClick = delegate ( GameObject ob )
            {
                Tip2.animation.Play( "creatRoom1" );
                BMatchTipRoom = false;
            };



        }



        // The settings panel counts as open while its alpha is above 0.1. On the first such pass,
        // each saved choice (0, 1 or 2) switches on its matching toggle. After that the toggles
        // are read back on every pass, and if several read true, the last one checked wins.
        if ( Setting.GetComponent<UIPanel>().alpha > 0.1f )
        {
            if ( UserPrefs.getInstance().IsAllowChatInSecret == 0 )
            {
                if ( !BshezhiChange )
                {
                    setting_jieshoumiliao.GetComponent<UIToggle>().value = true;
                    setting_jieshoumiliao.GetComponent<UIToggle>().startsActive = true;
                }
                BshezhiChange = true;
            }
            if ( UserPrefs.getInstance().IsAllowChatInSecret == 1 )
            {
                if ( !BshezhiChange )
                {
                    setting_jieshouhaoyoumiliao.GetComponent<UIToggle>().value = true;
                    setting_jieshouhaoyoumiliao.GetComponent<UIToggle>().startsActive = true;
                }
                BshezhiChange = true;
            }
            if ( UserPrefs.getInstance().IsAllowChatInSecret == 2 )
            {
                if ( !BshezhiChange )
                {
                    setting_Nojieshoumiliao.GetComponent<UIToggle>().value = true;
                    setting_Nojieshoumiliao.GetComponent<UIToggle>().startsActive = true;
                }
                BshezhiChange = true;
            }


            if ( UserPrefs.getInstance().IsAllowInvited == 0 )
            {
                if ( !BshezhiyaoqingChange )
                {
                    setting_jieshouyaoqing.GetComponent<UIToggle>().value = true;
                    setting_jieshouyaoqing.GetComponent<UIToggle>().startsActive = true;
                }
                BshezhiyaoqingChange = true;
            }
            if ( UserPrefs.getInstance().IsAllowInvited == 1 )
            {
                if ( !BshezhiyaoqingChange )
                {
                    setting_jieshouhaoyouyaoqing.GetComponent<UIToggle>().value = true;
                    setting_jieshouhaoyouyaoqing.GetComponent<UIToggle>().startsActive = true;
                }
                BshezhiyaoqingChange = true;
            }
            if ( UserPrefs.getInstance().IsAllowInvited == 2 )
            {
                if ( !BshezhiyaoqingChange )
                {
                    setting_Nojieshouyaoqing.GetComponent<UIToggle>().value = true;
                    setting_Nojieshouyaoqing.GetComponent<UIToggle>().startsActive = true;
                }
                BshezhiyaoqingChange = true;
            }
            if ( setting_jieshoumiliao.GetComponent<UIToggle>().value )
            {
                miliaotype = 0;
            }
            if ( setting_jieshouhaoyoumiliao.GetComponent<UIToggle>().value )
            {
                miliaotype = 1;
            }
            if ( setting_Nojieshoumiliao.GetComponent<UIToggle>().value )
            {
                miliaotype = 2;
            }
            if ( setting_jieshouyaoqing.GetComponent<UIToggle>().value )
            {
                yaoqingtype = 0;
            }
            if ( setting_jieshouhaoyouyaoqing.GetComponent<UIToggle>().value )
            {
                yaoqingtype = 1;
            }
            if ( setting_Nojieshouyaoqing.GetComponent<UIToggle>().value )
            {
                yaoqingtype = 2;
            }
        }
        GlobalClass.MsgBox.Show();
    }

    /// <summary>
    /// Toggles the settings flag and re-arms the one-time toggle seeding in OnGUI. The panel is
    /// shown only when the flag turns on.
    /// </summary>
    void shezhi_Event( GameObject go )
    {

        BshezhiWindow = !BshezhiWindow;
        BshezhiChange = false;
        BshezhiyaoqingChange = false;
        if ( BshezhiWindow )
        {
            NGUITools.SetActive( Setting, true );
            Setting.GetComponent<UIPanel>().Refresh();//刷新UIPanel
            Setting.animation.Play( "creatRoom" );
        }
    }

    void setting_close_Event( GameObject go )
    {

        Setting.animation.Play( "creatRoom1" );
        BshezhiWindow = false;
    }

    /// <summary>
    /// Writes miliaotype and yaoqingtype, as last read from the toggles, to UserPrefs.
    /// </summary>
    void setting_confirme_Event( GameObject go )
    {
        Setting.animation.Play( "creatRoom1" );
        BshezhiWindow = false;
        UserPrefs.getInstance().IsAllowChatInSecret = miliaotype;
        UserPrefs.getInstance().IsAllowInvited = yaoqingtype;
    }

    /// <summary>
    /// Coin and speaker purchase buttons. Unless a connection or seat request is in progress, they
    /// set GlobalClass.BackToHallShop to 1 and return to the hall with LostConnectType 2.
    /// </summary>
    void MyInfojinbi_Event( GameObject go )
    {

        if ( !IsConnectIngAnotherServer && !IsJoinDeskIng )
        {
            GlobalClass.BackToHallShop = 1;
            LostConnectType = 2;
            BackToHall();
        }

    }

    /// <summary>
    /// Closes the profile panel with its hide animation.
    /// </summary>
    void MyInfojiangquan_Event( GameObject go )
    {

        MyPlayInfo.animation.Play( "creatRoom1" );
        BMyInfoWindow = false;
    }

    /// <summary>
    /// Follows the same path as MyInfojinbi_Event.
    /// </summary>
    void money_getEvebt( GameObject go )
    {

        if ( !IsConnectIngAnotherServer && !IsJoinDeskIng )
        {
            GlobalClass.BackToHallShop = 1;
            LostConnectType = 2;
            BackToHall();
        }

    }

    void chongzhiEvent( GameObject go )
    {

    }



    /// <summary>
    /// Sets GlobalClass.bJinbipai, then follows the shop button's path.
    /// </summary>
    void jinbipaibtn( GameObject go )
    {
        GlobalClass.bJinbipai = true;
        roomshopbtnEvn( roomshopbtn );

    }

    /// <summary>
    /// Shop button: the same guarded return to the hall, with BackToHallShop set to 1.
    /// </summary>
    void roomshopbtnEvn( GameObject go )
    {
        if ( !IsConnectIngAnotherServer && !IsJoinDeskIng )
        {
            GlobalClass.BackToHallShop = 1;
            LostConnectType = 2;
            BackToHall();
        }

    }



    void Tip2_confirmEvn( GameObject go )
    {

        Tip2.animation.Play( "creatRoom1" );
    }

    /// <summary>
    /// 大厅房间UI
    /// </summary>
    private void creatDs()
    {
        // Builds the tile pool once. Match rooms get a header and 20 rank rows and switch the
        // layout to the match form; other rooms get 60 desk tiles. Every tile starts hidden and is
        // named with a group digit before its one-based number, so sorting the names as text
        // follows desk order: 'DeskIns19' (i = 8) sorts before 'DeskIns210' (i = 9).
        UILabel wujibanluo;
        if ( GlobalClass.CurrentRoomInfo.bMatchRoom )
        {
            NGUITools.SetActive( left_top, false );
            // Header prefab placed under RoomHall at a fixed offset; CreatMatchItem fills its
            // labels.
            MatchHead = NGUITools.AddChild( RoomHall, (GameObject)Resources.Load( "Login/perfab/MatchHead" ) );
            MatchHead.transform.localPosition = new Vector3( -277.67f, 188.53f, 0f );
            // Row height used for rank rows.
            ngui_grid.cellHeight = 58f;
            NGUITools.SetActive( creattable, false );
            NGUITools.SetActive( leftTime, true );
            quickjoin.transform.localPosition = new Vector3( 8.21f, -35.5f, 0f );
            // Rows 0 to 2 get the medal sprites '1' to '3' and 'G1' to 'G3'. Later rows hide
            // Match_icon and use the 'Q' rank icon. The rank label is one-based with a dot, so row
            // 0 shows '1.'.
            for ( int i = 0; i < 20; i++ )
            {
                MatchIns = NGUITools.AddChild( Grid, (GameObject)Resources.Load( "Login/perfab/MatchItem" ) );
                // Names run from MatchIns11 to MatchIns19 for rows 0 to 8, and from MatchIns210 to
                // MatchIns220 for rows 9 to 19.
                if ( i < 9 )
                {
                    MatchIns.name = "MatchIns1" + ( i + 1 );
                }
                if ( i >= 9 && i < 20 )
                {
                    MatchIns.name = "MatchIns2" + ( i + 1 );
                }
                nMatchList.Add( i, MatchIns );
                foreach ( Transform child in MatchIns.GetComponentsInChildren<Transform>() )
                {
                    if ( child.gameObject.name == "MatchItem_rank" )
                    {
                        wujibanluo = child.gameObject.GetComponent<UILabel>();
                        wujibanluo.text = ( i + 1 ).ToString()+".";
                    }
                    if ( child.gameObject.name == "Match_icon" )
                    {
                        if ( i == 0 )
                        {
                            NGUITools.SetActive( child.gameObject, true );
                            child.gameObject.GetComponent<UISprite>().spriteName = "1";
                        }
                        if ( i == 1 )
                        {
                            NGUITools.SetActive( child.gameObject, true );
                            child.gameObject.GetComponent<UISprite>().spriteName = "2";
                        }
                        if ( i == 2 )
                        {
                            NGUITools.SetActive( child.gameObject, true );
                            child.gameObject.GetComponent<UISprite>().spriteName = "3";
                        }
                        if ( i > 2 )
                        {
                            NGUITools.SetActive( child.gameObject, false );
                        }
                    }
                    if ( child.gameObject.name == "MatchItem_Rankicon" )
                    {
                        if ( i == 0 )
                        {
                            NGUITools.SetActive( child.gameObject, true );
                            child.gameObject.GetComponent<UISprite>().spriteName = "G1";
                        }
                        if ( i == 1 )
                        {
                            NGUITools.SetActive( child.gameObject, true );
                            child.gameObject.GetComponent<UISprite>().spriteName = "G2";
                        }
                        if ( i == 2 )
                        {
                            NGUITools.SetActive( child.gameObject, true );
                            child.gameObject.GetComponent<UISprite>().spriteName = "G3";
                        }
                        if ( i > 2 )
                        {
                            child.gameObject.GetComponent<UISprite>().spriteName = "Q";
                            child.gameObject.GetComponent<UISprite>().MakePixelPerfect();
                        }
                    }
                }
                // Rows start hidden; CreatMatchItem shows as many as the ranking has entries.
                NGUITools.SetActive( nMatchList[i], false );
            }
        }
        else
        {
            // Each tile's child tagged Enter is renamed to the zero-based index, such as '7' for
            // the eighth tile, which EnterDesk and ShowroomInfo parse back with int.Parse. The
            // child tagged zhuonumber shows the one-based number.
            for ( int i = 0; i < 60; i++ )
            {
                DeskIns = NGUITools.AddChild( Grid, (GameObject)Resources.Load( "Login/perfab/DeskIns" ) );
                // The first group holds nine tiles and each later group ten: i 0 to 8 get prefix
                // 1, 9 to 18 prefix 2, 19 to 28 prefix 3, and so on up to 49 to 59 with prefix 6.
                if ( i < 9 )
                {
                    DeskIns.name = "DeskIns1" + ( i + 1 );
                }
                if ( i >= 9 && i < 19 )
                {
                    DeskIns.name = "DeskIns2" + ( i + 1 );
                }
                if ( i >= 19 && i < 29 )
                {
                    DeskIns.name = "DeskIns3" + ( i + 1 );
                }
                if ( i >= 29 && i < 39 )
                {
                    DeskIns.name = "DeskIns4" + ( i + 1 );
                }
                if ( i >= 39 && i < 49 )
                {
                    DeskIns.name = "DeskIns5" + ( i + 1 );
                }
                if ( i >= 49 && i < 60 )
                {
                    DeskIns.name = "DeskIns6" + ( i + 1 );
                }
                nroom.Add( i, DeskIns );
                // Clicking the tile itself opens the info panel; clicking its Enter child joins
                // directly through EnterDesk.
                UIEventListener.Get( nroom[i] ).onClick += ShowroomInfo;
                allChildren = DeskIns.GetComponentsInChildren<Transform>();
                foreach ( Transform child in allChildren )
                {
                    if ( child.gameObject.tag == "zhuonumber" )
                    {
                        wujibanluo = child.gameObject.GetComponent<UILabel>();
                        wujibanluo.text = ( i + 1 ).ToString();
                    }
                    if ( child.gameObject.tag == "Enter" )
                    {
                        UIEventListener.Get( child.gameObject ).onClick += EnterDesk;
                        child.gameObject.name = i.ToString();
                    }
                }
                // Tiles start hidden; Creatdesk shows the ones that have users.
                NGUITools.SetActive( nroom[i], false );
            }
        }

    }

    /// <summary>
    /// Searches the parent and all of its active descendants, since GetComponentsInChildren without
    /// includeInactive skips inactive objects. Returns the first object whose name matches exactly,
    /// or null.
    /// </summary>
    public GameObject FindChild( GameObject parent, string childName )
    {
        Transform[] children = parent.GetComponentsInChildren<Transform>();
        foreach ( Transform child in children )
        {
            if ( child.name.Equals( childName ) )
            {
                return child.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// True when any user has IsVIP exactly 3; an empty list gives false. Creatdesk uses it to
    /// style and rename tiles.
    /// </summary>
    private bool IsVip( List<UserInfo> tempUsers )
    {
        foreach ( UserInfo item in tempUsers )
        {
            if ( item.IsVIP == 3 )
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Desk index parsed from the last clicked Enter button; -1 until then.
    /// </summary>
    public int enterNumber = -1;

    /// <summary>
    /// 进入房间
    /// </summary>
    /// <param name="go">Go.</param>
    private void EnterDesk( GameObject go )
    {
        // Refreshes the tiles first, then reads the desk index from the clicked button's name. It
        // proceeds only if the desk has fewer than four users and no connection, seat request or
        // match room blocks it. A blacklisted player at the desk brings up a warning whose confirm
        // still joins; otherwise the seat request is built at once.
        Creatdesk();
        // creatDs gives every Enter child a numeric name, which int.Parse requires here.
        enterNumber = int.Parse( go.name );
        Debug.Log( "=======GameObject==go=====" + enterNumber );
        isShowjoindesktip = true;
        // Users and the desk record are looked up by the zero-based index, matching DeskNumber and
        // DeskID.
        List<UserInfo> tempUsers = GlobalClass.RoomUsersList.FindAll( item => item.DeskNumber == enterNumber );
        ClientDeskInfo desk = GlobalClass.RoomDeskList.Find( item => item.DeskID == ( byte )enterNumber );

        // A desk with four or more users ignores the click.
        if ( tempUsers.Count < 4 )
        {
            if ( !IsConnectIngAnotherServer && !IsJoinDeskIng && !GlobalClass.CurrentRoomInfo.bMatchRoom )
            {
                if ( enterNumber != -1 )
                {
                    string BalckListPlayerName = string.Empty;
                    byte backdeskID = ( byte )enterNumber;
                    // Scans the four seats. The first occupant whose UserID is in MyBlackList
                    // supplies the name for the warning.
                    for ( int i = 0; i < 4; i++ )
                    {
                        if ( desk.UserList[i] != null && GlobalClass.MyBlackList.Exists( item => item.userId == desk.UserList[i].UserID ) )
                        {
                            BalckListPlayerName = desk.UserList[i].NickName;
                            break;
                        }
                    }
                    if ( !BalckListPlayerName.Equals( string.Empty ) )
                    {
                        // Fresh lookups under backdeskID for the confirm closure, which runs
                        // later.
                        List<UserInfo> tempUsers1 = GlobalClass.RoomUsersList.FindAll( item => item.DeskNumber == backdeskID );
                        ClientDeskInfo desk1 = GlobalClass.RoomDeskList.Find( item => item.DeskID == backdeskID );
                        NGUITools.SetActive( Tip2, true );
                        Tip2.GetComponent<UIPanel>().Refresh();//刷新UIPanel
                        Tip2.animation.Play( "creatRoom" );
                        Tip2_content.GetComponent<UILabel>().text = BalckListPlayerName + blackListPlayer;
                        isShowjoindesktip = false;
                        UIEventListener.Get( Tip2_confirm ).onClick = delegate ( GameObject ob )
                        {
                            Tip2.animation.Play( "creatRoom1" );
                            if ( ChatWindow.ShowLabaWindow ) return;
                            // Picks the lowest seat that is empty or whose stored user is not
                            // among the users now listed at this desk. Example: seats 0 and 1 held
                            // by listed users and seat 2 empty gives station 2. If all four match,
                            // deskposition stays -1, which the byte cast turns into 255.
                            int deskposition = -1;
                            if ( desk1.UserList[0] == null || !tempUsers1.Contains( desk1.UserList[0] ) )
                            {
                                deskposition = 0;
                            }
                            else if ( desk1.UserList[1] == null || !tempUsers1.Contains( desk1.UserList[1] ) )
                            {
                                deskposition = 1;
                            }
                            else if ( desk1.UserList[2] == null || !tempUsers1.Contains( desk1.UserList[2] ) )
                            {
                                deskposition = 2;
                            }
                            else if ( desk1.UserList[3] == null || !tempUsers1.Contains( desk1.UserList[3] ) )
                            {
                                deskposition = 3;
                            }
                            Debug.Log( "=======deskposition============" + deskposition );
                            joindesk = new MessageStruct.JoinDesk();
                            joindesk.deskId = backdeskID;
                            joindesk.lookMode = 0;
                            joindesk.station = ( byte )deskposition;
                            joindesk.quickJoin = 0;
                            joindesk.password = "torsarix";
                            joindesk.moenylimi = 1;
                            // On this warning path the password dialog opens only for a VIP desk
                            // whose deskPwd equals 1; the direct path below opens it for any
                            // nonzero deskPwd.
                            if ( desk.guiBin && desk.deskPwd == 1 )
                            {
                                // The request waits in joindesk; OnGUI's password dialog adds the
                                // password and sends it.
                                BPaswindow = true;
                                return;
                            }
                            Joindesk( joindesk );
                        };
                        UIEventListener.Get( TIp2_close ).onClick = delegate ( GameObject ob )
                        {
                            Tip2.animation.Play( "creatRoom1" );
                        };
                    }
                    else
                    {
                        // Clicks are ignored while the speaker window is open.
                        if ( ChatWindow.ShowLabaWindow )
                        {
                            Debug.Log( "------------------" );
                            return;
                        }
                        // Seat entries are the clones that RoomDeskInfo stores, so Contains
                        // compares them through UserInfo equality. The seat rule is the same as on
                        // the warning path.
                        int deskposition = -1;
                        if ( desk.UserList[0] == null || !tempUsers.Contains( desk.UserList[0] ) )
                        {
                            deskposition = 0;
                        }
                        else if ( desk.UserList[1] == null || !tempUsers.Contains( desk.UserList[1] ) )
                        {
                            deskposition = 1;
                        }
                        else if ( desk.UserList[2] == null || !tempUsers.Contains( desk.UserList[2] ) )
                        {
                            deskposition = 2;
                        }
                        else if ( desk.UserList[3] == null || !tempUsers.Contains( desk.UserList[3] ) )
                        {
                            deskposition = 3;
                        }
                        Debug.Log( "=======deskposition===11111=========" + deskposition );
                        joindesk = new MessageStruct.JoinDesk();
                        joindesk.deskId = ( byte )enterNumber;
                        Debug.Log( "==========joindesk.deskId=" + joindesk.deskId );
                        joindesk.lookMode = 0;
                        joindesk.station = ( byte )deskposition;
                        joindesk.quickJoin = 0;
                        joindesk.password = "torsarix";
                        joindesk.moenylimi = 1;
                        // Direct path: any nonzero deskPwd on a VIP desk asks for a password
                        // before sending.
                        if ( desk.guiBin && desk.deskPwd != 0 )
                        {
                            BPaswindow = true;
                            return;
                        }
                        Joindesk( joindesk );
                    }


                }

            }
        }
    }

    /// <summary>
    /// 返回大厅按钮事件
    /// </summary>
    /// <param name="go">Go.</param>
    private void fanhuidating( GameObject go )
    {
        // Back-to-hall button, ignored while a connection or seat request is in progress.
        if ( !IsConnectIngAnotherServer && !IsJoinDeskIng )
        {
            LostConnectType = 2; //连接到大厅
            BackToHall();
        }
    }

    /// <summary>
    /// Both branches send the same message: quickJoin 1 with no desk or seat filled in.
    /// </summary>
    private void kuaisuruzhuo( GameObject go )
    {
        if ( !IsConnectIngAnotherServer && !IsJoinDeskIng )
        {
            if ( GlobalClass.CurrentRoomInfo.bMatchRoom )
            {
                MessageStruct.JoinDesk joindesk1 = new MessageStruct.JoinDesk();
                joindesk1.quickJoin = 1; //快速入座
                Joindesk( joindesk1 );
            }
            else
            {
                MessageStruct.JoinDesk joindesk1 = new MessageStruct.JoinDesk();
                joindesk1.quickJoin = 1; //快速入座
                Joindesk( joindesk1 );
            }

        }

    }

    /// <summary>
    /// Closes the speaker, create and profile panels, then opens the room-info panel and fills its
    /// four seat rows for the clicked tile. Each row is cleared first, then filled from
    /// RoomUsersList by DeskIndex: the nickname, red for any VIP level above 0, the coin count, and
    /// a 'Nan' or 'Nv' icon chosen from Sex.
    /// </summary>
    private void ShowroomInfo( GameObject go )
    {
        if ( LaBa.activeInHierarchy )
        {
            NGUITools.SetActive( LaBa, false );
            BlabaWindow = false;
        }
        if ( VipRoom.activeInHierarchy )
        {
            NGUITools.SetActive( VipRoom, false );
            BVipRoomWindow = false;
        }
        if ( MyPlayInfo.activeInHierarchy )
        {
            NGUITools.SetActive( MyPlayInfo, false );
            BMyInfoWindow = false;
        }
        if ( !RoomInfoOb.activeInHierarchy )
        {
            NGUITools.SetActive( RoomInfoOb, true );
        }
        BRoomInfoWindow = true;

        if ( BRoomInfoWindow )
        {
            RoomInfoOb.animation.Play( "creatRoom" );
            RoomInfoOb.GetComponent<UIPanel>().Refresh();//刷新UIPanel
        }
        // The tile's desk index comes from the name of its Enter child, set in creatDs.
        allChildren = go.GetComponentsInChildren<Transform>();
        foreach ( Transform child in allChildren )
        {
            if ( child.gameObject.tag == "Enter" )
            {
                RoomClickNum = int.Parse( child.gameObject.name );
            }
        }
        Debug.Log( "=====RoomClickNum===============" + RoomClickNum );
        // Seated users of the clicked desk, matched by zero-based DeskNumber.
        List<UserInfo> tempUsers = GlobalClass.RoomUsersList.FindAll( item => item.DeskNumber == RoomClickNum );
        Player0_nickname.GetComponent<UILabel>().text = string.Empty;
        Player1_nickname.GetComponent<UILabel>().text = string.Empty;
        Player2_nickname.GetComponent<UILabel>().text = string.Empty;
        Player3_nickname.GetComponent<UILabel>().text = string.Empty;
        jinbiPlayer0_count.GetComponent<UILabel>().text = string.Empty;
        jinbiPlayer1_count.GetComponent<UILabel>().text = string.Empty;
        jinbiPlayer2_count.GetComponent<UILabel>().text = string.Empty;
        jinbiPlayer3_count.GetComponent<UILabel>().text = string.Empty;
        NGUITools.SetActive( Player0_icon, false );
        NGUITools.SetActive( Player1_icon, false );
        NGUITools.SetActive( Player2_icon, false );
        NGUITools.SetActive( Player3_icon, false );
        foreach ( UserInfo item in tempUsers )
        {
            if ( item.DeskIndex == DeskPosition.Zero )
            {
                Player0_nickname.GetComponent<UILabel>().text = item.NickName;
                jinbiPlayer0_count.GetComponent<UILabel>().text = item.WalletMoney.ToString();
                NGUITools.SetActive( Player0_icon, true );
                // The colour is set on every fill, so a reused label does not keep an earlier
                // player's colour.
                if ( item.IsVIP > 0 )
                {
                    Player0_nickname.GetComponent<UILabel>().color = Color.red;
                }
                else
                {
                    Player0_nickname.GetComponent<UILabel>().color = Color.white;
                }
                if ( item.Sex )
                {
                    Player0_icon.GetComponent<UISprite>().spriteName = "Nan";
                }
                else
                {
                    Player0_icon.GetComponent<UISprite>().spriteName = "Nv";
                }
            }
            if ( item.DeskIndex == DeskPosition.One )
            {
                Player1_nickname.GetComponent<UILabel>().text = item.NickName;
                jinbiPlayer1_count.GetComponent<UILabel>().text = item.WalletMoney.ToString();
                NGUITools.SetActive( Player1_icon, true );
                if ( item.IsVIP > 0 )
                {
                    Player1_nickname.GetComponent<UILabel>().color = Color.red;
                }
                else
                {
                    Player1_nickname.GetComponent<UILabel>().color = Color.white;
                }
                if ( item.Sex )
                {
                    Player1_icon.GetComponent<UISprite>().spriteName = "Nan";
                }
                else
                {
                    Player1_icon.GetComponent<UISprite>().spriteName = "Nv";
                }
            }
            if ( item.DeskIndex == DeskPosition.Two )
            {
                Player2_nickname.GetComponent<UILabel>().text = item.NickName;
                jinbiPlayer2_count.GetComponent<UILabel>().text = item.WalletMoney.ToString();
                NGUITools.SetActive( Player2_icon, true );
                if ( item.IsVIP > 0 )
                {
                    Player2_nickname.GetComponent<UILabel>().color = Color.red;
                }
                else
                {
                    Player2_nickname.GetComponent<UILabel>().color = Color.white;
                }
                if ( item.IsVIP > 0 )
                {
                    Player2_nickname.GetComponent<UILabel>().color = Color.red;
                }
                if ( item.Sex )
                {
                    Player2_icon.GetComponent<UISprite>().spriteName = "Nan";
                }
                else
                {
                    Player2_icon.GetComponent<UISprite>().spriteName = "Nv";
                }
            }
            if ( item.DeskIndex == DeskPosition.Three )
            {
                Player3_nickname.GetComponent<UILabel>().text = item.NickName;
                jinbiPlayer3_count.GetComponent<UILabel>().text = item.WalletMoney.ToString();
                NGUITools.SetActive( Player3_icon, true );
                if ( item.IsVIP > 0 )
                {
                    Player3_nickname.GetComponent<UILabel>().color = Color.red;
                }
                else
                {
                    Player3_nickname.GetComponent<UILabel>().color = Color.white;
                }
                if ( item.Sex )
                {
                    Player3_icon.GetComponent<UISprite>().spriteName = "Nan";
                }
                else
                {
                    Player3_icon.GetComponent<UISprite>().spriteName = "Nv";
                }
            }

        }
    }

    /// <summary>
    /// Join button in the room-info panel, acting on the desk in RoomClickNum. It uses the same
    /// checks and seat rule as EnterDesk, except that its warning closure reuses the desk and user
    /// list captured at click time.
    /// </summary>
    private void RoomIFEnterBtn( GameObject go )
    {
        Creatdesk();
        isShowjoindesktip = true;
        List<UserInfo> tempUsers = GlobalClass.RoomUsersList.FindAll( item => item.DeskNumber == RoomClickNum );
        ClientDeskInfo desk = GlobalClass.RoomDeskList.Find( item => item.DeskID == ( byte )RoomClickNum );
        if ( tempUsers.Count < 4 && !IsConnectIngAnotherServer && !IsJoinDeskIng && !GlobalClass.CurrentRoomInfo.bMatchRoom )
        {
            string BalckListPlayerName = string.Empty;
            byte backdeskID = ( byte )RoomClickNum;
            for ( int i = 0; i < 4; i++ )
            {
                if ( desk.UserList[i] != null && GlobalClass.MyBlackList.Exists( item => item.userId == desk.UserList[i].UserID ) )
                {
                    BalckListPlayerName = desk.UserList[i].NickName;
                    break;
                }
            }
            if ( !BalckListPlayerName.Equals( string.Empty ) )
            {
                NGUITools.SetActive( Tip2, true );
                Tip2.GetComponent<UIPanel>().Refresh();//刷新UIPanel
                Tip2.animation.Play( "creatRoom" );
                Tip2_content.GetComponent<UILabel>().text = BalckListPlayerName + blackListPlayer;
                UIEventListener.Get( Tip2_confirm ).onClick = delegate ( GameObject ob )
                {
                    Tip2.animation.Play( "creatRoom1" );
                    if ( ChatWindow.ShowLabaWindow ) return;
                    int deskposition = -1;
                    if ( desk.UserList[0] == null || !tempUsers.Contains( desk.UserList[0] ) )
                    {
                        deskposition = 0;
                    }
                    else if ( desk.UserList[1] == null || !tempUsers.Contains( desk.UserList[1] ) )
                    {
                        deskposition = 1;
                    }
                    else if ( desk.UserList[2] == null || !tempUsers.Contains( desk.UserList[2] ) )
                    {
                        deskposition = 2;
                    }
                    else if ( desk.UserList[3] == null || !tempUsers.Contains( desk.UserList[3] ) )
                    {
                        deskposition = 3;
                    }
                    joindesk = new MessageStruct.JoinDesk();
                    joindesk.deskId = backdeskID;
                    joindesk.lookMode = 0;
                    joindesk.station = ( byte )deskposition;
                    joindesk.quickJoin = 0;
                    joindesk.password = "torsarix";
                    joindesk.moenylimi = 1;
                    if ( desk.guiBin && desk.deskPwd == 1 )
                    {
                        BPaswindow = true;
                        return;
                    }
                    Joindesk( joindesk );
                };
                UIEventListener.Get( TIp2_close ).onClick = delegate ( GameObject ob )
                {
                    Tip2.animation.Play( "creatRoom1" );
                };

            }
            else
            {

                if ( ChatWindow.ShowLabaWindow )
                {
                    Debug.Log( "------------------" );
                    return;
                }
                int deskposition = -1;
                if ( desk.UserList[0] == null || !tempUsers.Contains( desk.UserList[0] ) )
                {
                    deskposition = 0;
                }
                else if ( desk.UserList[1] == null || !tempUsers.Contains( desk.UserList[1] ) )
                {
                    deskposition = 1;
                }
                else if ( desk.UserList[2] == null || !tempUsers.Contains( desk.UserList[2] ) )
                {
                    deskposition = 2;
                }
                else if ( desk.UserList[3] == null || !tempUsers.Contains( desk.UserList[3] ) )
                {
                    deskposition = 3;
                }
                joindesk = new MessageStruct.JoinDesk();
                joindesk.deskId = ( byte )RoomClickNum;
                Debug.Log( "==========joindesk.deskId=" + joindesk.deskId + "==deskposition==22222=" + deskposition );
                joindesk.lookMode = 0;
                joindesk.station = ( byte )deskposition;
                joindesk.quickJoin = 0;
                joindesk.password = "torsarix";
                joindesk.moenylimi = 1;

                if ( desk.guiBin && desk.deskPwd != 0 )
                {
                    BPaswindow = true;
                    return;
                }
                Joindesk( joindesk );
            }

        }

    }

    /// <summary>
    /// Hides the room-info panel with its close animation.
    /// </summary>
    void CloseRoominfowindow( GameObject go )
    {
        BRoomInfoWindow = false;
        RoomInfoOb.animation.Play( "creatRoom1" );
    }
    /// <summary>
    /// 查看个人信息界面
    /// </summary>
    /// <param name="go">Go.</param>
    private void MyPlayerInfo( GameObject go )
    {
        // Closes the speaker, create and room-info panels, then toggles the profile panel. The
        // panel object stays active; open and closed differ only in which animation plays.
        blevel = true;
        if ( LaBa.activeInHierarchy )
        {
            NGUITools.SetActive( LaBa, false );
            BlabaWindow = false;
        }
        if ( VipRoom.activeInHierarchy )
        {
            NGUITools.SetActive( VipRoom, false );
            BVipRoomWindow = false;
        }
        if ( RoomInfoOb.activeInHierarchy )
        {
            NGUITools.SetActive( RoomInfoOb, false );
            BRoomInfoWindow = false;
        }
        if ( !MyPlayInfo.activeInHierarchy )
        {
            NGUITools.SetActive( MyPlayInfo, true );
        }
        // The flag and the animation stay in step: open plays creatRoom, and close plays
        // creatRoom1.
        BMyInfoWindow = !BMyInfoWindow;
        if ( BMyInfoWindow )
        {
            MyPlayInfo.animation.Play( "creatRoom" );
            MyPlayInfo.GetComponent<UIPanel>().Refresh();//刷新UIPanel
        }
        else
        {
            MyPlayInfo.animation.Play( "creatRoom1" );
        }
    }

    private void myinfo_closebtn( GameObject go )
    {

        BMyInfoWindow = false;
        MyPlayInfo.animation.Play( "creatRoom1" );
    }
    /// <summary>
    /// 查看喇叭消息
    /// </summary>
    /// <param name="go"></param>

    private void lababtn( GameObject go )
    {
        // Speaker panel, unavailable in match rooms. Closing it through this toggle also clears
        // its input.
        if ( !GlobalClass.CurrentRoomInfo.bMatchRoom )
        {
            if ( VipRoom.activeInHierarchy )
            {
                NGUITools.SetActive( VipRoom, false );
                BVipRoomWindow = false;
            }
            if ( MyPlayInfo.activeInHierarchy )
            {
                NGUITools.SetActive( MyPlayInfo, false );
                BMyInfoWindow = false;
            }
            if ( RoomInfoOb.activeInHierarchy )
            {
                NGUITools.SetActive( RoomInfoOb, false );
                BRoomInfoWindow = false;
            }
            if ( !LaBa.activeInHierarchy )
            {
                NGUITools.SetActive( LaBa, true );
            }
            BlabaWindow = !BlabaWindow;
            if ( BlabaWindow )
            {
                LaBa.animation.Play( "creatRoom" );
                LaBa.GetComponent<UIPanel>().Refresh();//刷新UIPanel
            }
            else
            {
                LaBa.animation.Play( "creatRoom1" );
                laba_input.GetComponent<UIInput>().value = string.Empty;
            }
        }
    }

    private void labaclosebtn( GameObject go )
    {

        BlabaWindow = false;
        LaBa.animation.Play( "creatRoom1" );
        laba_input.GetComponent<UIInput>().value = string.Empty;
    }
    /// <summary>
    /// 创建房间 
    /// </summary>
    /// <param name="go">Go.</param>
    private void VipCreatroom( GameObject go )
    {
        // Toggles the VIP-create panel outside match rooms. Closing it resets the popup to the 'no
        // limit' text, Moenylimit to 1 and the password, exactly as VipClose does.
        if ( !GlobalClass.CurrentRoomInfo.bMatchRoom )
        {
            if ( LaBa.activeInHierarchy )
            {
                NGUITools.SetActive( LaBa, false );
                BlabaWindow = false;
            }
            if ( MyPlayInfo.activeInHierarchy )
            {
                NGUITools.SetActive( MyPlayInfo, false );
                BMyInfoWindow = false;
            }
            if ( RoomInfoOb.activeInHierarchy )
            {
                NGUITools.SetActive( RoomInfoOb, false );
                BRoomInfoWindow = false;
            }
            if ( !VipRoom.activeInHierarchy )
            {
                NGUITools.SetActive( VipRoom, true );
            }

            BVipRoomWindow = !BVipRoomWindow;
            if ( BVipRoomWindow )
            {
                VipRoom.animation.Play( "creatRoom" );
                VipRoom.GetComponent<UIPanel>().Refresh();//刷新UIPanel
            }
            else
            {
                VipRoom.animation.Play( "creatRoom1" );
                PopupList.GetComponent<UIPopupList>().value = moenylimit;
                Moenylimit = 1;
                PassWorld = string.Empty;
            }


        }
    }


    private void VipClose( GameObject go )
    {

        BVipRoomWindow = false;
        VipRoom.animation.Play( "creatRoom1" );
        PopupList.GetComponent<UIPopupList>().value = moenylimit;
        Moenylimit = 1;
        PassWorld = string.Empty;
    }

    /// <summary>
    /// Bound to onPress, which NGUI raises on both press and release, so it runs twice per tap with
    /// the same result; the bool argument is ignored. The -01 and -02 sprites mark which button of
    /// the pair is selected.
    /// </summary>
    private void BuJiabei_btn( GameObject go, bool a )
    {
        Bjiabei = false;
        bujiabei.GetComponent<UIButton>().normalSprite = "No-01";
        bujiabei.GetComponent<UISprite>().MakePixelPerfect();
        jiabei.GetComponent<UIButton>().normalSprite = "Jia-01";
        jiabei.GetComponent<UISprite>().MakePixelPerfect();
    }


    /// <summary>
    /// Mirror of BuJiabei_btn that selects double stakes.
    /// </summary>
    private void jiabei_btn( GameObject go, bool a )
    {
        jiabei.GetComponent<UIButton>().normalSprite = "Jia-02";
        jiabei.GetComponent<UISprite>().MakePixelPerfect();
        bujiabei.GetComponent<UIButton>().normalSprite = "No-02";
        bujiabei.GetComponent<UISprite>().MakePixelPerfect();
        Bjiabei = true;
    }
    public virtual void Chatsubmit()
    {
        // Bound in Awake to the chat input's onSubmit; raises isOnSubmit.
        isOnSubmit = true;
    }
    public void LaBaCent( GameObject go )
    {
        // Raises BlabaCent, clears the speaker input and closes the panel.
        BlabaCent = true;
        laba_input.GetComponent<UIInput>().value = string.Empty;
        LaBa.animation.Play( "creatRoom1" );
        BlabaWindow = false;
    }
    /// <summary>
    /// 创建比赛房间
    /// </summary>
    public void CreatMatchItem()
    {
        // Refreshes the match view. The header gets the entrant count and the player's rank and
        // winnings, and up to 20 rows get names and winnings from RoomMatchRank.
        int RankCount = GlobalClass.RoomMatchRank.Count;
        // Remaining time shows as hours and minutes. Example: MatchLeftTime 7384 gives 7384 / 3600
        // = 2, and 7384 % 3600 / 60 = 184 / 60 = 3.
        leftTime.GetComponent<UILabel>().text = GlobalClass.MatchLeftTime / 3600 + MatchLeftTime + GlobalClass.MatchLeftTime % 3600 / 60 + MatchLeftTime1;
        // Builds the pool if the header does not exist yet.
        if ( MatchHead == null )
        {
            creatDs();
        }
        for ( int i = 0; i < MatchHead.transform.childCount; i++ )
        {
            if ( MatchHead.transform.GetChild( i ).gameObject.name == "MatchHead_cansaiNumber" )
            {
                MatchHead.transform.GetChild( i ).gameObject.GetComponent<UILabel>().text = GlobalClass.MatchCount.ToString();
            }
            if ( MatchHead.transform.GetChild( i ).gameObject.name == "MatchHead_Rank" )
            {
                // Level 0 shows '--' and '0'. Otherwise Level is a one-based index, so Level 3
                // reads RoomMatchRank[2].WinMoney.
                if ( GlobalClass.Level == 0 )
                {
                    MatchHead.transform.GetChild( i ).gameObject.GetComponent<UILabel>().text = "--";
                }
                else
                {
                    MatchHead.transform.GetChild( i ).gameObject.GetComponent<UILabel>().text = GlobalClass.Level.ToString();
                }
            }
            if ( MatchHead.transform.GetChild( i ).gameObject.name == "MatchHead_Mymoney" )
            {
                if ( GlobalClass.Level == 0 )
                {
                    MatchHead.transform.GetChild( i ).gameObject.GetComponent<UILabel>().text =  "0";
                }
                else
                {
                    MatchHead.transform.GetChild( i ).gameObject.GetComponent<UILabel>().text = GlobalClass.RoomMatchRank[GlobalClass.Level-1].WinMoney.ToString("N0");
                }
            }
        }
        // Rows beyond the ranking are hidden: with 5 entries, rows 0 to 4 show and 5 to 19 hide.
        // Entries past the twentieth are not shown.
        for ( int i = 0; i < 20; i++ )
        {
            if ( RankCount < i + 1 )
            {
                NGUITools.SetActive( nMatchList[i], false );
            }
            else
            {
                NGUITools.SetActive( nMatchList[i], true );
                for ( int j = 0; j < nMatchList[i].transform.childCount; j++ )
                {
                    if ( nMatchList[i].transform.GetChild( j ).gameObject.name == "MatchItem_playername" )
                    {
                        nMatchList[i].transform.GetChild( j ).gameObject.GetComponent<UILabel>().text = GlobalClass.RoomMatchRank[i].nickName;
                    }
                    if ( nMatchList[i].transform.GetChild( j ).gameObject.name == "MatchItem_money" )
                    {
                        nMatchList[i].transform.GetChild( j ).gameObject.GetComponent<UILabel>().text = GlobalClass.RoomMatchRank[i].WinMoney.ToString("N0");
                    }
                    // The VIP icon is hidden on every shown row.
                    if (nMatchList[i].transform.GetChild(j).gameObject.name == "MatchItem_VIPicon")
                    {
                           NGUITools.SetActive(nMatchList[i].transform.GetChild(j).gameObject,false);
                    }
                }
            }
        }
        // Asks UIGrid to lay out its visible children again after rows were shown or hidden.
        ngui_grid.repositionNow = true;
    }
    public void Creatdesk()
    {
        // Refreshes all 60 tiles from the shared lists. For each index it gathers the seated users
        // and the desk record. With a record, it walks the tile's direct children to set the enter
        // sprite, the crown, double and lock icons, the 'n/4' count and a seated player's name. It
        // then hides tiles with no users, shows the rest, and renames VIP tiles with an AVIP
        // prefix.
        for ( int i = 0; i < 60; i++ )
        {
            // DeskNum becomes i + 1, so the lookups below match desk index i.
            DeskNum = 0;
            DeskNum = i + 1;
            tempUsers = GlobalClass.RoomUsersList.FindAll( item => item.DeskNumber == DeskNum - 1 );
            desk = GlobalClass.RoomDeskList.Find( item => item.DeskID == ( byte )( DeskNum - 1 ) );
            if ( desk != null )
            {
                for ( int j = 0; j < nroom[i].transform.childCount; j++ )
                {
                    if ( nroom[i].transform.GetChild( j ).gameObject.tag == "Enter" )
                    {
                        // 'Jinru' is used while seats remain, and 'Jinru02' at four or more users.
                        if ( tempUsers.Count < 4 )
                        {
                            nroom[i].transform.GetChild( j ).gameObject.GetComponent<UIButton>().normalSprite = "Jinru";
                        }
                        else
                        {
                            nroom[i].transform.GetChild( j ).gameObject.GetComponent<UIButton>().normalSprite = "Jinru02";
                        }
                    }

                    // Tiles with a level-3 user use the 'room01' background and show the crown;
                    // the others use 'room02' and hide it.
                    if ( IsVip( tempUsers ) )
                    {
                        nroom[i].transform.GetComponent<UIButton>().normalSprite = "room01";
                        if ( nroom[i].transform.GetChild( j ).gameObject.tag == "huangguan" )
                        {
                            NGUITools.SetActive( nroom[i].transform.GetChild( j ).gameObject, true );
                        }
                        if ( desk.bJiabei && desk != null )
                        {
                            if ( nroom[i].transform.GetChild( j ).gameObject.tag == "jiabei" )
                            {
                                NGUITools.SetActive( nroom[i].transform.GetChild( j ).gameObject, true );
                            }
                        }
                        else
                        {
                            if ( nroom[i].transform.GetChild( j ).gameObject.tag == "jiabei" )
                            {
                                NGUITools.SetActive( nroom[i].transform.GetChild( j ).gameObject, false );
                            }
                        }
                        if ( desk.deskPwd == 1 && desk != null )
                        {
                            if ( nroom[i].transform.GetChild( j ).gameObject.tag == "jiami" )
                            {
                                NGUITools.SetActive( nroom[i].transform.GetChild( j ).gameObject, true );
                            }
                        }
                        else
                        {
                            if ( nroom[i].transform.GetChild( j ).gameObject.tag == "jiami" )
                            {
                                NGUITools.SetActive( nroom[i].transform.GetChild( j ).gameObject, false );
                            }
                        }
                        if ( nroom[i].transform.GetChild( j ).gameObject.tag == "playernumber" )
                        {
                            // Count text such as '3/4'.
                            nroom[i].transform.GetChild( j ).gameObject.GetComponent<UILabel>().text = tempUsers.Count + "/4";
                            if ( desk.DeskID == 0 )
                            {
                                Debug.Log( "===desk.DeskID==desk.DeskID)=desk.DeskID)=" + tempUsers.Count );
                            }
                            // More than four users at one desk re-queries the list and logs the
                            // desk ID.
                            if ( tempUsers.Count > 4 )
                            {
                                tempUsers = GlobalClass.RoomUsersList.FindAll( item => item.DeskNumber == DeskNum - 1 );
                                Debug.Log( "===desk.DeskID==desk.DeskID)=desk.DeskID)=" + desk.DeskID );
                                nroom[i].transform.GetChild( j ).gameObject.GetComponent<UILabel>().text = tempUsers.Count + "/4";
                            }
                        }
                        if ( nroom[i].transform.GetChild( j ).gameObject.tag == "zhuoname" )
                        {
                            // Stops at the first user in list order seated at position Zero, One
                            // or Two and writes that name. A user at Three is written without
                            // stopping, so a later user in the list replaces that name. Tiles with
                            // no users keep their previous text.
                            foreach ( UserInfo item in tempUsers )
                            {
                                if ( item.DeskIndex == DeskPosition.Zero )
                                {
                                    if ( item != null )
                                    {
                                        nroom[i].transform.GetChild( j ).gameObject.GetComponent<UILabel>().text = item.NickName;
                                    }
                                    break;
                                }
                                else if ( item.DeskIndex == DeskPosition.One )
                                {
                                    if ( item != null )
                                    {
                                        nroom[i].transform.GetChild( j ).gameObject.GetComponent<UILabel>().text = item.NickName;
                                    }
                                    break;
                                }
                                else if ( item.DeskIndex == DeskPosition.Two )
                                {
                                    if ( item != null )
                                    {
                                        nroom[i].transform.GetChild( j ).gameObject.GetComponent<UILabel>().text = item.NickName;
                                    }
                                    break;
                                }
                                else if ( item.DeskIndex == DeskPosition.Three )
                                {
                                    if ( item != null )
                                    {
                                        nroom[i].transform.GetChild( j ).gameObject.GetComponent<UILabel>().text = item.NickName;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        nroom[i].transform.GetComponent<UIButton>().normalSprite = "room02";
                        if ( nroom[i].transform.GetChild( j ).gameObject.tag == "huangguan" )
                        {
                            NGUITools.SetActive( nroom[i].transform.GetChild( j ).gameObject, false );
                        }
                        // Outside VIP tiles, the double and lock icons are only hidden here, never
                        // shown.
                        if ( !desk.bJiabei && desk != null && nroom[i].transform.GetChild( j ).gameObject.tag == "jiabei" )
                        {
                            NGUITools.SetActive( nroom[i].transform.GetChild( j ).gameObject, false );
                        }

                        if ( desk.deskPwd == 0 && desk != null && nroom[i].transform.GetChild( j ).gameObject.tag == "jiami" )
                        {
                            NGUITools.SetActive( nroom[i].transform.GetChild( j ).gameObject, false );
                        }
                        // Count text such as '2/4', taken from a fresh query for this desk.
                        if ( nroom[i].transform.GetChild( j ).gameObject.tag == "playernumber" )
                        {
                            tempUsers = GlobalClass.RoomUsersList.FindAll( item => item.DeskNumber == DeskNum - 1 );
                            nroom[i].transform.GetChild( j ).gameObject.GetComponent<UILabel>().text = tempUsers.Count + "/4";
                            if ( tempUsers.Count > 4 )
                            {
                                tempUsers = GlobalClass.RoomUsersList.FindAll( item => item.DeskNumber == DeskNum - 1 );
                                Debug.Log( "===desk.DeskID==desk.DeskID)=desk.DeskID)=" + desk.DeskID );
                                nroom[i].transform.GetChild( j ).gameObject.GetComponent<UILabel>().text = tempUsers.Count + "/4";
                            }
                        }
                        if ( nroom[i].transform.GetChild( j ).gameObject.tag == "zhuoname" )
                        {
                            foreach ( UserInfo item in tempUsers )
                            {
                                if ( item.DeskIndex == DeskPosition.Zero )
                                {
                                    if ( item != null )
                                    {
                                        nroom[i].transform.GetChild( j ).gameObject.GetComponent<UILabel>().text = item.NickName;
                                    }
                                    break;
                                }
                                else if ( item.DeskIndex == DeskPosition.One )
                                {
                                    if ( item != null )
                                    {
                                        nroom[i].transform.GetChild( j ).gameObject.GetComponent<UILabel>().text = item.NickName;
                                    }
                                    break;
                                }
                                else if ( item.DeskIndex == DeskPosition.Two )
                                {
                                    if ( item != null )
                                    {
                                        nroom[i].transform.GetChild( j ).gameObject.GetComponent<UILabel>().text = item.NickName;
                                    }
                                    break;
                                }
                                else if ( item.DeskIndex == DeskPosition.Three )
                                {
                                    if ( item != null )
                                    {
                                        nroom[i].transform.GetChild( j ).gameObject.GetComponent<UILabel>().text = item.NickName;
                                    }
                                }
                            }
                        }
                    }
                }
            }


            // Desks with no listed users are hidden and get their plain name back, so only
            // occupied desks appear in the grid.
            if ( tempUsers.Count == 0 )
            {

                NGUITools.SetActive( nroom[i], false );
                if ( i < 9 )
                {
                    nroom[i].name = "DeskIns1" + ( i + 1 );
                }
                if ( i >= 9 && i < 19 )
                {
                    nroom[i].name = "DeskIns2" + ( i + 1 );
                }
                if ( i >= 19 && i < 29 )
                {
                    nroom[i].name = "DeskIns3" + ( i + 1 );
                }
                if ( i >= 29 && i < 39 )
                {
                    nroom[i].name = "DeskIns4" + ( i + 1 );
                }
                if ( i >= 39 && i < 49 )
                {
                    nroom[i].name = "DeskIns5" + ( i + 1 );
                }
                if ( i >= 49 && i < 60 )
                {
                    nroom[i].name = "DeskIns6" + ( i + 1 );
                }
            }
            else
            {
                NGUITools.SetActive( nroom[i], true );
            }
            // Renaming example: i = 3 becomes 'AVIP014' with a level-3 user and 'DeskIns14'
            // without one. Names starting with 'A' sort before 'D', so VIP desks come first when
            // names are ordered as text.
            if ( IsVip( tempUsers ) )
            {
                if ( i < 9 )
                {
                    nroom[i].name = "AVIP01" + ( i + 1 );
                }
                if ( i >= 9 && i < 19 )
                {
                    nroom[i].name = "AVIP02" + ( i + 1 );
                }
                if ( i >= 19 && i < 29 )
                {
                    nroom[i].name = "AVIP03" + ( i + 1 );
                }
                if ( i >= 29 && i < 39 )
                {
                    nroom[i].name = "AVIP04" + ( i + 1 );
                }
                if ( i >= 39 && i < 49 )
                {
                    nroom[i].name = "AVIP05" + ( i + 1 );
                }
                if ( i >= 49 && i < 60 )
                {
                    nroom[i].name = "AVIP06" + ( i + 1 );
                }
            }
            if ( !IsVip( tempUsers ) )
            {
                if ( i < 9 )
                {
                    nroom[i].name = "DeskIns1" + ( i + 1 );
                }
                if ( i >= 9 && i < 19 )
                {
                    nroom[i].name = "DeskIns2" + ( i + 1 );
                }
                if ( i >= 19 && i < 29 )
                {
                    nroom[i].name = "DeskIns3" + ( i + 1 );
                }
                if ( i >= 29 && i < 39 )
                {
                    nroom[i].name = "DeskIns4" + ( i + 1 );
                }
                if ( i >= 39 && i < 49 )
                {
                    nroom[i].name = "DeskIns5" + ( i + 1 );
                }
                if ( i >= 49 && i < 60 )
                {
                    nroom[i].name = "DeskIns6" + ( i + 1 );
                }
            }
            //第二个for循环

            if ( desk != null )
            {
                // Only active descendants are visited, so this pass can hide crown, double and
                // lock icons but never reaches ones already hidden. The empty playernumber branch
                // leaves the count from the first pass.
                foreach ( Transform child in nroom[i].GetComponentsInChildren<Transform>() )
                {
                    if ( child.gameObject.tag == "huangguan" && !IsVip( tempUsers ) )
                    {
                        NGUITools.SetActive( child.gameObject, false );
                    }
                    if ( !desk.bJiabei )
                    {
                        if ( child.gameObject.tag == "jiabei" )
                        {
                            NGUITools.SetActive( child.gameObject, false );
                        }
                    }


                    if ( desk.deskPwd == 0 )
                    {
                        if ( child.gameObject.tag == "jiami" )
                        {
                            NGUITools.SetActive( child.gameObject, false );
                        }
                    }
                    if ( child.gameObject.tag == "playernumber" )
                    {
                    }
                    if ( child.gameObject.tag == "zhuoname" )
                    {
                        foreach ( UserInfo item in tempUsers )
                        {
                            if ( item.DeskIndex == DeskPosition.Zero )
                            {

                                if ( item != null )
                                {
                                    child.gameObject.GetComponent<UILabel>().text = item.NickName;
                                }
                                break;
                            }
                            else if ( item.DeskIndex == DeskPosition.One )
                            {
                                if ( item != null )
                                {
                                    child.gameObject.GetComponent<UILabel>().text = item.NickName;
                                }
                                break;
                            }
                            else if ( item.DeskIndex == DeskPosition.Two )
                            {
                                if ( item != null )
                                {
                                    child.gameObject.GetComponent<UILabel>().text = item.NickName;
                                }
                                break;
                            }
                            else if ( item.DeskIndex == DeskPosition.Three )
                            {
                                if ( item != null )
                                {
                                    child.gameObject.GetComponent<UILabel>().text = item.NickName;
                                }
                            }
                        }
                    }
                }
            }
        }
        // A single relayout request after all 60 tiles have changed.
        ngui_grid.repositionNow = true;
    }


    private void jinbixianzhi()
    {
        // Fills popup entries 0 to 3 in place, so the popup must already hold four items. Entry 0
        // is the 'no limit' text with Moenylimit 1, and entry i is Coin * 2 * (2i - 1) * 100.
        // Example for Coin 5: 1000, 3000 and 5000.
        for ( int i = 0; i < 4; i++ )
        {
            if ( i == 0 )
            {
                Moenylimit = 1;
                PopupList.GetComponent<UIPopupList>().items[i] = moenylimit;
                PopupList.GetComponent<UIPopupList>().value = moenylimit;
            }
            else
            {
                // Example: i = 2 with Coin 10 gives 20 * 3 * 100 = 6000.
                PopupList.GetComponent<UIPopupList>().items[i] = ( ( GlobalClass.CurrentRoomInfo.Coin * 2 ) * ( i * 2 - 1 ) * 100 ).ToString();
            }

        }
    }
    private void ButtonCreat_btn( GameObject go )
    {
        // Only raises Bcrear and captures the trimmed password; OnGUI sends the request on its
        // next pass.
        Bcrear = true;
        PassWorld = mima_input.GetComponent<UIInput>().value.Trim();
        VipRoom.animation.Play( "creatRoom1" );
    }


    public virtual void PopupItem()
    {
        // Copies the selected text into xianzhilable and maps it back to a number: the 'no limit'
        // text gives 1, and an entry's text is parsed, so '3000' gives 3000. Text matching neither
        // leaves Moenylimit unchanged.
        xianzhilable.GetComponent<UILabel>().text = poplable.GetComponent<UILabel>().text;
        for ( int i = 0; i < 4; i++ )
        {
            if ( xianzhilable.GetComponent<UILabel>().text.Equals( moenylimit ) )
            {
                Moenylimit = 1;
            }
            else if ( xianzhilable.GetComponent<UILabel>().text == PopupList.GetComponent<UIPopupList>().items[i] )
            {
                Moenylimit = int.Parse( PopupList.GetComponent<UIPopupList>().items[i] );
            }
        }
    }
    private void ShowShop()
    {
        // IMGUI shop button, drawn as a plain label while a connection or seat request is in
        // progress. A click opens shop type 1 and returns to the hall.
        if ( !IsConnectIngAnotherServer && !IsJoinDeskIng )
        {
            if ( GUI.Button( new Rect( 305, 50, 67, 62 ), string.Empty, "Shop" ) )
            {
                GoToShop( 1 );
                BackToHall();
            }
        }
        else
        {
            GUI.Label( new Rect( 305, 50, 67, 62 ), string.Empty, "Shop" );
        }
    }

    /// <summary>
    /// 跳转到商城
    /// </summary>
    /// <param name="shopType">1 钻石商城  2  金币商城</param>
    public void GoToShop( int shopType )
    {
        // Requests the three shop lists from the hall, creates a HallShop and hands it the shop
        // type. It then records in GlobalClass.ShopBackSence the room scene name for the current
        // GameID.
        SmartFox nowconnect = new SmartFox();
        nowconnect.SendData( 200, 501 );//用于发送普通道具ID列表 
        nowconnect.SendData( 200, 503 );//金币商城的金币列表 
        nowconnect.SendData( 200, 505 );//钻石商城钻石ID列表
        hallshop = new HallShop( this, null );
        LostConnectType = 2; //连接到大厅
        hallshop.GoToShop( shopType );
        // Each listed GameID maps to its scene name; IDs not listed leave ShopBackSence unchanged.
        switch ( GlobalClass.CurrentRoomInfo.GameID )
        {
            case 10101010:
                GlobalClass.ShopBackSence = "YanBianHongShiRoom";
                break;
            case 10101011:
                GlobalClass.ShopBackSence = "JiLinHongShiRoom";
                break;
            case 20038400:
                GlobalClass.ShopBackSence = "YbmjRoom";
                break;
            case 10000300:
                GlobalClass.ShopBackSence = "DdzRoom";
                break;
            case 20000400:
                GlobalClass.ShopBackSence = "DzmjRoom";
                break;
            case 20037400:
                GlobalClass.ShopBackSence = "JlmjRoom";
                break;
        }
    }

    /// <summary>
    /// 子类实现的方法，显示桌子列表
    /// </summary>
    protected virtual void ShowDesktopsList()
    {
    }
    /// <summary>
    /// 所以子类可能不执行
    /// </summary>
    public virtual void ShowLoading()
    {
    }

    public void OnPublicMessage( string message, SmartFoxClientAPI.Data.User sender, int roomId )
    {
        // The display name comes from the sender's 'nicheng' user variable. The message has NUL
        // characters stripped from both ends, then whitespace.
        ChatWindow.AddChatMessage( ( ( string )sender.GetVariable( "nicheng" ) ).ToString(), message.Trim( new char[1] { '\0' } ).Trim() );
        Debug.Log( "===OnPublicMessage===" );
    }

    private void AddSystemMessage( string msg )
    {
        ChatWindow.AddSystemMessage( msg );
    }


    /// <summary>
    /// 加载连接房间服务器动画
    /// </summary>
    protected void ConnectSeverLoading()
    {
        // Syncs the loading sprite with flg, calling SetActive only when the state has to change.
        if ( flg )
        {
            if ( !Loading_Sprite.activeInHierarchy )
            {
                NGUITools.SetActive( Loading_Sprite, true );
            }
        }
        else
        {
            if ( Loading_Sprite.activeInHierarchy )
            {
                NGUITools.SetActive( Loading_Sprite, false );
            }
        }
    }


    public void MatchWindow( int ID )
    {
        // IMGUI form of the match-start dialog, with the same branching as the Tip2 confirm
        // closure in OnGUI. The difference is that a coin shortfall queues a MatchTip message box
        // whose OK opens a page built from configured URLs. The skin is loaded from Resources on
        // every call.
        GUI.skin = Resources.Load( "Login/Guiskin/MsgBoxSkin" ) as GUISkin;
        GUI.Label( new Rect( 0, 0, 427, 218 ), string.Empty, "datingtishi_bg" );
        if ( GUI.Button( new Rect( 397, 8, 30, 30 ), string.Empty, "datingtishi_close" ) )
        {
            BMatchTipRoom = false;
        }
        if ( GUI.Button( new Rect( 131, 195, 156, 48 ), string.Empty, "datingtishi_btn" ) )
        {
            BMatchTipRoom = false;
            // For another game's match, it asks the hall for that game's room list with codes 200
            // and 206.
            if ( GlobalClass.CurrentRoomInfo.GameID != nb.gameid )
            {
                MessageStruct.GameList gl = new MessageStruct.GameList();
                gl.uGameID = nb.gameid;
                SmartFox smart = new SmartFox();
                smart.SendData<MessageStruct.GameList>( gl, 200, 206 );
            }
            else
            {
                MatchRoom = GlobalClass.RoomList.Find( item => item.RoomID == nb.roomid );
                if ( GlobalClass.CurrentPlayer.WalletMoney < MatchRoom.LimitMoney )
                {
                    MessageBufferStruct msg = new MessageBufferStruct();
                    msg.MsgType = MsgDialogType.MatchTip; //详细提示余额不足，要求玩家充值。
                    msg.MsgOKCallback = delegate ( )
                    {
                        LoginSite.JumpUrl( UrlConfig.Instance.GetNode( "URlConfig/IndexUrl" ) + Config.GetInstance().GetNodeValue( "Config/Hall/PayCenterUrl" ) );
                    };
                    GlobalClass.MsgBox.AddToBuffer( msg );
                    return;
                }
                GlobalClass.CurrentRoomInfo = MatchRoom;
                SmartClient.Logout();
                SmartClient.Disconnect();
                GlobalClass.RoomUsersList.Clear();
                GlobalClass.RoomDeskList.Clear();
                GlobalClass.OtherUsersInRoom.Clear();
                BChangeRoomIng = true;
                LostConnectType = 1; //连接到房间服务器
                GlobalClass.IsStartHeartSend = true;

                try
                {
                    List<RoomInfo> temppList = GlobalClass.RoomList.FindAll( item => item.Coin == GlobalClass.CurrentRoomInfo.Coin );
                    int index = temppList.IndexOf( GlobalClass.CurrentRoomInfo );
                    if ( index.ToString().Length == 1 )
                    {
                        RoomName = MatchRoom.Coin + "金币场>房间-0"+ ( index + 1 );
                    }
                    else
                    {
                        RoomName =MatchRoom.Coin + "金币场>房间-" + ( index + 1 );
                    }
                }
                catch { }
            }
        }

    }
    #region 接收数据部分

    public virtual void RoomDeskInfo( object message )
    {
        Debug.Log("=======================RoomDeskInfo========== fansh========");
        // Rebuilds RoomDeskList from scratch on every desk-list message.
        GlobalClass.RoomDeskList.Clear();
        // Parses the raw bytes into a list of DeskInfo records.
        List<MessageStruct.DeskInfo> deskinfolist = DataParse.ByteListToStructList<MessageStruct.DeskInfo>( ( byte[] )message );
        foreach ( var item in deskinfolist )
        {
            // Each desk has four seat slots.
            ClientDeskInfo tempDesk = new ClientDeskInfo( 4 );
            tempDesk.DeskID = item.deskId;
            tempDesk.deskPwd = item.deskPwd;
            tempDesk.deskStatus = item.deskStatus;
            tempDesk.moneylimi = item.moenylimi;
            tempDesk.userCount = item.userCount;
            if ( item.bJiaBei == 1 ) tempDesk.bJiabei = true; else tempDesk.bJiabei = false;
            if ( item.isGuiBin == 1 ) tempDesk.guiBin = true; else tempDesk.guiBin = false;

            // An empty deskPlayersInfo leaves all four seats null.
            string plaPos = item.deskPlayersInfo;
            if ( !string.IsNullOrEmpty( plaPos ) )
            {
                // Drops the last character, then splits on ';', giving parts of the form
                // 'seat,userID,state'. Example: '0,1001,3;2,1005,1;' puts user 1001 at seat 0,
                // ready, and user 1005 at seat 2, not ready.
                string[] splayers = plaPos.Substring( 0, plaPos.Length - 1 ).Split( new char[1] { ';' } );
                foreach ( string singleUser in splayers )
                {
                    string[] strSingleUser = singleUser.Split( new char[1] { ',' } );
                    // Only users already in RoomUsersList are placed; unknown IDs are skipped.
                    UserInfo temp = GlobalClass.RoomUsersList.Find( ( UserInfo u ) => u.UserID == int.Parse( strSingleUser[1] ) );
                    if ( temp == null )
                    {
                        continue;
                    }
                    temp.DeskNumber = item.deskId;
                    // A user counts as ready only when the state field is exactly '3'.
                    temp.IsReady = strSingleUser[2] == "3" ? true : false;
                    temp.DeskIndex = ( DeskPosition )int.Parse( strSingleUser[0] );
                    // The seat slot holds a clone rather than the RoomUsersList entry itself.
                    UserInfo tempComUser = ( UserInfo )temp.Clone(); //复制一个存放桌子用来界面
                    tempDesk.UserList[int.Parse( strSingleUser[0] )] = tempComUser;
                }

            }
            // The list was cleared above, so this matters only when one message lists a desk
            // twice; ClientDeskInfo equality then decides what gets replaced.
            if ( GlobalClass.RoomDeskList.Contains( tempDesk ) ) GlobalClass.RoomDeskList.Remove( tempDesk );
            GlobalClass.RoomDeskList.Add( tempDesk );
        }
        // Desk data has arrived, so lowering flg hides the loading sprite.
        flg = false;
        if ( true )
        {
            MessageBufferStruct msg = new MessageBufferStruct();
            msg.MsgType = MsgDialogType.Infomation;
            msg.ZheZhao = 2;
            // The two-fee text appears for non-match rooms with GameID 20038400 and for any room
            // with GameID 10101010; every other room gets the single-fee text. Example with Tax
            // 50: '50' and '100'.
            if ( ( !GlobalClass.CurrentRoomInfo.bMatchRoom && GlobalClass.CurrentRoomInfo.GameID == 20038400 ) ||
                GlobalClass.CurrentRoomInfo.GameID == 10101010 )
            {
                string fei = "普通场消耗服务费" + GlobalClass.CurrentRoomInfo.Tax + "金币, 加倍场消耗服务费" + GlobalClass.CurrentRoomInfo.Tax * 2 + "金币";
                fuwufei.GetComponent<UILabel>().text = fei;
            }
            else
            {
                string fei = "比赛场消耗服务费" + GlobalClass.CurrentRoomInfo.Tax + "金币";
                fuwufei.GetComponent<UILabel>().text = fei;
            }

            msg.MsgOKCallback = delegate ( )
            {
            };
            isinvoking = true;
        }
    }
    bool isinvoking = false;

    public override void UserEnterRoom( object message )
    {
        base.UserEnterRoom( message );
    }

    public void UserLeaveRoom( object message )
    {
        // Removes the leaver from RoomUsersList. If the user is not in that list, the method ends
        // early. Only InvalidOperationException is caught.
        MessageStruct.RoomUserLeft RUL = DataParse.AnalysisData<MessageStruct.RoomUserLeft>( ( byte[] )message );

        try
        {
            UserInfo user = GlobalClass.RoomUsersList.Find( item => item.UserID == RUL.userID );
            if ( user == null ) return;
            GlobalClass.RoomUsersList.Remove( user );

            MessageStruct.FriendInfo fi = new MessageStruct.FriendInfo();
            // Users who are not in OtherUsersInRoom leave without a chat line.
            if ( !GlobalClass.OtherUsersInRoom.Exists( item => item.userId == RUL.userID ) ) return;
            fi = GlobalClass.OtherUsersInRoom.Find( item => item.userId == RUL.userID );
            GlobalClass.OtherUsersInRoom.Remove( fi );
            string tempStr = "   ";
            // Builds an HH:mm:ss timestamp with manual zero padding, so 9:05:07 becomes
            // '09:05:07'.
            tempStr += System.DateTime.Now.Hour <= 9 ? "0" + System.DateTime.Now.Hour.ToString() : System.DateTime.Now.Hour.ToString();
            tempStr += ":";
            tempStr += System.DateTime.Now.Minute <= 9 ? "0" + System.DateTime.Now.Minute.ToString() : System.DateTime.Now.Minute.ToString();
            tempStr += ":";
            tempStr += System.DateTime.Now.Second <= 9 ? "0" + System.DateTime.Now.Second.ToString() : System.DateTime.Now.Second.ToString();
            ChatWindow.AddPlayerLeftMessage( "【系统消息】 " + user.NickName + " 离开了房间！ " + tempStr );
        }
        catch ( System.InvalidOperationException e )
        {

            Common.Log( e.Message );
        }

    }



    public override void RoomGeneralMsg( object message )
    {
        MessageStruct.ChatMessageResult ChatResult = DataParse.AnalysisData<MessageStruct.ChatMessageResult>( ( byte[] )message );
        // Names and messages arrive NUL-padded, so both ends are stripped of NUL and then of
        // whitespace.
        string nickname = ChatResult.loginname.Trim( new char[1] { '\0' } ).Trim();
        string Msg = ChatResult.msg.Trim( new char[1] { '\0' } ).Trim();
        ChatWindow.AddChatMessage( nickname, Msg );
    }

    public override void RoomSpeakerMsg( object message )
    {
        Debug.Log( "接收到喇叭消息" );
        // Speaker messages go to the speaker list, not the normal chat.
        MessageStruct.ChatMessage ChatResult = DataParse.AnalysisData<MessageStruct.ChatMessage>( ( byte[] )message );

        ChatWindow.AddLabaMessage( ChatResult.loginname.Trim( new char[1] { '\0' } ).Trim(),    ChatResult.msg.Trim( new char[1] { '\0' } ).Trim() );

    }

    public override void BigLabaMessage( object message )
    {
        Debug.Log( "======大喇叭消息=====" );
        MessageStruct.ChatMessage ChatResult = DataParse.AnalysisData<MessageStruct.ChatMessage>( ( byte[] )message );
        Debug.Log( "===ChatResult.loginname==" + ChatResult.loginname + "==ChatResult.loginname.Length===" + ChatResult.loginname.Length );
        Debug.Log( "===ChatResult.msg==" + ChatResult.msg + "====end==" );
        // Goes to the same speaker list as RoomSpeakerMsg; here any exception raised while adding
        // it is caught and logged.
        try
        {
            ChatWindow.AddLabaMessage( ChatResult.loginname.Trim( new char[1] { '\0' } ).Trim(), ChatResult.msg.Trim( new char[1] { '\0' } ).Trim() );
        }
        catch (Exception e)
        {
            Debug.Log("==Exception===="+e);
        }
    }
    /// <summary>
    /// 接收系统公告
    /// </summary>
    /// <param name="message"></param>
    public override void ReceiveSystemAffiche( object message )
    {
        // Copies the message and URL up to the first NUL, stores the announcement through
        // AnnouncementFrameView and echoes its text into the chat window.
        MessageStruct.Announcement temp = DataParse.AnalysisData<MessageStruct.Announcement>( ( byte[] )message );
        Announcement announce = new Announcement();
        announce.Id = temp.id;
        foreach ( char c in temp.message.ToCharArray() )
        {
            if ( c == '\0' ) break;
            announce.Message += c;
        }

        foreach ( char c in temp.url.ToCharArray() )
        {
            if ( c == '\0' ) break;
            announce.Url += c;
        }

        AnnouncementFrameView.AddNewAnnouncement( announce );

        ChatWindow.AddSystemMessage( announce.Message );



    }
    /// <summary>
    /// 接收被邀请信息
    /// </summary>
    /// <param name="message"></param>
    public override void ReceiveInvate( object message )
    {
        // Invites are filtered by IsAllowInvited: 2 drops every invite, and 1 drops invites from
        // anyone not in MyFriendList, matched by login name. The inviter's nickname is looked up
        // by account among room users and is empty if absent.
        MessageStruct.InvitePlayerGameWithMeResult IPGW = DataParse.AnalysisData<MessageStruct.InvitePlayerGameWithMeResult>( ( byte[] )message );
        int isAllowInvited = UserPrefs.getInstance().IsAllowInvited; // 0 允许  1好友 2 拒绝
        Common.FlashWindow();
        Common.Log( "================邀请类别：" + isAllowInvited );
        if ( isAllowInvited == 2 )
        {
            return;
        }
        else if ( isAllowInvited == 1 && !GlobalClass.MyFriendList.Exists( item => item.loginName == IPGW.loginName ) )
        {
            return;
        }
        string nickname = string.Empty;
        UserInfo temp = GlobalClass.RoomUsersList.Find( item => item.Account == IPGW.loginName );
        if ( temp != null )
        {
            nickname = temp.NickName;
        }
        NGUITools.SetActive( Tip2, true );
        Tip2.animation.Play( "creatRoom" );
        Tip2.GetComponent<UIPanel>().Refresh();//刷新UIPanel
        Tip2_content.GetComponent<UILabel>().text = nickname + yaoqingstr;

        // Tip2's confirm button is restyled as an accept button and keeps these sprites after this
        // dialog closes.
        Common.FindChild( Tip2, "Tip2_confirm" ).GetComponent<UISprite>().spriteName = "jieshou1";
        Common.FindChild( Tip2, "Tip2_confirm" ).GetComponent<UIButton>().pressedSprite = "jieshou2";
        UIEventListener.Get( TIp2_close ).onClick = delegate ( GameObject go )
        {
            Tip2.animation.Play( "creatRoom1" );
        };

        UIEventListener.Get( Tip2_confirm ).onClick = delegate ( GameObject go )
        {
            // Picks the first empty seat at the invite's desk.
            if ( ChatWindow.ShowLabaWindow ) return;
            ClientDeskInfo desk1 = GlobalClass.RoomDeskList.Find( item => item.DeskID == IPGW.deskIndex );
            short deskposition = -1;
            if ( desk1.UserList[0] == null )
            {
                deskposition = 0;
            }
            else if ( desk1.UserList[1] == null )
            {
                deskposition = 1;
            }
            else if ( desk1.UserList[2] == null )
            {
                deskposition = 2;
            }
            else if ( desk1.UserList[3] == null )
            {
                deskposition = 3;
            }
            // Joins only if some seat at the desk holds the inviter's nickname; otherwise it
            // returns and the dialog stays open.
            if ( ( desk1.UserList[0] != null && desk1.UserList[0].NickName == nickname ) ||
                ( desk1.UserList[1] != null && desk1.UserList[1].NickName == nickname ) ||
                ( desk1.UserList[2] != null && desk1.UserList[2].NickName == nickname ) ||
                ( desk1.UserList[3] != null && desk1.UserList[3].NickName == nickname ) )
            {
                joindesk = new MessageStruct.JoinDesk();
                joindesk.deskId = ( short )IPGW.deskIndex;
                joindesk.lookMode = 0;
                joindesk.station = deskposition;
                joindesk.quickJoin = 0;
                joindesk.password = "torsarix";
                joindesk.moenylimi = 1;
                // A VIP desk with a password first asks the server for it with codes 300 and 33,
                // and ASS_RESPONSE_DESK_PWD sends the request once the password comes back.
                if ( desk1.guiBin && desk1.deskPwd != 0 )
                {
                    MessageStruct.RequestDeskPwd pwd = new MessageStruct.RequestDeskPwd();
                    pwd.DeskID = joindesk.deskId;
                    SendData<MessageStruct.RequestDeskPwd>( pwd, 300, 33 );//请求是否有房间密码
                }
                else
                {
                    Joindesk( joindesk );
                }
            }
            else
            {
                return;
            }
            Tip2.animation.Play( "creatRoom1" );
        };
    }




    /// <summary>
    /// 房间登录结果
    /// </summary>
    /// <param name="message"></param>
    public void RoomLoginResult( object message )
    {

        // Result 0 ends the room switch, re-requests the room data and loads the scene for the
        // room's GameID if another scene is showing; IDs not listed stay in the current scene. Any
        // other result queues a message box whose OK returns to the hall. Results 1 to 5 get
        // specific texts, and others show the raw number.
        MessageStruct.RoomLoginInfo result = DataParse.AnalysisData<MessageStruct.RoomLoginInfo>( ( byte[] )message );
        if ( result.resultID == 0 )//登陆成功
        {
            // Lowered here so a later connection loss shows the dialog again instead of
            // reconnecting.
            BChangeRoomIng = false;

            #region 重新请求桌子和用户数据
            // Asks again for the desk and user data of the room just joined.
            SendData( 300, 47 );
            SendData( 300, 31 );
            #endregion

            switch ( GlobalClass.CurrentRoomInfo.GameID )
            {
                case 10101010:
                    if ( Application.loadedLevelName != "YanBianHongShiRoom" )
                        Application.LoadLevel( "YanBianHongShiRoom" );
                    break;
                case 10101011:
                    if ( Application.loadedLevelName != "JiLinHongShiRoom" )
                        Application.LoadLevel( "JiLinHongShiRoom" );
                    break;
                case 20038400:
                    if ( Application.loadedLevelName != "YbmjRoom" )
                        Application.LoadLevel( "YbmjRoom" );
                    break;
                case 10000300:
                    if ( Application.loadedLevelName != "HongShiYanBianMain" )
                        Application.LoadLevel( "HongShiYanBianMain" );
                    break;
                case 20000400:
                    if ( Application.loadedLevelName != "DzmjRoom" )
                        Application.LoadLevel( "DzmjRoom" );
                    break;
            }
            GlobalClass.IsStartHeartSend = false; //进了房间不再发心跳
        }
        else
        {
            // Unblocks the navigation handlers after a failed switch.
            IsConnectIngAnotherServer = false;
            LostConnectType = 3; //房间登陆基本信息时出错
            MessageBufferStruct msg = new MessageBufferStruct();
            msg.MsgType = MsgDialogType.Infomation;
            if ( result.resultID == 1 )
            {
                msg.IsUrlLink = true;
                msg.UrlAddress = UrlConfig.Instance.GetNode( "URlConfig/IndexUrl" ) + Config.GetInstance().GetNodeValue( "Config/Hall/BlueDiamondMemberUrl" );
                msg.Msg = "房间已满员，开通会员可以进入。";
                msg.UnderLineCounts = 22;
            }
            else if ( result.resultID == 2 || result.resultID == 3 )  //2入座检查 3 强退检查
            {
                msg.MsgType = MsgDialogType.JinBiBuZu;
                // Rooms marked Yiquan report ApplyMoney as the amount needed; the others report
                // LimitMoney.
                if ( GlobalClass.CurrentRoomInfo.Yiquan )
                {
                    msg.Msg = "登陆房间失败，您的金币不足" + GlobalClass.CurrentRoomInfo.ApplyMoney;
                }
                else
                {
                    msg.Msg = "登陆房间失败，您的金币不足" + GlobalClass.CurrentRoomInfo.LimitMoney;
                }
            }
            else if ( result.resultID == 4 )
            {
                msg.Msg = "您强退了，账号正在游戏中，请等待游戏结束";
            }
            else if ( result.resultID == 5 )
            {
                msg.Msg = "下次开赛时间：" + GlobalClass.CurrentRoomInfo.BeginTime + "至：" + GlobalClass.CurrentRoomInfo.EndTime;
            }
            else
            {
                msg.Msg = "房间登陆失败，未知错误。ErrorType=" + result.resultID;
            }
            // Every failure returns to the hall once the box is confirmed.
            msg.MsgOKCallback = delegate ()
            {
                LostConnectType = 2; //连接到大厅
                BackToHall();
            };
            GlobalClass.MsgBox.AddToBuffer( msg );
        }
    }

    public override void MatchBeginNotice( object message )
    {

        // Stored in every room so GameRoomList can still find the notice's room; the dialog is
        // raised only outside match rooms.
        nb = DataParse.AnalysisData<MessageStruct.MatchBeginNotcie>( ( byte[] )message );
        if ( GlobalClass.CurrentRoomInfo.bMatchRoom )
        {
            return;
        }
        BMatchTipRoom = true;
        ismatchtipshow = true;
    }

    protected override void updateAnnountList()
    {
        // Points the view at the newest announcement; an empty list gives -1.
        announcementView.CurrectIndex = AnnouncementView.announList.GetCount() - 1;
    }
    #endregion
    protected void Joindesk( MessageStruct.JoinDesk joindesk )
    {
        // Raised before sending, so the guarded handlers refuse new actions as soon as the request
        // leaves.
        IsJoinDeskIng = true;
        SendData<MessageStruct.JoinDesk>( joindesk, 300, 30 );
        Debug.Log( "=====Joindesk=========" );
    }
    /// <summary>
    /// 被踢出房间
    /// </summary>
    private void BackHallTipe()
    {
        // Shows the kick notice for KickUserTip 1 to 4 on Tip2, then resets the value to 0 so
        // OnGUI shows it only once.
        MessageBufferStruct msg = new MessageBufferStruct();
        msg.MsgType = MsgDialogType.Infomation;
        switch ( GlobalClass.KickUserTip )
        {
            case 1:
                if ( GlobalClass.kickUser != null )
                {
                    NGUITools.SetActive( Tip2, true );
                    Tip2.animation.Play( "creatRoom" );
                    Tip2.GetComponent<UIPanel>().Refresh();//刷新UIPanel
                    // Case 1 names the kicking player and inserts that player's VIP level enum
                    // name twice; confirm opens the configured index page.
                    Tip2_content.GetComponent<UILabel>().text = KickUserTipstr1_1 + ( ( VipLevel )GlobalClass.kickUser.IsVIP ).ToString() + KickUserTipstr1_2 + GlobalClass.kickUser.NickName + KickUserTipstr1_3 + ( ( VipLevel )GlobalClass.kickUser.IsVIP ).ToString() + KickUserTipstr1_4;
                    UIEventListener.Get( Tip2_confirm ).onClick = delegate ( GameObject go )
                    {
                        Tip2.animation.Play( "creatRoom1" );
                        LoginSite.JumpUrl( UrlConfig.Instance.GetNode( "URlConfig/IndexUrl" ) );
                    };
                    UIEventListener.Get( TIp2_close ).onClick = delegate ( GameObject go )
                    {
                        Tip2.animation.Play( "creatRoom1" );
                    };
                }
                else
                {
                    NGUITools.SetActive( Tip2, true );
                    Tip2.animation.Play( "creatRoom" );
                    Tip2_content.GetComponent<UILabel>().text = KickUserTipstr11;
                    Tip2.animation.Play( "creatRoom1" );
                    UIEventListener.Get( TIp2_close ).onClick = delegate ( GameObject go )
                    {
                        Tip2.animation.Play( "creatRoom1" );
                    };
                }

                msg.IsUrlLink = true;
                msg.UnderLineCounts = 35;
                msg.UrlAddress = UrlConfig.Instance.GetNode( "URlConfig/IndexUrl" );
                break;
            case 2:
                NGUITools.SetActive( Tip2, true );
                Tip2.animation.Play( "creatRoom" );
                Tip2.GetComponent<UIPanel>().Refresh();//刷新UIPanel
                Tip2_content.GetComponent<UILabel>().text = KickUserTipstr2;
                UIEventListener.Get( Tip2_confirm ).onClick = delegate ( GameObject go )
                {
                    Tip2.animation.Play( "creatRoom1" );
                };
                UIEventListener.Get( TIp2_close ).onClick = delegate ( GameObject go )
                {
                    Tip2.animation.Play( "creatRoom1" );
                };
                Tip2.GetComponent<UIPanel>().Refresh();//刷新UIPanel
                break;
            case 3:
                NGUITools.SetActive( Tip2, true );
                Tip2.animation.Play( "creatRoom" );
                Tip2.GetComponent<UIPanel>().Refresh();//刷新UIPanel
                Tip2_content.GetComponent<UILabel>().text = KickUserTipstr3;
                UIEventListener.Get( Tip2_confirm ).onClick = delegate ( GameObject go )
                {
                    Tip2.animation.Play( "creatRoom1" );
                };
                UIEventListener.Get( TIp2_close ).onClick = delegate ( GameObject go )
                {
                    Tip2.animation.Play( "creatRoom1" );
                };
                break;
            case 4:
                NGUITools.SetActive( Tip2, true );
                Tip2.animation.Play( "creatRoom" );
                Tip2.GetComponent<UIPanel>().Refresh();//刷新UIPanel
                Tip2_content.GetComponent<UILabel>().text = KickUserTipstr4;
                UIEventListener.Get( Tip2_confirm ).onClick = delegate ( GameObject go )
                {
                    Tip2.animation.Play( "creatRoom1" );
                };
                UIEventListener.Get( TIp2_close ).onClick = delegate ( GameObject go )
                {
                    Tip2.animation.Play( "creatRoom1" );
                };
                break;
        }
        GlobalClass.KickUserTip = 0;
    }





    private void MatchRoom_ZheZhao()
    {
    }







    /// <summary>
    /// 获取服务器发来的房间列表
    /// </summary>
    /// <param name="message"></param>
    public void GameRoomList( object message )
    {
        // Handles the room list requested from the match dialog for a match in another game. If
        // coins are below the limitMoney of the notice's room, it raises isMatchmonetlimit and
        // stops, leaving RoomList as it was. Otherwise it rebuilds and sorts RoomList, makes the
        // notice's room current and runs the room switch.
        List<MessageStruct.GameRoomInfo> gameroominfolist = DataParse.ByteListToStructList<MessageStruct.GameRoomInfo>( ( byte[] )message );
        MessageStruct.GameRoomInfo temp = gameroominfolist.Find( ( MessageStruct.GameRoomInfo item ) => item.uRoomID == nb.roomid );
        // The coin check uses the fresh list, before RoomList is replaced.
        if ( GlobalClass.CurrentPlayer.WalletMoney < temp.limitMoney )
        {
            Debug.Log("===========111111=========");
            isMatchmonetlimit = true;
            return;
        }
        GlobalClass.RoomList.Clear();
        foreach ( MessageStruct.GameRoomInfo item in gameroominfolist )
        {
            Common.Log( "房间名称：___" + item.szGameRoomName +
                "IP：" + item.szServiceIP + "___Port：" + item.uServicePort +
                "___金币限制:" + item.limitMoney
                );
            RoomInfo temp1 = new RoomInfo();
            temp1.Coin = item.coin;
            temp1.GameID = item.uGameID;
            temp1.Maxuser = item.maxRoomPlayers;
            temp1.RoomID = item.uRoomID;
            temp1.Yiquan = Convert.ToBoolean( item.isOneRound );
            temp1.RoomName = item.szGameRoomName;
            temp1.ServiceIP = item.szServiceIP;
            temp1.ServicePort = item.uServicePort;
            temp1.OnlineUser = item.uPeopleCount;
            temp1.ApplyMoney = item.applyMoney;
            temp1.LimitMoney = item.limitMoney;
            temp1.Tax = item.serversMoney;
            temp1.bMatchRoom = item.bMatchRoom == 1 ? true : false;
            temp1.BeginTime = item.beginTime;
            temp1.EndTime = item.endTime;
            if ( temp1.bMatchRoom )
            {
                // Match rooms keep all but the last five characters of both time strings, so a
                // 19-character value keeps its first 14.
                temp1.BeginTime = temp1.BeginTime.Substring( 0, temp1.BeginTime.Length - 5 );
                temp1.EndTime = temp1.EndTime.Substring( 0, temp1.EndTime.Length - 5 );
                MatchRoom = temp1;
            }
            // Contains and Remove rely on RoomInfo equality, so a repeated room replaces its
            // earlier entry; Sort relies on RoomInfo's own ordering.
            if ( !GlobalClass.RoomList.Contains( temp1 ) )
            {
                GlobalClass.RoomList.Add( temp1 );
            }
            else
            {
                GlobalClass.RoomList.Remove( temp1 );
                GlobalClass.RoomList.Add( temp1 );
            }
        }
        GlobalClass.RoomList.Sort();
        // Looked up again after sorting.
        MatchRoom = GlobalClass.RoomList.Find( item => item.RoomID == nb.roomid );
        GlobalClass.CurrentRoomInfo = MatchRoom;
        SmartClient.Logout();
        SmartClient.Disconnect();
        GlobalClass.RoomUsersList.Clear();
        GlobalClass.RoomDeskList.Clear();
        GlobalClass.OtherUsersInRoom.Clear();
        BChangeRoomIng = true;
        LostConnectType = 1; //连接到房间服务器
        GlobalClass.IsStartHeartSend = true;

        try
        {
            List<RoomInfo> temppList = GlobalClass.RoomList.FindAll( item => item.Coin == GlobalClass.CurrentRoomInfo.Coin );
            int index = temppList.IndexOf( GlobalClass.CurrentRoomInfo );
            if ( index.ToString().Length == 1 )
            {
                RoomName =MatchRoom.Coin+ "金币场>房间-0" + ( index + 1 );
            }
            else
            {
                RoomName = MatchRoom.Coin + "金币场>房间-" + ( index + 1 );
            }
        }
        catch { }
    }

    /// <summary>
    /// 创建VIP房间窗口
    /// </summary>
    public void VIPCreat( int windowid )
    {
        // IMGUI create-desk window. Each pass builds a fresh request, restricts the password to
        // digits and at most 6 characters, and reads the limit dropdown. The create button or the
        // Return key applies the same VIP rules as OnGUI but answers through GlobalClass.MsgBox.
        UICommon.WindowAbs( ref VipCreatRoomWindow );//改变Window位置
        int pass = 0;
        MessageStruct.JoinDesk Vipjoindesk = new MessageStruct.JoinDesk();
        Vipjoindesk.lookMode = 0;
        Vipjoindesk.GuiBin = 1;


        GUI.Label( new Rect( 30, 60, 68, 17 ), string.Empty, "VIPdizhu" );
        GUI.Label( new Rect( 18, 60, 14, 14 ), string.Empty, "VIProom" );
        GUI.Label( new Rect( 140, 60, 31, 16 ), string.Empty, "VIPjiabei" );
        // Checked gives DiZhuChenger 1, unchecked gives 0.
        toggleDizhu = GUI.Toggle( new Rect( 120, 60, 15, 15 ), toggleDizhu, string.Empty, "VIPdanxuanbtn" );
        if ( toggleDizhu )
        {
            Vipjoindesk.DiZhuChenger = 1;
        }
        else
        {
            Vipjoindesk.DiZhuChenger = 0;
        }
        GUI.Label( new Rect( 30, 90, 68, 17 ), string.Empty, "VIPmima" );
        GUI.Label( new Rect( 18, 90, 12, 15 ), string.Empty, "VIPpasicon1" );
        // A non-empty password that is not an integer loses its last character on each pass, which
        // undoes a typed letter; pass keeps the parsed value.
        if ( !int.TryParse( PassWorld, out pass ) && PassWorld.Length != 0 )
        {
            PassWorld = PassWorld.Substring( 0, PassWorld.Length - 1 );
        }
        GUI.Label( new Rect( 120, 90, 149, 20 ), string.Empty, "Vipmimacontent" );
        GUI.Label( new Rect( 18, 120, 12, 15 ), string.Empty, "vipxianzhi_icon" );
        GUI.Label( new Rect( 30, 120, 68, 17 ), string.Empty, "vipxianzhi" );
        GUI.Label( new Rect( 120, 120, 80, 20 ), string.Empty, "sc_srk" );
        GUI.Label( new Rect( 120, 120, 80, 20 ), tex, SetGUIStyle.SetFontStyle( 12, Color.black, FontStyle.Normal ) );
        PassWorld = GUI.TextField( new Rect( 120, 90, 149, 20 ), PassWorld, 6, SetGUIStyle.SetFontStyle( 12, Color.black, FontStyle.Normal, false ) );

        // Opening the dropdown resets the limit to 1 and the caption to the 'choose' text.
        if ( GUI.Button( new Rect( 185, 120, 16, 16 ), string.Empty, "bt_xialatiao" ) )
        {
            BMoneyLimi = !BMoneyLimi;
            if ( BMoneyLimi )
            {
                tex = "请选择";
                Moenylimit = 1;
            }
        }

        Vipjoindesk.moenylimi = Moenylimit;

        #region 立即创建房间按钮
        // Checking Event.current for Return lets the keyboard trigger a create as well.
        if ( GUI.Button( new Rect( 70, 160, 74, 27 ), string.Empty, "VIPcreatroombtn" ) || ( Event.current.isKey && Event.current.keyCode == KeyCode.Return ) )
        {
            if ( GlobalClass.CurrentPlayer.IsVIP < 2 )
            {
                MessageBufferStruct msg2 = new MessageBufferStruct();
                msg2.MsgType = MsgDialogType.Question;
                msg2.Msg = "您无法使用此功能，请开通红钻或皇冠会员";
                msg2.MsgOKCallback = delegate ()
                {
                    LoginSite.JumpUrl( UrlConfig.Instance.GetNode( "URlConfig/IndexUrl" ) + Config.GetInstance().GetNodeValue( "Config/Hall/BlueDiamondMemberUrl" ) );
                };
                GlobalClass.MsgBox.AddToBuffer( msg2 );
                BVipRoomWindow = false;
                return;
            }
            if ( GlobalClass.CurrentPlayer.IsVIP < 3 && Moenylimit != 1 )
            {
                MessageBufferStruct msg2 = new MessageBufferStruct();
                msg2.MsgType = MsgDialogType.Question;
                msg2.Msg = "您无法使用此功能，请开通皇冠会员";
                msg2.MsgOKCallback = delegate ()
                {
                    LoginSite.JumpUrl( UrlConfig.Instance.GetNode( "URlConfig/IndexUrl" ) + Config.GetInstance().GetNodeValue( "Config/Hall/BlueDiamondMemberUrl" ) );
                };
                GlobalClass.MsgBox.AddToBuffer( msg2 );
                BVipRoomWindow = false;
                return;
            }
            // The parsed integer, not the typed text, is passed to DataParse.InitCharArray with a
            // length of 6 and a space character.
            if ( !string.IsNullOrEmpty( PassWorld ) )
            {
                Vipjoindesk.password = new string( DataParse.InitCharArray( pass.ToString().ToCharArray(), 6, ' ' ) );
            }
            else
            {
                Vipjoindesk.password = "torsarix";
            }
            Joindesk( Vipjoindesk );
            BVipRoomWindow = false;
        }
        #endregion
        #region 取消创建房间按钮
        // Cancel and the corner close button both reset the limit, caption and password.
        if ( GUI.Button( new Rect( 160, 160, 74, 27 ), string.Empty, "bt_cancel" ) )
        {
            BVipRoomWindow = false;
            BMoneyLimi = false;
            tex = "请选择";
            Moenylimit = 1;
            PassWorld = string.Empty;
        }
        #endregion
        #region 窗口右上角的× 取消
        if ( GUI.Button( new Rect( 283, 10, 20, 20 ), string.Empty, "bt_close" ) )
        {
            BVipRoomWindow = false;
            BMoneyLimi = false;
            tex = "请选择";
            Moenylimit = 1;
            PassWorld = string.Empty;
        }
        #endregion
    }

    private void PassWordWindow( int windowid )
    {
        // Applies the same digits-only rule to pwtip.
        int pass = 0;
        if ( !int.TryParse( pwtip, out pass ) && pwtip.Length != 0 )
        {
            pwtip = pwtip.Substring( 0, pwtip.Length - 1 );
        }
    }

    /// <summary>
    /// 金币场密码房创建房间的下拉列表
    /// </summary>
    /// <param name="windowid"></param>
    private void ShowLimi( int windowid )
    {
        // Draws the four dropdown entries; entry i above 0 is Coin * 2 * (2i - 1) * 100, the same
        // values jinbixianzhi uses.
        GUI.contentColor = Color.black;
        for ( int i = 0; i < 4; i++ )
        {
            GUI.Box( new Rect( 1, i * 20 + 2, 80, 21 ), string.Empty, "ShowName" );
            if ( i == 0 )
            {
                if ( GUI.Button( new Rect( 0, i * 20 + 2, 80, 20 ), "请选择", SetGUIStyle.SetFontStyle( 12, Color.black, FontStyle.Normal, TextAnchor.MiddleCenter ) ) )
                {
                    Moenylimit = 1;
                    BMoneyLimi = false;
                    tex = "请选择";
                }
            }
            else
            {
                if ( GUI.Button( new Rect( 0, i * 20 + 2, 80, 20 ), ( ( GlobalClass.CurrentRoomInfo.Coin * 2 ) * ( i * 2 - 1 ) * 100 ).ToString(), SetGUIStyle.SetFontStyle( 12, Color.black, FontStyle.Normal, TextAnchor.MiddleCenter ) ) )
                {
                    Moenylimit = ( GlobalClass.CurrentRoomInfo.Coin * 2 ) * ( i * 2 - 1 ) * 100;
                    BMoneyLimi = false;
                    tex = "请选择";
                }
            }
        }
        // After the buttons, the caption follows Moenylimit, and a value of 0 or 1 resets the
        // caption to the 'choose' text and the limit to 1.
        tex = Moenylimit.ToString();
        if ( tex == "0" || tex == "1" )
        {
            tex = "请选择";
            Moenylimit = 1;
        }
    }

    public void ASS_RESPONSE_DESK_PWD( object message )
    {
        // Reply to the password request sent from the invite dialog: the password goes into the
        // pending joindesk, which is sent at once.
        MessageStruct.DeskPwd str = DataParse.AnalysisData<MessageStruct.DeskPwd>( ( byte[] )message );
        string pp = str.deskPwd;
        // Trim removes surrounding whitespace from the received password.
        joindesk.password = pp.Trim();
        Debug.Log("===接收服务器发来的房间密码==");
        Joindesk( joindesk );
    }
}
