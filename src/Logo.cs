/*
 * Static helper that draws a texture into a screen rect with GUI.DrawTexture, so it only has an
 * effect during OnGUI.
 */
using UnityEngine;
using System.Net.Sockets;

/// <summary>
/// 该类用于显示Logo的图片
/// </summary>
public class Logo
{
    public Logo()
    {
    }

    public static void draw(Texture image, Rect position)
    {
        GUI.DrawTexture(position, image);
    }
}
