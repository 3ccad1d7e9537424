using UnityEngine;

public class VIP : MonoBehaviour {

	// Use this for initialization
	void Start () {
	  	// Once makes the animation stop after a single play instead of looping.
	  	gameObject.animation.wrapMode = WrapMode.Once;
	}

	// Update is called once per frame
	void Update () {

	}
	public void Vip_S()
	{
		// Playback starts 15 seconds later. Each call schedules another play.
		Invoke("VIP_sd",15f);
	}
	public void VIP_sd()
	{
		gameObject.animation.Play();
	}
}
