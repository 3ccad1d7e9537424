/*
 * Loading scene that sets a 1024×768 window and a 16:9 aspect on named cameras, then starts
 * loading the scene named by GlobalClass.LoadLevelName asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiddleScence :MonoBehaviour{
    AsyncOperation async = null;
    private GameObject Text;
    void Awake() {
        Screen.SetResolution(1024, 768, false);
        foreach (Camera camera in Camera.allCameras) {
            if (camera.name=="Main Camera"||camera.name == "Main Camera" || camera.name == "Second Camera" || camera.name == "Second Camera1" || camera.name == "Second Camera2" || camera.name == "UICamera") {
                // This replaces the aspect ratio Unity takes from the window size.
                camera.aspect = 16f / 9f;
            }
        }
    }
    // Use this for initialization
    IEnumerator Start() {
        async = Application.LoadLevelAsync(GlobalClass.LoadLevelName);
        // The coroutine yields only if the operation already reports done; otherwise it reaches
        // the log line in the same frame.
        if (async.isDone) {
            yield return async;
        }
        Debug.Log("Loading complete");
    }

    // Update is called once per frame
    void Update() {

    }
    void OnApplicationQuit() {
        // Cancels each quit request while this component is active.
        Application.CancelQuit();
    }
}
