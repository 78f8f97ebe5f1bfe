using UnityEngine;

/// <summary>
/// Plays the button feedback clips on this object's AudioSource.
/// </summary>
public class ButtonAudio : MonoBehaviour
{
    public AudioClip neutralClip;
    public AudioClip correctClip;
    public AudioClip wrongClip;

    public void Neutral()
    {
        GetComponent<AudioSource>().PlayOneShot(neutralClip);
    }

    public void Correct()
    {
        GetComponent<AudioSource>().PlayOneShot(correctClip);
    }

    public void Wrong()
    {
        GetComponent<AudioSource>().PlayOneShot(wrongClip);
    }
}
