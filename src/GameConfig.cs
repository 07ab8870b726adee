/// <summary>
/// Static game-wide values: the client version string and a game-started flag.
/// </summary>
public class GameConfig
{
    public static string GameVersion = "1.2.0";
    public static bool nIsGameBegin;
}
