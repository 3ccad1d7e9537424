/*
 * Fills the player profile widgets of a CommonParent from GlobalClass.CurrentPlayer and draws a
 * few immediate-mode GUI pieces, through a lazily created shared instance. ShowMyInfo writes NGUI
 * labels and sprites for name, money, win record, VIP badge and level, and wires a click handler
 * that shows queued presents one at a time. For VIP players it also calls GUI.Label and reads
 * Event.current, and ShowPublicElement draws only with GUI calls, so both are meant to run inside
 * OnGUI. WindowAbs nudges a window rectangle back toward the screen by a fixed step.
 */
using UnityEngine;

public class UICommon{

    private static volatile UICommon _default;
    private int TimeIndex;

    private static object lockob = new object();
    public static UICommon Default
    {
        get
        {
            // The outer null check skips locking once the instance exists; the second check inside
            // the lock stops two threads that both saw null from each creating one.
            if (_default == null)
            {
                lock (lockob)
                {
                    if (_default == null)
                    {
                        _default = new UICommon();

                    }
                }
            }
            return _default;
        }
    }

    /// <summary>
    /// 显示个人信息.
    /// </summary>
    /// <param name='transform'>
    /// Transform.
    /// </param>
    public void ShowMyInfo(CommonParent transform)
    {
        // Filled by reference through Common.GetExperienceLevelHelp below; nextlevel feeds the
        // experience label.
        int mylevel = 0;
        int nextlevel = 0;

    //================个人基本信息====
        int zongjushu = GlobalClass.CurrentPlayer.WinCount + GlobalClass.CurrentPlayer.MidCount + GlobalClass.CurrentPlayer.LoseCount;

        int shenglv = 0;

        // Win rate in whole percent, truncated: 3 wins out of 6 games gives 50, 2 of 3 gives 66;
        // no games gives 0 and avoids dividing by zero.
        if (zongjushu == 0)
        {
            shenglv = 0;
        }
        else
        {
            shenglv = (int)((float)GlobalClass.CurrentPlayer.WinCount / (float)zongjushu * 100);
        }
        string shenqibi = GlobalClass.CurrentPlayer.ShenqiBi.ToString();

        // Always shows a decimal part: 12 becomes 12.0, while 12.5 is left as it is.
        shenqibi = shenqibi.IndexOf('.') != -1 ? shenqibi : shenqibi.Insert(shenqibi.Length, ".0");



        transform.nickname.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.NickName;

        // N0 gives group separators and no decimals, e.g. 1234567 becomes 1,234,567 in an English
        // culture.
        transform.money.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.WalletMoney.ToString("N0");

        // blevel acts as a one-shot guard shared by the head sprite and the level sprite. The head
        // step leaves it set while the profile panel is active, so the level step below still runs
        // and clears it; later calls skip both sprite updates until something sets it back to true.
        if (GlobalClass.CurrentPlayer.Sex && transform.blevel)
        {
            transform.myinfo_head.GetComponent<UISprite>().spriteName = "Nan";
            transform.blevel = transform.MyPlayInfo.activeInHierarchy;
        }
        if (!GlobalClass.CurrentPlayer.Sex && transform.blevel)
        {
            transform.myinfo_head.GetComponent<UISprite>().spriteName = "Nv";
            transform.blevel = transform.MyPlayInfo.activeInHierarchy;
        }

        // The detailed panel fields are refreshed only while MyPlayInfo is active in the
        // hierarchy.
        if (transform.MyPlayInfo.activeInHierarchy)
        {

            transform.jinbi_count.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.WalletMoney.ToString("N0");
            transform.shenqibi_count.GetComponent<UILabel>().text = shenqibi;
            transform.jiangquan_count.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.JiangJuan.ToString("N0");
            transform.MyuserNIckname.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.NickName;
            transform.MyuserAccount.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.Account;

            // Any positive IsVIP shows the badge and turns the names red; only 1, 2 and 3 pick a
            // sprite and size, so another positive value keeps whatever sprite it had.
            if (GlobalClass.CurrentPlayer.IsVIP>0)
            {
                transform.MyuserNIckname.GetComponent<UILabel>().color = Color.red;

                NGUITools.SetActive(transform.vip_icon, true);
                transform.nickname.GetComponent<UILabel>().color = Color.red;

                if (GlobalClass.CurrentPlayer.IsVIP == 1)
                {
                    transform.vip_icon.GetComponent<UISprite>().spriteName = "Blue";
                    transform.vip_icon.GetComponent<UISprite>().SetDimensions(32, 24);
                }
                if (GlobalClass.CurrentPlayer.IsVIP == 2)
                {
                    transform.vip_icon.GetComponent<UISprite>().spriteName = "red";
                    transform.vip_icon.GetComponent<UISprite>().SetDimensions(32, 24);

                }
                if (GlobalClass.CurrentPlayer.IsVIP == 3)
                {
                    transform.vip_icon.GetComponent<UISprite>().spriteName = "Huang-Guan";
                    transform.vip_icon.GetComponent<UISprite>().SetDimensions(40, 26);
                }

            }
            else
            {
                NGUITools.SetActive(transform.vip_icon,false);

            }
            


             if (GlobalClass.CurrentPlayer.IsVIP>0)
            {
                // VipEndTime goes through Convert.ToDateTime and prints as year.month.day with
                // dots.
                transform.Myvip_endtime.GetComponent<UILabel>().text = System.Convert.ToDateTime(GlobalClass.CurrentPlayer.VipEndTime).ToString("yyyy.MM.dd").ToString();
                 
            }
            else
            {
                transform.Myvip_endtime.GetComponent<UILabel>().text = string.Empty;

            }
           

            // Each test calls GetExperienceLevelHelp again with the same arguments and compares
            // the returned level name, level one through ten, to pick sprites L1 to L10; the call
            // comes before the blevel check, so it runs all ten times even after a match, and the
            // first match clears blevel so no later branch changes the sprite.
            if (Common.GetExperienceLevelHelp(20038400, GlobalClass.CurrentPlayer.Experience, ref mylevel, ref nextlevel).Equals("一级")&&transform.blevel)
            {
                Debug.Log("=======Common.GetExperienceLevelHelp");
                transform.level_lable.GetComponent<UISprite>().spriteName = "L1";
                transform.blevel = false;

            }
            if (Common.GetExperienceLevelHelp(20038400, GlobalClass.CurrentPlayer.Experience, ref mylevel, ref nextlevel).Equals("二级")&&transform.blevel)
            {
                Debug.Log("=======Common.GetExperienceLevelHelp");
                transform.level_lable.GetComponent<UISprite>().spriteName = "L2";
                transform.blevel = false;
            }
            if (Common.GetExperienceLevelHelp(20038400, GlobalClass.CurrentPlayer.Experience, ref mylevel, ref nextlevel).Equals("三级")&&transform.blevel)
            {
                Debug.Log("=======Common.GetExperienceLevelHelp");
                transform.level_lable.GetComponent<UISprite>().spriteName = "L3";
                transform.blevel = false;

            }
            if (Common.GetExperienceLevelHelp(20038400, GlobalClass.CurrentPlayer.Experience, ref mylevel, ref nextlevel).Equals("四级")&&transform.blevel)
            {
                Debug.Log("=======Common.GetExperienceLevelHelp");
                transform.level_lable.GetComponent<UISprite>().spriteName = "L4";
                transform.blevel = false;
            }
            if (Common.GetExperienceLevelHelp(20038400, GlobalClass.CurrentPlayer.Experience, ref mylevel, ref nextlevel).Equals("五级")&&transform.blevel)
            {
                Debug.Log("=======Common.GetExperienceLevelHelp");
                transform.level_lable.GetComponent<UISprite>().spriteName = "L5";
                transform.blevel = false;
            }
            if (Common.GetExperienceLevelHelp(20038400, GlobalClass.CurrentPlayer.Experience, ref mylevel, ref nextlevel).Equals("六级")&&transform.blevel)
            {
                Debug.Log("=======Common.GetExperienceLevelHelp");
                transform.level_lable.GetComponent<UISprite>().spriteName = "L6";
                transform.blevel = false;

            }
            if (Common.GetExperienceLevelHelp(20038400, GlobalClass.CurrentPlayer.Experience, ref mylevel, ref nextlevel).Equals("七级")&&transform.blevel)
            {
                Debug.Log("=======Common.GetExperienceLevelHelp");
                transform.level_lable.GetComponent<UISprite>().spriteName = "L7";
                transform.blevel = false;

            }
            if (Common.GetExperienceLevelHelp(20038400, GlobalClass.CurrentPlayer.Experience, ref mylevel, ref nextlevel).Equals("八级")&&transform.blevel)
            {
                Debug.Log("=======Common.GetExperienceLevelHelp");
                transform.level_lable.GetComponent<UISprite>().spriteName = "L8";
                transform.blevel = false;
            }
            if (Common.GetExperienceLevelHelp(20038400, GlobalClass.CurrentPlayer.Experience, ref mylevel, ref nextlevel).Equals("九级")&&transform.blevel)
            {
                Debug.Log("=======Common.GetExperienceLevelHelp");
                transform.level_lable.GetComponent<UISprite>().spriteName = "L9";
                transform.blevel = false;
            }
            if (Common.GetExperienceLevelHelp(20038400, GlobalClass.CurrentPlayer.Experience, ref mylevel, ref nextlevel).Equals("十级")&&transform.blevel)
            {
                Debug.Log("=======Common.GetExperienceLevelHelp");
                transform.level_lable.GetComponent<UISprite>().spriteName = "L10";
                transform.blevel = false;
            }
            // NGUI colour markup shows the experience number in colour [e5d200] up to [-], then
            // the nextlevel value, e.g. (120/300).
            transform.Mydengji_Lable.GetComponent<UILabel>().text = "([e5d200]" + GlobalClass.CurrentPlayer.Experience + "[-]/" + nextlevel + ")";
            // The win, draw and loss counts shown here are the same three summed for the win rate
            // above.
            transform.sheng_lable.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.WinCount.ToString();
            transform.ping_lable.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.MidCount.ToString();
            transform.fu_lable.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.LoseCount.ToString();
            transform.shenglv_lable.GetComponent<UILabel>().text = shenglv.ToString() + "%";
            transform.qiangtui_lable.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.EscapeCount.ToString();


        } 
       
        //===========================用户头像背景

        string image_background;
        // Only VIP players reach Event.current, which Unity sets only while GUI events are
        // processed, so this path needs to run inside OnGUI.
        if (GlobalClass.CurrentPlayer.IsVIP > 0)
        {
            if (GlobalClass.CurrentPlayer.IsVIP == 1)
            {
                image_background = "lanzuan";
            }
            else if (GlobalClass.CurrentPlayer.IsVIP == 2)
            {
                image_background = "hongzuan";
            }
            else
            {
                image_background = "huangguan";
            }
            Vector2 point = Event.current.mousePosition;
            // Hovering the fixed 16 by 17 pixel area at x 807 to 822 and y 84 to 100 draws a
            // tooltip with the VIP end date.
            if (point.x >= 807 && point.x <= 822 && (point.y >= 84 && point.y <= 100))
            {
                GUI.Label(new Rect(802, 66,181,18),string.Empty, "vip_Mouse_over");
                GUI.Label(new Rect(893, 66,63, 14), System.Convert.ToDateTime(GlobalClass.CurrentPlayer.VipEndTime).ToString("yyyy.MM.dd"), SetGUIStyle.SetFontStyle(12, Color.black, FontStyle.Normal));
            }
            GUI.contentColor = Color.red;
        }

        if (!GlobalClass.IsCircleBaoMing)
        {
        }

        GUI.contentColor = Color.white;
        if (!GlobalClass.IsCircleBaoMing)
        {

            // The present icon animates while any presents are queued.
            if (transform.Present.Count > 0)
            {
                transform.liwu.animation.Play();
            }

            // Assigning onClick replaces the previous handler, so repeated ShowMyInfo calls do not
            // stack handlers.
            UIEventListener.Get(transform.liwu).onClick = delegate(GameObject ob)
            {
                // Each click shows the oldest queued present, Present[0], then removes it, so
                // presents appear in arrival order, one per click; an empty queue makes the click
                // do nothing.
                if (transform.Present.Count <= 0)
                {
                    return;
                }

                transform.liwu.animation.Stop();
                NGUITools.SetActive(transform.Tip2, true);
                transform.Tip2.animation.Play("creatRoom");
                transform.Tip2.GetComponent<UIPanel>().Refresh();
                transform.bliwu = false;
                transform.Tip2_content.GetComponent<UILabel>().text = "【" + transform.Present[0].nickName + "】：赠送给您【" + transform.Present[0].propName + "】道具,如未收到，请重新登录";

                // Confirm and close both only play the closing animation; the panel is not
                // deactivated here.
                UIEventListener.Get(transform.Tip2_confirm).onClick = (go) =>
                {
                    Debug.Log("=========UIEventListener2=====11=====");
                    transform.Tip2.animation.Play("creatRoom1");

                };

                UIEventListener.Get(transform.TIp2_close).onClick = (go) =>
                {
                    Debug.Log("=========UIEventListener2=======22===");
                    transform.Tip2.animation.Play("creatRoom1");
                };
                transform.Present.RemoveAt(0);
            };
        }
        


        GUI.contentColor = Color.yellow;
        GUI.contentColor = Color.white;

        transform.shenqibi.GetComponent<UILabel>().text = shenqibi;

        // Same VIP badge rules as the panel badge above, applied to the VIP widget outside the
        // detail panel.
        if (GlobalClass.CurrentPlayer.IsVIP > 0)
        {
            NGUITools.SetActive(transform.VIP, true);
            transform.nickname.GetComponent<UILabel>().color = Color.red;

            if (GlobalClass.CurrentPlayer.IsVIP == 1)
            {
                transform.VIP.GetComponent<UISprite>().spriteName = "Blue";
                transform.VIP.GetComponent<UISprite>().SetDimensions(32, 24);
            }
            if (GlobalClass.CurrentPlayer.IsVIP == 2)
            {
                transform.VIP.GetComponent<UISprite>().spriteName = "red";
                transform.VIP.GetComponent<UISprite>().SetDimensions(32, 24);

            }
            if (GlobalClass.CurrentPlayer.IsVIP == 3)
            {
                transform.VIP.GetComponent<UISprite>().spriteName = "Huang-Guan";
                transform.VIP.GetComponent<UISprite>().SetDimensions(40, 26);
            }

        }
           
        string str = string.Empty;
        for (int i = 0; i < shenqibi.Length + 1; i++)
        {
            str += "_";
        }

         str = string.Empty;
        for (int i = 0; i < GlobalClass.CurrentPlayer.JiangJuan.ToString("N0").Length + 1; i++)
        {
            str += "_";
        }
    }

