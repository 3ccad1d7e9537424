/// <summary>
/// 游戏桌请求 (main GameMainType.Client_GameMainType_Room)
/// </summary>
public static class ZJHGameMessageType
{
	public const int Message_ZJH_Ready = (int)RoomDeskID.RequestID.ASS_REQUEST_READY;	//请求准备 54
}
