/*
 * Declares the fixed-layout records exchanged with the server and the small enums whose values
 * their int and byte fields carry. Sequential layout with Pack=1 keeps declaration order and
 * inserts no padding, so a record's marshalled size is the sum of its fields: four bytes per int,
 * two per short, one per byte, and SizeConst bytes per ByValTStr string under the default ANSI
 * character set. SmartFox.SendData packs a NetMessageHead and then one of these records into a
 * single message.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Packed wire records of the hall, room and desk messages, packed and read by DataParse. Field
/// order, types and SizeConst values fix the byte layout; the server builds its bodies from these
/// same records. Lists arrive as several records back to back in one body
/// (DataParse.ByteListToStructList), so every record has a fixed size.
/// </summary>
namespace MessageStruct
{
	/// <summary>
	/// Header in front of every message: five four-byte ints, 20 bytes in all.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct NetMessageHead
	{
		/// <summary>
		/// SmartFox.SendData sets this to 20 plus the body length: 24 for a one-int body such as
		/// AddFriend, and 20 for a header-only message.
		/// </summary>
		public int uMessageSize;//包头加包体的长度
		public int bMainID;//主ID
		public int bAssistantID;//子ID
		/// <summary>
		/// SmartFox.SendData never assigns bHandleCode or bReserve, so outgoing headers carry 0 in
		/// both.
		/// </summary>
		public int bHandleCode;//处理代码
		public int bReserve;//保留
	}

	//==================== 大厅 ====================

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct LobbyLoginResult
	{
		/// <summary>
		/// The marshalled record is 371 bytes: twelve ints (48), five strings (320) and the three
		/// trailing bytes, with no padding anywhere.
		/// </summary>
		public int dwUserID;
		/// <summary>
		/// SizeConst counts the whole buffer, including its terminating null, so at most 31
		/// characters of the login name survive packing and longer text is cut. The same rule holds
		/// for every string field below.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string szName;//登陆名
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string nickName;//昵称
		public int bBoy;//1男
		public int coin;//金币
		public int shenqi;//神气币
		public int jiangquan;//奖券
		public int isVip;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string vipEndTime;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string authCode;
		public int myFigureImg;//形象
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=128)]
		public string myHeadLogo;//头像
		public int lobbyOnlinePlayers;
		public int gameID;//断线时所在游戏
		public int roomID;//断线时所在房间
		public int deskId;//断线时所在桌子
		public int deskStation;//断线时所在座位
		public byte weixincount;
		public byte scrollerStatus;
		public byte giftstatus;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct GameList
	{
		public int uGameID;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct GameListResult
	{
		/// <summary>
		/// Each record is 68 bytes, so a list of three games arrives as a 204-byte body, with each
		/// record starting at a multiple of 68.
		/// </summary>
		public int uGameID;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string uGameName;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct GameRoomInfo
	{
		/// <summary>
		/// The record is 204 bytes: two ints, the 64- and 32-byte strings, nine more ints, and then
		/// beginTime and endTime, which are kept as raw text of up to 31 characters each.
		/// </summary>
		public int uRoomID;
		public int uGameID;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string szGameRoomName;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string szServiceIP;
		public int uServicePort;
		public int uPeopleCount;
		public int maxRoomPlayers;
		public int coin;//底注
		public int isOneRound;//是否一圈定胜负
		public int applyMoney;//报名费
		public int limitMoney;
		public int serversMoney;
		public int bMatchRoom;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string beginTime;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string endTime;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct MaJiangGameRoomInfo
	{
		public int uRoomID;
		public int chip;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct onlinePlayerCount
	{
		public int playerCount;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct roomPlayerCount
	{
		/// <summary>
		/// Each record is 8 bytes.
		/// </summary>
		public int roomID;
		public int playerCount;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct ActivityInfo
	{
		/// <summary>
		/// The record is 260 bytes.
		/// </summary>
		public int activityId;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=256)]
		public string extendInfo;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct Announcement
	{
		/// <summary>
		/// The record is 772 bytes, and message keeps at most 511 characters.
		/// </summary>
		public int id;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=512)]
		public string message;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=256)]
		public string url;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct ScrollMessage
	{
		public int id;
		/// <summary>
		/// type is a single byte, so message starts at offset 5 and the record is 261 bytes.
		/// </summary>
		public byte type;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=256)]
		public string message;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct GMToPlayer
	{
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=512)]
		public string msgContent;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct TopList
	{
		public int topnum;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct TopListResult
	{
		/// <summary>
		/// The record is 72 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string userNick;
		public int money;
		public int isVip;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct ChatMessage
	{
		/// <summary>
		/// SmartFox.SendChatMessage fills loginname from a char buffer with its trailing NULs
		/// trimmed, while SendRoomSpeakerMsg passes the account unchanged. Either way only 31
		/// characters fit, and msg keeps at most 255.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string loginname;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=256)]
		public string msg;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct ChatMessageResult
	{
		/// <summary>
		/// It has the same 288-byte layout as ChatMessage, field for field.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string loginname;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=256)]
		public string msg;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct InvitePlayerGameWithMeResult
	{
		/// <summary>
		/// The record is 36 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string loginName;
		public int deskIndex;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct NoticeFrindOnlie
	{
		public int gameID;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct PresentMoney
	{
		public int lessMoney;//少于多少金币时赠送
		public int money;//赠送金币
		public int currentCount;//第几次赠送
		public int totalCount;//每天赠送次数
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct WEIXINMoney
	{
		/// <summary>
		/// The record is 12 bytes.
		/// </summary>
		public int WXMoney;
		public int WXCount;
		public int currentCount;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct Send_WEIXIN
	{
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string uid;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct Send_WEIXINNICK
	{
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string nick;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct Send_SHIMING
	{
		/// <summary>
		/// The record is 64 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string truename;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string idNum;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct Recive_SHIMING
	{
		public int Result;
	}

	//==================== 用户信息 ====================

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct GetUserInfo
	{
		public int userid;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct GetUserInfoResult
	{
		/// <summary>
		/// The record is 356 bytes.
		/// </summary>
		public int dwUserID;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string szName;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string nickName;
		public int bBoy;
		public int dwMoney;
		public int experience;
		public int uWinCount;
		public int uLostCount;
		public int uMidCount;
		public int uCutCount;
		public int age;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string city;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string email;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=128)]
		public string Logo;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct UserOtherInfo
	{
		/// <summary>
		/// The record is 232 bytes. Its age, city, email and logo fields match the last four fields
		/// of GetUserInfoResult in type and size.
		/// </summary>
		public int dwUserID;
		public int age;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string city;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string email;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=128)]
		public string myHeadLogo;
	}

	//==================== 好友 ====================

	/// <summary>
	/// FriendInfo.groupid
	/// </summary>
	public enum FriendGroup
	{
		/// <summary>
		/// FriendInfo.groupid carries these values. The FriendInfo(UserInfo) constructor sets 0,
		/// which is neither of them.
		/// </summary>
		MyFriend = 1,//好友
		BlackList = 2,//黑名单
	}

	/// <summary>
	/// 好友在线状态 (FriendInfo.status, FriendStatusUpdate.onOrOffline)
	/// </summary>
	public enum OnOffLineState
	{
		/// <summary>
		/// FriendInfo.CompareTo treats only status 1 as online, so any other value sorts with the
		/// offline entries.
		/// </summary>
		Offline = 0,
		Online = 1,
	}

	/// <summary>
	/// 同意或拒绝加好友
	/// </summary>
	public enum FriendOpFlag
	{
		Agree = 1,
		Refuse = 2,
	}

	/// <summary>
	/// One friend or blacklist entry. Two entries are the same friend when userId matches, so a list
	/// Remove/Contains finds the older data of that friend; lists sort online friends first, then
	/// by userId.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct FriendInfo : IEquatable<FriendInfo>, IComparable<FriendInfo>
	{
		/// <summary>
		/// The record is 128 bytes. The constructor and methods below add no bytes, because only
		/// fields are marshalled.
		/// </summary>
		public int userId;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string loginName;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string userNick;
		public int groupid;
		public int status;
		public int bBoy;
		public int isVip;
		public int GameID;
		public int roomid;
		public int deskid;

		/// <summary>
		/// Builds an entry for a seated player from UserInfo. A struct constructor must assign
		/// every field, so a field added to the record needs a line here too. Sex true becomes bBoy
		/// 1, GameID and roomid stay 0, and deskid takes DeskNumber.
		/// </summary>
		public FriendInfo(UserInfo user)
		{
			userId = user.UserID;
			loginName = user.Account;
			userNick = user.NickName;
			groupid = 0;
			status = (int)OnOffLineState.Online;
			bBoy = user.Sex ? 1 : 0;
			isVip = user.IsVIP;
			GameID = 0;
			roomid = 0;
			deskid = user.DeskNumber;
		}

		/// <summary>
		/// Identity is userId alone, so List.Remove or Contains called with a newly received entry
		/// matches the stored one even when status or nickname differ.
		/// </summary>
		public bool Equals(FriendInfo other)
		{
			return userId == other.userId;
		}

		public override bool Equals(object obj)
		{
			return obj is FriendInfo && Equals((FriendInfo)obj);
		}

		/// <summary>
		/// Returning userId keeps hashing in step with Equals, so a HashSet or Dictionary keyed by
		/// FriendInfo also merges entries by userId.
		/// </summary>
		public override int GetHashCode()
		{
			return userId;
		}

		/// <summary>
		/// Example: A is offline with userId 5 and B is online with userId 9. A.CompareTo(B) gives
		/// 1, so B sorts first. When both are online, the result is 5.CompareTo(9) = -1.
		/// </summary>
		public int CompareTo(FriendInfo other)
		{
			bool online = status == (int)OnOffLineState.Online;
			bool otherOnline = other.status == (int)OnOffLineState.Online;
			if (online != otherOnline)
			{
				return online ? -1 : 1;
			}
			return userId.CompareTo(other.userId);
		}
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct AddFriend
	{
		/// <summary>
		/// ShowRightItems sends this 4-byte body with main ID 200 and assistant ID 401, making a
		/// 24-byte message.
		/// </summary>
		public int friendid;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct AddFriendRequestSuccess
	{
		public int result;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string nickName;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct AddFriendResult
	{
		/// <summary>
		/// The record is 128 bytes, like FriendInfo, but result and userId lead and there is no
		/// GameID. Its bytes therefore do not line up with a FriendInfo.
		/// </summary>
		public int result;
		public int userId;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string loginName;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string userNick;
		public int groupid;
		public int status;
		public int bBoy;
		public int isVip;
		public int roomid;
		public int deskid;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct AgreeOrRefuseFriendRequest
	{
		/// <summary>
		/// The record is 5 bytes. opFlag is a single byte here, while FriendUpdateYou.opFlag is a
		/// four-byte int.
		/// </summary>
		public int friendID;
		public byte opFlag;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct FriendUpdateYou
	{
		public int friendID;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string nickName;
		public int opFlag;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct DelFriend
	{
		public int friendid;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct DelFriendResult
	{
		/// <summary>
		/// DelFriendResult and AddToBlackListResult share this 8-byte layout.
		/// </summary>
		public int destUserID;
		public int result;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct AddToBlackList
	{
		public int friendid;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct AddToBlackListResult
	{
		public int destUserID;
		public int result;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct FriendStatusUpdate
	{
		/// <summary>
		/// The record is 16 bytes.
		/// </summary>
		public int userid;
		public int onOrOffline;
		public int GameID;
		public int deskID;
	}

	//==================== 商城 ====================

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct EShopPropList
	{
		/// <summary>
		/// The record is 376 bytes: three ints, a 64-byte name, eleven ints and a 256-byte Intro.
		/// </summary>
		public int propID;
		public int categoryID;
		public int propType;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string propName;
		public int price;
		public int vipPrice;
		public int sqPrice;
		public int vipSqPrice;
		public int giftMoney;
		public int period;
		public int minPropCount;
		public int isShow;
		public int isMoneyProp;
		public int isHot;
		public int sex;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=256)]
		public string Intro;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct MyItemList
	{
		public int propID;
		public int propCount;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct MyUsingItemList
	{
		public int propID;
		public int isEquip;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string endTime;
	}

	/// <summary>
	/// Shop view of one prop, built on the client from EShopPropList and MyUsingItemList.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct MyPropList
	{
		/// <summary>
		/// The first 376 bytes repeat EShopPropList's fields in the same order and types, followed
		/// by endTime with the same size as MyUsingItemList.endTime.
		/// </summary>
		public int propID;
		public int categoryID;
		public int propType;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string propName;
		public int price;
		public int vipPrice;
		public int sqPrice;
		public int vipSqPrice;
		public int giftMoney;
		public int period;
		public int minPropCount;
		public int isShow;
		public int isMoneyProp;
		public int isHot;
		public int sex;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=256)]
		public string Intro;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string endTime;
		/// <summary>
		/// A bool with no MarshalAs marshals as a four-byte Win32 BOOL, so these two flags add 8
		/// bytes and the record is 416 bytes.
		/// </summary>
		public bool IsUsing;
		public bool IsWearing;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct BuyItem
	{
		public int propID;
		public int num;
		public int moneyType;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct BuyItemResult
	{
		public byte result;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct IOSBuyItem
	{
		/// <summary>
		/// The body is 8200 bytes, so the whole message is 8220, and receipt keeps at most 8191
		/// characters.
		/// </summary>
		public int propID;
		public int num;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=8192)]
		public string receipt;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct PresentItem
	{
		/// <summary>
		/// The record is 48 bytes.
		/// </summary>
		public int propID;
		public int num;
		public int moneyType;
		public int friendID;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string sendAccount;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct ReceivedPresent
	{
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string nickName;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string propName;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct UseItem
	{
		public int propID;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct UseItemResult
	{
		public int propID;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct CancelItem
	{
		public int propID;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct CancelItemResult
	{
		public int propID;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct GetPropNum
	{
		public int propID;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct GetPropNumResult
	{
		public int propID;
		public int num;
	}

	//==================== 比赛 ====================

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct MatchGameID
	{
		public int gameID;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct MatchBeginNotcie
	{
		public int gameid;
		public int roomid;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct MatchForecast
	{
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string MatchName;
		/// <summary>
		/// rankOrder is a byte here but an int in MatchPrizeInfo. That puts giftMoney at offset 65
		/// here, making MatchForecast 205 bytes and MatchPrizeInfo 240.
		/// </summary>
		public byte rankOrder;
		public int giftMoney;
		public int giftVirtualMoney;
		public int giftPrize;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=128)]
		public string prizeRemark;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct MatchPrizeInfo
	{
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string MatchDate;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string MatchName;
		public int rankOrder;
		public int giftMoney;
		public int giftVirtualMoney;
		public int giftPrize;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=128)]
		public string prizeRemark;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct MatchRank
	{
		/// <summary>
		/// Each record is 68 bytes. GameRank lists at most 20 of these and prints WinMoney with N0
		/// grouping in the current culture, so 1234567 reads 1,234,567 under en-US.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string nickName;
		public int WinMoney;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct UserRank
	{
		/// <summary>
		/// The record is 12 bytes.
		/// </summary>
		public int level;//名次
		public int matchCount;
		public int winMoney;
	}

	//==================== 任务 ====================

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct taskSystemTip
	{
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=256)]
		public string Content;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct TaskCount
	{
		public int taskOneCount;
		public int taskTwoCount;
		public int taskThreeCount;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct PlayCount
	{
		public int playCount;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct GameCountRoomConfig
	{
		/// <summary>
		/// The record is eight ints, 32 bytes.
		/// </summary>
		public int gameCount;
		public int money_20;
		public int money_40;
		public int money_80;
		public int jiangquan_20;
		public int jiangquan_40;
		public int jiangquan_80;
		public int vipProPor;//会员奖励比例
	}

	//==================== 房间 ====================

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct RoomLoginInfo
	{
		/// <summary>
		/// The record is 16 bytes.
		/// </summary>
		public int resultID;//0成功
		public int uNameID;//游戏ID
		public int labaCount;
		public int deskId;//断线前的桌子，-1没有
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct PlayerList
	{
		/// <summary>
		/// The record is 268 bytes: an int, two strings (96 bytes), ten ints, and the 128-byte
		/// logoID.
		/// </summary>
		public int userId;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string username;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
		public string userNick;
		public int bBoy;
		public int money;
		public int virtualMoney;
		public int Lottery;
		public int experience;
		public int vipPoint;
		public int uWinCount;
		public int uLostCount;
		public int uMidCount;
		public int uCutCount;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=128)]
		public string logoID;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct RoomUserLeft
	{
		public int userID;
	}

	/// <summary>
	/// deskPlayersInfo lists the seated players as "seat,userId,state;" for each seat.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct DeskInfo
	{
		/// <summary>
		/// deskStatus and deskPwd are single bytes, so moenylimi starts at offset 6. The record is
		/// 150 bytes.
		/// </summary>
		public int deskId;
		public byte deskStatus;
		public byte deskPwd;//1有密码
		public int moenylimi;
		public int userCount;
		public int bJiaBei;
		public int isGuiBin;
		/// <summary>
		/// Example: "0,1001,1;2,1005,0;" names seat 0 with user 1001 in state 1 and seat 2 with
		/// user 1005 in state 0. The buffer keeps at most 127 characters.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=128)]
		public string deskPlayersInfo;
	}

	/// <summary>
	/// One desk and one seat of it; station -1 carries the desk fields only.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct OnePersonDeskInfo
	{
		/// <summary>
		/// The first 22 bytes repeat DeskInfo's first seven fields in order and type, under the
		/// names bJiabei and guiBin. station, userId and userState then take the place of the
		/// string, for 34 bytes in all.
		/// </summary>
		public int deskId;
		public byte deskStatus;
		public byte deskPwd;
		public int moenylimi;
		public int userCount;
		public int bJiabei;
		public int guiBin;
		public int station;
		public int userId;
		public int userState;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct JoinDesk
	{
		/// <summary>
		/// The record is 60 bytes: seven ints and a password of at most 31 characters.
		/// </summary>
		public int deskId;
		public int station;
		public int lookMode;
		public int quickJoin;
		public int GuiBin;
		public int moenylimi;
		public int DiZhuChenger;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string password;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct JoinGameDeskResult
	{
		public int result;//RoomDeskID.JoinDeskError
		public int deskId;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct RequestDeskPwd
	{
		public int DeskID;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct DeskPwd
	{
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public string deskPwd;
	}

	//==================== 桌子 ====================

	/// <summary>
	/// 客户端发往桌子的命令 (main 301)
	/// </summary>
	public enum ClientUserMessageType
	{
		ZHUOFFTRUSTEE = 55,//托管/取消托管 (RoomDeskID.RequestID.ASS_REQUEST_TRUSTEE)
		REQUEST_WECHAT_HEAD = 57,//请求微信头像 (RoomDeskID.RequestID.ASS_REQUEST_WECHAT_AVATAR)
	}

	/// <summary>
	/// GlobalClass.KickUserTip
	/// </summary>
	public enum KickUserType
	{
		IDLE_TIMEOUT = 2,//长时间未准备
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct UserAction
	{
		/// <summary>
		/// The record is 8 bytes.
		/// </summary>
		public int deskID;
		public int station;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct UserLeftAction
	{
		public int status;//0正常离开 2强退
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct RequestReady
	{
		public int ready;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct TrusteeAction
	{
		/// <summary>
		/// The record is 8 bytes.
		/// </summary>
		public int station;
		public int trustee;//1托管 0取消
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct KickPlayer
	{
		/// <summary>
		/// station is a two-byte short here, while KickPlayerResult carries stations as single
		/// bytes.
		/// </summary>
		public short station;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct KickPlayerResult
	{
		/// <summary>
		/// The two one-byte stations put bResult at offset 2, for 6 bytes in all.
		/// </summary>
		public byte station;//踢人的座位
		public byte station2;//被踢的座位
		public int bResult;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct LeftTime
	{
		public int lefttime;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct MaJiangSettingData
	{
		/// <summary>
		/// Ten one-byte settings, each 0 to 255, come first. diZhu follows at offset 10 and
		/// escapeMoney at 14, for 18 bytes.
		/// </summary>
		public byte beginTime;
		public byte chuPaiTime;
		public byte tingPaiTime;
		public byte faPaiTime;
		public byte fenZhangHuTime;
		public byte canPeiPai;
		public byte trusteeTime;
		public byte lanPaiTime;
		public byte cirleReadyTime;
		public byte timeUpCount;
		public int diZhu;
		public int escapeMoney;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct RequestWeChatHead
	{
		/// <summary>
		/// DeskIndex is a single byte, so the request is 1 byte and the index is limited to 0
		/// through 255.
		/// </summary>
		public byte DeskIndex;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct WeChatHead
	{
		/// <summary>
		/// The record is 257 bytes, and HaedUrl keeps at most 255 characters.
		/// </summary>
		public byte DeskIndex;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=256)]
		public string HaedUrl;
	}
}
