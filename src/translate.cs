/// <summary>
/// Looks UI strings up in the game data's translations.
/// </summary>
public class translate
{
    public static translate instance = new translate();

    public string ConvertString(string text)
    {
        foreach (Translation t in GameDataJSON_Data.data.translations)
            if (t.text == text)
                return t.translation;
        return text;
    }
}
