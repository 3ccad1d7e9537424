/// <summary>
/// Request numbers of the mobile client.
/// </summary>
public class YunUDPDataID
{
	public static class RequestMessageID
	{
		public const int RoomList = (int)MessageID.AssistantID.GetGameRoomList;	//手机端游戏房间请求 206，返回GameRoomList
	}
}
