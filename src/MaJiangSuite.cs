using System;using System.Collections;
// 创建时间 2012-12-01
/// <summary>
/// 麻将分组种类
/// The high rank 4 bits is SUITE. 万条饼风箭花
/// </summary>
/// 
public enum MaJiangSuite
{
	/// <summary>
	/// The suit sits in the high four bits, so value &amp; 0xF0 extracts it. For example, 0x23
	/// &amp; 0xF0 = 0x20, which is tiao.
	/// </summary>
	wan         = 0x10,
	tiao        = 0x20,
	tong        = 0x30,
	feng        = 0x40,
	jiang       = 0x50,
	hua         = 0x60,
}
