using System;using UnityEngine;using System.Collections;
// 创建时间 2012-12-11
/// <summary>
/// 牌组合
/// </summary>
public enum PaiZuHe
{
	/// <summary>
	/// 无类型 is 0 and the default.
	/// </summary>
	无类型 = 0,		//无类型
	对子  = 1,		//对子
	顺子  = 2,		//顺子
	刻子  = 3,	    //刻子
	碰子  = 4,	    //碰子
	杠子  = 5,	    //杠子
}

/**		玩家可以发起的动作
*      吃 = 0,
 碰 = 1,
 杠 = 2,
 胡 = 3,
 扣听 = 4,
 暗杠扣听(扣听中的暗杠) = 5,
 听牌 = 6,
 自摸 = 7,
 补花 = 8
*/
/// <summary>
/// 玩家的动作
/// </summary>
public enum PlayerAction
{
	/// <summary>
	/// 胡 is 3 here but Hu is 4 in BlockType, so converting by value mismatches.
	/// </summary>
	吃 = 0,         //吃
	碰 = 1,         //碰
	杠 = 2,         //杠
	胡 = 3 ,        //胡
	扣听 = 4,       //扣听
	扣听暗杠 = 5,   //扣听暗杠
	听牌 = 6,       //听牌
	自摸 = 7,       //自摸
	补花 = 8,       //补花
}
