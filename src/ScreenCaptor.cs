/*
 * Saves a screenshot under a timestamped name in the current player's user-data folder. It plays a
 * shutter sound from the main camera first, then returns the path it built.
 */
using System;
using UnityEngine;
public class ScreenCaptor
{

    public ScreenCaptor()
    {
    }

    private static string defaultSavePath = "c:\\userScreenCapture.png";

    public static string captureScreenShot()
    {
        try
        {
            // The yyyyMMddHHmmssfff timestamp gives shots taken in different milliseconds
            // different file names.
            defaultSavePath =FileOperation.GetUserDirectoryPath(ConfigConstant.HALL_USER_DATA_DIRECTORY + GlobalClass.CurrentPlayer.NickName, System.DateTime.Now.ToString("yyyyMMddHHmmssfff")+".png");
            // PlayOneShot needs an AudioSource on the camera, so one is added to the object named
            // "Main Camera" when it is missing.
            if (Camera.mainCamera.GetComponent<AudioSource>() == null)
            {
                GameObject.Find("Main Camera").AddComponent<AudioSource>();
            }
            Camera.mainCamera.audio.PlayOneShot(Resources.Load("Login/Sounds/Photo") as AudioClip);
            Application.CaptureScreenshot(defaultSavePath);

        }
        catch (Exception ex)
        {
            Common.Log(ex.Message);
        }
        // Exceptions are only logged. The method returns whatever defaultSavePath last held, which
        // is the new path whenever the first step succeeded.
        return defaultSavePath;
    }


}
