using UnityEngine;

public class loading : MonoBehaviour {
	int i=0;
	bool flg = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	  	// flg keeps only one Invoke pending at a time. i is reset at 6, so the i<6 check always
	  	// passes.
	  	if(i<6 && flg == true)
		{
			if(i==0)
			{
				// Shows loading_0 through loading_5 in turn, 0.1 seconds apart after the first
				// frame.
				Invoke("asdf",0f);
			}
			else{
				Invoke("asdf",0.1f);
			}
		 }
		flg =false;
	}
	void asdf()
	{ 
		gameObject.GetComponent<UISprite> ().spriteName="loading_"+i;
		 
		    i++;
		if(i==6)
		{
		  	i=0;
		}
		flg=true;
		
	}
}
