using System;
using UnityEngine;

/// <summary>
/// 用户属性类
/// </summary>
public class UserInfo : IEquatable<UserInfo>, ICloneable
{
    /// <summary>
    /// Default user: DeskIndex and DeskDirection are both -1, cast to their enums.
    /// </summary>
    public UserInfo() : this(-1) { }

    /// <summary>
    /// Only the direction is given; DeskIndex is set to -1.
    /// </summary>
    public UserInfo(int deskDirection) : this(-1, deskDirection) { }


    /// <summary>
    /// 根据已有对象构造新对象
    /// </summary>
    /// <param name="user"></param>
    public UserInfo(UserInfo user)
    {
        // Copies every field, including references, so Photo, Head and FigureImg point to the same
        // textures. Add new fields to this list.
        this.UserID = user.UserID;
        this.DeskIndex = user.DeskIndex;
        this.DeskDirection = user.DeskDirection;
        this.IsReady = user.IsReady;
        this.Account = user.Account;
        this.NickName = user.NickName;
        this.WalletMoney = user.WalletMoney;
        this.Photo = user.Photo;
        this.Head = user.Head;
        this.Eswn = user.Eswn;
        this.ShenqiBi = user.ShenqiBi;
        this.JiangJuan = user.JiangJuan;
        this.NotReadmsgCount = user.NotReadmsgCount;
        this.IsVIP = user.IsVIP;
        this.Sex = user.Sex;
        this.Messagecount = user.Messagecount;
        this.Gift = user.Gift;
        this.DeskNumber = user.DeskNumber;
        this.IsGaming = user.IsGaming;
        this.ChouMa = user.ChouMa;
        this.Pwd = user.Pwd;
        this.Deathpos = user.Deathpos;
        this.Authcode = user.Authcode;
        this.UserState = user.UserState;
        this.LogoName = user.LogoName;
        this.VipEndTime = user.VipEndTime;
        this.HasSelectedRole = user.HasSelectedRole;
        this.CanNotGive = user.CanNotGive;
        this.WinCount = user.WinCount;
        this.MidCount = user.MidCount;
        this.EscapeCount = user.EscapeCount;
        this.LoseCount = user.LoseCount;
        this.Experience = user.Experience;
        this.FigureImg = user.FigureImg;
        this.fenxiangcount = user.fenxiangcount;
        this.weixincount = user.weixincount;
    }

    public UserInfo(int deskIndex, int deskDirection)
    {
        UserID = -1;
        // The ints are cast straight to the enums, and values outside them are stored without a
        // check.
        DeskIndex = (DeskPosition)deskIndex;
        DeskDirection = (DeskDircetion)deskDirection;
        IsReady = false;
        Account = string.Empty;
        NickName = string.Empty;
        WalletMoney = 0; ;
        Photo = null;
        Head = null;
        Eswn = ESWN.east;
        ShenqiBi = 0.0f;
        JiangJuan = 0;
        NotReadmsgCount = 0;
        IsVIP = -1;
        Sex = true;
        Messagecount = 0;
        Gift = 0;
        DeskNumber = -1;
        IsGaming = false;
        ChouMa = 0;
        Pwd = string.Empty;
        Deathpos = 17;
        Authcode = string.Empty;
        UserState = PlayerState.USER_NO_STATE;
        LogoName = string.Empty;
        VipEndTime = string.Empty;
        HasSelectedRole = false;
        // WinCount, MidCount, EscapeCount, LoseCount, Experience, FigureImg and the share counters
        // keep their defaults of 0 or null.
        CanNotGive = false; 
    }

    #region 接口成员
    /// <summary>
    /// 克隆实现仅克隆基础类型数据
    /// </summary>
    /// <returns></returns>
    public object Clone()
    {
        // Shallow copy: strings and textures are shared with the original, so editing a Texture
        // shows up in both objects.
        return this.MemberwiseClone();
    }

    public bool Equals(UserInfo other)
    {
        // Identity is UserID only, so two default users (both -1) are equal; other must not be
        // null.
        return UserID == other.UserID;
    }
    #endregion

    #region 数据成员
    /// <summary>
    /// 玩家id
    /// </summary>
    public int UserID;

    /// <summary>
    /// 桌位索引
    /// </summary>
    public DeskPosition DeskIndex;

    /// <summary>
    /// 玩家账号
    /// </summary>
    public string Account;

    /// <summary>
    /// 玩家昵称
    /// </summary>
    public string NickName;

    /// <summary>
    /// 接收的未读信件数量
    /// </summary>
    public int NotReadmsgCount;

    /// <summary>
    /// 玩家图像
    /// </summary>
    public Texture Photo;

    /// <summary>
    /// 玩家头像
    /// </summary>
    public Texture2D Head;

    /// <summary>
    /// logo包中图片命名
    /// </summary>
    public string LogoName;

    /// <summary>
    /// 玩家携带金额
    /// </summary>
    public int WalletMoney;

    /// <summary>
    /// 玩家神器比
    /// </summary>
    public float ShenqiBi;
    /// <summary>
    /// 玩家奖券
    /// </summary>
    public int JiangJuan;

    /// <summary>
    /// 是否准备
    /// </summary>
    public bool IsReady;

    /// <summary>
    /// 桌位方向
    /// </summary>
    public DeskDircetion DeskDirection;

    /// <summary>
    /// 东南西北
    /// </summary>
    public ESWN Eswn;

    /// <summary>
    /// 是否是VIP
    /// </summary>
    public int IsVIP;

    /// <summary>
    /// 性别 true备 false女
    /// </summary>
    public bool Sex;

    /// <summary>
    /// 胜场
    /// </summary>
    public int WinCount;

    /// <summary>
    /// 和场
    /// </summary>
    public int MidCount;

    /// <summary>
    /// 逃局
    /// </summary>
    public int EscapeCount;

    /// <summary>
    /// 败场
    /// </summary>
    public int LoseCount;

    /// <summary>
    /// 经验
    /// </summary>
    public int Experience;

    /// <summary>
    /// 用于填充性别头像
    /// </summary>
    public int Messagecount;

    /// <summary>
    /// 用于填充奖券头像
    /// </summary>
    public int Gift;

    /// <summary>
    /// 桌号
    /// </summary>
    public int DeskNumber;

    /// <summary>
    /// 是否正在游戏中
    /// </summary>
    public bool IsGaming;

    /// <summary>
    /// 玩家筹码
    /// </summary>
    public int ChouMa;

    /// <summary>
    /// 用于快速登陆七天重新登陆
    /// </summary>
    public string Pwd;

    /// <summary>
    /// 用于扔东西的头像
    /// </summary>
    public Texture FigureImg;

    /// <summary>
    /// 沉迷系统
    /// </summary>
    public int Deathpos;

    /// <summary>
    /// 用于发表内容时与服务器交换的验证码
    /// </summary>
    public string Authcode;

    /// <summary>
    /// 玩家当前所处状态
    /// </summary>
    public PlayerState UserState;

    /// <summary>
    /// 玩家VIP失效日期
    /// </summary>
    public string VipEndTime;

    /// <summary>
    /// 已经选择了角色
    /// </summary>
    public bool HasSelectedRole;

    public bool CanNotGive;
    
    /// <summary>
    /// 分享赠送筹码次数
    /// </summary>
    public byte fenxiangcount;

    /// <summary>
    /// 分享微信赠送次数
    /// </summary>
    public byte weixincount;
    #endregion
}
