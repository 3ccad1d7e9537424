using System;using UnityEngine;using System.Collections;
// 创建时间 2012-12-05
// 场景选择状态
public enum CurrentState
{
	/// <summary>
	/// Implicit values 0, 1 and 2 follow declaration order. Reordering changes the integers.
	/// </summary>
	GameSelect,  				// 当前游戏选择场景
	RoomSelect,				// 当前游戏房间选择场景
	DeskSelect,					// 当前游戏选择座位场景
}
