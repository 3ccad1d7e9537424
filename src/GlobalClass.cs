/*
 * Holds the client's shared state as public static fields: settings, the current player, friend,
 * shop, room and desk lists, loading and connection flags, and WeChat login details. There are no
 * methods. Any script reads and writes these fields directly, so a value reflects whichever code
 * assigned it last. Collection fields are created at startup and start empty, most flags start
 * false, and reference fields such as CurrentRoomInfo, kickUser and JoinMatchRoom stay null until
 * code assigns them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Threading;

/// <summary>
/// 麻将全局静态变量类
/// </summary>
public class GlobalClass
{
    // 加载场景
    public const string MiddleLevelName = "MJ_Loading";

    // 4G内存机型设置
    public const int MemoryLimitSize = 800;//Kb

    /// <summary>
    /// No unit or check is fixed here; whatever code reads the value decides how it is compared.
    /// </summary>
    public const int PingAverageLimit = 150;//网络延迟限制

    // 游戏初始设置
    public static MessageStruct.MaJiangSettingData ConfigData;

    // 游戏对话框
    public static MessageDialog MsgBox;

    /// <summary>
    /// Both hand objects start null and stay null until assigned. Boyhand and Girlhand are separate
    /// bools and are not tied to these.
    /// </summary>
    public static GameObject HandObject_boy;
    public static GameObject HandObject_girl;

    /// <summary>
    /// Level, WinMoney and MatchCount default to 0 as static ints and have no link to
    /// CurrentPlayer's fields.
    /// </summary>
    public static int Level;
    public static int WinMoney;
    public static int MatchCount;

    // 游戏配置经验等级列表
    public static Dictionary<string, List<ExperienceLevel>> GameLevelConfig = new Dictionary<string, List<ExperienceLevel>>();

    // 游戏配置聊天内容列表
    public static Dictionary<string, List<GameChat>> GameChatConfig = new Dictionary<string, List<GameChat>>();

    // 游戏配置聊天过滤内容
    public static string GameFilter = string.Empty;


    // 聊天消息结果结合
    public static List<MessageStruct.ChatMessageResult> ChatMessageResultList = new List<MessageStruct.ChatMessageResult>();

    // 当前玩家信息
    public static UserInfo CurrentPlayer = new UserInfo();

    // 喇叭钱是否足够进入商城
    public static int LabaCount = 0;
    // 商城背景判断标示
    public static byte BackToHallShop = 0;

    //百人麻将鬼滨标志，是否显示利和
    public static byte IsShowLiHe = 1;
	
	//百人麻将鬼滨标志，是否显示走马
	public static byte IsShowZouMa = 1;

    // 大厅服务器信息
    public static HallServerInfo HallInfo;

    // 头像纹理
    public static Dictionary<string, Texture> Faces = new Dictionary<string, Texture>();

    // 自己的好友列表
    public static List<MessageStruct.FriendInfo> MyFriendList = new List<MessageStruct.FriendInfo>();

    // 我的好友列表中在线好友列表
    public static List<MessageStruct.FriendInfo> OnlineFriends = new List<MessageStruct.FriendInfo>();

    // 自己的黑名单列表
    public static List<MessageStruct.FriendInfo> MyBlackList = new List<MessageStruct.FriendInfo>();
    
    // 大厅中另一用户列表
    public static List<MessageStruct.FriendInfo> OtherUsersInRoom = new List<MessageStruct.FriendInfo>();

    // 大厅财富排行
    public static List<MessageStruct.TopListResult> HallMoneyRank = new List<MessageStruct.TopListResult>();


    // 房间信息列表
    public static List<MessageStruct.MaJiangGameRoomInfo> CircleRoomInfo = new List<MessageStruct.MaJiangGameRoomInfo>();

    // 房间桌位列表
    public static List<ClientDeskInfo> RoomDeskList = new List<ClientDeskInfo>();

    /// <summary>
    /// Starts false. It is independent of RoomInfo.Yiquan, and nothing here keeps the two in step.
    /// </summary>
    public static bool IsYiQuanSai = false;


    // 商城道具列表
    public static List<MessageStruct.EShopPropList> EShopPropList = new List<MessageStruct.EShopPropList>();

    // 商城物品含形象列表
    public static List<MessageStruct.EShopPropList> XingxiangList = new List<MessageStruct.EShopPropList>();
    // 商城物品含消耗列表
    public static List<MessageStruct.EShopPropList> XiaohaoList = new List<MessageStruct.EShopPropList>();
    // 商城物品含麻将账簿列表
    public static List<MessageStruct.EShopPropList> MjzyList = new List<MessageStruct.EShopPropList>();
    // 商城形象临时储存列表
    public static List<Texture> TempTex = new List<Texture>();
    // 商城形象presentItem列表
    public static List<Texture> XingxiangTex = new List<Texture>();

    // 我的物品
    public static List<MessageStruct.EShopPropList> MyItemList = new List<MessageStruct.EShopPropList>();


    // 我正在使用的物品
    public static List<MessageStruct.MyUsingItemList> MyUsingItemList = new List<MessageStruct.MyUsingItemList>();


    // 最后一次请求的好友信息
    public static MessageStruct.GetUserInfoResult? LastViewFriendDetail = null;
    // 最后一次请求的好友头像
    public static Texture2D LastFriendLogo = null;

    public static int KickUserTip = 0;

    //pk相关
    public static int Src_GameID = -1;
    public static bool IsReconnect = false;
    /// <summary>
    /// The Src_ fields start at -1, outside the range of any array index, so a recorded game, desk,
    /// room or desk number can be told from the unset state.
    /// </summary>
    public static int Src_DeskIndex = -1;
    public static int Src_RoomID = -1;
    public static int Src_DeskNum = -1;

    // 所有游戏的列表信息
    public static List<GameInfo> AllGamesInfo = new List<GameInfo>();

    // 单个游戏的房间列表信息
    public static List<RoomInfo> RoomList = new List<RoomInfo>();

    // 房间类型 0是普通房间 1是诈金花 2单挑房间（2人桌）
    public static int selectedRoomTypeID = 0;

    // 大厅房间的所有玩家
    public static List<UserInfo> RoomUsersList = new List<UserInfo>();

    // 大厅房ID 服务起使用
    public static int HallRoomID = -1;

    // 当前大厅所在房间信息
    public static RoomInfo CurrentRoomInfo = null;

    // 当前大厅所在游戏牌桌
    public static ClientDeskInfo CurrenDeskInfo = new ClientDeskInfo(4);

    // 右侧导航显示状态
    public static RightNavState RNavState = RightNavState.ShowPlayerlist;

    // 大厅当前状态
    public static CurrentState CurrentHallState = CurrentState.GameSelect;

    // 是否抢庄阶段
    public static bool IsQiangTuing = false;

    // 杀完所有游戏后可以正常退出
    public static bool CanQuit = false;

    // 离开桌面
    public static bool IsLeaveDesktop = false;

    // 男性
    public static bool Boyhand = false;

    // 女性
    public static bool Girlhand = false;

    // 判断当前界面加载的资源是否为商城
    public static bool IsShop = false;
    // 判断当前场景
    public static bool LoadCommonRes = false;
    /// <summary>
    /// Each Load*Res flag starts false and is independent of the others. Nothing here clears the
    /// others, so several can be true at once.
    /// </summary>
    public static bool LoadMaJiangRes = false;
    public static bool LoadDdzRes = false;
    public static bool LoadYanBianHongShiRes = false;
    public static bool LoadLoginRes = false;

    // 判断是否显示比赛场
    public static bool IsShowCircle = false;

    ////麻将是否已经请求过Hall数据了
    public static bool IsRequestDeskData = false;
    /// <summary>
    /// Paired with IsRequestDeskData above; both start false.
    /// </summary>
    public static bool IsRequestHallData = false;

    //判断从商城返回界面
    public static string ShopBackSence = string.Empty;

    //点击不同标签的商城直接把当前页的商品类型赋值给商城
    public static HallShop.Shop ShopSelect = HallShop.Shop.xingxiang;


    //防止服务器推送重复消息
    public static bool IsCircleBaoMing = false;

    //防止重复确定开始5次心跳还没有收到才提示
    public static int HeartReceiveCount = 0;

    //大厅轮播广告
    public static AdvertisementList AdvertisList = new AdvertisementList();

    //是否开始发送心跳包
    public static bool IsStartHeartSend = false;

    //加载名称
    public static string LoadLevelName = string.Empty;

    // 第一次提示，true=第一次
    public static int FirstTiShi = 0;

    /// <summary>
    /// Native window handle slot; IntPtr.Zero means no handle has been stored yet.
    /// </summary>
    public static IntPtr Hwnd = IntPtr.Zero;

    //个人积分排名
    public static List<MessageStruct.MatchRank> RoomMatchRank = new List<MessageStruct.MatchRank>();

    /// <summary>
    /// Null until a user is stored, so readers must check for null before use.
    /// </summary>
    public static UserInfo kickUser = null;

    // 玩比赛场剩余时间
    public static int MatchLeftTime = 0;//单位秒 

    /// <summary>
    /// Holds only a Thread reference. Nothing here starts, stops or joins it, and it is null until
    /// assigned.
    /// </summary>
    public static Thread GameTime = null;

    // 比赛场排名及奖励
    public static List<MatchKind> MatchID = new List<MatchKind>();

    // 加入比赛场的房间信息
    public static RoomInfo JoinMatchRoom = null;

    // 晋级赛奖励
    public static bool bJinbipai = false;

    /// <summary>
    /// Starts false. The WeChat fields below start as empty strings, not null, so equality checks
    /// on them need no null test.
    /// </summary>
    public static bool iswixinilogin = false;
    /// <summary>
    /// 与微信登陆有关
    /// </summary>
    public static string openId = string.Empty;
    //用户微信昵称
    public static string weixin_nick = string.Empty;
    //用户微信性别
    public static string weixin_sex = string.Empty;
    //用户微信头像URL
    public static string wixinimageURl = string.Empty;
    //用户微信登陆密码
    public static string wixinpassword = string.Empty;
    //是否自动登陆
    public static bool autoLogined = false;
    //是否切换
    public static bool isqiehuan = false;
    //是否是对对碰
    public static bool isMMD = false;
    //是否断线重连
    public static bool isduanxian = false;

    public static bool isweichengnian = false;


    //微信头像
    public static Texture2D WXHeadTex=null;
}
