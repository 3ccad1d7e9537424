/*
 * Fetches advertisement images from a configured server into a local directory, appends them as
 * Advertisement objects to GlobalClass.AdvertisList, and draws two IMGUI ad buttons that open a
 * URL from Activitys when clicked. downloadAD downloads every image, while LoadAd first looks for
 * a local copy with the same file name. Both loop over ids 1..contents.Length and stop at the
 * first failure, keeping ads already added. The drawn buttons use textures from Resources, not the
 * downloaded list.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Text;
using UnityEngine;
using System.Collections;

public class AdvertisementView
{
    private int intervalTime;//间隔时间

    public int IntervalTime
    {
        get { return intervalTime; }
        set { intervalTime = value; }
    }

    private Rect adPosition;
    private int currectIndex;

    public int CurrectIndex
    {
        get { return currectIndex; }
        set { currectIndex = value; }
    }
    private int adCount = 0;//广告个数
    /// <summary>
    /// Only its length is used, as the number of ad ids to request; with two entries, ids 1 and 2
    /// are fetched.
    /// </summary>
    private string[] contents;

    //退出游戏广告
    private GUIStyle adStyle;
    private GUIStyle exitAdStyle;
    /// <summary>
    /// Float Random.Range returns a value from 0 to 1 inclusive and the int cast truncates it, so
    /// the suffix is 0 except when the draw is exactly 1.
    /// </summary>
    String flg = "Login/images/Ads/quit_ad_" + (int)UnityEngine.Random.Range(0.00f, 1.00f);
    private WebClient webClient;
    /// <summary>
    /// 默认构造函数
    /// </summary>
    public AdvertisementView()
    {
        currectIndex = 0;
        intervalTime = 5;
        contents = new string[] { "1", "2" };
       
        //设置游戏中轮播广告位置 和图片大小
        adPosition = new Rect(16, 618, 688, 120);
        webClient = new WebClient();
    }

    /// <summary>
    /// 下载广告图片
    /// </summary>
    public void downloadAD()
    {
        try
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            if (!Directory.Exists(ConfigConstant.HALL_AD_DIRECTORY))
            {
                Directory.CreateDirectory(ConfigConstant.HALL_AD_DIRECTORY);
            }
            for (int i = 1; i < contents.Length+1; i++)
            {
                parameters.Clear();
                parameters.Add("id", i.ToString());

                string ret = webClient.GetResponse(Config.GetInstance().GetNodeValue("Config/Hall/AdvertisementUrl"), parameters);
                // The response is parsed as XML; the item's id, image URL and link URL become one
                // Advertisement.
                string advertisementId = XmlHelper.Read(ret, "item", "id");
                string advertisementUrl = XmlHelper.Read(ret, "item", "itemUrl");
                string redirectUrl = XmlHelper.Read(ret, "item", "linkUrl");
                string picname = webClient.DownloadImage(advertisementUrl, ConfigConstant.HALL_AD_DIRECTORY);
                byte[] bytes = FileOperation.read(picname);
                // Texture2D.LoadImage resizes the texture to the decoded image, so this 688x120
                // size only holds until the bytes are loaded.
                Texture2D texture2d = new Texture2D((int)adPosition.width, (int)adPosition.height);
                texture2d.LoadImage(bytes);
                Advertisement advertisement = new Advertisement(int.Parse(advertisementId), texture2d, redirectUrl);

                // An exception anywhere in an iteration jumps to the outer catch and ends the
                // loop, so ads added earlier stay in the global list.
                GlobalClass.AdvertisList.AddAtBack(advertisement);
            }

        }
        catch (System.Exception err)
        {
            Common.Log(err.Message);
        }
    }
    /// <summary>
    /// 获取图片 本地已有则不再下载
    /// </summary>
    public void LoadAd()
    {
        try
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            if (!Directory.Exists(ConfigConstant.HALL_AD_DIRECTORY))
            {
                Directory.CreateDirectory(ConfigConstant.HALL_AD_DIRECTORY);
            }
            for (int i = 1; i < contents.Length + 1; i++)
            {
                parameters.Clear();
                parameters.Add("id", i.ToString());
                string ret = string.Empty;
                //拼接网址
                string url = Config.GetInstance().GetNodeValue("Config/Hall/AdvertisementUrl") + "?id=" + i.ToString();
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
               
                using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
                {
                    using (StreamReader streamReader = new StreamReader(webResponse.GetResponseStream(), Encoding.UTF8))
                    {
                        ret= streamReader.ReadToEnd();
                    }
                }
                string advertisementId = XmlHelper.Read(ret, "item", "id");
                string advertisementUrl = XmlHelper.Read(ret, "item", "itemUrl");
                string redirectUrl = XmlHelper.Read(ret, "item", "linkUrl");
                // The substring keeps the leading slash, so an itemUrl ending in 'ads/top.png'
                // yields '/top.png', appended to the ad directory. An itemUrl without '/' makes
                // Substring(-1) throw, which ends the loop.
                string name = advertisementUrl.Substring(advertisementUrl.LastIndexOf('/'));
                string picname = ConfigConstant.HALL_AD_DIRECTORY + name;
                Texture2D texture2d = new Texture2D((int)adPosition.width, (int)adPosition.height);
                // Downloads only when that local path is missing; otherwise the cached file is
                // read.
                if (!File.Exists(picname))
                {
                    picname = webClient.DownloadImage(advertisementUrl, ConfigConstant.HALL_AD_DIRECTORY + "/");
                }
                byte[] bytes=FileOperation.read(picname);                
                texture2d.LoadImage(bytes);
                Advertisement advertisement = new Advertisement(int.Parse(advertisementId), texture2d, redirectUrl);

                GlobalClass.AdvertisList.AddAtBack(advertisement);
            }

        }
        catch (System.Exception err)
        {
            Common.Log(err.Message);
        }
    }
    public void show()
    {
        //显示图片
        if (null == adStyle)
        {
            adStyle = new GUIStyle();
            adStyle.stretchWidth = false;
            adStyle.stretchHeight = false;
        }
        // The background is reloaded from Resources on every call; a click opens
        // Activitys.HallAd_Url only when it is non-empty.
        adStyle.normal.background = Resources.Load("Login/images/Ads/hall_ad") as Texture2D;
        if (GUI.Button(adPosition, string.Empty, adStyle))
        {
            if (!string.IsNullOrEmpty(Activitys.HallAd_Url))
            {
                Application.OpenURL(Activitys.HallAd_Url);
            }
        }
    }
    
    public void ShowAdFrame(int index, Rect rect)
    {
        if (null == exitAdStyle)
        {
            exitAdStyle = new GUIStyle();
        }
        // flg is fixed when the instance is created, so one view keeps showing the same quit-ad
        // texture.
        exitAdStyle.normal.background = Resources.Load(flg) as Texture2D;

        if (GUI.Button(rect, string.Empty, exitAdStyle))
        {
            if (!string.IsNullOrEmpty(Activitys.QuitAd_Url))
            {
                Application.OpenURL(Activitys.QuitAd_Url);
            }
        }
    }
    //滚动广告
    public IEnumerator ChangAd()
    {
        // Waits intervalTime seconds once and then ends, without changing which ad is shown.
        yield return new WaitForSeconds(intervalTime);
    }
}
