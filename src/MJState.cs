/// <summary>
/// 手牌麻将的状态 (MjAction.MjState)
/// </summary>
public enum MJState
{
	Normal = 0,		//正常
	Choose = 1,		//选中
	Disappear = 2,	//打出消失
}
