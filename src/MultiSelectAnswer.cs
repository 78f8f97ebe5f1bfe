/*
 * Drives one on-screen answer button of the multi-select quiz and keeps its selection state in the
 * shadow's active flag: shadow shown means unselected, shadow hidden means selected. Initialise
 * fills the button from a question answer and records that answer's original index. Each click
 * toggles the shadow, recolours the ping-pong image and reports the new state to the parent quiz's
 * SetButtons, which keeps the selected slots in step.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MultiSelectAnswer : MonoBehaviour
{
    public Image image;
    public TextMeshProUGUI text;
    public Image fill;
    public Image shadow;

    /// <summary>
    /// Index of the shown answer in the question's answer list, not its position on screen; the
    /// quiz treats numbers below question.correct as correct answers.
    /// </summary>
    public int answerNumber { get; private set; }

    public ColourPingPongImage colourPingPongImage { get; set; }

    private MultiSelectQuiz multiSelectQuiz;
    private Button button;
    private EMOpenCloseMotion openClose;

    private void Awake()
    {
        multiSelectQuiz = GetComponentInParent<MultiSelectQuiz>();
    }

    void OnEnable()
    {
        // Looked up once and kept across later enables; includeInactive also finds them on
        // disabled children.
        if (colourPingPongImage == null)
            colourPingPongImage = GetComponentInChildren<ColourPingPongImage>(true);

        if (button == null)
            button = GetComponentInChildren<Button>(true);

        if (openClose == null)
            openClose = GetComponentInChildren<EMOpenCloseMotion>(true);
    }

    public void Initialise(MultiAnswer answer, int answerNum)
    {
        shadow.gameObject.SetActive(true);

        fill.color = Color.white;
        if (colourPingPongImage)
        {
            colourPingPongImage.SetImageColor(Color.black);
            colourPingPongImage.SetColour(Color.white);
            colourPingPongImage.ResampleColour();
        }

        text.text = answer.answer;

        Texture2D texture = GameDataJSON_Data.data.minigame.GetTexture(answer.texture);
        if (texture != null)
            image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 1.0f);
        else
            image.sprite = null;

        // Interactable calls Flash(false), so the Flash(true) after it is what leaves the
        // highlight running.
        answerNumber = answerNum;
        button.enabled = true;
        Interactable(true);
        Flash(true);
    }

    public void OnAnswerSelect()
    {
        GeneralData.Instance.buttonAudio.Neutral();
        // The selection is toggled before the call, so the shadow flag passed on is the new state:
        // true reports a deselect and frees the answer's slot, false asks for a slot.
        Deselect();
        multiSelectQuiz.SetButtons(answerNumber, shadow.gameObject.activeSelf);
    }

    public void Deselect()
    {
        // Toggles rather than clears, so the quiz can also use it to undo a selection; it does not
        // call SetButtons, which lets SetButtons call it without recursing.
        shadow.gameObject.SetActive(!shadow.gameObject.activeSelf);
        shadow.transform.localPosition += Vector3.up;
        shadow.transform.localPosition -= Vector3.up;
        DoPingPong();
    }

    public void DoPingPong()
    {
        if (colourPingPongImage)
        {
            // Selected answers pulse green, unselected ones black.
            if (!shadow.gameObject.activeSelf)
            {
                colourPingPongImage.SetImageColor(Color.green);
                colourPingPongImage.SetColour(Color.white);
                colourPingPongImage.ResampleColour();
            }
            else
            {
                colourPingPongImage.SetImageColor(Color.black);
                colourPingPongImage.SetColour(Color.white);
                colourPingPongImage.ResampleColour();
            }
        }
    }

    public void Flash(bool on)
    {
        if (colourPingPongImage)
        {
            colourPingPongImage.StopLerp(!on);
        }
    }
    public void Interactable(bool on)
    {
        button.interactable = on;
        Flash(false);
    }

    public void OpenClose(bool open)
    {
        if (openClose)
            openClose.OpenClose(open);
    }
}
