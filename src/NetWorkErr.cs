/// <summary>
/// 网络错误 (CommonParent.LostConnectType: 3为连线失败)
/// </summary>
public enum NetWorkErr
{
	CONNECT = 3,	//连线失败
}
