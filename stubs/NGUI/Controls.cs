// Stand-in for NGUI's input controls (NGUI 3.x): UIInput, UIButton, UIToggle, UIPopupList, UIProgressBar,
// UISlider, UIScrollBar. They react to the messages the engine host sends (OnClick, HostType, Submit).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public static UIInput current;

	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	/// <summary>
	/// The label that shows the value (the input's own or a child's UILabel).
	/// </summary>
	public UILabel label;

	protected string mValue = "";

	/// <summary>
	/// The typed text, shown in the label; a change runs onChange.
	/// </summary>
	public string value
	{
		get { return mValue; }
		set
		{
			if (value == null) value = "";
			if (mValue == value) return;
			mValue = value;
			if (label == null) label = GetComponentInChildren<UILabel>();
			if (label != null) label.text = mValue;
			Fire(onChange);
		}
	}

	/// <summary>
	/// Shown by the engine host's Look.
	/// </summary>
	public string text { get { return mValue; } }

	/// <summary>
	/// Runs onSubmit, as pressing Enter in the field does.
	/// </summary>
	public void Submit() { Fire(onSubmit); }

	/// <summary>
	/// Sent by the engine host's Type: the text replaces the value.
	/// </summary>
	public void HostType(string typed) { value = typed; }

	void Fire(List<EventDelegate> list)
	{
		UIInput before = current;
		current = this;
		EventDelegate.Execute(list);
		current = before;
	}
}

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string pressedSprite;

	protected string mNormalSprite;

	/// <summary>
	/// The sprite shown when idle; also set on the object's UISprite.
	/// </summary>
	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}

	public void OnClick()
	{
		if (!enabled) return;
		UIButton before = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = before;
	}
}

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;

	public int group = 0;
	public bool startsActive = false;
	public bool optionCanBeNone = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive;
	bool mStarted;

	/// <summary>
	/// Checked state. Before Start it sets startsActive; after, a change runs onChange.
	/// </summary>
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) { startsActive = value; return; }
			if (mIsActive == value) return;
			mIsActive = value;
			UIToggle before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}

	void Start()
	{
		mStarted = true;
		mIsActive = startsActive;
	}

	public void OnClick()
	{
		if (!enabled) return;
		if (!mStarted) Start();
		if (group != 0 && mIsActive && !optionCanBeNone) return;
		value = !value;
	}
}

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	protected string mSelectedItem;

	/// <summary>
	/// The chosen item; a change runs onChange.
	/// </summary>
	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			UIPopupList before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}

	/// <summary>
	/// The list of choices is never drawn open here.
	/// </summary>
	public bool isOpen { get { return false; } }

	/// <summary>
	/// Sent by the engine host's Type: chooses the item with that text.
	/// </summary>
	public void HostType(string typed) { value = typed; }
}

public class UIProgressBar : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();

	protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider { }
