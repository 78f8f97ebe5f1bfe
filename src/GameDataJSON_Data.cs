using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's data, read from Resources/GameData.json on first use.
/// </summary>
[Serializable]
public class GameDataJSON_Data
{
    private static GameDataJSON_Data loaded;

    public static GameDataJSON_Data data
    {
        get
        {
            if (loaded == null)
                loaded = JsonUtility.FromJson<GameDataJSON_Data>(Resources.Load<TextAsset>("GameData").text);
            return loaded;
        }
    }

    public float quiz_question_timeout;
    public MinigameData minigame_GDPR;
    public List<Translation> translations = new List<Translation>();

    /// <summary>
    /// The minigame being played.
    /// </summary>
    public MinigameData minigame { get { return minigame_GDPR; } }
}

/// <summary>
/// One UI string and what it shows as.
/// </summary>
[Serializable]
public class Translation
{
    public string text;
    public string translation;
}

/// <summary>
/// One minigame's settings, questions and loaded textures.
/// </summary>
[Serializable]
public class MinigameData
{
    public int topicID;
    public int QuestionsToAsk;
    public MultiQuestions multiQuestions;

    private Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

    /// <summary>
    /// Loads the textures that the questions and answers name and goes back to the first question.
    /// </summary>
    public void PostProcess()
    {
        foreach (MultiQuestion q in multiQuestions.questions)
        {
            q.questionTexture = LoadTexture(q.questionImage);
            foreach (MultiAnswer a in q.answers)
                LoadTexture(a.texture);
        }
        multiQuestions.current = 0;
    }

    private string LoadTexture(string name)
    {
        Texture2D texture = string.IsNullOrEmpty(name) ? null : Resources.Load<Texture2D>(name);
        if (texture == null)
            return null;
        textures[name] = texture;
        return name;
    }

    public Texture2D GetTexture(string name)
    {
        Texture2D texture;
        if (name != null && textures.TryGetValue(name, out texture))
            return texture;
        return null;
    }

    public void AdvanceToNextQuestion()
    {
        multiQuestions.current = (multiQuestions.current + 1) % multiQuestions.questions.Count;
    }
}

/// <summary>
/// The questions and which one is current.
/// </summary>
[Serializable]
public class MultiQuestions
{
    public List<MultiQuestion> questions = new List<MultiQuestion>();
    public int current;

    public MultiQuestion GetQuestion()
    {
        return questions[current];
    }
}

/// <summary>
/// A question and its answers; the first `correct` answers are the right ones.
/// </summary>
[Serializable]
public class MultiQuestion
{
    public string question;
    public string questionImage = "";
    /// <summary>
    /// The name of the loaded question image, or null when none was loaded.
    /// </summary>
    public string questionTexture;
    public int correct;
    public List<MultiAnswer> answers = new List<MultiAnswer>();
}

/// <summary>
/// An answer's text and the texture it names ("" for none).
/// </summary>
[Serializable]
public class MultiAnswer
{
    public string answer;
    public string texture = "";
}