    /// <summary>
    /// Shows the online player count only in the GameSelect and RoomSelect hall states; GUI.Label
    /// makes this an OnGUI-only call.
    /// </summary>
    public void ShowPublicElement()
    {
        //======================判断两个页面显示房间总人数
        if (GlobalClass.CurrentHallState == CurrentState.GameSelect || GlobalClass.CurrentHallState == CurrentState.RoomSelect)
        {
            GUI.Label(new Rect(10, 197, 181, 36), string.Empty, "zaixianrenshu");
            GUI.Label(new Rect(105, 205, 70, 25), GlobalClass.HallInfo.onlinePlayers.ToString(), SetGUIStyle.SetFontStyle(18, Color.white, FontStyle.Bold, TextAnchor.UpperRight));

            if (GlobalClass.CurrentHallState == CurrentState.GameSelect)
            {
              
            }
        }
        
    }
    /// <summary>
    /// Moves the rectangle at most 10 pixels per axis per call, so repeated calls pull a window
    /// back on screen gradually: with Screen.width 1024 and width 300, x 730 becomes 720, and x -25
    /// goes to -15, -5, then 5 over three calls.
    /// </summary>
    public static void WindowAbs(ref Rect rect)
    {
        //===============================弹出窗口区域
        if (rect.x < 0)
        {
            rect.x += 10;
        }
        else if (rect.x > Screen.width - rect.width)
        {
            rect.x -= 10;
        }
        if (rect.y < 0)
        {
            rect.y += 10;
        }
        else if (rect.y > Screen.height - rect.height)
        {
            rect.y -= 10;
        }
    }
}
