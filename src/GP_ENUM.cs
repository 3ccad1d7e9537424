/// <summary>
/// 游戏ID; each member's value is the number in its name.
/// </summary>
public enum GP_ENUM
{
	enGE_10000300 = 10000300,				//斗地主
	enGE_Hong_10101010 = 10101010,			//延边红十
	enGE_Hong_10101011 = 10101011,			//吉林红十
	enGE_MAJIANG_20000400 = 20000400,		//大众麻将
	enGE_MAJIANG_20037400 = 20037400,		//吉林麻将
	enGE_MAJIANG_20038400 = 20038400,		//延边麻将
}
