/*
 * Menu entry drawn as a skinned button in MenuList's window. A click opens the stored URL with
 * Application.OpenURL and then sets the owning list to HIDE_MENULIST, so the menu window is no
 * longer drawn.
 */
using UnityEngine;

/// <summary>
/// 投诉中心的菜单条目
/// </summary>
public class MenuItemComplaint : IMenuItem
{
    public MenuItemComplaint(Rect position, MenuList menuList, string url)
    {
        this.menuList = menuList;
        this.position = position;
        this.urlToComplaint = url;
    }

    public void draw()
    {
        if (GUI.Button(position, string.Empty, "bt_complaint"))
        {
            execute();
        }
    }

    public void execute()
    {
        Application.OpenURL(urlToComplaint);
        menuList.DisplayState = MenuListState.HIDE_MENULIST;
    }

    public string UrlToComplaint
    {
        get { return urlToComplaint; }
        set { urlToComplaint = value; }
    }

    private MenuList menuList;
    private Rect position;
    private string urlToComplaint;
}
