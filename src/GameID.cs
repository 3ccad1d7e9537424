/// <summary>
/// 游戏ID (RoomInfo.GameID, RoomLoginInfo.uNameID); the same numbers as GP_ENUM.
/// </summary>
public static class GameID
{
	public const int YanBianHongShi = (int)GP_ENUM.enGE_Hong_10101010;	//延边红十
	public const int JiLinHongShi = (int)GP_ENUM.enGE_Hong_10101011;	//吉林红十
	public const int YBMJ = (int)GP_ENUM.enGE_MAJIANG_20038400;		//延边麻将
	public const int JLMJ = (int)GP_ENUM.enGE_MAJIANG_20037400;		//吉林麻将
	public const int DZMJ = (int)GP_ENUM.enGE_MAJIANG_20000400;		//大众麻将
	public const int DDZ = (int)GP_ENUM.enGE_10000300;				//斗地主
}
