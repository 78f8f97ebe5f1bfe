/*
 * Runs a multi-select quiz round. Each question comes from the game data, and its answers are
 * shuffled into a layout sized for their count. The player picks up to as many answers as the
 * question has correct ones, and each pick is held in a MultiSelectSelected slot. DoneOn starts a
 * countdown whose timer fill also sets the time score. Pressing done or running out of time marks
 * the answers, scores full, partial or no credit, and then moves on or shows an explanation
 * dialog. After QuestionsToAsk questions the summary receives the accumulated round time and
 * partial scores, and Start and each later OnEnable reset the round through StartOrOnEnable.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class MultiSelectQuiz : Minigame
{
    public bool quickFire;

    public float countdownTime = 10.0f;

    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI questionText;
    public TextMeshProUGUI chooseText;
    public TextMeshProUGUI questionNumberText;

    public GameObject wrongDialog;
    public MinigameSummary summary;

    public GameObject questionWithImage;
    public TextMeshProUGUI questionWithImageText;
    public Image questionImage;
    public GameObject[] enableObjectList;

    public EMOpenCloseMotion done;

    public EMOpenCloseMotion questionEMO;
    public EMOpenCloseMotion chooseEMO;
    public EMOpenCloseMotion timerEMO;
    public EMOpenCloseMotion answerEMO;
    public EMOpenCloseMotion selectedsEMO;

    private EMOpenCloseMotion wrongDialogOpenClose;
    private EMOpenCloseMotion thisPanelOpenClose;

    /// <summary>
    /// Zero-based index of the current question; shown to the player as questionCounter + 1.
    /// </summary>
    private int questionCounter = 0;
    private int correctAnswers = 0;
    private int wrongAnswers = 0;
    /// <summary>
    /// Sum over questions of the time from DoneOn to the answer being marked, passed to the
    /// summary.
    /// </summary>
    private float roundTime = 0.0f;
    /// <summary>
    /// Time.time when the current countdown started in DoneOn.
    /// </summary>
    private float dateTime = 0.0f;
    /// <summary>
    /// Lets OnEnable rerun the reset only after Start has run, so the first activation, where
    /// OnEnable comes before Start, does not reset twice.
    /// </summary>
    private bool startCalled = false;

    /// <summary>
    /// Ordered by answer count: element 0 is the two-answer layout, 1 the three-answer and 2 the
    /// four-answer one, matching SetupQuestion's count - 2 lookup.
    /// </summary>
    public List<Transform> answerLayouts = new List<Transform>();
    public MultiSelectAnswer[] answers { get; private set; }
    private Transform currentLayout = null;
    private MultiQuestion question;
    /// <summary>
    /// Maps screen position to answer index after shuffling: button i shows
    /// question.answers[answerIndex[i]].
    /// </summary>
    private int[] answerIndex;

    private int[] answerIndex2 = { 0, 1 };
    private int[] answerIndex3 = { 0, 1, 2 };
    private int[] answerIndex4 = { 0, 1, 2, 3 };

    private bool minimizeFont = false;
    private List<TextMeshProUGUI> autosize = new List<TextMeshProUGUI>();

    /// <summary>
    /// Only the first question.correct slots are used; OpenLayout hides the rest.
    /// </summary>
    private MultiSelectSelected[] selecteds;

    public GameObject wrongHolder;
    public GameObject correctHolder;
    public TextMeshProUGUI wrongText;
    public TextMeshProUGUI[] wrongList;
    public TextMeshProUGUI[] correctList;
    public GameObject[] correctOutline;
    public Image timerImage;
    public TextMeshProUGUI timerText;

    /// <summary>
    /// True while the timer runs; OnClickDone reads it to tell an answer given in time from a
    /// timeout or a done press made before DoneOn.
    /// </summary>
    private bool timeCountdown = false;

    private OpenClose[] openCloses;

    /// <summary>
    /// Running total of partial-credit scores for wrong answers, handed to the summary with the
    /// round time.
    /// </summary>
    private int supplimental = 0;

	private static string[] poorComments = { "TOO BAD" };
	private static string[] notbadComments = { "NICE TRY", "NEARLY", "NOT BAD" };

	/// <summary>
	/// Indexed by the explanation's comment section: 0 when under half the correct answers were
	/// found, 1 for half or more.
	/// </summary>
	private static string[][] comments = { poorComments, notbadComments };

    public Color wrongColor = Color.red;
    public Color correctColor = Color.green;
    public Color neutralColor = Color.blue;

    public override void LoadAssets()
    {
        GameDataJSON_Data.data.minigame.PostProcess();
        // add text gameobject to list
        ScoreSystem.instance.scoreTexts.Add(GetComponentInChildren<MultiSelectQuiz>(true).scoreText);
    }

    private void LoadAssetsCallback(GameObject go)
    {
        GameDataJSON_Data.data.minigame.PostProcess();
        // add text gameobject to list
        ScoreSystem.instance.scoreTexts.Add(go.GetComponentInChildren<MultiSelectQuiz>().scoreText);
        gameObject.SetActive(false);
    }

    private void Awake()
	{
        base.Awake();
        // Collected once here; StartOrOnEnable opens them and StartSummary closes them.
        openCloses = GetComponentsInChildren<OpenClose>();
        thisPanelOpenClose = GetComponent<EMOpenCloseMotion>();
        wrongDialogOpenClose = wrongDialog.GetComponent<EMOpenCloseMotion>();
        foreach (GameObject go in enableObjectList)
        {
            if (!go.activeSelf)
                go.SetActive(true);
        }
        // Both summary exits end in SummaryDone; the third callback retries.
        summary.SetCallbacks(SummaryDone, SummaryDone, RetryCallback);
    }

    private void Start()
    {
        startCalled = true;
        StartOrOnEnable();
    }

    private void StartOrOnEnable()
    {
        foreach (OpenClose oc in openCloses)
            oc.Open(false);

        // forward camera fix - restart script and reset open upon enable, needed to setup forward
        ComplianceGame.SetTopicByID(GameDataJSON_Data.data.minigame.topicID);
        // legacy
        selecteds = GetComponentsInChildren<MultiSelectSelected>(true);
        summary.Hide(true);

        // The counter is reset before SetupQuestion because it prints questionCounter + 1, and the
        // selecteds lookup above must also come first because OpenLayout indexes it.
        questionCounter = 0;
        currentLayout = null;
        SetupQuestion();

        if (thisPanelOpenClose)
            thisPanelOpenClose.Open(false);

        // Scores and timer state are cleared after the first question is set up; SetupQuestion
        // does not read them.
        correctAnswers = 0;
        wrongAnswers = 0;
        roundTime = 0.0f;
        timeCountdown = false;
        supplimental = 0;

        wrongDialog.gameObject.SetActive(false);

        // OpenClose only animates done while its object is active, so hiding it in quick-fire
        // rounds also keeps it out of the panel animations.
        if (!quickFire)
        {
            done.gameObject.SetActive(true);
            done.Open(false);
        }
        else
        {
            done.gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        base.OnEnable();

        if (startCalled)
            StartOrOnEnable();
    }

    public void OpenClose(bool open)
    {
        questionEMO.OpenClose(open);
        if (chooseEMO)
            chooseEMO.OpenClose(open);
        if (timerEMO)
            timerEMO.OpenClose(open);
        if (answerEMO)
            answerEMO.OpenClose(open);
        if (selectedsEMO)
            selectedsEMO.OpenClose(open);
        if (done.gameObject.activeSelf)
            done.OpenClose(open);
    }

    public void SetupQuestion()
    {
        question = null;

        question = GameDataJSON_Data.data.minigame_GDPR.multiQuestions.GetQuestion();
        // A question with a loaded image shows in questionWithImage; any other in the plain text.
        TextMeshProUGUI shownText = questionText;
        questionWithImage.SetActive(false);
        if (question.questionImage != string.Empty)
        {
            Texture2D texture = GameDataJSON_Data.data.minigame.GetTexture(question.questionTexture);
            if (texture != null)
            {
                questionImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 1.0f);
                questionWithImage.SetActive(true);
                shownText = questionWithImageText;
            }
        }
        questionText.gameObject.SetActive(!questionWithImage.activeSelf);
        shownText.text = question.question;

        // Two answers pick layout 0, three layout 1, four layout 2.
        currentLayout = answerLayouts[question.answers.Count - 2];

        switch (question.answers.Count)
        {
            case 2:
                answerIndex = answerIndex2;
                break;
            case 3:
                answerIndex = answerIndex3;
                break;
            case 4:
                answerIndex = answerIndex4;
                break;
        }

        // Shuffles display order only; each button still records its original answer index, which
        // is what scoring uses.
        answerIndex = QuizQuestionsData.ShuffleArray2(answerIndex);

        OpenLayout();

        OpenClose(true);

        // With answer -1 and off true neither slot branch runs, so this only makes the done button
        // interactable.
        SetButtons(-1, true);
        if (chooseText)
        {
            // Singular wording for fewer than two correct answers, plural otherwise.
            if (question.correct < 2)
                chooseText.text = string.Format(translate.instance.ConvertString("Select {0} answer then press DONE"), question.correct);
            else
                chooseText.text = string.Format(translate.instance.ConvertString("Select {0} answers then press DONE"), question.correct);
        }

        if (questionNumberText)
            questionNumberText.text = string.Format(translate.instance.ConvertString("QUESTION {0}/{1}"), questionCounter + 1, GameDataJSON_Data.data.minigame.QuestionsToAsk);

        // Resets the timer; its fill runs from 0 to 1 over the question timeout.
        timerImage.fillAmount = 0.0f;
    }

    public void OpenLayout()
    {
        foreach (Transform t in answerLayouts)
            t.gameObject.SetActive(false);

        currentLayout.gameObject.SetActive(true);

        // Slots beyond the correct-answer count are hidden, so the player can hold at most
        // question.correct answers at once.
        for (int i = 0; i < selecteds.Length; i++)
        {
            if (i < question.correct)
            {
                selecteds[i].Initialise(question.answers);
            }
            else
                selecteds[i].gameObject.SetActive(false);
        }

        // do once and left aligned
        HorizontalLayoutGroup hlg = selecteds[0].GetComponentInParent<HorizontalLayoutGroup>();
        hlg.enabled = false;
        hlg.enabled = true;

        // The loop below uses one button per answer, so the layout must hold at least that many.
        answers = currentLayout.GetComponentsInChildren<MultiSelectAnswer>();

        autosize.Clear();
        for (int i = 0; i < question.answers.Count; i++)
        {
            autosize.Add(answers[i].text);
            answers[i].Initialise(question.answers[answerIndex[i]], answerIndex[i]);

        }

        // Minimimize runs on the next Update through the minimizeFont flag.
        FontMinimize.Autosize(autosize);
        minimizeFont = true;
    }

    public void DisableAnswers()
    {
        for (int i = 0; i < question.answers.Count; i++)
            answers[i].Interactable(false);

        done.Close(false);
        done.GetComponentInChildren<Button>(true).interactable = false;
        done.GetComponentInChildren<ColourPingPongImage>(true).StopLerp(true);
    }

    public void OnClickDone()
    {
        // While the explanation dialog is showing, done acts as its OK button and moves on.
        if (wrongDialog.gameObject.activeSelf)
        {
            OnClickedWrongAnswerOk();
            return;
        }

        DisableAnswers();
        GameDataJSON_Data.data.minigame.AdvanceToNextQuestion();

        // The round time adds up each question's time for the summary.
        roundTime += Time.time - dateTime;

        // Counts the correct answers the player selected (shadow hidden). Answer numbers below
        // question.correct are the correct ones. Selected correct answers turn correctColor,
        // selected wrong ones wrongColor, and unselected ones keep the white fill from Initialise.
        int correct = 0;

        // show whether answers are correct
        for (int i = 0; i < question.answers.Count; i++)
        {
            MultiSelectAnswer a = answers[i];
            if (a.answerNumber < question.correct)
            {
                if (!a.shadow.gameObject.activeSelf)
                {
                    correct++;
                    answers[i].fill.color = correctColor;
                }
            }
            else if (!a.shadow.gameObject.activeSelf)
                answers[i].fill.color = wrongColor;

            answers[i].colourPingPongImage.SetColour( answers[i].fill.color);
        }

        // and score
        if (timeCountdown)
        {
            // timeCountdown is still true only when done was pressed before the timer ran out; a
            // timeout clears it before calling here, so it scores through the else branch. The
            // slots cap selections at question.correct, so correct == question.correct means
            // exactly the right set was chosen.
            if (correct == question.correct || GeneralData.debugInfo.Correct())
            {
                GeneralData.Instance.buttonAudio.Correct();
                correctAnswers++;
                summary.SetCountDownTime(questionCounter, timerImage.fillAmount);
                int score = summary.AddScore(
                    MinigameSummary.MinigameScore.ScoreType.correct,
                    GeneralData.MinigameQuestionTimeToScore(timerImage.fillAmount)
                    );
                StartCoroutine(ShowCorrect(correct, score));
            }
            else
            {
                // Partial credit: the full correct score and the time score are each scaled by the
                // fraction of correct answers found. For example, with 2 of 3 found, a correct
                // score of 100 and a time score of 30, scale is 0.6666667, giving 66 + 20 = 86.
                int correctScore = summary.GetScore(MinigameSummary.MinigameScore.ScoreType.correct);
                float scale = correct / (float)question.correct;
                correctScore = (int)(correctScore * scale);
                correctScore += (int)(GeneralData.MinigameQuestionTimeToScore(timerImage.fillAmount) * scale);
                // Finding no correct answer records a wrong result; finding some records a neutral
                // one.
                if (correct == 0)
                    summary.DoScore(MinigameSummary.MinigameScore.ScoreType.wrong, correctScore);
                else
                    summary.DoScore(MinigameSummary.MinigameScore.ScoreType.neutral, correctScore);
                supplimental += correctScore;
                wrongAnswers++;

                GeneralData.Instance.buttonAudio.Wrong();
                StartCoroutine(ShowWrong(correct, correctScore));
            }
        }
        else
        {
            // A timeout, or done pressed with no timer running, gets the same partial credit as a
            // wrong answer, but with the neutral sound.
            int correctScore = summary.GetScore(MinigameSummary.MinigameScore.ScoreType.correct);
            float scale = correct / (float)question.correct;
            correctScore = (int)(correctScore * scale);
            correctScore += (int)(GeneralData.MinigameQuestionTimeToScore(timerImage.fillAmount) * scale);
            if (correct == 0)
                summary.DoScore(MinigameSummary.MinigameScore.ScoreType.wrong, correctScore);
            else
                summary.DoScore(MinigameSummary.MinigameScore.ScoreType.neutral, correctScore);
            supplimental += correctScore;

            wrongAnswers++;

            GeneralData.Instance.buttonAudio.Neutral();
            StartCoroutine(ShowWrong(correct, correctScore));

        }
        // Stops the timer so Update no longer advances it.
        timeCountdown = false;
    }

    private IEnumerator ShowCorrect(int correct, int score)
    {
        // A fully correct answer skips the explanation and moves on after half a second.
        yield return new WaitForSeconds(0.5f);
        OnClickedWrongAnswerOk();
        yield return null;
    }

    private IEnumerator ShowWrong(int correct, int score)
    {
        yield return new WaitForSeconds(0.5f);
        // Quick-fire rounds skip the explanation dialog.
        if (quickFire)
        {
            GotoNextQuestion();
        }
        else
        {
            Explanation(correct, score);
        }
        yield return null;
    }

	private void Explanation( int correct, int score )
	{
        // A full timer means the question timed out.
        if (timerImage.fillAmount == 1.0f)
        {
            wrongText.text = "OUT OF TIME";
        }
        else
        {
            // For example, 1 of 2 found gives 0.5 and a comment from the second set, while 1 of 3
            // gives 0.33 and a comment from the first.
            float scale = correct / (float)question.correct;
            int commentSection = 0;
            if (scale >= 0.5f)
                commentSection = 1;

            // Random.Range with int bounds excludes the upper bound, so any entry of the chosen
            // set can come up.
            wrongText.text = comments[commentSection][UnityEngine.Random.Range(0, comments[commentSection].Length)];
        }

        // disable all the wrongs and set on only those that where wrong
        int wi = 0;
        if (timerImage.fillAmount == 1.0f)
        {
            // On timeout no selection is judged wrong, so the wrong list is hidden.
            wrongHolder.SetActive(false);
        }
        else
        {
            wrongHolder.SetActive(true);
            for (int i = 0; i < wrongList.Length; i++)
                wrongList[i].gameObject.SetActive(false);
            wi = 0;
            // Lists each selected wrong answer; at most question.correct can be selected, so
            // wrongList needs at least that many entries.
            for (int i = 0; i < question.answers.Count; i++)
            {
                MultiSelectAnswer a = answers[i];
                if (a.answerNumber >= question.correct)
                {
                    if (!answers[i].shadow.gameObject.activeSelf)
                    {
                        wrongList[wi].gameObject.SetActive(true);
                        wrongList[wi].text = "<sprite=6> " + question.answers[a.answerNumber].answer;
                        wi++;
                    }
                }
            }
        }

        int ci = 0;
        // clear all correct and secorect's outline
        for (int i = 0; i < correctList.Length; i++)
        {
            // correctOutline is indexed up to correctList's length, so it must be at least as
            // long.
            correctList[i].gameObject.SetActive(false);
            correctOutline[i].SetActive(false);
        }

        // set it to correct or correct
        if (question.correct == 1)
            correctHolder.GetComponentInChildren<TextMeshProUGUI>(true).text = "THE <color=#008040><size=70>CORRECT</size></color> ANSWER IS:";
        else
            correctHolder.GetComponentInChildren<TextMeshProUGUI>(true).text = "THE <color=#008040><size=70>CORRECT</size></color> ANSWERS ARE:";

        ci = 0;
        // enable correct that where selected
        for (int i = 0; i < question.answers.Count; i++)
        {
            MultiSelectAnswer a = answers[i];
            if (a.answerNumber < question.correct)
            {
                if (!answers[i].shadow.gameObject.activeSelf || timerImage.fillAmount == 1.0f)
                {
                    correctList[ci].gameObject.SetActive(true);
                    correctList[ci].text = "<sprite=7> " + question.answers[a.answerNumber].answer;
                    ci++;
                }
            }
        }

        // set wrong's outline to green
        for (int i = 0; i < question.answers.Count; i++)
        {
            MultiSelectAnswer a = answers[i];

            // Missed correct answers (shadow still showing) are added here only when the question
            // did not time out, since the first loop already listed them in that case.
            if (a.answerNumber < question.correct)
            {
                if (answers[i].shadow.gameObject.activeSelf && timerImage.fillAmount != 1.0f)
                {
                    correctList[ci].gameObject.SetActive(true);
                    correctList[ci].text = "<sprite=6> " + question.answers[a.answerNumber].answer;
                    correctOutline[ci].SetActive(true);
                    ci++;
                }
            }
        }

        wrongDialog.gameObject.SetActive(true);
        wrongDialogOpenClose.Open(true);
    }

    void Update()
    {
        // One frame after OpenLayout sets the flag, the answer fonts are shrunk to fit.
        if (minimizeFont)
        {
            minimizeFont = false;
            FontMinimize.Minimimize(autosize);
        }

        UpdateCountdown();
    }

    private void UpdateCountdown()
    {
        if (timeCountdown)
        {
            // For example, with a 20 second timeout at 60 frames a second, each frame adds 1/1200,
            // and the fill reaches 1 after 20 seconds.
            timerImage.fillAmount += Time.deltaTime / GameDataJSON_Data.data.quiz_question_timeout;
            if (timerImage.fillAmount >= 1.0f)
            {
                // Clamps the fill and stops the timer before OnClickDone, so the answer scores as
                // a timeout, then returns before the text update.
                timerImage.fillAmount = 1.0f;
                timeCountdown = false;
                OnClickDone();
                return;
            }
            
            if (timerText )
                timerText.text = GeneralData.MinigameQuestionTimeToScore(timerImage.fillAmount).ToString();
        }
    }

    private IEnumerator NextQuestion()
    {
        OpenClose(false);
        // Waits a second after closing the panels before loading the next question into them.
        yield return new WaitForSeconds(1.0f);
        SetupQuestion();
        yield return null;
    }

    public void OnClickedWrongAnswerOk()
    {
        wrongDialogOpenClose.Close(false);
        GotoNextQuestion();
    }

    public void GotoNextQuestion()
    {
        questionCounter++;
        int questionToAsk = questionCounter;
        if (GeneralData.debugInfo.debugQuestionMode == DebugQuestionMode.AllQuestionsPlusAlternatives)
            questionToAsk = questionCounter;
        // Once questionCounter reaches QuestionsToAsk, the summary is shown instead of another
        // question.
        if (questionToAsk < GameDataJSON_Data.data.minigame.QuestionsToAsk)
        {
            StartCoroutine(NextQuestion());
        }
        else
        {
            OpenClose(false);
            StartCoroutine(StartSummary());
        }
    }

    /// <summary>
    /// Called from a selected slot's click: it toggles the matching answer button, whose
    /// OnAnswerSelect then frees the slot through SetButtons.
    /// </summary>
    public void Deselect(int answerNumber)
    {
        for (int i = 0; i < answers.Length; i++)
        {
            if (answerNumber == answers[i].answerNumber)
            {
                answers[i].OnAnswerSelect();
                break;
            }
        }
    }

    /// <summary>
    /// Keeps the selected slots in step with the answer buttons. With off true it frees the slot
    /// holding answerNumber; with off false it puts answerNumber in the first free slot among the
    /// first question.correct. Each slot has one text and image per answer index, shows only the
    /// pair for the answer it holds, and uses -1 for empty.
    /// </summary>
    public void SetButtons(int answerNumber, bool off = true)
    {
        int deselectLeft = 0;
        for (int i = 0; i < question.answers.Count; i++)
        {
            if (!answers[i].shadow.gameObject.activeSelf)
                deselectLeft++;
        }

        if (selecteds.Length > 0)
        {
            if (answerNumber != -1 && off)
            {
                for (int i = 0; i < question.correct; i++)
                {
                    if (selecteds[i].answerNumber == answerNumber)
                    {
                        selecteds[i].texts[answerNumber].enabled = false;
                        selecteds[i].images[answerNumber].enabled = false;
                        selecteds[i].answerNumber = -1;
                        selecteds[i].Interactable(false);
                        answerNumber = -1;
                        break;
                    }
                }
            }

            if (!off)
            {
                bool gotindex = false;
                for (int i = 0; i < question.correct; i++)
                {
                    if (selecteds[i].answerNumber == -1)
                    {
                        selecteds[i].answerNumber = answerNumber;
                        selecteds[i].texts[answerNumber].enabled = true;
                        selecteds[i].images[answerNumber].enabled = true;
                        selecteds[i].Interactable(true);
                        gotindex = true;
                        break;
                    }
                }
                // if we got 3 already and want a 4th
                if (!gotindex)
                {
                    // With every slot full, the last one is replaced. Its pairs are hidden, the
                    // answer it held is toggled back to unselected through Deselect, which does
                    // not call SetButtons, and the new answer takes its place. For example, with
                    // two correct answers and slots holding 3 and 0, picking 1 unselects 0 and
                    // leaves slots holding 3 and 1.
                    int i = question.correct - 1;
                    for (int ii = 0; ii < selecteds[i].images.Length; ii++)
                    {
                        selecteds[i].images[ii].enabled = false;
                        selecteds[i].texts[ii].enabled = false;
                    }
                    for (int aa = 0; aa < selecteds[i].images.Length; aa++)
                    {
                        if (answers[aa].answerNumber == selecteds[i].answerNumber)
                        {
                            answers[aa].Deselect();
                            break;
                        }
                    }
                    selecteds[i].Interactable(true);
                    selecteds[i].answerNumber = answerNumber;
                    selecteds[i].texts[answerNumber].enabled = true;
                    selecteds[i].images[answerNumber].enabled = true;
                }
            }
        }

        // Any change of selection re-enables the done button.
        done.GetComponentInChildren<Button>(true).interactable = true;
    }

    public void DoneOn()
    {
        // Starts the countdown and the clock that roundTime is measured from.
        dateTime = Time.time;
        timeCountdown = true;
    }

    private IEnumerator StartSummary()
    {
        summary.gameObject.SetActive(true);
        // The summary is activated and then filled at the end of the frame.
        yield return new WaitForEndOfFrame();
        summary.Show(roundTime, supplimental);
        foreach (OpenClose oc in openCloses)
            oc.Close();
        yield return null;
    }

    public void Done()
    {
        PanelButtonPressed();
    }

    public void SummaryDone()
    {
        summary.Hide();
        PanelButtonPressed();
    }

    public void RetryCallback()
    {
        summary.Retry(GeneralData.Instance.panelMinigameIntro);
    }
}
