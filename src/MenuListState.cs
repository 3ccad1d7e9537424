/*
 * Holds two menu-list states, shown as 0 and hidden as 1.
 */
using UnityEngine;
using UnityEngine;

    public enum MenuListState
    {
        SHOW_MENULIST,    // 显示菜单
        HIDE_MENULIST,     // 隐藏菜单
    }
