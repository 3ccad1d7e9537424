using System;using UnityEngine;using System.Collections;
// 创建时间 2012-12-04
/// <summary>
/// 座位方向。一般相对于当前玩家
/// </summary>
public enum DeskDircetion
{
	/// <summary>
	/// Values run 0 to 3 and start from the current player.
	/// </summary>
	当前 = 0,         //当前方
	右边 = 1,
	对面 = 2,
	左边 = 3,
}
