/*
 * Menu entry drawn as a skinned button inside MenuList's window. A click passes the stored URL to
 * LoginSite.JumpUrl and then sets the owning list to HIDE_MENULIST, so the window stops drawing on
 * the next show call.
 */
using UnityEngine;

/// <summary>
/// 修改个人资料的菜单条目
/// </summary>
public class MenuItemAlterPlayerInfo : IMenuItem
{
    public MenuItemAlterPlayerInfo(Rect position, MenuList menuList, string url)
    {
        this.menuList = menuList;
        this.position = position;
        this.urlToAlterPlayerInfo = url;
    }

    public void draw()
    {
        // The style name must exist in the active GUISkin.
        if (GUI.Button(position, string.Empty, "bt_alterPlayerInfo"))
        {
            execute();
        }
    }

    public void execute()
    {
        LoginSite.JumpUrl(urlToAlterPlayerInfo);
        menuList.DisplayState = MenuListState.HIDE_MENULIST;
    }

    public string UrlToAlterPlayerInfo
    {
        get { return urlToAlterPlayerInfo; }
        set { urlToAlterPlayerInfo = value; }
    }

    private MenuList menuList;
    private Rect position;
    private string urlToAlterPlayerInfo;
}
