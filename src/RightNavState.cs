using System;using UnityEngine;using System.Collections;
// 创建时间 2012-12-07
// 右侧导航菜单状态
public enum RightNavState
{
	/// <summary>
	/// Explicit values 0 to 2.
	/// </summary>
	ShowPlayerlist= 0,		//玩家列表 		
	Showjiangjuan = 1, 		//奖卷			
	Showfriends   = 2,		//好友	
}
