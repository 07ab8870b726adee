/// <summary>
/// Logs a login step through JZLog, with the extra text appended directly.
/// </summary>
public class HttpUtil
{
    public static void MarkLoginProgress(string step, string extra = "")
    {
        JZLog.Log("LoginProgress:" + step + extra);
    }
}
