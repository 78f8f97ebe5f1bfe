/*
 * Flashes a button's Image. While the lerp runs, Update blends from the resting colour to the
 * swing colour and back; with speed 2 the blend weight reaches 1 after 0.5 s. StopLerp(true) snaps
 * the Image back to the resting colour.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Swings this object's Image between its resting colour and another while the lerp runs.
/// </summary>
public class ColourPingPongImage : MonoBehaviour
{
    public float speed = 2.0f;

    private Color restColour = Color.white;
    private Color swingColour = Color.white;
    private bool stopped = true;
    private float startTime = 0.0f;

    private Image image { get { return GetComponent<Image>(); } }

    public void SetImageColor(Color colour)
    {
        restColour = colour;
        image.color = colour;
    }

    public void SetColour(Color colour)
    {
        swingColour = colour;
    }

    public void ResampleColour()
    {
        restColour = image.color;
    }

    public void StopLerp(bool stop)
    {
        stopped = stop;
        // Restarting the clock makes each run begin at the resting colour, since PingPong(0) is 0.
        startTime = Time.time;
        if (stop)
            image.color = restColour;
    }

    void Update()
    {
        if (!stopped)
            image.color = Color.Lerp(restColour, swingColour, Mathf.PingPong((Time.time - startTime) * speed, 1.0f));
    }
}
