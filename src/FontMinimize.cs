using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Gives a group of texts one font size: let each auto-size, then fix all at the smallest.
/// </summary>
public class FontMinimize
{
    public static void Autosize(List<TextMeshProUGUI> texts)
    {
        foreach (TextMeshProUGUI text in texts)
            text.enableAutoSizing = true;
    }

    public static void Minimimize(List<TextMeshProUGUI> texts)
    {
        float smallest = float.MaxValue;
        foreach (TextMeshProUGUI text in texts)
            smallest = Mathf.Min(smallest, text.fontSize);
        foreach (TextMeshProUGUI text in texts)
        {
            text.fontSize = smallest;
            text.enableAutoSizing = false;
        }
    }
}
