/// <summary>
/// 断线发生的位置 (CommonParent.LostConnectType)
/// </summary>
public enum InternetLoseType
{
	DefaultLose = 0,	//无/手动退出
	InRoomLose = 2,		//从房间或游戏返回大厅
	InHallLose = 3,		//房间登陆失败
}
