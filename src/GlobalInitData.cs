/// <summary>
/// Exposes one shared, mutable static integer, initialised to six.
/// </summary>
public class GlobalInitData
{
    public GlobalInitData()
    {
    }

    public static int maxFreeTurnTableTimes = 6;
}
