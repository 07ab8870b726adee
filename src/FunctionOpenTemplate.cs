/// <summary>
/// A row of the function open table: the level at which a function opens.
/// </summary>
public class FunctionOpenTemplate
{
    public enum Function
    {
        DAILYACTIVITY,
        NEWACTIVITY
    }

    public string function;
    public int level;
}
