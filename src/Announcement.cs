/*
 * Holds one announcement: an id (-1 by default), its message text and an optional link URL; the
 * URL is trimmed on construction and on assignment, while the message is stored as given.
 */
using UnityEngine;

public class Announcement {
    #region 属性
    private int id;

    public int Id
    {
        get { return id; }
        set { id = value; }
    }

    private string message;

    public string Message
    {
        get { return message; }
        set { message = value; }
    }

    private string url;

    public string Url
    {
        get { return url; }
        set { url = value.Trim(); }
    }
    #endregion
    public Announcement()
    {
        id = -1;
        message = string.Empty;
        url = string.Empty;
    }
    public Announcement(int id, string message, string url)
    {
        this.id = id;
        this.message = message;
        this.url = url.Trim();
    }
}
