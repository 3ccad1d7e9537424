using UnityEngine;

/// <summary>
/// Runs the first web camera while CanStart is set (StateTakePhoto's camera screen); it stops when
/// CanStart is cleared or the object goes.
/// </summary>
public class WebCameraManager : MonoBehaviour
{
    public bool CanStart = true;
    private WebCamTexture cameraTexture;

    public bool HasWebCamer
    {
        get { return WebCamTexture.devices.Length > 0; }
    }

    void Update()
    {
        if (CanStart && cameraTexture == null && HasWebCamer)
        {
            cameraTexture = new WebCamTexture();
            cameraTexture.Play();
        }
        else if (!CanStart && cameraTexture != null)
        {
            cameraTexture.Stop();
            cameraTexture = null;
        }
    }

    void OnDestroy()
    {
        if (cameraTexture != null)
        {
            cameraTexture.Stop();
        }
    }
}
