/*
 * Shows one answer the player has chosen in the multi-select quiz. Initialise gives each slot a
 * text and image for every answer index of the question. The quiz's SetButtons enables only the
 * pair for the answer in answerNumber, with -1 meaning empty. Clicking a filled slot asks the quiz
 * to toggle that answer off, which in turn clears this slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MultiSelectSelected : MonoBehaviour
{
    public Image[] images;
    public TextMeshProUGUI[] texts;
    public Image bevel;
    public Image fill;

    /// <summary>
    /// Index of the held answer in the question's list, or -1 when the slot is empty; written by
    /// the quiz's SetButtons.
    /// </summary>
    public int answerNumber { get; set; }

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
        if (colourPingPongImage == null)
            colourPingPongImage = GetComponentInChildren<ColourPingPongImage>();

        if (button == null)
            button = GetComponentInChildren<Button>(true);

        if (openClose == null)
            openClose = GetComponentInChildren<EMOpenCloseMotion>();
    }

    public void Initialise(List<MultiAnswer> answers)
    {
        bevel.gameObject.SetActive(false);
        fill.enabled = false;

        gameObject.SetActive(true);

        for (int i = 0; i < images.Length; i++)
        {
            images[i].enabled = false;
            texts[i].enabled = false;
        }

        // Filled in the question's original order, so index i matches the answer number i that
        // SetButtons uses.
        for (int i = 0; i < answers.Count; i++)
        {
            texts[i].text = answers[i].answer;
            // and set the texture for the image
            Texture2D texture = GameDataJSON_Data.data.minigame.GetTexture(answers[i].texture);
            if (texture != null)
                images[i].sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 1.0f);
            else
                images[i].sprite = null;
        }

        answerNumber = -1;

        // Leaves the slot empty: button off, bevel hidden, fill shown.
        Interactable(false);
    }

    public void OnAnswerSelect()
    {
        // Clicks on an empty slot are ignored.
        if (answerNumber != -1)
        {
            GeneralData.Instance.buttonAudio.Neutral();
            bevel.transform.localPosition += Vector3.up;
            bevel.transform.localPosition -= Vector3.up;
            multiSelectQuiz.Deselect(answerNumber);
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
        if (button)
            button.interactable = on;
        if (bevel)
            bevel.gameObject.SetActive(on);
        // The fill shows while the slot is empty and the bevel while it holds an answer.
        fill.enabled = !on;
        Flash(false);
    }

    public void OpenClose(bool open)
    {
        if (openClose)
            openClose.OpenClose(open);
    }
}
