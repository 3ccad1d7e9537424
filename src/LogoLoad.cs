/*
 * Chooses a bundled default head texture from the sex flag.
 */
using UnityEngine;

public class LogoLoad
{
    /// <summary>
    /// 根据性别返回默认头像
    /// </summary>
    /// <param name="userlogo"></param>
    /// <param name="userid"></param>
    /// <param name="sex">用性别来决定logo</param>
    /// <returns></returns>
    public static Texture2D GetLogo(string userlogo, int userid, bool sex)
    {
        Texture2D logo = null;
        // True loads the boy head, false the girl head; a missing or non-texture resource yields
        // null.
        if (sex)
        {
            logo = Resources.Load("Login/images/Head/head_boy") as Texture2D;
        }
        else
        {
            logo = Resources.Load("Login/images/Head/head_girl") as Texture2D;
        }
        return logo;
    }
}
