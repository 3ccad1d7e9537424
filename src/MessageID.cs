using System;

public class MessageID
{
    /// <summary>
    /// Selects the server or channel a message belongs to. AssistantID then gives the specific
    /// message within it.
    /// </summary>
    public enum MainID
    {
        Login_Server = 100,
        Lobby_Server = 200,
        Room_Server = 300,
        GAME_FRAME_MSG = 301,
        GAME_NOTIFY_MSG = 302,
        /// <summary>
        /// The hall's main ID under the name the hall requests use; the same value as Lobby_Server.
        /// </summary>
        MSG_MAIN_HALL = 200,
    }

    /// <summary>
    /// Friend list request: main ID and assistant ID as ints (the reply is ReceiveFriendList).
    /// </summary>
    public static class FriendList
    {
        public const int FriendList_ID = (int)MainID.Lobby_Server;
        public const int FriendList_Req = (int)AssistantID.GET_FRIEND_List;
    }

    /// <summary>
    /// Main ID of the game room list request (assistant YunUDPDataID.RequestMessageID.RoomList).
    /// </summary>
    public static class GameList
    {
        public const int GameList_ID = (int)MainID.Lobby_Server;
    }

    //ENUM C# No Short! No Short! No Short! No Short! No Short! No Short! 



    /* Lobby  INFO
     */
    public enum AssistantID
    {
        /// <summary>
        /// Members without a value take the previous value plus one. Giving an explicit value to a
        /// member above such a member renumbers it. All values here must stay distinct from each
        /// other.
        /// </summary>
        LoginFail = 101,                       //登录失败
        LobbyIPList = 102,                    //大堂服务器列表
        AccountNotExist = 103,                //账户不存在
        PasswordWrong = 104,                 //密码错误
        RepeatLogin = 105,                    //重复登陆
        AnotherLogin = 106,                    //其他设备上线
        PUT_GIVE_POWER = 107,                  //改变用户权限

        RoomIPList = 201,                     //房间服务器列表
        LobbyRankList = 202,                  //大堂排行列表
        MoneyRank = 203,                      //玩家金额排行
        EditUserInfo = 204,                   //用户编辑用户信息
        UserInfo = 205,                       //用户当前登陆账户信息
        GET_MAJIANG_OTHER_INFO = 217,         //其他玩家信息
        CircleInfo = 218,                       //Cricle信息
        AllPlayerCountsUpdate = 223,                      //发送服务器所有玩家数
        RoomPlayerCountsUpdate = 224,                      //发送服务器玩家数

        GetUserMoneyInfo = 231,                   //其他玩家金额积分
        ReqUserMoneyInfo = 232,                   //查询玩家金额积分

        ReceiveInvate = 419,                         //收到邀请
        ReceiveFriendList = 408,                         //接受好友信息返回

        GET_INVITE_GAME = 418,                         //收到邀请

        //Get Item
        GET_ESHOP_ITEM_LIST = 501,      //获得所有消费道具列表
        GetEShopPropList = 502,      //获得所有消费道具列表

        //Get Item,//收到获得商城道具的信息
        GET_MY_ITEM_LIST = 503,      
        GetMyItemList=504 ,    

        //Get Item,//收到获得商城道具的信息
        GET_MY_USING_ITEM_LIST=505 ,         
        GET_USE_ITEM = 507,  
        GET_BUY_ITEM = 509,                     //买道具
        /// <summary>
        /// Implicit value 510, one after GET_BUY_ITEM.
        /// </summary>
        BuyProps,         
        GET_PRESENT_ITEM = 511,
        /// <summary>
        /// Implicit value 512.
        /// </summary>
        SendPropsResult,      
        GetMyUsingItemList = 506,    
        UseItemResult = 508,          
        GET_CANCEL_USE_ITEM = 513,      
        /// <summary>
        /// Implicit value 514.
        /// </summary>
        CancelItemResult,        
        GET_PROP_COUNT = 515,                   //通知服务器获取物品数量
        /// <summary>
        /// Implicit value 516.
        /// </summary>
        ReceivedPropCount   ,                     //收到玩家物品数量通知
        ReceivePresent = 517,                         //收到商家赠送的礼物
        GET_BUY_ITEM_IOS = 518,                     //兑换道具, 
        IOSBuyProps = 519,                          //IOS购买
        WEIXIN_Result = 521,
        WEIXIN_Count = 522,
        Send_WEIXIN = 520,
        Send_WEIXIN1 = 527,

        /*Room Info
         */
        GetGameRoomList = 206,                 //请求游戏房间列表
        GameRoomList = 207,                    //游戏房间列表
        GameList = 208,                        //游戏列表
        LobbyLoginSuccess = 216,                        //大堂已经登陆

        /* Room Init Info
         */
        GET_ROOM_IP_ADDR_LIST = 209,    //服务器返回当前房间服务器列表
        GET_LOBBY_LOGIN_SUCCESS = 215,                   //请求大堂登陆

        /// <summary>
        /// Room-server messages use small values, 10 and 30 to 47, separate from the lobby ranges.
        /// </summary>
        RoomLoginResult = 10,

        ReceiveSystemAffiche = 226,                    //收到系统公告
        
        //房间
        ASS_ROOM_JOIN_DESK = 30,        //进入房间的时候发送的消息
        ASS_ROOM_UPDATE_DATA = 31,      //房间服务器端更新玩家信息
        ASS_BACK_HALL = 32,              //返回大堂
        ASS_ROOM_Version_DATA = 47,

