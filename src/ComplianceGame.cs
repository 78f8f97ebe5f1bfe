/// <summary>
/// The compliance game's current topic.
/// </summary>
public class ComplianceGame
{
    public static int topicID;

    public static void SetTopicByID(int id)
    {
        topicID = id;
    }
}
