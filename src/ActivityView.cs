/*
 * A Panel that holds its seven-day and time-sales pages for other code to reach.
 */
using ZALMERIOEngine.GameFramework.BaseClass;

public class ActivityView : Panel
{
    public SevenDaysPage sevenDaysPage;
    public TimeSalesPage timeSalesPage;
}
