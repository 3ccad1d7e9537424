/*
 * Checks a server for game updates, then downloads, unpacks and records each update before letting
 * the game go on, and draws the progress with immediate-mode GUI. OnEnable sets
 * application_dataPath to the parent of Application.dataPath, creates the temp and update folders
 * there, and reads the server URL from AppUpdate.config. CheckUpdate sends the locally stored
 * version to the server and either starts the game or queues a confirm dialog. The dialog's OK
 * handler calls Downloader to parse the reply's file list and store callbacks, then StartDownLoad.
 * Files download one at a time on the shared WebClient: each completion unpacks the file, writes
 * its version and starts the next list head. Update turns progress into a per-second speed and
 * hands off to the Hall component once isStartGame is set.
 */
using UnityEngine;
using System.Net;
using System.IO;
using System.ComponentModel;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System;

public class GameUpdateEX : MonoBehaviour {
	public Texture2D image_backGround;
	public Texture2D image_progress;
	public Texture2D image_left;
	public Texture2D image_right;
	public GUISkin gSkin;
	/// <summary>
	/// Queue of files still to fetch. The element at index 0 is the one being downloaded; its inner
	/// text is the URL and its "Ver" attribute its version. It is removed from the queue before
	/// unpacking.
	/// </summary>
	private List<XmlElement> DownloadFileList = new List<XmlElement>();
	private float speedAddTime = 0;// 速度flesh 计时
	/// <summary>
	/// Megabytes received at the last one-second sample; Update subtracts it from the current value
	/// to get the speed.
	/// </summary>
	private float lastSecondDownLoad = 0;
	/// <summary>
	/// Set by the first progress callback and cleared after each file is unpacked; it gates the
	/// size, speed and bar display and the speed timer.
	/// </summary>
	private bool isCheckUpdateComplete = false;
	private bool isInstallComplete = false;
	/// <summary>
	/// Version of the last completed file, kept by SaveUpdateVer and written to disk by UpdateVer;
	/// -1 until a file completes.
	/// </summary>
	private int updateVer = -1;
	private bool IsClickCancleButton =false;
	/// <summary>
	/// One-based number of the file being handled, shown in messages and advanced in UpdateVer.
	/// </summary>
	private int DownLoadFileCounts = 0;
	private System.Net.WebClient loader;
	public static string application_dataPath;//获取dataPath的父目录
	/// <summary>
	/// Queue length at parse time, so messages keep the original total while the queue shrinks.
	/// </summary>
	private int AllFiles = 0;
	private int CurVer = 0;
	private string CurFileName = string.Empty;
	/// <summary>
	/// Remembered by GetGameVer so that UpdateVer overwrites the same version file.
	/// </summary>
	private string currentUpdateGameVerFileName = string.Empty;
	/// <summary>
	/// The five callback fields are set by Downloader; a null argument keeps the previous value.
	/// </summary>
	private SingleDownloadCompleted sdc_CallBack;
	private UpdateCompleted uc_CallBack;
	private StateChangeCallBack CallBack;
	private StartSingleDownload ssd_CallBack;
	private OnSingleDownloadError osde_CallBack;
	private GUISkin tipskin;
	Rect MessageDialogRect = new Rect(164,-190,335,189);
	/// <summary>
	/// While true, OnGUI draws the update panel.
	/// </summary>
	bool IsStratUpdateGame = false;

	/// <summary>
	/// These three values come from AppUpdate.config through ReadUpdataInfo.
	/// </summary>
	string updateServerUrl = string.Empty;
	string localAppPath = string.Empty;
	string appFileName = string.Empty;
	/// <summary>
	/// 下载进度
	/// </summary>
	private float gui_currentPro = 0f;
	/// <summary>
	/// Total size of the current file in megabytes. With gui_currentPro it gives the progress-bar
	/// fraction.
	/// </summary>
	private float gui_allPro = 0f;
	/// <summary>
	/// 每秒下载大小
	/// </summary>
	private float gui_deltaDownload;
	string gui_MessageLabel = string.Empty;
	
	bool isStartGame = false;


