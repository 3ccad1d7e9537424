using UnityEngine;

/// <summary>
/// Draws a line of text on the screen at this object's position, read as viewport coordinates
/// (x, y from 0 to 1, y up), like a GUIText.
/// </summary>
public class GUI_Text : MonoBehaviour
{
    public string Text = string.Empty;
    public Color color = Color.white;

    void OnGUI()
    {
        if (string.IsNullOrEmpty(Text))
        {
            return;
        }
        GUIStyle style = new GUIStyle();
        style.normal.textColor = color;
        Vector3 p = transform.position;
        GUI.Label(new Rect(p.x * Screen.width, (1f - p.y) * Screen.height, 200f, 30f), Text, style);
    }
}
