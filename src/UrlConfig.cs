using System;
using System.IO;
using System.Xml;

/// <summary>
/// Reads the web addresses in Config/UrlConfig.xml beside the program (root "URlConfig"). A
/// missing node reads as an empty string.
/// </summary>
public class UrlConfig
{
    private static UrlConfig instance = null;
    private XmlDocument doc;

    private UrlConfig()
    {
        doc = new XmlDocument();
        doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "UrlConfig.xml"));
    }

    public static UrlConfig Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UrlConfig();
            }
            return instance;
        }
    }

    public string GetNode(string node)
    {
        XmlNode xmlNode = doc.SelectSingleNode(node);
        if (xmlNode == null)
        {
            return string.Empty;
        }
        return xmlNode.InnerText.Trim();
    }
}
