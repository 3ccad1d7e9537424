/*
 * Settings page with two three-option choices, read from and written to the UserPrefs singleton.
 * The choices live in the two public ints, where -1 means not loaded. show reloads both from
 * UserPrefs when either is -1, and the user changes them through the selection grids or the
 * buttons beside them. Confirm stores them. Both confirm and cancel call closed, which sets them
 * back to -1 so that the next show reloads the stored values.
 */
using UnityEngine;

public class StateSettingFunc : IState
{
    private StateSelector stateSelector;
    private SettingForm settingForm;
    private Texture backGroundAllowChatInSecret;
    private Texture backGroundAllowInvite;
    private Rect gridPositionAllowChatInSecret;
    private Rect gridPositionAllowInvite;
    public int selectedIdAllowChatInSecret;
    public int selectedIdAllowInvite;
    /// <summary>
    /// Empty captions: the skin styles and background textures supply the visuals, and the array
    /// length gives three options.
    /// </summary>
    private string[] gridTextsAllowChatInSecret = new string[]{
		                                                          string.Empty,
		                                                          string.Empty, 
		                                                         string.Empty
	                                                          };

    private string[] gridTextsAllowInvite = new string[]{
		                                                       string.Empty,
		                                                     string.Empty, 
		                                                    string.Empty
	                                                       };
    public UserPrefs userPrefs;
    public StateSettingFunc(StateSelector stateSelector, SettingForm settingForm)
    {
        this.stateSelector = stateSelector;
        this.settingForm = settingForm;
        // Each grid is a single column (xCount 1) 59 high, so each of its three cells is about
        // 19.7 pixels tall.
        gridPositionAllowChatInSecret = new Rect(51, 114, 13, 59);
        gridPositionAllowInvite = new Rect(51, 231, 13, 59);

        this.selectedIdAllowChatInSecret = -1;
        this.selectedIdAllowInvite = -1;
        this.userPrefs = UserPrefs.getInstance();
    }

    public void show()
    {

        if (selectedIdAllowChatInSecret == -1 || selectedIdAllowInvite == -1)
        {
            selectedIdAllowChatInSecret = userPrefs.IsAllowChatInSecret;
            selectedIdAllowInvite = userPrefs.IsAllowInvited;
        }

        //设置按钮
        if (GUI.Button(new Rect(54, 55, 72, 22), string.Empty, "bt_FunctionSetting"))
        {

        }

        //允许陌生人密聊选项
        backGroundAllowChatInSecret = GUI.skin.GetStyle("allowChatInSecret_bg").normal.background;
        // The backgrounds are fetched from the skin on every call rather than cached.
        GUI.DrawTexture(new Rect(28, 89, 433, 104), backGroundAllowChatInSecret);


        //允许陌生人邀请选项
        backGroundAllowInvite = GUI.skin.GetStyle("allowInvite_bg").normal.background;
        GUI.DrawTexture(new Rect(28, 206, 433, 104), backGroundAllowInvite);

        selectedIdAllowChatInSecret = GUI.SelectionGrid(gridPositionAllowChatInSecret, selectedIdAllowChatInSecret, gridTextsAllowChatInSecret, 1,"bt_SelectionGridOption");
        selectedIdAllowInvite = GUI.SelectionGrid(gridPositionAllowInvite, selectedIdAllowInvite, gridTextsAllowInvite, 1, "bt_SelectionGridOption");

        // Invisible 102x13 buttons spaced 24 pixels apart beside each grid also select an option.
        // They run after SelectionGrid, so a click here sets the final value for this frame.
        if (GUI.Button(new Rect(65, 114, 102, 13), string.Empty))
        {
            selectedIdAllowChatInSecret = 0;
        }
        if (GUI.Button(new Rect(65, 138, 102, 13), string.Empty))
        {
            selectedIdAllowChatInSecret = 1;
        }
        if (GUI.Button(new Rect(65, 162, 102, 13), string.Empty))
        {
            selectedIdAllowChatInSecret = 2;
        }

        if (GUI.Button(new Rect(65, 230, 102, 13), string.Empty))
        {
            selectedIdAllowInvite = 0;
        }
        if (GUI.Button(new Rect(65, 254, 102, 13), string.Empty))
        {
            selectedIdAllowInvite = 1;
        }
        if (GUI.Button(new Rect(65, 278, 102, 13), string.Empty))
        {
            selectedIdAllowInvite = 2;
        }


        //确认按钮
        if (GUI.Button(new Rect(160, 328, 74, 27), string.Empty, "bt_confirm"))
        {
            // Only confirm writes to UserPrefs. Cancel below only resets, so unsaved choices are
            // dropped and the stored values are reloaded on the next show.
            userPrefs.IsAllowChatInSecret = selectedIdAllowChatInSecret;
            userPrefs.IsAllowInvited = selectedIdAllowInvite;
            closed();
            settingForm.CurrectState = SettingFormState.HIDE_FORM;
        }

        //取消按钮
        if (GUI.Button(new Rect(262, 328, 74, 27), string.Empty, "bt_cancel"))
        {
            closed();
            settingForm.CurrectState = SettingFormState.HIDE_FORM;
            //将值恢复到之前保存的值即可以
        }
    }

    public void closed()
    {
        // Setting -1 forces show to reload both values from UserPrefs next time. The selector is
        // also returned to this page.
        this.selectedIdAllowChatInSecret = -1;
        this.selectedIdAllowInvite = -1;
        stateSelector.CurrectState = stateSelector.SettingFuncState;
    }

}
