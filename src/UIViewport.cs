using UnityEngine;

/// <summary>
/// Viewport lets you render one camera's view into the area covered by some other object in the scene.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// The transform that will be used to determine the viewport's camera's rectangle.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// The transform that will be used to determine the viewport's camera's rectangle.
	/// </summary>

	public Transform bottomRight;

	/// <summary>
	/// By default this script will copy the values from the main camera. Here you can specify a different one.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// What to set the viewport camera's orthographicSize to at the start of the game.
	/// </summary>

	public float fullSize = 1f;


	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Values are fractions of the screen (0..1). Screen y grows upward, so the bottom edge
			// comes from bottomRight. Example: a 1000x500 screen with tl at (100,400) and br at
			// (600,100) gives (0.1, 0.2, 0.5, 0.6).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
								 (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// Scales orthographicSize with the rect height so content keeps its on-screen size. A
			// height of 0.6 with fullSize 1 gives 0.6.
			float size = fullSize * rect.height;

			// Assigns only on change, because this runs every frame.
			if (rect != mCam.rect)
			{
				mCam.rect = rect;
			}

			if (mCam.orthographicSize != size)
			{
				mCam.orthographicSize = size;
			}
		}
	}
}
