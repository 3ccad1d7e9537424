// Stand-in for EZ GUI's SpriteText (Above and Beyond Software): a bitmap-font text object. Only the text
// and colour are kept.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	protected string mText = "";

	public Color color = Color.white;

	/// <summary>
	/// The shown text (the engine host's Look prints it).
	/// </summary>
	public string text { get { return mText; } set { mText = value ?? ""; } }

	public string Text { get { return mText; } set { text = value; } }
}
