/*
 * Draws a fixed-position, scrollable IMGUI panel of announcements, each with a details link when
 * it has a URL, plus a right-click menu window for the clicked entry. Announcements arrive through
 * the static AddNewAnnouncement, which ignores repeated ids and scrolls to the bottom, so the list
 * and scroll position are shared by all instances. show draws the panel first, which may open the
 * menu, then positions and draws the menu window.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnnouncementFrameView
{
    private Rect winPosition;//窗口位置
    private Rect lastRect;//最后一条元素位置
    /// <summary>
    /// Static so AddNewAnnouncement can set it; the constructor resets it to zero, so a new
    /// instance starts scrolled to the top.
    /// </summary>
    private static Vector2 scrollPosition=Vector2.zero;//滚动位置
    private int announcementIdSelected;//选中的ID
    private bool isShowMenu;//是否显示菜单
    private Rect menuPosition;//菜单位置
    /// <summary>
    /// Keys are 0..Count-1 in arrival order because each item is added under the current Count and
    /// nothing removes entries; the drawing loop indexes by those keys.
    /// </summary>
    private static Dictionary<int, Announcement> contentList = new Dictionary<int,Announcement>();
    private Color myColor;//字体颜色
    private Rect scrollBackRect;//滚动条背景图片
    private Vector2 mousePosition;//鼠标位置
    private bool canShowTextBox;//可以显示输入框
    /// <summary>
    /// 构造函数
    /// </summary>
    public AnnouncementFrameView()
    {
        //公告框位置
        winPosition = new Rect(721, 558, 289, 181);
        //滚动位置x
        scrollPosition = Vector2.zero;
        //菜单显示
        isShowMenu = false;
        //菜单位置
        menuPosition = new Rect(0, 0, 122, 59);
        //公告框字体颜色
        myColor = new Color(0.3137255f, 0.43137255f, 0.5882353f);
        //滚动条背景图片
        scrollBackRect = new Rect(267, 0, 23, 181);
        //鼠标位置
        mousePosition = Vector2.zero;
    }
    /// <summary>
    /// 显示公告框
    /// </summary>
    public void show()
    {
        //显示公告框
        ShowTextBox();
        if (isShowMenu)
        {
            //最低处显示菜单
            if ((menuPosition.y + menuPosition.height) >= Screen.height)
            {
                // Runs every frame while the menu still reaches the screen bottom, moving it up
                // 59/4 = 14.75 pixels per frame until it fits.
                menuPosition.y -= menuPosition.height / 4;
            }
            //最右边显示菜单
            if ((menuPosition.x + menuPosition.width) >= Screen.width)
            {
                // Aligns the menu's right edge with the panel's: 721 + 289 - 122 = 888.
                menuPosition.x =  winPosition.x + winPosition.width - menuPosition.width;
            }
            GUI.Window(2, menuPosition, showMenu, string.Empty, "gonggao_menu");
            GUI.BringWindowToFront(2);
        }
    }
    /// <summary>
    /// 显示公告框
    /// </summary>
    private void ShowTextBox()
    {
        // Set on the first Layout event and never cleared, so GUILayout drawing begins with a
        // Layout pass, which GUILayout needs before Repaint to match its controls.
        if (Event.current.type == EventType.Layout)
        {
            canShowTextBox = true;
        }
        if (canShowTextBox)
        {

            GUILayout.BeginArea(winPosition);

            //滚动条背景
            Common.ScrollBackGround(scrollBackRect, Resources.Load("Login/images/note_scroll") as Texture2D);

            //滚动条
            scrollPosition = GUILayout.BeginScrollView(scrollPosition, false, true, GUI.skin.verticalScrollbar, GUI.skin.verticalScrollbar, GUILayout.MaxWidth(winPosition.width - 2));
            for (int i = 0; i < contentList.Count; i++)
            {
                GUI.contentColor = myColor;
                GUILayout.Label("【系统信息】：" + contentList[i].Message, SetGUIStyle.SetFontStyle(12, new Color(0.19215687f, 0.5294118f, 0.7019608f), FontStyle.Normal, true), GUILayout.Width(261), GUILayout.ExpandWidth(false));
                lastRect = GUILayoutUtility.GetLastRect();
                // The menu opens 20 pixels left of and 10 above the right-click point in screen
                // coordinates, and the clicked list key is kept for showMenu.
                if (lastRect.Contains(Event.current.mousePosition) && Input.GetMouseButtonDown(1))
                {
                    Vector2 position = GUIUtility.GUIToScreenPoint(Event.current.mousePosition);
                    menuPosition.x = position.x - 20;
                    menuPosition.y = position.y - 10;
                    announcementIdSelected = i;
                    isShowMenu = true;
                }
                if (!string.IsNullOrEmpty(contentList[i].Url))
                {
                    GUI.color = Color.blue;
                    GUI.contentColor = Color.blue;
                    // An empty fixed-size label only reserves room; its rect is shifted and
                    // enlarged to 120x27 for the link button, and a row of underscores drawn 2
                    // down and 10 right serves as its underline.
                    GUILayout.Label(string.Empty, GUILayout.Width(120), GUILayout.Height(12));
                    Rect checkPosition = GUILayoutUtility.GetLastRect();
                    checkPosition.y -= 10;
                    checkPosition.width = 120;
                    checkPosition.height = 27;
                    checkPosition.x -= 7;
                    if (GUI.Button(checkPosition, " 点击查看详情>>>"))
                    {
                        Application.OpenURL(contentList[i].Url);
                    }
                    checkPosition.y += 2;
                    checkPosition.x += 10;
                    GUI.Label(checkPosition, "_________________");
                    GUI.contentColor = Color.blue;
                }
                GUI.color = Color.white;
            }
            GUILayout.EndScrollView();
            // Adds the panel origin to the area-relative mouse position so it is comparable with
            // menuPosition; a mouse outside the menu rect closes it.
            mousePosition.x = Event.current.mousePosition.x + winPosition.x;
            mousePosition.y = Event.current.mousePosition.y + winPosition.y;
            if (!menuPosition.Contains(mousePosition))
            {
                isShowMenu = false;
            }
            GUILayout.EndArea();
        }
    }
    /// <summary>
    /// 添加公告消息
    /// </summary>
    /// <param name="item"></param>
    public static void AddNewAnnouncement(Announcement item)
    {
        // Repeats are detected by Announcement.Id, not by reference, with a linear scan.
        foreach (int id in contentList.Keys)
        {
            if(contentList[id].Id == item.Id)
            {
                return;
            }
        }
        contentList.Add(contentList.Count,item);
        // A value far past any content height; the scroll view clamps it, so the panel shows the
        // newest item.
        scrollPosition.y = 10000000;
    }
    /// <summary>
    /// 显示菜单
    /// </summary>
    /// <param name="winId"></param>
    private void showMenu(int winId)
    {
        if (GUI.Button(new Rect(32, 6, 84, 23), string.Empty, "CipBoard"))
        {
            isShowMenu = false;
        }
        // Without a URL the detail entry is drawn as a label in the same style, so it appears but
        // does nothing.
        if (!string.IsNullOrEmpty(contentList[announcementIdSelected].Url))
        {
            if (GUI.Button(new Rect(32, 30, 84, 23), string.Empty, "DetailedInfo"))
            {
                Application.OpenURL(contentList[announcementIdSelected].Url);
                isShowMenu = false;
            }
        }
        else
        {
            GUI.Label(new Rect(32, 30, 84, 23), string.Empty, "DetailedInfo");
        }
    }
}
