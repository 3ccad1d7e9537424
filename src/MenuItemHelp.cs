/*
 * Menu entry drawn as a skinned button in MenuList's window. A click opens the help URL built by
 * MenuList with Application.OpenURL and then hides the owning list.
 */
using UnityEngine;

/// <summary>
/// 帮助的菜单条目
/// </summary>
public class MenuItemHelp : IMenuItem
{
    public MenuItemHelp(Rect position, MenuList menuList, string url)
    {
        this.menuList = menuList;
        this.position = position;
        this.urlToHelp = url;
    }

    public void draw()
    {
        if (GUI.Button(position, string.Empty, "bt_help"))
        {
            execute();
        }
    }

    public void execute()
    {
        Application.OpenURL(urlToHelp);
        menuList.DisplayState = MenuListState.HIDE_MENULIST;
    }

    public string UrlToHelp
    {
        get { return urlToHelp; }
        set { urlToHelp = value; }
    }

    private MenuList menuList;
    private Rect position;
    private string urlToHelp;
}
