/*
 * Republishes Unity's mouse messages for this object's collider as events that pass the object,
 * and adds a right-click event raised from Update.
 */
using UnityEngine;

public class MouseEvent : MonoBehaviour
{
	public delegate void EventHandler(GameObject e);
	
	public event EventHandler MouseOver;
	
	public event EventHandler MouseDown;
	
	public event EventHandler MouseExit;
	
	public event EventHandler MouseEnter;
	
	public event EventHandler MouseUp;

	public event EventHandler MouseRightClick;
	
	/// <summary>
	/// True between OnMouseOver and OnMouseExit, so MouseRightClick fires only while the pointer is
	/// over the collider.
	/// </summary>
	bool bBxo = false;

	void Update(){
		if(Input.GetKeyDown(KeyCode.Mouse1)){
			if(bBxo&&MouseRightClick!=null) MouseRightClick(gameObject);
		}
    }	

	void OnMouseEnter()
	{
		if (MouseEnter != null)
		{
			MouseEnter(gameObject);
        }
    }	
	
	void OnMouseOver()
	{
		bBxo = true;
		if (MouseOver != null)
		{
			MouseOver(gameObject);
        }
    }

	void OnMouseExit()
	{
		bBxo = false;
		if (MouseExit != null)
		{
			MouseExit(gameObject);
        }
    }

	void OnMouseDown()
	{
		if (MouseDown != null)
		{
			MouseDown(gameObject);
        }
    }

	void OnMouseUp()
	{
		if (MouseUp != null) {
			MouseUp(gameObject);
        }
    }
}
