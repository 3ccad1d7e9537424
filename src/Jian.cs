using System;using UnityEngine;using System.Collections;
/// <summary>
/// 箭
/// </summary>
public enum Jian
{
	/// <summary>
	/// 1 to 3. default(Jian) is the unnamed 0.
	/// </summary>
	中 = 1,             // 中
	发 = 2,             // 发
	白 = 3,             // 白
}
