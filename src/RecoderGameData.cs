/*
 * Creates the Recoders folder under the process working directory, and an empty file with the
 * given name inside it, when either is missing.
 */
using UnityEngine;
using System;
using System.IO;

public class RecoderGameData
{
	/**
	 * 文件夹地址
	 */
	private static string folderepath=Directory.GetCurrentDirectory()+"/Recoders/";
	
	
	public static void WirteFile(object data,DateTime time,string filename)
	{
		if(!Directory.Exists(folderepath))
		{
			Directory.CreateDirectory(folderepath);
		}
		
		//组织路径
		string dayPath=folderepath+""+filename;
		if(!File.Exists(dayPath))
		{
			File.Create(dayPath).Close();
		}
	}
}
