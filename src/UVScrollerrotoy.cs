using UnityEngine;

/// <summary>
/// Scrolls the main texture vertically at a rate set per object.
/// </summary>
public class UVScrollerrotoy : MonoBehaviour {

	public float ScrollSpeed = 1.0f;
	
	// Update is called once per frame
	void Update () {
		// Derived from absolute time rather than accumulated per frame, so the offset does not
		// depend on frame rate.
		float offset = Time.time * ScrollSpeed;
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, offset));  
	}
}
