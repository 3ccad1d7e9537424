/*
 * Stores remembered logins as text. Each entry becomes the DesHelper-encoded name and password
 * joined by '|', and the list joins entries with ','. Base64 output never contains '|' or ',', so
 * both separators split back without ambiguity. Equality between entries uses only Name.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;

/// <summary>
/// 玩家登陆信息
/// </summary>
[Serializable]
public class PlayerLoginInfo
{
    protected PlayerLoginInfo()
        : this(string.Empty, string.Empty, false)
    {
    }

    public PlayerLoginInfo(string name, string pwd, bool isEncode)
    {
        if (isEncode)
        {
            Name = DesHelper.Decode(name);
            Pwd = DesHelper.Decode(pwd);
        }
        else
        {
            Name = name;
            Pwd = pwd;
        }
    }

    /// <summary>
    /// A string without exactly one '|' leaves Name and Pwd null. A part that is not valid Base64
    /// also gives null through DesHelper.Decode.
    /// </summary>
    public PlayerLoginInfo(string entryInfo)
    {
        string[] info = entryInfo.Split('|');
        if (info.Length != 2)
        {
            return;
        }

        Name = DesHelper.Decode(info[0]);
        Pwd = DesHelper.Decode(info[1]);
    }

    public string Name { get; set; }

    public string Pwd { get; set; }

    public override string ToString()
    {
        return DesHelper.Encode(Name) + "|" + DesHelper.Encode(Pwd);
    }

    public override bool Equals(object obj)
    {
        if (!(obj is PlayerLoginInfo))
        {
            return false;
        }

        PlayerLoginInfo entry = obj as PlayerLoginInfo;
        return entry.Name.Equals(Name);
    }

    public override int GetHashCode()
    {
        return Name.GetHashCode() ^ Pwd.GetHashCode();
    }
}

/// <summary>
/// 玩家登陆信息列表
/// </summary>
public class PlayerLoginInfoList : List<PlayerLoginInfo>
{
    public PlayerLoginInfoList()
    {
    }

    public PlayerLoginInfoList(string entryStr)
    {
        // For "a|b,c|d" this adds two entries. An empty string splits into one part with no '|',
        // so the list stays empty.
        string[] loginInfos = entryStr.Split(',');

        foreach (string entryStrTmp in loginInfos)
        {
            string[] info = entryStrTmp.Split('|');
            if (info.Length != 2)
            {
                continue;
            }
            Add(new PlayerLoginInfo(info[0], info[1], true));
        }
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        foreach (PlayerLoginInfo loginInfot in this)
        {
            sb.Append(loginInfot.ToString() + ",");
        }

        // TrimEnd drops the comma after the last entry, and an empty list gives an empty string.
        return sb.ToString().TrimEnd(',');
    }
}
