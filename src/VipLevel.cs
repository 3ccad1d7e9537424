using System;using System.Collections;
// 创建时间 2013-06-12
/// <summary>
/// VIP等级
/// </summary>
public enum VipLevel
{
	/// <summary>
	/// Ascending 1 to 3. default(VipLevel) is the unnamed 0.
	/// </summary>
	蓝钻                     =1,							
	红钻                     =2,			
	皇冠        			 =3,
}
