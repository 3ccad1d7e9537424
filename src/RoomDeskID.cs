/*
 * 桌子命令类
 */
using UnityEngine;
/// <summary>
/// Numeric codes shared with the game server; each value must match the server's code exactly, so
/// renumbering breaks the protocol.
/// </summary>
public class RoomDeskID 
{
	public enum DeskID  			//服务器发送的桌子命令
	{
		UserJoin = 1,				//玩家加入
		UserCut = 2,				//玩家断线
		UserLeave = 3,				//玩家离开
		UserReady = 4,				//玩家准备了
		UserReCome = 5,				//玩家重返
		TuoGuanAction= 6,			//玩家托管
		KickUserResult = 7,			//玩家在房间被踢
		UserForceExit= 8,			//玩家被强制离开
		UserProp = 9,				//玩家有道具
		/// <summary>
		/// Values need not be in order: RecomeFail is 20 and RecomeInfo 21, and codes 32 to 35
		/// follow the 40s.
		/// </summary>
		RecomeInfo = 21,			//重返信息
		RecomeFail = 20,			//重返失败
		LeaveDeskResult = 23,		//玩家离开结果
		GetGameConfigData = 30,		//获取游戏桌配置
		LeftTime = 31,				//离开桌子倒数计时
		RoomSystemMsg = 40,			//房间系统通知
		RoomGeneralMsg = 41, 		//房间大厅信息
		RoomSpeakerMsg = 42,		//房间大喇叭信息
		SystemMision = 32,			//系统/领奖
		SystemMisionType = 33,		//系统/领奖类型
		SystemMisionCount = 34,		//系统/领奖计数
		SystemMisionGameCountLimit = 35,//系统/领奖最大计数（要达到的局数）
		ASS_RESPONSE_WECHAT_AVATAR = 58,

		/// <summary>
		/// Desk requests the client sends under these names: DeskID_ID is the desk's main ID (301,
		/// MessageID.MainID.GAME_FRAME_MSG); the others are assistant IDs under it, kept apart from
		/// the server's desk messages above so each value has one name.
		/// </summary>
		DeskID_ID = 301,
		桌子加入请求 = 51,				//请求进入桌子 (RequestID.ASS_REQUEST_ENTER)
		桌子群聊请求 = 43,				//桌内聊天，服务器以RoomGeneralMsg转发
		管理员踢人 = 56,				//踢人 (RequestID.ASS_REQUEST_KICK_PLAYER)，返回KickUserResult
		桌子请求更新场景 = 59,			//换桌后请求桌子场景，服务器按请求进入回复
	}

	public enum JoinDeskError   //加入桌子错误原因
	{
		/// <summary>
		/// Join results start at 50; 0 is kept for any code not listed here.
		/// </summary>
		未知错误 = 0,成功坐下=50,该桌游戏玩家已满=51,已经有人存在=52,IP相同=53,密码错误=54,断线率太高=55,分数太低=56,分数太高=57,不受欢迎=58,分数不够=59,不能离开=60,比赛结束=61,
		您的金币不足=62,不允许旁观=63,没有查找到可用的桌子=64,黑名单=65,此桌游戏玩家已满=66,本次比赛已结束=67,您的金币不足房主设置的金币限制=68,
	};
	//请求ID
	public enum RequestID 
	{
		/// <summary>
		/// Codes 40 to 42 appear twice in this enum under different names, so a switch on RequestID
		/// cannot case both names of one value.
		/// </summary>
		RoomSystemMsg = 40,
		RoomGeneralMsg = 41,             //房间大厅信息
		RoomSpeakerMsg = 42,             //房间大喇叭信息
		ASS_GM_FORCE_EXIT = 50,			//强制离开
		ASS_REQUEST_ENTER = 51,			//请求进入
		ASS_REQUEST_RECOME = 52,		//请求重返
		ASS_REQUEST_LEFT = 53,			//请求离开/退出
		ASS_REQUEST_READY = 54,			//请求准备
		ASS_REQUEST_TRUSTEE = 55,		//请求托管

		ASS_ROOM_GENERAL_MSG=41,				//大厅对话
		ASS_ROOM_SPEAKER=42,					//房间系统通知
		ASS_REQUEST_KICK_PLAYER = 56,	//请求踢人

		//桌子上的请求
		ASS_REQUEST_DESK_PWD = 33,		//密码请求
		ASS_REQUEST_WECHAT_AVATAR = 57,
	};

	/// <summary>
	/// These messages arrive outside a table; codes 40 to 42 here reuse the same numbers as in
	/// DeskID.
	/// </summary>
	public enum RoomID		//从房间里面收到的信息(游戏桌外的命令)
	{
		RoomDeskInfo = 11,					//房间桌子信息
		RoomUserList = 12,					//房间玩家列表
		JoinDeskResult = 13,				//加入桌子结果
		UserEnterRoom = 14,					//玩家进入房间
		UserLeaveRoom = 15,					//玩家离开房间
		UpdateDeskData = 16,				//更新房间桌子列表数据
		UpdateSingleInfo = 17,				//更新玩家单机胜利场次
		GetGameLevelInfo = 18,				//获取关卡信息
		SystemSendMoney = 19,				//系统派发奖品
		RoomSystemMsg = 40,					//房间系统通知
		RoomGeneralMsg = 41,				//房间大厅信息
		RoomSpeakerMsg = 42,				//房间大喇叭信息
		GetMantchRank = 43,					//获取比赛场排行榜信息
		UserRank = 44,						//战绩
		UpdateSigleDesk = 20,				//更新桌子数据

		ASS_RESPONSE_DESK_PWD = 45,		//密码验证结果

		RoomLoginResult = 10,				//房间登陆结果 (同MessageID.AssistantID.RoomLoginResult)
		/// <summary>
		/// Room requests the client sends under these names: RoomID_ID is the room's main ID (300).
		/// </summary>
		RoomID_ID = 300,
		房间玩家列表请求 = 47,				//请求房间玩家列表 (MessageID.AssistantID.ASS_ROOM_Version_DATA)
	};
}
