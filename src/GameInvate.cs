using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏邀请窗体 at the table: lists the players in the room who sit at no desk, and 邀请 asks the
/// server to invite one of them to this desk (GET_INVITE_GAME). The invited player gets
/// ReceiveInvate with the desk and the inviter's account, in the same record layout.
/// </summary>
public class GameInvate
{
    public bool ShowAskWindow = false;
    private Main main;
    private GUISkin skin;
    private Rect InvateRect = new Rect(Screen.width / 2 - 150, Screen.height / 2 - 160, 300, 320);
    private Vector2 scrollPosition = Vector2.zero;

    public GameInvate(Main main, GUISkin skin)
    {
        this.main = main;
        this.skin = skin;
    }

    /// <summary>
    /// The invite button opens the window, or closes it when it is open.
    /// </summary>
    public void Invate()
    {
        ShowAskWindow = ShowAskWindow ? false : true;
    }

    public void ShowInvateWindow()
    {
        if (!ShowAskWindow)
        {
            return;
        }
        UICommon.WindowAbs(ref InvateRect);
        InvateRect = GUI.Window(19, InvateRect, InvateWindow, string.Empty, skin.GetStyle("window"));
    }

    void InvateWindow(int id)
    {
        List<UserInfo> idleUsers = GlobalClass.RoomUsersList.FindAll(
            item => item.DeskNumber == -1 && item.UserID != GlobalClass.CurrentPlayer.UserID);

        GUI.Label(new Rect(20, 10, 260, 25), "邀请玩家");
        if (idleUsers.Count == 0)
        {
            GUI.Label(new Rect(20, 45, 260, 25), "房间里没有空闲的玩家");
        }
        scrollPosition = GUI.BeginScrollView(new Rect(10, 40, 280, 230), scrollPosition, new Rect(0, 0, 260, idleUsers.Count * 30));
        for (int i = 0; i < idleUsers.Count; i++)
        {
            if (GUI.Button(new Rect(5, i * 30, 250, 25), "邀请 " + idleUsers[i].NickName))
            {
                SendInvate(idleUsers[i]);
            }
        }
        GUI.EndScrollView();

        if (GUI.Button(new Rect(115, 280, 70, 28), "关闭"))
        {
            ShowAskWindow = false;
        }
        GUI.DragWindow();
    }

    private void SendInvate(UserInfo user)
    {
        MessageStruct.InvitePlayerGameWithMeResult invate = new MessageStruct.InvitePlayerGameWithMeResult();
        invate.deskIndex = GlobalClass.CurrentPlayer.DeskNumber;
        invate.loginName = user.Account;
        main.SendData<MessageStruct.InvitePlayerGameWithMeResult>(invate,
            (int)MessageID.MainID.MSG_MAIN_HALL,
            (int)MessageID.AssistantID.GET_INVITE_GAME);
        Common.Log("邀请玩家：" + user.Account + "__桌子ID:" + invate.deskIndex);
    }
}
