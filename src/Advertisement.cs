/*
 * Holds one advertisement: a numeric id (-1 when unset), its image texture and a click-through URL
 * that is trimmed of surrounding whitespace both in the constructor and in the setter.
 */
using UnityEngine;

public class Advertisement
{
    #region 属性
    private int id;

    public int Id
    {
        get { return id; }
        set { id = value; }
    }
    private Texture2D texture2D;

    public Texture2D Texture2D
    {
        get { return texture2D; }
        set { texture2D = value; }
    }
    private string url;

    public string Url
    {
        get { return url; }
        set { url = value.Trim(); }
    }
    #endregion
    public Advertisement()
    {
        id = -1;
        texture2D = null;
        url = string.Empty;
    }
    public Advertisement(int id,Texture2D texture,string url)
    {
        this.id = id;
        this.texture2D = texture;
        this.url = url.Trim();
    }
}
