public class IOSJailbreakSDKHelper : ManagerTemplate<IOSJailbreakSDKHelper>
{
    /// <summary>
    /// Opens the pp user centre.
    /// </summary>
    public void Setting()
    {
        PlatformSdk.OpenUserCenter();
    }
}
