using System;using UnityEngine;using System.Collections;
// 创建时间 2012-12-04
// 整体都允许所有人邀请
public enum AlllInvitedState
{
	/// <summary>
	/// Values are explicit, and casts from integers rely on 0 to 2.
	/// </summary>
	ALLOW_ALL           =    0, 
	ALLOW_FRIENDS       =    1 ,
	NO_ALLOW             =   2,	                              // do not allow invitation
}
