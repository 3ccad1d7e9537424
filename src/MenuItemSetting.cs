/*
 * Menu entry that opens the settings form. A click hides the owning MenuList first, and then
 * execute sets the form to SHOW_FORM; calling execute alone leaves the list showing.
 */
using UnityEngine;

/// <summary>
/// 设置中心的菜单条目
/// </summary>
public class MenuItemSetting : IMenuItem
{
    public MenuItemSetting(Rect position, MenuList menuList, SettingForm settingForm)
    {
        this.menuList = menuList;
        this.position = position;
        this.settingForm = settingForm;
    }

    public void draw()
    {
        if (GUI.Button(position, string.Empty, "bt_setting"))
        {
            menuList.DisplayState = MenuListState.HIDE_MENULIST;
            execute();
        }
    }

    public void execute()
    {
        settingForm.CurrectState = SettingFormState.SHOW_FORM;
    }

    private MenuList menuList;
    private Rect position;
    private SettingForm settingForm;
}