	/// <summary>
	/// Window body for the cancel prompt. The close and cancel buttons only hide the prompt;
	/// confirm also stops the download through CancelDownLoad.
	/// </summary>
	private void CancelUpdateTip(int windowID){
		if(GUI.Button( new Rect(307, 12, 16, 16), string.Empty, tipskin.GetStyle("bt_close"))){
			IsClickCancleButton = false;
			return;
		}
		int yoffset = 0;
		GUI.Label(new Rect(25,67,32,32),string.Empty, tipskin.GetStyle("icon_1"));
		GUI.contentColor = Color.blue;
		GUI.Label(new Rect(64,65+yoffset,250,60), "当前正在更新游戏，确定取消？");
		if(GUI.Button( new Rect(90, 147, 74, 27), string.Empty, tipskin.GetStyle("bt_confirm"))){
			CancelDownLoad();
			IsClickCancleButton = false;
		}
		if(GUI.Button(new Rect(170,147,74,27),string.Empty,tipskin.GetStyle("bt_cancel"))){
			IsClickCancleButton = false;
		}
	}

	/// <summary>
	/// Uses the URL read from AppUpdate.config, so OnEnable must have run first.
	/// </summary>
	public void CheckUpdate(string upDataVerFileName, string gameName){
		CheckUpdate (upDataVerFileName, updateServerUrl, gameName);
	}

	/// <summary>
	/// 检查更新
	/// </summary>
	/// <param name="upDataVerFileName">游戏更新版本文件名</param>
	/// <param name="gameName">服务器标识名</param>
	public void CheckUpdate(string upDataVerFileName, string UPDATE_URL , string gameName){
		// A missing, empty or non-numeric version file gives -1 and is sent as 0. A first line of
		// "12" yields the query "?" + gameName + "=12".
		int gameVer = GetGameVer(upDataVerFileName);
		Common.Log (UPDATE_URL + "?" + gameName + "=" + gameVer);

		if(gameVer == -1){
			gameVer = 0;
		}
		
		string xmlContent = string.Empty;
		
		try{
			Common.Log("gameVer" + gameVer);

			// The request is blocking. Any failure of the request or the read shows a message and
			// goes straight to StartGame.
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(UPDATE_URL + "?"+ gameName + "=" + gameVer);
			using(System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)req.GetResponse()){
				using (StreamReader readStream = new StreamReader(response.GetResponseStream(),Encoding.UTF8)){
					xmlContent = readStream.ReadToEnd();
					Common.Log (xmlContent);
				}
			}
		}catch{
			Common.Log("无法连接到服务器，请检查配置文件");
			gui_MessageLabel = "无法连接到服务器，请检查配置文件";
			StartGame ();
			return;
		}

