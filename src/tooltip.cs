using UnityEngine;

public class tooltip : MonoBehaviour {
	/// <summary>
	/// NGUI calls OnTooltip on hover. Bracketed hex codes color the words that follow them.
	/// </summary>
	void OnTooltip () { UITooltip.ShowText("[0088FF]This[FF0000]is[00FF00]Tooltip"); }
}

/// <summary>
/// A short message drawn in a fixed rect for some seconds (IMGUI). ShowMessage may be called from
/// an upload callback; the time starts when showTip first draws the message.
/// </summary>
public class ToolTip
{
    private Rect position;
    private string message = string.Empty;
    private Color color = Color.white;
    private int seconds;
    private float endTime = -1f;

    public ToolTip(Rect position)
    {
        this.position = position;
    }

    public void ShowMessage(string message, int seconds, Color color)
    {
        this.message = message;
        this.seconds = seconds;
        this.color = color;
        this.endTime = -1f;
    }

    /// <summary>
    /// Call from OnGUI every frame.
    /// </summary>
    public void showTip()
    {
        if (string.IsNullOrEmpty(message))
        {
            return;
        }
        if (endTime < 0f)
        {
            endTime = Time.time + seconds;
        }
        if (Time.time > endTime)
        {
            message = string.Empty;
            return;
        }
        GUIStyle style = new GUIStyle();
        style.normal.textColor = color;
        style.alignment = TextAnchor.MiddleCenter;
        style.wordWrap = true;
        GUI.Label(position, message, style);
    }
}
