using UnityEngine;

/// <summary>
/// 游戏服务器IP地址
/// </summary>
public struct HallServerInfo {
	/// <summary>
	/// A default instance has port 0 and a null lobbyIpAddr.
	/// </summary>
	public int port;  					//	端口
	public int onlinePlayers;  			//	玩家数量
	public string lobbyIpAddr;  	   	//	IP地址
}
