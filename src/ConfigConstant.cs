/*
 * Holds fixed strings for the hall client: most are slash-separated key paths under
 * "Config/Hall/", a few use other roots, and the last group are file and directory names plus a
 * literal version. Being const, each value is copied into every place that uses it at compile
 * time.
 */
using UnityEngine;

public partial class ConfigConstant
{
	public const string HALL_SERVER_IP = "Config/Hall/ServerIp"; //大厅登陆
    public const string HALL_SCONDE_IP = "Config/Hall/SecondServerIp"; //备用IP
	public const string HALL_SERVER_PORT = "Config/Hall/ServerPort";
	public const string HALL_ZONE_NAME = "Config/Hall/ZoneName";
	public const string HALL_EXTENTION_NAME = "Config/Hall/ExtentionName";

	/// <summary>
	/// Unlike the neighbouring URL keys, this and HALL_INDEX_URL sit under the "URlConfig" root,
	/// not "Config/Hall".
	/// </summary>
	public const string HALL_REG_URL = "URlConfig/RegUrl"; //注册地址
	public const string HALL_GET_PASSWORD_URL = "Config/Hall/GetPasswordUrl"; 
	public const string HALL_USER_REGULATION_URL = "Config/Hall/UserRegulationsUrl"; 
	public const string HALL_INDEX_URL = "URlConfig/IndexUrl";//主页
	public const string HALL_BLUE_DIAMOND_MEMBER_URL = "Config/Hall/BlueDiamondMemberUrl";
	public const string HALL_BBS_URL = "Config/Hall/BBSrUrl";
	public const string HALL_SITELOGIN_URL = "Config/Hall/WebSiteLoginUrl";
	public const string HALL_PAY_CENTER_URL = "Config/Hall/PayCenterUrl";
	public const string HALL_Prize_URL = "Config/Hall/PrizeUrl";    //抽奖活动
	public const string HALL_ALTER_PLAYERINFO_URL = "Config/Hall/AlterPlayerInfoUrl";
	public const string HALL_HELP_CENTER_URL = "Config/Hall/HelpCenterUrl";
	public const string HALL_COMPLAINT_CENTER_URL = "Config/Hall/ComplaintCenterUrl";
	public const string HALL_SERVICE_CENTER_URL = "Config/Hall/ServiceCenterUrl";
	public const string HALL_ADVERTISEMENT_URL = "Config/Hall/AdvertisementUrl";
	public const string HALL_UPLOAD_PHOTO_URL = "Config/Hall/UploadPhotoUrl";//上传头像
	
	/// <summary>
	/// Keyed under "GameExtention/YBMJ", apart from the hall settings.
	/// </summary>
	public const string GAME_YBMJ_EXTENTION_NAME = "GameExtention/YBMJ/ExtentionName";

	public const string HALL_GameRule_YBMJ = "Config/Hall/GameRule_YBMJ";
	public const string HALL_GameRule_JLMJ = "Config/Hall/GameRule_JLMJ";
    public const string HALL_GameRule_YBHS = "Config/Hall/GameRule_YBHS";
    public const string HALL_GameRule_JLHS = "Config/Hall/GameRule_JLHS";

    public const string HALL_GameRule_DDZ = "Config/Hall/GameRule_DDZ";
	public const string HALL_GameRule_DZMJ = "Config/Hall/GameRule_DZMJ";

	public const string HALL_GAMEINFO = "Config/Hall/GameInfo";
	
	/// <summary>
	/// First of three heartbeat keys; this name maps to the "NoResponseCount" entry.
	/// </summary>
	public const string HeartResponseCount = "Config/Hall/NoResponseCount";
	public const string HeartSendTimer = "Config/Hall/HeartSendTimer";
	public const string IsStartHeart = "Config/Hall/IsStartHeart";

    /// <summary>
    /// Same path as HALL_GameRule_YBHS, so both names read one entry.
    /// </summary>
    public const string GameRule_YBHS = "Config/Hall/GameRule_YBHS";

    public const string Mission_Url = "Config/Hall/MissionUrl"; //任务

    public const string IsStartPing = "Config/Hall/StartPing";//是否开启网络指示器

    /// <summary>
    /// A literal version value, not a lookup path.
    /// </summary>
    public const string HALL_Ipad_Version = "1.1";

	public const string GAMECHATFilter_CONFIG = "Config/Hall/GameChatFilter";
	public const string GAMEACTIVITY_PATH = "GameActivity.xml"; //游戏活动
	public const string HALL_AD_DIRECTORY = "Advertisement"; //广告图片目录
	/// <summary>
	/// This and the temp directory end in a slash, so a file name can be appended directly;
	/// HALL_AD_DIRECTORY has none.
	/// </summary>
	public const string HALL_USER_DATA_DIRECTORY = "UserData/"; //用户数据目录
	public const string HALL_TEMP_DATA_DIRECTORY = "Temp/"; //临时数据目录
	
}
