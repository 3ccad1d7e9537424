/// <summary>
/// 游戏桌主ID (MessageID.MainID.GAME_FRAME_MSG)
/// </summary>
public static class GameMainType
{
	public const int Client_GameMainType_Room = (int)MessageID.MainID.GAME_FRAME_MSG;	//301
}