        /*Friend
        */ 
        GET_ADD_FRIEND = 210,                       //将某人加为好友信息返回
        GET_DEL_FRIEND = 211,                       //将某人从好友列表中删除
        PUT_ADD_FRIEND_RESULT = 212,                //将某人加为好友的操作结果
        PUT_DEL_FRIEND_RESULT = 213,                //拒绝将某人加为好友
        GET_FRIEND_List =407,                       //获得好友列表
        PUT_FRIEND_STATUS_UPDATE = 219,             //更新好友状态
        GetAnnouncement = 220,                      //请求公告列表

        GET_FRIEND_PRIV_MSG = 410,                  //收到好友私聊消息
        /// <summary>
        /// This and the next two members are implicit: 411, 412 and 413.
        /// </summary>
        ReceiveChatMessage,                         //收到聊天消息

        SendRequestFriendDetailInfo,
        ReceiveFriendDetailInfo ,                       //收到好友明细信息

        SendRequestFriendToBlackList = 403,                       //发送请求，将好友加入黑名单，通知好友，通知计分器
        ReceiveFriendToBlackList = 406,
        SendRequestDelFriend = 402,                       //将好友从好友列表删除
        ReceiveDelFriend = 405,                       //当好友收到删除信息后，更新自己的好友列表
        SendRequestAddFriend = 401,                       //发送请求，将好友加入好友列表
        ReceiveAddFriendOK = 416,                       //收到服务器返回，将自己加为好友成功 我收到
        ReceiveAskForYou = 409,                       //收到好友请求 对方收到
        SendAnswerToIt = 414,                       //发送应答，收到请求请求人将自己加为好友成功
        ReceiveAddFriendResult = 415,                       //收到服务器返回，将自己加为好友成功
        /// <summary>
        /// Obsolete only produces a compile warning where it is used. Value 404 still belongs to
        /// this member.
        /// </summary>
        [Obsolete("7.21.由李华确认暂时不再使用，后续添加好友功能完成后再去除此定义")] 
        ReceiveAddFriend = 404, //当对方接受好友添加请求后:1.收到请求添加好友 

        //Update Friend Status
        FriendStateUpdate = 417,              //更新好友游戏状态

        UserOtherInfo = 420,                         //其他玩家信息

        //服务器切换
        Req_Cut_Server = 221,                        //切换服务器
        Re_Request_Hall_Data=222,                   //请求大厅数据

        GET_HEART_BEAT = 227,                        //检测用户网络
        PutHeartBeat = 228,                        //发送玩家网络
        GET_HEART_BEAT_SERVER = 230,                        //服务器发送玩家网络

        GetActivityInfo = 233,
        BigLabaMessage = 234,

        CompleatMisssionMessage = 600,
        MatchBeginNotice = 236,//通知器，16：30比赛即将开始
        PUT_MATCHPRIZEINFO = 235,//玩家报名信息                        //玩家报名信息

        Match_Forecase =237,//比赛预告 
        VipEndTip =238,//vip到期提醒                        //vip到期提醒 

        /// <summary>
        /// These two use the 1000 range, apart from the other groups.
        /// </summary>
        GetMsgFroGm = 1008,  //gm 发送的消息
        Get_ServerReset = 1011,//取得在维护重启信息                        //取得在维护重启信息

        REG_OK = 700,                                //创建新用户成功
        UPDATE_NICK_OK = 705,                                //更新成功
        NICK_IS_EMPTY = 706,                                //昵称为空
        /// <summary>
        /// This and the next two members are implicit: 707, 708 and 709.
        /// </summary>
        NICK_NAME_CONFLICT,                                //昵称冲突
        NICK_NAMEUPDATE_NOMONEY,                                //昵称更改金钱不足
        NICK_CANNOTUPDATE_PLAYING,                                //匹配时昵称不允许更改

        REQUEST_UPDATE_USER_NICK = 523,                        //请求修改昵称
        UpdateUserNickname = 526,                                //更改昵称

        REAL_AUTH_NOTICE = 528,      //未实名认证过。实名认证
        /// <summary>
        /// This and the following three members are implicit: 529, 530, 531 and 532.
        /// </summary>
        REAL_AUTH,      //实名认证
        REAL_AUTH_RESULT,      //实名认证，结果提示
        YOUNG_MAN_CAN_NOT_LOGIN,  //青年人 22：00到8：00 不可以登录
        YOUNG_MAN_GAME_TIME_EXPIRED,  //青年人 防沉迷提示 90

        /// <summary>
        /// Client requests under the names CommonParent sends them by. 225, 214, 421 to 423 are
        /// otherwise unused here; MSG_CHAT (42) goes to the room server (main 300) and
        /// ASS_USER_LEFT (53) to the desk (main 301), matching RoomDeskID.RequestID.
        /// </summary>
        ASS_BROADCAST_TALK = 225,              //大厅广播聊天
        ASS_GET_MONEYTOP = 214,                //请求金币排行，返回MoneyRank
        ASS_FRIEND_REQUEST = 421,              //应答好友请求(同意/拒绝)
        ASS_SEND_CHAT = 422,                   //发送私聊，返回ReceiveChatMessage
        ASS_SUPER_USER_GET_USER_INFO = 423,    //请求玩家明细，返回ReceiveFriendDetailInfo
        MSG_CHAT = 42,                         //房间喇叭 (main 300)
        ASS_USER_LEFT = 53,                    //离开桌子 (main 301)，返回LeaveDeskResult
    }
}
