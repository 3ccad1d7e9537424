using System;
using System.IO;
using System.Xml;

/// <summary>
/// Reads the client settings file Config/Config.xml beside the program. A node path is an XPath
/// from the root, e.g. "Config/Hall/PayCenterUrl"; a missing node reads as an empty string.
/// </summary>
public class Config
{
    private static Config instance = null;
    private XmlDocument doc;

    private Config()
    {
        doc = new XmlDocument();
        doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Config.xml"));
    }

    public static Config GetInstance()
    {
        if (instance == null)
        {
            instance = new Config();
        }
        return instance;
    }

    public string GetNodeValue(string node)
    {
        XmlNode xmlNode = doc.SelectSingleNode(node);
        if (xmlNode == null)
        {
            return string.Empty;
        }
        return xmlNode.InnerText.Trim();
    }
}
