/*
 * Owns a drop-down menu window with five entries. The constructor builds each URL from the hall
 * index node plus a config value and places the entries 23 pixels apart, at y 6, 29, 52, 75 and
 * 98. show must be called inside OnGUI; it draws window id 4 only while the state is
 * SHOW_MENULIST, and changState flips between the two states. Each entry holds a reference back to
 * this list and hides it through DisplayState after acting.
 */
using UnityEngine;

public class MenuList
{
    public MenuList(MenuListState state, Rect position, SettingForm settingForm)
    {
        displayState = state;
        this.position = position;
        string site = UrlConfig.Instance.GetNode(ConfigConstant.HALL_INDEX_URL);
        // Plain concatenation adds no separator, so either the site or each config value must
        // supply the slash.
        urlToAlterPlayerInfo = site + Config.GetInstance().GetNodeValue(ConfigConstant.HALL_ALTER_PLAYERINFO_URL);
        urlToHelp = site + Config.GetInstance().GetNodeValue(ConfigConstant.HALL_HELP_CENTER_URL);
        urlToComplaint = site + Config.GetInstance().GetNodeValue(ConfigConstant.HALL_COMPLAINT_CENTER_URL);
        urlToServiceCenter = site + Config.GetInstance().GetNodeValue(ConfigConstant.HALL_SERVICE_CENTER_URL);

        menuItemAlterPlayerInfo = new MenuItemAlterPlayerInfo(new Rect(32, 6, 65, 23), this, urlToAlterPlayerInfo);
        menuItemSetting = new MenuItemSetting(new Rect(32, 29, 65, 23), this, settingForm);
        menuItemHelp = new MenuItemHelp(new Rect(32, 52, 65, 23), this, urlToHelp);
        menuItemComplaint = new MenuItemComplaint(new Rect(32, 75, 65, 23), this, urlToComplaint);
        menuItemServiceCenter = new MenuItemServiceCenter(new Rect(32, 98, 65, 23), this, urlToServiceCenter);
    }

    public void show()
    {
        if (displayState == MenuListState.HIDE_MENULIST)
        {
            return;
        }

        // contentColor is not restored afterwards, so later GUI calls in the same OnGUI pass also
        // draw in blue.
        GUI.contentColor = Color.blue;
        // Assigning back the returned rect keeps the window where GUI.Window placed it.
        position = GUI.Window(4, position, drawMenuList, string.Empty, "menuWindow");
    }

    private void drawMenuList(int winId)
    {
        menuItemAlterPlayerInfo.draw();
        menuItemSetting.draw();
        menuItemHelp.draw();
        menuItemComplaint.draw();
        menuItemServiceCenter.draw();
    }

    public void changState()
    {
        displayState = displayState == MenuListState.HIDE_MENULIST ?
        MenuListState.SHOW_MENULIST : MenuListState.HIDE_MENULIST;
    }

    public MenuListState DisplayState
    {
        get { return displayState; }
        set { displayState = value; }
    }

    public Rect Position
    {
        get { return position; }
        set { position = value; }
    }

    private Rect position;
    private MenuListState displayState;
    private IMenuItem menuItemAlterPlayerInfo;
    private IMenuItem menuItemSetting;
    private IMenuItem menuItemHelp;
    private IMenuItem menuItemComplaint;
    private IMenuItem menuItemServiceCenter;

    // 菜单条目对应的访问地址
    private string urlToAlterPlayerInfo;
    private string urlToHelp;
    private string urlToComplaint;
    private string urlToServiceCenter;
}
