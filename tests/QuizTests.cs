/*
 * Plays the quiz minigame through a text Scene and checks what each step shows and scores; each
 * Command clicks a tile, slot or button or advances time, and returns the rendered screen. The
 * scene tests build a fresh Scene and ScoreSystem but read the current question from the static
 * GameDataJSON_Data, so a test that edits that data restores it in a finally block. Pick and
 * TimeBonus read scene state before the next command, because that command can move the round on
 * to another question. The last three tests check helpers without a scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job played through the example's scene and commands, then the rules the jobs rest on.
/// </summary>
public class QuizTests
{
    /// <summary>
    /// Set by each test before Tile, Pick or TimeBonus are used, since they all read it.
    /// </summary>
    private Scene scene;

    public QuizTests()
    {
        // xUnit makes a new class instance per test, so each test starts with an empty score and
        // no registered score texts.
        ScoreSystem.instance = new ScoreSystem();
    }

    private static MultiQuestion Question
    {
        get { return GameDataJSON_Data.data.minigame.multiQuestions.GetQuestion(); }
    }

    private MultiSelectAnswer Tile(int number)
    {
        // Tiles are numbered from 1 as in the "tile n" command, so number 1 is array index 0.
        return scene.quiz.answers[number - 1];
    }

    /// <summary>
    /// Clicks the first unpicked tile with a right (or a wrong) answer and returns its number.
    /// </summary>
    private int Pick(bool right)
    {
        // The comparison reads as (answerNumber < correct) == right, so answers numbered below the
        // question's correct count are the right ones; an active shadow marks an unpicked tile. If
        // no tile matches, FindIndex gives -1 and the number sent is 0.
        int number = 1 + Array.FindIndex(scene.quiz.answers, a => a.shadow.gameObject.activeSelf && a.answerNumber < Question.correct == right);
        scene.Command("tile " + number);
        return number;
    }

    private int TimeBonus()
    {
        // Per the last tests, fill 0 gives 100 and fill 1 gives 0, so a fill of 0.08 at the start
        // gives the 92 shown on screen.
        return GeneralData.MinigameQuestionTimeToScore(scene.quiz.timerImage.fillAmount);
    }

    [Fact]
    public void StartShowsQuestionOne()
    {
        scene = new Scene(false);
        string screen = scene.Screen();
        Assert.StartsWith("QUESTION 1/3 | time bonus 92 | timer 8% | score 0", screen);
        Assert.Contains("Which of these are personal data? [image gdpr_lock]\nSelect 2 answers then press DONE\n", screen);
        // Both sides are sorted, so tile order does not matter, only that every answer text is on
        // a tile.
        Assert.Equal(Question.answers.Select(a => a.answer).OrderBy(a => a), scene.quiz.answers.Select(t => t.text.text).OrderBy(a => a));
        // Question one needs two answers, so exactly two slots are drawn and they start empty.
        Assert.Contains("slot 2: -\nDONE\n", screen);
        Assert.DoesNotContain("slot 3", screen);
    }

    [Fact]
    public void DataLoadsTexturesScoreTextAndTranslations()
    {
        GameDataJSON_Data.data.translations.Add(new Translation { text = "QUESTION {0}/{1}", translation = "FRAGE {0}/{1}" });
        MultiQuestion first = GameDataJSON_Data.data.minigame.multiQuestions.questions[0];
        // A missing image name should hide the image layout; the finally block restores the shared
        // data even if the Scene constructor throws.
        first.questionImage = "absent";
        try
        {
            scene = new Scene(false);
        }
        finally
        {
            GameDataJSON_Data.data.translations.Clear();
            first.questionImage = "gdpr_lock";
        }
        Assert.Equal("FRAGE 1/3", scene.quiz.questionNumberText.text);
        Assert.Equal("Select 2 answers then press DONE", scene.quiz.chooseText.text);
        Assert.False(scene.quiz.questionWithImage.activeSelf);
        Assert.Equal(first.question, scene.quiz.questionText.text);
        Assert.Equal(32, GameDataJSON_Data.data.minigame.GetTexture("envelope").width);
        Assert.Contains(scene.quiz.scoreText, ScoreSystem.instance.scoreTexts);

        // Built again after the restore, so the real image is now loaded.
        scene = new Scene(false);
        Assert.Equal(48, scene.quiz.questionImage.sprite.texture.height);
    }

    [Fact]
    public void PicksFollowInSlotsAndAnOverPickReplacesTheLast()
    {
        scene = new Scene(false);
        scene.Command("tile 1");
        scene.Command("tile 2");
        scene.Command("tile 3");
        // The third pick went into the last slot and replaced tile 2, whose shadow returned,
        // meaning it is unpicked again.
        Assert.Equal(new[] { Tile(1).answerNumber, Tile(3).answerNumber }, scene.slots.Take(2).Select(s => s.answerNumber));
        Assert.True(Tile(2).shadow.gameObject.activeSelf);
        scene.Command("tile 1");
        // Clicking a picked tile takes it back; -1 marks an empty slot.
        Assert.Equal(-1, scene.slots[0].answerNumber);
        Assert.True(Tile(1).shadow.gameObject.activeSelf);
    }

    [Fact]
    public void ClickingASlotTakesItsPickBack()
    {
        scene = new Scene(false);
        scene.Command("tile 4");
        // An empty slot can't be clicked, and the pick in slot 1 stays.
        Assert.Contains("slot 2 is not clickable now", scene.Command("slot 2"));
        Assert.Equal(Tile(4).answerNumber, scene.slots[0].answerNumber);
        scene.Command("slot 1");
        Assert.Equal(-1, scene.slots[0].answerNumber);
        Assert.True(Tile(4).shadow.gameObject.activeSelf);
    }

    [Fact]
    public void CountdownRunsOutAndExplainsOutOfTime()
    {
        scene = new Scene(false);
        scene.Command("wait 5");
        Assert.Equal(0.335f, scene.quiz.timerImage.fillAmount, 3);
        Assert.Equal("67", scene.quiz.timerText.text);
        Pick(false);
        // Twenty more seconds end the question while a wrong pick is still in place; the
        // out-of-time dialog lists only the correct answers and outlines none.
        string screen = scene.Command("wait 20");
        Assert.Contains("  OUT OF TIME\n  THE CORRECT ANSWERS ARE:\n  + ", screen);
        Assert.False(scene.quiz.wrongHolder.activeSelf);
        Assert.Equal(2, scene.quiz.correctList.Count(t => t.gameObject.activeSelf && t.text.StartsWith("<sprite=7>")));
        Assert.DoesNotContain(scene.quiz.correctOutline, o => o.activeSelf);
    }

    [Fact]
    public void DoneWithTheFullSetScoresTheTimeBonusAndMovesOn()
    {
        scene = new Scene(false);
        Pick(true);
        Pick(true);
        // Read before "done", which starts the next question and resets the timer.
        int bonus = TimeBonus();
        string screen = scene.Command("done");
        Assert.Equal(2, screen.Split("(green)").Length - 1);
        Assert.Equal((100 + bonus).ToString(), scene.quiz.scoreText.text);
        Assert.Contains("QUESTION 2/3", screen);
    }

    [Fact]
    public void AMissScoresPartialCreditAndNoPickScoresNothing()
    {
        scene = new Scene(false);
        Pick(true);
        Pick(false);
        int bonus = TimeBonus();
        Assert.Contains("(red)", scene.Command("done"));
        // One of two right scores half: with a bonus of 92 that is 50 + 46 = 96, the cast dropping
        // any half point.
        int partial = 50 + (int)(bonus * 0.5f);
        Assert.Equal(partial.ToString(), scene.quiz.scoreText.text);
        scene.Command("ok");
        // Pressing DONE with nothing picked scores nothing and leaves the score as it was.
        scene.Command("done");
        Assert.Equal("TOO BAD", scene.quiz.wrongText.text);
        Assert.Equal(partial.ToString(), scene.quiz.scoreText.text);
    }

    [Fact]
    public void ExplanationListsWrongFoundAndMissedAnswers()
    {
        scene = new Scene(false);
        string found = Tile(Pick(true)).text.text;
        string wrong = Tile(Pick(false)).text.text;
        // Question one has two correct answers, numbered 0 and 1, so the one not picked is the
        // missed one.
        string missed = scene.quiz.answers.First(a => a.answerNumber < 2 && a.text.text != found).text.text;
        string screen = scene.Command("done");
        Assert.Contains(scene.quiz.wrongText.text, new[] { "NICE TRY", "NEARLY", "NOT BAD" });
        Assert.Contains("  x " + wrong + "\n  THE CORRECT ANSWERS ARE:\n  + " + found + "\n  x " + missed + " (missed, outlined)\n  OK", screen);
        Assert.Contains("QUESTION 2/3", scene.Command("ok"));
        Assert.False(scene.quiz.wrongDialog.activeSelf);
    }

    [Fact]
    public void QuickFireTimesOutToTheNextQuestion()
    {
        scene = new Scene(true);
        Assert.DoesNotContain("\nDONE", scene.Screen());
        Pick(true);
        // Quick fire has no DONE button; when time runs out, the one right pick scores 50 with no
        // time bonus, and no explanation dialog shows.
        string screen = scene.Command("wait 22");
        Assert.Contains("QUESTION 2/3", screen);
        Assert.False(scene.quiz.wrongDialog.activeSelf);
        Assert.Equal("50", scene.quiz.scoreText.text);
    }

    [Fact]
    public void RoundEndsWithTheSummaryThenRetryPlayAndExit()
    {
        scene = new Scene(false);
        float seconds = 0;
        int score = 0;
        for (int question = 0; question < 3; question++)
        {
            Pick(true);
            if (Question.correct > 1)
                Pick(question != 2);
            // Twenty seconds per question, so the fill gives the seconds spent.
            seconds += scene.quiz.timerImage.fillAmount * 20;
            score += question == 2 ? 50 + TimeBonus() / 2 : 100 + TimeBonus();
            scene.Command("done");
        }
        // Closes the last dialog, which opens the summary.
        scene.Command("ok");
        Assert.Equal("SCORE " + score, scene.summary.scoreText.text);
        Assert.StartsWith(string.Format("TIME {0:0.0}s", seconds), scene.summary.timeText.text);

        // Retry goes back to the intro, from which play starts question one again.
        Assert.Contains("INTRO: PLAY\n(the minigame is closed)", scene.Command("retry"));
        Assert.Contains("QUESTION 1/3", scene.Command("play"));
        Assert.Contains("closed", scene.Command("exit"));

        scene = new Scene(false);
        // A round with no picks at all ends on a summary score of 0.
        for (int question = 0; question < 3; question++)
        {
            scene.Command("done");
            scene.Command("ok");
        }
        Assert.Contains("SUMMARY: SCORE 0", scene.Screen());
        Assert.Contains("closed", scene.Command("continue"));
    }

    [Fact]
    public void TimeBonusFallsFromHundredToZero()
    {
        Assert.Equal(new[] { 100, 75, 0 }, new[] { 0.0f, 0.25f, 1.0f }.Select(GeneralData.MinigameQuestionTimeToScore));
    }

    [Fact]
    public void ShuffleReturnsAPermutedCopy()
    {
        int[] order = { 0, 1, 2, 3 };
        int[] shuffled = QuizQuestionsData.ShuffleArray2(order);
        // A new array comes back and the input is left in its order, with the same elements.
        Assert.NotSame(order, shuffled);
        Assert.Equal(new[] { 0, 1, 2, 3 }, order);
        Assert.Equal(order, shuffled.OrderBy(i => i));
    }

    [Fact]
    public void FontMinimizeGivesAllTheSmallestSize()
    {
        List<TextMeshProUGUI> texts = new[] { 30f, 20f, 40f }.Select(size =>
        {
            TextMeshProUGUI text = new GameObject("text").AddComponent<TextMeshProUGUI>();
            text.fontSize = size;
            return text;
        }).ToList();
        // Autosize only turns auto sizing on; Minimimize then gives every text the smallest size,
        // 20, and turns auto sizing off.
        FontMinimize.Autosize(texts);
        Assert.All(texts, t => Assert.True(t.enableAutoSizing));
        FontMinimize.Minimimize(texts);
        Assert.All(texts, t => Assert.Equal(20f, t.fontSize));
        Assert.All(texts, t => Assert.False(t.enableAutoSizing));
    }
}
