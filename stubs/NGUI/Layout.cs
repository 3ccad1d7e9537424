// Stand-in for NGUI's layout and text helpers (NGUI 3.x): UIGrid, UITextList, UITooltip.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	bool mReposition;

	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	void Start() { Reposition(); }

	void Update()
	{
		if (mReposition) Reposition();
	}

	/// <summary>
	/// Lays the (active) children out in cells, in child order, row by row or column by column.
	/// </summary>
	public void Reposition()
	{
		mReposition = false;
		int x = 0, y = 0;
		Transform t = transform;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (hideInactive && !child.gameObject.activeSelf) continue;
			float depth = child.localPosition.z;
			child.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

public class UITextList : MonoBehaviour
{
	public int paragraphHistory = 50;

	List<string> mParagraphs = new List<string>();

	/// <summary>
	/// The newest lines, shown by the engine host's Look.
	/// </summary>
	public string text
	{
		get
		{
			int start = System.Math.Max(0, mParagraphs.Count - 5);
			return string.Join(" | ", mParagraphs.GetRange(start, mParagraphs.Count - start));
		}
	}

	public void Add(string text)
	{
		mParagraphs.Add(text);
		if (mParagraphs.Count > paragraphHistory) mParagraphs.RemoveAt(0);
	}
}

public class UITooltip : MonoBehaviour
{
	/// <summary>
	/// The text last asked to show (null when hidden).
	/// </summary>
	public static string shownText;

	public static void ShowText(string tooltipText) { shownText = tooltipText; }
}
