using System;using UnityEngine;using System.Collections;
/// <summary>
/// 花
/// </summary>
public enum Hua
{
	/// <summary>
	/// 1 to 8. default(Hua) is the unnamed 0.
	/// </summary>
	春 = 1,
	夏 = 2,
	秋 = 3,
	冬 = 4,
	梅 = 5,                    // 梅花
	兰 = 6,                    // 兰花
	竹 = 7,                     // 竹花
	菊 = 8,
}
