using UnityEngine;

public enum DebugQuestionMode { Normal, AllQuestionsPlusAlternatives }

/// <summary>
/// Debug switches; all off by default.
/// </summary>
public class DebugInfo
{
    public DebugQuestionMode debugQuestionMode = DebugQuestionMode.Normal;
    public bool allCorrect = false;

    public bool Correct()
    {
        return allCorrect;
    }
}

/// <summary>
/// Scene-wide objects and rules shared by the minigames.
/// </summary>
public class GeneralData : MonoBehaviour
{
    public static GeneralData Instance;
    public static DebugInfo debugInfo = new DebugInfo();

    public ButtonAudio buttonAudio;
    public GameObject panelMinigameIntro;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The time bonus: 100 with the countdown untouched (fill 0), falling linearly to 0 when it runs out.
    /// </summary>
    public static int MinigameQuestionTimeToScore(float fill)
    {
        return Mathf.RoundToInt(100.0f * (1.0f - fill));
    }
}
