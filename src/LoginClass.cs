/*
 * Runs a login screen built from NGUI scene objects: it finds and wires the widgets, restores
 * saved accounts from PlayerPrefs, checks the typed credentials, logs in to the hall server and,
 * on success, saves the account history and hands control to the Hall given to the constructor.
 * ShowWindow is the polling entry point: each call copies the input fields into fields, starts a
 * one-off version check and resource load, drives the registration form and refreshes the hint
 * bubbles. A login click goes through ReLogin, which either connects first (OnConnection then
 * sends the login) or sends the login at once. The server's answer comes back through the public
 * result methods, which set Qipaotishi and start ShowQipao, or through LobbyLoginSuccess, which
 * runs JumpHallSence. Registration is checked locally, including an 18-character ID number and an
 * age check, then posted over HTTP by regiest_post, whose numeric text reply picks the hint shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

using UnityEngine;

/// <summary>
/// Although it derives from MonoBehaviour, it is created through a constructor that takes the Hall,
/// and every coroutine here is started on that Hall rather than on this object.
/// </summary>
internal class LoginClass : MonoBehaviour
{
    #region fields

    private const int GWL_STYLE = -16;
    private const long WS_MINIMIZEBOX = 0x00020000L;
    private const int RDW_FRAME = 0x0400;
    private const int RDW_INVALIDATE = 0x0001;
    private const int RDW_ERASE = 0x0004;

    /// <summary>
    /// Kinds of hint bubble. QiPaoType has a hint for Namempty, Pwempty, Error, havelogined, Agree
    /// and ConncetServerFaile; any other value shows nothing.
    /// </summary>
    private enum qipao
    {
        None = 0,
        Namempty = 1,
        Pwempty = 2,
        Error = 3,
        Agree = 4,
        havelogined = 5,
        ConncetServerFaile = 6,
        MemoryLimti=7,
        InGame=8,
		NetError=9,

    }

    /// <summary>
    /// Saved accounts, most recent first and capped at five entries by JumpHallSence; persisted as
    /// a string under the "playerlogininfolist" key.
    /// </summary>
    private PlayerLoginInfoList HistoryPlayers;
    /// <summary>
    /// Saved openId/password pairs for the other login path, persisted under
    /// "playerwxlogininfolist"; a non-empty list turns on that path at start-up.
    /// </summary>
    private PlayerLoginInfoList HistoryPlayers_WX;
    /// <summary>
    /// Trimmed copies of the input fields, refreshed by every ShowWindow call and read by ReLogin,
    /// OnConnection and JumpHallSence.
    /// </summary>
    private string username = string.Empty;
    private string password = string.Empty;

    private bool ShowDroplist = false;

    /// <summary>
    /// True while a hint should be visible; set and cleared by ShowQipao and read by QiPaoType,
    /// which shows or hides the bubbles to match.
    /// </summary>
    private bool Showqipao = false;
    /// <summary>
    /// Which hint QiPaoType shows while Showqipao is true; written just before each ShowQipao
    /// start.
    /// </summary>
    private qipao Qipaotishi = qipao.None;
    /// <summary>
    /// Whether the password is stored in the history; loaded from "issaveplayerlogininfo" in Init
    /// and flipped by remberpas.
    /// </summary>
    private bool IsRememberPw = true;
    private bool IsAgree = true;

    /// <summary>
    /// Guards against overlapping logins: ReLogin sets it, and the validation failures and every
    /// failure callback clear it so the button works again.
    /// </summary>
    private bool IsStartLoadIng = false;
    /// <summary>
    /// Ensures the login resources loader is started only once across ShowWindow calls.
    /// </summary>
    private bool IsLoadIngResource = false;

    public string serverIp1 = "";
    private string serverIp2 = "";
    private Hall ParentObject;


    /// <summary>
    /// Set when login succeeded before resources finished loading; ShowWindow then completes the
    /// hall switch once GlobalClass.LoadLoginRes turns true.
    /// </summary>
    private bool IsJumpHallHelp = false;

    private bool bFlag;
    public bool flg;
    public Texture2D fox;
    public bool flag;

    #region gameobject

    GameObject loginButton;
    GameObject Checkbox;
    GameObject rempas;
    Rect rect_btn_xiala = new Rect(242, 82, 16, 16);


    Rect rect_btn_xialawindow = new Rect(120, 103, 140, 100);


    GameObject PopupList;
    GameObject Username;
    GameObject Password;
    GameObject lusername;
    GameObject susername;
    GameObject lpassword;
    GameObject spassword;
    GameObject poplable;
    GameObject zmTiShi;
    public GameObject smTiShi;
    public GameObject nmTiShi;
    GameObject pTiShi;
    GameObject logTiShi;
    GameObject XTiShi;
    GameObject faileTiShi;

    GameObject Login;
    public GameObject Loading_Sprite1;


    #endregion 

    #region 账号注册
    GameObject zhuche;
    public GameObject zhuchepanel;

    string zhuche_uname;
    string zhuche_unick;
    string zhuche_pwd;
    string zhuche_pwdconfirm;
 
    /// <summary>
    /// Age result from ValidateAge: 1 for 18 or older, 0 otherwise; it keeps its previous value (0
    /// at first) when the ID cannot be read.
    /// </summary>
    int SFZ;
   
    bool zhuche_sex;
    string zhuche_shenfenzheng;
    string zhuche_passport;



    GameObject zhucheBtn;
    GameObject fanhuiBtn;
    /// <summary>
    /// Set by the register button handler after all local checks pass; the next ShowWindow call
    /// consumes it and either reports a banned nickname or posts the form.
    /// </summary>
    bool isonsbmit;

    GameObject nameTiShi;
    GameObject nickTiShi;
    GameObject pwdTiShi;
    GameObject pwdconfirmTiShi;
    GameObject realmameTiShi;
    GameObject passportTiShi;
    GameObject congfuzcTiShi;
    GameObject zhucechenggong;

    /// <summary>
    /// Set when the nickname equals any entry of the chat filter list; consumed and cleared
    /// together with isonsbmit.
    /// </summary>
    bool isfeifa;

    /// <summary>
    /// Field initializers run when the object is built, so UrlConfig must be ready before the
    /// constructor is called.
    /// </summary>
    string httpURL = UrlConfig.Instance.GetNode(ConfigConstant.HALL_REG_URL);
    #endregion 

    #region 分享
    string httpURLfenxiang = UrlConfig.Instance.GetNode(ConfigConstant.HALL_INDEX_URL) + "AndIndex.aspx";
    string httpImgURLfenxiang = UrlConfig.Instance.GetNode(ConfigConstant.HALL_INDEX_URL) + "AndImg.aspx ";
    string httpAndroidBuy = UrlConfig.Instance.GetNode(ConfigConstant.HALL_INDEX_URL) + "AppImg.aspx";
    #endregion 

    #region 版本
    string httpVer = UrlConfig.Instance.GetNode(ConfigConstant.HALL_INDEX_URL) + "AndVer.aspx ";
    /// <summary>
    /// Cleared by banben_post before its request, so ShowWindow starts the version check only once.
    /// </summary>
    bool isBanBenPost = true;
    GameObject about_btn;
    GameObject aboutus;
    GameObject return_btn;
    GameObject banbenTip;
    #endregion 

    #region 实名制
    public string usernamesm = string.Empty;
    public string passwordsm = string.Empty;
    public GameObject ShMing;
    public GameObject XiaXianTip;
    #endregion 
    #endregion
    #region constructor

    /// <summary>
    /// Keeps the Hall so coroutines and the hall client can be reached, then wires the whole screen
    /// through Init.
    /// </summary>
    public LoginClass(Hall hall)
    {
        this.ParentObject = hall;
        this.Init();
    }
    #endregion

    #region real login

    /// <summary>
    /// Called with the result of ConnectServer. On success it sends either the account login or the
    /// openId login depending on GlobalClass.iswixinilogin; on failure it shows the connect-failure
    /// hint for 10 seconds and re-enables the login button path.
    /// </summary>
    public void OnConnection(bool success, string error)
    {
        if (success)
        {
            if(!GlobalClass.iswixinilogin){
                // The endpoint string combines a fixed host with the port Init stored in
                // GlobalClass.HallInfo.port.
                this.ParentObject.HallClient.LoginIn(string.Format("{0}:{1}", "203.0.113.10", GlobalClass.HallInfo.port), this.username, this.password);
                Debug.Log("===LoginIn===000000000====");

            }else{
                // The openId path sends GlobalClass.openId and GlobalClass.wixinpassword, filled
                // from HistoryPlayers_WX in Init, instead of the typed fields.
                this.ParentObject.HallClient.LoginInWX(string.Format("{0}:{1}", "203.0.113.10", GlobalClass.HallInfo.port), GlobalClass.openId, GlobalClass.wixinpassword);
                Debug.Log("===LoginInWX===4444444444====");

            }
            Debug.Log("====OnConnection======success===11111111=");
        }
        else
        {
            this.Qipaotishi = qipao.ConncetServerFaile;
            this.IsStartLoadIng = false;
            this.ParentObject.StartCoroutine(ShowQipao(10f));

        }
    }

    /// <summary>
    /// Only failure does anything here; success is handled by the later server replies such as
    /// LobbyLoginSuccess. Failure shows the same connect-failure hint for 20 seconds.
    /// </summary>
    public void OnLogin(bool success, string name, string error)
    {
        if (success)
        {

        }
        else
        {
            this.Qipaotishi = qipao.ConncetServerFaile;
            this.IsStartLoadIng = false;
            this.ParentObject.StartCoroutine(ShowQipao(20f));
        }
    }
    #endregion
    void Update()
    {

    }
    /// <summary>
    /// Looks up every widget by name, hides the hint objects, attaches the click handlers, then
    /// restores cached accounts and settings into the fields.
    /// </summary>
    void Init()
    {

        #region gameobject
        // All lookups come before the SetActive(false) calls below because GameObject.Find only
        // returns active objects; hiding first would leave these fields null.
        loginButton = GameObject.Find("LoginButton");
        Checkbox = GameObject.Find("Checkbox");
        rempas = GameObject.Find("rempas");


        PopupList = GameObject.Find("PopupList");
        Username = GameObject.Find("Username");
        Password = GameObject.Find("Password");
        lusername = GameObject.Find("username");
        spassword = GameObject.Find("shimingusershenfen");
        susername = GameObject.Find("shimingusername");
        lpassword = GameObject.Find("password");
        poplable = GameObject.Find("poplable");
        zmTiShi = GameObject.Find("zTiShi");
        smTiShi = GameObject.Find("sTiShi");
        nmTiShi = GameObject.Find("nTiShi");
        pTiShi = GameObject.Find("pTiShi");
        logTiShi = GameObject.Find("logTiShi");
        XTiShi = GameObject.Find("XTiShi");
        faileTiShi = GameObject.Find("faileTiShi");


        Login = GameObject.Find("Login");
        Loading_Sprite1 = GameObject.Find("Loading_Sprite1");

        #region 账号注册

        zhuche = GameObject.Find("zhuche");
        zhuchepanel = GameObject.Find("zhuchepanel");

        nameTiShi = GameObject.Find("nameTiShi");
        nickTiShi = GameObject.Find("nickTiShi");
        pwdTiShi = GameObject.Find("pwdTiShi");
        pwdconfirmTiShi = GameObject.Find("pwdconfirmTiShi");
        realmameTiShi = GameObject.Find("realmameTiShi");
        passportTiShi = GameObject.Find("passportTiShi");
        congfuzcTiShi = GameObject.Find("congfuzcTiShi");
        zhucechenggong = GameObject.Find("zhucechenggong");
        #endregion

        #region 关于
        about_btn = GameObject.Find("about_btn");
        aboutus = GameObject.Find("aboutus");
        return_btn = GameObject.Find("return_btn");
        #endregion

        banbenTip = GameObject.Find("banbenTip");
        ShMing = GameObject.Find("ShMing");
        XiaXianTip = GameObject.Find("XiaXianTip");
        #region init
        NGUITools.SetActive(zmTiShi, false);
        NGUITools.SetActive(smTiShi, false);
        NGUITools.SetActive(nmTiShi, false);
        NGUITools.SetActive(pTiShi, false);
        NGUITools.SetActive(logTiShi, false);
        NGUITools.SetActive(XTiShi, false);
        NGUITools.SetActive(faileTiShi, false);
        NGUITools.SetActive(Loading_Sprite1,false);
        NGUITools.SetActive(zhuchepanel, false);
        NGUITools.SetActive(nameTiShi, false);
        NGUITools.SetActive(nickTiShi, false);
        NGUITools.SetActive(pwdTiShi, false);
        NGUITools.SetActive(pwdconfirmTiShi, false);
        NGUITools.SetActive(realmameTiShi, false);
        NGUITools.SetActive(passportTiShi, false);
        NGUITools.SetActive(congfuzcTiShi, false);
        NGUITools.SetActive(zhucechenggong, false);
        NGUITools.SetActive(aboutus, false);
        NGUITools.SetActive(banbenTip, false);

        #endregion




        // The click handler always passes false as the state, which ReLogin ignores.
        UIEventListener.Get(loginButton).onClick += delegate(GameObject g) { ReLogin(g, false); };

        // Press events on the agreement box and the remember-password box flip IsAgree and
        // IsRememberPw through Checkboxde and remberpas.
        UIEventListener.Get(Checkbox).onPress += Checkboxde;

        UIEventListener.Get(rempas).onPress += remberpas;

        // Selecting an entry in the drop-down copies the chosen name and its saved password into
        // the inputs via PopupItem.
        EventDelegate.Add(PopupList.GetComponent<UIPopupList>().onChange, PopupItem);

        #region 关于
        UIEventListener.Get(zhuche).onClick = zhuche_Event;
        UIEventListener.Get(about_btn).onClick = about_Event;
        UIEventListener.Get(return_btn).onClick = return_Event;
        #endregion

        #endregion

        // Fixed 1024 by 768 window; JumpHallSenceHelp sets the same size again when switching to
        // the hall.
        Screen.SetResolution(1024, 768, false);
        #region cache

        Application.targetFrameRate = 60;
        // Keeps the game, and so the hall connection and coroutines, running while the window is
        // not focused.
        Application.runInBackground = true;

        // The first saved account is the most recent one, so it prefills both input fields and the
        // username and password fields.
        if (PlayerPrefs.HasKey("playerlogininfolist"))
        {
            this.HistoryPlayers = new PlayerLoginInfoList(PlayerPrefs.GetString("playerlogininfolist"));
            if (this.HistoryPlayers.Count > 0)
            {
                this.username = this.HistoryPlayers[0].Name;
                this.password = this.HistoryPlayers[0].Pwd;
                lusername.GetComponent<UIInput>().value = this.HistoryPlayers[0].Name;
                lpassword.GetComponent<UIInput>().value = this.HistoryPlayers[0].Pwd;
            }
        }
        else
        {
            this.HistoryPlayers = new PlayerLoginInfoList();
        }

         // A saved openId entry switches the next connection to the openId login and marks the
         // session as auto-logged-in through GlobalClass.
         if (PlayerPrefs.HasKey("playerwxlogininfolist"))
        {
            this.HistoryPlayers_WX = new PlayerLoginInfoList(PlayerPrefs.GetString("playerwxlogininfolist"));
            if (this.HistoryPlayers_WX.Count > 0)
            {

                GlobalClass.openId = this.HistoryPlayers_WX[0].Name;
                GlobalClass.wixinpassword = this.HistoryPlayers_WX[0].Pwd;  
                Debug.Log("=======GlobalClass.openId====="+ GlobalClass.openId);
                GlobalClass.iswixinilogin = true;
                GlobalClass.autoLogined = true;

            }
        }
        else
        {
            this.HistoryPlayers_WX = new PlayerLoginInfoList();
        }
        // Only an explicitly saved value overrides the default of remembering the password.
        if (PlayerPrefs.HasKey("issaveplayerlogininfo"))
        {
            this.IsRememberPw = PlayerPrefs.GetInt("issaveplayerlogininfo") == 1;
        }
        #endregion



        // Port and host must be set before ReLogin resolves serverIp1 into
        // GlobalClass.HallInfo.lobbyIpAddr and connects.
        GlobalClass.HallInfo.port = 9345;
        this.serverIp1 = "hall.portal.example";

        this.Qipaotishi = qipao.None;

        #region Pick item
        this.bFlag = true;
        // Fills the drop-down from HistoryPlayers, which must already be loaded above.
        this.PopupLs();
        rempas.GetComponent<UIToggle>().value = this.IsRememberPw;
        #endregion
        // Removes the object named "FCM" from the scene when GlobalClass.isweichengnian is set.
        if (GlobalClass.isweichengnian){

           UnityEngine.Object.Destroy(GameObject.Find("FCM"));
           
        }
       

    }

    /// <summary>
    /// Puts the drop-down's label text into the username field and, if a saved account has that
    /// name, its password into the password field; with duplicates the last match wins, with none
    /// the password field is left as is.
    /// </summary>
    private void PopupItem()
    {
        lusername.GetComponent<UIInput>().value = poplable.GetComponent<UILabel>().text;
        for (int i = 0; i < this.HistoryPlayers.Count; i++)
        {
            PlayerLoginInfo ply = this.HistoryPlayers[i];
            if (lusername.GetComponent<UIInput>().value == this.HistoryPlayers[i].Name)
            {
                lpassword.GetComponent<UIInput>().value = this.HistoryPlayers[i].Pwd;
            }           
        }
    }

    /// <summary>
    /// Enlarges and moves the open drop-down list. The scale test makes it apply once: after the
    /// first call the x scale is 2.8, so later calls skip it.
    /// </summary>
    private void PopupItem1()
    {
        GameObject m_Popup = GameObject.Find("Drop-down List");
        if (m_Popup.transform.localScale.x < 2)
        {
            m_Popup.transform.localPosition = new Vector3(-161.6769f, 38.4f, 0);
            m_Popup.transform.localScale = new Vector3(2.8f, 2.5f, 1);
        }
    }
    
    void about_Event(GameObject go)
    {
        NGUITools.SetActive(aboutus, true);
    }
    void return_Event(GameObject go)
    {
        NGUITools.SetActive(aboutus, false);
    }

    #region IMGUI
    /// <summary>
    /// Meant to be called repeatedly: each call re-reads the UI, so ReLogin sees what was typed as
    /// of the last call, not at the moment of the click.
    /// </summary>
    public void ShowWindow()
    {

        // Starts the version check on the first call only, since banben_post clears isBanBenPost
        // before its request.
        if (isBanBenPost)
        {
            this.ParentObject.StartCoroutine(banben_post());
        }

        username = lusername.GetComponent<UIInput>().value.Trim();

        password = lpassword.GetComponent<UIInput>().value.Trim();

        usernamesm = susername.GetComponent<UIInput>().value.Trim();

        passwordsm = spassword.GetComponent<UIInput>().value.Trim();

        // The list object is created only while open, so PopupItem1 is called just then.
        if (PopupList.GetComponent<UIPopupList>().isOpen)
        {
            PopupItem1();
        }



        #region 账号注册
        // Registration state is polled only while its panel is visible; the fourth field is read
        // into zhuche_shenfenzheng and checked as the ID number.
        if (zhuchepanel.activeInHierarchy)
        {
            zhuche_uname = Common.FindChild(zhuchepanel, "zhuche_Username").GetComponent<UIInput>().value.Trim();
            zhuche_unick = Common.FindChild(zhuchepanel, "zhuche_Nickname").GetComponent<UIInput>().value.Trim();
            zhuche_pwd = Common.FindChild(zhuchepanel, "zhuche_PassWord").GetComponent<UIInput>().value.Trim();
            zhuche_shenfenzheng = Common.FindChild(zhuchepanel, "zhuche_PassWord_confirm").GetComponent<UIInput>().value.Trim();

            // The register button is disabled and greyed out on every call, then re-enabled below
            // only when the required fields are non-empty, so it tracks the form live.
            Common.FindChild(zhuchepanel, "zhucheBtn").GetComponent<BoxCollider>().enabled = false;
            Common.FindChild(zhuchepanel, "zhucheBtn").GetComponent<UISprite>().spriteName = "zhucehui";
            Common.FindChild(zhuchepanel, "zhucheBtn").GetComponent<UISprite>().color = Color.white;

            if (zhuche_uname != string.Empty && zhuche_unick != string.Empty && zhuche_pwd != string.Empty && zhuche_pwdconfirm != string.Empty) {
                Common.FindChild(zhuchepanel, "zhucheBtn").GetComponent<BoxCollider>().enabled = true;
                Common.FindChild(zhuchepanel, "zhucheBtn").GetComponent<UISprite>().spriteName = "zhucemoren";
            }



            // Plain assignment replaces the previous handler on each call, so polling does not
            // stack duplicate handlers.
            UIEventListener.Get(Common.FindChild(zhuchepanel, "fanhuiBtn")).onClick = delegate(GameObject go)
            {
                NGUITools.SetActive(zhuchepanel, false);
            };
            // Validates the form when the register button is clicked; each failing check shows its
            // hint with the fade and scale tweens restarted, then returns without submitting.
            UIEventListener.Get(Common.FindChild(zhuchepanel, "zhucheBtn")).onClick = delegate(GameObject go)
            {
                GlobalClass.GameFilter = Config.GetInstance().GetNodeValue(ConfigConstant.GAMECHATFilter_CONFIG);

                try
                {
                    // The filter is a '|'-separated list; a nickname is flagged only when it
                    // equals an entry after trimming, not when it merely contains one.
                    string[] strPls = GlobalClass.GameFilter.Split('|');

                    for (int i = 0; i < strPls.Length; i++)
                    {
                        if (string.Equals(zhuche_unick.Trim(), strPls[i].Trim()))
                        {
                            isfeifa = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Common.Log(ex.Message);
                }



                // Length rules in order: account at least 6, nickname at least 3, password at
                // least 6, ID at least 18 characters; the first failure stops the checks.
                if (zhuche_uname.Length < 6)
                {
                    NGUITools.SetActive(nameTiShi, true);
                    nameTiShi.GetComponent<UILabel>().text = "账号长度不能小于六位！";
                    nameTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                    nameTiShi.GetComponent<TweenAlpha>().Play();
                    nameTiShi.GetComponent<TweenScale>().ResetToBeginning();
                    nameTiShi.GetComponent<TweenScale>().Play();
                    return;
                }
                if (zhuche_unick.Length < 3)
                {
                    NGUITools.SetActive(nickTiShi, true);
                    nickTiShi.GetComponent<UILabel>().text = "昵称长度不能小于三位！";
                    nickTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                    nickTiShi.GetComponent<TweenAlpha>().Play();
                    nickTiShi.GetComponent<TweenScale>().ResetToBeginning();
                    nickTiShi.GetComponent<TweenScale>().Play();
                    return;
                }
                if (zhuche_pwd.Length < 6)
                {
                    NGUITools.SetActive(pwdTiShi, true);
                    pwdTiShi.GetComponent<UILabel>().text = "密码长度不能小于六位！";
                    pwdTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                    pwdTiShi.GetComponent<TweenAlpha>().Play();
                    pwdTiShi.GetComponent<TweenScale>().ResetToBeginning();
                    pwdTiShi.GetComponent<TweenScale>().Play();
                    return;
                }
                if (zhuche_shenfenzheng.Length < 18)
                {
                    NGUITools.SetActive(pwdconfirmTiShi, true);
                    pwdconfirmTiShi.GetComponent<UILabel>().text = "身份证长度不符";
                    pwdconfirmTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                    pwdconfirmTiShi.GetComponent<TweenAlpha>().Play();
                    pwdconfirmTiShi.GetComponent<TweenScale>().ResetToBeginning();
                    pwdconfirmTiShi.GetComponent<TweenScale>().Play();
                    return;
                }

                // ValidateAge runs before the checksum test but its result is read only after it,
                // so an ID that fails the checksum reports that failure rather than the age one.
                ValidateAge(zhuche_shenfenzheng);
                if (!CheckIDCard18(zhuche_shenfenzheng))
                {
                    NGUITools.SetActive(pwdconfirmTiShi, true);
                    pwdconfirmTiShi.GetComponent<UILabel>().text = "身份证信息验证失败";
                    pwdconfirmTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                    pwdconfirmTiShi.GetComponent<TweenAlpha>().Play();
                    pwdconfirmTiShi.GetComponent<TweenScale>().ResetToBeginning();
                    pwdconfirmTiShi.GetComponent<TweenScale>().Play();
                    return;
                }

                // SFZ is 0 for under-18s and also when ValidateAge could not read a date, so both
                // cases block registration here.
                if (SFZ==0){
                    NGUITools.SetActive(pwdconfirmTiShi, true);
                    pwdconfirmTiShi.GetComponent<UILabel>().text = "未成年人禁止登陆";
                    pwdconfirmTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                    pwdconfirmTiShi.GetComponent<TweenAlpha>().Play();
                    pwdconfirmTiShi.GetComponent<TweenScale>().ResetToBeginning();
                    pwdconfirmTiShi.GetComponent<TweenScale>().Play();
                    return;
                }

                // The handler itself does not post; it sets this flag and the next ShowWindow call
                // acts on it.
                isonsbmit = true;


            };

            // The flag is cleared before anything else so the form is posted once per click.
            if (isonsbmit)
            {
                isonsbmit = false;
                if (isfeifa)
                {
                    NGUITools.SetActive(nickTiShi, true);
                    nickTiShi.GetComponent<UILabel>().text = "昵称包含有被禁止的字符";
                    nickTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                    nickTiShi.GetComponent<TweenAlpha>().Play();
                    nickTiShi.GetComponent<TweenScale>().ResetToBeginning();
                    nickTiShi.GetComponent<TweenScale>().Play();
                    isfeifa = false;
                }
                else
                {
                    // Shows the loading sprite while the post runs; regiest_post hides it when the
                    // request completes without an error.
                    this.ParentObject.StartCoroutine(regiest_post(zhuche_uname, zhuche_unick, zhuche_pwd, zhuche_shenfenzheng, zhuche_passport, zhuche_sex));
                    NGUITools.SetActive(Loading_Sprite1, true);
               }    
  
          }

        }
        #endregion
        // Hint bubbles are updated on every call, which is what lets the ShowQipao timer take
        // effect.
        this.QiPaoType();
        if (!GlobalClass.LoadLoginRes && !IsLoadIngResource)
        {
            IsLoadIngResource = true;
            this.ParentObject.StartCoroutine(new AssetsLoader.LoadingRes().Load());
        }

        // Finishes a login that succeeded before resources were ready, as flagged by
        // JumpHallSence.
        if (IsJumpHallHelp && GlobalClass.LoadLoginRes)
        {
            IsJumpHallHelp = false;
            this.JumpHallSenceHelp();
        }
    }
    //版本
    bool isrec;
    /// <summary>
    /// Posts Ver=1 to the version endpoint and compares the "major.minor" reply with the built-in
    /// 1.1. On a request error the login button is disabled for 3 seconds and then re-enabled.
    /// </summary>
    public IEnumerator banben_post()
    {
        Debug.Log("========banben_post===1111==");
        //   post 上传
        WWWForm form = new WWWForm();
        form.AddField("Ver", "1");
        isBanBenPost = false;
        WWW getdata = new WWW(httpVer, form);
        yield return getdata;
        if (getdata.error != null)
        {
            Debug.Log("===banben_post====error===" + getdata.error);
            loginButton.GetComponent<BoxCollider>().enabled = false;
            yield return new WaitForSeconds(3.0f);
            loginButton.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            Debug.Log("===banben_post=======" + getdata.text);

            string tex = getdata.text;
            if (tex != string.Empty)
           {
                // The reply is split on '.', and its first two parts are parsed as the server's
                // major and minor numbers.
                string[] str1 = tex.Split('.');

                int firstnum1 = int.Parse(str1[0]);
                int firstnum2 = int.Parse(str1[1]);

                string[] str2 = "1.1".Split('.');
                int secondnum1 = int.Parse(str2[0]);
                int secondnum2 = int.Parse(str2[1]);

                Debug.Log("=firstnum1="+firstnum1+ "==firstnum2="+firstnum2+ "==secondnum1="+ secondnum1+"==secondnum2="+ secondnum2);
                // A higher major number forces an update: the ignore button is hidden and the
                // update button moved to its place. For example, a reply of "2.0" gives 2 > 1 and
                // lands here.
                if(firstnum1> secondnum1){
                    NGUITools.SetActive(banbenTip, true);

                    Common.FindChild(banbenTip, "hulue").SetActive(false);
                    Common.FindChild(banbenTip, "gengxin").transform.localPosition = new Vector3(-7.83f, -128, 0);

                    UIEventListener.Get(Common.FindChild(banbenTip, "gengxin")).onClick = delegate(GameObject gp)
                    {

                        Application.OpenURL(UrlConfig.Instance.GetNode(ConfigConstant.HALL_INDEX_URL) + "games/gamedownload.aspx");

                    };
                }    
                else if (firstnum2 > secondnum2)
                {

                    // Otherwise a higher minor number offers an optional update that can be
                    // dismissed: a reply of "1.3" has an equal major and 3 > 1. A reply of "1.1"
                    // shows nothing.
                    NGUITools.SetActive(banbenTip, true);
                    UIEventListener.Get(Common.FindChild(banbenTip, "hulue")).onClick = delegate(GameObject gp)
                    {
                        
                        NGUITools.SetActive(banbenTip, false);
                        
                    };
                    UIEventListener.Get(Common.FindChild(banbenTip, "gengxin")).onClick = delegate(GameObject gp)
                    {

                        Application.OpenURL(UrlConfig.Instance.GetNode(ConfigConstant.HALL_INDEX_URL) + "games/gamedownload.aspx");
                        Debug.Log("=====OpenURL========OpenURL=======");
                        NGUITools.SetActive(banbenTip, false);

                    };

                }   
                    
            }
        }

    }
    /// <summary>
    /// Opens the registration panel; ShowWindow only polls the form while this panel is active.
    /// </summary>
    void zhuche_Event(GameObject go)
    {
        NGUITools.SetActive(zhuchepanel, true);
    }

    /// <summary>
    /// 18位身份证验证
    /// </summary>
    private static bool CheckIDCard18(string id)
    {

        Debug.Log("11111111111" + id);
        // Callers pass a string of at least 18 characters; Remove(17) keeps the first 17
        // characters for the numeric, province and checksum tests.
        long n = 0;
        // The first 17 characters must parse as a number of at least 10^16, so the leading digit
        // cannot be 0, and the whole string must parse once any 'x' or 'X' becomes '0', which
        // allows X only as a check character.
        if (long.TryParse(id.Remove(17), out n) == false || n < Math.Pow(10, 16) || long.TryParse(id.Replace('x', '0').Replace('X', '0'), out n) == false)
        {
            Debug.Log("2222222222" + id);
            return false;//数字验证
        }
        // Every code in this list is two digits and the list is comma-separated, so a two-digit
        // prefix can only match a whole entry and IndexOf works as a membership test.
        string address = "11,12,13,14,15,21,22,23,31,32,33,34,35,36,37,41,42,43,44,45,46,50,51,52,53,54,61,62,63,64,65,71,81,82,91";
        if (address.IndexOf(id.Remove(2)) == -1 || !System.Text.RegularExpressions.Regex.IsMatch(id.Remove(2), @"^\d{2}$"))
        {
            Debug.Log("3333333333333" + id);
            return false;//省份验证
        }
        // Characters 7 to 14 hold the birth date; inserting at 6 before 4 keeps the second index
        // valid, so "19900101" becomes "199001-01" and then "1990-01-01".
        string birth = id.Substring(6, 8).Insert(6, "-").Insert(4, "-");
        DateTime time = new DateTime();
        if (DateTime.TryParseExact(birth, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out time) == false)
        {
            Debug.Log("4444444444" + id);
            return false;//生日验证
        }
        // Check characters indexed by the weighted sum modulo 11, and the weights for the first 17
        // digits.
        string[] arrVarifyCode = new string[] { "1", "0", "X", "9", "8", "7", "6", "5", "4", "3", "2" };
        string[] wi = new string[] { "7", "9", "10", "5", "8", "4", "2", "1", "6", "3", "7", "9", "10", "5", "8", "4", "2" };
        char[] ai = id.Remove(17).ToCharArray();
        int sum = 0;
        // Each of the first 17 digits is multiplied by its weight; for example, a leading '1' adds
        // 7 to the sum.
        for (int i = 0; i < 17; i++)
        {
            sum += int.Parse(wi[i]) * int.Parse(ai[i].ToString());
        }
        int y = -1;
        // The remainder picks the expected last character; with a sum of 189, 189 mod 11 is 2, so
        // the 18th character must be "X" (lower case is accepted through ToUpper).
        Math.DivRem(sum, 11, out y);
        if (arrVarifyCode[y] != id.Substring(17, 1).ToUpper())
        {
            Debug.Log("55555555555" + id);
            return false;//校验码验证
        }
        Debug.Log("6666666666666" + id);
        return true;//符合GB11643-1999标准	
    }


    /// <summary>
    /// Sets SFZ from the birth date in characters 7 to 14, and only for an exactly 18-character ID
    /// whose date parses; otherwise SFZ is left unchanged.
    /// </summary>
    void ValidateAge(string idCardNumber)
    {
        if (idCardNumber.Length == 18)
        {
            // 截取用户生日  
            string dateStr = idCardNumber.Substring(6, 8);
            DateTime birthday;
            if (DateTime.TryParseExact(dateStr, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out birthday))
            {
                DateTime today = DateTime.Now.Date;
                // The year difference overcounts by one when this year's birthday is still ahead:
                // with a birthday in December and today in June, a difference of 18 is cut to 17.
                int age = today.Year - birthday.Year;
                if (today < birthday.AddYears(age))
                {
                    age--;
                }
                // Eighteen or older gives 1; anything younger gives 0, which the register handler
                // rejects.
                if (age >= 18)
                {
                    SFZ = 1;
                }
                else
                {
                    SFZ = 0;
                }
            }
            Debug.Log("======SFZ======" + SFZ);
        }
    }



 
    /// <summary>
    /// Fetches the registration URL with a plain GET and only logs the reply or the error.
    /// </summary>
    IEnumerator regiest_get()
    {
        Debug.Log("========regiest_get===3333==");
        WWW getdata = new WWW(httpURL);
        yield return getdata;
        if (getdata.error != null)
        {
            Debug.Log("===regiest_get====error===" + getdata.error);
        }
        else
        {
            Debug.Log("===regiest_get===text====" + getdata.text);
        }
    }

    /// <summary>
    /// Posts the current player's account name and stores the reply text in
    /// CommonParent.androidbuy_str; on error it only logs.
    /// </summary>
    private IEnumerator androidbuy_post()
    {
        Debug.Log("========androidbuy_post===1111==");
        //   post 上传
        WWWForm form = new WWWForm();
        string username = GlobalClass.CurrentPlayer.Account;
        form.AddField("loginname", username);
        WWW getdata = new WWW(httpAndroidBuy, form);
        yield return getdata;
        if (getdata.error != null)
        {
            Debug.Log("===androidbuy_post====error===" + getdata.error);
        }
        else
        {
            Debug.Log("===androidbuy_post===text====" + getdata.text);
            CommonParent.androidbuy_str = getdata.text;
        }

    }
    /// <summary>
    /// Started by ReLogin on each login attempt; stores the reply in CommonParent.fenxiang_content,
    /// which stays unchanged on error.
    /// </summary>
    public IEnumerator fenxiang_post()
    {
        Debug.Log("========fenxiang_post===3333==");
        //   post 上传
        WWWForm form = new WWWForm();
        form.AddField("AndContent", "1");
        WWW getdata = new WWW(httpURLfenxiang, form);
        yield return getdata;
        if (getdata.error != null)
        {
            Debug.Log("===fenxiang_post====error===" + getdata.error);
        }
        else
        {
            Debug.Log("===fenxiang_post===text====" + getdata.text);
            CommonParent.fenxiang_content = getdata.text;
        }
    }
    /// <summary>
    /// Started alongside fenxiang_post; stores the reply in CommonParent.fenxiang_ImgUrl.
    /// </summary>
    public IEnumerator fenxiangimg_post()
    {
        Debug.Log("========fenxiangimg_post===3333==");
        //   post 上传
        WWWForm form = new WWWForm();
        form.AddField("AndImg", "2");
        WWW getdata = new WWW(httpImgURLfenxiang, form);
        yield return getdata;
        if (getdata.error != null)
        {
            Debug.Log("===fenxiangimg_post====error===" + getdata.error);
        }
        else
        {
            Debug.Log("===fenxiangimg_post===text====" + getdata.text);
            CommonParent.fenxiang_ImgUrl = getdata.text;
        }
    }


    /// <summary>
    /// Posts the ID number, account, password and nickname to the registration URL, then turns the
    /// reply text into a hint; the passport and sex arguments are not added to the form.
    /// </summary>
    IEnumerator regiest_post(string uname, string unick, string pwd, string shenfenzhen, string passport, bool sex)
    {
        Debug.Log("========regiest_post===3333=="+ shenfenzhen);
        //   post 上传
        WWWForm form = new WWWForm();
        form.AddField("shenfenzhen", shenfenzhen);
        form.AddField("username", uname);
        form.AddField("password", pwd);
        form.AddField("nickname", unick);


        // The URL comes from the HALL_REG_URL node read when the object was built.
        WWW getdata = new WWW(httpURL,form);
        yield return getdata;
        if (getdata.error != null)
        {
            Debug.Log("===regiest_post====error===" + getdata.error);
        }
        else
        {
            Debug.Log("===regiest_post===text====" + getdata.text);
            NGUITools.SetActive(Loading_Sprite1, false);

        }
        // The reply is a code string: "1" is success, other codes show a message on the account,
        // nickname, password or general hint, and "2", "3", "14" or anything unknown show nothing.
        switch (getdata.text)
        {
            case "0"://出现异常,请联系客服
                NGUITools.SetActive(congfuzcTiShi, true);
                congfuzcTiShi.GetComponent<UILabel>().text = "出现异常,请联系客服";
                congfuzcTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                congfuzcTiShi.GetComponent<TweenAlpha>().Play();
                congfuzcTiShi.GetComponent<TweenScale>().ResetToBeginning();
                congfuzcTiShi.GetComponent<TweenScale>().Play();
                break;
            // Success clears all four form inputs, closes the panel and shows the success object
            // for two seconds.
            case "1":
                Common.FindChild(zhuchepanel, "zhuche_Username").GetComponent<UIInput>().value = string.Empty;
                Common.FindChild(zhuchepanel, "zhuche_Nickname").GetComponent<UIInput>().value = string.Empty;
                Common.FindChild(zhuchepanel, "zhuche_PassWord").GetComponent<UIInput>().value = string.Empty;
                Common.FindChild(zhuchepanel, "zhuche_PassWord_confirm").GetComponent<UIInput>().value = string.Empty;

                NGUITools.SetActive(zhuchepanel, false);
                NGUITools.SetActive(zhucechenggong, true);
                yield return new WaitForSeconds(2f);
                NGUITools.SetActive(zhucechenggong, false);
                break;
            case "2"://昵称无法识别
                break;
            case "3"://账号无法识别
                break;
            case "4"://该昵称格式不正确
                NGUITools.SetActive(nickTiShi, true);
                nickTiShi.GetComponent<UILabel>().text = "该昵称格式不正确! ";
                nickTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                nickTiShi.GetComponent<TweenAlpha>().Play();
                nickTiShi.GetComponent<TweenScale>().ResetToBeginning();
                nickTiShi.GetComponent<TweenScale>().Play();
                break;
            case "5":
                NGUITools.SetActive(nameTiShi, true);
                nameTiShi.GetComponent<UILabel>().text = "该账号已被使用! ";
                nameTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                nameTiShi.GetComponent<TweenAlpha>().Play();
                nameTiShi.GetComponent<TweenScale>().ResetToBeginning();
                nameTiShi.GetComponent<TweenScale>().Play();
                break;
            case "6":
                NGUITools.SetActive(nickTiShi, true);
                nickTiShi.GetComponent<UILabel>().text = "账号和昵称不能相同！";
                nickTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                nickTiShi.GetComponent<TweenAlpha>().Play();
                nickTiShi.GetComponent<TweenScale>().ResetToBeginning();
                nickTiShi.GetComponent<TweenScale>().Play();
                break;
            case "7":
                NGUITools.SetActive(pwdTiShi, true);
                pwdTiShi.GetComponent<UILabel>().text = "账号和密码不能相同！";
                pwdTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                pwdTiShi.GetComponent<TweenAlpha>().Play();
                pwdTiShi.GetComponent<TweenScale>().ResetToBeginning();
                pwdTiShi.GetComponent<TweenScale>().Play();
                break;
            case "8":
                NGUITools.SetActive(nameTiShi, true);
                nameTiShi.GetComponent<UILabel>().text = "账号格式不正确！";
                nameTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                nameTiShi.GetComponent<TweenAlpha>().Play();
                nameTiShi.GetComponent<TweenScale>().ResetToBeginning();
                nameTiShi.GetComponent<TweenScale>().Play();
                break;
            case "9": //未开放注册
                NGUITools.SetActive(congfuzcTiShi, true);
                congfuzcTiShi.GetComponent<UILabel>().text = "未开放注册,请稍后再试";
                congfuzcTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                congfuzcTiShi.GetComponent<TweenAlpha>().Play();
                congfuzcTiShi.GetComponent<TweenScale>().ResetToBeginning();
                congfuzcTiShi.GetComponent<TweenScale>().Play();
                break;
            case "10":
                NGUITools.SetActive(nameTiShi, true);
                nameTiShi.GetComponent<UILabel>().text = "账号包含有被禁止的字符";
                nameTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                nameTiShi.GetComponent<TweenAlpha>().Play();
                nameTiShi.GetComponent<TweenScale>().ResetToBeginning();
                nameTiShi.GetComponent<TweenScale>().Play();
                break;
            case "11":
                NGUITools.SetActive(nickTiShi, true);
                nickTiShi.GetComponent<UILabel>().text = "昵称包含有被禁止的字符";
                nickTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                nickTiShi.GetComponent<TweenAlpha>().Play();
                nickTiShi.GetComponent<TweenScale>().ResetToBeginning();
                nickTiShi.GetComponent<TweenScale>().Play();
                break;
            case "12":
                NGUITools.SetActive(congfuzcTiShi, true);
                congfuzcTiShi.GetComponent<UILabel>().text = "30分钟内无法重复注册";
                congfuzcTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                congfuzcTiShi.GetComponent<TweenAlpha>().Play();
                congfuzcTiShi.GetComponent<TweenScale>().ResetToBeginning();
                congfuzcTiShi.GetComponent<TweenScale>().Play();
                break;
            case "13":
                NGUITools.SetActive(nickTiShi, true);
                nickTiShi.GetComponent<UILabel>().text = "该昵称已被使用！";
                nickTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                nickTiShi.GetComponent<TweenAlpha>().Play();
                nickTiShi.GetComponent<TweenScale>().ResetToBeginning();
                nickTiShi.GetComponent<TweenScale>().Play();
                break;
            case "14":       //身份证号未通过实名验证
                
                break;
            default:
                break;
        }     
    }




    /// <summary>
    /// IsAgree becomes the opposite of the toggle's value as read when the press event fires.
    /// </summary>
    private void Checkboxde(GameObject go, bool state)
    {
        if (go.GetComponent<UIToggle>().value)
        {
            this.IsAgree = false;
        }
        else
        {
            this.IsAgree = true;
        }
    }
    /// <summary>
    /// IsRememberPw becomes the opposite of the toggle's value as read when the press event fires;
    /// ReLogin saves it to PlayerPrefs on the next attempt.
    /// </summary>
    private void remberpas(GameObject go, bool state)
    {
        if (go.GetComponent<UIToggle>().value)
        {
            this.IsRememberPw = false;
        }
        else
        {
            this.IsRememberPw = true;
        }
    }
    /// <summary>
    /// Handles the login click: it rejects empty fields or a refused agreement with a 2.5-second
    /// hint, otherwise saves the remember flag and credentials, then connects or logs in directly,
    /// and starts the two share downloads.
    /// </summary>
    private void ReLogin(GameObject go, bool state)
    {
        // A manual click always uses the account login, even if Init turned on the openId path
        // from saved data.
        GlobalClass.iswixinilogin = false;
        // While an attempt is in progress, further clicks only show the loading sprite.
        if (!IsStartLoadIng)
        {
            IsStartLoadIng = true;
            // The host name is resolved on every attempt, before the field checks, and stored for
            // ConnectServer.
            GlobalClass.HallInfo.lobbyIpAddr = Common.GetHostByUrl(this.serverIp1);
            // Each early return clears IsStartLoadIng so the user can correct the field and click
            // again.
            if (string.IsNullOrEmpty(this.username))
            {
                this.Qipaotishi = qipao.Namempty;
                this.ParentObject.StartCoroutine(ShowQipao(2.5f));
                this.IsStartLoadIng = false;
                NGUITools.SetActive(Loading_Sprite1, false);
                return;
            }
            if (string.IsNullOrEmpty(this.password))
            {
                this.Qipaotishi = qipao.Pwempty;
                this.ParentObject.StartCoroutine(ShowQipao(2.5f));
                this.IsStartLoadIng = false;
                NGUITools.SetActive(Loading_Sprite1, false);
                return;
            }

            if (!this.IsAgree)
            {
                this.Qipaotishi = qipao.Agree;
                this.ParentObject.StartCoroutine(ShowQipao(2.5f));
                this.IsStartLoadIng = false;
                NGUITools.SetActive(Loading_Sprite1, false);
                return;
            }           
            PlayerPrefs.SetInt("issaveplayerlogininfo", !this.IsRememberPw ? 0 : 1);
            GlobalClass.CurrentPlayer.Account = this.username;
            GlobalClass.CurrentPlayer.Pwd = this.password;
            // Without a connection the login is sent from OnConnection once the connect succeeds;
            // with one it is sent at once.
            if (!this.ParentObject.HallClient.IsConnected)
            {
                this.ParentObject.HallClient.ConnectServer(GlobalClass.HallInfo.lobbyIpAddr, GlobalClass.HallInfo.port);
            }
            else
            {
                this.ParentObject.HallClient.LoginIn(string.Format("{0}:{1}", "203.0.113.10", GlobalClass.HallInfo.port), this.username, this.password);
            }

            this.ParentObject.StartCoroutine(fenxiang_post());
            this.ParentObject.StartCoroutine(fenxiangimg_post());
        }
        else
        {
              
             // A click during an attempt in progress shows the loading sprite again.
             NGUITools.SetActive(Loading_Sprite1, true); 
            
        }
    }
    #endregion

    #region 下拉菜单
    /// <summary>
    /// Adds every saved name to the drop-down and selects the most recent one; with no saved
    /// accounts the list stays empty.
    /// </summary>
    private void PopupLs()
    {
        for (int i = 0; i < this.HistoryPlayers.Count; i++)
        {
            PlayerLoginInfo ply = this.HistoryPlayers[i];
            PopupList.GetComponent<UIPopupList>().items.Add(ply.Name);
            PopupList.GetComponent<UIPopupList>().value = this.HistoryPlayers[0].Name;
           
        }
    }
    #endregion
    #region 弹出提示
    /// <summary>
    /// Shows the hint chosen by Qipaotishi for the given number of seconds by holding Showqipao
    /// true, which QiPaoType reads on each ShowWindow call.
    /// </summary>
    private IEnumerator ShowQipao(float time)
    {
        // If one of the five login hints is already visible, it returns at once without touching
        // Showqipao, so a showing hint is neither extended nor replaced.
        if (zmTiShi.activeInHierarchy || pTiShi.activeInHierarchy || logTiShi.activeInHierarchy || XTiShi.activeInHierarchy || faileTiShi.activeInHierarchy)
        {
            yield break;
        }
        this.Showqipao = true;
        yield return new WaitForSeconds(time);
        this.Showqipao = false;
    }

    /// <summary>
    /// Turns the timer flag into visibility: while Showqipao is true it shows and animates the
    /// bubble for Qipaotishi, otherwise it hides every bubble and rewinds its tweens.
    /// </summary>
    private void QiPaoType()
    {
        if (Showqipao)
        {
            if (Qipaotishi == qipao.Namempty)
            {
                // The activeInHierarchy test keeps the tweens from restarting on every call while
                // the bubble is already showing.
                if (!zmTiShi.activeInHierarchy)
                {
                    NGUITools.SetActive(zmTiShi, true);
                    zmTiShi.GetComponent<UILabel>().text = "账号不能为空！";
                    zmTiShi.GetComponent<TweenScale>().Play();
                    zmTiShi.GetComponent<TweenAlpha>().Play();
                }
                
            }
            else if (Qipaotishi == qipao.Pwempty)
            {
                if (!pTiShi.activeInHierarchy)
                {
                    NGUITools.SetActive(pTiShi, true);
                    pTiShi.GetComponent<UILabel>().text = "密码不能为空！";
                    pTiShi.GetComponent<TweenScale>().Play();
                    pTiShi.GetComponent<TweenAlpha>().Play();
                }
               
            }
            else if (Qipaotishi == qipao.Error)
            {
                if (!logTiShi.activeInHierarchy)
                {
                    NGUITools.SetActive(logTiShi, true);
                    logTiShi.GetComponent<UILabel>().text = "您的账号或密码错误！";                   
                    logTiShi.GetComponent<TweenScale>().Play();
                    logTiShi.GetComponent<TweenAlpha>().Play();
                }
                               
            }
            else if (Qipaotishi == qipao.havelogined)
            {
                if (!logTiShi.activeInHierarchy)
                {
                    NGUITools.SetActive(logTiShi, true);
                    logTiShi.GetComponent<UILabel>().text = "该账号已经登录！";
                    logTiShi.GetComponent<TweenScale>().Play();
                    logTiShi.GetComponent<TweenAlpha>().Play();
                }
            }
            else if (Qipaotishi == qipao.Agree)
            {
                if (!XTiShi.activeInHierarchy)
                {
                    NGUITools.SetActive(XTiShi, true);
                    XTiShi.GetComponent<UILabel>().text = "您是否同意条款?";                   
                    XTiShi.GetComponent<TweenScale>().Play();
                    XTiShi.GetComponent<TweenAlpha>().Play();
                }                
            }
            else if (this.Qipaotishi == qipao.ConncetServerFaile)
            {

                if (!faileTiShi.activeInHierarchy)
                {
                    NGUITools.SetActive(faileTiShi, true);
                    faileTiShi.GetComponent<UILabel>().text = "连接服务器失败,稍后再试";                   
                    faileTiShi.GetComponent<TweenScale>().Play();
                    faileTiShi.GetComponent<TweenAlpha>().Play();
                    NGUITools.SetActive(Loading_Sprite1, false);

                }
   
            }
        }
        else
        {
            // Rewinding on hide makes the next show play the fade and scale from the start.
            if (zmTiShi.activeInHierarchy)
            {
                NGUITools.SetActive(zmTiShi, false);
                zmTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                zmTiShi.GetComponent<TweenScale>().ResetToBeginning();
            }
            if (pTiShi.activeInHierarchy)
            {
                NGUITools.SetActive(pTiShi, false);
                pTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                pTiShi.GetComponent<TweenScale>().ResetToBeginning();
            }
            if (logTiShi.activeInHierarchy)
            {
                NGUITools.SetActive(logTiShi, false);
                logTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                logTiShi.GetComponent<TweenScale>().ResetToBeginning();
            }
            if (XTiShi.activeInHierarchy)
            {
                NGUITools.SetActive(XTiShi, false);
                XTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                XTiShi.GetComponent<TweenScale>().ResetToBeginning();
            }
            if (faileTiShi.activeInHierarchy)
            {
                NGUITools.SetActive(faileTiShi, false);
                faileTiShi.GetComponent<TweenAlpha>().ResetToBeginning();
                faileTiShi.GetComponent<TweenScale>().ResetToBeginning();
            }
        }        
    }
    #endregion

    /// <summary>
    /// Runs after the server reports success: it updates and saves the account history, sends a
    /// request to the hall server, then switches to the hall now or when resources are loaded.
    /// </summary>
    private void JumpHallSence()
    {
        if (IsRememberPw)
        {
            // The current account is removed and reinserted at index 0 so the latest login is
            // first and prefills the form next time.
            PlayerLoginInfo ply = new PlayerLoginInfo(this.username, this.password, false);
            this.HistoryPlayers.Remove(ply);
            this.HistoryPlayers.Insert(0, ply);
            // Keeps at most five accounts by dropping the oldest entries from the end.
            while (this.HistoryPlayers.Count > 5)
            {
                this.HistoryPlayers.RemoveAt(this.HistoryPlayers.Count - 1);
            }
        }
        else
        {
            // Without remember-password the account is still listed, but with an empty password.
            PlayerLoginInfo ply = new PlayerLoginInfo(this.username, string.Empty, false);
            this.HistoryPlayers.Remove(ply);
            this.HistoryPlayers.Insert(0, ply);
            while (this.HistoryPlayers.Count > 5)
            {
                this.HistoryPlayers.RemoveAt(this.HistoryPlayers.Count - 1);
            }
        }
        // The openId history is only updated and saved when this login used the openId path.
        if (GlobalClass.iswixinilogin)
        {
                PlayerLoginInfo ply = new PlayerLoginInfo(GlobalClass.openId, GlobalClass.wixinpassword, false);
                this.HistoryPlayers_WX.Remove(ply);
                this.HistoryPlayers_WX.Insert(0, ply);
            PlayerPrefs.SetString("playerwxlogininfolist", this.HistoryPlayers_WX.ToString());

            Debug.Log("===JumpHallSence=====GlobalClass.iswixinilogin==="+ GlobalClass.iswixinilogin);
        }
       
            // The account history is written on every successful login, whichever path was used.
            PlayerPrefs.SetString("playerlogininfolist", this.HistoryPlayers.ToString());
            this.ParentObject.HallClient.SendData(200, 215); 
       

        // If resources are still loading, IsJumpHallHelp defers the switch to a later ShowWindow
        // call.
        if (GlobalClass.LoadLoginRes)
        {
            this.JumpHallSenceHelp();
        }
        else
        {
            this.IsJumpHallHelp = true;
            Common.Log("资源不能没有加载。。。。。。。。。。。。。");
        }
    }

    /// <summary>
    /// Lets the Hall load its data, flags hall data for request, restores the window size and hides
    /// the login screen.
    /// </summary>
    private void JumpHallSenceHelp()
    {
        this.ParentObject.InitData();
        GlobalClass.IsRequestHallData = true;
        Screen.SetResolution(1024, 768, false);
        NGUITools.SetActive(Login, false);
    }
    /// <summary>
    /// Login-failure, unknown-account and wrong-password replies all show the same Error hint for
    /// 2.5 seconds, hide the loading sprite and clear IsStartLoadIng; the message argument is not
    /// read.
    /// </summary>
    public void LoginFail(object message)
    {
        this.Qipaotishi = qipao.Error;
        this.IsStartLoadIng = false;
        this.ParentObject.StartCoroutine(ShowQipao(2.5f));
        NGUITools.SetActive(Loading_Sprite1, false);
    }
    public void AccountNotExist(object message)
    {
        this.Qipaotishi = qipao.Error;
        NGUITools.SetActive(Loading_Sprite1, false);
        Common.Log("__________________________________________________");
        this.IsStartLoadIng = false;
        this.ParentObject.StartCoroutine(ShowQipao(2.5f));
    }
    public void PasswordWrong(object message)
    {
        Debug.Log("====isrec==11111===");
        this.Qipaotishi = qipao.Error;
        this.IsStartLoadIng = false;
        this.ParentObject.StartCoroutine(ShowQipao(2.5f));

        NGUITools.SetActive(Loading_Sprite1, false);
    }
    /// <summary>
    /// Shows the already-logged-in hint for 2.5 seconds and re-enables login.
    /// </summary>
    public void RepeatLogin(object message)
    {
        this.Qipaotishi = qipao.havelogined;
        this.IsStartLoadIng = false;
        NGUITools.SetActive(Loading_Sprite1, false);
        this.ParentObject.StartCoroutine(ShowQipao(2.5f));
    }
    /// <summary>
    /// The only success path shown here: it hands off to JumpHallSence.
    /// </summary>
    public void LobbyLoginSuccess(object message)
    {
        this.JumpHallSence();
    }
}
