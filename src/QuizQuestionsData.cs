/// <summary>
/// Helpers shared by the quiz minigames.
/// </summary>
public class QuizQuestionsData
{
    /// <summary>
    /// A shuffled copy of the array; the array itself is left as it is.
    /// </summary>
    public static int[] ShuffleArray2(int[] array)
    {
        int[] shuffled = (int[])array.Clone();
        for (int i = shuffled.Length - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            int swap = shuffled[i];
            shuffled[i] = shuffled[j];
            shuffled[j] = swap;
        }
        return shuffled;
    }
}
