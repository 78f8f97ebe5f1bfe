/*
 * Builds the quiz scene as plain objects, drives it with simulated frames and prints it as text,
 * so a round can be played from a console. The constructor builds the hierarchy under an inactive
 * root and assigns each quiz field and button listener. It then activates the root, so components
 * wake with their references already set, and runs two seconds of frames. Command maps a typed
 * verb to one button, clicks it through Button.Click and advances time. Screen reads the quiz's
 * texts, images and active flags back into lines. Time passes only inside Run, in fixed frames.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The host's part: builds the objects a scene would hold, runs frames, turns commands into button
/// clicks and prints the screen.
/// </summary>
public class Scene
{
    /// <summary>
    /// Each frame advances the clock by this much, so a span of seconds runs as about seconds /
    /// 0.05 frames.
    /// </summary>
    public const float frameTime = 0.05f;

    public GameObject intro;
    public GameObject minigame;
    public MultiSelectQuiz quiz;
    public MinigameSummary summary;
    /// <summary>
    /// One per Slot object under Selecteds, in order; Command's "slot 1" to "slot 4" index this
    /// array from 1.
    /// </summary>
    public MultiSelectSelected[] slots = new MultiSelectSelected[4];
    /// <summary>
    /// The buttons Command clicks: PLAY on the intro, DONE on the Done motion object, OK in the
    /// wrong-answer dialog, and the minigame's own Close (the exit verb).
    /// </summary>
    public Button play, done, ok, close;

    public Scene(bool quickFire)
    {
        // Drops the behaviours and routines of any scene built before, so frames run only this
        // one's.
        EngineLoop.Clear();
        GameObject root = new GameObject("Scene");
        // While the root is inactive, AddComponent wakes nothing below it, so Awake and OnEnable
        // wait until the root is activated after every field below is assigned.
        root.SetActive(false);

        // GeneralData is the root's first child, so in the depth-first wake its Awake, which sets
        // GeneralData.Instance, runs before any component under Minigame wakes.
        GameData(root);
        minigame = Child(root, "Minigame");
        minigame.AddComponent<EMOpenCloseMotion>();
        quiz = minigame.AddComponent<MultiSelectQuiz>();
        quiz.quickFire = quickFire;
        // As built, the intro is already inactive and the minigame active, so the round is on
        // screen from the start; PLAY hides the one and shows the other.
        play.onClick.AddListener(() => { intro.SetActive(false); minigame.SetActive(true); });

        GameObject scoreBar = Child(minigame, "ScoreBar");
        scoreBar.AddComponent<OpenClose>();
        quiz.scoreText = Add<TextMeshProUGUI>(scoreBar, "Score");

        quiz.questionEMO = Add<EMOpenCloseMotion>(minigame, "Question");
        quiz.questionEMO.onOpenEnd.AddListener(quiz.DoneOn);
        quiz.questionText = Add<TextMeshProUGUI>(quiz.questionEMO.gameObject, "Text");
        quiz.questionWithImage = Child(quiz.questionEMO.gameObject, "WithImage");
        quiz.questionImage = Add<Image>(quiz.questionWithImage, "Image");
        quiz.questionWithImageText = Add<TextMeshProUGUI>(quiz.questionWithImage, "Text");
        quiz.chooseEMO = Add<EMOpenCloseMotion>(minigame, "Choose");
        // The Choose text here, and the timer image below, sit on the motion objects themselves
        // rather than on children.
        quiz.chooseText = quiz.chooseEMO.gameObject.AddComponent<TextMeshProUGUI>();
        quiz.questionNumberText = Add<TextMeshProUGUI>(minigame, "Number");
        quiz.timerEMO = Add<EMOpenCloseMotion>(minigame, "Timer");
        quiz.timerImage = quiz.timerEMO.gameObject.AddComponent<Image>();
        quiz.timerText = Add<TextMeshProUGUI>(quiz.timerEMO.gameObject, "TimeBonus");

        quiz.answerEMO = Add<EMOpenCloseMotion>(minigame, "Answers");
        // One layout per answer count, added to answerLayouts in order: index 0 holds 2 tiles,
        // index 1 holds 3 and index 2 holds 4, nine tiles in all.
        for (int count = 2; count <= 4; count++)
        {
            GameObject layout = Child(quiz.answerEMO.gameObject, "Layout" + count);
            quiz.answerLayouts.Add(layout.transform);
            for (int i = 0; i < count; i++)
            {
                MultiSelectAnswer tile = Add<MultiSelectAnswer>(layout, "Tile" + (i + 1));
                tile.image = Add<Image>(tile.gameObject, "Image");
                tile.text = Add<TextMeshProUGUI>(tile.gameObject, "Text");
                tile.fill = Add<Image>(tile.gameObject, "Fill");
                tile.shadow = Add<Image>(tile.gameObject, "Shadow");
                // The flashing Image is the tile object's own, separate from the child Image in
                // tile.image; ColourPingPongImage reaches the own one, because GetComponent
                // searches only its object.
                Flashing(tile.gameObject).onClick.AddListener(tile.OnAnswerSelect);
            }
        }

        quiz.selectedsEMO = Add<EMOpenCloseMotion>(minigame, "Selecteds");
        quiz.selectedsEMO.gameObject.AddComponent<HorizontalLayoutGroup>();
        for (int i = 0; i < slots.Length; i++)
        {
            MultiSelectSelected slot = slots[i] = Add<MultiSelectSelected>(quiz.selectedsEMO.gameObject, "Slot" + (i + 1));
            // Four image/text pairs per slot; Screen prints texts[answerNumber], so answerNumber
            // selects one of these four.
            slot.images = new Image[4];
            slot.texts = new TextMeshProUGUI[4];
            for (int a = 0; a < 4; a++)
            {
                slot.images[a] = Add<Image>(slot.gameObject, "Image" + a);
                slot.texts[a] = Add<TextMeshProUGUI>(slot.gameObject, "Text" + a);
            }
            slot.bevel = Add<Image>(slot.gameObject, "Bevel");
            slot.fill = Add<Image>(slot.gameObject, "Fill");
            Flashing(slot.gameObject).onClick.AddListener(slot.OnAnswerSelect);
        }

        quiz.done = Add<EMOpenCloseMotion>(minigame, "Done");
        // The DONE button shares the Done motion object, so deactivating that object also makes
        // Click refuse it.
        done = Flashing(quiz.done.gameObject);
        done.onClick.AddListener(quiz.OnClickDone);

        WrongDialog();
        Summary();
        close = Add<Button>(minigame, "Close");
        close.onClick.AddListener(quiz.Done);

        // Wakes every behaviour under active objects; the intro and summary were left inactive and
        // wake only when shown.
        root.SetActive(true);
        // Two seconds is 40 frames, so Start and the first updates have run before Main prints the
        // first screen.
        Run(2.0f);
    }

    private void GameData(GameObject root)
    {
        GameObject general = Child(root, "GeneralData");
        GeneralData generalData = general.AddComponent<GeneralData>();
        general.AddComponent<AudioSource>();
        generalData.buttonAudio = general.AddComponent<ButtonAudio>();
        generalData.buttonAudio.neutralClip = new AudioClip { name = "neutral" };
        generalData.buttonAudio.correctClip = new AudioClip { name = "correct" };
        generalData.buttonAudio.wrongClip = new AudioClip { name = "wrong" };
        intro = generalData.panelMinigameIntro = Child(root, "MinigameIntro");
        intro.SetActive(false);
        play = Add<Button>(intro, "Play");
    }

    private void WrongDialog()
    {
        EMOpenCloseMotion motion = Add<EMOpenCloseMotion>(minigame, "WrongDialog");
        GameObject dialog = quiz.wrongDialog = motion.gameObject;
        // Hides the dialog once its close motion ends; Screen lists the dialog only while it is
        // active.
        motion.onCloseEnd.AddListener(() => dialog.SetActive(false));
        quiz.wrongText = Add<TextMeshProUGUI>(dialog, "Comment");
        quiz.wrongHolder = Child(dialog, "Wrong");
        // Three wrong-answer lines and four correct lines; each correct line gets an Outline
        // child, which Screen reports as "missed, outlined".
        quiz.wrongList = new TextMeshProUGUI[3];
        for (int i = 0; i < quiz.wrongList.Length; i++)
            quiz.wrongList[i] = Add<TextMeshProUGUI>(quiz.wrongHolder, "Wrong" + i);
        quiz.correctHolder = Child(dialog, "Correct");
        // The header is not stored, but Screen still prints it as it walks every text in the
        // dialog.
        Add<TextMeshProUGUI>(quiz.correctHolder, "Header");
        quiz.correctList = new TextMeshProUGUI[4];
        quiz.correctOutline = new GameObject[4];
        for (int i = 0; i < quiz.correctList.Length; i++)
        {
            quiz.correctList[i] = Add<TextMeshProUGUI>(quiz.correctHolder, "Correct" + i);
            quiz.correctOutline[i] = Child(quiz.correctList[i].gameObject, "Outline");
        }
        ok = Add<Button>(dialog, "OK");
        // OK calls the same handler as DONE.
        ok.onClick.AddListener(quiz.OnClickDone);
    }

    private void Summary()
    {
        summary = quiz.summary = Add<MinigameSummary>(minigame, "Summary");
        summary.gameObject.SetActive(false);
        quiz.enableObjectList = new GameObject[] { summary.gameObject };
        summary.scoreText = Add<TextMeshProUGUI>(summary.gameObject, "Score");
        summary.timeText = Add<TextMeshProUGUI>(summary.gameObject, "Time");
        summary.continueButton = Add<Button>(summary.gameObject, "Continue");
        summary.closeButton = Add<Button>(summary.gameObject, "Close");
        summary.retryButton = Add<Button>(summary.gameObject, "Retry");
    }

    /// <summary>
    /// The new object is active, but while it sits under the inactive root nothing on it wakes.
    /// </summary>
    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Each component gets a new child of its own with the given name, so two components of one
    /// type never share an object.
    /// </summary>
    private static T Add<T>(GameObject parent, string name) where T : Component, new()
    {
        return Child(parent, name).AddComponent<T>();
    }

    /// <summary>
    /// A button whose image flashes: Image, ColourPingPongImage and Button on one object.
    /// </summary>
    private static Button Flashing(GameObject go)
    {
        // Added first and the only Image on this object, so ColourPingPongImage's
        // GetComponent<Image> finds it.
        go.AddComponent<Image>();
        go.AddComponent<ColourPingPongImage>();
        return go.AddComponent<Button>();
    }

    public void Run(float seconds)
    {
        // Stops half a frame early so float drift in t cannot add or drop a frame. Run(2.0) gives
        // 40 frames, Run(0.6) 12 and Run(0.05) one; anything under 0.025 s, zero or negative gives
        // none.
        for (float t = 0; t < seconds - frameTime / 2; t += frameTime)
            EngineLoop.Frame(frameTime);
    }

    /// <summary>
    /// Carries out one command and returns what it said and the screen after it.
    /// </summary>
    public string Command(string line)
    {
        // Splits on spaces only and collapses repeated ones; an empty line gives verb "" and falls
        // to "unknown command".
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "";
        int number = 0;
        // A missing or non-numeric second word leaves number at 0, which the tile and slot checks
        // reject: "tile x" answers "there is no tile 0".
        if (words.Length > 1)
            int.TryParse(words[1], out number);
        Button button = null;
        switch (verb)
        {
            case "tile":
                // Tiles count from 1 over quiz.answers; while answers is null, no tile number is
                // accepted.
                if (number < 1 || quiz.answers == null || number > quiz.answers.Length)
                    return "there is no tile " + number;
                button = quiz.answers[number - 1].GetComponent<Button>();
                break;
            case "slot":
                if (number < 1 || number > slots.Length)
                    return "there is no slot " + number;
                button = slots[number - 1].GetComponent<Button>();
                break;
            case "done": button = done; break;
            case "ok": button = ok; break;
            case "continue": button = summary.continueButton; break;
            // "close" is the summary's Close button; "exit" is the minigame's own Close.
            case "close": button = summary.closeButton; break;
            case "retry": button = summary.retryButton; break;
            case "play": button = play; break;
            case "exit": button = close; break;
            case "wait":
                float seconds;
                // wait clicks nothing, only runs frames and prints the screen: "wait 1" runs 20
                // frames.
                if (words.Length < 2 || !float.TryParse(words[1], out seconds))
                    return "wait takes seconds";
                Run(seconds);
                return Screen();
            default:
                return "unknown command: " + line;
        }
        // A refused click (inactive object, disabled or not-interactable button) is reported, but
        // time still passes and the screen is still printed.
        string said = button.Click() ? "" : line.Trim() + " is not clickable now\n";
        if (verb == "tile" || verb == "slot")
        {
            // Tile and slot picks advance a single frame; every other button advances 2 seconds in
            // all, split below into 12 and 28 frames.
            Run(frameTime);
            return said + Screen();
        }
        // DONE's coloured tiles show for a moment before the next question opens.
        Run(0.6f);
        string result = Screen();
        Run(1.4f);
        string after = Screen();
        // The 0.6-second snapshot is printed only after "done", and only when it differs from the
        // 2-second one.
        return said + (verb == "done" && result != after ? result + "\n" : "") + after;
    }

    public string Screen()
    {
        StringBuilder screen = new StringBuilder();
        // The intro line can appear alongside the minigame; only a closed minigame ends the
        // listing early.
        if (intro.activeInHierarchy)
            screen.AppendLine("INTRO: PLAY");
        if (!minigame.activeInHierarchy)
            return screen.AppendLine("(the minigame is closed)").ToString();
        // fillAmount prints as a percentage, e.g. 0.25 gives "timer 25%".
        screen.AppendLine(quiz.questionNumberText.text + " | time bonus " + quiz.timerText.text + " | timer " + quiz.timerImage.fillAmount.ToString("0%") + " | score " + quiz.scoreText.text);
        // When the image variant's holder is active, the plain question text is not printed.
        if (quiz.questionWithImage.activeSelf)
            screen.AppendLine(quiz.questionWithImageText.text + " [image " + quiz.questionImage.sprite.name + "]");
        else
            screen.AppendLine(quiz.questionText.text);
        screen.AppendLine(quiz.chooseText.text);
        for (int i = 0; i < quiz.answers.Length; i++)
        {
            MultiSelectAnswer tile = quiz.answers[i];
            // Only tiles of the active layout print; "[x]" means the tile's Shadow child is hidden
            // and "[ ]" that it shows.
            if (tile.gameObject.activeInHierarchy)
                screen.AppendLine("tile " + (i + 1) + ": [" + (tile.shadow.gameObject.activeSelf ? " " : "x") + "] " + tile.text.text + " (" + ColourName(tile.fill.color) + ")");
        }
        for (int i = 0; i < slots.Length; i++)
            if (slots[i].gameObject.activeSelf)
                screen.AppendLine("slot " + (i + 1) + ": " + (slots[i].answerNumber < 0 ? "-" : slots[i].texts[slots[i].answerNumber].text));
        if (quiz.done.gameObject.activeSelf)
            screen.AppendLine(done.interactable ? "DONE" : "DONE (off)");
        if (quiz.wrongDialog.activeSelf)
        {
            // Walks the dialog's active texts depth first: Comment, the Wrong lines when their
            // holder is active, Header, then the Correct lines.
            foreach (TextMeshProUGUI text in quiz.wrongDialog.transform.GetComponentsInChildren<TextMeshProUGUI>())
            {
                // Gives -1 for texts outside correctList, such as Comment or Header, which never
                // get the outline mark.
                int listed = Array.IndexOf(quiz.correctList, text);
                // Sprite tags 6 and 7 become "x" and "+", then any other rich-text tag is
                // stripped: "<b>A</b> <sprite=7>" prints "A +".
                string shown = Regex.Replace(text.text.Replace("<sprite=6>", "x").Replace("<sprite=7>", "+"), "<[^>]*>", "");
                screen.AppendLine("  " + shown + (listed >= 0 && quiz.correctOutline[listed].activeSelf ? " (missed, outlined)" : ""));
            }
            // The OK button has no text object, so its label is written here.
            screen.AppendLine("  OK");
        }
        if (summary.gameObject.activeInHierarchy)
            screen.AppendLine("SUMMARY: " + summary.scoreText.text + " | " + summary.timeText.text + " | CONTINUE CLOSE RETRY");
        return screen.ToString();
    }

    private static string ColourName(Color colour)
    {
        // Colours must match exactly, field by field, so a colour caught mid-flash or tinted at
        // all prints "other".
        if (colour.Equals(Color.green))
            return "green";
        if (colour.Equals(Color.red))
            return "red";
        return colour.Equals(Color.white) ? "white" : "other";
    }
}
