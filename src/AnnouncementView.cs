/*
 * Runs two announcement displays. One puts the current entry of the static announcement list into
 * an NGUI label, while the Chang coroutine steps through entries on a fixed fade-in, hold and
 * fade-out cycle. The other, ReBroadcast, plays queued ScrollMsgStruct messages one at a time on a
 * 3D TextMesh banner with enter and exit animations, coloured by type. The list, the queue and the
 * replay counter are static and shared by all instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class AnnouncementView
{
    #region 属性
    private float intervalTime;//间隔时间
    public float IntervalTime
    {
        get { return intervalTime; }
        set { intervalTime = value; }
    }
    #endregion
    
    
    private Rect currectPosition;//当前位置
    private int yMin;
    private int yMax;
    private int VerticalSpeed;
    private float HorizontalSpeed;
    //广播条背景
    private Texture TextureBG;
    //按钮位置
    private Rect btnPosition;
    //广播条位置
    public bool bShowBroadcast = false;//是否显示播放广播
    private Rect BroadcastPosition;
    private Rect BroadcastWordPosition;
    private int currectIndex;//当前显示的索引
    private Color myFontColor;//字体颜色
    private GUISkin myskin;
    private RoomParent Rparent;
    public AnnouncementView(GUISkin myskin)
    {
        //设置皮肤
        this.myskin = myskin;
        //当前显示的索引
        currectIndex = AnnounList.CurrectIndex;
        //当前位置
        currectPosition = new Rect(20, 246, 700, 23);

        yMax = 246;
        yMin = 234;
        // Integer division: 246/10 - 234/10 = 24 - 23 = 1, so the text moves one unit per tick.
        VerticalSpeed = yMax / 10 - yMin / 10;
        //按钮位置
        btnPosition = new Rect(17, 243, 686, 22);

        //显示位置 
        currectIndex = -1;

        //更改为喇叭播报300_35
        BroadcastPosition = new Rect(300, 35, 500, 50);
        BroadcastWordPosition = new Rect(600, 0, 600, 30);

        HorizontalSpeed = 1f;
        intervalTime = 0.08f;
        //字体颜色
        myFontColor = Color.blue;
        // Starts fully transparent; Chang raises the alpha as the text moves in.
        myFontColor.a = 0f;



        BoreadCastBg = GameObject.Find("System_action");
        // The text object is created and materials assigned only when the background exists and a
        // room is set; ReBroadcast dereferences both objects, so it needs this branch to have run.
        if (BoreadCastBg != null && GlobalClass.CurrentRoomInfo != null)
        {
            NewBoreadCast = UnityEngine.Object.Instantiate(Resources.Load("Common/Spare1/System_action_new")) as GameObject;
            NewBoreadCast.active = false;
            // Per-game layout overrides; games not listed keep the positions from the scene.
            if (GlobalClass.CurrentRoomInfo.GameID == 20038400 || GlobalClass.CurrentRoomInfo.GameID == 20000400)
            {
                BoreadCastBg.transform.position = new Vector3(-6.869983f, 21.8f, -35);
            }
            if (GlobalClass.CurrentRoomInfo.GameID == 10101010)
            {
                BoreadCastBg.transform.position = new Vector3(0, 2.56f, -5);
                NewBoreadCast.transform.position = new Vector3(-0.1464682f, 2.544746f, -5);
                NewBoreadCast.GetComponent<TextMesh>().offsetZ = -0.02999999f;
                NewBoreadCast.GetComponent<TextMesh>().characterSize = 0.042f;
            }
            if (GlobalClass.CurrentRoomInfo.GameID == 10000300)
            {
                BoreadCastBg.transform.position = new Vector3(-0.9351109f, 2.019718f, -7.738094f);
                BoreadCastBg.transform.localScale = new Vector3(1.279115f, 1f, 1f);
                NewBoreadCast.transform.position = new Vector3(-0.9971652f, 1.999f, -7.794055f);
                NewBoreadCast.GetComponent<TextMesh>().offsetZ = 0;
                NewBoreadCast.GetComponent<TextMesh>().characterSize = 0.021f;
            }


            BoreadCastBg.renderer.material = Resources.Load("Common/Materials/systemaction") as Material;
        }
    }

    public static AnnouncementLis announList = new AnnouncementLis();
    public static List<ScrollMsgStruct> ScrollMsgList = new List<ScrollMsgStruct>();
    /// <summary>
    /// Static and decremented during playback, so the count is shared across instances and set back
    /// to 3 whenever a message is dequeued.
    /// </summary>
    public static int iBroadcastCount=3;//一个广播要执行几次完整的播放(暂时设定为3)
    public void show(GameObject zouma)
    {
        GUI.contentColor = Color.blue;
        if (announList == null)
        {
            return;
        }
        if (announList.GetCount() > 0)
        {
            //第一次显示广播
            if (currectIndex < 0)
            {
                // currectIndex is -1 after construction; the first call adopts the list's
                // CurrectIndex, and when that is 0 it returns without drawing, so index 0 appears
                // from the next call on.
                currectIndex = announList.CurrectIndex;
                if (currectIndex == 0)
                {
                    return;
                }
            }
           
            GUI.contentColor = myFontColor;
            NGUITools.SetActive(zouma, true);
            // GetAnnounce clamps the index, so a stale index still shows the first or last entry.
            Common.FindChild(zouma, "zouma").GetComponent<UILabel>().text = "【系统广播】 " + announList.GetAnnounce(currectIndex).Message;
           
        }
        GUI.contentColor = Color.blue;
    }
    /// <summary>
    /// 广播条滚动
    /// </summary>
    /// <returns></returns>
    public IEnumerator Chang()
    {
        while (true)
        {

            yield return new WaitForSeconds(0.08f);
            // Every 0.08 s the text moves up one unit from y 246. The midpoint is 234 + 12/2 =
            // 240: above it alpha rises 0.2 per tick (1.0 after five ticks), at 240 the coroutine
            // pauses IntervalTime * 44, 3.52 s by default, and below it alpha falls toward 0.
            if (this.currectIndex > -1)
            {
                currectPosition.y -= VerticalSpeed;
                if (currectPosition.y > yMin + (yMax - yMin) / 2)
                {
                    myFontColor.a += 0.2f;
                }
                else if (currectPosition.y == yMin + (yMax - yMin) / 2)
                {
                    yield return new WaitForSeconds(this.IntervalTime * 44);
                }
                else
                {
                    myFontColor.a = myFontColor.a - 0.2f > 0f ? myFontColor.a - 0.2f : 0f;
                }

                // At y 234 the index wraps to the next entry modulo the list count, the text
                // returns to 246 and turns transparent again.
                if (currectPosition.y <= yMin)
                {
                    currectIndex++;
                    currectIndex %= announList.GetCount();
                    currectPosition.y = yMax;
                    myFontColor.a = 0;
                }
            }

        }
    }
    /// <summary>
    /// 当前显示的索引
    /// </summary>
    public int CurrectIndex
    {
        get { return currectIndex; }
        set
        {
            currectIndex = value;
            // Setting the index also restarts the slide from the bottom position.
            currectPosition.y = (float)yMax;
            
        }
    }
    /// <summary>
    /// 公告类
    /// </summary>
    public AnnouncementLis AnnounList
    {
        get { return announList; }
        // Replaces the static list, so every instance switches to it.
        set { announList = value; }
    }

    private GameObject BoreadCastBg;
    private GameObject NewBoreadCast;
    /// <summary>
    /// 显示广播
    /// </summary>
    public void ShowBroadcast()
    {
    }
    /// <summary>
    /// 广播显示内容
    /// </summary>
    /// <param name="windowID"></param>
    private void BroadcastLable(int windowID)
    {
    }
    public IEnumerator ReBroadcast()
    {
        while (true)
        {
            // WaitForSeconds(0) still yields, so an empty queue is polled about once per frame.
            yield return new WaitForSeconds(0f);
            if (ScrollMsgList.Count > 0)
            {
                Debug.Log("====ReBroadcastReBroadcastReBroadcastReBroadcast===="+ScrollMsgList.Count);
                // i rises while iBroadcastCount falls, so from a count of 3 this pass plays the
                // message twice and exits at count 1 without removing it; the next outer pass
                // plays it once more, reaches 0, resets the count and dequeues it. A type 3
                // message is dequeued after its first play.
                for (int i = 0; i < iBroadcastCount; i++)
                {

                    iBroadcastCount--;
                    BoreadCastBg.renderer.enabled = true;
                    NewBoreadCast.active = true;
                    NewBoreadCast.animation.Play("zoumadeng");
                    NewBoreadCast.GetComponent<TextMesh>().text = ScrollMsgList[0].Msg;
                    // Types 1, 2 and 3 set red, yellow and green; any other type keeps the
                    // material's previous colour.
                    if (ScrollMsgList[0].Type == 1)
                    {
                        NewBoreadCast.GetComponent<Renderer>().material.SetColor("_Color", Color.red);
                    }
                    else if (ScrollMsgList[0].Type == 2)
                    {
                        NewBoreadCast.GetComponent<Renderer>().material.SetColor("_Color", Color.yellow);
                    }
                    else if (ScrollMsgList[0].Type == 3)
                    {
                        NewBoreadCast.GetComponent<Renderer>().material.SetColor("_Color", Color.green);
                    }
                    // Each showing lasts 10 s, then the exit animation gets 2 s before the banner
                    // hides; the gap that follows is 60 s for type 1 and 10 s otherwise.
                    yield return new WaitForSeconds(10f);
                    NewBoreadCast.animation.Play("zoumadeng_1");
                    yield return new WaitForSeconds(2f);
                    NewBoreadCast.active = false;
                    BoreadCastBg.renderer.enabled = false;
                    //如果系统广播还要再跑一次,间隔60秒
                    if (ScrollMsgList[0].Type == 1)
                    {
                        yield return new WaitForSeconds(60f);
                    }
                    else
                    {
                        yield return new WaitForSeconds(10f);
                    }
                    if (iBroadcastCount == 0 || ScrollMsgList[0].Type == 3)
                    {
                        iBroadcastCount = 3;
                        ScrollMsgList.RemoveAt(0);
                        break;
                    }
                }
               
              
              
            }
        }
    }
}
