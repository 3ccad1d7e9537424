/*
 * A lazily created single instance holding two integer flags, IsAllowChatInSecret and
 * IsAllowInvited. RegetUserPrefs loads both from RegeditOperator by their MenuConstant keys, and
 * the properties also let callers set them directly.
 */
using System.Collections.Generic;
/**
 * 桌面提示
 */
public class UserPrefs
{
	private int isAllowChatInSecret;
	private int isAllowInvited;
	
	private static UserPrefs instance = null;
	
	public static UserPrefs getInstance()
	{
		if(instance==null)
		{
			instance = new UserPrefs();
		}
		return instance;
	}
	
	private UserPrefs()
	{
	}
	
	/**
	 * 重新获取
	 */
	private void RegetUserPrefs()
	{
		string[] keys={MenuConstant.ALLOW_CHAT_IN_SECRET,MenuConstant.ALLOW_INVITED};
		string regKey=string.Empty;
		Dictionary<string,string> dicValue=RegeditOperator.getKeysValue(keys,ref regKey);
		// A value that does not parse as an integer leaves the flag at 0; the dictionary must
		// contain both keys or the indexer throws.
		if(!int.TryParse(dicValue[MenuConstant.ALLOW_CHAT_IN_SECRET],out this.isAllowChatInSecret))
		{
			this.isAllowChatInSecret=0;
			Common.Log("isAllowChatInSecret:"+this.isAllowChatInSecret);
		}
		if(!int.TryParse(dicValue[MenuConstant.ALLOW_INVITED],out this.isAllowInvited))
		{
			this.isAllowInvited=0;
			Common.Log("isAllowInvited:"+this.isAllowInvited);
		}
	}	
	
	/**
	 *私聊
	 */
	public int IsAllowChatInSecret
	{
		get { return isAllowChatInSecret; }
		set { isAllowChatInSecret = value; }
	}
	
	/**
	 * 是否允许邀请游戏
	 */
	public int IsAllowInvited
	{
		get { return isAllowInvited; }
		set { isAllowInvited = value; }
	}
}
