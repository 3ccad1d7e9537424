/*
 * Must be called from an OnGUI pass. ShowRank draws nothing until main.bShowRank is set, then
 * opens window 21 and stores the returned rect, so a move made through GUI.DragWindow carries over
 * to the next frame. RankWindow reads GlobalClass again on every frame, and its close button
 * clears the flag.
 */
using UnityEngine;

/// <summary>
/// 比赛排名窗口 at a match table: while Main.bShowRank is set it shows the room's match ranking
/// (GlobalClass.RoomMatchRank, at most 20) and the player's own place. 关闭 hides it and the Match
/// panel.
/// </summary>
public class GameRank
{
    private Main main;
    private GUISkin skin;
    /// <summary>
    /// The window is centred for the screen size at construction time. On a 1280x720 screen it
    /// starts at (480, 150), and a later resolution change does not re-centre it.
    /// </summary>
    private Rect RankRect = new Rect(Screen.width / 2 - 160, Screen.height / 2 - 210, 320, 420);
    private Vector2 scrollPosition = Vector2.zero;

    public GameRank(Main main, GUISkin skin)
    {
        this.main = main;
        this.skin = skin;
    }

    public void ShowRank()
    {
        if (!main.bShowRank)
        {
            return;
        }
        RankRect = GUI.Window(21, RankRect, RankWindow, string.Empty, skin.GetStyle("window"));
    }

    void RankWindow(int id)
    {
        GUI.Label(new Rect(20, 10, 280, 25), "比赛排行");
        // Level 3 with WinMoney 1500 reads 第3名 (1500), while Level 0 means there is no placing
        // yet.
        string myRank = GlobalClass.Level == 0 ? "暂无排名" : "第" + GlobalClass.Level + "名 (" + GlobalClass.WinMoney + ")";
        GUI.Label(new Rect(20, 35, 280, 25), "我的排名：" + myRank + "  参赛局数：" + GlobalClass.MatchCount);

        // Rows are 25 px apart, so 20 rows need 500 px of content and scroll inside the 300 px
        // view, while 12 rows fit exactly.
        int count = Mathf.Min(GlobalClass.RoomMatchRank.Count, 20);
        scrollPosition = GUI.BeginScrollView(new Rect(10, 65, 300, 300), scrollPosition, new Rect(0, 0, 280, count * 25));
        for (int i = 0; i < count; i++)
        {
            MessageStruct.MatchRank rank = GlobalClass.RoomMatchRank[i];
            GUI.Label(new Rect(5, i * 25, 30, 22), (i + 1).ToString());
            GUI.Label(new Rect(40, i * 25, 140, 22), rank.nickName);
            GUI.Label(new Rect(185, i * 25, 90, 22), rank.WinMoney.ToString("N0"));
        }
        GUI.EndScrollView();

        if (GUI.Button(new Rect(125, 380, 70, 28), "关闭"))
        {
            main.bShowRank = false;
            NGUITools.SetActive(main.Match, false);
            NGUITools.SetActive(main.Match_BG, false);
        }
        GUI.DragWindow();
    }
}
