/*
 * Fixed-layout structs that mirror the game's binary messages, plus constants for the IDs of
 * outgoing requests. Most structs use Pack=1, which places fields back to back with no padding.
 * Strings are fixed-width ByValTStr buffers and arrays are fixed ByValArray blocks, so every
 * struct has a set byte size and field order. A change to any field's type, order or SizeConst
 * shifts every field after it. MainCode supplies the main ID, and GameMsg takes its sub IDs from
 * YbmjMessageID.RequestID.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class YbmjDataClass
{
	/// <summary>
	/// Seven bytes: the four tile bytes, then type, deskStation and piaoTingType in that order.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct AnGangAction
	{
		public byte mj1;
		public byte mj2;
		public byte mj3;
		public byte mj4;
		public byte type;
		public byte deskStation;
		public byte piaoTingType;
	}

	/// <summary>
	/// Two bytes: the tile, then the seat.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct ChuPai
	{
		public byte mjNum;
		public byte deskStation;
	}
	
	/// <summary>
	/// Has no StructLayout attribute, but C# structs are sequential by default, and with only byte
	/// fields it is 3 bytes either way.
	/// </summary>
	public struct ChuPaiReq
	{
		public byte mjNum;
		public byte mjCount;
		public byte isTimeUp;
	}
	
	/// <summary>
	/// Each array is marshalled by the ByValArray attribute with SizeConst 4: four ints per field,
	/// one per seat, 112 bytes in all.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct CircleEnd
	{
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=4)]
		public int[] wlwallet;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=4)]
		public int[] level;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=4)]
		public int[] exper;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=4)]
		public int[] lottery;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=4)]
		public int[] wlchip;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=4)]
		public int[] crank;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=4)]
		public int[] deskStation;
	}
	
	/// <summary>
	/// A single 2-byte short, so the whole message is two bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct GameStart
	{
		public short eastIndex;//东风位置
	}
	
	/// <summary>
	/// Four single bytes followed by eleven fixed strings, 474 bytes in all under the default ANSI
	/// character set. A ByValTStr buffer keeps its last slot for the terminator, so a field with
	/// SizeConst 12 holds at most 11 characters when marshalled out.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct HuPaiEnd
	{
	
	    public byte wDeskStation;
		public byte lDeskStation;
		public byte laiZi;//癞子
		public byte qiangGangHu;//是否是抢杠胡
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=12)]
		public string mingGangNum;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=12)]
		public string anGangNum;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=39)]
		public string spList;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=48)]
		public string lpList;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=23)]
		public string fanNames;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=23)]
		public string fanNums;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=48)]
		public string anGangListStr;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=42)]
		public string changPoint;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=42)]
		public string changeWallet;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=12)]
		public string actionListStr;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=169)]
		public string otherSpList;
	}
	
	/// <summary>
	/// Four bytes: two tiles, then the seat, then lanPaiPiaoTingType.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct LanPaiAction
	{
		public byte mj1;
		public byte mj2;
		public byte deskStation;
		public byte lanPaiPiaoTingType;
	}

	/// <summary>
	/// Four tile bytes with no seat field.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct LanPaiReq
	{
		public byte mjNum1;
		public byte mjNum2;
		public byte mjNum3;
		public byte mjNum4;
	}
	
	/// <summary>
	/// Six fixed strings: 12+12+42+42+48+169, giving 325 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct LiuJuEnd
	{
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=12)]
		public string mingGangNum;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=12)]
		public string anGangNum;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=42)]
		public string changePoint;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=42)]
		public string changeWallet;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=48)]
		public string anGangListStr;	
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=169)]
		public string shouPaiList;
	}
	
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct LiuJuHongDian
	{
		public byte liuju;
		public byte hongdian;
	}

	/// <summary>
	/// A single 45-character buffer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct PaiData
	{
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=45)]
		public string mjList;
	}
	
	/// <summary>
	/// maJiangList is a fixed block of 4 bytes and mac a fixed block of 40 chars. The two
	/// single-byte indexes follow them.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct PeiDanPaiData
	{
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=4)]
		public byte[] maJiangList;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=40)]
		public char[] mac;
		public byte deskIndex;
		public byte currentDeskIndex;
	}
	
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct PiaoTing
	{
		public byte deskStation;
		public byte type;
		public byte majiang;
	}

	/// <summary>
	/// Laid out at 1146 bytes. Pack=1 puts leftnum at offset 4 and waittime at offset 34 with no
	/// alignment padding, so the sender must pack the same way.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct ReconnectInfo
	{
			public byte currenPlayIndex;//当前出牌人
			public byte lastmj;//上一张出的麻将
			public byte gamestatus;//游戏状态
			public byte shaizi;
			public short leftnum;//剩余张数
			public byte zhuangIndex;//庄家位置
			public byte myDeskIndex;
			public byte circle;
			public byte eastIndex;//东风位置
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=12)]
			public string spcounts;//杠，碰，吃的个数
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=12)]
			public string istings;//顺子碰杠胡麻将
			public int waittime;
			public int liancount;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=42)]
			public string mymjs;//我的牌
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=600)]
			public string outmjs;//出牌信息：如果有人出牌老玩家才有
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=300)]
			public string lanpaimjs;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=100)]
			public string lanpais;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=12)]
			public string ispiaoting;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=50)]
			public string lanpaiIndex;
	}
	
	/// <summary>
	/// Laid out at 46 bytes: two shorts, an int at offset 4, then the 38-character hand.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct SendCard
	{
		public short shaizi;
		public short zhuangjia;
		public int lianCount;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=38)]
		public string mymjs;
	}
	
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct SendOtherPai
	{
		public byte num;
	}

	/// <summary>
	/// Laid out at 40 bytes: a count byte, then the 39-character hand.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct SendPai
	{
		public byte num;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=39)]
		public string shouPai;
	}
	
	/// <summary>
	/// Ten single-byte fields come first, so diZhu starts at offset 10 and escapeMoney at offset
	/// 14, making 18 bytes in all.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct SettingData
	{
		public byte beginTime;
		public byte chuPaiTime;
		public byte tingPaiTime;
		public byte faPaiTime;
		public byte fenZhangHuTime;
		public byte canPeiPai;
		public byte trusteeTime;
		public byte lanPaiTime;//栏牌的时间
		public byte cirleReadyTime;//再来一局计时
		public byte timeUpCount;
		public int diZhu;
		public int escapeMoney;
	}
	
	/// <summary>
	/// Has no StructLayout attribute. Its four byte fields take 4 bytes with no padding.
	/// </summary>
	public struct TingPai
	{
		public byte deskStation;
		public byte type;
		public byte majiang;
		public byte piaoTingType;
	}
	
	/// <summary>
	/// A single 256-character text buffer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct UserPropInfo
	{
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=256)]
		public string propInfo;
	}
	
	public struct ZiMoReq
	{
		public byte mjNum;
	}
	/// <summary>
	/// Main ID of the game requests below (MessageID.MainID.GAME_NOTIFY_MSG).
	/// </summary>
	public static class MainCode
	{
		public const int MAINCODE = 302;
	}

	/// <summary>
	/// Game requests sent under MainCode.MAINCODE; the numbers are those of YbmjMessageID.RequestID.
	/// </summary>
	public static class GameMsg
	{
		/// <summary>
		/// Each value is read from RequestID at compile time, so renumbering that enum changes what
		/// is sent. The numbers in the trailing comments are its current values.
		/// </summary>
		public const int EUI_UP_MJAnGang = (int)YbmjMessageID.RequestID.ASS_REQUEST_ANGANG;//暗杠 6
		public const int EUI_UP_MJHU = (int)YbmjMessageID.RequestID.ASS_REQUEST_ZIMO;//自摸 7
		public const int EUI_UP_MJLanePass = (int)YbmjMessageID.RequestID.ASS_REQUEST_QUIT;//放弃栏牌 8
		public const int EUI_UP_LIGHTS = (int)YbmjMessageID.RequestID.ASS_REQUEST_TING;//扣听 9
		public const int EUI_UP_LPAI = (int)YbmjMessageID.RequestID.ASS_REQUEST_PEIDANPAI;//配单牌 10
		public const int EUI_UP_MJPAI = (int)YbmjMessageID.RequestID.ASS_REQUEST_PEISHOUPAI;//配手牌 11
		public const int EUI_UP_MJHouShouAnGang = (int)YbmjMessageID.RequestID.ASS_REQUEST_KTANGANG;//扣听暗杠 12
		public const int EUI_UP_GETZIXUNTYPE = (int)YbmjMessageID.RequestID.ASS_REQUEST_HUPAI;//胡牌 13
		public const int EUI_UP_JUMPLIGHTS = (int)YbmjMessageID.RequestID.ASS_REQUEST_TINGPAI;//飘听 14
		/// <summary>
		/// RequestID sets ASS_REQUEST_SENDLASTCARD to 19 explicitly after 14, so 15 through 18 have
		/// no member. ASS_GAME_PEIPAI follows it as 20.
		/// </summary>
		public const int EUI_UP_GAMESTART = (int)YbmjMessageID.RequestID.ASS_REQUEST_SENDLASTCARD;//请求发牌 19
		public const int EUI_UP_SPECCARD = (int)YbmjMessageID.RequestID.ASS_GAME_PEIPAI;//配牌 20
	}

	public YbmjDataClass ()
	{
	}
	
}
