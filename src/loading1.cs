using UnityEngine;

public class loading1 : MonoBehaviour {
	int i=0;
	bool flg = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	  	// Cycles loading_1 through loading_5, one every 0.14 seconds. Only one Invoke is pending
	  	// at a time.
	  	if(i<5 && flg == true)
		{
			if(i==0)
			{
				Invoke("asdf",0.14f);
			}
			else{
				Invoke("asdf",0.14f);
			}
		 }
		flg =false;
	}
	void asdf()
	{
		gameObject.GetComponent<UISprite> ().spriteName="loading_"+(i+1);
		 
		    i++;
		if(i==5)
		{
		  	i=0;
		}
		flg=true;
		
	}
}
