/*
 * Scrolls the main and bump textures sideways together at a tenth of ScrollSpeed per second, so
 * both layers stay aligned.
 */
using UnityEngine;

public class UVScrollerrotoy1 : MonoBehaviour {

	public float ScrollSpeed = 1.0f;
	
	// Update is called once per frame
	void Update () {
		float offset = Time.time * ScrollSpeed;
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(offset / 10 , 0));  
		renderer.material.SetTextureOffset ("_BumpMap", new Vector2(offset / 10 , 0));  
	}
}
