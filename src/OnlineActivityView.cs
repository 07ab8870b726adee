/*
 * Writes the status of ActivityManager's onlineRewardResp into a label as a number.
 */
using ZALMERIOEngine.GameFramework.BaseClass;

public class OnlineActivityView : Panel
{
    public UILabel txtStatus;

    public void CheckOnlineRewardStatus()
    {
        txtStatus.text = ManagerTemplate<ActivityManager>.instance.onlineRewardResp.status.ToString();
    }
}
