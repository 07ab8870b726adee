/// <summary>
/// Values for one LoadingView update: the description, whether to show it, and progress as a
/// fraction.
/// </summary>
public class LoadingData
{
    public bool isHidden;
    public bool isShowDesc;
    public string desc;
    public float loadingValue;
}
