/*
 * Final page after a photo upload, showing a success banner and the local file path. Both of its
 * buttons return the selector to the settings page. The finish button also clears the form's photo
 * and path and hides the form.
 */
using UnityEngine;
public class StateCompleteUpload : IState
{
    private StateSelector stateSelector;
    private SettingForm settingForm;
    private UnityEngine.Texture background;
    public StateCompleteUpload(StateSelector stateSelector, SettingForm settingForm)
    {
        this.stateSelector = stateSelector;
        this.settingForm = settingForm;
    }

    public void show()
    {

        //上一步按钮
        if (GUI.Button(new Rect(54, 55, 72, 22), string.Empty))
        {
            stateSelector.CurrectState = stateSelector.SettingFuncState;

        }
        // The banner texture is read from the skin once and then reused.
        if (background == null)
        {
            background = GUI.skin.GetStyle("bg_submitSucceed").normal.background;
        }
        GUI.DrawTexture(new Rect(45, 90, 410, 66), background);
        GUI.Label(new Rect(45, 200, 410, 60), "本地文件已保存在" + settingForm.ImageFilePath);
        if (GUI.Button(new Rect(208, 328, 74, 27), string.Empty, "bt_finish"))
        {
            Common.Log("完成");
            settingForm.Reset(true);
            this.stateSelector.CurrectState = this.stateSelector.SettingFuncState;
            settingForm.CurrectState = SettingFormState.HIDE_FORM;
        }

    }

    public void closed()
    {

    }

}
