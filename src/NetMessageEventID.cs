/// <summary>
/// Main IDs by which CommonParent.OnExtensionResponse picks the name enum of a reply; the same
/// numbers as MessageID.MainID.
/// </summary>
public enum NetMessageEventID
{
	ON_CS_COMMEND_USER = 100,	//登陆服务器 (MessageID.AssistantID)
	ON_CS_COMMEND_LOBBY = 200,	//大厅 (MessageID.AssistantID)
	ON_CS_COMMEND_ROOM = 300,	//房间 (RoomDeskID.RoomID)
}
