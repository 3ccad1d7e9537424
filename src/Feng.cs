using System;using UnityEngine;using System.Collections;
/// <summary>
/// 风
/// </summary>
public enum Feng
{
	/// <summary>
	/// 1 to 4, the same numbering ESWN gives these directions.
	/// </summary>
	东 = 1,             // 东风
	南 = 2,             // 南风
	西 = 3,             // 西风
	北 = 4,             // 北风
}
