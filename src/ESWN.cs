using System;using UnityEngine;using System.Collections;
// 创建时间 2012-12-01
//进门方位
public enum ESWN
{
	/// <summary>
	/// Starts at 1, so the default value 0 has no name.
	/// </summary>
	east = 1,      //东
	south = 2,       // 南
	west = 3,        // 西
	north = 4,      // 北
}
