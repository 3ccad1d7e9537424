using UnityEngine;

/// <summary>
/// Right-click menu on the other players' seats at the table. UIwindows sets IsEnter while the
/// mouse is over a seat ("Player_1" right, "Player_2" opposite, "Player_3" left); a right click
/// there opens the menu at the mouse, with 加为好友 for a player who is not yet a friend.
/// </summary>
public class ShowRightItems
{
    public bool IsEnter = false;
    private Main main;
    private bool showMenu = false;
    private UserInfo selectedUser;
    private Rect menuRect = new Rect(0, 0, 100, 70);

    public ShowRightItems(Main main)
    {
        this.main = main;
    }

    public void ShowRightClickItem()
    {
        Event e = Event.current;
        if (IsEnter && e.type == EventType.MouseDown && e.button == 1)
        {
            selectedUser = GetSeatUser(main.MouserEnterObjName);
            if (selectedUser != null && selectedUser.UserID != -1)
            {
                menuRect.x = e.mousePosition.x;
                menuRect.y = e.mousePosition.y;
                showMenu = true;
            }
        }
        if (!showMenu)
        {
            return;
        }
        menuRect = GUI.Window(22, menuRect, RightMenu, string.Empty);
    }

    void RightMenu(int id)
    {
        bool isFriend = GlobalClass.MyFriendList.Exists(item => item.userId == selectedUser.UserID);
        if (!isFriend && GUI.Button(new Rect(8, 8, 84, 24), "加为好友"))
        {
            MessageStruct.AddFriend addFriend = new MessageStruct.AddFriend();
            addFriend.friendid = selectedUser.UserID;
            new SmartFox().SendData<MessageStruct.AddFriend>(addFriend, 200, 401);
            showMenu = false;
        }
        if (GUI.Button(new Rect(8, 38, 84, 24), "关闭"))
        {
            showMenu = false;
        }
    }

    private UserInfo GetSeatUser(string seatName)
    {
        switch (seatName)
        {
            case "Player_1":
                return main.RightPlayer;
            case "Player_2":
                return main.DmPlayer;
            case "Player_3":
                return main.LeftPlayer;
        }
        return null;
    }
}