		//无更新则继续进入游戏
		if(string.IsNullOrEmpty(xmlContent) || xmlContent == "0"){
			
			gui_MessageLabel = "启动游戏";
			StartGame();
		}else{
			// Any reply other than empty or "0" is treated as an XML file list. Downloading starts
			// only after the player confirms in the queued message box.
			MessageBufferStruct tmp_struct = new MessageBufferStruct();
			tmp_struct.MsgType = MsgDialogType.Question;
			tmp_struct.Msg =  "检测到游戏更新，必须更新完才能进入游戏，是否更新？";
			tmp_struct.MsgOKCallback = delegate() { 
				IsStratUpdateGame = true;
				gui_MessageLabel ="检测到更新，开始下载...";
				DownLoadFileCounts =1;

				// Progress callback: bytes are converted to megabytes, so 3,145,728 bytes gives
				// 3.00.
				Downloader(xmlContent, delegate(int ver, string fileName, int progress, long curBytes, long allBytes, int fileCounts){
					gui_MessageLabel = "正在下载第" + DownLoadFileCounts + "个更新文件，总共" + fileCounts + "个。请稍候...";
					isCheckUpdateComplete = true;
					isInstallComplete = false;
				
					//显示从服务器下载过来的当前字节数、总的字节数
					gui_currentPro = (curBytes/1024f) / 1024f;
					gui_allPro = (allBytes/1024f) / 1024f;
				
				}, delegate(){
					StartGame();
				
				}, delegate(string fileName, int fileCounts){
					gui_MessageLabel = "正在下载第" + DownLoadFileCounts + "个更新文件，总共" + fileCounts + "个。请稍候...";
				
				}, delegate(string fn, int ver){
					//下载完毕，开始安装文件
					gui_MessageLabel = "正在安装第" + DownLoadFileCounts + "个更新，请稍候...";
					// Only records the version. UpdateVer writes it after the file has been
					// unzipped.
					SaveUpdateVer(ver);
				}, delegate(string fn, string msg){
					//下载文件出错
					gui_MessageLabel = "文件" + fn + "下载时发生错误，无法更新游戏。请到网站上手动下载更新包进行安装。";
				});
			
				//开始下载文件
				StartDownLoad();
			};
			// Declining leaves the download unstarted and calls the Hall component's
			// CancelDownLoad.
			tmp_struct.MsgEscCallBack = delegate() { 
				((Hall)(this.GetComponent("Hall"))).CancelDownLoad();
			};
			GlobalClass.MsgBox.AddToBuffer(tmp_struct);		
		}
	}
	
	public void StartDownLoad(){
		// With an empty queue, it reports 100% and finishes at once, but only when both callbacks
		// are set.
		if (DownloadFileList == null || DownloadFileList.Count <= 0)
		{
			if (uc_CallBack != null && CallBack != null)
			{
				CallBack(0,string.Empty,1,0,0,0);
				uc_CallBack();
				return;
			}
		}

		// The file name is the text after the last slash or backslash, so inner text ending in
		// "files/patch3.zip" gives "patch3.zip".
		CurFileName = DownloadFileList[0].InnerText.Substring(DownloadFileList[0].InnerText.LastIndexOfAny(new char[]{'/', '\\'}) + 1);
		CurVer = int.Parse(DownloadFileList[0].GetAttribute("Ver"));
		
		// Saves to <parent>\temp\<name>.tmp; the result arrives in OnDownloadFileCompleted.
		loader.DownloadFileAsync(new System.Uri(DownloadFileList[0].InnerText),application_dataPath + "\\temp\\" + CurFileName + ".tmp");
		
		if(ssd_CallBack != null)
		{
			ssd_CallBack(CurFileName,AllFiles);
		}
	}
	
	public void CancelDownLoad(){
		// Does anything only while a WebClient exists. Clearing the queue and nulling loader make
		// a repeat call do nothing.
		if(loader != null){
			DownloadFileList.Clear();
			loader.CancelAsync();
			loader.Dispose();
			loader = null;
			IsStratUpdateGame = false;
			IsClickCancleButton = false;
			((Hall)(this.GetComponent("Hall"))).CancelDownLoad();
		}
	}
	
	/// <summary>
	/// Only sets flags; Update performs the hand-off on its next frame.
	/// </summary>
	public void StartGame()
	{
		gui_MessageLabel = "开始游戏";
		IsStratUpdateGame = false;
		isStartGame = true;
	}
	//从本地获取当前安装的客户端Client.ver文件中的版本号
	private int GetGameVer(string gameVerFileName)
	{
		currentUpdateGameVerFileName = gameVerFileName;
		int ver = -1;
		string ver_str = string.Empty;
		
		FileInfo fileInfo = new FileInfo(gameVerFileName);
		
	    if (fileInfo.Exists == false)
	    {
	        return -1;
	    }
		
		using (StreamReader streamReader = new StreamReader(gameVerFileName, Encoding.UTF8))
		{
			ver_str = streamReader.ReadLine();
        }
		
		// Only the first line is read, and it must parse as an integer.
		if(string.IsNullOrEmpty(ver_str) || int.TryParse(ver_str, out ver) == false)
		{
			return -1;
		}
		
		return ver;
	}
	
	/// <summary>
	/// Called only after a successful unzip, so the version file names the last fully installed
	/// package.
	/// </summary>
	private void UpdateVer()
	{
		Common.Log("UpdateVer" + updateVer);
		DownLoadFileCounts++;
		using (StreamWriter streamWriter = new StreamWriter(currentUpdateGameVerFileName, false, Encoding.UTF8))
		{
			streamWriter.WriteLine(updateVer.ToString());
		}
	}
	private void SaveUpdateVer(int ver)
	{
		Common.Log("SaverVer"+ver);
		updateVer = ver;
	}
	
	/// <summary>
	/// Creates a new WebClient and wires its events without starting a transfer. Parsed elements
	/// are appended to DownloadFileList.
	/// </summary>
	public void Downloader(string xml, StateChangeCallBack callBack, UpdateCompleted ucb, StartSingleDownload ssd, SingleDownloadCompleted sdc, OnSingleDownloadError osde)
	{
		loader = new System.Net.WebClient();
		
		loader.DownloadProgressChanged += new DownloadProgressChangedEventHandler(OnDownloadProgressChanged);
		loader.DownloadFileCompleted += new AsyncCompletedEventHandler(OnDownloadFileCompleted);
		
		if(callBack != null)
		{
			CallBack = callBack;
		}
		
		if(ucb != null)
		{
			uc_CallBack = ucb;
		}
		
		if(ssd != null)
		{
			ssd_CallBack = ssd;
		}
		
		if(sdc != null)
		{
			sdc_CallBack = sdc;
		}
		
		if(osde != null)
		{
			osde_CallBack = osde;
		}
		
		XmlDocument xDoc = new XmlDocument();
		// With a null resolver, external resources referenced by the XML are not fetched.
		xDoc.XmlResolver = null;
		
		if(!string.IsNullOrEmpty(xml)){
			// Parse errors are swallowed, which leaves the document empty for the check below.
			try {
				xDoc.LoadXml(xml);
			} catch {
				
			}
		}
		
		// If nothing was parsed, it reports 100% and returns with nothing queued.
		if(xDoc.ChildNodes.Count <= 0)
		{
			if(CallBack != null)
				CallBack(0, string.Empty, 1, 0,0,0);
			
			return;
		}
		
		// Each child of the root element becomes one queued download, in document order.
		foreach(XmlElement element in xDoc.DocumentElement)
		{
			DownloadFileList.Add(element);
		}
		
		AllFiles = DownloadFileList.Count;
	}
	
	private void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
	{		
		// The version is read again from the queue head on every progress event.
		CallBack(int.Parse(DownloadFileList[0].GetAttribute("Ver")), CurFileName, e.ProgressPercentage, e.BytesReceived, e.TotalBytesToReceive,AllFiles);
	}
	
	private void OnDownloadFileCompleted(object sender,  AsyncCompletedEventArgs e)
	{

		// Goes on only if the transfer was not cancelled and the megabytes received reached the
		// total. Otherwise the partial temp file is deleted and the whole update is cancelled.
		if(!e.Cancelled && gui_currentPro >= gui_allPro){
			isInstallComplete = true;
			// On a download error, the file stays at the queue head and the chain stops.
			if(e.Error != null)
			{
				osde_CallBack(CurFileName, e.Error.Message);
				return;
			}
			
			sdc_CallBack(CurFileName, CurVer);
			
			FileInfo tmp_fileInfo = new FileInfo(application_dataPath + "\\temp\\" + CurFileName + ".tmp");
			tmp_fileInfo.CopyTo(application_dataPath + "\\update\\" + CurFileName,true);
			tmp_fileInfo.Delete();
			
			// The head is removed before unzipping, so an unzip failure stops the chain without
			// writing the version.
			DownloadFileList.RemoveAt(0);

			try{
				// Builds the same parent folder from Application.dataPath with forward slashes;
				// the archive unpacks into the game root.
				string srcPath = string.Concat(Directory.GetParent(Application.dataPath),"/update/",CurFileName);
				string desPath = string.Concat(Directory.GetParent(Application.dataPath),"/");
				Common.Log("scrPath:" + srcPath +"___desPath:"+desPath);
				Common.UnzipItem(srcPath,desPath);
				File.Delete(application_dataPath + "\\update\\" + CurFileName);

			}catch(Exception ex){
				Common.Log("解压文件失败：" + ex.Message);
				osde_CallBack(CurFileName, ex.Message);
				return;
			}

			// Resets per-file state so the next file's size and speed start from zero.
			UpdateVer();
			isCheckUpdateComplete = false;
			speedAddTime = 0;
		
			gui_currentPro = 0;
			gui_allPro = 0;
			gui_deltaDownload = 0;

		
			// Starts the next head the same way StartDownLoad does. When the queue is empty, it
			// fires the completion callback, which CheckUpdate sets to StartGame.
			if(DownloadFileList.Count > 0){
				CurFileName = DownloadFileList[0].InnerText.Substring(DownloadFileList[0].InnerText.LastIndexOfAny(new char[]{'/', '\\'}) + 1);
				CurVer = int.Parse(DownloadFileList[0].GetAttribute("Ver"));
			
				loader.DownloadFileAsync(new System.Uri(DownloadFileList[0].InnerText),application_dataPath + "\\temp\\" + CurFileName + ".tmp");
				ssd_CallBack(CurFileName,AllFiles);
			}
			else if(uc_CallBack != null)
			{
				uc_CallBack();
			}
		}
		else
		{
			//下载不完整

			File.Delete(application_dataPath + "\\temp\\" + CurFileName + ".tmp");
			CancelDownLoad();
		}

	}
	
	
	/// <summary>
	/// Receives the version, file name, percent, bytes received, total bytes and total file count.
	/// </summary>
	public delegate void StateChangeCallBack(int ver, string fileName, int progress,long curBytes, long allBytes,int fileCounts);
	public delegate void UpdateCompleted();
	public delegate void SingleDownloadCompleted(string fn,int ver);
	public delegate void StartSingleDownload(string fileName, int fileCounts);
	public delegate void OnSingleDownloadError(string fileName, string err_msg);
	
	// Use this for initialization
	void Awake()
	{	
	}

	void OnEnable (){
		isStartGame = false;
		DirectoryInfo tmp_directory = new DirectoryInfo(Application.dataPath);
		application_dataPath = tmp_directory.Parent.FullName;
		string tmp_update_path = application_dataPath + "\\temp\\";
		if (!Directory.Exists (tmp_update_path)) {
			Directory.CreateDirectory(tmp_update_path);
		}
		tmp_update_path = application_dataPath + "\\update\\";
		if (!Directory.Exists (tmp_update_path)) {
			Directory.CreateDirectory(tmp_update_path);
		}


		tipskin = Resources.Load("Login/Guiskin/MsgBoxSkin") as GUISkin;


		ReadUpdataInfo ();
	}
	/// <summary>
	/// 读取软件更新配置文件（AppUpdate.config）中的服务器路径
	/// </summary>
	void ReadUpdataInfo(){
		string strLine = string.Empty;
		try {  
			DirectoryInfo tmp_directory = new DirectoryInfo(Application.dataPath);
			string tmp_file_path  = tmp_directory.Parent.FullName + "\\AppUpdate.config";
			Common.Log("文件名："+tmp_file_path);
			FileStream fileStream = new FileStream(tmp_file_path, FileMode.Open, FileAccess.Read);  
			StreamReader streamReader = new StreamReader(fileStream);
			while((strLine = streamReader.ReadLine()) != null) {    
				if(strLine.Contains("updateServerUrl")) { 
					strLine = strLine.Replace("updateServerUrl=",string.Empty);
					strLine = strLine.Replace(" ",string.Empty);
					updateServerUrl = strLine;
				}
				if(strLine.Contains("localAppPath=")) { 
					strLine = strLine.Replace("localAppPath=",string.Empty);
					strLine = strLine.Replace(" ",string.Empty);
					localAppPath = strLine;
				}
				if(strLine.Contains("appFileName=")) { 
					strLine = strLine.Replace("appFileName=",string.Empty);
					strLine = strLine.Replace(" ",string.Empty);
					appFileName = strLine;
				}
			}

		} catch (Exception ex) {
			Common.Log(ex.ToString());
			StartGame();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		// Samples once a second, so going from 2.50 to 3.00 MB shows 512 KB per second.
		if(isCheckUpdateComplete == true)  // 计算速度
		{
			speedAddTime += Time.deltaTime;
			if(speedAddTime >= 1f)
			{
				gui_deltaDownload = (gui_currentPro - lastSecondDownLoad) * 1024;
				lastSecondDownLoad = gui_currentPro;
				speedAddTime = 0;
			}
		}
		else
		{
			gui_deltaDownload = 0;
			speedAddTime = 0;
		}
		
	
		// The flag is cleared before use, so ShowRoomListEX runs once for each StartGame.
		if(isStartGame){
			isStartGame = false;
			((Hall)(this.GetComponent("Hall"))).ShowRoomListEX();
		}
	}

	void OnGUI(){
		GUI.skin = gSkin;
		if(IsStratUpdateGame){
  			GUI.depth = -2;
			// Translates every following rect by (100, 350).
			GUI.matrix = Matrix4x4.TRS(new Vector3(100, 350, 0), Quaternion.identity, Vector3.one);
			GUI.DrawTexture(new Rect(0, 0, image_backGround.width, image_backGround.height), image_backGround);

				GUI.Label(new Rect(100,10,400,20),gui_MessageLabel);

	
			int a = 34;
			int b = 66;
			if(GUI.Button( new Rect(a + 342 + image_right.width, b- 7, 68, 27), string.Empty)){
				CancelDownLoad();
			}

			if(isCheckUpdateComplete){
					GUI.Label(new Rect(50,37,200,20),"文件大小："+ (gui_currentPro.ToString("F2") + "/" + gui_allPro.ToString("F2")) + "MB");
					GUI.Label(new Rect(350,37,200,20),"速度：" +((gui_deltaDownload > 0) ? gui_deltaDownload.ToString("F2") : "0.00") + "KB/秒");
				GUI.DrawTexture(new Rect(a , b, image_left.width, image_left.height), image_left);
				
					
					// The right end cap is drawn only after the current file has finished.
					if(isInstallComplete){
						GUI.DrawTexture(new Rect(a + image_left.width + image_progress.width, b, image_right.width, image_right.height), image_right);
					}
					// The bar width scales with the fraction received, so 1.5 of 3.0 MB draws the
					// texture at half width.
					GUI.DrawTexture(new Rect(a + 6 , b, (int)(image_progress.width * (gui_currentPro / gui_allPro)), image_progress.height), image_progress);

			}

		}

	}


}
