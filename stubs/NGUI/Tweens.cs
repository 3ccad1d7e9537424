// Stand-in for NGUI's tweens (NGUI 3.x): UITweener, TweenAlpha, TweenPosition, TweenScale. There is no
// animation: playing sets the end value at once, ResetToBeginning sets the start value. A tween whose
// from and to are the same (none set, as no scene file fills them in) leaves the object alone.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public static UITweener current;

	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	protected bool mForward = true;

	/// <summary>
	/// Applies the tween at factor 0 (start) to 1 (end).
	/// </summary>
	protected abstract void OnUpdate(float factor);

	public void Play() { Play(true); }

	public void Play(bool forward)
	{
		mForward = forward;
		enabled = true;
		OnUpdate(forward ? 1f : 0f);
		UITweener before = current;
		current = this;
		EventDelegate.Execute(onFinished);
		current = before;
	}

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	public void ResetToBeginning() { OnUpdate(mForward ? 0f : 1f); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	float mValue = 1f;

	/// <summary>
	/// The alpha last applied (also set on the object's UIRect when it has one).
	/// </summary>
	public float value
	{
		get { return mValue; }
		set
		{
			mValue = value;
			UIRect rect = GetComponent<UIRect>();
			if (rect != null) rect.alpha = value;
		}
	}

	protected override void OnUpdate(float factor) { if (from != to) value = Mathf.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override void OnUpdate(float factor) { if (!from.Equals(to)) value = from * (1f - factor) + to * factor; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float factor) { if (!from.Equals(to)) value = from * (1f - factor) + to * factor; }
}
