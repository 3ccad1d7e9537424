/*
 * Menu entry drawn as a skinned button in MenuList's window. A click opens the service URL with
 * Application.OpenURL and then sets the owning list to HIDE_MENULIST, so the menu closes after the
 * page opens.
 */
using UnityEngine;

/// <summary>
/// 客服中心的菜单条目
/// </summary>
public class MenuItemServiceCenter : IMenuItem
{
    public MenuItemServiceCenter(Rect position, MenuList menuList, string url)
    {
        this.menuList = menuList;
        this.position = position;
        this.urlToServiceCenter = url;
    }

    public void draw()
    {
        if (GUI.Button(position, string.Empty, "bt_serviceCenter"))
        {
            execute();
        }
    }

    public void execute()
    {
        Application.OpenURL(urlToServiceCenter);
        menuList.DisplayState = MenuListState.HIDE_MENULIST;
    }

    public string UrlToServiceCenter
    {
        get { return urlToServiceCenter; }
        set { urlToServiceCenter = value; }
    }

    private MenuList menuList;
    private Rect position;
    private string urlToServiceCenter;
}
