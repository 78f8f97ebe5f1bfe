using UnityEngine;

/// <summary>
/// Base of a minigame panel. Awake loads its assets; each enable shows the player's score.
/// </summary>
public abstract class Minigame : MonoBehaviour
{
    public abstract void LoadAssets();

    protected void Awake()
    {
        LoadAssets();
    }

    protected void OnEnable()
    {
        ScoreSystem.instance.ShowScore();
    }

    /// <summary>
    /// Closes the minigame's panel.
    /// </summary>
    public void PanelButtonPressed()
    {
        gameObject.SetActive(false);
    }
}
