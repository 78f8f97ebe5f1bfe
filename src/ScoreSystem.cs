using System.Collections.Generic;
using TMPro;

/// <summary>
/// The player's score, shown on every registered score text.
/// </summary>
public class ScoreSystem
{
    public static ScoreSystem instance = new ScoreSystem();

    public int score;
    public List<TextMeshProUGUI> scoreTexts = new List<TextMeshProUGUI>();

    public void AddScore(int points)
    {
        score += points;
        ShowScore();
    }

    public void ShowScore()
    {
        foreach (TextMeshProUGUI text in scoreTexts)
            text.text = score.ToString();
    }
}
