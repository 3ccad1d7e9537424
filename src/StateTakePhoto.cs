/*
 * Webcam page. On any show where the camera object is missing, it creates a GameObject carrying a
 * WebCameraManager, and it offers back and take-photo controls. The back buttons and the
 * take-photo button destroy that object, so the next show builds a fresh one.
 */
using UnityEngine;

public class StateTakePhoto : IState
{
    private StateSelector stateSelector;
    private Texture background;
    private SettingForm settingForm;
    private GameObject webCamera;
    private WebCameraManager webCameraManager;

    public StateTakePhoto(StateSelector stateSelector, SettingForm settingForm)
    {
        this.stateSelector = stateSelector;
        this.settingForm = settingForm;
    }

    public void show()
    {

        // Unity's overloaded bool check is false both before creation and after Destroy, so the
        // camera object is rebuilt whenever it is gone.
        if (!webCamera)
        {
            webCamera = new GameObject();
            webCamera.AddComponent<WebCameraManager>();
            webCameraManager = webCamera.GetComponent<WebCameraManager>();
        }
        if (webCameraManager)
        {

        }



        //返回按钮
        if (GUI.Button(new Rect(54, 55, 72, 22), string.Empty))
        {

            // The top button destroys the camera and returns to settings. The lower bt_back button
            // only destroys it, so this page recreates it on the next show.
            GameObject.Destroy(webCamera);
            stateSelector.CurrectState = stateSelector.SettingFuncState;
        }

        //摄像头截取图片到直接截取图片中去
        if (GUI.Button(new Rect(161, 55, 72, 22), string.Empty, "bt_Visualize"))
        {

        }

        //皮肤背景
        if (this.background == null)
        {
            this.background = GUI.skin.GetStyle("bg_WebCamPhoto").normal.background;
        }

        GUI.DrawTexture(new Rect(30, 95, 392, 167), this.background);


        //返回按钮
        if (GUI.Button(new Rect(172, 280, 72, 28), string.Empty, "bt_back"))
        {
            GameObject.Destroy(webCamera);
        }

        //摄像按钮
        if (webCameraManager.HasWebCamer)
        {
            if (GUI.Button(new Rect(250, 280, 72, 28), string.Empty, "bt_takePhoto"))
            {
                // Stops the manager and deactivates the object before destroying both.
                webCameraManager.CanStart = false;
                webCamera.active = false;
                GameObject.Destroy(webCameraManager);
                GameObject.Destroy(webCamera);
            }
        }
        else
        {
            GUI.Label(new Rect(250, 280, 72, 28), string.Empty, "Btn_CannotTakePhoto");
        }
    }
    public void closed()
    {
    }
}
