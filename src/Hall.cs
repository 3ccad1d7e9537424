/*
 * Runs the hall scene of a multi-game client: before hall login it drives a LoginClass window, and
 * afterwards it shows room-type buttons, a shop with a coin ranking, settings, share, nickname and
 * real-name dialogs. Server replies reach the public handlers as byte arrays. They update
 * GlobalClass statics and set flags on this component that OnGUI polls on its next pass, so most
 * work is split between a handler and a later frame. Entering a room runs ShowRoomListEX,
 * GameRoomList, ShowGeneralRooms and ConncetRoomServer, then RoomLoginResult, RoomDeskInfo or
 * JoinDeskResult, then LoadResourceHelp, and finally ShowLoadingAndLoad, which loads the loading
 * scene. FixedUpdate pumps both network queues once Awake has set started.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MessageStruct;
using static AssetsLoader;
public class Hall : CommonParent
{
    /// <summary>
    /// Store product identifiers compared in onProductBought. A purchase of the first is reported
    /// to the hall server as propID 7 and one of the second as propID 3; any other identifier is
    /// ignored.
    /// </summary>
    public const string sqBi30 = "com.quaderio.sqmajiangdaoju6";
    public const string sqBi50 = "com.quaderio.sqmajiangdaoju7";
	public static List<string> pattern = new List<string>();
	/// <summary>
	/// Static, so it outlives each Hall instance across scene reloads. Awake registers the StoreKit
	/// listeners only while it is false, which keeps one registration per process even though
	/// loadStore runs on every Awake.
	/// </summary>
	private static bool IsInited = false;
	/// <summary>
	/// ReconnectDone becomes true once RoomDeskInfo finishes a reconnect or JoinDeskResult seats a
	/// quick join; ShowLoadingAndLoad waits for it before loading the game scene. shuttingDown is
	/// set just before Common.CloseClient so OnConnectionLost and OnApplicationQuit stop raising
	/// dialogs while the client closes.
	/// </summary>
	private bool ReconnectDone = false, shuttingDown = false;
	private int selectedRoomID = 0;
	private string[] RoomsName;
	private Vector2 gameScrollPosition = new Vector2(0, 0);
	private Vector2 roomScrollPosition = new Vector2(0, 0);
	public Vector2 deskScrollPosition, playerScrolPosition, EShopScrolPosition = new Vector2(0, 0);
	/// <summary>
	/// Players signed up at the current desk of a one-round match. AddUserInfo keeps one entry per
	/// UserID, UserLeave removes other players' seats and QuitMatchSuccess clears it;
	/// ShowLoadingAndLoad starts the game once it holds four.
	/// </summary>
	private List<UserInfo> YiquanBaoming = new List<UserInfo>();
	private bool started = false;
	public GUISkin myskin;
	IResLoader GameResorce;
	Texture bg;
	Texture PlayerHead;
	bool Isbaoming = false;
	Texture Hall_BG;
	ToolBar toolBar;
	public AdvertisementView adView;
	AnnouncementView announcementView;
	AnnouncementFrameView announcementFrame;
	protected CoomonRes Commres;
	bool IsQuickJoinDesk = false;
	HallRightNavUI hrnav;
	HallShop hallshop;
	public SmartFox HallClient;
	Rect ExitDialogRect = new Rect(344.5f, 289.5f, 308f, 261f);
	/// <summary>
	/// IsClickGame is set by ShowRoomListEX, and by GameRoomList while common resources still load.
	/// ShowShopCenter and GameRoomList consume it once LoadCommonRes is true, and ShowLoading keeps
	/// the spinner up while it is set. IsShowExitDia makes OnGUI draw ShowExitWindow.
	/// </summary>
	bool IsClickShop = false, IsClickGame = false, IsUpdatingGame = false, IsShowExitDia = false;
	int CurrentGameID = 0;
	LoginClass LoginWindow;
	//登陆需要的参数
    public bool flg=true;
	public bool IsLoginIng = false;
	public GUISkin LoginSkin;
	public Texture Loginbg;
	public int indexRoom = 0;
	public Texture LoadSingleImg;
	MyTimer JoinDeskTimer;
	MyTimer QuitMatchTimer;
	bool ReConnectHallServer = false;
	public Activitys Activity = null;
	int ShopType = 0;
	/// <summary>
	/// BReceiveShopList is true from ClickShop's list requests until GetMyUsingItemList clears it.
	/// Meanwhile ConnectSeverLoading shows the spinner, ShowShopCenter skips GoToShop and OnGUI
	/// delays the shop opening animation. BJoinRoom marks a room-list request sent for a match
	/// join, so GameRoomList connects to MatchRoomID.
	/// </summary>
	bool BReceiveShopList = false, BJoinRoom = false;
	/// <summary>
	/// Room id from the latest MatchBeginNotice. GameRoomList looks it up when BJoinRoom is set,
	/// and OnGUI uses it to print the limit in the not-enough-coins tip.
	/// </summary>
	int MatchRoomID = 0;
	bool BMatchTip = false;
	Rect MatchTipWindow = new Rect(344.5f, 289.5f, 457, 318f);
	GameList requestRoom;
	bool BMatchForecase = false;
	Rect MatchForecaseRect = new Rect(287, 310, 383, 295f);
	string MatchBeginTime = string.Empty;
	string MatchEndTime = string.Empty;
	int GlobalGameId = 0;
	GameObject btn_name1;
	GameObject btn_name2;
	GameObject btn_name3;
	GameObject btn_name4;
	public GameObject WXLoginButton;
	GameObject fangjian_btn1,fangjian_btn2,fangjian_btn3,fangjian_btn4;
	GameObject name1;
	GameObject name2;
	GameObject name3;
	GameObject xianhong1;
	GameObject xianhong2;
	GameObject xianhong3;
	GameObject yihaofang;
	GameObject erhaofang;
	GameObject sanhaofang;
	GameObject onlie1;
	GameObject onlie2;
	GameObject onlie3;
	GameObject quewang;
	GameObject quewang_name;
	GameObject quewang_time;
	GameObject quewang_first_content;
	GameObject quewang_second_content;
	GameObject quewang_theard_content;
	string strGameID=string.Empty;
	/// <summary>
	/// Room-type button last pressed: -1 until a press, then 2 for the first button (Quewang) and
	/// 0, 1 and 3 for the second to fourth. ShowRoomsList makes the room group with this index the
	/// selected one, and ShowGeneralRooms uses it to skip rooms by coin value.
	/// </summary>
	int btn_name=-1;
	/// <summary>
	/// Set by the three Enter buttons and consumed by ShowGeneralRooms on a later OnGUI pass, which
	/// clears them after it connects or shows a refusal tip.
	/// </summary>
	bool EnterR1=false;
	bool EnterR2=false;
	bool EnterR3=false;
	GameObject Enter1;
	GameObject Enter2;
	GameObject Enter3;
	/// <summary>
	/// Counts ShowRoomListEX calls. Update reaches ShowRoomListEX every frame through
	/// ShowGamesList, so the room-list request is sent only while this is still zero, which is on
	/// the first call after this component is created.
	/// </summary>
	int isstart=0;
	GameObject left;
	GameObject right;
	GameObject zouma;
	GameObject ShopGrid;
	UIGrid shop_grid;
	GameObject ShopBtn;
    GameObject Shangcheng;
	bool isShopShow=false;
	GameObject Shop_close;
	GameObject ShopItem;
	/// <summary>
	/// Shop item objects keyed 0 to 7 by creatShopItem. A key is also the object's name and the
	/// position in hallshop.tempEspList whose data the item shows, so the price code indexes both
	/// with the same i.
	/// </summary>
	Dictionary<int,GameObject> shopitemlist;
	/// <summary>
	/// Twenty coin-ranking rows keyed 0 to 19. The ranking fill loops index them by HallMoneyRank
	/// position, so they rely on that list holding no more than twenty rows.
	/// </summary>
	Dictionary<int,GameObject> JinBitemlist;
	Transform[] allShopChildren;
	GameObject shop_jinbicount;
	GameObject shop_shenqibicount;
	GameObject Control;
	GameObject cancel_btn;
	/// <summary>
	/// One-shot trigger for OnGUI's shop label refresh. GetEShopPropList and ShowPayWindow set it,
	/// and the end of that refresh clears it.
	/// </summary>
	bool reciveDone=false;
	GameObject Content1;
	GameObject Content2;
	GameObject bye_checkbox;
	GameObject sentFriend_checkbox;
	GameObject  sentOther_checkbox;
	/// <summary>
	/// Purchase mode read by Shop_ByeBtn: IsBuy sends a purchase and IsSentOther sends a gift to
	/// the account typed into selectother_input. ShowPayWindow defaults to IsBuy, and OnGUI's
	/// refresh switches coin items with propID 8 or 9 to IsSentOther.
	/// </summary>
	bool IsBuy=false;
	bool IsSentFriend=false;
	bool IsSentOther=false;
	GameObject selectfriend;
	GameObject sent_lable;
	GameObject sent_poplable;
	GameObject Frendbtn;
    GameObject Friendbg;
    private bool isShowfirendbg=false;
	GameObject friendItem;
	GameObject FirendGrid;
	UIGrid firendgrid;
	GameObject FriendList;
	Transform[] allaFirendChildren;
	Dictionary<int,GameObject> Frienditemlist;
	GameObject selectother;
	GameObject selectother_input;
	private string SelectFriendName = string.Empty;
	private string SentOtherName = string.Empty;
	/// <summary>
	/// Quantity bought. OnGUI resets it to 1 for items 0 to 6; while item 7's pay panel is open, it
	/// reads the value from LaBaCount_input, where an empty field counts as 1.
	/// </summary>
	int val=1;
    /// <summary>
    /// Choices from the settings toggles, 0 to 2 each. OnGUI writes them while the settings panel
    /// is visible, and setting_confirme_Event stores them in UserPrefs; they are -1 only before the
    /// panel has been drawn.
    /// </summary>
    int miliaotype=-1;
    int yaoqingtype=-1;
	bool isBacktohall=false;
	GameObject JinBIPaiMing;
    GameObject JinBiGrid;
    UIGrid jinbi_grid;
    /// <summary>
    /// Frames per second of the loading animation. Update sets index to Time.time * 12 modulo 16,
    /// so at 2.5 s it is 30 % 16 = 14 and LoadWindow1 or LoadWindow2 draws loading_14.
    /// </summary>
    int Persecond = 12;
    /// <summary>
    /// One-shot flag set together with BMatchTip by MatchBeginNotice. OnGUI opens the match tip
    /// only while it is true and then clears it, so the dialog is raised once although BMatchTip
    /// stays true until a button closes it.
    /// </summary>
    bool ismatchtipshow = false;
    bool isMatchmonetlimit = false;
    GameObject Halltop_bg;
	bool isshopbtnclick=false;
	GameObject shangchengtab;
	GameObject jinbipaimingtab;
	GameObject shangchengtabbtn;
    GameObject jinbipaimingtabbtn;
	GameObject shopitem_icon;
	GameObject jinbipaimingbg;
	GameObject shangchengtabbg;
	GameObject jinbipaihang_tuhao;
    GameObject money_get;
    GameObject shenqibi_get;
	GameObject LaBaCount;
	GameObject fenxiang;
	GameObject WXUpdateNick;
	GameObject qiehuan;
	GameObject ShiMTip;
	GameObject XiaXianTip;
	GameObject SM_confirm;
	GameObject XX_confirm;
	GameObject shimingusername;
	GameObject shimingusershenfen;
	GameObject SM_Tip;
	/// <summary>
	/// propID of the item whose confirm button was pressed last; BuyProps and SendPropsResult hand
	/// it to hallshop.BuySuccessUpdateUserinfo.
	/// </summary>
	int IOSProID=0;
	/// <summary>
	/// Latches that make OnGUI copy the stored UserPrefs choices into the settings toggles only on
	/// the first pass after opening. shezhi_Event clears them; without them the player's toggle
	/// clicks would be overwritten on every pass.
	/// </summary>
	bool BshezhiChange = false;
    bool BshezhiyaoqingChange = false;

	/// <summary>
	/// In the editor both connections are closed first. Once the hall is logged in
	/// (IsRequestHallData) the quit is cancelled. Nothing more happens while a message box is
	/// queued or the settings form is in state 0. A shop visit is left instead, reloading
	/// ShopBackSence from desk selection. Otherwise the exit dialog is raised unless the client is
	/// already shutting down. Before hall login both connections are closed and the quit goes
	/// ahead.
	/// </summary>
	public override void OnApplicationQuit()
	{
		if(Application.isEditor)
		{
			SmartClient.Disconnect();
			HallClient.DisConnectServer();
		}
		if(GlobalClass.IsRequestHallData)
		{
			// Keeps the application running so that ShowExitWindow, drawn by OnGUI when
			// IsShowExitDia is set, decides whether to really quit.
			Application.CancelQuit();
			// Returning here leaves the cancelled quit with no further action, so the open message
			// box or settings form keeps focus.
			if(GlobalClass.MsgBox.MessageCount > 0 || (int)toolBar.settingForm.CurrectState == 0)
			{
				return;
			}
			// In the shop, the quit request leaves the shop instead of asking to quit; from desk
			// selection the scene named by ShopBackSence is loaded.
			if(GlobalClass.IsShop)
			{
				if(GlobalClass.CurrentHallState == CurrentState.DeskSelect)
				{
					Application.LoadLevel(GlobalClass.ShopBackSence);
				}
				GlobalClass.IsShop = false;
			}
			else if(!shuttingDown)
			{
				IsShowExitDia = true;
			}
		}
		else
		{
			SmartClient.Disconnect();
			HallClient.DisConnectServer();
		}
	}

	/// <summary>
	/// Drains both clients' queued events at the fixed time step. started stays false until Awake
	/// sets it, and the exit button clears it again so no further events are processed while
	/// closing.
	/// </summary>
	public override void FixedUpdate()
	{
		if(!started) return;
		SmartClient.ProcessEventQueue();
		HallClient.ProcessEventQueue();
	}

	public override void OnConnectionLost()
	{
		// Ignored when a login elsewhere replaced this session or when the client is closing on
		// purpose. Only a lost hall connection outside the reconnect path begun in Awake raises
		// the dialog.
		if(bAnotherLogin) return;
		if(shuttingDown) return;
		if(!HallClient.IsConnected && !ReConnectHallServer)
		{
			// After hall login the player is offered only a restart. Both buttons log out the
			// game-server client, reset the session statics in GlobalClass and load the first
			// scene.
			if(GlobalClass.IsRequestHallData)
			{
				NGUITools.SetActive(Tip2, true);
				Tip2.animation.Play("creatRoom");
				Tip2_content.GetComponent<UILabel>().text = "网络不给力，请重新登陆...";
				// Assigning onClick with = replaces every earlier listener on these buttons,
				// including Tip2_confirmEvn bound in Awake, so this dialog runs only these
				// delegates.
				UIEventListener.Get (Tip2_confirm).onClick = delegate(GameObject gp) {
					Tip2.animation.Play("creatRoom1");
					LostConnectType = 0;
					SmartFox oldClient = new SmartFox();
					oldClient.DisConnectServer();
					if(SmartClient.IsConnected())
					{
						SmartClient.Logout();
						SmartClient.Disconnect();
					}
					SmartFox client = new SmartFox();
					if(client.IsConnected)
					{
						client.DisConnectServer();
					}
					GlobalClass.IsStartHeartSend = true;
					GlobalClass.IsRequestHallData = false;
					GlobalClass.RoomUsersList.Clear();
					GlobalClass.RoomDeskList.Clear();
					GlobalClass.OtherUsersInRoom.Clear();
					GlobalClass.IsRequestDeskData = false;
					GlobalClass.IsCircleBaoMing = false;
					GlobalClass.LastViewFriendDetail = null;
					Application.LoadLevel(0);
				};
				UIEventListener.Get (TIp2_close).onClick = delegate(GameObject gp) {
					Tip2.animation.Play("creatRoom1");
					if(SmartClient.IsConnected())
					{
						SmartClient.Logout();
						SmartClient.Disconnect();
					}
					SmartFox client = new SmartFox();
					if(client.IsConnected)
					{
						client.DisConnectServer();
					}
					GlobalClass.IsStartHeartSend = true;
					GlobalClass.IsRequestHallData = false;
					GlobalClass.RoomUsersList.Clear();
					GlobalClass.RoomDeskList.Clear();
					GlobalClass.OtherUsersInRoom.Clear();
					GlobalClass.IsRequestDeskData = false;
					GlobalClass.IsCircleBaoMing = false;
					GlobalClass.LastViewFriendDetail = null;
					Application.LoadLevel(0);
				};
			}
			Debug.Log("=============dating duanxian===============" + GlobalClass.isweichengnian);
		}
	}

	/// <summary>
	/// Three cases. Once logged in and not reconnecting, the base class handles the result. During
	/// Awake's reconnect, success logs in again with the stored account, or with the WeChat openId
	/// and wixinpassword after a WeChat login, and failure offers only closing the client. Before
	/// hall login the result goes to LoginWindow.
	/// </summary>
	public override void OnConnection(bool success, string error)
	{
		if(GlobalClass.IsRequestHallData && !ReConnectHallServer)
		{
			base.OnConnection(success, error);
		}
		else if(ReConnectHallServer)
		{
			if(success)
			{
				if(!GlobalClass.iswixinilogin)
				{
					HallClient.LoginIn("203.0.113.10:" + GlobalClass.HallInfo.port, GlobalClass.CurrentPlayer.Account, GlobalClass.CurrentPlayer.Pwd);
				}
				else
				{
					HallClient.LoginInWX("203.0.113.10:" + GlobalClass.HallInfo.port, GlobalClass.openId, GlobalClass.wixinpassword);
					Debug.Log("===LoginInWX===22222222====");
				}
				Debug.Log("==OnConnection====success==success=22222=");
			}
			else
			{
				// Cleared before the dialog opens so that a later OnConnectionLost is not
				// suppressed by a reconnect that has already failed.
				ReConnectHallServer = false;
				NGUITools.SetActive(Tip2, true);
				Tip2.animation.Play("creatRoom");
				Tip2_content.GetComponent<UILabel>().text = "大厅服务器连接失败";
				UIEventListener.Get (Tip2_confirm).onClick = delegate(GameObject gp) {
					Tip2.animation.Play("creatRoom1");
					shuttingDown = true;
					Common.CloseClient();
				};
				UIEventListener.Get (TIp2_close).onClick = delegate(GameObject gp) {
					Tip2.animation.Play("creatRoom1");
					shuttingDown = true;
					Common.CloseClient();
				};
			}
		}
		else
		{
			LoginWindow.OnConnection(success, error);
		}
	}

	public override void OnLogin(bool success, string name, string error)
	{
		LoginWindow.OnLogin(success, name, error);
	}

	/// <summary>
	/// HallClient is created first because InitData hands it to HallRightNavUI and HallShop. If the
	/// hall was already logged in and HallClient is not connected, ReConnectHallServer routes the
	/// coming OnConnection and LobbyLoginSuccess into the reconnect path. A first start builds the
	/// login window. A return runs InitData, marks isBacktohall so OnGUI refills the shop labels
	/// from the cached list, and preselects a room type.
	/// </summary>
	void Awake()
	{
		HallClient = new SmartFox();
		ssdk = this.gameObject.GetComponent<cn.sharesdk.unity3d.ShareSDK>();
		ssdk.authHandler = OnAuthResultHandler;
		ssdk.shareHandler = OnShareResultHandler;
		ssdk.showUserHandler = OnGetUserInfoResultHandler;
		// Every camera is forced to a 16:9 aspect ratio.
		foreach (Camera c in Camera.allCameras) {
			c.aspect = 16f / 9f;
		}
		isBacktohall = false;
		if(!HallClient.IsConnected && GlobalClass.IsRequestHallData)
		{
			// ReConnectHallServer stays true until LobbyLoginSuccess, or until OnConnection
			// reports a failed connect; IsConnectIngAnotherServer keeps the spinner up meanwhile.
			ReConnectHallServer=true;
			IsConnectIngAnotherServer = true;
			HallClient.ConnectServer(GlobalClass.HallInfo.lobbyIpAddr, GlobalClass.HallInfo.port);
		}

		if (!GlobalClass.IsRequestHallData)
		{
			LoginWindow = new LoginClass(this);
			StartHeart();
		}
		else
		{
			if(!ReConnectHallServer)
			{
				// Sent only when no reconnect is pending; a reconnect first waits for OnConnection
				// and the new login.
				HallClient.SendData(200, 222);
			}
			InitData();
			isBacktohall = true;
			AutoSelect();
			Debug.Log("从房间返回大厅：=========================");
			// A WeChat player's head image is downloaded again on each return to the hall.
			if (GlobalClass.iswixinilogin) {
				StartCoroutine (downloadWXHead ());
			}
		}
		started = true;
		if(!IsInited)
		{
			// Registered only once per process through the static IsInited. onProductBought is an
			// instance method, so its delegate stays bound to the Hall that ran this block first.
			IOSInAppPurchaseManager.instance.addEventListener("product_bought", new DataEventHandlerFunction(onProductBought)); 
			IOSInAppPurchaseManager.instance.addEventListener("transaction_failed", new DataEventHandlerFunction(onTransactionFailed));
			IOSInAppPurchaseManager.instance.addEventListener("restore_transaction_failed", new EventHandlerFunction(onRestoreTransactionFailed));
			IOSInAppPurchaseManager.instance.addEventListener("verification_response", new DataEventHandlerFunction(onVerificationResponce));
			IOSInAppPurchaseManager.instance.addEventListener("store_kit_initialized", new EventHandlerFunction(OnStoreKitInited));
			IsInited = true;
			Debug.Log("====IsInited====IsInited===IsInited===");
		}
		IOSInAppPurchaseManager.instance.loadStore();

		// GameObject.Find returns only active objects, so every lookup runs here, before the
		// SetActive(false) calls below hide most of these panels. A later Find for a hidden panel
		// would return null.
		nickname = GameObject.Find ("nickname");
		money = GameObject.Find ("money");
		shenqibi = GameObject.Find ("shenqibi");
		VIP = GameObject.Find ("VIP");
		fangjian_btn1 = GameObject.Find ("fangjian_btn1");
		fangjian_btn2 = GameObject.Find ("fangjian_btn2");
		fangjian_btn3 = GameObject.Find ("fangjian_btn3");
		fangjian_btn4 = GameObject.Find ("fangjian_btn4");
		btn_name1=GameObject.Find("btn_name1");
		btn_name2=GameObject.Find("btn_name2");
		btn_name3=GameObject.Find("btn_name3");
		btn_name4=GameObject.Find("btn_name4");
		name1=GameObject.Find("name1");
		name2=GameObject.Find("name2");
		name3=GameObject.Find("name3");
		xianhong1=GameObject.Find("xianhong1");
		xianhong2=GameObject.Find("xianhong2");
		xianhong3=GameObject.Find("xianhong3");
		erhaofang=GameObject.Find("erhaofang");
		sanhaofang=GameObject.Find("sanhaofang");
		onlie1=GameObject.Find("renshu1");
		onlie2=GameObject.Find("renshu2");
		onlie3=GameObject.Find("renshu3");
		quewang=GameObject.Find("quewang");
		quewang_name=GameObject.Find("quewang_name");
		quewang_time=GameObject.Find("gametime");
		quewang_first_content=GameObject.Find("quewang_first_content");
		quewang_second_content=GameObject.Find("quewang_second_content");
		quewang_theard_content=GameObject.Find("quewang_theard_content");
		Enter1=GameObject.Find("Enter1");
		Enter2=GameObject.Find("Enter2");
		Enter3=GameObject.Find("Enter3");
		left=GameObject.Find("left");
		right=GameObject.Find("right");
		Login =GameObject.Find("Login");
		zouma=GameObject.Find("zoumadeng");
		MyPlayInfo=GameObject.Find("MyPlayInfo");
		touxiang=GameObject.Find("touxiang");
		myinfo_close=GameObject.Find("myinfo_close");
		MyuserNIckname=GameObject.Find("MyuserNIckname");
		MyuserAccount=GameObject.Find("MyuserAccount");
		vip_icon=GameObject.Find("vip_icon");
		Myvip_endtime=GameObject.Find("Myvip_endtime");
		Mydengji_Lable=GameObject.Find("Mydengji_Lable");
		level_lable=GameObject.Find("myinfo_level");
		sheng_lable=GameObject.Find("sheng_lable");
		ping_lable=GameObject.Find("ping_lable");
		fu_lable=GameObject.Find("fu_lable");
		shenglv_lable=GameObject.Find("shenglv_lable");
		qiangtui_lable=GameObject.Find("qiangtui_lable");
		jinbi_count=GameObject.Find("jinbi_count");
		shenqibi_count=GameObject.Find("shenqibi_count");
		jiangquan_count=GameObject.Find("jiangquan_count");
		BMyInfoWindow=false;
		Shangcheng = GameObject.Find ("Shangcheng");
		ShopGrid = GameObject.Find ("ShopGrid");
		FirendGrid = GameObject.Find ("FirendGrid");
		ShopBtn = GameObject.Find ("ShopBtn");
		isShopShow=false;
		Shop_close = GameObject.Find ("Shop_close");
		shop_jinbicount = GameObject.Find ("shop_jinbicount");
		shop_shenqibicount = GameObject.Find ("shop_shenqibicount");
		Control = GameObject.Find ("Control");
		cancel_btn = GameObject.Find ("cancel_btn");
		Content1 = GameObject.Find ("Content1");
		Content2 = GameObject.Find ("Content2");
		// Both dictionaries must exist before creatShopItem fills them below.
		shopitemlist= new Dictionary<int,GameObject> ();
		sentFriend_checkbox=GameObject.Find("sentFriend_checkbox");
		sentOther_checkbox = GameObject.Find ("sentOther_checkbox");
		selectfriend = GameObject.Find ("selectfriend");
		shop_grid =ShopGrid.GetComponent<UIGrid>();
		Frienditemlist = new Dictionary<int,GameObject> ();
		selectother=GameObject.Find("selectother");
		selectother_input=GameObject.Find("selectother_input");
        JinBiGrid = GameObject.Find("JinBiGrid");
        jinbi_grid = JinBiGrid.GetComponent<UIGrid>();
        JinBitemlist = new Dictionary<int, GameObject>();
		Tip1 = GameObject.Find ("Tip1");
		Tip2 = GameObject.Find ("Tip2");
		Tip2_confirm = GameObject.Find ("Tip2_confirm");
		Tip2_content = GameObject.Find ("Tip2_content");
		logroominfo = new RoomLoginInfo ();
		TIp2_close = GameObject.Find ("TIp2_close");
		Halltop_bg= GameObject.Find ("Halltop_bg");
		isshopbtnclick=false;
		shangchengtab = GameObject.Find ("shangchengtab");
		jinbipaimingtab = GameObject.Find ("jinbipaimingtab");
		shangchengtabbtn = GameObject.Find ("shangchengtabbtn");
		jinbipaimingtabbtn = GameObject.Find ("jinbipaimingtabbtn");
		jinbipaimingbg = GameObject.Find ("jinbipaimingbg");
		shangchengtabbg = GameObject.Find ("shangchengtabbg");
		jinbipaihang_tuhao = GameObject.Find ("jinbipaihang_tuhao");
		myinfo_head = GameObject.Find ("myinfo_head");
		jinbipaiBtn = GameObject.Find ("jinbipaiBtn");
		blevel=false;
		liwu=GameObject.Find("liwu");
        money_get = GameObject.Find("money_get");
        Loading_Sprite = GameObject.Find("Loading_Sprite");
        jinbi_button = GameObject.Find("jinbi_button");
		shezhi=GameObject.Find("shezhi");
		Setting=GameObject.Find("Setting");
		setting_close=GameObject.Find("setting_close");
		setting_confirme=GameObject.Find("setting_confirme");
		setting_jieshouhaoyoumiliao=GameObject.Find("setting_jieshouhaoyoumiliao");
		setting_jieshouhaoyouyaoqing=GameObject.Find("setting_jieshouhaoyouyaoqing");
		setting_jieshoumiliao=GameObject.Find("setting_jieshoumiliao");
		setting_jieshouyaoqing=GameObject.Find("setting_jieshouyaoqing");
		setting_Nojieshoumiliao=GameObject.Find("setting_Nojieshoumiliao");
		setting_Nojieshouyaoqing=GameObject.Find("setting_Nojieshouyaoqing");
		fenxiang=GameObject.Find("fenxiang");
		fenxiangTip=GameObject.Find("fenxiangTip");
		MainClose=GameObject.Find(" MainClose");
		CloseTip=GameObject.Find("CloseTip");
		WXLoginButton=GameObject.Find("WXLoginButton");
		WXUpdateNick=GameObject.Find("WXUpdateNick");
		qiehuan=GameObject.Find("qiehuan");
		ShiMTip=GameObject.Find("ShiMTip");
		XiaXianTip=GameObject.Find("XiaXianTip");
		SM_confirm=GameObject.Find("SM_confirm");
		XX_confirm=GameObject.Find("XX_confirm");
		shimingusername=GameObject.Find("shimingusername");
		shimingusershenfen=GameObject.Find("shimingusershenfen");
		SM_Tip=GameObject.Find("SM_Tip");
		sanshiSQ=null;
		wushiSQ=null;

		// Builds the shop and ranking items while their grids have been found. It also reassigns
		// selectother and sentOther_checkbox to children of the last shop item, replacing the Find
		// results above.
		creatShopItem();
		NGUITools.SetActive(VIP, false);
		NGUITools.SetActive (left, false);
		NGUITools.SetActive (right, false);
		NGUITools.SetActive (zouma, false);
		NGUITools.SetActive (MyPlayInfo, false);
		NGUITools.SetActive (Tip1, false);
		NGUITools.SetActive (Tip2, false);
		NGUITools.SetActive (Halltop_bg, false);
		NGUITools.SetActive (sentOther_checkbox, false);
		NGUITools.SetActive (selectother, false);
		NGUITools.SetActive (Shangcheng, false);
		NGUITools.SetActive (jinbipaimingbg, false);
		NGUITools.SetActive (erhaofang, false);
		NGUITools.SetActive (sanhaofang, false);
		NGUITools.SetActive (quewang, false);
		NGUITools.SetActive (Loading_Sprite, false);
		NGUITools.SetActive(fenxiangTip, false);
		NGUITools.SetActive(CloseTip, false);
		NGUITools.SetActive(WXUpdateNick, false);
		NGUITools.SetActive(WXLoginButton, false);
		NGUITools.SetActive(Setting, false);
		NGUITools.SetActive(ShiMTip, false);
		NGUITools.SetActive(XiaXianTip, false);
		NGUITools.SetActive(SM_Tip, false);

		// Handlers bound with += are added to any listener already present, while those bound with
		// = replace it. Tip2's buttons start with Tip2_confirmEvn and Tip2_close, but many dialogs
		// later assign their own delegates to the same buttons.
		UIEventListener.Get (fangjian_btn1).onClick += Quewang;
		UIEventListener.Get (fangjian_btn2).onClick += wushi;
		UIEventListener.Get (fangjian_btn3).onClick += wubai;
		UIEventListener.Get (fangjian_btn4).onClick += wuqian;
		UIEventListener.Get (Enter1).onClick +=EnterRoom1;
		UIEventListener.Get (Enter2).onClick +=EnterRoom2;
		UIEventListener.Get (Enter3).onClick +=EnterRoom3;
		UIEventListener.Get (touxiang).onClick +=MyPlayerInfo;
		UIEventListener.Get (myinfo_close).onClick +=myinfo_closebtn;
		UIEventListener.Get (ShopBtn).onClick +=ShopBtnEvent;
		UIEventListener.Get (Shop_close).onClick += Shop_CloseBtn;
		UIEventListener.Get (Tip2_confirm).onClick +=Tip2_confirmEvn;
		UIEventListener.Get (TIp2_close).onClick +=Tip2_close;
		UIEventListener.Get (shangchengtabbtn).onClick +=shangchengtbbclick;
        UIEventListener.Get(jinbipaimingtabbtn).onClick += jinbipaimingtabclick;
        UIEventListener.Get(jinbipaiBtn).onClick += jinbipaibtn;
		UIEventListener.Get (money_get).onClick = money_getEvebt;
        UIEventListener.Get(jinbi_button).onClick = MyInfojinbi_Event;
		UIEventListener.Get(shezhi).onClick=shezhi_Event;
		UIEventListener.Get(setting_close).onClick=setting_close_Event;
		UIEventListener.Get(setting_confirme).onClick=setting_confirme_Event;
		UIEventListener.Get(fenxiang).onClick=fenxiang_Event;
		UIEventListener.Get(MainClose).onClick=MainClose_Event;
		UIEventListener.Get(WXLoginButton).onClick +=WXLoginEvent;
		UIEventListener.Get(SM_confirm).onClick +=ShiMingLoginEvent;
		UIEventListener.Get(XX_confirm).onClick +=ShiMingLogoutEvent;
		UIEventListener.Get(qiehuan).onClick=qiehuan_Event;
		StartCoroutine(delayturrnof(0.1f));
	}

	/// <summary>
	/// Before hall login the login window is drawn every frame. index selects the loading frame.
	/// TheTime cycles 0 to 3 every changeInterval seconds in the hall, and 0 to 13 in 0.095 s steps
	/// before login, so at 1.0 s it is (int)10.53 % 14 = 10. ShowGamesList runs every frame, which
	/// is why ShowRoomListEX guards its request with isstart.
	/// </summary>
	void Update()
	{
		if(!GlobalClass.IsRequestHallData)
		{
			LoginWindow.ShowWindow();
		}
		index = (int)(Time.time * Persecond % 16f);
		if(GlobalClass.IsRequestHallData)
		{
			TheTime = (int)(Time.time / changeInterval) % 4;
		}
		else
		{
			TheTime = (int)(Time.time / 0.095f) % 14;
		}
		ShowGamesList();
	}

    /// <summary>
    /// After the delay, the account-switch branch hides the WeChat login button when the WeChat
    /// client is not valid, and shows the offline tip when isweichengnian is set. Otherwise, when
    /// the WeChat client is valid and a saved WeChat login exists in PlayerPrefs, it starts the
    /// share posts and shows the spinner. It then either connects, so OnConnection forwards to
    /// LoginWindow, or, when already connected, logs in with the stored openId and wixinpassword.
    /// </summary>
    IEnumerator delayturrnof(float time)
	{
		Debug.Log("delayturrnof11111111"+GlobalClass.isqiehuan+GlobalClass.isweichengnian);
		// isqiehuan is set by qiehuan_Event before the first scene is reloaded, so this branch
		// runs on the Awake that follows an account switch.
		if(GlobalClass.isqiehuan){
			Debug.Log("delayturrnof22222");
			yield return new WaitForSeconds(time);
			if (!ssdk.IsClientValid(cn.sharesdk.unity3d.PlatformType.WeChatMoments)) {
				NGUITools.SetActive(WXLoginButton, false);
			}
			Debug.Log("delayturrnof1111222"+GlobalClass.isqiehuan+GlobalClass.isweichengnian);
			if(GlobalClass.isweichengnian){
				NGUITools.SetActive(LoginWindow.XiaXianTip, true);
				NGUITools.SetActive(XiaXianTip, true);
			}
		}else{
			yield return new WaitForSeconds(time);
			if (!ssdk.IsClientValid (cn.sharesdk.unity3d.PlatformType.WeChatMoments)) {
				yield break;
			}
            Debug.Log("delayturrnof333333333");
				// Auto-login happens only when a previous WeChat login was saved under this
				// PlayerPrefs key; qiehuan_Event deletes it.
				if(PlayerPrefs.HasKey("playerwxlogininfolist")){
					StartCoroutine(LoginWindow.fenxiang_post());
					StartCoroutine(LoginWindow.fenxiangimg_post());
					NGUITools.SetActive(LoginWindow.Loading_Sprite1, true);
					if (!HallClient.IsConnected) {
						HallClient.ConnectServer (Common.GetHostByUrl (LoginWindow.serverIp1), GlobalClass.HallInfo.port);
						Debug.Log("===ConnectServer====delayturrnof===");
					}else{
						HallClient.LoginInWX("203.0.113.10:" + GlobalClass.HallInfo.port, GlobalClass.openId, GlobalClass.wixinpassword);
						Debug.Log("===LoginInWX===000000000====");
					}
				}
		}
	}
	/// <summary>
	/// Reads the name and ID number from the labels. A name shorter than 2 characters or an ID
	/// number shorter than 18 characters is refused with SM_Tip; because of else-if, only the first
	/// failing check is shown. A valid pair is sent as Send_SHIMING and the verdict arrives in
	/// REAL_AUTH_RESULT. A 17-character ID number, for example, never reaches the server.
	/// </summary>
	public void ShiMingLoginEvent(GameObject go)
	{
		bool flag = true;
		string namestr = shimingusername.GetComponentInChildren<UILabel>().text;
		string shenfenstr = shimingusershenfen.GetComponentInChildren<UILabel>().text;
		Debug.Log("====namestr==namestr=====namestr==="+namestr);
		Debug.Log("====shenfenstr==shenfenstr=====shenfenstr==="+shenfenstr);
		// Resetting both tweens before Play lets a repeated failure replay the fade and scale from
		// the start.
		SM_Tip.GetComponent<TweenAlpha>().ResetToBeginning();
		SM_Tip.GetComponent<TweenScale>().ResetToBeginning();
		if(namestr.Length<2)
		{
			NGUITools.SetActive(SM_Tip, true);
			SM_Tip.GetComponent<UILabel>().text = "请输入正确的姓名信息！";
			SM_Tip.GetComponent<TweenScale>().Play();
			SM_Tip.GetComponent<TweenAlpha>().Play();
			flag=false;
		}else if(shenfenstr.Length<18)
		{
			NGUITools.SetActive(SM_Tip, true);
			SM_Tip.GetComponent<UILabel>().text = "请输入正确的身份证信息！";
			SM_Tip.GetComponent<TweenScale>().Play();
			SM_Tip.GetComponent<TweenAlpha>().Play();
			flag=false;
		}
		if(flag)
		{
			// Both fields are sent exactly as read from the labels, without trimming.
			MessageStruct.Send_SHIMING sh=new MessageStruct.Send_SHIMING();
			sh.idNum=shenfenstr;
			sh.truename=namestr;
			HallClient.SendData(sh,200, 529);
			NGUITools.SetActive(SM_Tip, false);
		}
	}
	/// <summary>
	/// Closes the application from the offline tip's confirm button.
	/// </summary>
	public void ShiMingLogoutEvent(GameObject go)
	{
		Debug.Log("====ShiMingLogoutEvent==ShiMingLogoutEvent====="+"ShiMingLogoutEvent===");
		Application.Quit ();
	}
	//微信登录
	public void WXLoginEvent(GameObject go)
    {
        // Without a valid WeChat client only a tip is shown, with close-only delegates replacing
        // the dialog's buttons. Otherwise the spinner is shown and authorization starts.
        // iswixinilogin is set so that OnGetUserInfoResultHandler, reached from
        // OnAuthResultHandler after a successful authorization, takes the login branch.
        if (!ssdk.IsClientValid (cn.sharesdk.unity3d.PlatformType.WeChatMoments)) {
			NGUITools.SetActive (Tip2, true);
			Tip2.GetComponent<UIPanel> ().Refresh ();
			Tip2.animation.Play ("creatRoom");
			Tip2_content.GetComponent<UILabel> ().text = "请先安装微信客户端！";
			ismatchtipshow = false;
			UIEventListener.Get (Tip2_confirm).onClick = delegate(GameObject ob) {
				Tip2.animation.Play ("creatRoom1");
			};
			UIEventListener.Get (TIp2_close).onClick = delegate(GameObject ob) {
				Tip2.animation.Play ("creatRoom1");
			};
		}else{
			NGUITools.SetActive(LoginWindow.Loading_Sprite1, true);
			ssdk.Authorize (cn.sharesdk.unity3d.PlatformType.WeChatMoments);
			GlobalClass.iswixinilogin = true;
			StartCoroutine(LoginWindow.fenxiang_post());
			StartCoroutine(LoginWindow.fenxiangimg_post());
		}
	}
	//切换账号
	void qiehuan_Event(GameObject go)
	{
		// Deleting the saved WeChat login stops delayturrnof from logging in again, and isqiehuan
		// makes its next run take the account-switch branch. The rest resets the session statics
		// as the lost-connection dialog does and reloads the first scene.
		if(PlayerPrefs.HasKey("playerwxlogininfolist"))
		{
			PlayerPrefs.DeleteKey("playerwxlogininfolist");
		}
		GlobalClass.autoLogined = false;
		GlobalClass.iswixinilogin = false;
		GlobalClass.isqiehuan = true;
		LostConnectType = 0;
		SmartFox skf = new SmartFox ();
		skf.DisConnectServer ();

		NGUITools.SetActive(chonglianTip2, false);
		if(SmartClient.IsConnected())
		{
			SmartClient.Logout();
			SmartClient.Disconnect();
		}
		SmartFox client = new SmartFox();
		if(client.IsConnected)
		{
			client.DisConnectServer();
		}
		GlobalClass.IsStartHeartSend = true;
		GlobalClass.IsRequestHallData = false;
		GlobalClass.RoomUsersList.Clear();
		GlobalClass.RoomDeskList.Clear();
		GlobalClass.OtherUsersInRoom.Clear();
		GlobalClass.IsRequestDeskData = false;
		GlobalClass.IsCircleBaoMing = false;
		GlobalClass.LastViewFriendDetail = null;
		Application.LoadLevel(0);
	}
	//分享
	void fenxiang_Event(GameObject go)
	{
		// Shares a fixed text, with CommonParent's title and image URL, to WeChat Moments as share
		// type 2; the outcome arrives in OnShareResultHandler.
		cn.sharesdk.unity3d.ShareContent content = new cn.sharesdk.unity3d.ShareContent ();
		content.SetText ("神奇世界【延边养风麻将】玩游戏还能赢话费！延边人手机没这个你就OUT啦！");
		content.SetTitle (CommonParent.fenxiang_content);

		content.SetImageUrl (CommonParent.fenxiang_ImgUrl);
		Debug.Log ("===fenxiang_Event====fenxiang_content==" + CommonParent.fenxiang_content);
		Debug.Log ("===fenxiang_Event====fenxiang_ImgUrl==" + CommonParent.fenxiang_ImgUrl);
		content.SetShareType (2);
		ssdk.ShareContent (cn.sharesdk.unity3d.PlatformType.WeChatMoments, content);
	}
	//授权登录
	public void OnAuthResultHandler(int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
	{
		// A successful authorization asks for the WeChat user info, which continues in
		// OnGetUserInfoResultHandler. Failure or cancel only hides the login spinner, so the
		// player can press the button again.
		if (state == cn.sharesdk.unity3d.ResponseState.Success) {
			print ("平台Platform : " + type);
			print ("授权回调方法打印：---" + MiniJSON.jsonEncode (result));
            //登陆成功开始请求获取玩家信息
            ssdk.GetUserInfo (cn.sharesdk.unity3d.PlatformType.WeChatMoments);
		} else if (state == cn.sharesdk.unity3d.ResponseState.Fail) {
			print ("fail! eror code = " + result ["error_code"] + ";eoore msg =" + result ["error_msg"]);
			NGUITools.SetActive(LoginWindow.Loading_Sprite1, false);
		} else if (state == cn.sharesdk.unity3d.ResponseState.Cancel) {
			print ("cancel !");
			NGUITools.SetActive(LoginWindow.Loading_Sprite1, false);
		}
	}
	//分享数据
	void OnShareResultHandler(int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result) {
		// A successful share raises fenxiangcount, so OnGUI hides fenxiangTip on its next pass,
		// and it requests the user info again. When iswixinilogin is false,
		// OnGetUserInfoResultHandler then reports the openid with message 520 instead of logging
		// in. Failure shows a tip with close-only buttons; cancel only logs.
		Debug.Log("===========================OnShareResultHandler ===============================!");
		if (state == cn.sharesdk.unity3d.ResponseState.Success) {
			print("========================share successfully - share result :======================");
			GlobalClass.CurrentPlayer.fenxiangcount ++;
            ssdk.GetUserInfo (cn.sharesdk.unity3d.PlatformType.WeChatMoments);
		}else if (state == cn.sharesdk.unity3d.ResponseState.Fail) {
			print ("fail! throwable stack = " + result ["stack"] + "; error msg = " + result ["msg"]);
			print ("fail! error code = " + result ["error_code"] + "; error msg = " + result ["error_msg"]);
			NGUITools.SetActive(Tip2, true);
			Tip2.GetComponent<UIPanel>().Refresh();
			Tip2.animation.Play("creatRoom");
			Tip2_content.GetComponent<UILabel>().text = "分享失败，请稍后再试！";
			ismatchtipshow = false;
			UIEventListener.Get(Tip2_confirm).onClick =delegate(GameObject ob){
				Tip2.animation.Play("creatRoom1");
			};
			UIEventListener.Get(TIp2_close).onClick =delegate(GameObject ob){
				Tip2.animation.Play("creatRoom1");
			};
		}else if (state == cn.sharesdk.unity3d.ResponseState.Cancel) {
			print ("===========================cancel ===============================!");
		}
	}
	//获取玩家数据，www 头像然后发送到服务器
	void OnGetUserInfoResultHandler (int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
	{
		// Two uses of the same reply. Outside a WeChat login the openid is sent with message 520.
		// During a WeChat login it is sent with 527, the profile is kept in GlobalClass, the
		// client connects if needed and the head image is fetched. Only Success is handled beyond
		// logging.
		print("===========================OnGetUserInfoResultHandler ===============================!");
		if (state == cn.sharesdk.unity3d.ResponseState.Success) {
            print("=============get user info result :===================");
            print(MiniJSON.jsonEncode(result));
            // WXLoginEvent sets this flag and qiehuan_Event clears it, which separates a login
            // from a share by an account-login player.
            if(!GlobalClass.iswixinilogin){
                Send_WEIXIN sen=new Send_WEIXIN();
                sen.uid=result["openid"].ToString();
				HallClient.SendData(sen,200, 520);
                print("=========Get userInfo success !Platform :======="+"ob===="+result["openid"]+"==============");
            }else{
                Send_WEIXIN sen=new Send_WEIXIN();
                sen.uid=result["openid"].ToString();
				HallClient.SendData(sen,200, 527);
                print("=========Get userInfo success !Platform :======="+"ob===="+result["openid"]+"==============");
                GlobalClass.openId = result["openid"].ToString();
                GlobalClass.weixin_nick = result["nickname"].ToString();
                GlobalClass.weixin_sex = result["sex"].ToString();
                GlobalClass.wixinimageURl = result["headimgurl"].ToString();
                // The password is the head image URL, the sex and the nickname joined by '|', for
                // example "u|1|n". downloadWXHead takes the first segment back as the URL when
                // wixinimageURl is empty, so the URL has to stay first.
                GlobalClass.wixinpassword = GlobalClass.wixinimageURl.ToString() + "|" + GlobalClass.weixin_sex + "|" + GlobalClass.weixin_nick;
				// Only a disconnected HallClient is connected here, to the host of
				// LoginWindow.serverIp1 on the hall port.
				if (!HallClient.IsConnected) {
					HallClient.ConnectServer (Common.GetHostByUrl (LoginWindow.serverIp1), GlobalClass.HallInfo.port);
					Debug.Log("3333333" + LoginWindow.serverIp1);
				}
                StartCoroutine (downloadWXHead ());
            }
		}else if (state == cn.sharesdk.unity3d.ResponseState.Fail) {
			print ("fail! throwable stack = " + result ["stack"] + "; error msg = " + result ["msg"]);
		}else if (state == cn.sharesdk.unity3d.ResponseState.Cancel) {
			print ("================cancel ================1111111=========!");
		}
	}
		/// <summary>
		/// Falls back to the first '|' segment of wixinpassword when no URL is stored. It then
		/// waits for the WWW download and puts the texture both into GlobalClass.WXHeadTex and into
		/// the hall's head widget.
		/// </summary>
		IEnumerator downloadWXHead(){
			if(GlobalClass.wixinimageURl == string.Empty){
				string[] str = GlobalClass.wixinpassword.Split('|');
				GlobalClass.wixinimageURl = str[0];
			}
			WWW www = new WWW(GlobalClass.wixinimageURl);
			yield return www;
			GlobalClass.WXHeadTex = www.texture;
			touxiang.GetComponent<UITexture>().mainTexture = www.texture;
		}
		//修改昵称
		public void REG_OK(object message)
		{
			// Opens the nickname dialog prefilled with the WeChat nickname. The prompt text is
			// picked by openId length: 28 characters give the WeChat text and 32 the other
			// first-login text, and other lengths leave the label unchanged. Confirm sends the
			// trimmed input as Send_WEIXINNICK with message 523, and the server answers through
			// NICK_IS_EMPTY, NICK_NAME_CONFLICT or UPDATE_NICK_OK.
			NGUITools.SetActive(WXUpdateNick, true);
			if(GlobalClass.openId.Length==28)
			{
				Common.FindChild(WXUpdateNick,"Tip2_text").GetComponent<UILabel>().text="首次微信登录请修改昵称";
			}
			if(GlobalClass.openId.Length==32)
			{
				Common.FindChild(WXUpdateNick,"Tip2_text").GetComponent<UILabel>().text="首次QQ登录请修改昵称";
			}
			nickname.GetComponent<UILabel>().text=GlobalClass.weixin_nick;
			Common.FindChild(WXUpdateNick,"WXusername").GetComponent<UIInput>().value=GlobalClass.weixin_nick;
			UIEventListener.Get (Common.FindChild(WXUpdateNick,"WXTip2_confirm")).onClick = (GameObject go) => {
				string m_AccountVal = Common.FindChild(WXUpdateNick,"WXusername").GetComponent<UIInput>().value.Trim();
				MessageStruct.Send_WEIXINNICK sp=new Send_WEIXINNICK();
				sp.nick=m_AccountVal;
				HallClient.SendData(sp,200, 523);
			};
		}
		/// <summary>
		/// Same dialog setup as REG_OK, for a second server message; the openId length rule and the
		/// replies are the same.
		/// </summary>
		public void UpdateUserNickname(object message)
		{
			NGUITools.SetActive(WXUpdateNick, true);
			if(GlobalClass.openId.Length==28)
			{
				Common.FindChild(WXUpdateNick,"Tip2_text").GetComponent<UILabel>().text="首次微信登录请修改昵称";
			}
			if(GlobalClass.openId.Length==32)
			{
				Common.FindChild(WXUpdateNick,"Tip2_text").GetComponent<UILabel>().text="首次QQ登录请修改昵称";
			}
			nickname.GetComponent<UILabel>().text=GlobalClass.weixin_nick;
			Common.FindChild(WXUpdateNick,"WXusername").GetComponent<UIInput>().value=GlobalClass.weixin_nick;
			UIEventListener.Get (Common.FindChild(WXUpdateNick,"WXTip2_confirm")).onClick = (GameObject go) => {
				string m_AccountVal = Common.FindChild(WXUpdateNick,"WXusername").GetComponent<UIInput>().value.Trim();
				MessageStruct.Send_WEIXINNICK sp=new Send_WEIXINNICK();
				sp.nick=m_AccountVal;
				HallClient.SendData(sp,200, 523);
			};
		}
		/// <summary>
		/// Leaves the dialog open so the player can type a new nickname; NICK_NAME_CONFLICT below
		/// does the same.
		/// </summary>
		public void NICK_IS_EMPTY(object message)
		{
			Common.FindChild(WXUpdateNick,"WXTip2_content").GetComponent<UILabel>().text=" 昵称不能为空";
		}
		public void NICK_NAME_CONFLICT(object message)
		{
			Common.FindChild(WXUpdateNick,"WXTip2_content").GetComponent<UILabel>().text=" 昵称重复，请重新输入";
		}
		/// <summary>
		/// Reads the input field again rather than keeping the sent value, so the hall label and
		/// CurrentPlayer.NickName take whatever the field holds when the reply arrives.
		/// </summary>
		public void UPDATE_NICK_OK(object message)
		{
			Common.FindChild(WXUpdateNick,"WXTip2_content").GetComponent<UILabel>().text=" 修改成功！";
			WXUpdateNick.animation.Play("creatRoom1");
			nickname.GetComponent<UILabel>().text=Common.FindChild(WXUpdateNick,"WXusername").GetComponent<UIInput>().value.Trim();
			GlobalClass.CurrentPlayer.NickName=Common.FindChild(WXUpdateNick,"WXusername").GetComponent<UIInput>().value.Trim();
		}

		/// <summary>
		/// Asks before quitting. Only the confirm delegate calls Application.Quit; cancel just
		/// plays the closing animation.
		/// </summary>
		void MainClose_Event(GameObject go)
		{
			NGUITools.SetActive(CloseTip, true);
			CloseTip.GetComponent<UIPanel>().alpha+=0.1f;
			CloseTip.animation.Play("creatRoom");
			CloseTip.GetComponentInChildren<UILabel>().text="是否确定退出游戏?";		
			UIEventListener.Get (Common.FindChild(CloseTip,"CloseTip_confirm")).onClick =delegate(GameObject gp){
				CloseTip.animation.Play("creatRoom1");
				Application.Quit();
			};
			UIEventListener.Get (Common.FindChild(CloseTip,"CloseTip_cancel")).onClick=delegate(GameObject gp)
			{
				CloseTip.animation.Play("creatRoom1");
			};
		}

		/// <summary>
		/// Opens the real-name panel, whose confirm button runs ShiMingLoginEvent.
		/// </summary>
		public void REAL_AUTH_NOTICE(object message)
		{
			Debug.Log("===1111====REAL_AUTH_NOTICE==="+"REAL_AUTH_NOTICE"+"==REAL_AUTH_NOTICE=");
			NGUITools.SetActive(ShiMTip, true);
		}
		/// <summary>
		/// Result 0 counts as success. Any other value shows the failure text and leaves the panel
		/// open for another try. On success the panel closes after 1.5 s through delayShiMTip, so
		/// the success text can be read first.
		/// </summary>
		public void REAL_AUTH_RESULT(object message)
		{
			Debug.Log("======="+"REAL_AUTH_RESULT==="+"REAL_AUTH_RESULT"+"=="+"1111111111111111111111111111111111111"+"=");
			MessageStruct.Recive_SHIMING shim = DataParse.AnalysisData<MessageStruct.Recive_SHIMING>((byte[])message);
			Debug.Log("======="+"REAL_AUTH_RESULT==="+"REAL_AUTH_RESULT"+"==shim.Result="+shim.Result);
			if(shim.Result!=0)
			{
				NGUITools.SetActive(SM_Tip, true);
				SM_Tip.GetComponent<UILabel>().text = "身份信息认证失败！";
				SM_Tip.GetComponent<TweenScale>().Play();
				SM_Tip.GetComponent<TweenAlpha>().Play();
			}else{
				NGUITools.SetActive(SM_Tip, true);
				SM_Tip.GetComponent<UILabel>().text = "身份信息认证成功！";
				SM_Tip.GetComponent<TweenScale>().Play();
				SM_Tip.GetComponent<TweenAlpha>().Play();
				StartCoroutine(delayShiMTip());

			}
		}
		IEnumerator delayShiMTip()
		{
			yield return new WaitForSeconds(1.5f);
			NGUITools.SetActive(ShiMTip, false);
		}
		public void YOUNG_MAN_CAN_NOT_LOGIN(object message)
		{
			Debug.Log("===531===="+"YOUNG_MAN_CAN_NOT_LOGIN==="+"YOUNG_MAN_CAN_NOT_LOGIN"+"=="+"1111111111111111111111111111111111111"+"=");
		}
		public void YOUNG_MAN_GAME_TIME_EXPIRED(object message)
		{
			Debug.Log("===532===="+"YOUNG_MAN_GAME_TIME_EXPIRED==="+"YOUNG_MAN_GAME_TIME_EXPIRED"+"=="+"1111111111111111111111111111111111111"+"=");
		}
		/// <summary>
		/// Shows the offline tip after four seconds.
		/// </summary>
		IEnumerator delayShiMTip1()
		{
			yield return new WaitForSeconds(4);
			NGUITools.SetActive(XiaXianTip, true);
		}

	/// <summary>
	/// Destroys the scene object named FCM.
	/// </summary>
	public void desFCM()
	{
		UnityEngine.Object.Destroy (GameObject.Find ("FCM"));
	}

	/// <summary>
	/// Unity calls OnGUI several times per frame, for layout and repaint events among others, so
	/// everything here repeats within a frame. The one-shot flags (isshopbtnclick, ismatchtipshow,
	/// isMatchmonetlimit, BackToHallShop, reciveDone) are cleared right after use to stop repeats.
	/// Before hall login only the share tip and the message box run.
	/// </summary>
	void OnGUI()
	{
		if (!started) return;
        //分享提示
		if (GlobalClass.CurrentPlayer.fenxiangcount > 0) {
			// The share tip is shown until the player has shared at least once; fenxiangcount
			// comes from UserInfo and rises in OnShareResultHandler.
			if(fenxiangTip.activeInHierarchy){
				NGUITools.SetActive(fenxiangTip, false);
			}
		} else {
			if(!fenxiangTip.activeInHierarchy){
				NGUITools.SetActive(fenxiangTip, true);
			}
		}
		if (GlobalClass.IsRequestHallData) {
			if(Login.activeSelf)
				NGUITools.SetActive(Login, false);
			NGUITools.SetActive(Halltop_bg, true);
			//创建房间几号房的选择
		if(GlobalClass.selectedRoomTypeID==0){
			// Highlights the room-type button for the automatic choice: selectedRoomTypeID 0
			// lights the second button, 1 the third and 3 the fourth. The last two cases apply
			// only while no button has been pressed, that is while btn_name is -1.
			NGUITools.SetActive(erhaofang, true);
			fangjian_btn2.GetComponent<UIButton>().normalSprite="select";
			btn_name2.GetComponent<UILabel>().color=Color.yellow;
		}else{
			NGUITools.SetActive(erhaofang, false);
			NGUITools.SetActive(sanhaofang, false);
			fangjian_btn2.GetComponent<UIButton>().normalSprite="Nomor";
			btn_name2.GetComponent<UILabel>().color=Color.white;
			if(GlobalClass.selectedRoomTypeID==1 && btn_name==-1)
			{
				fangjian_btn3.GetComponent<UIButton>().normalSprite="select";
				fangjian_btn2.GetComponent<UIButton>().normalSprite="Nomor";
				fangjian_btn1.GetComponent<UIButton>().normalSprite="Nomor";
				btn_name3.GetComponent<UILabel>().color=Color.yellow;
			}
			if(GlobalClass.selectedRoomTypeID==3&& btn_name==-1)
			{
				fangjian_btn4.GetComponent<UIButton>().normalSprite="select";
				fangjian_btn2.GetComponent<UIButton>().normalSprite="Nomor";
				fangjian_btn1.GetComponent<UIButton>().normalSprite="Nomor";
				btn_name4.GetComponent<UILabel>().color=Color.yellow;
			}
		}
			// While GlobalClass.IsShop is set the hall widgets are not drawn; otherwise they are
			// redrawn on each pass.
			if(!GlobalClass.IsShop){
				UICommon.Default.ShowMyInfo(this);
				ShowShopCenter();
				ShowRoomsList();
				announcementView.show(zouma);
				toolBar.show();
				hrnav.Show();
				announcementFrame.show();
				adView.show();
				if(BMatchForecase)
				{
					quewangyugao();
				}
			}
		if(GlobalClass.IsShop){
			hallshop.ShowShop();
		}
			ShowLoadingAndLoad();
			ShowLoading();
			ConnectSeverLoading();
			if(IsShowExitDia)
				ExitDialogRect = ModalDialog.ShowModalDialog(ExitDialogRect, string.Empty, ShowExitWindow);
		// The opening animation waits until the shop lists have arrived (BReceiveShopList false)
		// and then plays once.
		if(isshopbtnclick && !BReceiveShopList){
			Shangcheng.animation.Play("ShopShowAni");
			isshopbtnclick=false;
		}
		// The delegates are rebound on each pass; either button clears both BMatchTip and
		// BJoinRoom.
		if(BMatchTip)
		{
			if (ismatchtipshow) {
				NGUITools.SetActive (Tip2, true);
				Tip2.GetComponent<UIPanel> ().Refresh ();
				Tip2.animation.Play ("creatRoom");
				Tip2_content.GetComponent<UILabel> ().text = "比赛正在进行中，参加比赛赢好礼！";
				ismatchtipshow=false;
			}
			UIEventListener.Get (Tip2_confirm).onClick = delegate(GameObject ob) {
				Tip2.animation.Play ("creatRoom1");
				BJoinRoom = false;
				BMatchTip = false;
			};
			UIEventListener.Get (TIp2_close).onClick =delegate(GameObject ob){
				BJoinRoom=false;
				Tip2.animation.Play ("creatRoom1");
				BMatchTip=false;
			};
		}
		// Raised by GameRoomList when the wallet is below the match room's LimitMoney; the room is
		// looked up again by MatchRoomID to print its limit.
		if (isMatchmonetlimit) {
			NGUITools.SetActive(Tip2, true);
			Tip2.GetComponent<UIPanel> ().Refresh ();
			Tip2.animation.Play ("creatRoom");
			Tip2_content=GameObject.Find("Tip2_content");
			isMatchmonetlimit=false;
			RoomInfo ri = GlobalClass.RoomList.Find((RoomInfo item) =>
				                                        {
					return item.RoomID == MatchRoomID;
				});
			Tip2_content.GetComponent<UILabel> ().text = "您的金币不足"+ri.LimitMoney+",无法进入该房间！";
			UIEventListener.Get (Tip2_confirm).onClick = delegate(GameObject gp) {
				Tip2.animation.Play ("creatRoom1");
			};
			UIEventListener.Get (TIp2_close).onClick =delegate(GameObject gp){
				Tip2.animation.Play ("creatRoom1");
			};
		}
		//商城屏蔽里盒的东西
        if (GlobalClass.IsShowLiHe == 0 || GlobalClass.CurrentPlayer.WalletMoney<1050000)
        {
            // Items 5 and 6 are hidden unless IsShowLiHe is nonzero and the wallet holds at least
            // 1,050,000 coins; with 1,049,999 coins they stay hidden.
            for(int k=0; k<8; k++){
                if (k == 5 || k == 6) {
                    if(shopitemlist[k].activeInHierarchy)
                        NGUITools.SetActive(shopitemlist[k], false);
                }
            }
        }
        
			// A value of 1 reopens the shop when the hall is shown. This repeats ShopBtnEvent's
			// setup without touching the tab toggles, then resets the value to 0 so it runs once.
			if (GlobalClass.BackToHallShop == 1) {
				ClickShop(1);
			isshopbtnclick=true;
			if(!Shangcheng.activeInHierarchy){
				NGUITools.SetActive(Shangcheng, true);
			}	
			for (int i=0; i<8; i++) {
				NGUITools.SetActive (shopitemlist [i], true);
				// Items 0, 2 and 3 are not offered in this view. The others show icons jin1 to
				// jin8 by index, so item 4 gets jin5.
				if (i==0 || i==2||i==3) {
					NGUITools.SetActive (shopitemlist [i], false);
				}
				for (int k=0; k<shopitemlist[i].transform.childCount; k++) {
					if(shopitemlist[i].transform.GetChild(k).gameObject.name=="PayPanel"){
						NGUITools.SetActive (shopitemlist[i].transform.GetChild(k).gameObject, false);
					}
					if(shopitemlist[i].transform.GetChild(k).gameObject.name=="shopitem_icon"){
						shopitemlist[i].transform.GetChild(k).gameObject.GetComponent<UISprite>().spriteName="jin"+(i+1);
					}
				}
			}
			shop_grid.repositionNow = true;
			Shangcheng.GetComponent<UIPanel>().Refresh();
			shop_jinbicount.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.WalletMoney.ToString("N0");
			shop_shenqibicount.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.ShenqiBi.ToString("N1");

				GlobalClass.BackToHallShop = 0;
				isShopShow=false;
			//金币排名赋初始值
			for(int i=0;i<GlobalClass.HallMoneyRank.Count;i++){
				// Row 0 gets the first-place sprite, rows 1 and 2 the second-place sprite and the
				// rest the third. Only the first three rows show the jinbipaihang_tuhao badge,
				// rank labels count from 1, and VIP players' names turn red.
				if(i==0){
					JinBitemlist[i].GetComponent<UISprite>().spriteName="jinbi_fir";
				}else if(i==1 ||i==2){
					JinBitemlist[i].GetComponent<UISprite>().spriteName="jinbi_sec";
				}else{
					JinBitemlist[i].GetComponent<UISprite>().spriteName="jinbi_shird";
				}
				for(int l=0;l<JinBitemlist[i].transform.childCount;l++){
					if(JinBitemlist[i].transform.GetChild(l).gameObject.name=="JinBiPlayer_rank"){
						JinBitemlist[i].transform.GetChild(l).gameObject.GetComponent<UILabel>().text = (i+1).ToString();
					}
					if(JinBitemlist[i].transform.GetChild(l).gameObject.name=="jinbipaihang_tuhao"){
						if(i<3){
							NGUITools.SetActive(JinBitemlist[i].transform.GetChild(l).gameObject,true);
						}else{
							NGUITools.SetActive(JinBitemlist[i].transform.GetChild(l).gameObject,false);
						}
					}
					//点击进入大厅时设置名字可以刷新了兼容android和ios
					if(JinBitemlist[i].transform.GetChild(l).gameObject.name=="JinBiPlayer_name"){
						// A name is written only into an empty label, from
						// CommonParent.paihangname at the same index, so a label filled once keeps
						// its text.
						if(JinBitemlist[i].transform.GetChild(l).gameObject.GetComponent<UILabel>().text.Trim()==string.Empty && CommonParent.paihangname[i]!=string.Empty){
							JinBitemlist[i].transform.GetChild(l).gameObject.GetComponent<UILabel>().text =CommonParent.paihangname[i];
						}
						TopListResult userInfo=GlobalClass.HallMoneyRank[i];
						if(userInfo.isVip>0){
							JinBitemlist[i].transform.GetChild(l).gameObject.GetComponent<UILabel>().color=Color.red;
						}
					}
					if(JinBitemlist[i].transform.GetChild(l).gameObject.name=="JinBI_money"){
						UILabel lb =JinBitemlist[i].transform.GetChild(l).gameObject.GetComponent<UILabel>();
						TopListResult userInfo=GlobalClass.HallMoneyRank[i];
						lb.text=userInfo.money.ToString("N0");
					}
				}
			}
		}
		// While the shop is open, each pass recomputes the price and remaining balance of
		// whichever item has its pay panel open. Item 7 and coin items with propID 8 or 9 cost
		// price × val coins: price 2000, val 3 and a 10,000 wallet show 6000 and a balance of
		// 4000. Other items cost ShenqiBi, at the VIP price when IsVIP is positive.
		if(Shangcheng.activeInHierarchy){
			for (int i =0; i<8; i++) {
				for(int k=0; k<shopitemlist[i].transform.childCount; k++){
					if(shopitemlist[i].transform.GetChild(k).gameObject.name=="PayPanel" && shopitemlist[i].transform.GetChild(k).gameObject.activeInHierarchy){
						// hallshop.tempEspList must have an entry at every index 0 to 7 for this
						// check.
						if(i==7||(hallshop.tempEspList[i].propID==8||hallshop.tempEspList[i].propID==9)){
							if(i==7){
								if(Common.FindChild(shopitemlist[i].transform.GetChild(k).gameObject,"LaBaCount_input").GetComponent<UIInput>().value==string.Empty)
				                {
									val=1;
								}
								else
								{
									// Any non-empty text must parse as an integer, since
									// Convert.ToInt32 throws otherwise.
									val=Convert.ToInt32(Common.FindChild(shopitemlist[i].transform.GetChild(k).gameObject,"LaBaCount_input").GetComponent<UIInput>().value);
								}
							}else{
								val=1;
							}
							Common.FindChild(shopitemlist[i].transform.GetChild(k).gameObject,"yue_Label").GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.WalletMoney.ToString("N0")+" 金币";
							// Shown as is, so an amount the player cannot afford appears as a
							// negative balance.
							int yue = GlobalClass.CurrentPlayer.WalletMoney - hallshop.tempEspList[i].price * val;
							Common.FindChild(shopitemlist[i].transform.GetChild(k).gameObject,"producPir_Label").GetComponent<UILabel>().text = (hallshop.tempEspList[i].price * val)+ " 金币";
							Common.FindChild(shopitemlist[i].transform.GetChild(k).gameObject,"zhaoduiLabel").GetComponent<UILabel>().text = yue.ToString("N0") + " 金币";
						}else{
							EShopPropList tempItem=hallshop.tempEspList[i];
							// Guarantees one decimal place in the label: a value printed as "5"
							// becomes "5.0", while "2.5" keeps its point.
							string tempsqPrice= Common.SQChu10(tempItem.sqPrice).ToString();
							//add小数点
							tempsqPrice=tempsqPrice.IndexOf('.')!=-1?tempsqPrice:tempsqPrice.Insert(tempsqPrice.Length,".0");
							EShopPropList tempItemVip=hallshop.tempEspList[i];
							string tempsqPricevip= Common.SQChu10(tempItemVip.vipSqPrice).ToString();
							tempsqPricevip=tempsqPricevip.IndexOf('.')!=-1?tempsqPricevip:tempsqPricevip.Insert(tempsqPricevip.Length,".0");
							Common.FindChild(shopitemlist[i].transform.GetChild(k).gameObject,"yue_Label").GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.ShenqiBi.ToString("N1")+" [ffffff]神奇币[-]";
							//如果是vip，显示vip神其币价格，且减去vip价格
							if(GlobalClass.CurrentPlayer.IsVIP>0)
							{
								// VIP players pay vipSqPrice, and the balance is ShenqiBi minus
								// the converted price.
								float yue=GlobalClass.CurrentPlayer.ShenqiBi-Common.SQChu10(hallshop.tempEspList[i].vipSqPrice);
								Common.FindChild(shopitemlist[i].transform.GetChild(k).gameObject,"producPir_Label").GetComponent<UILabel>().text = tempsqPricevip+ " [ffffff]神奇币[-]";
								Common.FindChild(shopitemlist[i].transform.GetChild(k).gameObject,"zhaoduiLabel").GetComponent<UILabel>().text = yue.ToString("N1") + " 神奇币";
							}else{
								float yue=GlobalClass.CurrentPlayer.ShenqiBi-Common.SQChu10(hallshop.tempEspList[i].sqPrice);
								Common.FindChild(shopitemlist[i].transform.GetChild(k).gameObject,"producPir_Label").GetComponent<UILabel>().text = tempsqPrice+ " [ffffff]神奇币[-]";
								Common.FindChild(shopitemlist[i].transform.GetChild(k).gameObject,"zhaoduiLabel").GetComponent<UILabel>().text = yue.ToString("N1")+ " 神奇币";
							}
						}
						shop_jinbicount.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.WalletMoney.ToString("N0");
						shop_shenqibicount.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.ShenqiBi.ToString("N1");
						// The gift recipient is taken from the input on each pass, so Shop_ByeBtn
						// sends whatever is typed at click time.
						if(IsSentOther)
						{
							if(selectother!=null){
								SentOtherName=Common.FindChild(selectother,"selectother_input").GetComponent<UIInput>().value;
							}
						}

					}
				}
			}
		}
		// One refresh pass after new shop data or a pay-panel click (reciveDone), or on return to
		// the hall with a cached list. It fills names, prices and gift amounts and sets each open
		// pay panel's mode, then clears both triggers. bJinbipai switches to the ranking tab
		// first.
		if((reciveDone && Shangcheng.activeInHierarchy)||(isBacktohall && GlobalClass.EShopPropList!=null && Shangcheng.activeInHierarchy)){
			if(GlobalClass.bJinbipai)
			{
				jinbipaimingtabbtn.GetComponent<UIToggle>().startsActive=true;
				jinbipaimingtabclick(jinbipaimingtabbtn);
				GlobalClass.bJinbipai=false;
			}

			List<EShopPropList> proList=new List<EShopPropList>();
            proList.AddRange(GlobalClass.EShopPropList.FindAll((MessageStruct.EShopPropList item) =>
                                    {
                return item.propID == 14;
            }));
			float yue=0;
            if (hallshop.tempEspList.Count == 0)
            {
                // An empty tempEspList ends the whole OnGUI pass here, skipping the settings block
                // and MsgBox.Show. reciveDone stays set, so the refresh is tried again on the next
                // pass.
                return;
            }
			for (int i =0; i<8; i++) {
				if(i==7){
                    // At i 7 the propID 14 entries are appended to tempEspList before its element
                    // 7 is read; the other items use quantity 1.
                    hallshop.tempEspList.AddRange(GlobalClass.EShopPropList.FindAll((MessageStruct.EShopPropList item) => { return item.propID == 14; }));
				}else{
					val=1;
				}

				for(int k=0; k<shopitemlist[i].transform.childCount; k++){
					//更新商品名称
					if(shopitemlist[i].transform.GetChild(k).gameObject.name=="goods_name"){
						// Names are written only into empty labels.
						if(shopitemlist[i].transform.GetChild(k).gameObject.GetComponent<UILabel>().text.Trim()== string.Empty){
							shopitemlist[i].transform.GetChild(k).gameObject.GetComponent<UILabel>().text="【"+hallshop.tempEspList[i].propName+"】";
						}
					}
					//更新商品价格
					if(shopitemlist[i].transform.GetChild(k).gameObject.name=="goods_price"){
						if(i==7){
							shopitemlist[i].transform.GetChild(k).gameObject.GetComponent<UILabel>().text = hallshop.tempEspList[i].price.ToString()+"金币";
						}else{
							if(hallshop.tempEspList[i].propID==8||hallshop.tempEspList[i].propID==9){
								// Coin prices for propID 8 and 9 are shown in units of 10,000 with
								// integer division, so a price of 25,000 reads as 2 followed by
								// the unit suffix.
								shopitemlist[i].transform.GetChild(k).gameObject.GetComponent<UILabel>().text = (hallshop.tempEspList[i].price/10000).ToString()+"万金币";
							}else{
								shopitemlist[i].transform.GetChild(k).gameObject.GetComponent<UILabel>().text = Common.SQChu10(hallshop.tempEspList[i].sqPrice).ToString("N1")+"神奇币";
							}
						}
					}
					//更新vip价格
					if(shopitemlist[i].transform.GetChild(k).gameObject.name=="goods_VIPprice"){
						if(i==7){
							shopitemlist[i].transform.GetChild(k).gameObject.GetComponent<UILabel>().text = hallshop.tempEspList[i].price.ToString()+"金币";
						}else{
							if(hallshop.tempEspList[i].propID==8||hallshop.tempEspList[i].propID==9){
								shopitemlist[i].transform.GetChild(k).gameObject.GetComponent<UILabel>().text = (hallshop.tempEspList[i].price/10000).ToString()+"万金币";
							}else{
								shopitemlist[i].transform.GetChild(k).gameObject.GetComponent<UILabel>().text = Common.SQChu10(hallshop.tempEspList[i].vipSqPrice).ToString("N1")+"神奇币";
							}
						}
					}
					if(shopitemlist[i].transform.GetChild(k).gameObject.name=="goods_giftmoney"){
						// The gift amount uses the same integer division by 10,000, so 150,000
						// shows as 15.
						shopitemlist[i].transform.GetChild(k).gameObject.GetComponent<UILabel>().text = (hallshop.tempEspList[i].giftMoney/10000).ToString()+"万金币";
					}
					//加入更新PayPanel的价格
					if(shopitemlist[i].transform.GetChild(k).gameObject.name=="PayPanel" && shopitemlist[i].transform.GetChild(k).gameObject.activeInHierarchy){
						// Opening a pay panel decides the purchase mode. Item 7 and ShenqiBi items
						// are bought for oneself (IsBuy), while coin items with propID 8 or 9
						// switch to gifting to a typed account (IsSentOther) and show the
						// recipient input.
						NGUITools.SetActive(sentOther_checkbox, false);
						Debug.Log("=======repeat===========");
						if(i==7){
							Common.FindChild(shopitemlist[i].transform.GetChild(k).gameObject,"yue_Label").GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.WalletMoney.ToString("N0")+" 金币";
							int jinbiYue = GlobalClass.CurrentPlayer.WalletMoney - hallshop.tempEspList[i].price * val;
							Common.FindChild(shopitemlist[i].transform.GetChild(k).gameObject,"producPir_Label").GetComponent<UILabel>().text = (hallshop.tempEspList[i].price * val)+ " 金币";
							Common.FindChild(shopitemlist[i].transform.GetChild(k).gameObject,"zhaoduiLabel").GetComponent<UILabel>().text = jinbiYue.ToString("N0") + " 金币";
							NGUITools.SetActive(sentOther_checkbox, false);
							IsSentOther=false;
							IsBuy=true;
						}else{
							if(hallshop.tempEspList[i].propID==8||hallshop.tempEspList[i].propID==9){
								Common.FindChild(shopitemlist[i].transform.GetChild(k).gameObject,"yue_Label").GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.WalletMoney.ToString("N0")+" 金币";
								int jinbiYue = GlobalClass.CurrentPlayer.WalletMoney - hallshop.tempEspList[i].price * val;
								Common.FindChild(shopitemlist[i].transform.GetChild(k).gameObject,"producPir_Label").GetComponent<UILabel>().text = hallshop.tempEspList[i].price+ " 金币";
								Common.FindChild(shopitemlist[i].transform.GetChild(k).gameObject,"zhaoduiLabel").GetComponent<UILabel>().text = jinbiYue.ToString("N0") + " 金币";
								// The recipient controls become visible only for these coin items,
								// and Shop_ByeBtn will then send a gift rather than a purchase.
								NGUITools.SetActive(selectother, true);
								NGUITools.SetActive(sentOther_checkbox, true);
								IsSentOther=true;
								IsBuy=false;
							}else{
								EShopPropList tempItem=hallshop.tempEspList[i];
								string tempsqPrice= Common.SQChu10(tempItem.sqPrice).ToString();
								tempsqPrice=tempsqPrice.IndexOf('.')!=-1?tempsqPrice:tempsqPrice.Insert(tempsqPrice.Length,".0");
								EShopPropList tempItemVip=hallshop.tempEspList[i];
								string tempsqPricevip= Common.SQChu10(tempItemVip.vipSqPrice).ToString();
								tempsqPricevip=tempsqPricevip.IndexOf('.')!=-1?tempsqPricevip:tempsqPricevip.Insert(tempsqPricevip.Length,".0");
								Common.FindChild(shopitemlist[i].transform.GetChild(k).gameObject,"yue_Label").GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.ShenqiBi.ToString("N1")+" [ffffff]神奇币[-]";
								if(GlobalClass.CurrentPlayer.IsVIP>0)
								{
									yue=GlobalClass.CurrentPlayer.ShenqiBi-Common.SQChu10(hallshop.tempEspList[i].vipSqPrice);
									Common.FindChild(shopitemlist[i].transform.GetChild(k).gameObject,"producPir_Label").GetComponent<UILabel>().text = tempsqPricevip+ " [ffffff]神奇币[-]";
									Common.FindChild(shopitemlist[i].transform.GetChild(k).gameObject,"zhaoduiLabel").GetComponent<UILabel>().text = yue.ToString("N1") + " 神奇币";
								}else{
									yue=GlobalClass.CurrentPlayer.ShenqiBi-Common.SQChu10(hallshop.tempEspList[i].sqPrice);
									Common.FindChild(shopitemlist[i].transform.GetChild(k).gameObject,"producPir_Label").GetComponent<UILabel>().text = tempsqPrice+ " [ffffff]神奇币[-]";
									Common.FindChild(shopitemlist[i].transform.GetChild(k).gameObject,"zhaoduiLabel").GetComponent<UILabel>().text = yue.ToString("N1") + " 神奇币";
								}
								NGUITools.SetActive(sentOther_checkbox, false);
								IsSentOther=false;
								IsBuy=true;
							}
						}
						shop_jinbicount.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.WalletMoney.ToString("N0");
						shop_shenqibicount.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.ShenqiBi.ToString("N1");
						if(IsSentOther)
						{
							if(selectother!=null){
								SentOtherName=Common.FindChild(selectother,"selectother_input").GetComponent<UIInput>().value;
							}
						}
					}
				}
			}
			shop_grid.repositionNow = true;
			isBacktohall = false;
			reciveDone = false;
		}
		//打开设置没设置过赋值
		if(Setting.GetComponent<UIPanel>().alpha>0.1f){
			if (UserPrefs.getInstance().IsAllowChatInSecret == 0) {
				if (!BshezhiChange) {
					setting_jieshoumiliao.GetComponent<UIToggle> ().value = true;
					setting_jieshoumiliao.GetComponent<UIToggle> ().startsActive = true;
				}
				BshezhiChange = true;
			}
			if (UserPrefs.getInstance().IsAllowChatInSecret == 1) {
				if (!BshezhiChange) {
					setting_jieshouhaoyoumiliao.GetComponent<UIToggle> ().value = true;
					setting_jieshouhaoyoumiliao.GetComponent<UIToggle> ().startsActive = true;
				}
				BshezhiChange = true;
			}
			if (UserPrefs.getInstance().IsAllowChatInSecret == 2) {
				if (!BshezhiChange) {
					setting_Nojieshoumiliao.GetComponent<UIToggle> ().value = true;
					setting_Nojieshoumiliao.GetComponent<UIToggle> ().startsActive = true;
				}
				BshezhiChange = true;
			}
			if (UserPrefs.getInstance().IsAllowInvited == 0) {
				if (!BshezhiyaoqingChange) {
					setting_jieshouyaoqing.GetComponent<UIToggle> ().value = true;
					setting_jieshouyaoqing.GetComponent<UIToggle> ().startsActive = true;
				}
				BshezhiyaoqingChange = true;
			}
			if (UserPrefs.getInstance().IsAllowInvited == 1) {
				if (!BshezhiyaoqingChange) {
					setting_jieshouhaoyouyaoqing.GetComponent<UIToggle> ().value = true;
					setting_jieshouhaoyouyaoqing.GetComponent<UIToggle> ().startsActive = true;
				}
				BshezhiyaoqingChange = true;
			}
			if (UserPrefs.getInstance().IsAllowInvited == 2) {
				if (!BshezhiyaoqingChange) {
					setting_Nojieshouyaoqing.GetComponent<UIToggle> ().value = true;
					setting_Nojieshouyaoqing.GetComponent<UIToggle> ().startsActive = true;
				}
				BshezhiyaoqingChange = true;
			}
			// If several toggles read true, the later check wins, so 2 beats 1 and 1 beats 0.
			if (setting_jieshoumiliao.GetComponent<UIToggle> ().value)
				miliaotype = 0;
			if (setting_jieshouhaoyoumiliao.GetComponent<UIToggle> ().value)
				miliaotype = 1;
			if (setting_Nojieshoumiliao.GetComponent<UIToggle> ().value)
				miliaotype = 2;
			if (setting_jieshouyaoqing.GetComponent<UIToggle> ().value)
				yaoqingtype = 0;
			if (setting_jieshouhaoyouyaoqing.GetComponent<UIToggle> ().value)
				yaoqingtype = 1;
			if (setting_Nojieshouyaoqing.GetComponent<UIToggle> ().value)
				yaoqingtype = 2;

		}

		}
		// Drawn on every pass, both before and after hall login.
		GlobalClass.MsgBox.Show();
	}
	//购买道具
	public static void buyItem(string productId)
	{
		// Starts a StoreKit purchase; the outcome comes back through the listeners registered in
		// Awake, such as onProductBought or onTransactionFailed.
		IOSInAppPurchaseManager.instance.buyProduct(productId);
	}

	/// <summary>
	/// Forwards the receipt of a bought product to the hall server as IOSBuyItem with message 518,
	/// quantity 1 and the propID mapped from the product identifier.
	/// </summary>
	void onProductBought(CEvent e) {
		
		IOSStoreKitResponse response = e.data as IOSStoreKitResponse;
		UnityEngine.Debug.Log("STORE KIT GOT BUY: " + response.productIdentifier);
		UnityEngine.Debug.Log("11111111RECIPT: " + response.receipt+"      ============Length=="+response.receipt.Length);
        // The product identifier decides the propID; an unknown identifier sends nothing, so its
        // receipt does not reach the hall server.
        if (response.productIdentifier == sqBi30) {
            IOSBuyItem tmp = new IOSBuyItem();
            tmp.propID = 7;
            tmp.num = 1;
            tmp.receipt = response.receipt;
			HallClient.SendData(tmp,200, 518);
			Debug.Log("========BuyItem3.propID=="+tmp.propID);
        } else if (response.productIdentifier == sqBi50) {
            IOSBuyItem tmp = new IOSBuyItem();
            tmp.propID = 3;
            tmp.num = 1;
            tmp.receipt = response.receipt;
			HallClient.SendData(tmp,200, 518);
			Debug.Log("========BuyItem4.propID=="+tmp.propID);
        }
	}
	/// <summary>
	/// Re-enables the two pay buttons and asks for fresh player info (message 232) so the balances
	/// update, then shows the success dialog with close-only delegates.
	/// </summary>
	public void IOSBuyProps(object message)
	{
		Debug.Log("===Success==");
		//购买成功，把之前的图标改回来
		huifubutton ();

		HallClient.SendData(200, 232);//自己玩家信息信息
		NGUITools.SetActive(Tip2, true);
		Tip2.GetComponent<UIPanel>().Refresh();
		Tip2.animation.Play("creatRoom");
		Tip2_content=GameObject.Find("Tip2_content");
		Tip2_content.GetComponent<UILabel>().text = "恭喜您充值成功！";
		
		UIEventListener.Get (Tip2_confirm).onClick = delegate(GameObject gp) {
			Tip2.animation.Play ("creatRoom1");
		};    		
		UIEventListener.Get (TIp2_close).onClick =delegate(GameObject gp){
			Tip2.animation.Play ("creatRoom1");
		};	
	}
	/// <summary>
	/// Restores the collider and white tint of the two pay buttons kept in CommonParent.wushiSQ and
	/// sanshiSQ, which are the confirm buttons of items 1 and 4 captured in creatShopItem. Each is
	/// checked for null first.
	/// </summary>
	static void huifubutton()
	{
		if(CommonParent.wushiSQ!=null)
		{
			CommonParent.wushiSQ.GetComponent<BoxCollider>().enabled = true;
			CommonParent.wushiSQ.GetComponent<UISprite>().color=Color.white;
		}
		if(CommonParent.sanshiSQ!=null)
		{
			CommonParent.sanshiSQ.GetComponent<BoxCollider>().enabled = true;
			CommonParent.sanshiSQ.GetComponent<UISprite>().color=Color.white;
		}
	}
	static void onRestoreTransactionFailed() {
		IOSNativePopUpManager.showMessage("Fail", "Restore Failed");
	}
	
	/// <summary>
	/// A failed transaction only restores the two pay buttons; no message is shown.
	/// </summary>
	static void onTransactionFailed(CEvent e) {
		IOSStoreKitResponse response = e.data as IOSStoreKitResponse;
		Debug.Log("=============onTransactionFailed===========");
		//购买失败，把之前的图标改回来
		huifubutton ();
	}
	
	static void onVerificationResponce(CEvent e) {
		IOSStoreKitVerificationResponse response = e.data as IOSStoreKitVerificationResponse;
		IOSNativePopUpManager.showMessage("Verification", "Transaction verification status: " + response.status);
		UnityEngine.Debug.Log("ORIGINAL JSON ON: " + response.originalJSON);
	}

	/// <summary>
	/// Removes its own listener after the first StoreKit initialization event.
	/// </summary>
	static void OnStoreKitInited() {
		IOSInAppPurchaseManager.instance.removeEventListener("store_kit_initialized", new EventHandlerFunction(OnStoreKitInited));
	}
	/// <summary>
	/// Toggles the window flag and clears the two latches, so OnGUI copies the stored settings into
	/// the toggles on its next pass. Closing goes through setting_close_Event or
	/// setting_confirme_Event, which play the hide animation.
	/// </summary>
	void shezhi_Event(GameObject go)
	{
		BshezhiWindow = !BshezhiWindow;
		//得到状态对勾选上
		BshezhiChange = false;
		BshezhiyaoqingChange=false;
		// Only opening plays the show animation; a second press just flips the flag back.
		if (BshezhiWindow) {
			NGUITools.SetActive (Setting,true);
			Setting.GetComponent<UIPanel> ().Refresh ();
			Setting.animation.Play ("creatRoom");
		}
	}
	void setting_close_Event(GameObject go)
	{
		Setting.animation.Play ("creatRoom1");
		BshezhiWindow=false;
	}
	/// <summary>
	/// Stores the choices that OnGUI last read from the toggles.
	/// </summary>
	void setting_confirme_Event(GameObject go)
	{
		Setting.animation.Play ("creatRoom1");
		BshezhiWindow=false;
		UserPrefs.getInstance().IsAllowChatInSecret=miliaotype;
		UserPrefs.getInstance().IsAllowInvited=yaoqingtype;
	}
    /// <summary>
    /// Opens the shop from the player-info panel and closes that panel.
    /// </summary>
    void MyInfojinbi_Event(GameObject go)
    {
        ShopBtnEvent(ShopBtn);
        MyPlayInfo.animation.Play("creatRoom1");
        BMyInfoWindow = false;
    }
    void MyInfojiangquan_Event(GameObject go)
    {
        MyPlayInfo.animation.Play("creatRoom1");
        BMyInfoWindow = false;
    }
	//跳转购买金币页面
	void money_getEvebt(GameObject go)
	{
		//调出商城
			ShopBtnEvent(ShopBtn);
			// Opens the shop on its goods tab.
			shangchengtbbclick(shangchengtabbtn);
	}
	void chongzhiEvent(GameObject go)
    {
    }

	//商城菜单页切换
	void shangchengtbbclick(GameObject go)
	{
		// Swaps the two tab sprites and backgrounds; jinbipaimingtabclick does the reverse.
		shangchengtab.GetComponent<UISprite>().spriteName="shop02";
		jinbipaimingtab.GetComponent<UISprite>().spriteName="Jin-Pai";
		NGUITools.SetActive(shangchengtabbg, true);
		NGUITools.SetActive(jinbipaimingbg, false);
	}
	void jinbipaimingtabclick(GameObject go)
	{
		Debug.Log("=========jinbipaimingtabclick=====");
		jinbipaimingtab.GetComponent<UISprite> ().spriteName = "Jin-Pai02";
		shangchengtab.GetComponent<UISprite> ().spriteName = "shop";
		NGUITools.SetActive (shangchengtabbg, false);
		NGUITools.SetActive (jinbipaimingbg, true);
	}
	/// <summary>
	/// Builds 20 ranking rows and 8 shop items from Resources prefabs, naming each by its index so
	/// click handlers can parse the index back from go.name. Each item's confirm button is renamed
	/// to the item index as well; this is how Shop_ByeBtn finds the item and how wushiSQ (item 1)
	/// and sanshiSQ (item 4) are found. It must run after Awake has created the dictionaries and
	/// found the grids.
	/// </summary>
	void creatShopItem()
	{
		for (int i = 0; i < 20; i++) {
			JinBIPaiMing= NGUITools.AddChild (JinBiGrid,(GameObject)Resources.Load("Login/perfab/JinBIPaiMing"));
			JinBIPaiMing.name = i.ToString();
			JinBitemlist.Add(i,JinBIPaiMing);
		}
		for (int i=0; i<8; i++) {
			ShopItem = NGUITools.AddChild (ShopGrid,(GameObject)Resources.Load("Login/perfab/Shopitem0"));
			ShopItem.name = i.ToString();
			shopitemlist.Add(i,ShopItem);
			// Clicking an item's body opens its pay panel through ShowPayWindow.
			UIEventListener.Get (shopitemlist[i]).onClick+= ShowPayWindow;
			allShopChildren = ShopItem.GetComponentsInChildren<Transform>();
           
			for(int j =0;j<shopitemlist[i].transform.childCount;j++){
				if(shopitemlist[i].transform.GetChild(j).gameObject.name=="PayPanel"){
					UIEventListener.Get(Common.FindChild(shopitemlist[i].transform.GetChild(j).gameObject,"confirm_btn")).onClick+=Shop_ByeBtn;
					// After this rename the button is found by the index string, which the two
					// lookups below depend on.
					Common.FindChild(shopitemlist[i].transform.GetChild(j).gameObject,"confirm_btn").name = i.ToString();
					if(i==1)
					{
						wushiSQ=Common.FindChild(shopitemlist[i].transform.GetChild(j).gameObject,i.ToString());
						Debug.Log("==wushiSQ.name=="+wushiSQ.name);
					}
					if(i==4)
					{
						sanshiSQ=Common.FindChild(shopitemlist[i].transform.GetChild(j).gameObject,i.ToString());
						Debug.Log("==sanshiSQ.name=="+sanshiSQ.name);
					}
					// Overwritten on every loop pass, so after the loop these fields point to item
					// 7's children until ShowPayWindow reassigns them.
					selectother=Common.FindChild(shopitemlist[i].transform.GetChild(j).gameObject,"selectother");
					sentOther_checkbox=Common.FindChild(shopitemlist[i].transform.GetChild(j).gameObject,"sentOther_checkbox");
				}
			}
			
			foreach (var ob in allShopChildren) {
				if(ob.gameObject.name =="cancel_btn"){
					UIEventListener.Get(ob.gameObject).onClick +=Shop_CancelBtn;
				}
				// Pay panels start hidden; ShowPayWindow opens one at a time.
				if(ob.gameObject.name=="PayPanel"){
					NGUITools.SetActive(ob.gameObject, false);
				}

			}
		}
	}
	/// <summary>
	/// The three check handlers keep the purchase modes mutually exclusive and close the friend
	/// list.
	/// </summary>
	void Shop_Buycheck(GameObject go)
	{
		IsBuy=true;
		IsSentFriend=false;
		IsSentOther=false;
		isShowfirendbg=false;
	}
	void Shop_SentFriendcheck(GameObject go)
	{
		IsSentFriend=true;
		IsSentOther=false;
		IsBuy=false;
		isShowfirendbg=false;
	}
	void Shop_SentOthercheck(GameObject go)
	{
		IsSentOther=true;
		IsBuy=false;
		IsSentFriend=false;
		isShowfirendbg=false;
	}
	/// <summary>
	/// The button's name is the item index, which gives the propID and sets IOSProID for the result
	/// handler. IsBuy sends BuyItem (message 509) for val pieces with money type 0, and IsSentOther
	/// sends PresentItem (message 511) to the typed account. An empty recipient returns silently,
	/// and a player marked CanNotGive by PUT_GIVE_POWER cannot gift propID 8 or 9. IsSentFriend
	/// sends nothing here.
	/// </summary>
	void Shop_ByeBtn(GameObject go)
	{
		//购买道具
		IOSProID = hallshop.tempEspList [int.Parse (((UnityEngine.Object)go).name)].propID;
		if(IsBuy)
		{
			BuyItem tmp=new BuyItem();
			tmp.propID=hallshop.tempEspList[int.Parse(((UnityEngine.Object)go).name)].propID;
			tmp.num=val;
			tmp.moneyType=0;
			HallClient.SendData(tmp,200, 509);
			Debug.Log("=IsBuyIsBuyIsBuy======");
		}
		if(IsSentOther)
		{
			Debug.Log("=IsSentOtherIsSentOtherIsSentOther======");
				if(SentOtherName.Length<=0){
					return;
				}
				try{
					PresentItem tmp=new PresentItem();
					tmp.propID=hallshop.tempEspList[int.Parse(((UnityEngine.Object)go).name)].propID;
					tmp.num=val;
					tmp.moneyType=0;
					tmp.friendID=0;
					tmp.sendAccount=SentOtherName;
					if(GlobalClass.CurrentPlayer.CanNotGive)
					{
						if(tmp.propID==8 || tmp.propID==9)
						{
					NGUITools.SetActive(Tip2, true);
							Tip2.animation.Play("creatRoom");
							Tip2_content.GetComponent<UILabel>().text = "对不起您没有赠送权限";
							return;
						}
					}
					HallClient.SendData(tmp,200, 511);
				}catch(Exception err){
					Common.Log("赠送陌生人Error_:"+err.Message);
				}
		}
	}
	/// <summary>
	/// Toggles the friend list. friendItem serves as a built marker: items are created from
	/// MyFriendList only while it is null. Shop_CancelBtn and Shop_CloseBtn destroy the items and
	/// set it back to null, so the next opening rebuilds from the current list. firendgrid must
	/// already have been found by ShowPayWindow.
	/// </summary>
	void friendlistbtn(GameObject go)
	{
		isShowfirendbg = !isShowfirendbg;
		if (isShowfirendbg) {
			NGUITools.SetActive (Friendbg, true);
		} else {
			NGUITools.SetActive (Friendbg, false);
		}

		// friendItem is null before the first opening and after a cancel or close.
		if (friendItem == null) {
			for (int i=0; i<GlobalClass.MyFriendList.Count; i++) {
				friendItem= NGUITools.AddChild (FirendGrid,(GameObject)Resources.Load("Login/perfab/firenditem"));
				friendItem.name = i.ToString();
				Frienditemlist.Add(i,friendItem);
				UIEventListener.Get(Frienditemlist[i]).onClick+= SelectFriendWindow;
				allaFirendChildren = friendItem.GetComponentsInChildren<Transform>();
				foreach (var ob in allaFirendChildren) {
					if(ob.gameObject.name=="firendname"){
						ob.gameObject.GetComponent<UILabel>().text=GlobalClass.MyFriendList[i].userNick;
					}
				}
			}
		}
		{
			for (int i = 0; i < GlobalClass.MyFriendList.Count; i++) {
				if (isShowfirendbg) {
					NGUITools.SetActive(Frienditemlist[i], true);
				}else{
					NGUITools.SetActive(Frienditemlist[i], false);
				}
			}
			firendgrid.repositionNow = true;
		}
	}
	/// <summary>
	/// The index parsed from the clicked item's name selects the friend; the name goes to
	/// sent_lable and the list closes.
	/// </summary>
	void SelectFriendWindow(GameObject go){

		int index=int.Parse(((UnityEngine.Object)go).name);
		SelectFriendName=GlobalClass.MyFriendList[index].userNick;
		sent_lable.GetComponent<UILabel>().text=SelectFriendName;
		for (int i = 0; i < GlobalClass.MyFriendList.Count; i++) {
			NGUITools.SetActive(Friendbg, false);
			NGUITools.SetActive(Frienditemlist[i], false);
		}
		isShowfirendbg = false;
		Debug.Log ("=====SelectFriendName========"+SelectFriendName);
	}
	/// <summary>
	/// Sets reciveDone so OnGUI's refresh pass fills the panel and picks the purchase mode. For an
	/// enabled item, every other item is hidden, its pay panel opens and its children are cached.
	/// The quantity input appears only for item 7, starting at 1. The item's button is then
	/// disabled, so a second click does nothing until cancel or close re-enables it.
	/// </summary>
	void ShowPayWindow(GameObject go){
		reciveDone = true;
		// The clicked item's UIButton is disabled at the end of this method, so a click on an item
		// that is already open skips everything up to that line.
		if (go.GetComponent<UIButton>().enabled) {
            int index = int.Parse(((UnityEngine.Object)go).name);
			for (int i = 0; i<8 ; i++) {
				NGUITools.SetActive(shopitemlist[i],false);
			}
			NGUITools.SetActive (shopitemlist [index], true);
			for(int i =0;i<shopitemlist[index].transform.childCount;i++){
				if(shopitemlist[index].transform.GetChild(i).gameObject.name=="PayPanel"){
					NGUITools.SetActive(shopitemlist[index].transform.GetChild(i).gameObject, true);
					selectother = Common.FindChild(shopitemlist[index].transform.GetChild(i).gameObject,"selectother");
					sentOther_checkbox=Common.FindChild(shopitemlist[index].transform.GetChild(i).gameObject,"sentOther_checkbox");
					LaBaCount=Common.FindChild(shopitemlist [index].transform.GetChild (i).gameObject,"LaBaCount");
					sent_lable=GameObject.Find("sent_lable");
					if(selectfriend!=null){
						Friendbg=Common.FindChild(selectfriend,"Friendbg");
					}
					if(selectfriend!=null){
						FriendList=Common.FindChild(selectfriend,"FriendList");
					}
					if(FriendList!=null){
						FirendGrid=Common.FindChild(FriendList,"FirendGrid");
					}
					if(FirendGrid!=null){
						firendgrid =FirendGrid.GetComponent<UIGrid>();
					}
					IsBuy=true;
					IsSentFriend=false;
					IsSentOther=false;
					//价格居中问题
					shopitemlist[index].transform.GetChild(i).gameObject.transform.localPosition=new Vector3(0,-94.3f,0);

				}
			}
			NGUITools.SetActive(selectother, false);
			NGUITools.SetActive(LaBaCount, false);
			// Item 7 is the only one with a quantity field; its input starts at 1 to match val.
			if(index==7)
			{
				NGUITools.SetActive(LaBaCount, true);
				Common.FindChild(LaBaCount,"LaBaCount_input").GetComponent<UIInput>().value="1";
			}
			// Resets the scroll bar to 0 and repositions the grid at once, so the single remaining
			// item is placed immediately.
			Control.GetComponent<UIScrollBar>().value = 0;
			shop_grid.repositionNow = true;
			shop_grid.Reposition();
		}
		go.GetComponent<UIButton>().enabled = false;
	}
	/// <summary>
	/// Closes the open pay panel and shows the full list again, except items whose propID is 2, 5
	/// or 6, and destroys the friend items and resets friendItem. It reads tempEspList at indexes 0
	/// to 7, so that list must hold at least eight entries.
	/// </summary>
	void Shop_CancelBtn(GameObject go){
		for (int i = 0; i < 8; i++) {
			if(!shopitemlist[i].GetComponent<UIButton>().enabled){
				shopitemlist[i].GetComponent<UIButton>().enabled = true;
			}
			NGUITools.SetActive(shopitemlist[i], true);//防止浏览道具和道具卡时关掉道具
			if((hallshop.tempEspList[i].propID==2)||(hallshop.tempEspList[i].propID==5)||(hallshop.tempEspList[i].propID==6) ){
				NGUITools.SetActive(shopitemlist[i], false);//防止浏览道具和道具卡时关掉道具
			}
			NGUITools.SetActive(LaBaCount, true);
			for(int k=0; k<shopitemlist[i].transform.childCount; k++){
				if(shopitemlist[i].transform.GetChild(k).gameObject.name=="PayPanel"){
					NGUITools.SetActive(shopitemlist[i].transform.GetChild(k).gameObject, false);
				}
			}
		}
		for (int j = 0; j < Frienditemlist.Count; j++) {

			NGUITools.Destroy(Frienditemlist[j]);
		}
		friendItem = null;
		Frienditemlist.Clear ();
		shop_grid.repositionNow = true;
	}
    //金币排序
	void jinbipaibtn(GameObject go)
	{
		// Opening the shop selects the goods tab, so the ranking tab has to be chosen afterwards.
		ShopBtnEvent (ShopBtn);
        jinbipaimingtabclick(jinbipaimingtabbtn);
        jinbipaimingtabbtn.GetComponent<UIToggle> ().startsActive=true;
        jinbipaimingtabbtn.GetComponent<UIToggle> ().value=true;
	}
	/// <summary>
	/// Selects the goods tab and sets isshopbtnclick so OnGUI plays the opening animation once the
	/// lists arrive; ClickShop(1) requests the lists if none are cached. Items 0, 2 and 3 are
	/// hidden, every pay panel is closed, the balances are printed and the ranking rows are
	/// refilled as in OnGUI's BackToHallShop branch.
	/// </summary>
	void ShopBtnEvent(GameObject go)
	{
		shangchengtbbclick (shangchengtabbtn);
        shangchengtabbtn.GetComponent<UIToggle>().startsActive=true;
        shangchengtabbtn.GetComponent<UIToggle>().value=true;
        isshopbtnclick=true;
		ClickShop (1);
		if(!Shangcheng.activeInHierarchy){
			NGUITools.SetActive(Shangcheng, true);
		}	
		isShopShow=!isShopShow;
		for (int i=0; i<8; i++) {
			NGUITools.SetActive (shopitemlist [i], true);
			if (i==0 || i==2||i==3) {
				NGUITools.SetActive (shopitemlist [i], false);
			}
			for (int k=0; k<shopitemlist[i].transform.childCount; k++) {
				if(shopitemlist[i].transform.GetChild(k).gameObject.name=="PayPanel"){
					NGUITools.SetActive (shopitemlist[i].transform.GetChild(k).gameObject, false);
				}
				if(shopitemlist[i].transform.GetChild(k).gameObject.name=="shopitem_icon"){
					shopitemlist[i].transform.GetChild(k).gameObject.GetComponent<UISprite>().spriteName="jin"+(i+1);
				}
			}
		}
		shop_grid.repositionNow = true;
		Shangcheng.GetComponent<UIPanel>().Refresh();
		shop_jinbicount.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.WalletMoney.ToString("N0");
		shop_shenqibicount.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.ShenqiBi.ToString("N1");

            //金币排名赋初始值
            for(int i = 0; i < GlobalClass.HallMoneyRank.Count; i++)
            {
                if (i == 0)
                {
                    JinBitemlist[i].GetComponent<UISprite>().spriteName = "jinbi_fir";
                }
                else if (i == 1 || i == 2)
                {
                    JinBitemlist[i].GetComponent<UISprite>().spriteName = "jinbi_sec";
                }
                else
                {
                    JinBitemlist[i].GetComponent<UISprite>().spriteName = "jinbi_shird";
                }
                for (int l = 0; l < JinBitemlist[i].transform.childCount; l++)
                {
                    if (JinBitemlist[i].transform.GetChild(l).gameObject.name == "JinBiPlayer_rank")
                    {
                        JinBitemlist[i].transform.GetChild(l).gameObject.GetComponent<UILabel>().text = (i + 1).ToString();
                    }

                    if (JinBitemlist[i].transform.GetChild(l).gameObject.name == "jinbipaihang_tuhao")
                    {
                        if (i < 3)
                        {
                            NGUITools.SetActive(JinBitemlist[i].transform.GetChild(l).gameObject, true);
                        }
                        else
                        {
                            NGUITools.SetActive(JinBitemlist[i].transform.GetChild(l).gameObject, false);
                        }
                    }
                    //点击进入大厅时设置名字可以刷新了兼容android和ios
                    if (JinBitemlist[i].transform.GetChild(l).gameObject.name == "JinBiPlayer_name")
                    {
                        if (JinBitemlist[i].transform.GetChild(l).gameObject.GetComponent<UILabel>().text.Trim() == string.Empty && CommonParent.paihangname[i] != string.Empty)
                        {
                            JinBitemlist[i].transform.GetChild(l).gameObject.GetComponent<UILabel>().text = CommonParent.paihangname[i];
                        }
                        TopListResult userInfo = GlobalClass.HallMoneyRank[i];
                        if (userInfo.isVip > 0)
                        {
                            JinBitemlist[i].transform.GetChild(l).gameObject.GetComponent<UILabel>().color = Color.red;
                        }
                    }
                    if (JinBitemlist[i].transform.GetChild(l).gameObject.name == "JinBI_money")
                    {
                        UILabel lb = JinBitemlist[i].transform.GetChild(l).gameObject.GetComponent<UILabel>();
                        TopListResult userInfo = GlobalClass.HallMoneyRank[i];
                        lb.text = userInfo.money.ToString("N0");
                    }
                }
            }
	}
	/// <summary>
	/// Re-enables every item, hides items 0, 2, 3, 5 and 6, plays the hide animation, leaves the
	/// shop state and destroys the friend items so they are rebuilt next time.
	/// </summary>
	void Shop_CloseBtn(GameObject go){
		for (int i= 0; i < 8; i++) {
			if(!shopitemlist[i].GetComponent<UIButton>().enabled){
				shopitemlist[i].GetComponent<UIButton>().enabled = true;
			}
			// Items 1, 4 and 7 keep whatever visibility they had; the next ShopBtnEvent
			// reactivates the rest except 0, 2 and 3.
			if(i ==5 || i==6 || i==0 ||i==2||i==3){
				NGUITools.SetActive(shopitemlist[i], false);//关闭商城时隐藏特定物品
			}
		}
		Shangcheng.animation.Play ("ShopShowAni1");
		isShopShow=false;
		GlobalClass.IsShop = false;
		for (int j = 0; j < Frienditemlist.Count; j++) {
			NGUITools.Destroy(Frienditemlist[j]);
		}
		friendItem = null;
		Frienditemlist.Clear ();
	}
	//我的金币属性Event
	void MyPlayerInfo(GameObject go)
	{
		// blevel is set whenever the panel is toggled, and the panel is activated before the
		// animation is chosen.
		blevel=true;
		if (!MyPlayInfo.activeInHierarchy) {
			NGUITools.SetActive(MyPlayInfo, true);
		}	
		BMyInfoWindow = !BMyInfoWindow;
		if (BMyInfoWindow) {
			MyPlayInfo.animation.Play ("creatRoom");
		} else {
			MyPlayInfo.animation.Play ("creatRoom1");
		}
		MyPlayInfo.GetComponent<UIPanel> ().Refresh ();
	}
	void myinfo_closebtn(GameObject go)
	{
		BMyInfoWindow = false;
		MyPlayInfo.animation.Play ("creatRoom1");
	}
	/// <summary>
	/// Fills the match preview panel from the MatchID entries of CurrentGameID with ranks 1 to 3.
	/// Each rank's text lists its nonzero rewards, each followed by " + ", with amounts of 10,000
	/// or more shown in units of 10,000 by integer division. The last two characters are cut to
	/// drop the trailing "+ " before prizeRemark is appended. Virtual money 5 and 20,000 coins give
	/// "5神奇币 + 2万金币 " followed by the remark.
	/// </summary>
	void quewangyugao()
	{
		string quewang_first_strAward=string.Empty;
		string quewang_second_strAward=string.Empty;
		string quewang_third_strAward=string.Empty;
		MatchKind temp=GlobalClass.MatchID.Find((MatchKind item)=>
		                                        {
			return item.GameId == CurrentGameID && item.rankOrder == 1;
		});
		// Each label is written only while its object is active in the hierarchy.
		if(quewang_name.activeInHierarchy){
			quewang_name.GetComponent<UILabel>().text=temp.MatchName;
		}
		if(temp.giftVirtualMoney!=0){
			quewang_first_strAward=quewang_first_strAward+temp.giftVirtualMoney+"神奇币 + ";
		}
		if(temp.giftPrize!=0){
			// With integer division, 15,000 tickets read as 1 followed by the unit suffix.
			if(temp.giftPrize>=10000){
				quewang_first_strAward=quewang_first_strAward+(temp.giftPrize/10000).ToString()+"万张奖券 + ";
			}else{
				quewang_first_strAward=quewang_first_strAward+temp.giftPrize+"张奖券 + ";
			}
		}
		if(temp.giftMoney!=0){
			if(temp.giftMoney>=10000){
				quewang_first_strAward=quewang_first_strAward+(temp.giftMoney/10000).ToString()+"万金币 + ";
			}else{
				quewang_first_strAward=quewang_first_strAward+temp.giftMoney+"金币 + ";
			}
		}
		if(quewang_first_content.activeInHierarchy){
			if(string.IsNullOrEmpty(quewang_first_strAward)){
				quewang_first_content.GetComponent<UILabel>().text=temp.prizeRemark;
			}else{
				quewang_first_content.GetComponent<UILabel>().text=quewang_first_strAward.Substring(0,quewang_first_strAward.Length-2)+temp.prizeRemark;
			}
		}
		
		temp=GlobalClass.MatchID.Find((MatchKind item)=>
		                              {
			return item.GameId == CurrentGameID && item.rankOrder == 2;
		});
		if(temp.giftVirtualMoney!=0){
			quewang_second_strAward=quewang_second_strAward+temp.giftVirtualMoney+"神奇币 + ";
		}
		if(temp.giftPrize!=0){
			if(temp.giftPrize>=10000){
				quewang_second_strAward=quewang_second_strAward+(temp.giftPrize/10000).ToString()+"万张奖券 + ";
			}else{
				quewang_second_strAward=quewang_second_strAward+temp.giftPrize+"张奖券 + ";
			}
		}
		if(temp.giftMoney!=0){
			if(temp.giftMoney>=10000){
				quewang_second_strAward=quewang_second_strAward+(temp.giftMoney/10000).ToString()+"万金币 + ";
			}else{
				quewang_second_strAward=quewang_second_strAward+temp.giftMoney+"金币 + ";
			}
		}
		if(quewang_second_content.activeInHierarchy){
			if(string.IsNullOrEmpty(quewang_second_strAward)){
				quewang_second_content.GetComponent<UILabel>().text=temp.prizeRemark;
			}else{
				quewang_second_content.GetComponent<UILabel>().text=quewang_second_strAward.Substring(0,quewang_second_strAward.Length-2)+temp.prizeRemark;
			}
		}
		
		temp=GlobalClass.MatchID.Find((MatchKind item)=>
		                              {
			return item.GameId == CurrentGameID && item.rankOrder == 3;
		});
		if(temp.giftVirtualMoney!=0){
			quewang_third_strAward=quewang_third_strAward+temp.giftVirtualMoney+"神奇币 + ";
		}
		if(temp.giftPrize!=0){
			if(temp.giftPrize>=10000){
				quewang_third_strAward=quewang_third_strAward+(temp.giftPrize/10000).ToString()+"万张奖券 + ";
			}else{
				quewang_third_strAward=quewang_third_strAward+temp.giftPrize+"张奖券 + ";
			}
		}
		if(temp.giftMoney!=0){
			if(temp.giftMoney>=10000){
				quewang_third_strAward=quewang_third_strAward+(temp.giftMoney/10000).ToString()+"万金币 + ";
			}else{
				quewang_third_strAward=quewang_third_strAward+temp.giftMoney+"金币 + ";
			}
		}
		if(quewang_theard_content.activeInHierarchy){
			if(string.IsNullOrEmpty(quewang_third_strAward)){
				quewang_theard_content.GetComponent<UILabel>().text=temp.prizeRemark;
			}else{
				quewang_theard_content.GetComponent<UILabel>().text=quewang_third_strAward.Substring(0,quewang_third_strAward.Length-2)+temp.prizeRemark;
			}
		}
		
		// MatchBeginTime must parse as a date. Characters from index 10 on are the time part, so a
		// value shaped YYYY-MM-DD hh:mm yields " hh:mm" for each end of the range.
		DateTime beginTime=DateTime.Parse(MatchBeginTime);
		if(quewang_time.activeInHierarchy){
			quewang_time.GetComponent<UILabel>().text=beginTime.ToString("yyyy年MM月dd日")+" "+MatchBeginTime.Substring(10,MatchBeginTime.Length-10)+" 至"+MatchEndTime.Substring(10,MatchEndTime.Length-10);
		}
	}
	/// <summary>
	/// Picks group 2 for ShowRoomsList, opens the match panel and marks the first button. The next
	/// three handlers do the same for groups 0, 1 and 3 with the second to fourth buttons.
	/// </summary>
	void Quewang(GameObject go)
	{
		//创建房间几号房的选择
		btn_name=2;
		NGUITools.SetActive(quewang, true);
		NGUITools.SetActive(erhaofang, false);
		NGUITools.SetActive(sanhaofang, false);
		go.GetComponent<UIButton>().normalSprite="select";
		btn_name1.GetComponent<UILabel>().color=Color.yellow;
		btn_name2.GetComponent<UILabel>().color=Color.white;
		btn_name3.GetComponent<UILabel>().color=Color.white;
		btn_name4.GetComponent<UILabel>().color=Color.white;
		fangjian_btn2.GetComponent<UIButton>().normalSprite="Nomor";
		fangjian_btn2.GetComponent<UISprite>().spriteName="Nomor";
		fangjian_btn3.GetComponent<UIButton>().normalSprite="Nomor";
		fangjian_btn4.GetComponent<UIButton>().normalSprite="Nomor";
	}
	/// <summary>
	/// btn_name 0 selects the group shown with erhaofang.
	/// </summary>
	void wushi(GameObject go)
	{
		//创建房间几号房的选择
		btn_name=0;
		NGUITools.SetActive(quewang, false);
		NGUITools.SetActive(erhaofang, true);
		go.GetComponent<UIButton>().normalSprite="select";
		btn_name2.GetComponent<UILabel>().color=Color.yellow;
		btn_name1.GetComponent<UILabel>().color=Color.white;
		btn_name3.GetComponent<UILabel>().color=Color.white;
		btn_name4.GetComponent<UILabel>().color=Color.white;
		fangjian_btn1.GetComponent<UIButton>().normalSprite="Nomor";
		fangjian_btn3.GetComponent<UIButton>().normalSprite="Nomor";
		fangjian_btn4.GetComponent<UIButton>().normalSprite="Nomor";
	}
	void wubai(GameObject go)
	{
		//创建房间几号房的选择
		btn_name=1;
		NGUITools.SetActive(erhaofang, false);
		NGUITools.SetActive(quewang, false);
		NGUITools.SetActive(sanhaofang, false);
		go.GetComponent<UIButton>().normalSprite="select";
		btn_name3.GetComponent<UILabel>().color=Color.yellow;
		btn_name1.GetComponent<UILabel>().color=Color.white;
		btn_name2.GetComponent<UILabel>().color=Color.white;
		btn_name4.GetComponent<UILabel>().color=Color.white;
		fangjian_btn1.GetComponent<UIButton>().normalSprite="Nomor";
		fangjian_btn2.GetComponent<UIButton>().normalSprite="Nomor";
		fangjian_btn2.GetComponent<UISprite>().spriteName="Nomor";
		fangjian_btn4.GetComponent<UIButton>().normalSprite="Nomor";
	}
	void wuqian(GameObject go)
	{
		//创建房间几号房的选择
		btn_name=3;
		NGUITools.SetActive(erhaofang, false);
		NGUITools.SetActive(quewang, false);
		NGUITools.SetActive(sanhaofang, false);
		go.GetComponent<UIButton>().normalSprite="select";
		btn_name4.GetComponent<UILabel>().color=Color.yellow;
		btn_name1.GetComponent<UILabel>().color=Color.white;
		btn_name2.GetComponent<UILabel>().color=Color.white;
		btn_name3.GetComponent<UILabel>().color=Color.white;
		fangjian_btn1.GetComponent<UIButton>().normalSprite="Nomor";
		fangjian_btn2.GetComponent<UIButton>().normalSprite="Nomor";
		fangjian_btn2.GetComponent<UISprite>().spriteName="Nomor";
		fangjian_btn3.GetComponent<UIButton>().normalSprite="Nomor";
	}
	/// <summary>
	/// Only raises the flag; ShowGeneralRooms runs the entry checks on the next OnGUI pass. The
	/// flag number matches the room position within the selected group, 0 to 2.
	/// </summary>
	void EnterRoom1(GameObject go)
	{
		//创建房间几号房的进入
		EnterR1=true;
	}
	void EnterRoom2(GameObject go)
	{
		//创建房间几号房的进入
		EnterR2=true;
	}
	void EnterRoom3(GameObject go)
	{
		//创建房间几号房的进入
		EnterR3=true;
	}

	/// <summary>
	/// Default confirm handler bound in Awake. With the hall client disconnected and no reconnect
	/// running, it sets shuttingDown and closes the client. Dialogs that assign their own delegates
	/// with = remove this handler.
	/// </summary>
	void Tip2_confirmEvn(GameObject go)
	{
		if(!HallClient.IsConnected && !ReConnectHallServer)
		{
			shuttingDown=true;
			Common.CloseClient();
		}
		Tip2.animation.Play("creatRoom1");
	}
	void Tip2_close(GameObject go)
	{
		Tip2.animation.Play("creatRoom1");
	}
	/// <summary>
	/// Called every frame from Update; while reconnecting it does nothing, and the room list comes
	/// from UserInfo's own request.
	/// </summary>
	void ShowGamesList()
	{
		if (GlobalClass.AllGamesInfo != null && GlobalClass.AllGamesInfo.Count > 0 && !GlobalClass.IsReconnect)
		{
			ShowRoomListEX(((int)GP_ENUM.enGE_MAJIANG_20038400).ToString());
		}
	}
	/// <summary>
	/// Stops a running game download by disabling the GameUpdateEX component.
	/// </summary>
	public void CancelDownLoad()
	{
		IsUpdatingGame=false;
		((GameUpdateEX)transform.GetComponent("GameUpdateEX")).enabled=false;
	}
	void CheckGameUpdate(string gameID)
	{
		
	}
	public void ShowRoomListEX()
	{
		ShowRoomListEX(string.Empty + (int)GP_ENUM.enGE_MAJIANG_20038400);
	}
	/// <summary>
	/// Makes gameID current and marks a game click. When RoomList holds no room of that game, the
	/// list is cleared and a GameList request (message 206) is sent, but only on the first call
	/// because of isstart; otherwise the hall moves to room selection. Enumerable.All returns true
	/// for an empty list, so an empty RoomList also triggers the request.
	/// </summary>
	void ShowRoomListEX(string gameID)
	{
		IsUpdatingGame = false;
		
		IsClickGame = true;
		CurrentGameID = int.Parse(gameID);
		selectedRoomID = 0;
		
		if (GlobalClass.RoomList.All(item => item.GameID.ToString() != gameID) || GlobalClass.RoomList == null || GlobalClass.RoomList.Count <= 0)
		{
			if (isstart < 1) {
				GlobalClass.RoomList.Clear ();
				requestRoom = new GameList ();
				requestRoom.uGameID = int.Parse (gameID);
				HallClient.SendData (requestRoom, 200, 206);
			}
		}
		else
		{
			GlobalClass.CurrentHallState = CurrentState.RoomSelect;
		}
		isstart++;
	}
	/// <summary>
	/// Groups RoomList by each room's ToString text. Keys with exactly two '|' parts count as room
	/// types, and n numbers them in order of first appearance; other keys neither show nor advance
	/// n. For the selected index, a second part of "false" lists the rooms, and a match group turns
	/// the preview on. A group matching a newly pressed button becomes the selection.
	/// </summary>
	void ShowRoomsList()
	{
		List<RoomInfo> globelist = GlobalClass.RoomList;
		var distList = from tr in globelist group tr by tr.ToString();
		int n = 0;
		foreach (var group in distList)
		{
			if(group.Key.IndexOf('|')<=0)
			{
				
			}else{
				string[] keyValue=group.Key.Split(new char[]{'|'});
				if(keyValue.Length!=2)
				{
					continue;
				}
				if(n==GlobalClass.selectedRoomTypeID)
				{
					// The second key part is compared with "false" without regard to case.
					if(keyValue[1].ToLower() =="false")
					{
						ShowGeneralRooms(group);
						
					}
					// A match group in the selected slot refreshes the preview's begin and end
					// times on each pass.
					if(group.First().bMatchRoom)
					{
						MatchBeginTime=group.First().BeginTime;
						
						MatchEndTime=group.First().EndTime;

						BMatchForecase=true;
						
					}
				}else if (!Isbaoming && !IsConnectIngAnotherServer && btn_name==n) {
					// The selection changes only outside a desk signup and while no server
					// connection is in progress.
					GlobalClass.selectedRoomTypeID = n;
					selectedRoomID = 0;
					if (group.First ().bMatchRoom) {
						MatchBeginTime = group.First ().BeginTime;
						
						MatchEndTime = group.First ().EndTime;
						MatchGameID miziend = new MatchGameID ();
						miziend.gameID = group.First ().GameID;
						// The first selection of the enGE_MAJIANG_20038400 match creates three
						// MatchKind entries, ranks 1 to 3, and asks for the forecast with message
						// 237. Match_Forecase fills these entries and turns the preview on; later
						// selections show the existing entries.
						if(group.First ().GameID==(int)GP_ENUM.enGE_MAJIANG_20038400 && !GlobalClass.MatchID.Exists(item=>item.GameId==(int)GP_ENUM.enGE_MAJIANG_20038400))
						{
							Debug.Log("==============majiang");
							GlobalClass.MatchID.Add(new MatchKind(1,(int)GP_ENUM.enGE_MAJIANG_20038400));
							GlobalClass.MatchID.Add(new MatchKind(2,(int)GP_ENUM.enGE_MAJIANG_20038400));
							GlobalClass.MatchID.Add(new MatchKind(3,(int)GP_ENUM.enGE_MAJIANG_20038400));
							HallClient.SendData(miziend,200, 237);
							GlobalGameId=(int)GP_ENUM.enGE_MAJIANG_20038400;
						}
						else
						{
							BMatchForecase=true;
						}
					}else
					{
						BMatchForecase=false;
					}
				}
				// Button texts are rewritten on each pass from the first key part. The match group
				// labels the first button, and groups 0, 1 and 3 label the second to fourth.
				if(group.First().bMatchRoom && group.First().GameID==(int)GP_ENUM.enGE_MAJIANG_20038400)
				{
					btn_name1.GetComponent<UILabel>().text="雀王赛（"+keyValue[0]+"金币场）";
				}
				else{
					if(n==0)
					{
						btn_name2.GetComponent<UILabel>().text=keyValue[0]+"金币场";
					}
					if(n==1)
					{
						btn_name3.GetComponent<UILabel>().text=keyValue[0]+"金币场";
					}
					if(n==3)
					{
						btn_name4.GetComponent<UILabel>().text=keyValue[0]+"金币场";
					}
				}
				n++;
			}
		}
	}
	/// <summary>
	/// Walks the rooms of one group in order, with i as the position. Names get a game prefix and a
	/// two-digit number, so i 0 gives 01 and i 9 gives 10, stored as OtherRoomName. The first three
	/// rooms drive the occupancy sliders, where 30 of 60 players gives 0.5. A pending Enter flag
	/// for position i runs the entry checks and, if they pass, connects.
	/// </summary>
	void ShowGeneralRooms(IGrouping<string,RoomInfo> g)
	{
		int i=0;
		foreach(RoomInfo ri in g)
		{
			string player_name = string.Empty;
			switch(ri.GameID)
			{
			case (int)GP_ENUM.enGE_Hong_10101010:
				player_name="延边红十-";
				break;
			case (int)GP_ENUM.enGE_Hong_10101011:
				player_name="吉林红十-";
				break;
			case (int)GP_ENUM.enGE_MAJIANG_20038400:
				player_name="延边麻将-";
				break;
			case (int)GP_ENUM.enGE_MAJIANG_20037400:
				player_name="吉林麻将-";
				break;
			case (int)GP_ENUM.enGE_MAJIANG_20000400:
				player_name="大众麻将-";
				break;
			case (int)GP_ENUM.enGE_10000300:
				player_name="斗地主-";
				break;
			}
			string tempOtherRoom=string.Empty;
			// Zero padding applies to room numbers 1 to 9 only; from 10 on the number is written
			// as is.
			if((i+1).ToString().Length==1){
				player_name=player_name+"0"+(i+1)+"房间";
				tempOtherRoom="0"+(i+1)+"房间";
			}
			else
			{
				player_name=player_name+(i+1)+"房间";
				tempOtherRoom=(i+1)+"房间";
			}
			ri.OtherRoomName=tempOtherRoom;
			if(i==0)
				onlie1.GetComponent<UISlider>().value=(float)ri.OnlineUser/(float)ri.Maxuser;
			if(i==1)
				onlie2.GetComponent<UISlider>().value=(float)ri.OnlineUser/(float)ri.Maxuser;
			if(i==2)
				onlie3.GetComponent<UISlider>().value=(float)ri.OnlineUser/(float)ri.Maxuser;
			// Each room rewrites these labels, so after the loop they show the LimitMoney of the
			// last room reached.
			xianhong1.GetComponent<UILabel>().text=string.Format("限红{0}金币",ri.LimitMoney);
			if(xianhong2.activeSelf){
				xianhong2.GetComponent<UILabel>().text=string.Format("限红{0}金币",ri.LimitMoney);
			}
			if(xianhong3.activeSelf){
				xianhong3.GetComponent<UILabel>().text=string.Format("限红{0}金币",ri.LimitMoney);
			}
			// No entry is attempted while a connection to another server is in progress.
			if(!IsConnectIngAnotherServer)
			{
				if((EnterR1 && i==0)||(EnterR2&&i==1)||(EnterR3&&i==2))
				{
					// btn_name filters by coin value: for 1 a coin-50 room, for 2 coin 50, 500 or
					// 5000, and for 3 coin 50 or 500 stop the scan with break, leaving the Enter
					// flags set. Otherwise a wallet below LimitMoney shows the coins tip, clears
					// the flags and returns.
					if(btn_name==1){
						if(ri.Coin == 50){
							break;
						}
						Debug.Log ("============== ri.LimitMoney========="+ri.LimitMoney);
						if (GlobalClass.CurrentPlayer.WalletMoney < ri.LimitMoney) {
							NGUITools.SetActive(Tip2, true);
							Tip2.animation.Play("creatRoom");
							Tip2_content.GetComponent<UILabel>().text ="您的金币不足" +ri.LimitMoney+",无法进入该房间！";
							EnterR1=false;
							EnterR2=false;
							EnterR3=false;
							return;
						}
					}
					if(btn_name==2){
						if(ri.Coin == 50){
							break;
						}
						if(ri.Coin == 500){
							break;
						}
						if(ri.Coin == 5000){
							break;
						}
						Debug.Log ("============== ri.LimitMoney========="+ri.LimitMoney);
						if (GlobalClass.CurrentPlayer.WalletMoney < ri.LimitMoney) {
							NGUITools.SetActive(Tip2, true);
							Tip2.animation.Play("creatRoom");
							Tip2_content.GetComponent<UILabel>().text ="您的金币不足"+ri.LimitMoney+",无法进入该房间！";
							EnterR1=false;
							EnterR2=false;
							EnterR3=false;
							return;
						}
					}
					if(btn_name==3){
						if(ri.Coin == 50){
							break;
						}
						if(ri.Coin == 500){
							break;
						}
						Debug.Log ("============== ri.LimitMoney========="+ri.LimitMoney);
						if (GlobalClass.CurrentPlayer.WalletMoney < ri.LimitMoney) {
							NGUITools.SetActive(Tip2, true);
							Tip2.animation.Play("creatRoom");
							Tip2_content.GetComponent<UILabel>().text ="您的金币不足"+ri.LimitMoney+",无法进入该房间！";
							EnterR1=false;
							EnterR2=false;
							EnterR3=false;
							return;
						}
					}
					Debug.Log("===========room.Coin====="+ri.Coin+"=====j===="+i+"===="+EnterR1+EnterR2+EnterR3+"===btn_name=="+btn_name);
					// A full room admits only VIP players (IsVIP > 0).
					if(ri.OnlineUser >= ri.Maxuser && GlobalClass.CurrentPlayer.IsVIP <= 0)
					{
						NGUITools.SetActive(Tip2, true);
                        Tip2.animation.Play("creatRoom");
						Tip2_content.GetComponent<UILabel>().text = "房间已满员，只有会员玩家才能进入.";
						EnterR1=false;
						EnterR2=false;
						EnterR3=false;
						break;
					}
					//金币超过10万未进入高倍场
					if(ri.Coin == 50 && GlobalClass.CurrentPlayer.WalletMoney >=100000 && ri.GameID==(int)GP_ENUM.enGE_MAJIANG_20038400)
					{
						// In the enGE_MAJIANG_20038400 game a coin-50 room refuses players holding
						// 100,000 coins or more, and the tip points them to a higher room.
						NGUITools.SetActive(Tip2, true);
						Tip2.animation.Play("creatRoom");
						Tip2.GetComponent<UIPanel>().Refresh();
						Tip2_content.GetComponent<UILabel>().text = "您的金币已超过10万，请进入高倍场进行游戏";
						UIEventListener.Get (Tip2_confirm).onClick =delegate(GameObject go){
							Tip2.animation.Play("creatRoom1");
						};
						UIEventListener.Get (TIp2_close).onClick = delegate(GameObject go){
							Tip2.animation.Play("creatRoom1");
						};
						EnterR1=false;
						EnterR2=false;
						EnterR3=false;
						break;
					}
					
					
					//ready to enter
					GlobalClass.CurrentRoomInfo=ri;
					this.ConncetRoomServer(ri.ServiceIP ,ri.ServicePort);
					EnterR1=false;
					EnterR2=false;
					EnterR3=false;
				}
			}
			i++;
		}
	}
	//load the game
	void ShowLoadingAndLoad(){
		if(GameResorce != null){
			bool bLoadGameRes=false;
			if(GlobalClass.CurrentRoomInfo==null){
				return ;
			}
			switch(GlobalClass.CurrentRoomInfo.GameID){
			case (int)GP_ENUM.enGE_Hong_10101011:
				GlobalClass.LoadLevelName="JiLinHongShiMain";
				bLoadGameRes=GlobalClass.LoadYanBianHongShiRes;
				break;
			case (int)GP_ENUM.enGE_Hong_10101010:
				GlobalClass.LoadLevelName="HongShiYanBianMain";
				bLoadGameRes=GlobalClass.LoadYanBianHongShiRes;
				break;
			case (int)GP_ENUM.enGE_10000300:
				GlobalClass.LoadLevelName="DdzMain";
				bLoadGameRes=GlobalClass.LoadDdzRes;
				break;
			case (int)GP_ENUM.enGE_MAJIANG_20038400:
				GlobalClass.LoadLevelName="YBMJMain";
				bLoadGameRes=GlobalClass.LoadMaJiangRes;
				break;
			case (int)GP_ENUM.enGE_MAJIANG_20000400:
				GlobalClass.LoadLevelName="DzmjMain";
				bLoadGameRes=GlobalClass.LoadMaJiangRes;
				break;
			}
			// A game whose loaded flag is already set skips the loading window and goes straight
			// to the scene-change check below.
			if(GameResorce.LoadingProgress < 1.0f && !bLoadGameRes)
			{
				if(!GlobalClass.IsReconnect){		
					Rect loadingWindowRect = new Rect(0, 0, 1024, 768);
					int index = (int)(GameResorce.LoadingProgress*8) % 4;
					GUI.contentColor = Color.white;
					loadingWindowRect = GUI.Window (32, loadingWindowRect, LoadWindow2, string.Empty);
				}
			}
			else if( ((GlobalClass.IsReconnect && ReconnectDone) || (GlobalClass.IsYiQuanSai && YiquanBaoming.Count>=4)||(IsQuickJoinDesk && ReconnectDone)) )
			{
				if(GlobalClass.LoadLevelName.Length > 0){
					GlobalClass.IsStartHeartSend=true;
					Application.LoadLevel("MJ_Loading");
				}
			}
					
		}
	}

	/// <summary>
	/// Only the enGE_MAJIANG_20038400 game gets a loader. For any other GameID, GameResorce keeps
	/// its previous value, which is null in a fresh hall, so ShowLoadingAndLoad does nothing for
	/// them. Loading starts only when LoadMaJiangRes is not yet set.
	/// </summary>
	void LoadResourceHelp()
	{
		int GameId = GlobalClass.CurrentRoomInfo.GameID;
		switch(GameId){
			case (int)GP_ENUM.enGE_MAJIANG_20038400:
				GameResorce = new MaJiangRes();
				if(!GlobalClass.LoadMaJiangRes)
				{
					StartCoroutine(GameResorce.Load());
				}
			break;
		}
	}
	
	/// <summary>
	/// Operator precedence groups this as (progress below 1, common resources not loaded and a game
	/// click) or reconnecting. In both cases the empty window shows the spinner through LoadWindow;
	/// otherwise the spinner is hidden.
	/// </summary>
	public void ShowLoading(){
		
		// The reconnect case shows the spinner regardless of loading progress.
		if(Commres.LoadingProgress < 1.0f && !GlobalClass.LoadCommonRes && IsClickGame || (GlobalClass.IsReconnect))
		{
			Rect LoadingRect = new Rect(0, 0, 0, 0);
			
			LoadingRect = GUI.Window(33, LoadingRect, LoadWindow, string.Empty);
		}else {
			if (Loading_Sprite.activeInHierarchy) {
				NGUITools.SetActive (Loading_Sprite, false);
			}
		}
	}
	
    /// <summary>
    /// Shows the spinner while connecting to a room server outside a reconnect, or while the shop
    /// lists are pending; it shares Loading_Sprite with ShowLoading.
    /// </summary>
    protected void ConnectSeverLoading()
    {
		if ((IsConnectIngAnotherServer && !GlobalClass.IsReconnect) || (BReceiveShopList)) {
            Rect connectRect = new Rect(0, 0, 1024, 768);
			GUI.contentColor = Color.white;
			if (!Loading_Sprite.activeInHierarchy) {
				NGUITools.SetActive(Loading_Sprite, true);
			}
		}
		else
        {
            if (Loading_Sprite.activeInHierarchy)
            {
				NGUITools.SetActive(Loading_Sprite, false);
            }
            
        }
    }
	void LoadWindow(int id)
	{
		if (!Loading_Sprite.activeInHierarchy) {
			NGUITools.SetActive (Loading_Sprite, true);
		}
	}
    /// <summary>
    /// Draws frame loading_0 to loading_15, chosen by index from Update, and keeps its window in
    /// front.
    /// </summary>
    void LoadWindow1(int id)
    {
		GUI.DrawTexture(new Rect(512, 384, 124, 120), Resources.Load("Login/images/LodingTexture1/loading_" + index) as Texture);
        GUI.BringWindowToFront(34);
    }
    void LoadWindow2(int id)
    {
		GUI.DrawTexture(new Rect(512, 384, 124, 120), Resources.Load("Login/images/LodingTexture1/loading_" + index) as Texture);
		GUI.BringWindowToFront(32);
    }
	/// <summary>
	/// Called on every hall pass. Once common resources are loaded, a pending shop click opens the
	/// shop. A pending game click either reconnects to the room stored in Src_RoomID or moves the
	/// hall to room selection. The reconnect part mirrors GameRoomList; whichever runs first after
	/// loading consumes IsClickGame.
	/// </summary>
	public void ShowShopCenter(){
		if (GlobalClass.LoadCommonRes && !GlobalClass.IsShop && IsClickShop && !BReceiveShopList) {
				IsClickShop = false;
				hallshop.GoToShop (ShopType);
        }
        if(GlobalClass.LoadCommonRes && IsClickGame){
            IsClickGame = false;
            if(GlobalClass.IsReconnect||BJoinRoom){
                if(GlobalClass.IsReconnect){
                    GlobalClass.CurrentRoomInfo=GlobalClass.RoomList.Find((RoomInfo item)=>{return item.RoomID==GlobalClass.Src_RoomID;});
                    if (GlobalClass.CurrentRoomInfo != null)
                    {
						GlobalClass.IsYiQuanSai = GlobalClass.CurrentRoomInfo.Yiquan;
						LostConnectType = 1;
                        ConnectServer(GlobalClass.CurrentRoomInfo.ServiceIP, GlobalClass.CurrentRoomInfo.ServicePort);
						}
					}else{
					RoomInfo ri=GlobalClass.RoomList.Find((RoomInfo item)=>{return item.RoomID==MatchRoomID;});
				}
			}else{
				GlobalClass.CurrentHallState = CurrentState.RoomSelect;
			}
        }
		hallshop.IsShopClick = false;
    }
	/// <summary>
	/// With no cached items it requests the shop lists (message 501, then 503 and 505) and sets
	/// BReceiveShopList until GetMyUsingItemList clears it. Either way it records the shop type and
	/// opens the shop.
	/// </summary>
	public void ClickShop(int shopType){
		if(hallshop.tempEspList.Count<=0){
			HallClient.SendData(200,501); 
			HallClient.SendData(200,503);//请求默认列表
			HallClient.SendData(200,505);//自己道具列表
			BReceiveShopList=true;
		}
		ShopType = shopType;
		IsClickShop = false;
		hallshop.GoToShop(shopType);
	}

	/// <summary>
	/// Exit stops event pumping, logs out, closes whichever connections are open and sets
	/// shuttingDown before closing the client, so the disconnect does not raise the lost-connection
	/// dialog. Cancel just hides the dialog.
	/// </summary>
	void ShowExitWindow(int windowID)
	{
		adView.ShowAdFrame(1,new Rect(6,39,296,167));
		if(GUI.Button(new Rect(50, 218, 75, 27), "",(GUIStyle)"bt_exit"))
		{
			started=false;
			HallClient.Logout();
			if(SmartClient.IsConnected())
			{
				SmartClient.Disconnect();
			}
			if(HallClient.IsConnected)
			{
				HallClient.DisConnectServer();
			}
			shuttingDown=true;
			Common.CloseClient();
		}
		if(GUI.Button(new Rect(180, 218, 74, 27), "",(GUIStyle)"bt_qx"))
		{
			IsShowExitDia = false;
		}
	}
	
    /// <summary>
    /// Join resends the room-list request saved by MatchBeginNotice with BJoinRoom set, so
    /// GameRoomList then connects to the match room MatchRoomID. RoomList is cleared so the reply
    /// rebuilds it.
    /// </summary>
    public void MatchWindow(int ID)
    {
        GUI.skin = Resources.Load("Login/Guiskin/MsgBoxSkin") as GUISkin;
        GUI.Label(new Rect(0, 0, 427, 218), "", "datingtishi_bg");
        if (GUI.Button(new Rect(397, 8, 30, 30), "", "datingtishi_close"))
        {
            BMatchTip = false;
        }
        if (GUI.Button(new Rect(131, 195, 156, 48), "", "datingtishi_btn"))
        {
            BJoinRoom = true;
            HallClient.SendData(requestRoom, 200, 206);
            GlobalClass.RoomList.Clear();
            BMatchTip = false;
        }
        GUI.BringWindowToFront(35);
    }
	/// <summary>
	/// Equal entries are removed and added again so the newest copy replaces the old one, then the
	/// list is sorted. flg is cleared once a game list has arrived.
	/// </summary>
	public void GameList(object message)
	{
			List<GameListResult> glr = DataParse.ByteListToStructList<GameListResult>((byte[])message);	
			Common.Log("游戏ID          游戏名称");
			foreach (GameListResult a in glr)
			{
				Common.Log(a.uGameID + "     " + a.uGameName);
				GameInfo t = new GameInfo(a.uGameID.ToString() , a.uGameName);
				if(GlobalClass.AllGamesInfo.Contains(t))
				{
					GlobalClass.AllGamesInfo.Remove(t);
					GlobalClass.AllGamesInfo.Add(t);
				}
				else
				{
					GlobalClass.AllGamesInfo.Add(t);
				
				}
			}
			GlobalClass.AllGamesInfo.Sort();
			flg=false;
	}
	
	/// <summary>
	/// Rebuilds the RoomInfo entries, replacing equal ones, sorts them and reruns AutoSelect. With
	/// common resources loaded it continues a pending reconnect (room Src_RoomID) or match join
	/// (room MatchRoomID, refused through isMatchmonetlimit when the wallet is below its
	/// LimitMoney). Without a pending action it moves to room selection. Without common resources
	/// it starts loading them and sets IsClickGame, so ShowShopCenter finishes the step later.
	/// </summary>
	public void GameRoomList(object message)
	{
		List<GameRoomInfo> grr = DataParse.ByteListToStructList<GameRoomInfo>((byte[])message);
		foreach (GameRoomInfo g in grr)
		{			
			Common.Log("房间名称：___" + g.szGameRoomName + "IP：" + g.szServiceIP + "___Port：" + g.uServicePort + "___金币限制:" + g.limitMoney);			
			RoomInfo ri = new RoomInfo();
			ri.Coin=g.coin;
			ri.GameID=g.uGameID;
			ri.Maxuser=g.maxRoomPlayers;
			ri.RoomID=g.uRoomID;
			ri.Yiquan=Convert.ToBoolean(g.isOneRound);
			ri.RoomName=g.szGameRoomName;
			ri.ServiceIP=g.szServiceIP;
			ri.ServicePort=g.uServicePort;
			ri.OnlineUser=g.uPeopleCount;
			ri.ApplyMoney = g.applyMoney;
			ri.LimitMoney=g.limitMoney;
			ri.Tax=g.serversMoney;
			ri.bMatchRoom=g.bMatchRoom==1?true:false;
			ri.BeginTime=g.beginTime;
			ri.EndTime=g.endTime;
			Debug.Log("====ri.uPeopleCount=="+g.uPeopleCount);
			if(ri.bMatchRoom){
				Debug.Log("====ri.EndTime=="+ri.EndTime);
				// Match rooms drop the last five characters of both times before the preview and
				// the room-login tip use them.
				ri.BeginTime=ri.BeginTime.Substring(0,ri.BeginTime.Length-5);
				ri.EndTime=ri.EndTime.Substring(0,ri.EndTime.Length-5);
			}
			// RoomInfo equality decides replacement: an equal entry is removed and the new copy
			// appended, and the sort that follows restores the order.
			if(!GlobalClass.RoomList.Contains(ri))
			{
				GlobalClass.RoomList.Add(ri);
			}else
			{
				GlobalClass.RoomList.Remove(ri);
				GlobalClass.RoomList.Add(ri);
			}
		}
		GlobalClass.RoomList.Sort();
		AutoSelect ();
		if(GlobalClass.LoadCommonRes)
		{
			IsClickGame = false;
			
			if(GlobalClass.IsReconnect || BJoinRoom){
				
				if(GlobalClass.IsReconnect){
					GlobalClass.CurrentRoomInfo=GlobalClass.RoomList.Find((RoomInfo item)=>{return item.RoomID==GlobalClass.Src_RoomID;});
					if (GlobalClass.CurrentRoomInfo != null)
					{
						GlobalClass.IsYiQuanSai = GlobalClass.CurrentRoomInfo.Yiquan;
						LostConnectType = 1;
						ConnectServer(GlobalClass.CurrentRoomInfo.ServiceIP,GlobalClass.CurrentRoomInfo.ServicePort);
					}
				}else{
					RoomInfo z=GlobalClass.RoomList.Find((RoomInfo item)=>{return item.RoomID==MatchRoomID;});
					// A match join is refused locally when the wallet is below the room's limit,
					// and OnGUI shows the tip through isMatchmonetlimit.
					if (GlobalClass.CurrentPlayer.WalletMoney < z.LimitMoney) {
						isMatchmonetlimit=true;
						BJoinRoom=false;
					}else{
						GlobalClass.CurrentRoomInfo=z;
						LostConnectType = 1;
						ConnectServer(GlobalClass.CurrentRoomInfo.ServiceIP,GlobalClass.CurrentRoomInfo.ServicePort);
					}
				}
			}else{
				GlobalClass.CurrentHallState = CurrentState.RoomSelect;
			}

			
		}else if(!GlobalClass.LoadCommonRes){
			IsClickGame = true;
			if(Commres == null){
				Commres = new CoomonRes();
			}
			StartCoroutine(Commres.Load());
		}
		
	}	
	/// <summary>
	/// Copies the hall login result into CurrentPlayer; ShenqiBi goes through Common.SQChu10, and
	/// VipEndTime is kept only for VIP players. A positive gameID and roomID mean an interrupted
	/// game: the source room, desk and seat are stored, IsReconnect is set and that game's room
	/// list is requested, which GameRoomList turns into a reconnect. Finally the side panels replay
	/// their slide-in tweens from the start.
	/// </summary>
	public void UserInfo(object message){
		if(GlobalClass.iswixinilogin && GlobalClass.autoLogined){
			StartCoroutine (downloadWXHead ());
		}
		LobbyLoginResult loginResult=DataParse.AnalysisData<LobbyLoginResult>((byte[])message);
		//process player data
		Common.Log("登陆名：" + loginResult.szName + "__昵称：" + loginResult.nickName + "myHeadLogo：" + loginResult.myHeadLogo + "vipEndTime" + loginResult.vipEndTime + "=loginResult.weixincount=" + loginResult.weixincount + "=scrollerStatus=" + loginResult.scrollerStatus+"=giftstatus="+loginResult.giftstatus);
		GlobalClass.CurrentPlayer.Account=loginResult.szName;
		GlobalClass.CurrentPlayer.NickName=loginResult.nickName;
		GlobalClass.CurrentPlayer.ShenqiBi=Common.SQChu10(loginResult.shenqi);
		GlobalClass.CurrentPlayer.JiangJuan=loginResult.jiangquan;
		GlobalClass.CurrentPlayer.WalletMoney=loginResult.coin;
		GlobalClass.CurrentPlayer.Sex=loginResult.bBoy==1?true:false;
		GlobalClass.CurrentPlayer.UserID=loginResult.dwUserID;
		GlobalClass.CurrentPlayer.Authcode = loginResult.authCode;
		GlobalClass.CurrentPlayer.IsVIP=loginResult.isVip;
		GlobalClass.CurrentPlayer.fenxiangcount = loginResult.weixincount;
		GlobalClass.IsShowLiHe=loginResult.giftstatus;
		GlobalClass.IsShowZouMa = loginResult.scrollerStatus;
		if(GlobalClass.CurrentPlayer.IsVIP>0)
		{
			GlobalClass.CurrentPlayer.VipEndTime=loginResult.vipEndTime;
		}
		if(GlobalClass.CurrentPlayer.Sex)
		{
			GlobalClass.Boyhand =true;
		}else{
			GlobalClass.Girlhand =true;
		}
		GlobalClass.CurrentPlayer.FigureImg=Resources.Load("Login/images/xingxiang/xingXiang_"+loginResult.myFigureImg) as Texture;
		string temp = loginResult.myHeadLogo.Trim();
		// The trimmed head logo loses its first 7 characters for a boy and its first 8 for a girl.
		if(GlobalClass.CurrentPlayer.Sex)
		{
			temp=temp.Substring(7,temp.Length-7);
		}else{
			temp=temp.Substring(8,temp.Length-8);
		}
		//断线重连
		if(loginResult.gameID>0 && loginResult.roomID>0){
			GlobalClass.IsReconnect = true;
			GlobalClass.Src_RoomID = loginResult.roomID;
			GlobalClass.Src_DeskIndex = loginResult.deskStation;
			GlobalClass.Src_DeskNum = loginResult.deskId;
			GlobalClass.Src_GameID = loginResult.gameID;
			GlobalClass.RoomList.Clear();
			GameList requestRoomList = new GameList();
			requestRoomList.uGameID=loginResult.gameID;
			HallClient.SendData(requestRoomList, 200, 206);
		}
		GlobalClass.HallInfo.onlinePlayers=loginResult.lobbyOnlinePlayers;
		// Also sets the quality level on each login reply.
		QualitySettings.currentLevel = QualityLevel.Good;
		NGUITools.SetActive(left, true);
		NGUITools.SetActive(right, true);
        left.GetComponent<TweenPosition>().ResetToBeginning();
        right.GetComponent<TweenPosition>().ResetToBeginning();
        left.GetComponent<TweenPosition>().PlayForward();
        right.GetComponent<TweenPosition>().PlayForward();
	}
	/// <summary>
	/// Replaces the cached shop list and splits it into category lists (categoryID 1, 8 and 7);
	/// reciveDone then lets OnGUI refill the shop labels.
	/// </summary>
	public void GetEShopPropList(object message)
	{
		GlobalClass.EShopPropList.Clear();
		GlobalClass.XingxiangList.Clear();
		GlobalClass.XiaohaoList.Clear();
		GlobalClass.MjzyList.Clear();
		List<EShopPropList> espl = DataParse.ByteListToStructList<EShopPropList>((byte[])message);
		foreach (EShopPropList epl in espl)
		{
			GlobalClass.EShopPropList.Add(epl);
		}

		GlobalClass.XingxiangList.AddRange(espl.FindAll(item => item.categoryID == 1));
		GlobalClass.XiaohaoList.AddRange(espl.FindAll(item => item.categoryID == 8));
		GlobalClass.MjzyList.AddRange(espl.FindAll(item => item.categoryID == 7));
		hallshop.GetMatchPropsAndHand();
		reciveDone = true;
	}
	/// <summary>
	/// Expands each owned item by its count, adding every shop entry with the same propID once per
	/// piece. An item held three times appears three times, and an item absent from EShopPropList
	/// adds nothing. On the own-items tab tempEspList is replaced by this list, and daojuname is
	/// rebuilt from tempEspList.
	/// </summary>
	public void GetMyItemList(object message)
	{
		GlobalClass.MyItemList.Clear();
		List<MyItemList> mil = DataParse.ByteListToStructList<MyItemList>((byte[])message);
		foreach (MyItemList epl in mil)
		{
			// Runs propCount times, so a count of 0 adds nothing.
			for(int i=0;i<epl.propCount;i++)
			{
				GlobalClass.MyItemList.AddRange(GlobalClass.EShopPropList.FindAll(item => item.propID == epl.propID));
			}
		}

		CommonParent.daojuname = new List<string>();
        if (GlobalClass.ShopSelect == HallShop.Shop.wodewuping)
        {
            hallshop.tempEspList.Clear();
            hallshop.tempEspList.AddRange(GlobalClass.MyItemList);
        }
		for(int i=0;i<hallshop.tempEspList.Count;i++)
		{
			CommonParent.daojuname.Add(hallshop.tempEspList[i].propName);
			CommonParent.daojuname.AsReadOnly();
		}
	}
	
	/// <summary>
	/// This reply ends the shop loading state that ClickShop began.
	/// </summary>
	public void GetMyUsingItemList(object message)
	{
		GlobalClass.MyUsingItemList.Clear();
		List<MyUsingItemList> mil = DataParse.ByteListToStructList<MyUsingItemList>((byte[])message);
		GlobalClass.MyUsingItemList.AddRange(mil);
		BReceiveShopList=false;
	}

	/// <summary>
	/// After an item is used, both the own and the default lists are requested again before the
	/// shop view updates.
	/// </summary>
	public void UseItemResult(object message){
		UseItemResult use=DataParse.AnalysisData<UseItemResult>((byte[])message);
		HallClient.SendData(200,505);//请求我的道具列表
		HallClient.SendData(200,503);//请求默认列表
		hallshop.LoadMyProps(use.propID);
	}
	
	/// <summary>
	/// Mode 0 reports a purchase; SendPropsResult passes 1 for a gift.
	/// </summary>
	public void BuyProps(object message){
		BuyItemResult biResult = DataParse.AnalysisData<BuyItemResult>((byte[])message);
		hallshop.BuySuccessUpdateUserinfo(biResult.result,0,Tip2,Tip2_content,IOSProID);
		hallshop.IsShopClick=false;
		Debug.Log("========BiResult.result======"+biResult.result);
	}
	
	public void SendPropsResult(object message){
		BuyItemResult biResult = DataParse.AnalysisData<BuyItemResult>((byte[])message);
		hallshop.BuySuccessUpdateUserinfo(biResult.result,1,Tip2,Tip2_content,IOSProID);
		hallshop.IsShopClick=false;
	}
	
	/// <summary>
	/// Requests the own-item list again and removes the cancelled item from the view.
	/// </summary>
	public void CancelItemResult(object message){
		CancelItemResult ciResult = DataParse.AnalysisData<CancelItemResult>((byte[])message);
		HallClient.SendData(200,505);//自己道具列表
		hallshop.DeleteMyItemProps();
	}
	/// <summary>
	/// Holds the last room-login reply.
	/// </summary>
	RoomLoginInfo logroominfo;
	/// <summary>
	/// resultID 0 is success: the player list is requested, and the room's GameID and LabaCount
	/// come from the reply. A plain room entered normally goes to desk selection and its scene. A
	/// one-round room, quick join or reconnect asks for the desk list instead. A reconnect that
	/// finds deskId -1 (the match is over) or a pending match join falls back to normal entry.
	/// Other results show a tip by code and reset the connection state.
	/// </summary>
	public void RoomLoginResult(object message)
	{
		RoomLoginInfo roomLoginInfor=DataParse.AnalysisData<RoomLoginInfo>((byte[])message);
		logroominfo=roomLoginInfor;
		Debug.Log("=======RoomLoginResult======");
		// Any nonzero resultID is a refusal; codes 1 to 5 have specific tips, and other codes are
		// printed.
		if(roomLoginInfor.resultID == 0){
			SendData(300, 47);//玩家列表
			GlobalClass.IsQiangTuing = false;
			GlobalClass.CurrentRoomInfo.GameID = roomLoginInfor.uNameID;
			GlobalClass.LabaCount=roomLoginInfor.labaCount;
			// Only ordinary rooms entered by a click go straight to desk selection; JoinGameRoom
			// then loads the room scene, because ConncetRoomServer set LostConnectType to 1.
			if((!GlobalClass.CurrentRoomInfo.Yiquan && !IsQuickJoinDesk && !GlobalClass.IsReconnect)){
				GlobalClass.CurrentHallState = CurrentState.DeskSelect;
				JoinGameRoom();
			}else{
				Application.runInBackground=true;
				//断线重连时比赛已经结束
				if((GlobalClass.IsReconnect && roomLoginInfor.deskId==-1)||(BJoinRoom)){
					Common.Log("===================断线重连失败");
					GlobalClass.IsReconnect = false;
					GlobalClass.CurrentHallState = CurrentState.DeskSelect;
					JoinGameRoom();
				}else{
					SendData(300, 47);//玩家列表
					SendData(300, 31);
					GlobalClass.IsRequestDeskData = true;
				}
			}
			// Friends are notified with the room's GameID using message 417.
			if (GlobalClass.MyFriendList.Count > 0) {
				NoticeFrindOnlie noticefri=new NoticeFrindOnlie();
				noticefri.gameID=GlobalClass.CurrentRoomInfo.GameID;
				HallClient.SendData(noticefri,200, 417);
			}
		}else{
			if(IsQuickJoinDesk)
			{
				IsQuickJoinDesk=false;
			}
			IsConnectIngAnotherServer = false;
			LostConnectType = 3;
            MessageBufferStruct msg = new MessageBufferStruct();
			msg.MsgType = MsgDialogType.Infomation;
			ReConnectIP=GlobalClass.HallInfo.lobbyIpAddr;
			ReConnectPort=GlobalClass.HallInfo.port;
			if(roomLoginInfor.resultID == 1){
				NGUITools.SetActive(Tip2, true);
				Tip2.animation.Play("creatRoom");
				Tip2_content.GetComponent<UILabel>().text="房间已满员，开通会员可以进入。";
				UIEventListener.Get (Tip2_confirm).onClick =delegate(GameObject gp){
					Tip2.animation.Play("creatRoom1");
				};
				UIEventListener.Get (TIp2_close).onClick = delegate(GameObject gp){
					Tip2.animation.Play("creatRoom1");
				};
			}else if(roomLoginInfor.resultID==2 || roomLoginInfor.resultID == 3){
				msg.MsgType = MsgDialogType.JinBiBuZu;
				NGUITools.SetActive(Tip2, true);
                Tip2.animation.Play("creatRoom");
                Tip2_content.GetComponent<UILabel>().text = "您的金币不足"+GlobalClass.CurrentRoomInfo.LimitMoney+",无法进入该房间！";
                UIEventListener.Get (Tip2_confirm).onClick =delegate(GameObject gp){
					Tip2.animation.Play("creatRoom1");
				};
				UIEventListener.Get (TIp2_close).onClick = delegate(GameObject gp){
					Tip2.animation.Play("creatRoom1");
				};
			}else if(roomLoginInfor.resultID==4){
				Debug.Log("===您强退了，账号正在游戏中，请等待游戏结束=====");
				NGUITools.SetActive(Tip2, true);
				Tip2.animation.Play("creatRoom");
				Tip2_content.GetComponent<UILabel>().text ="您强退了，账号正在游戏中，请等待游戏结束";
				UIEventListener.Get (Tip2_confirm).onClick =delegate(GameObject gp){
					Tip2.animation.Play("creatRoom1");
				};
				UIEventListener.Get (TIp2_close).onClick = delegate(GameObject gp){
					Tip2.animation.Play("creatRoom1");
				};
			}else if(roomLoginInfor.resultID==5){
				string matchendtime=string.Empty;
					NGUITools.SetActive(Tip2, true);
					Tip2.animation.Play("creatRoom");
                    Tip2_content.GetComponent<UILabel>().fontSize = 23;
                    // Characters 11 to 15 of EndTime are taken, which is the hh:mm part of a value
                    // shaped YYYY-MM-DD hh:mm.
                    matchendtime = GlobalClass.CurrentRoomInfo.EndTime.Substring(11, 5);
					Tip2_content.GetComponent<UILabel>().text ="下次开赛时间："+GlobalClass.CurrentRoomInfo.BeginTime+"至："+matchendtime;
					UIEventListener.Get (Tip2_confirm).onClick =delegate(GameObject gp){
						Tip2.animation.Play("creatRoom1");
					};
					UIEventListener.Get (TIp2_close).onClick = delegate(GameObject gp){
						Tip2.animation.Play("creatRoom1");
					};
			}else{
				NGUITools.SetActive(Tip2, true);
				Tip2.animation.Play("creatRoom");
				Tip2_content.GetComponent<UILabel>().text ="房间登陆失败，未知错误。ErrorType="+roomLoginInfor.resultID;
			}
			UIEventListener.Get (Tip2_confirm).onClick =delegate(GameObject gp){
				Tip2.animation.Play("creatRoom1");
			};
			UIEventListener.Get (TIp2_close).onClick = delegate(GameObject gp){
				Tip2.animation.Play("creatRoom1");
			};
		}
	}

	/// <summary>
	/// Adds the round-room info once; an equal entry already present is not added again.
	/// </summary>
	public void CircleInfo(object message)
	{
		MaJiangGameRoomInfo c = DataParse.AnalysisData<MaJiangGameRoomInfo>((byte[])message);
		if(!GlobalClass.CircleRoomInfo.Contains(c))
		{
			GlobalClass.CircleRoomInfo.Add(c);
			GlobalClass.IsShowCircle = true;
		}
	}
	
	
	private void GetQTuiInfo(object data)
	{
	}
	public void LoginFail(object message){
		LoginWindow.LoginFail(message);
	}
	public void AccountNotExist(object message){
		LoginWindow.AccountNotExist(message);
	}
	public void PasswordWrong(object message){
		LoginWindow.PasswordWrong(message);
	}
	public void RepeatLogin(object message){
		LoginWindow.RepeatLogin(message);
	}
	//获取赠送权限
	public void PUT_GIVE_POWER(object message)
	{
		// Marks the player as barred from gifting; Shop_ByeBtn checks this for propID 8 and 9.
		GlobalClass.CurrentPlayer.CanNotGive=true;
	}
	/// <summary>
	/// During the reconnect started in Awake, success only clears the reconnect flags and, when the
	/// shop is open, requests its lists again. Otherwise LoginWindow handles the first login.
	/// </summary>
	public override void LobbyLoginSuccess(object message){
		if(!ReConnectHallServer)
		{
			LoginWindow.LobbyLoginSuccess(message);
		}
		else{
			ReConnectHallServer=false;
			IsConnectIngAnotherServer = false;
			if(GlobalClass.IsShop){
				HallClient.SendData(200,501);
				HallClient.SendData(200,503);//请求默认列表
				HallClient.SendData(200, 505);//自己道具列表
			}
		}
	}
	/// <summary>
	/// Only activity 10 is handled, and it just clears Activity.
	/// </summary>
	public void GetActivityInfo(object message){
		ActivityInfo act=DataParse.AnalysisData<ActivityInfo>((byte[])message);
		int activityid=act.activityId;
		switch(activityid){
			case 10:
				string extendInfo = act.extendInfo;
				Activity = null;
				break;
		}
	}
	/// <summary>
	/// Picks one of eight message forms by which of coin, jiangquan and virCoin are nonzero, with
	/// the last form used when all are zero. Coin 500, jiangquan 0 and virCoin 2 give the form
	/// listing virCoin and then coin. The rewards are then added to the local balances so the hall
	/// shows them at once.
	/// </summary>
	public void PUT_MATCHPRIZEINFO(object message)
	{
		MatchPrizeInfo info = DataParse.AnalysisData<MatchPrizeInfo>((byte[])message);
		int i = info.rankOrder;
		string matchname = info.MatchName;
		string matchdate = info.MatchDate;
		string rewardMessage = info.prizeRemark;
		// MatchDate must hold at least ten characters; the first ten, the date part, are shown.
		matchdate=matchdate.Substring(0,10);
		int coin= info.giftMoney;
		int jiangquan= info.giftPrize;
		int virCoin=info.giftVirtualMoney;
        MessageBufferStruct m = new MessageBufferStruct();
        m.MsgType = MsgDialogType.Prize;
		m.ZheZhao=2;
		if(coin!=0&&jiangquan!=0&&virCoin!=0){
			NGUITools.SetActive(Tip2, true);
			Tip2.animation.Play("creatRoom");
			Tip2_content.GetComponent<UILabel>().text ="恭喜您在"+matchdate+"参加【"+matchname+"】赢得了第"+i+"名,系统赠您"+
			virCoin+"神奇币、"+coin+"金币、"+jiangquan+"奖券。"+rewardMessage;
		}else if(coin!=0&&jiangquan!=0&&virCoin==0){
			NGUITools.SetActive(Tip2, true);
			Tip2.animation.Play("creatRoom");
			Tip2_content.GetComponent<UILabel>().text ="恭喜您在"+matchdate+"参加【"+matchname+
				"】赢得了第"+i+"名,系统赠您"+coin+"金币、"+jiangquan+"奖券。"+rewardMessage;
			
		}else if(coin!=0&&virCoin!=0&&jiangquan==0){
			NGUITools.SetActive(Tip2, true);
			Tip2.animation.Play("creatRoom");
			Tip2_content.GetComponent<UILabel>().text ="恭喜您在"+matchdate+"参加【"+matchname+
				"】赢得了第"+i+"名,系统赠您"+virCoin+"神奇币、"+coin+"金币。"+rewardMessage;
			
		}else if(jiangquan!=0&&virCoin!=0&&coin==0){
			NGUITools.SetActive(Tip2, true);
			Tip2.animation.Play("creatRoom");
			Tip2_content.GetComponent<UILabel>().text ="恭喜您在"+matchdate+"参加【"+matchname+
				"】赢得了第"+i+"名,系统赠您"+virCoin+"神奇币、"+jiangquan+"奖券。"+rewardMessage;
			
		}else if(jiangquan==0&&virCoin==0&&coin!=0){
			NGUITools.SetActive(Tip2, true);
			Tip2.animation.Play("creatRoom");
			Tip2_content.GetComponent<UILabel>().text ="恭喜您在"+matchdate+"参加【"+matchname+
				"】赢得了第"+i+"名,系统赠您"+coin+"金币。"+rewardMessage;
			
		}else if(jiangquan==0&&virCoin!=0&&coin==0){
			NGUITools.SetActive(Tip2, true);
			Tip2.animation.Play("creatRoom");
			Tip2_content.GetComponent<UILabel>().text ="恭喜您在"+matchdate+"参加【"+matchname+
				"】赢得了第"+i+"名,系统赠您"+virCoin+"神奇币。"+rewardMessage;
			
		}else if(jiangquan!=0&&virCoin==0&&coin==0){
			NGUITools.SetActive(Tip2, true);
			Tip2.animation.Play("creatRoom");
			Tip2_content.GetComponent<UILabel>().text ="恭喜您在"+matchdate+"参加【"+matchname+
				"】赢得了第"+i+"名,系统赠您"+jiangquan+"奖券。"+rewardMessage;
			
		}else{
			NGUITools.SetActive(Tip2, true);
			Tip2.animation.Play("creatRoom");
			Tip2_content.GetComponent<UILabel>().text ="恭喜您在"+matchdate+"参加【"+matchname+
				"】赢得了第"+i+"名,"+rewardMessage;
			
		}
		//自己的钱得及时更新
		GlobalClass.CurrentPlayer.WalletMoney += coin;
		// The local balances are raised directly, without waiting for new player info.
		GlobalClass.CurrentPlayer.JiangJuan += jiangquan;
		GlobalClass.CurrentPlayer.ShenqiBi+=virCoin;
	}
	/// <summary>
	/// Saves the room-list request and the match room for a later join, and raises the match tip
	/// once through ismatchtipshow.
	/// </summary>
	public override void MatchBeginNotice(object message)
	{
		MatchBeginNotcie restart=DataParse.AnalysisData<MatchBeginNotcie>((byte[])message);
		requestRoom = new GameList ();
		requestRoom.uGameID=restart.gameid;
		MatchRoomID=restart.roomid;
		BMatchTip=true;
		ismatchtipshow = true;
	}
	/// <summary>
	/// Copies each forecast row into the MatchKind entry of GlobalGameId with the same rankOrder,
	/// as created by ShowRoomsList, then turns the preview on.
	/// </summary>
	public void Match_Forecase(object message)
	{
		List<MatchForecast> forecastList = DataParse.ByteListToStructList<MatchForecast>((byte[])message);
		foreach (MatchForecast forecast in forecastList)
		{
			MatchKind kind = GlobalClass.MatchID.Find((MatchKind item) =>
			                                          {
				return item.GameId == GlobalGameId && item.rankOrder == forecast.rankOrder;
			});
			kind.MatchName = forecast.MatchName;
			kind.giftMoney = forecast.giftMoney;
			kind.giftPrize = forecast.giftPrize;
			kind.giftVirtualMoney = forecast.giftVirtualMoney;
			kind.prizeRemark = forecast.prizeRemark;
		}
		BMatchForecase = true;
	}
	/// <summary>
	/// IMGUI version of quewangyugao with the same reward text rules, drawing ranks 1 to 3 at
	/// heights 75, 108 and 141. The title uses the MatchName of the rank 3 entry, the last one
	/// looked up.
	/// </summary>
	void MatchForecaseWindow(int ID)
	{
		string quewang_first_strAward=string.Empty;
		string quewang_second_strAward=string.Empty;
		string quewang_third_strAward=string.Empty;

		MatchKind temp=GlobalClass.MatchID.Find((MatchKind item)=>
		                                        {
			return item.GameId == CurrentGameID && item.rankOrder == 1;
		});
		if(temp.giftVirtualMoney!=0){
			quewang_first_strAward=quewang_first_strAward+temp.giftVirtualMoney+"神奇币 + ";
		}
		if(temp.giftPrize!=0){
			if(temp.giftPrize>=10000){
				quewang_first_strAward=quewang_first_strAward+(temp.giftPrize/10000).ToString()+"万张奖券 + ";
			}else{
				quewang_first_strAward=quewang_first_strAward+temp.giftPrize+"张奖券 + ";
			}
		}
		if(temp.giftMoney!=0){
			if(temp.giftMoney>=10000){
				quewang_first_strAward=quewang_first_strAward+(temp.giftMoney/10000).ToString()+"万金币 + ";
			}else{
				quewang_first_strAward=quewang_first_strAward+temp.giftMoney+"金币 + ";
			}
		}
		if(string.IsNullOrEmpty(quewang_first_strAward)){
			GUI.Label(new Rect(113, 75, 300, 40), temp.prizeRemark,
				SetGUIStyle.SetFontStyle(15, Color.black, FontStyle.Bold)); 
		}else{
			GUI.Label(new Rect(113, 75, 300, 40), quewang_first_strAward.Substring(0,quewang_first_strAward.Length-2)+temp.prizeRemark,
				SetGUIStyle.SetFontStyle(15, Color.black, FontStyle.Bold)); 
		}

		temp=GlobalClass.MatchID.Find((MatchKind item)=>
		                              {
			return item.GameId == CurrentGameID && item.rankOrder == 2;
		});
		if(temp.giftVirtualMoney!=0){
			quewang_second_strAward=quewang_second_strAward+temp.giftVirtualMoney+"神奇币 + ";
		}
		if(temp.giftPrize!=0){
			if(temp.giftPrize>=10000){
				quewang_second_strAward=quewang_second_strAward+(temp.giftPrize/10000).ToString()+"万张奖券 + ";
			}else{
				quewang_second_strAward=quewang_second_strAward+temp.giftPrize+"张奖券 + ";
			}
		}
		if(temp.giftMoney!=0){
			if(temp.giftMoney>=10000){
				quewang_second_strAward=quewang_second_strAward+(temp.giftMoney/10000).ToString()+"万金币 + ";
			}else{
				quewang_second_strAward=quewang_second_strAward+temp.giftMoney+"金币 + ";
			}
		}
		if(string.IsNullOrEmpty(quewang_second_strAward)){
			GUI.Label(new Rect(113, 108, 300, 40), temp.prizeRemark,
				SetGUIStyle.SetFontStyle(15, Color.black, FontStyle.Bold));
		}else{
			GUI.Label(new Rect(113, 108, 300, 40), quewang_second_strAward.Substring(0,quewang_second_strAward.Length-2)+temp.prizeRemark,
				SetGUIStyle.SetFontStyle(15, Color.black, FontStyle.Bold)); 
		}

		temp=GlobalClass.MatchID.Find((MatchKind item)=>
		                              {
			return item.GameId == CurrentGameID && item.rankOrder == 3;
		});
		if(temp.giftVirtualMoney!=0){
			quewang_third_strAward=quewang_third_strAward+temp.giftVirtualMoney+"神奇币 + ";
		}
		if(temp.giftPrize!=0){
			if(temp.giftPrize>=10000){
				quewang_third_strAward=quewang_third_strAward+(temp.giftPrize/10000).ToString()+"万张奖券 + ";
			}else{
				quewang_third_strAward=quewang_third_strAward+temp.giftPrize+"张奖券 + ";
			}
		}
		if(temp.giftMoney!=0){
			if(temp.giftMoney>=10000){
				quewang_third_strAward=quewang_third_strAward+(temp.giftMoney/10000).ToString()+"万金币 + ";
			}else{
				quewang_third_strAward=quewang_third_strAward+temp.giftMoney+"金币 + ";
			}
		}
		if(string.IsNullOrEmpty(quewang_third_strAward)){
			GUI.Label(new Rect(113, 141, 300, 40), temp.prizeRemark,
				SetGUIStyle.SetFontStyle(15, Color.black, FontStyle.Bold)); 
		}else{
			GUI.Label(new Rect(113, 141, 300, 40), quewang_third_strAward.Substring(0,quewang_third_strAward.Length-2)+temp.prizeRemark,
				SetGUIStyle.SetFontStyle(15, Color.black, FontStyle.Bold)); 
		}

		GUI.Label(new Rect(130, 6, 200, 40), temp.MatchName,
			SetGUIStyle.SetFontStyle(20, Color.black, FontStyle.Bold));

		DateTime beginTime=DateTime.Parse(MatchBeginTime);
		GUI.contentColor = Color.red;
		GUI.Label (new Rect (113, 42, 300, 40), beginTime.ToString("yyyy年MM月dd日")+" "+MatchBeginTime.Substring(10,MatchBeginTime.Length-10)+" 至"+MatchEndTime.Substring(10,MatchEndTime.Length-10), 
		           SetGUIStyle.SetFontStyle (16, Color.red, FontStyle.Bold));
		GUI.BringWindowToBack(36);
	}
	/// <summary>
	/// Warns only VIP players. The expiry shows the first 16 characters of VipEndTime, the date and
	/// hh:mm, and the level name comes from the VipLevel enum.
	/// </summary>
	public void VipEndTip(object message)
	{
		if (GlobalClass.CurrentPlayer.IsVIP > 0) {
			NGUITools.SetActive(Tip2, true);
			Tip2.animation.Play("creatRoom");
			Tip2_content.GetComponent<UILabel>().text = "您的"+((VipLevel)GlobalClass.CurrentPlayer.IsVIP).ToString()+"会员将在"+GlobalClass.CurrentPlayer.VipEndTime.Trim().Substring(0,16)+"过期,请及时续费！";
		}
	}
	// 动态座次：根据自己的座次计算其他玩家的方位
	private DeskDircetion getPlayerDirection(int playIndex)
	{
		// The seat offset counted from the player's own seat, (playIndex − own + 4) % 4, gives 0
		// current, 1 right, 2 opposite and 3 left. With own seat 2 and playIndex 0, (0 − 2 + 4) %
		// 4 = 2, which is opposite. Seats outside 0 to 3 fall back to current.
		if((int)GlobalClass.CurrentPlayer.DeskIndex==playIndex){
			return DeskDircetion.当前;
		}
		switch((int)GlobalClass.CurrentPlayer.DeskIndex){
		case 0:
			if(playIndex==1){
				return DeskDircetion.右边;
			}else if(playIndex==2){
				return DeskDircetion.对面;
			}else if(playIndex==3)
			{
				return DeskDircetion.左边;
			}
			break;
		case 1:
			if(playIndex==2){
				return DeskDircetion.右边;
			}else if(playIndex==3){
				return DeskDircetion.对面;
			}else if(playIndex==0)
			{
				return DeskDircetion.左边;
			}
			break;
		case 2:
			if(playIndex==3){
				return DeskDircetion.右边;
			}else if(playIndex==0){
				return DeskDircetion.对面;
			}else if(playIndex==1)
			{
				return DeskDircetion.左边;
			}
			break;
		case 3:
			if(playIndex==0){
				return DeskDircetion.右边;
			}else if(playIndex==1){
				return DeskDircetion.对面;
			}else if(playIndex==2)
			{
				return DeskDircetion.左边;
			}
			break;
		}
		return DeskDircetion.当前;
	}
	/// <summary>
	/// Stops the join timeout first. On success the desk becomes CurrenDeskInfo and game resources
	/// start loading; a one-round match also requests the pre-game data, and a quick join sets
	/// ReconnectDone so ShowLoadingAndLoad can load. Any other result shows the reason and returns
	/// to the hall.
	/// </summary>
	public void JoinDeskResult(object message)
	{
		if(JoinDeskTimer!=null)
		{
			JoinDeskTimer.StopTimer();
		}
		JoinGameDeskResult joindeskResult = DataParse.AnalysisData<JoinGameDeskResult>((byte[])message);
		Common.Log("加入桌子结果：" + joindeskResult.result + "__桌子ID:" + joindeskResult.deskId);
		RoomDeskID.JoinDeskError joinError = (RoomDeskID.JoinDeskError)joindeskResult.result;
		IsConnectIngAnotherServer = false;
		// Only JoinDeskError's seated value counts as success.
		if(joinError == RoomDeskID.JoinDeskError.成功坐下){
			ClientDeskInfo d = GlobalClass.RoomDeskList.Find(item =>
				                                          {
				return item.DeskID == joindeskResult.deskId;
			});
			GlobalClass.CurrenDeskInfo=d;
			LoadResourceHelp();
			if(GlobalClass.IsYiQuanSai){
				Common.Log("请求游戏数据");
				SendData(301, 51); //发送游戏开始前请求数据
			}
			if(IsQuickJoinDesk)
			{
				ReconnectDone = true;
			}
		}
		else
		{
			NGUITools.SetActive(Tip2, true);
			Tip2_content.GetComponent<UILabel>().text ="坐下桌子失败："+joinError.ToString();
			LostConnectType = 3;
			BackToHall();
		}
	}

	/// <summary>
	/// Rebuilds the desk list. deskPlayersInfo holds entries of the form "seat,userID,status;"
	/// ending with ';', which is cut before splitting. "0,101,3;2,205,1;" yields user 101 in seat
	/// 0, ready because status is 3, and user 205 in seat 2, not ready. Users missing from
	/// RoomUsersList are skipped. Afterwards a reconnect finishes its desk lookup, while a
	/// one-round room or quick join asks for a quick seat with a five-second timeout.
	/// </summary>
	public void RoomDeskInfo(object message)
	{
		GlobalClass.RoomDeskList.Clear();
		List<DeskInfo> st = DataParse.ByteListToStructList<DeskInfo>((byte[])message);
			foreach(DeskInfo s in st)
			{
				ClientDeskInfo ci = new ClientDeskInfo(4);
				ci.DeskID= s.deskId;
				ci.deskPwd = s.deskPwd;
				ci.deskStatus = s.deskStatus;
				ci.moneylimi= s.moenylimi;
				ci.userCount = s.userCount;

				if(s.isGuiBin==1)
				{
					ci.guiBin=true;
				}else
				{
					ci.guiBin=false;
				}
				if(s.bJiaBei == 1)
				{
					ci.bJiabei=true;
				}else
					ci.bJiabei=false;
				string playerInfo = s.deskPlayersInfo;
				// An empty string means an empty desk.
				if(playerInfo.Length > 0)
				{
					string[] strUsers = playerInfo.Substring(0, playerInfo.Length - 1).Split(';');
					foreach (string strUser in strUsers)
					{

						string[] strSingleUser = strUser.Split(',');
						// int.Parse runs inside the predicate, once for each list entry compared,
						// so the second field must always be numeric.
						UserInfo u = GlobalClass.RoomUsersList.Find(item => item.UserID == int.Parse(strSingleUser[1]));
						if(u!=null)
						{
							u.DeskNumber=s.deskId;
							//3 represent ready
							u.IsReady = (strSingleUser[2] == "3")?true:false;
							u.DeskIndex =(DeskPosition)int.Parse(strSingleUser[0]);
							
							// Each seat holds a clone, placed at the seat number from the first
							// field.
							UserInfo newUser = (UserInfo)u.Clone();
							ci.UserList[int.Parse(strSingleUser[0])]=newUser;
						}
					}
				}
				GlobalClass.RoomDeskList.Add(ci);
			}
			// The reconnect branch takes precedence over the one-round and quick-join branch.
			if(GlobalClass.IsReconnect)
			{
				ReconnectDone = true;
				GlobalClass.CurrenDeskInfo=GlobalClass.RoomDeskList.Find(item=>{return item.DeskID == GlobalClass.Src_DeskNum;});
				LoadResourceHelp();
			}
			else if(GlobalClass.CurrentRoomInfo.Yiquan || IsQuickJoinDesk)
			{
				if(GlobalClass.CurrentRoomInfo.Yiquan)
				{
					Common.Log("收到一圈桌子信息。。。。。。。");
					GlobalClass.IsYiQuanSai = true;
				}
				JoinDesk joinGameDesk = new JoinDesk();
                joinGameDesk.quickJoin = 1;
                SendData<JoinDesk>(joinGameDesk, 300, 30);
				// The timer is created once and reused. Its timeout delegate is reassigned on each
				// request and returns to the hall with a failure tip; JoinDeskResult stops it when
				// the answer comes first.
				if(JoinDeskTimer == null)
				{
					JoinDeskTimer=new MyTimer(5, false);	//5秒超时
				}
				JoinDeskTimer.OnTimeOut = delegate()
                {
					IsConnectIngAnotherServer = false;

					NGUITools.SetActive(Tip2, true);
					Tip2.animation.Play("creatRoom");
					Tip2_content.GetComponent<UILabel>().text ="坐下桌子失败：";
					LostConnectType = 3;
					BackToHall();
					Common.Log("快速入桌或一圈赛入桌超时处理");
				};
				JoinDeskTimer.StartTimer();
			}
	}

	/// <summary>
	/// Used only in a one-round match, with the chip count taken from CircleRoomInfo for the
	/// current room. While the player's own seat is still Init, the desk is scanned for the player
	/// and the seat and direction are set. The player is then put into that slot, and every
	/// occupant is registered with the chip count. Later joins register just the joining station.
	/// </summary>
	public void UserJoin(object message)
    {
		Common.Log("=============================进入大厅的userjion");
		if(!GlobalClass.IsYiQuanSai)
		{
			return ;
		}
		UserAction userAction = DataParse.AnalysisData<UserAction>((byte[])message);
		ClientDeskInfo cd = GlobalClass.CurrenDeskInfo;
		int round=0;
		if(GlobalClass.IsYiQuanSai)
		{
			round = GlobalClass.CircleRoomInfo.Find(item => {return item.uRoomID==GlobalClass.CurrentRoomInfo.RoomID;}).chip;
		}
		// Init means this client has not learned its seat yet, so the first join message fills in
		// the whole desk.
		if (GlobalClass.CurrentPlayer.DeskIndex == DeskPosition.Init) {
			
			foreach(UserInfo u in cd.UserList)
			{
				if(u==null){
					continue;
				}
				if (u.UserID == GlobalClass.CurrentPlayer.UserID)
				{
					Isbaoming = true;
					GlobalClass.IsCircleBaoMing = true;
					GlobalClass.CurrentPlayer.DeskIndex = u.DeskIndex;
					GlobalClass.CurrentPlayer.DeskDirection =getPlayerDirection((int)GlobalClass.CurrentPlayer.DeskIndex);
					break;
				}
			}

			// The player's own object replaces the desk entry at its seat, so the chip count set
			// below lands on CurrentPlayer.
			cd.UserList[(int)GlobalClass.CurrentPlayer.DeskIndex] = GlobalClass.CurrentPlayer;

			foreach(UserInfo u in cd.UserList)
			{
				if (u != null)
				{
					u.ChouMa = round;
					AddUserInfo(u);
				}
			}
		}else{
			//get total round
			GlobalClass.CurrenDeskInfo.UserList[(int)userAction.station].ChouMa=round;
			AddUserInfo(GlobalClass.CurrenDeskInfo.UserList[(int)userAction.station]);
		}
	}

	/// <summary>
	/// Status 2 means the match has started, so leaving is refused with a tip.
	/// </summary>
	public override void LeaveDeskResult(object message)
	{
		UserLeftAction userAction =DataParse.AnalysisData<UserLeftAction>((byte[])message);
        bool bComing = false; 
		if(userAction.status == 2){
            bComing = true;     //比赛已开始
        }
		if(bComing){
			NGUITools.SetActive(Tip2, true);
			Tip2.animation.Play("creatRoom");
			Tip2_content.GetComponent<UILabel>().text = "比赛已经开始了，不能退赛";
			
		}
	}

	/// <summary>
	/// When the player's own station leaves, the signup ends through QuitMatchSuccess. For another
	/// station the matching entry is removed from YiquanBaoming. The break right after Remove is
	/// needed, because changing a List inside its own foreach makes the next step throw.
	/// </summary>
	public void UserLeave(object data)
    {
        UserAction userAction = DataParse.AnalysisData<UserAction>((byte[])data);
		int station=userAction.station;
		if (station == (int)GlobalClass.CurrentPlayer.DeskIndex) {
			if(QuitMatchTimer != null)
			{
				QuitMatchTimer.StopTimer();
			}
			QuitMatchSuccess();
		} else {
			foreach(UserInfo u in YiquanBaoming){
				if(userAction.station == (int)u.DeskIndex){
					YiquanBaoming.Remove(u);
					break;
				}
			}
		}
    }

    /// <summary>
    /// Skips a UserID that is already registered, so repeated join messages do not inflate the
    /// four-player count.
    /// </summary>
    protected void AddUserInfo(UserInfo user)
    {
		UserInfo u=YiquanBaoming.Find((UserInfo item)=>{return item.UserID==user.UserID;});
		if(u!=null){
			Common.Log("XXXXXXXXXXXXXXX AAAAAAAAAAA XXXXXXXXXXX user.UserName" + u.Account);
			return ;
		}
		YiquanBaoming.Add(user);
    }

	/// <summary>
	/// Users not in the list are ignored.
	/// </summary>
	public void UserLeaveRoom(object message)
	{
		RoomUserLeft play=DataParse.AnalysisData<RoomUserLeft>((byte[])message);
		UserInfo remove = GlobalClass.RoomUsersList.Find(item=>{return item.UserID==play.userID;});
		if(remove==null)
		{
			return ;
		}
		GlobalClass.RoomUsersList.Remove(remove);
	}

	/// <summary>
	/// Resets all match and desk state, including a fresh four-seat CurrenDeskInfo, and returns to
	/// the hall with LostConnectType 3.
	/// </summary>
	private void QuitMatchSuccess()
	{
		GlobalClass.IsYiQuanSai = false;
		GlobalClass.CurrentPlayer.DeskIndex = DeskPosition.Init;
		GlobalClass.CurrentPlayer.DeskNumber = -1;
		GlobalClass.CurrentPlayer.IsReady = false;
		GlobalClass.CurrenDeskInfo = new ClientDeskInfo(4);
		GlobalClass.CurrentRoomInfo = null;
		GlobalClass.IsReconnect = false;
		GlobalClass.RoomDeskList.Clear();
		GlobalClass.RoomUsersList.Clear();
		GlobalClass.OtherUsersInRoom.Clear();
		YiquanBaoming.Clear();
		LostConnectType = 3;
		BackToHall();
		Common.Log("GlobalClass.IsQiangTuing:" + GlobalClass.IsQiangTuing);
		Isbaoming = false;
		GlobalClass.IsCircleBaoMing = false;
	}
	/// <summary>
	/// Points the announcement view at the newest entry.
	/// </summary>
	protected override void updateAnnountList(){
		announcementView.CurrectIndex = AnnouncementView.announList.GetCount()-1;
	}
	/// <summary>
	/// Loads the room scene of the current game only when LostConnectType is 1, which
	/// ConncetRoomServer and the reconnect paths set; other values keep the hall scene.
	/// </summary>
	void JoinGameRoom()
	{
		int gameid=GlobalClass.CurrentRoomInfo.GameID;
		switch(gameid)
        {    
        case (int)GP_ENUM.enGE_Hong_10101011:   
            if (LostConnectType == 1)
		{
                 Application.LoadLevel("JiLinHongShiRoom");
			}
             break;
        case (int)GP_ENUM.enGE_Hong_10101010:
            if (LostConnectType == 1)
			{
				Application.LoadLevel("YanBianHongShiRoom");		
			}
			break;
        case (int)GP_ENUM.enGE_10000300:
			if (LostConnectType == 1)
			{
				Application.LoadLevel("DdzRoom");		
			}
			break;
		case (int)GP_ENUM.enGE_MAJIANG_20000400:
			if (LostConnectType == 1)
			{
				Application.LoadLevel("DzmjRoom");				
			}
			break;
		case (int)GP_ENUM.enGE_MAJIANG_20038400:
			if (LostConnectType == 1)
			{
				Application.LoadLevel("YbmjRoom");			
			}
			break;
		}
		
	}
	
	/// <summary>
	/// Marks a connection in progress, which shows the spinner and blocks further room choices. It
	/// also sets LostConnectType to 1, so a successful room login loads the room scene.
	/// </summary>
	void ConncetRoomServer( string roomIP ,int port)
	{
		IsConnectIngAnotherServer = true;
		LostConnectType = 1;
		ConnectServer(roomIP, port);
	}
	/// <summary>
	/// Called from Awake when the hall is already logged in. It sets 60 frames per second, no
	/// anti-aliasing and running in background, and creates the views and shop objects; these are
	/// given HallClient, so Awake creates that first. It also starts the announcement coroutine
	/// and, after 1.5 s, the advertisement load.
	/// </summary>
	public void InitData(){
		Application.runInBackground = true;
		Application.targetFrameRate = 60;
		QualitySettings.antiAliasing=0;
		toolBar = new ToolBar();
		adView = new AdvertisementView();
		announcementView = new AnnouncementView(myskin);
		announcementFrame = new AnnouncementFrameView();
		StartCoroutine(announcementView.Chang());
		StartCoroutine(DownLoadAdvertisment());
		if(Commres == null)
			Commres = new CoomonRes();
		hrnav = new HallRightNavUI(false,this,HallClient);
		hallshop = new HallShop(null,HallClient);
		Common.InitGameLevelConfig();
		Common.InitGameChatConfig();
		Common.Log("只行了");
	}	
	private IEnumerator DownLoadAdvertisment(){
		yield return new WaitForSeconds(1.5f);
		adView.LoadAd();
	}
	
	/// <summary>
	/// Queues a room-full message in GlobalClass.MsgBox, which OnGUI draws.
	/// </summary>
	private void LineMsg(){             //关键信息缓冲区
        MessageBufferStruct bs = new MessageBufferStruct();
		bs.MsgType = MsgDialogType.Infomation;
		bs.IsUrlLink = true;
        bs.Msg = "房间已满员，只有会员玩家才能进入。";
        bs.UnderLineCounts = 22;
		bs.ZheZhao=0;
		GlobalClass.MsgBox.AddToBuffer(bs);
	}
	/// <summary>
	/// Picks the starting room type from the wallet. It counts match rooms and keeps the first
	/// normal, non-one-round room of each coin value in list order. Any unaffordable limit sets
	/// count − 1, then each affordable one sets count + k − 1, so the last affordable one wins, and
	/// 2 is moved to 3. With one match room, limits 0, 1000 and 10000 and a wallet of 5000, the
	/// result is 1; with 20,000 coins it is 2, stored as 3.
	/// </summary>
	private void AutoSelect(){
		List<RoomInfo> riList = new List<RoomInfo>();
		int count=0;
		foreach (RoomInfo ri in GlobalClass.RoomList) {
			if(ri.bMatchRoom == true)
			{
				count++;
			}
			// A coin value already kept is skipped, so only its first room counts.
			if (!ri.bMatchRoom &&  !ri.Yiquan && !riList.Exists((RoomInfo item) => {return item.Coin == ri.Coin ;})) {
				riList.Add(ri);
			}
		}
		for(int k = 0; k < riList.Count; k++){
			if(GlobalClass.CurrentPlayer.WalletMoney < riList[k].LimitMoney )
			{
				GlobalClass.selectedRoomTypeID = count -1;
			}
		}
		for(int k = 0; k < riList.Count; k++)
		{
			if(GlobalClass.CurrentPlayer.WalletMoney >= riList[k].LimitMoney )
			{
				GlobalClass.selectedRoomTypeID = count + k - 1;
			}
		}
		// Type index 2 is never kept; it is moved to 3.
		if(GlobalClass.selectedRoomTypeID == 2) GlobalClass.selectedRoomTypeID = 3;
		BMatchForecase=false;
	}
}
