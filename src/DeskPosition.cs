using System;using UnityEngine;using System.Collections;
// 创建时间 2012-12-04
/// <summary>
/// 座位
/// </summary>
public enum DeskPosition
{
	/// <summary>
	/// Init marks an unset seat. default(DeskPosition) is Zero, not Init.
	/// </summary>
	Init = -1,       // 未初始化
	Zero = 0,       // 0上
	One = 1,         // 1左上方
	Two = 2,          // 2对面
	Three = 3,       // 3右边
}
