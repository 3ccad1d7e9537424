/*
 * Counts clicks on this object's collider. Each click starts a 0.3-second timer that zeroes the
 * count, and a second click before that raises MouseDoubleClick with this object.
 */
using UnityEngine;
using System.Collections;

public class MouseDoubleClickEvent : MonoBehaviour
{
	public delegate void EventHandler(GameObject e);
	
	public event EventHandler MouseDoubleClick;
	
	private int ClickCount;
	
	void Start()
	{
	}
	
	void Update()
	{
	}
	
	void OnMouseDown()
	{
		ClickCount++;
		StartCoroutine(ReturnClick());
		
		if (ClickCount >= 2)
		{
			Debug.Log("MouseDoubleClick");
			if (MouseDoubleClick != null)
			{
				MouseDoubleClick(gameObject);
			}
		}
	}
	
	IEnumerator ReturnClick()
	{
		yield return new WaitForSeconds(0.3f);
		
		ClickCount = 0;
	}
}
