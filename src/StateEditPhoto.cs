/*
 * Photo cropping page. The form's photo bytes are drawn inside photoPosition, an 80x100 crop grid
 * can be dragged but stays clamped inside the photo, and the zoom buttons grow or shrink the photo
 * around its centre. In edit mode, four block rects mask the photo outside the grid. On submit,
 * the scaled photo is saved as a PNG, the native CutPicture writes the grid area to a second file,
 * and that file is uploaded asynchronously with signed parameters. While uploading, the same
 * layout is drawn with labels instead of buttons, and the WebClient callbacks update the tooltip
 * and end upload mode.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Runtime.InteropServices;
using System.Net;


public class StateEditPhoto : IState
{
    private const int OutPutSiteWidth = 156;
    /// <summary>
    /// Sets the starting height of the photo texture.
    /// </summary>
    private const int OutPutSiteHight = 200;
    /// <summary>
    /// Zoom limits in pixels. Zooming in grows the photo by 4 while roomInVaryValue is below 32,
    /// which allows 8 steps from the start. Zooming out shrinks it by 4 while roomOutVaryValue is
    /// below 16, which allows 4 steps. Each click moves the two counters in opposite directions, so
    /// every zoom in also frees one more zoom-out step.
    /// </summary>
    private const int MaxRoomInValue = 32;
    private const int MiniRoomOutValue = 16;

    private StateSelector stateSelector;
    private SettingForm settingForm;
    private Texture background;
    private Texture backgroundGrid;
    private Texture2D photo;
    private Rect photoPosition;
    /// <summary>
    /// The crop grid's 80x100 size matches the width and height passed to CutPicture.
    /// </summary>
    private Rect clipGridPosition;
    /// <summary>
    /// Offset of the grid's top-left corner from the photo's top-left corner, in screen units. It
    /// is refreshed on mouse-up and again just before cutting.
    /// </summary>
    private int clipLeftUpPointX;
    private int clipLeftUpPointY;
    private Rect topBlockPosition;
    private Rect leftCenterBlockPosition;
    private Rect RightCenterBlockPosition;
    private Rect ButtonBlockPosition;
    /// <summary>
    /// Set by a mouse-down inside the grid and cleared on mouse-up. While it is true, the grid
    /// follows the mouse every frame.
    /// </summary>
    private bool canMoveClipGrid;
    private Vector2 tempPosition;
    private int roomInVaryValue;
    private int roomOutVaryValue;
    private WebClient webClient;
    private WebClient.OnUploadFileCompletedEventHandler OnCompletedEventHandler;
    private WebClient.OnUploadProgressChangedHandler OnChangedHandler;
    /// <summary>
    /// Switches show to the read-only layout. It is set on submit and by progress events, and
    /// cleared by the completion callback.
    /// </summary>
    private bool uploadState;
    /// <summary>
    /// Starts at -1. It is incremented every frame during an upload and overwritten with the
    /// reported percentage by the progress callback.
    /// </summary>
    private int uploadProgressPercentage;
    private ToolTip toolTip;

    /// <summary>
    /// The call below passes the saved PNG and the clip path, 80 and 100 for w and h, the grid
    /// offset for x and y, and 80 and 100 again for nW and nH.
    /// </summary>
    [DllImport("ZYLCommon", EntryPoint = "CutPicture")]
    public static extern void CutPicture(string srcFileName, string dstFileName, int w, int h, int x, int y, int nW, int nH);

    public StateEditPhoto(StateSelector stateSelector, SettingForm settingForm)
    {
        this.stateSelector = stateSelector;
        this.settingForm = settingForm;
        this.photo = new Texture2D(280, OutPutSiteHight);
        // Initial layout: the photo is at (230,140), 143.5x150, and the grid sits 25 pixels in at
        // (255,165). The blocks then work out as top 143.5x25, left 25x100, right 38.5x100
        // (143.5-25-80) and bottom 143.5x25 (150-25-100).
        this.photoPosition = new Rect(230, 140, 143.5f, 300 * 0.5f);
        this.clipGridPosition = new Rect(230 + 25, 140 + 25, 40 * 2, 50 * 2);
        this.canMoveClipGrid = false;
        clipLeftUpPointX = 0;
        clipLeftUpPointY = 0;
        roomInVaryValue = 0;
        roomOutVaryValue = 0;
        topBlockPosition = new Rect(photoPosition.x, photoPosition.y, photoPosition.width, clipGridPosition.y - photoPosition.y);
        leftCenterBlockPosition = new Rect(photoPosition.x, clipGridPosition.y, clipGridPosition.x - photoPosition.x, clipGridPosition.height);
        RightCenterBlockPosition = new Rect(clipGridPosition.x + clipGridPosition.width, clipGridPosition.y, photoPosition.width - leftCenterBlockPosition.width - clipGridPosition.width, clipGridPosition.height);
        ButtonBlockPosition = new Rect(photoPosition.x, clipGridPosition.y + clipGridPosition.height, photoPosition.width, photoPosition.height - topBlockPosition.height - leftCenterBlockPosition.height);
        this.tempPosition = new Vector2(0, 0);
        // The handlers are created once so that the same delegate instances can be removed from
        // the WebClient after a successful upload.
        this.OnCompletedEventHandler = new WebClient.OnUploadFileCompletedEventHandler(OnUploadFileCompletedEventHandler);
        this.OnChangedHandler = new WebClient.OnUploadProgressChangedHandler(OnUploadProgressEventHandler);
        this.uploadState = false;
        this.uploadProgressPercentage = -1;
        // The tooltip is 100 wide, starts at half the form width minus 50, and is placed using the
        // form size read at construction.
        this.toolTip = new ToolTip(new Rect(settingForm.Position.width / 2 - 50, settingForm.Position.height / 2, 100, 50));

    }

    //调用照片编辑器会出现一个绿色背景内容是用户上传的照片，用户可以通过放大，缩小以及迁移绿色框对照片进行裁割
    //用户对照片裁割之后，可以点击上传照片按钮将绿色框中的的部分上传到服务器上面

    //调用照片编辑器之后出现的 内容区
    public void show()
    {
        // Filled only when the submit button is clicked during this call.
        Dictionary<string, string> parameters = new Dictionary<string, string>();

        //如果不是上传状态，则允许进行裁切操作
        if (!uploadState)
        {
            #region show
            //点击返回按钮，回到设置功能菜单界面，取消上传操作或者完成上传操作
            if (GUI.Button(new Rect(54, 55, 72, 22), string.Empty))
            {
                // Clears the photo and path and returns the selector to the settings page.
                settingForm.Reset(true);
                stateSelector.CurrectState = stateSelector.SettingFuncState;
            }

            //可视化按钮
            if (GUI.Button(new Rect(161, 55, 72, 22), string.Empty, "bt_Visualize"))
            {

            }
            //照片绘制区背景
            if (this.backgroundGrid == null)
            {
                this.backgroundGrid = GUI.skin.GetStyle("editPhotoGrid").normal.background;
            }
            GUI.DrawTexture(new Rect(180, 85, 286, 229), this.backgroundGrid);
            //切割框随鼠标移动
            if (canMoveClipGrid)
            {
                // The mouse position becomes the grid's top-left corner, clamped so the whole grid
                // stays on the photo.
                tempPosition = Event.current.mousePosition;
                //检查切割框的左上顶点是否在照片之外
                ReviseOutFramePosition(tempPosition);

            }
            // The photo is drawn before the blocks and the grid frame so that they lie on top of
            // it.
            drawPhoto();
            //点击切割框，准备移动
            if (Event.current.type == EventType.MouseDown && clipGridPosition.Contains(Event.current.mousePosition))
            {
                // The cursor is hidden while dragging and shown again on mouse-up.
                canMoveClipGrid = true;
                Screen.showCursor = false;
            }

            //鼠标弹起，不在移动图片
            if (Event.current.type == EventType.MouseUp && canMoveClipGrid)
            {
                // Stored relative to the photo. For example, a grid at x 255 over a photo at x 230
                // gives 25.
                clipLeftUpPointX = (int)(clipGridPosition.x - photoPosition.x);
                clipLeftUpPointY = (int)(clipGridPosition.y - photoPosition.y);
                canMoveClipGrid = false;
                Screen.showCursor = true;
            }

            //更新五块区域
            UpdataAllBlockPosition();
            // UpdataAllBlockPosition runs just before these four masks so that they follow this
            // frame's grid and photo rects.
            GUI.Label(topBlockPosition, string.Empty, "bk");
            GUI.Label(leftCenterBlockPosition, string.Empty, "bk");
            GUI.Label(RightCenterBlockPosition, string.Empty, "bk");
            GUI.Label(ButtonBlockPosition, string.Empty, "bk");
            //切割框
            GUI.Label(clipGridPosition, string.Empty, "clipGrid");

            //皮肤背景
            if (this.background == null)
            {
                this.background = GUI.skin.GetStyle("bg_editCamPhoto").normal.background;
            }
            // The skin frame is drawn after the photo, over it.
            GUI.DrawTexture(new Rect(25, 85, 440, 229), this.background);

            //返回按钮
            if (GUI.Button(new Rect(18, 280, 72, 28), string.Empty, "bt_back"))
            {
                // This back button clears the photo and path but stays on this page, unlike the
                // top button, which returns to settings.
                settingForm.Photo = null;
                settingForm.ImageFilePath = string.Empty;
            }

            //上传照片按钮
            if (GUI.Button(new Rect(98, 280, 72, 28), string.Empty, "bt_submitPhoto"))
            {

                //准备参数
                this.webClient = new WebClient();
                // Upload parameters are uid, deathpos, and a safeparam signature computed from the
                // player's auth code, the current deathpos and a fixed "97".
                string idStr = GlobalClass.CurrentPlayer.UserID.ToString();
                string deathposStr = GlobalClass.CurrentPlayer.Deathpos.ToString();
                string authCode = GlobalClass.CurrentPlayer.Authcode;
                parameters.Add("uid", idStr);
                parameters.Add("deathpos", deathposStr);
                //计算服务器鉴权参数
                string safeParam = webClient.GetSignature(authCode, deathposStr, "97");
                parameters.Add("safeparam", safeParam);

                //准备裁割上传图片
                photo = Texture2dUtility.ScaleTexture2D(photo, (int)photoPosition.width, (int)photoPosition.height);
                // The photo has just been scaled to the on-screen rect truncated to int (143x150
                // at the start). A grid offset in screen units is therefore also a pixel offset
                // into the saved PNG.
                byte[] file = this.photo.EncodeToPNG();
                //拷贝图片到目录
                try
                {
                    
                    
                    // The temp PNG and the clip file share this timestamp string.
                    string fileName = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                    this.settingForm.ImageFilePath = FileOperation.save(file, ConfigConstant.HALL_TEMP_DATA_DIRECTORY, fileName + ".png");
                    // The offsets are recomputed here because a zoom out may have moved the grid
                    // without a mouse-up.
                    clipLeftUpPointX = (int)(clipGridPosition.x - photoPosition.x);
                    clipLeftUpPointY = (int)(clipGridPosition.y - photoPosition.y);
                    string imageClipDir = ConfigConstant.HALL_USER_DATA_DIRECTORY + fileName+"clip.png";
                    // Cuts the 80x100 area at the grid offset out of the saved PNG into the clip
                    // file in the user data directory.
                    CutPicture(this.settingForm.ImageFilePath, imageClipDir, 80, 100, clipLeftUpPointX, clipLeftUpPointY, 80, 100);


                    //计算服务器死数
                    GlobalClass.CurrentPlayer.Deathpos = GlobalClass.CurrentPlayer.Deathpos + 1;


                    // Reached only if saving and cutting did not throw. Deathpos was advanced
                    // after the signature used its previous value. From this point show draws the
                    // read-only layout.
                    this.uploadState = true;
                    if (uploadState)
                    {
                        this.toolTip.ShowMessage("上传中，请稍后...", 3, Color.red);
                    }
                    // The form now points at the clip file, and a later Reset(false) keeps this
                    // path.
                    this.settingForm.ImageFilePath = imageClipDir;
                    webClient.AddEventLister(this.OnChangedHandler, this.OnCompletedEventHandler);
                    // The URL is the configured index URL followed by the hall upload path. The
                    // file sent is the clip, not the full photo.
                    webClient.UploadFileAsync(UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/UploadPhotoUrl"), parameters, imageClipDir);

                }
                catch (Exception e)
                {
                    // Failures while saving, cutting or starting the upload are only logged. If
                    // one happens before uploadState is set, the page stays editable.
                    Common.Log(e.Message);
                }
            }

            //按钮放大背景
            if (GUI.Button(new Rect(180, 85, 57, 37), string.Empty, "bt_zoomIn") && roomInVaryValue < MaxRoomInValue)
            {
                // Runs only below the limit. Because GUI.Button comes first in the condition, the
                // button is still drawn once the limit is reached.
                roomInVaryValue = roomInVaryValue + 4;
                roomOutVaryValue = roomOutVaryValue - 4;
                Common.Log("原大小：" + photo.width + "," + photo.height);
                this.photo = Texture2dUtility.ScaleTexture2D(this.photo, this.photo.width + 4, this.photo.height + 4);
                Common.Log("改变大小：" + photo.width + "," + photo.height);
                // The rect grows by 4 and moves 2 left and 2 up, keeping its centre: (230,140)
                // 143.5x150 becomes (228,138) 147.5x154. The grid stays inside because the photo
                // only grows.
                photoPosition.x = photoPosition.x - 2;
                photoPosition.y = photoPosition.y - 2;
                photoPosition.width = photoPosition.width + 4;
                photoPosition.height = photoPosition.height + 4;

            }
            //按钮缩小背景
            if (GUI.Button(new Rect(237, 85, 57, 37), string.Empty, "bt_zoomOut"))
            {
                // Zooming out changes the photo size, and the grid is then moved back inside the
                // photo.
                if (roomOutVaryValue < MiniRoomOutValue)
                {
                    // Shrinks by 4 and shifts 2 right and 2 down each time. Four clicks from the
                    // start reach (238,148) 127.5x134, which still fits the 80x100 grid.
                    this.roomInVaryValue = roomInVaryValue - 4;
                    this.roomOutVaryValue = roomOutVaryValue + 4;
                    this.photo = Texture2dUtility.ScaleTexture2D(this.photo, this.photo.width - 4, this.photo.height - 4);
                    photoPosition.x = photoPosition.x + 2;
                    photoPosition.y = photoPosition.y + 2;
                    photoPosition.width = photoPosition.width - 4;
                    photoPosition.height = photoPosition.height - 4;
                    ReviseOutFramePosition(new Vector2(clipGridPosition.x, clipGridPosition.y));
                }
            }
            #endregion
        }
        else
        {
            #region 上传中提示
            #region background
            //点击返回按钮，回到设置功能菜单界面，取消上传操作或者完成上传操作
            GUI.Label(new Rect(54, 55, 72, 22), string.Empty);
            

            //可视化按钮
            GUI.Label(new Rect(161, 55, 72, 22), string.Empty, "bt_Visualize");


            //照片绘制区背景
            if (this.backgroundGrid == null)
            {
                this.backgroundGrid = GUI.skin.GetStyle("editPhotoGrid").normal.background;
            }
            // Read-only layout: every control is redrawn with GUI.Label in its button style, so
            // nothing reacts to clicks, and the grid and masking blocks are not drawn.
            GUI.DrawTexture(new Rect(180, 85, 286, 229), this.backgroundGrid);

            //照片绘制区
            drawPhoto();

            //皮肤背景
            if (this.background == null)
            {
                this.background = GUI.skin.GetStyle("bg_editCamPhoto").normal.background;
            }
            GUI.DrawTexture(new Rect(25, 85, 440, 229), this.background);

            //返回按钮
            GUI.Label(new Rect(18, 280, 72, 28), string.Empty, "bt_back");

            //上传照片按钮
            GUI.Label(new Rect(98, 280, 72, 28), string.Empty, "bt_submitPhoto");

            //图片放大按钮
            GUI.Label(new Rect(180, 85, 57, 37), string.Empty, "bt_zoomIn");
            //图片缩小按钮
            GUI.Label(new Rect(237, 85, 57, 37), string.Empty, "bt_zoomOut");
            #endregion

            //背景上传进度条
            this.uploadProgressPercentage++;
            // Cycles through 0 to 3 as the counter advances. Because the counter starts at -1, the
            // first frame gives 0.
            int guiStyleIndex = (this.uploadProgressPercentage) % 4;
            GUI.contentColor = Color.white;
            #endregion
        }
        // The tooltip is drawn in both modes, so upload and failure messages stay visible whether
        // or not the page is editable.
        this.toolTip.showTip();
    }

    //如果SettingForm.Photo!=null而且SettingForm.ImageFilePath为空则显示photo
    private void drawPhoto()
    {
        // Both branches do the same thing. When the form holds photo bytes, they are decoded into
        // this.photo on every call and stretched into photoPosition. With no bytes, nothing is
        // drawn.
        if (settingForm.Photo != null && string.IsNullOrEmpty(settingForm.ImageFilePath))
        {
            this.photo.LoadImage(settingForm.Photo);

            GUI.DrawTexture(photoPosition, this.photo);
        }
        else if (settingForm.Photo != null)
        {
            this.photo.LoadImage(settingForm.Photo);
            GUI.DrawTexture(photoPosition, this.photo);
        }
    }

    public bool UploadState {
        get { return uploadState; }
        set { uploadState = value; }
    }
    /// <summary>
    /// Leaves upload mode and sets both zoom counters back to 0, so the zoom limits count from the
    /// start again.
    /// </summary>
    public void closed()
    {
        UploadState = false;
        roomInVaryValue = 0;
        roomOutVaryValue = 0;
    }

    /// <summary>
    /// Ends upload mode first, then decodes the reply as UTF-8. Only the exact text "OK" counts as
    /// success: it clears the photo bytes, keeps the clip path and detaches both handlers. Any
    /// other reply shows the failure tooltip with duration argument 5 and leaves the handlers
    /// attached. Exceptions log both the message and completedEvent.Error.
    /// </summary>
    private void OnUploadFileCompletedEventHandler(object sender, UploadFileCompletedEventArgs completedEvent)
    {
        string result = string.Empty;
        try
        {
            uploadState = false;
            result = System.Text.Encoding.UTF8.GetString(completedEvent.Result);
            if (result == "OK")
            {
                settingForm.Reset(false);
                webClient.RemoveEventLister(this.OnChangedHandler, this.OnCompletedEventHandler);
            }
            else
            {
                this.toolTip.ShowMessage("上传失败,请检查网络或联系客服", 5, Color.red);
            }
        }
        catch (Exception ex)
        {
            Common.Log(ex.Message);
            Common.Log(completedEvent.Error);
        }

    }
    /// <summary>
    /// Each progress event puts the page back in upload mode and shows, in the tooltip, UserState
    /// cast to string, bytes sent, total bytes and the percentage.
    /// </summary>
    private void OnUploadProgressEventHandler(object sender, UploadProgressChangedEventArgs uploadEvent)
    {
        try
        {
            uploadState = true;
            uploadProgressPercentage = uploadEvent.ProgressPercentage;
            this.toolTip.ShowMessage(string.Format("{0}    uploaded {1} of {2} bytes. {3} % complete...", (string)uploadEvent.UserState, uploadEvent.BytesSent, uploadEvent.TotalBytesToSend, uploadEvent.ProgressPercentage), 3, Color.red);
        }

        catch (Exception ex)
        {
            Common.Log(ex.Message);
        }
    }

    //检查
    private void ReviseOutFramePosition(Vector2 mousePosition)
    {
        // Clamps a proposed top-left corner so that the whole grid lies within photoPosition, then
        // moves the grid there. The Vector2 is a copied value, so the caller's copy is not
        // changed. For example, with the photo at x 230 and 143.5 wide and a grid 80 wide, x 350
        // gives 430 > 373.5, so x becomes 293.5.
        if (mousePosition.x < photoPosition.x)
        {
            mousePosition.x = photoPosition.x;

        }
        if (mousePosition.x + clipGridPosition.width > photoPosition.x + photoPosition.width)
        {
            mousePosition.x = photoPosition.x + photoPosition.width - clipGridPosition.width;

        }
        if (mousePosition.y < photoPosition.y)
        {
            mousePosition.y = photoPosition.y;
        }
        if (mousePosition.y + clipGridPosition.height > photoPosition.y + photoPosition.height)
        {
            mousePosition.y = photoPosition.y + photoPosition.height - clipGridPosition.height;
        }
        clipGridPosition.x = mousePosition.x;
        clipGridPosition.y = mousePosition.y;
    }

    //更新区域位置
    private void UpdataAllBlockPosition()
    {
        // Rebuilds the four rects that tile the photo around the grid: full-width strips above and
        // below, and left and right pieces at grid height. The right width and bottom height are
        // what remains after the grid, for example 143.5-25-80=38.5 and 150-25-100=25 at the
        // start.
        topBlockPosition.x = photoPosition.x;
        topBlockPosition.y = photoPosition.y;
        topBlockPosition.width = photoPosition.width;
        topBlockPosition.height = clipGridPosition.y - photoPosition.y;

        leftCenterBlockPosition.x = photoPosition.x;
        leftCenterBlockPosition.y = clipGridPosition.y;
        leftCenterBlockPosition.width = clipGridPosition.x - photoPosition.x;
        leftCenterBlockPosition.height = clipGridPosition.height;

        RightCenterBlockPosition.x = clipGridPosition.x + clipGridPosition.width;
        RightCenterBlockPosition.y = clipGridPosition.y;
        RightCenterBlockPosition.width = photoPosition.width - leftCenterBlockPosition.width - clipGridPosition.width;
        RightCenterBlockPosition.height = clipGridPosition.height;

        ButtonBlockPosition.x = photoPosition.x;
        ButtonBlockPosition.y = clipGridPosition.y + clipGridPosition.height;
        ButtonBlockPosition.width = photoPosition.width;
        ButtonBlockPosition.height = photoPosition.height - topBlockPosition.height - leftCenterBlockPosition.height;
    }

}
