/*
 * Static helpers that build a new GUIStyle from a chosen mix of alignment, font size, colour, font
 * style, word wrap, font or background texture. Each call returns a separate instance, so callers
 * can change one without affecting another.
 */
using UnityEngine;

public class SetGUIStyle
{
    public static GUIStyle SetFontStyle(TextAnchor algin)
    {
        GUIStyle style = new GUIStyle();
        style.alignment = algin;
        return style;
    } 
	public static GUIStyle SetFontStyle(int fontsize)
	{
        GUIStyle style = new GUIStyle();
        style.fontSize = fontsize;
        return style;
	}
    public static GUIStyle SetFontStyle(int fontSize, Color fontColor, FontStyle fontstyle, TextAnchor algin)
	{
        GUIStyle style = new GUIStyle();
        // The same colour is set for normal, active, hover and focused states, so the text does
        // not change colour when clicked, hovered or focused.
        style.normal.textColor = fontColor;
        style.fontSize = fontSize;
        style.normal.textColor = fontColor;
        style.active.textColor = fontColor;
        style.hover.textColor = fontColor;
        style.focused.textColor = fontColor;
        style.fontStyle = fontstyle;
        style.alignment = algin;
        return style;
	}

    public static GUIStyle SetFontStyle(int fontSize, Color fontColor, FontStyle fontstyle)
    {
        // Passes an explicit null font so the Font overload is chosen and leaves GUIStyle's
        // default font in place.
        return SetFontStyle(fontSize, fontColor, fontstyle, (Font)null);
    }

    public static GUIStyle SetFontStyle(int fontSize, Color fontColor, FontStyle fontstyle, Font font)
    {
        GUIStyle style = new GUIStyle();
        // A null font keeps the default font rather than assigning null.
        if(font != null)
        {
            style.font = font;
        }
        style.normal.textColor = fontColor;
        style.fontSize = fontSize;
        style.normal.textColor = fontColor;
        style.active.textColor = fontColor;
        style.hover.textColor = fontColor;
        style.focused.textColor = fontColor;
        style.fontStyle = fontstyle;
        return style;
    }

    public static GUIStyle SetFontStyle(Texture2D tx)
    {
        GUIStyle style = new GUIStyle();
        style.normal.background = tx;
        return style;
    }

    public static GUIStyle SetFontStyle(int fontSize, Color fontColor, FontStyle fontstyle, bool wordWrap)
	{
        GUIStyle style = new GUIStyle();
        style.normal.textColor = fontColor;
        style.fontSize = fontSize;
        style.normal.textColor = fontColor;
        style.active.textColor = fontColor;
        style.hover.textColor = fontColor;
        style.focused.textColor = fontColor;
        style.fontStyle = fontstyle;
        // Word wrap is only ever switched on. False leaves GUIStyle's default unchanged.
        if(wordWrap)
        {
            style.wordWrap = true;
        }
        return style;
	}

    public static GUIStyle SetFontStyle(Font font)
    {
        GUIStyle style = new GUIStyle();
        style.font = font;
        return style;
    }

    public static GUIStyle SetFontStyle(int fontSize, Color fontColor, FontStyle fontstyle, bool wordWrap,Font font)
    {
        GUIStyle style = new GUIStyle();
        // Unlike the four-argument Font overload, the font is assigned even when null.
        style.font = font;
        style.normal.textColor = fontColor;
        style.fontSize = fontSize;
        style.normal.textColor = fontColor;
        style.active.textColor = fontColor;
        style.hover.textColor = fontColor;
        style.focused.textColor = fontColor;
        style.fontStyle = fontstyle;
        if (wordWrap)
        {
            style.wordWrap = true;
        }
        return style;
    }
}
