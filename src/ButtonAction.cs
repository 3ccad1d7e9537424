/*
 * Turns a textured mesh into a mouse button: Unity's OnMouse messages switch the ButtonRender
 * texture column to show normal, hover, pressed and clicked states, and each change calls an
 * optional BtnEvents delegate. Awake must run first, since it finds the ButtonRender, adds a
 * MeshCollider so mouse messages can arrive, and caches the enabled cameras by name. On release, a
 * raycast from the camera the current scene uses decides whether OnClicked fires.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonAction : MonoBehaviour
{
    private ButtonRender Br;
    /// <summary>
    /// Keyed by camera name; when two cameras share a name, only the first found in Awake is kept.
    /// </summary>
    private Dictionary<string, Camera> Cameras = new Dictionary<string, Camera>(); 
    public BtnEvents OnInit;
    public BtnEvents OnClicking;
    public BtnEvents OnClicked;
    public BtnEvents OnMouseEntered;
    public BtnEvents OnMouseExited;
    public AudioClip ClickingAudio;

    public delegate void BtnEvents();

    void Awake()
    {
        // Without a ButtonRender, Br stays null and the mouse handlers below throw on first use.
        if (this.gameObject == null || this.GetComponent<ButtonRender>() == null)
            return ;
        
        Br = this.GetComponent<ButtonRender>();

        // Unity sends OnMouseEnter, OnMouseDown and the rest only to objects with a collider, so
        // one is added when missing.
        if (this.gameObject.GetComponent<MeshCollider>() == null)
            this.gameObject.AddComponent<MeshCollider>();

        foreach (Camera camera in Camera.allCameras)
        {
            if(!Cameras.ContainsKey(camera.name))
            Cameras.Add(camera.name, camera);
        }
    }

    void Start ()
    {
      
    }

    /// <summary>
    /// 鼠标进入时
    /// </summary>
    void OnMouseEnter()
    {
        // Column x offsets step by 1/4: 0 normal, 0.25 hover, 0.5 pressed, 0.75 clicked, always on
        // the row ButtonRender has set.
        Br.RenderBtn(new Vector2((float)1 / 4, Br.OffsetY));
        if (OnMouseEntered != null)
        {
            OnMouseEntered();
        }
    }
    /// <summary>
    /// 鼠标离开时
    /// </summary>
    void OnMouseExit()
    {
        Br.RenderBtn(new Vector2((float)0 , Br.OffsetY));
        if (OnMouseExited != null)
        {
            OnMouseExited();
        }
    }

    /// <summary>
    /// 鼠标按下时
    /// </summary>
    void OnMouseDown()
    {
        Br.RenderBtn(new Vector2(2 * (float)1 / 4, Br.OffsetY));

        if (OnClicking != null)
        {
            OnClicking();
        }
    }

    /// <summary>
    /// 鼠标松开时
    /// </summary>
    void OnMouseUp()
    {
        // Unity calls OnMouseUp even when the pointer has left the object, so a fresh raycast
        // checks that the hit collider's object name matches this one before OnClicked fires; any
        // object with the same name also matches.
        string objectname =  this.gameObject.name;

        Ray cameray = Camera.main.ScreenPointToRay(Input.mousePosition);

        RaycastHit mouseHitInfo = new RaycastHit();

        if(Application.loadedLevelName == "DdzMain")
        {
            //主摄象机上射线检测鼠标点下位置
            if (Physics.Raycast(cameray, out mouseHitInfo) && mouseHitInfo.collider.gameObject.name == objectname)
            {
                Br.RenderBtn(new Vector2(3 * (float)1 / 4, Br.OffsetY));
                if (OnClicked != null)
                {
                    OnClicked();
                }
                return;
            }
        }
        else if (Application.loadedLevelName == "HongShiYanBianMain")
        {
            //主摄象机上射线检测鼠标点下位置
            if (Physics.Raycast(cameray, out mouseHitInfo) && mouseHitInfo.collider.gameObject.name == objectname)
            {
                // In this scene and the next, the click fires without changing the texture.
                if (OnClicked != null)
                {
                    OnClicked();
                }
                return;
            }
        }
        else if (Application.loadedLevelName == "JiLinHongShiMain")
        {
            //主摄象机上射线检测鼠标点下位置
            if (Physics.Raycast(cameray, out mouseHitInfo) && mouseHitInfo.collider.gameObject.name == objectname)
            {
                if (OnClicked != null)
                {
                    OnClicked();
                }
                return;
            }
        }
        else if (Application.loadedLevelName == "DZPKMain")
        {
            //主摄象机上射线检测鼠标点下位置
            if (Physics.Raycast(cameray, out mouseHitInfo) && mouseHitInfo.collider.gameObject.name == objectname)
            {
                Br.RenderBtn(new Vector2(3 * (float)1 / 4, Br.OffsetY));
                if (OnClicked != null)
                {
                    OnClicked();
                }
                return;
            }
        }

        else if (Application.loadedLevelName.ToLower().Equals("ybmjmain") || Application.loadedLevelName.ToLower().Equals("dzmjmain"))
        {
            // Both cameras must have been enabled and cached in Awake, or these lookups throw
            // KeyNotFoundException; each ray is tested separately, so a hit through both fires
            // OnClicked twice.
            Ray cameray1 = Cameras["Second Camera1"].ScreenPointToRay(Input.mousePosition);
            Ray cameray2 = Cameras["Second Camera2"].ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(cameray1, out mouseHitInfo) && mouseHitInfo.collider.gameObject.name == objectname)
            {
                Br.RenderBtn(new Vector2(3 * (float)1 / 4, Br.OffsetY));
                if (OnClicked != null)
                {
                    OnClicked();
                }
            }

            if (Physics.Raycast(cameray2, out mouseHitInfo) && mouseHitInfo.collider.gameObject.name == objectname)
            {
                Br.RenderBtn(new Vector2(3 * (float)1 / 4, Br.OffsetY));
                if (OnClicked != null)
                {
                    OnClicked();
                }
            }
        }
        
    }
}
