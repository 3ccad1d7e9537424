/*
 * Wraps one static System.Net.WebClient shared by every instance to post form strings, upload
 * image bytes or files, and download files over HTTP. Each request method first sets the shared
 * client's Content-Type header, because headers stay on the client between calls. Dictionaries are
 * joined into key=value pairs separated by '&', and those pairs become either the body or the
 * query string. Most failures are caught and sent to Common.Log, so callers get an empty string,
 * null or errMsg instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.IO;

public class WebClient
{
    /// <summary>
    /// Created by the first constructor call and reused by all later instances, so headers,
    /// credentials and event handlers set through one instance apply to every other.
    /// </summary>
    private static System.Net.WebClient webClient;

    public delegate void OnUploadProgressChangedHandler(object sender, UploadProgressChangedEventArgs uploadEvent);

    public delegate void OnUploadFileCompletedEventHandler(object sender, UploadFileCompletedEventArgs completedEvent);

    /// <summary>
    /// Every construction reassigns the current user's default network credentials, even when the
    /// shared client already exists.
    /// </summary>
    public WebClient()
    {
        if (webClient == null)
            webClient = new System.Net.WebClient();

        webClient.Credentials = CredentialCache.DefaultNetworkCredentials;
    }

    //增加事件处理函数
    public void AddEventLister(OnUploadProgressChangedHandler OnUploadProgressEventHandler, OnUploadFileCompletedEventHandler OnUploadFileCompletedEventHandler)
    {
        // Because the client is static, these handlers stay attached for all instances until
        // RemoveEventLister is called with the same delegate instances.
        webClient.UploadFileCompleted += new UploadFileCompletedEventHandler(OnUploadFileCompletedEventHandler);
        webClient.UploadProgressChanged += new UploadProgressChangedEventHandler(OnUploadProgressEventHandler);
    }

    //删除事件处理函数
    public void RemoveEventLister(OnUploadProgressChangedHandler OnUploadProgressEventHandler, OnUploadFileCompletedEventHandler OnUploadFileCompletedEventHandler)
    {
        webClient.UploadProgressChanged -= new UploadProgressChangedEventHandler(OnUploadProgressEventHandler);
        webClient.UploadFileCompleted -= new UploadFileCompletedEventHandler(OnUploadFileCompletedEventHandler);
    }

    /// <summary>
    /// Posts the pairs as a form body and returns the reply text. For example, {a:"1", b:"2"} gives
    /// "a=1&amp;b=2". Keys and values are inserted as given, with no escaping. An empty dictionary
    /// sends nothing and returns an empty string, and so does a null dictionary or a failed
    /// request, after it is logged.
    /// </summary>
    public string GetResponse(string url, Dictionary<string, string> param)
    {
        webClient.Headers["Content-Type"] = "application/x-www-form-urlencoded";

        string response = string.Empty;
        try
        {
            if (param.Count <= 0)
                return response;

            StringBuilder strBuilder = new StringBuilder();
            foreach (string key in param.Keys)
            {
                if (strBuilder.Length == 0)
                {
                    strBuilder.Append(key + "=" + param[key]);
                    continue;
                }

                strBuilder.Append("&" + key + "=" + param[key]);
            }

            response = webClient.UploadString(url, strBuilder.ToString());
        }
        catch (Exception ex)
        {
            Common.Log(ex.Message);
        }

        return response;
    }

    /// <summary>
    /// 以字节流方式上传图片，与上传字典数据不同
    /// 需要上传个人唯一Id值
    /// </summary>
    /// <param name="url"></param>
    /// <param name="userId"></param>
    /// <param name="filePath"></param>
    /// <param name="paramName"></param>
    /// <param name="errMsg"></param>
    public void UploadImageWithByte(string url, string userId, string filePath, string paramName, ref string errMsg)
    {
        webClient.Headers["Content-Type"] = "image/png";

        try
        {
            // A missing file is thrown so that the catch below logs it and sets errMsg. Because
            // UploadFile sends asynchronously, errMsg only covers failures that happen before the
            // upload starts.
            if (!File.Exists(filePath))
            {
                errMsg = "图片不存在!";
                throw new Exception(errMsg);
            }

            byte[] fileBuffer = null;
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                fileBuffer = new byte[fs.Length];
                fs.Read(fileBuffer, 0, Convert.ToInt32(fs.Length));
                fs.Close();
            }

            UploadFile(url, userId, fileBuffer, paramName, ref errMsg);
        }
        catch (Exception ex)
        {
            errMsg = ex.Message;
            Common.Log(ex.Message);
        }

    }

    /// <summary>
    /// 上传字节数组、id可根据业务需要修改
    /// </summary>
    /// <param name="url"></param>
    /// <param name="userId"></param>
    /// <param name="fileBytes"></param>
    /// <param name="paramName"></param>
    /// <param name="errMsg"></param>
    public void UploadFile(string url, string userId, byte[] fileBytes, string paramName, ref string errMsg)
    {
        webClient.Headers["Content-Type"] = "image/png";
        try
        {
            // The payload is the id, one '_' byte, then the file. For example, userId "ab" with 3
            // file bytes gives 6 bytes: 'a' and 'b' at 0 and 1, '_' at 2, and the file at 3 to 5.
            // A character above 255 throws an OverflowException, which is logged and put into
            // errMsg.
            byte[] data = new byte[userId.Length + fileBytes.Length + 1];
            int index = 0;
            foreach (var item in userId)
            {
                data[index++] = Convert.ToByte(item);
            }
            data[index] = Convert.ToByte('_');
            foreach (var item in fileBytes)
            {
                // The pre-increment steps past the '_' before the first file byte is written.
                data[++index] = item;
            }

            // The Base64 text is prefixed with paramName and '=', and then copied one byte per
            // character.
            var base64String = Convert.ToBase64String(data);
            base64String = paramName + "=" + base64String;
            var content = new byte[base64String.Length];
            index = 0;
            foreach (var item in base64String)
            {
                content[index++] = Convert.ToByte(item);
            }


            var ub = new UriBuilder(url);
            Uri uri = ub.Uri;
            // Returns before the upload ends, and progress arrives through UploadProgressChanged.
            // The client runs one operation at a time, so another call on it before this upload
            // finishes throws, and that method's catch logs it.
            webClient.UploadDataAsync(uri, content);
        }
        catch (Exception ex)
        {
            errMsg = ex.Message;
            Common.Log(ex.Message);
        }
    }

    /// <summary>
    /// 将图片流以同步方式上传到Web服务器上， 并且可以将额外参数添加到URL中
    /// </summary>
    /// <param name="url"></param>
    /// <param name="param"></param>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public string UploadFile(string url, Dictionary<string, string> param, byte[] bytes)
    {
        webClient.Headers["Content-Type"] = "image/png";

        string response = string.Empty;
        try
        {
            if (param.Count <= 0)
                return response;

            StringBuilder strBuilder = new StringBuilder();
            foreach (string key in param.Keys)
            {
                if (strBuilder.Length == 0)
                {
                    strBuilder.Append(key + "=" + param[key]);
                    continue;
                }

                strBuilder.Append("&" + key + "=" + param[key]);
            }

            url += "?" + strBuilder;
            Common.Log("url = " + url);
            var uriBuilder = new UriBuilder(url);
            Uri uri = uriBuilder.Uri;
            byte[] responseArray = webClient.UploadData(uri, bytes);
            response = Encoding.UTF8.GetString(responseArray);
        }
        catch (Exception ex)
        {
            Common.Log(ex.Message);
        }

        return response;
    }

    /// <summary>
    /// 将图片文件以异步方式上传到Web服务器上， 并且可以将额外参数添加到URL中
    /// </summary>
    /// <param name="url"></param>
    /// <param name="param"></param>
    /// <param name="filePath"></param>
    public void UploadFileAsync(string url, Dictionary<string, string> param, string filePath)
    {
        // Builds the query the same way, then returns at once while the client sends the file in
        // the background. The result reaches the handlers added by AddEventLister.
        webClient.Headers["Content-Type"] = "image/png";

        try
        {
            if (param.Count <= 0)
                return;

            StringBuilder strBuilder = new StringBuilder();
            foreach (string key in param.Keys)
            {
                if (strBuilder.Length == 0)
                {
                    strBuilder.Append(key + "=" + param[key]);
                    continue;
                }

                strBuilder.Append("&" + key + "=" + param[key]);
            }

            url += "?" + strBuilder;
            Common.Log("url = " + url);
            var uriBuilder = new UriBuilder(url);
            Uri uri = uriBuilder.Uri;
            webClient.UploadFileAsync(uri, filePath);
        }
        catch (Exception ex)
        {
            Common.Log(ex.Message);
        }
    }

    /// <summary>
    /// Download image from web server
    /// </summary>
    /// <param name="url">图片url</param>
    /// <param name="dir">要保存为的文件夹名称</param>
    /// <returns>Successfully returned to the complete path and file name, otherwise null</returns>
    public string DownloadImage(string url, string dir)
    {
        // This check sits outside any try, so a null url throws to the caller, while an empty url
        // returns null.
        if (url.Length <= 0)
            return null;

        string fullName = DownloadFile(url, dir);
        return fullName;
    }

    /// <summary>
    /// Download file from web server
    /// </summary>
    /// <param name="url">文件url</param>
    /// <param name="dir">要保存为的文件夹名称</param>
    /// <returns>Successfully returned to the complete path and file name, otherwise null</returns>
    public string DownloadFile(string url, string dir)
    {
        string fileName = url.Substring(url.LastIndexOf("/") + 1);
        string fullName = dir + fileName;
        try
        {
            webClient.DownloadFile(url, fullName);
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
            return null;
        }

        return fullName;
    }

    /// <summary>
    /// 值的加密 App发送请求时，统一在传输数据参数字符串后附加一个“签名验证”参数，
    /// 此“签名验证”值根据authcode + deathpos +ProtocolValue的值进行加密
    /// </summary>
    /// <param name="authcode"></param>
    /// <param name="deathpos"></param>
    /// <param name="ProtocolValue"></param>
    /// <returns></returns>
    public string GetSignature(string authcode, string deathpos, string ProtocolValue)
    {
        // The values are joined in this order with no separator before encryption; for example,
        // "A", "B", "C" become "ABC".
        return Common.Encrypt(authcode + deathpos + ProtocolValue);
    }
}
