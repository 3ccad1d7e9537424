/*
 * Swaps the textures on objects named dongfeng_dh_light and dongfeng_dh_tex between the jiabei2
 * and jiabei4 pairs. Each method first applies the 2 pair, then, if a named clone is found in the
 * scene, destroys that clone and overwrites with the 4 pair in the same call. chang_image looks
 * the two objects up across the whole scene, while chang_hongdian_image works on the children of
 * the hongdianjiabei clone and checks for the liujujiabei clone instead.
 */
using UnityEngine;

public class jiabei_changeImage : MonoBehaviour {
	public Texture2D jiabei2;
	public Texture2D jiabei2_light;
	public Texture2D jiabei4;
	public Texture2D jiabei4_light;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void chang_image()
	{
		   	GameObject.Find("dongfeng_dh_light").renderer.material.mainTexture = jiabei2_light;
		  	GameObject.Find("dongfeng_dh_tex").renderer.material.mainTexture = jiabei2;
		if(GameObject.Find("hongdianjiabei(Clone)") != null)
		{
			Destroy(GameObject.Find("hongdianjiabei(Clone)"));
			GameObject.Find("dongfeng_dh_light").renderer.material.mainTexture = jiabei4_light;
		  	GameObject.Find("dongfeng_dh_tex").renderer.material.mainTexture = jiabei4;
		}
	}
	public void chang_hongdian_image()
	{
		  	// Requires a hongdianjiabei(Clone) object in the scene, since every texture here goes
		  	// to its children.
		  	Common.FindChild(GameObject.Find("hongdianjiabei(Clone)"),"dongfeng_dh_light").renderer.material.mainTexture = jiabei2_light;
		  	Common.FindChild(GameObject.Find("hongdianjiabei(Clone)"),"dongfeng_dh_tex").renderer.material.mainTexture = jiabei2;
		if(GameObject.Find("liujujiabei(Clone)") != null)
		{
			Destroy(GameObject.Find("liujujiabei(Clone)"));
			Common.FindChild(GameObject.Find("hongdianjiabei(Clone)"),"dongfeng_dh_light").renderer.material.mainTexture = jiabei4_light;
		  	Common.FindChild(GameObject.Find("hongdianjiabei(Clone)"),"dongfeng_dh_tex").renderer.material.mainTexture = jiabei4;
		}
	}
}
