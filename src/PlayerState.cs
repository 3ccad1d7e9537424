using System;using UnityEngine;using System.Collections;


//玩家角色状态
public enum PlayerState
{
    USER_NO_STATE   =0,     // 初始状态无状态
    USER_LOOK_STATE,        //1 围观状态
    USER_SITTING,           //2 坐下
    USER_ARGEE,             //等待状态//3
    USER_WATCH_GAME,        //4 观战
    USER_DESK_AGREE,        //牌局结束状态//5
    /// <summary>
    /// The numbering jumps to 19 here, so USER_CUT_GAME is 20 and USER_PLAY_GAME is 21.
    /// </summary>
    USER_FORCEQUIT_GAME = 19,      // 强制退出牌局
    USER_CUT_GAME,               // 断线状态
    USER_PLAY_GAME          // 游戏牌局中
};
