/// <summary>
/// 断线发生的位置 (CommonParent.LostConnectType)
/// </summary>
public enum InternetLoseType
{
	DefaultLose = 0,	//无/手动退出
	InRoomLose = 1,		//房间或游戏中断线
	InHallLose = 2,		//大厅中断线
}
