using System;using UnityEngine;using System.Collections;
// 创建时间 2012-12-12
// 阻拦类型
public enum BlockType
{
	/// <summary>
	/// Numbering differs from PlayerAction. Hu is 4 here but 胡 is 3 there, so converting by value
	/// mismatches.
	/// </summary>
	Chi         =   0,	        //   吃
	Peng        =   1,	     //   碰
	Gang        =   2,     //   杠
	Ting        =   3,     //   听
	Hu          =   4,     //   胡
};
