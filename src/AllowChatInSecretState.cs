/*
 * Lists who may start a private chat with the player, from everyone down to no one.
 */
using System;using UnityEngine;using System.Collections;
// 创建时间 2012-12-04
public enum AllowChatInSecretState
{
	ALLOW_ALL        = 0,						  	 // 所有人可以聊天	
	ALLOW_FRIENDS    = 1,				     // 只有朋友可以聊天
	NO_ALLLOW        = 2						   // 不允许聊天
}
