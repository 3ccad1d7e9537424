/// <summary>
/// 商城请求 (main 200); the numbers are those of MessageID.AssistantID.
/// </summary>
public enum EVENT_NET
{
	E_HALL_USE_ITEM_CLIENT_REQ = 507,			//使用道具 (GET_USE_ITEM)，返回UseItemResult
	E_HALL_BUYITEMREQ = 509,					//买道具 (GET_BUY_ITEM)
	E_HALL_PRESENT_CLIENT_REQ = 511,			//赠送道具 (GET_PRESENT_ITEM)
	E_HALL_CANCEL_ITEM_CLIENT_REQ = 513,		//取消使用道具 (GET_CANCEL_USE_ITEM)，返回CancelItemResult
	E_HALL_GET_ITEM_NUM_CLIENT_REQ = 515,		//获取道具数量 (GET_PROP_COUNT)，返回ReceivedPropCount
	E_HALL_CANCELBUYITEMREQ = 524,				//放弃购买
	/// <summary>
	/// Each value must stay equal to the MessageID.AssistantID member named beside it. 232 updates
	/// player info rather than serving the shop.
	/// </summary>
	E_HALL_INFO_GET_ZIPPLAYERINFO_REQ = 232,	//更新玩家信息 (ReqUserMoneyInfo)
}
