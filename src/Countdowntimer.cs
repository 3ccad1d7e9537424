/*
 * Runs an on-screen countdown. BeginToCount stores a start time and a nine-second span, and each
 * Update turns these into whole seconds left, writes them to the "Count" sprite and plays tick
 * clips through the Main component on the main camera. When the count drops below zero the timer
 * ends itself; Update then runs any OnTimeStop callback once and clears the text. Start must run
 * first, because it looks up the objects that BeginToCount and Update use.
 */
using UnityEngine;

public class Countdowntimer : MonoBehaviour {

	public delegate void TimeoutEvent();
	public Vector3 timeVect=new Vector3(7.29f,-3,6.91f);
	
	public TimeoutEvent OnTimeStop=null;
	bool begin=false;
	float _waitTime;
	int  lefttime;
	float begin_time;
	
	private GameObject CountTime;
	private bool timeline=false;
	private bool showTime=false;
	
	private Vector3 TimeBeginPos;
	private Vector3 TimeChangePos;
	
	private GameObject timeline1;
	Main mainHand;
	private bool OnlyOneSecond=false;
	
	/// <summary>
	/// 倒计时时间
	/// </summary>
	public float WaitTime{
		get{
			return _waitTime;	
		}
		set{
			_waitTime=value;	
		}
	}
	
	public bool ShowTimeLine{
		set{
			timeline=value;	
		}	
	}
	
	public bool ShowTime{
		set{
			showTime=value;	
		}	
	}
	// Use this for initialization
	void Start () {
		mainHand=Camera.mainCamera.GetComponent<Main>();
		CountTime=GameObject.Find("Count");
		mainHand.TimeSound.audio.loop=true;
		timeVect=new Vector3(7.29f,-3,6.91f); 
		TimeBeginPos=new Vector3(10.21f,7.02f,-34.5f);
		TimeChangePos=Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
		if(begin){
			if(lefttime>=0)
			{
				// Rounds up, so with begin_time 100, WaitTime 9 and Time.time 103.2 the sprite
				// shows 6. The value passes 0 and then reaches -1, and the check above ends the
				// count on the next frame.
				lefttime=(int)Mathf.Ceil(begin_time+this.WaitTime-Time.time);
				if(showTime)
				{
					if(lefttime>0){
						// BeginToCount always sets WaitTime to 9, so every shown tick takes this
						// branch. In the Waiting status the sprite moves to a second fixed spot.
						if(lefttime<10){
							TimeChangePos.x=TimeBeginPos.x+0.5f;
							TimeChangePos.y=TimeBeginPos.y; 
							TimeChangePos.z=TimeBeginPos.z;
							CountTime.transform.position=new Vector3(10.21f,8.11f,-21f);
							if(mainHand.gameStatus==GameStatus.Waiting){
								CountTime.transform.position = new Vector3 (-7.17f,14.83f,-34.5f);
							}
						}
						CountTime.GetComponent<SpriteText>().Text=lefttime.ToString();
					}
				}
			}
			else
			{
				begin=false;
			}
			
			if(lefttime<=5){
				if(timeline){
					if(timeline1==null)
					{
						timeline=false;	
					}
					// When timeline1 is null the flag above is cleared, so this Play runs on one
					// frame only.
					mainHand.TimeSound.audio.Play();
					OnlyOneSecond=false;
				}
				if(lefttime<=1)
				{
					if(!OnlyOneSecond)
					{
						// OnlyOneSecond makes the switch to the final non-looping clip happen
						// once, so the clip does not restart on every frame.
						mainHand.TimeSound.audio.clip=(AudioClip)mainHand.Timer["daojishi1"];
						mainHand.TimeSound.audio.Play();
						mainHand.TimeSound.audio.loop=false;
						OnlyOneSecond=true;
					}
					
					if(lefttime<=0){
						GameObject.Destroy(timeline1);
					}
				}
			}
		}else{
			// Runs every frame while not counting. The callback is cleared before it runs, so it fires
			// once even when it sets no new one; BeginToCount clears it too.
			if(OnTimeStop!=null)
			{
				TimeoutEvent callback=OnTimeStop;
				OnTimeStop=null;
				callback();
			}
			if(lefttime<=0)
			{
				CountTime.GetComponent<SpriteText>().Text=string.Empty;
				GameObject.Destroy(timeline1);
			}
		}
	}
	public void BeginToCount(Vector3 vect){
		OnTimeStop=null;
		begin=true;
		// A start value of 5 only lets the first Update pass the >=0 check, and that Update
		// replaces it with the real remainder.
		lefttime=5;
		WaitTime=9;
		begin_time=Time.time;
		timeline=true;
		showTime=true;
		CountTime.transform.position=vect;
		TimeBeginPos=vect;
		mainHand.TimeSound.audio.clip=(AudioClip)mainHand.Timer["daojishi4"];
		mainHand.TimeSound.audio.loop=true;
		if(timeline1!=null)
		{
			timeline1.SetActiveRecursively(true);	
		}
	}
	public void BeginToCount(){
		BeginToCount(new Vector3(8,3,-34.5f));
	}
	
	public void StopToCount(){
		begin=false;
		mainHand.TimeSound.audio.Stop();
		// With begin cleared and lefttime at zero, the next Update takes the idle branch. That
		// branch clears the text and runs any pending OnTimeStop callback.
		lefttime=0;
		var timeLine10=GameObject.Find("TimeLine(Clone)");
		if(timeline1!=null)
		{
			GameObject.Destroy(timeline1);
		}
	}
	
	/// <summary>
	/// 显示或者隐藏计时时间线
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	public void ShowOrHideTimeObject(bool show)
	{
		if(show)
		{
			showTime=true;
			timeline=true;
			if(timeline1!=null)
			{
				timeline1.SetActiveRecursively(true);
			}
			if(CountTime!=null)
			{
				CountTime.active=true;
			}
		}
		else
		{
			mainHand.TimeSound.audio.Stop();
			showTime=false;
			timeline=false;
			if(timeline1!=null)
			{
				timeline1.SetActiveRecursively(false);
			}
			if(CountTime!=null)
			{
				CountTime.active=false;
			}	
		}
	}
}
