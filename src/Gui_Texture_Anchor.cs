using UnityEngine;

/// <summary>
/// Draws a texture at its own size on the screen, anchored at this object's position read as
/// viewport coordinates (x, y from 0 to 1, y up), like a GUITexture.
/// </summary>
public class Gui_Texture_Anchor : MonoBehaviour
{
    public Texture Texture;

    void OnGUI()
    {
        if (Texture == null)
        {
            return;
        }
        Vector3 p = transform.position;
        GUI.DrawTexture(new Rect(p.x * Screen.width, (1f - p.y) * Screen.height, Texture.width, Texture.height), Texture);
    }
}
