// Stand-in for NGUI's UIEventListener (Tasharen Entertainment NGUI 3.x): a per-object listener whose
// delegates are called from the NGUI event messages (OnClick, OnPress, ...) that the engine host sends.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public VoidDelegate onDoubleClick;
	public BoolDelegate onPress;
	public BoolDelegate onHover;
	public BoolDelegate onSelect;

	public void OnClick() { if (onClick != null) onClick(gameObject); }
	public void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
	public void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	public void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
	public void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }

	/// <summary>
	/// Gets the listener of the object, adding one if it has none.
	/// </summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
