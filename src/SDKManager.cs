/*
 * Wraps PlatformSdk. The constructor starts SDK init and sets isSdkInitComplete when the init
 * callback runs. GetLoginInfo does not return its result. It answers through the LOGIN_COMPLETE
 * event, which is dispatched with EventManager itself as the sender. On the "local" platform that
 * event fires before GetLoginInfo returns, so listeners must be registered first. The platform and
 * the package name are read from ConfigManager's SDK section.
 */
using PureMVC.Patterns;
using UnityEngine;
using ZALMERIOEngine.Managers;

/// <summary>
/// The platform's sign-in SDK; on platform "local" there is none and the login info is null.
/// </summary>
public class SDKManager : ManagerTemplate<SDKManager>
{
    /// <summary>
    /// Listeners receive an SDKLoginInfo as the event argument, or null on the local platform.
    /// </summary>
    public const string LOGIN_COMPLETE = "LOGIN_COMPLETE";

    public class SDKLoginInfo
    {
        public string userName;
        public string passWord;
        public string loginKey;
        public string agentID;
    }

    public class Wifi
    {
        public bool IsConnected
        {
            // Any reachability, carrier or local network, counts as connected, and only
            // NotReachable does not. This does not tell whether a request will succeed.
            get { return Application.internetReachability != NetworkReachability.NotReachable; }
        }
    }

    public Wifi SDKWifi = new Wifi();
    public bool isSdkInitComplete;
    public string passwordLj;

    public SDKManager()
    {
        PlatformSdk.Init(() => isSdkInitComplete = true);
    }

    public void GetLoginInfo()
    {
        // A plain string comparison, so the match is exact and case-sensitive. Any other value,
        // including null, goes to the SDK.
        if (ManagerTemplate<ConfigManager>.instance.GetValue("SDK", "Platform") == "local")
        {
            EventManager.instance.DispatchEvent(EventManager.instance, LOGIN_COMPLETE, null);
            return;
        }
        // A new SDKLoginInfo is built from the four strings on every login callback.
        PlatformSdk.Login((userName, passWord, loginKey, agentID) =>
        {
            SDKLoginInfo info = new SDKLoginInfo();
            info.userName = userName;
            info.passWord = passWord;
            info.loginKey = loginKey;
            info.agentID = agentID;
            EventManager.instance.DispatchEvent(EventManager.instance, LOGIN_COMPLETE, info);
        });
    }

    /// <summary>
    /// Hides the loading view that SdkState opened.
    /// </summary>
    public void StopWaiting()
    {
        Facade.Instance.SendNotification("LOADING_END_LOAD");
    }

    public string GetPackageName()
    {
        return ManagerTemplate<ConfigManager>.instance.GetValue("SDK", "PackageName");
    }
}
