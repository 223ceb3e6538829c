// Stand-in for NGUI, the game's UI library: the widgets keep the values the scripts set, for a
// renderer that isn't here to draw.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width;
}

public class UILabel : UIWidget
{
    public string text;
}

public static class NGUITools
{
    /// <summary>The stand-in's screen, in pixels.</summary>
    public static Vector2 screenSize = new Vector2(1280f, 720f);
}
