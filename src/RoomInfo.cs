using System;

/// <summary>
/// Rooms sort by Coin but are equal by RoomID, so two rooms can compare as 0 without being equal.
/// </summary>
public class RoomInfo : IComparable<RoomInfo>
{
    public RoomInfo()
    {
    }
    /// <summary>
    /// 房间名称
    /// </summary>
    public string RoomName { get; set; }
    /// <summary>
    /// 游戏id
    /// </summary>
    public int GameID{get;set;}

    /// <summary>
    /// 房间类型
    /// </summary>
    public int RoomID { get; set; }
    /// <summary>
    /// 房间扣水
    /// </summary>
    public int Coin { get; set; }
    /// <summary>
    /// 允许赢家加入
    /// </summary>
    public bool Yiquan { get; set; }
    /// <summary>
    /// 最大在线人数 对于麻将 4人为1542
    /// 对于对对碰为4人为1545
    /// 对于比赛场，小于32
    /// </summary>
    public int Maxuser { get; set; }
    /// <summary>
    /// 最大在线人数
    /// </summary>
    public int OnlineUser { get; set; }
    /// <summary>
    /// 压金币数量
    /// </summary>
    public int ApplyMoney { get; set; }
    /// <summary>
    /// 该房间IP
    /// </summary>
    public string ServiceIP { get; set; }
    /// <summary>
    /// 该房间端口
    /// </summary>
    public int ServicePort { get; set; }
    /// <summary>
    /// 限制入场金币
    /// </summary>
    public int LimitMoney { get; set; }
    /// <summary>
    /// 别的大厅房间名
    /// </summary>
    public string OtherRoomName { get; set; }

    /// <summary>
    /// 系统抽水（%）
    /// </summary>
    public int Tax { get; set; }

    public bool bMatchRoom { get; set; }

    public string BeginTime { get; set; }

    public string EndTime { get; set; }

    /// <summary>
    /// Ascending by Coin; other must not be null.
    /// </summary>
    public int CompareTo(RoomInfo other)
    {
        if (this.Coin > other.Coin)
        {
            return 1;
        }
        else if (this.Coin == other.Coin)
        {
            return 0;
        }

        return -1;
    }

    /// <summary>
    /// Identity is RoomID only, matching GetHashCode, so List.Contains and dictionary lookups match
    /// rooms by RoomID.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (!(obj is RoomInfo))
        {
            return false;
        }

        RoomInfo ri = obj as RoomInfo;
        return ri.RoomID == this.RoomID;
    }

    public override int GetHashCode()
    {
        return RoomID.GetHashCode();
    }

    /// <summary>
    /// Produces "Coin|Yiquan", for example "100|True"; RoomID is not included.
    /// </summary>
    public override string ToString()
    {
        return Coin.ToString() + "|" + Yiquan.ToString();
    }
}
