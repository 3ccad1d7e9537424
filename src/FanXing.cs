/*
 * Numbers the scoring hand patterns (番型) from 1 to 10; 0 is not a defined member, so a default
 * value matches no pattern.
 */
using System;using UnityEngine;using System.Collections;
// 创建时间 2012-12-07
/// <summary>
/// 番型 
/// </summary>
public enum FanXing
{
	扣听                =1,			   
	手把一             =2,			
	海底捞月        =3,
	杠上开花        =4,
	杠后炮            =5,
	抢杠                =6,
	飘胡                =7,
	七小对            =8,
	清一色            =9,
	混一色            =10,
	
}
