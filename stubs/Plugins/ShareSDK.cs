// Stand-in for the ShareSDK Unity plug-in (Mob, namespace cn.sharesdk.unity3d): WeChat sign-in and share.
// No share client is installed here: IsClientValid is false and every request answers Fail through its
// handler, with the error in the result table.
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
	public enum PlatformType
	{
		SinaWeibo = 1,
		QQ = 24,
		WeChat = 22,
		WeChatMoments = 23,
	}

	public enum ResponseState
	{
		Begin = 0,
		Success = 1,
		Fail = 2,
		Cancel = 3,
	}

	public class ContentType
	{
		public const int Auto = 0;
		public const int Text = 1;
		public const int Image = 2;
		public const int Webpage = 4;
	}

	/// <summary>
	/// What to share; the Set calls fill a table of fields.
	/// </summary>
	public class ShareContent
	{
		Hashtable shareParams = new Hashtable();

		public void SetText(string text) { shareParams["text"] = text; }
		public void SetTitle(string title) { shareParams["title"] = title; }
		public void SetTitleUrl(string url) { shareParams["titleUrl"] = url; }
		public void SetImageUrl(string url) { shareParams["imageUrl"] = url; }
		public void SetUrl(string url) { shareParams["url"] = url; }
		public void SetSite(string site) { shareParams["site"] = site; }
		public void SetSiteUrl(string url) { shareParams["siteUrl"] = url; }
		public void SetComment(string comment) { shareParams["comment"] = comment; }
		public void SetShareType(int type) { shareParams["type"] = type; }

		public Hashtable GetShareParamsHashtable() { return shareParams; }
	}

	public class ShareSDK : MonoBehaviour
	{
		public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

		public EventHandler authHandler;
		public EventHandler shareHandler;
		public EventHandler showUserHandler;

		int reqID;

		/// <summary>
		/// Whether the platform's app is installed: never here.
		/// </summary>
		public bool IsClientValid(PlatformType type) { return false; }

		public int Authorize(PlatformType type) { return Fail(authHandler, type); }

		public int GetUserInfo(PlatformType type) { return Fail(showUserHandler, type); }

		public int ShareContent(PlatformType type, ShareContent content) { return Fail(shareHandler, type); }

		int Fail(EventHandler handler, PlatformType type)
		{
			int id = ++reqID;
			Hashtable error = new Hashtable();
			error["error_code"] = -1;
			error["error_msg"] = "client not installed";
			error["msg"] = "client not installed";
			error["stack"] = "";
			if (handler != null) handler(id, ResponseState.Fail, type, error);
			return id;
		}
	}
}
