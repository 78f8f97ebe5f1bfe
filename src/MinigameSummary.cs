/*
 * Keeps one round's score and per-question countdown shares and shows them on the end-of-round
 * panel. AddScore adds base points plus a time bonus to both the round total and ScoreSystem,
 * while DoScore adds to ScoreSystem only. Show prints the total and times, Hide(true) clears them
 * for a new round, and Retry closes the enclosing Minigame and opens another panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// End-of-round panel: the round's score and time, and continue, close and retry buttons.
/// </summary>
public class MinigameSummary : MonoBehaviour
{
    /// <summary>
    /// Base points of each kind of result.
    /// </summary>
    public class MinigameScore
    {
        public enum ScoreType { correct, wrong, neutral }

        public ScoreType type;
        public int score;
    }

    /// <summary>
    /// GetScore takes the first entry of the requested type; a type with no entry scores 0.
    /// </summary>
    public MinigameScore[] scores =
    {
        new MinigameScore { type = MinigameScore.ScoreType.correct, score = 100 },
        new MinigameScore { type = MinigameScore.ScoreType.wrong, score = 0 },
        new MinigameScore { type = MinigameScore.ScoreType.neutral, score = 0 },
    };

    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI timeText;
    public Button continueButton;
    public Button closeButton;
    public Button retryButton;

    private int roundScore = 0;
    /// <summary>
    /// Keyed by zero-based question index; being sorted, Show lists questions in order whatever
    /// order they were recorded in.
    /// </summary>
    private SortedDictionary<int, float> countDownTimes = new SortedDictionary<int, float>();

    /// <summary>
    /// Listeners are added, not replaced: calling this twice makes each button fire both sets of
    /// callbacks.
    /// </summary>
    public void SetCallbacks(UnityAction continueCallback, UnityAction closeCallback, UnityAction retryCallback)
    {
        continueButton.onClick.AddListener(continueCallback);
        closeButton.onClick.AddListener(closeCallback);
        retryButton.onClick.AddListener(retryCallback);
    }

    /// <summary>
    /// Without reset, the round total and times survive, so a later Show still reports them.
    /// </summary>
    public void Hide(bool reset = false)
    {
        if (reset)
        {
            roundScore = 0;
            countDownTimes.Clear();
        }
        gameObject.SetActive(false);
    }

    public void Show(float time, int supplimental)
    {
        gameObject.SetActive(true);
        // Looks the format up in the translations first, and a translation must keep {0}. With no
        // match the format stays as written, so 140 points with supplimental 0 shows "SCORE 140".
        scoreText.text = string.Format(translate.instance.ConvertString("SCORE {0}"), roundScore + supplimental);
        timeText.text = string.Format(translate.instance.ConvertString("TIME {0:0.0}s"), time);
        // Time 12.34 with fill 0.6 recorded for question 0 gives "TIME 12.3s Q1 60%".
        foreach (KeyValuePair<int, float> countDown in countDownTimes)
            timeText.text += string.Format(" Q{0} {1:0%}", countDown.Key + 1, countDown.Value);
    }

    /// <summary>
    /// Records the share of the countdown that a right answer took.
    /// </summary>
    public void SetCountDownTime(int question, float fill)
    {
        countDownTimes[question] = fill;
    }

    public int GetScore(MinigameScore.ScoreType type)
    {
        foreach (MinigameScore s in scores)
            if (s.type == type)
                return s.score;
        return 0;
    }

    public int AddScore(MinigameScore.ScoreType type, int timeBonus)
    {
        // A correct result with bonus 40 adds 140 to both roundScore and ScoreSystem; a wrong
        // result with bonus 0 adds nothing.
        int points = GetScore(type) + timeBonus;
        roundScore += points;
        ScoreSystem.instance.AddScore(points);
        return points;
    }

    public void DoScore(MinigameScore.ScoreType type, int points)
    {
        // The type is ignored and roundScore is untouched, so these points count in the global
        // score but not in the summary's SCORE.
        ScoreSystem.instance.AddScore(points);
    }

    public void Retry(GameObject panel)
    {
        // The Minigame is found on this object or an ancestor before anything is deactivated; Hide
        // keeps the round data.
        Minigame minigame = GetComponentInParent<Minigame>();
        Hide();
        minigame.PanelButtonPressed();
        panel.SetActive(true);
    }
}
