/*
 * Reads and edits XML held as strings. Most methods parse their input into a new XmlDocument, pick
 * the first node matching an XPath through SelectSingleNode, apply the read or change, and return
 * the whole document via OuterXml. No state is kept, so edits are chained by passing each returned
 * string to the next call. Failures are logged and give an empty string, or false from SaveXml.
 */
using System;
using System.Xml;

public class XmlHelper
{
    public XmlHelper()
    {
    }

    public static string GetXml(string path)
    {
        string strXML = string.Empty;
        try
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);

            strXML = doc.OuterXml;
        }
        catch (Exception ex)
        {
            Common.Log(ex.Message);
        }

        return strXML;
    }

    public static string GetNode(string xml, string node)
    {
        string strXML = string.Empty;

        try
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            XmlNode xmlNode = doc.SelectSingleNode(node);
            // A path matching nothing leaves xmlNode null, so this line throws and an empty string
            // is returned.
            strXML = xmlNode.OuterXml;
        }
        catch (System.Exception ex)
        {
            Common.Log(ex.Message);
        }

        return strXML;
    }


    public static string Read(string xml, string node, string attribute)
    {
        string strValue = string.Empty;

        try
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            XmlNode xn = doc.SelectSingleNode(node);
            if (xn == null)
            {
                strValue = string.Empty;
                return strValue;
            }

            // An empty attribute name reads the text instead. For example, "<a x='1'>t</a>" with
            // node "/a" gives "1" for "x" and "t" for "". A missing attribute throws here and
            // yields an empty string.
            strValue = attribute.Equals(string.Empty) ? xn.InnerText : xn.Attributes[attribute].Value;
        }
        catch (Exception ex)
        {
            Common.Log(ex.Message);
        }

        return strValue;
    }

    /// <summary>
    /// insert a element or attribute
    /// </summary>
    /// <param name="node">要插入为子节点的父节点</param>
    /// <param name="element">要添加的节点</param>
    /// <param name="attribute">要添加的属性</param>
    /// <param name="value">属性或element的值</param>
    /// <returns></returns>
    public static string Insert(string xml, string node, string element, string attribute, string value)
    {
        string strXML = string.Empty;
        try
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            XmlNode xn = doc.SelectSingleNode(node);

            // For example, node "/a" with element "b", no attribute and value "v" appends <b>v</b>
            // to a. With no element and attribute "x", a gets x="v". If both are empty, the
            // document comes back unchanged.
            if (element.Equals(string.Empty))
            {
                //添加属性
                if (!attribute.Equals(string.Empty))
                {
                    XmlElement el = (XmlElement)xn;
                    el.SetAttribute(attribute, value);
                }
            }
            else
            {
                //添加节点
                XmlElement xe1 = doc.CreateElement(element);
                //添加属性          
                if (attribute.Equals(string.Empty))
                {
                    xe1.InnerText = value;
                }

                else
                {
                    xe1.SetAttribute(attribute, value);
                }

                xn.AppendChild(xe1);
            }

            strXML = doc.OuterXml;
        }
        catch (System.Exception ex)
        {
            Common.Log(ex.Message);
        }

        return strXML;
    }


    /// <summary>
    /// 更新节点的属性和值
    /// </summary>
    /// <param name="node">节点路径</param>
    /// <param name="attribute">属性</param>
    /// <param name="value">节点或属性的值</param>
    /// <returns></returns>
    public static string Update(string xml, string node, string attribute, string value)
    {
        string strXML = string.Empty;
        try
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            XmlNode xn = doc.SelectSingleNode(node);
            XmlElement el = (XmlElement)xn;
            // With no attribute name, the value replaces all of the element's content, child
            // elements included.
            if (attribute.Equals(string.Empty))
            {
                el.InnerText = value;
            }
            else
            {
                el.SetAttribute(attribute, value);
            }

            strXML = doc.OuterXml;
        }
        catch (System.Exception ex)
        {
            Common.Log(ex.Message);
        }

        return strXML;
    }

    /// <summary>
    /// 删除节点的属性或一个节点
    /// </summary>
    /// <param name="node">节点路径</param>
    /// <param name="attribute">属性</param>
    /// <returns></returns>
    public static string Delete(string xml, string node, string attribute)
    {
        string strXML = string.Empty;

        try
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            XmlNode xn = doc.SelectSingleNode(node);
            // The cast runs first, so the node must be an element even when the whole node is
            // removed.
            XmlElement el = (XmlElement)xn;
            if (attribute.Equals(string.Empty))
            {
                xn.ParentNode.RemoveChild(xn);
            }
            else
            {
                el.RemoveAttribute(attribute);
            }

            strXML = doc.OuterXml;
        }
        catch (System.Exception ex)
        {
            Common.Log(ex.Message);
        }

        return strXML;
    }

    /// <summary>
    /// save a xml
    /// </summary>
    /// <param name="path">要保存的位置全路径</param>
    public static bool SaveXml(string xml, string path)
    {
        bool status = false;

        try
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            // Writes over any existing file; the method returns true only when both parsing and
            // writing succeed.
            doc.Save(path);
            status = true;
        }
        catch (System.Exception ex)
        {
            Common.Log(ex.Message);
            return false;
        }

        return status;
    }
}
