using UnityEngine;

/// <summary>
/// 桌位信息
/// </summary>
public class ClientDeskInfo
{
    /// <summary>
    /// Builds an empty desk: DeskID -1, no status, no password, no money limit, and userCount empty
    /// seats.
    /// </summary>
    public ClientDeskInfo(int userCount) : this(-1, 0, 0, 0, userCount) { }
    public ClientDeskInfo(int deskID, byte deskStatus, 
        byte deskPwd, int moneylimi, int userCount)
    {
        this.DeskID = deskID;
        this.deskStatus = deskStatus;
        this.deskPwd = deskPwd;
        this.moneylimi = moneylimi;
        // There is one slot per seat and every slot starts null, so check a seat for null before
        // reading it.
        UserList = new UserInfo[userCount];
    }

    /// <summary>
    /// 储存该桌所有玩家数据
    /// </summary>
    public UserInfo[] UserList;

    /// <summary>
    /// 桌号
    /// </summary>
    public int DeskID;

    /// <summary>
    /// 桌子状态(0,1)1 已经坐满人
    /// </summary>
    public byte deskStatus;

    /// <summary>
    /// 是否有密码房间(0，1)1有密码
    /// </summary>
    public byte deskPwd;

    /// <summary>
    /// 房间有限制金额 0为没有限制
    /// </summary>
    public int moneylimi;
    /// <summary>
    /// 是否鬼滨
    /// </summary>
    public bool guiBin;
        /// <summary>
    /// 是否加倍
    /// </summary>
    public bool bJiabei;
    /// <summary>
    /// 已坐人数
    /// </summary>
    public int userCount;
}
