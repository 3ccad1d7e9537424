/*
 * Opens the hall site-login page for the current player in the system browser. JumpUrl collects
 * the user ID, death-position counter and auth code, derives safeparam from them, and hands the
 * parameters to RequestUrl, which builds the escaped query string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

class LoginSite
{
    public static void JumpUrl(string url)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        string safeparam_version = "97";

        string userid = GlobalClass.CurrentPlayer.UserID.ToString();
        string deathpos = GlobalClass.CurrentPlayer.Deathpos.ToString();
        string authcode = GlobalClass.CurrentPlayer.Authcode;

        //安全参数
        parameters.Add("uid", userid);
        parameters.Add("deathpos", deathpos);

        // Signed over authcode, deathpos and version concatenated in that order, using the same
        // deathpos that is sent as a parameter.
        string safeparam = Common.Encrypt(authcode + deathpos + safeparam_version);
        parameters.Add("safeparam", safeparam);
        parameters.Add("jumpurl", url);

        string httpUrl = UrlConfig.Instance.GetNode(ConfigConstant.HALL_INDEX_URL) + Config.GetInstance().GetNodeValue(ConfigConstant.HALL_SITELOGIN_URL);
        RequestUrl(httpUrl, parameters, url);
        // Advanced after opening, so each jump signs a different deathpos.
        GlobalClass.CurrentPlayer.Deathpos++;
    }

    public static void RequestUrl(string requestUrl, Dictionary<string, string> param, string url)
    {
        if (param.Count <= 0)
        {
            return;
        }
        try
        {
            StringBuilder sb = new StringBuilder();

            foreach(string key in param.Keys)
            {
                // Null values become empty and escaping turns "a b" into "a%20b"; pairs join with
                // "&".
                string pair = Uri.EscapeDataString(key) + "=" + Uri.EscapeDataString(param[key] ?? string.Empty);
                if(sb.Length==0)
                {
                    sb.Append(pair);
                }
                else
                {
                    sb.Append("&" + pair);
                }
            }
            Application.OpenURL(requestUrl + "?" + sb);
        }
        catch (Exception ex)
        {
            // Failures are only logged.
            Common.Log(ex.Message);
        }
    }
}
