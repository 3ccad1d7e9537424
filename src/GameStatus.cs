using System;using UnityEngine;using System.Collections;
/// <summary>
/// 游戏状况
/// </summary>
public enum GameStatus
{
	/// <summary>
	/// Implicit 0 to 2. Waiting is the default value.
	/// </summary>
	Waiting,                 // 等待状态，游戏未开始
	Gameing,               // 正在游戏
	Ending,                  // 本局游戏结束，正在播放计算信息
}
