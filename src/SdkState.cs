/*
 * Login state that checks the network, waits for SDK initialisation, shows the SDK login and then
 * hands the result to AccountState. The chain runs through TriggerEvent: CHECK_CONNECTION leads to
 * SDK_INIT, whose coroutine raises SDK_INIT_EX. SDK_INIT_EX registers the login-complete listener
 * and raises SDK_SHOW_LOGIN. When the SDK reports login, _OnSdkLoginComplete builds the center
 * login request and changes state. OnEvent always returns null, so no event here causes a
 * transition by itself.
 */
using System.Collections;
using NetProtocol;
using PureMVC.Patterns;

public class SdkState : State
{
    public const string SDK_INIT = "SDK_INIT";
    public const string SDK_INIT_EX = "SDK_INIT_EX";
    public const string SDK_SHOW_LOGIN = "SDK_SHOW_LOGIN";
    public const string CHECK_CONNECTION = "CHECK_CONNECTION";

    protected override void OnInit(params object[] eventParams)
    {
        System.Action action = () =>
        {      
            LoadingData data = new LoadingData();
            data.isHidden = true;
            data.isShowDesc = true;
            data.desc = string.Empty;
            Facade.Instance.SendNotification("LOADING_START_LOAD", data); //加载界面

            TriggerEvent(CHECK_CONNECTION);
        };


        // With no arguments, show the loading screen and start the chain now. Otherwise argument 0
        // is a module type to open first, and an optional argument 1 replaces the default action
        // handed to GotoModule.
        if (eventParams.Length == 0)
        {
            action();
        }
        else if (eventParams[0] != null)
        {
            System.Type type = eventParams[0] as System.Type;

            if (eventParams.Length >= 2 && eventParams[1] != null)
            {
                action = eventParams[1] as System.Action;
            }

            ZALMERIOEngine.Managers.ModuleManager.instance.GotoModule(type, null, action);
        }
    }

    
    protected override IEventResult OnEvent(string eventName, params object[] eventParams)
    {
        switch (eventName)
        {
            case SDK_INIT:
                {
                    StartCoroutine(CheckComplete());
                }
                break;
            case SDK_INIT_EX:
                {
                    ZALMERIOEngine.Managers.EventManager.instance.AddEventListener(ZALMERIOEngine.Managers.EventManager.instance, SDKManager.LOGIN_COMPLETE, _OnSdkLoginComplete);
                    // Passing true as the first argument registers the listener but skips the
                    // loading update and the login prompt.
                    if (eventParams.Length == 0 || !(bool)eventParams[0])
                    {
                        LoadingData data = new LoadingData();
                        data.loadingValue = 0.1f;
                        data.desc = "SDK初始化";
                        data.isShowDesc = true;

                        Facade.Instance.SendNotification("LOADING_UPDATE_LOAD_STATIC", data);  //更新加载界面

                        TriggerEvent(SDK_SHOW_LOGIN);
                    }
                }
                break;
            case SDK_SHOW_LOGIN:
                {
                    ManagerTemplate<SDKManager>.instance.GetLoginInfo();
                }
                break;
            case CHECK_CONNECTION:
                {
                    LoadingData data = new LoadingData();
                    data.loadingValue = 0.1f;
                    data.desc = "检查网络连接";
                    data.isShowDesc = true;

                    Facade.Instance.SendNotification("LOADING_UPDATE_LOAD_STATIC", data);  //更新加载界面

                    // Without a connection a restart-tips panel is shown; confirming closes it and
                    // re-initialises SdkState, which disposes this instance and starts again from
                    // OnInit.
                    if (ManagerTemplate<SDKManager>.instance.SDKWifi.IsConnected)
                    {
                        TriggerEvent(SDK_INIT);
                    }
                    else
                    {
                        System.Action<ClosePanel> confirmAction = (e) =>
                        {
                            e.Close();
                            StateMachine.Instance.Init<SdkState>();
                        };

                        ZALMERIOEngine.Managers.EventManager.instance.DispatchEvent(ZALMERIOEngine.Managers.SocketManager.instance, "DISCONNECT_SHOW_PANEL", new object[]
                        {
                            ClosePanel.CloseType.RestartTips,
                            "网络连接异常",
                            confirmAction
                        });
                    }
                }
                break;
        }

        return null;
    }

    IEnumerator CheckComplete()
    {
        // Waits one frame, then polls once per frame until the SDK flags init complete. It runs on
        // the MonoBehaviour attached to the StateMachine; without one it never starts.
        yield return 0;
        while (ManagerTemplate<SDKManager>.instance.isSdkInitComplete == false)
        {
            yield return 1;
        }
        TriggerEvent(SDK_INIT_EX);  
    }

    protected override void OnDispose()
    {
        // Removing here as well covers leaving the state before login completes.
        ZALMERIOEngine.Managers.EventManager.instance.RemoveEventListener(ZALMERIOEngine.Managers.EventManager.instance, SDKManager.LOGIN_COMPLETE, _OnSdkLoginComplete);
    }

    void _OnSdkLoginComplete(params object[] args)
    {
        ManagerTemplate<SDKManager>.instance.StopWaiting();
        // Unsubscribed on the first callback, before the state change below.
        ZALMERIOEngine.Managers.EventManager.instance.RemoveEventListener(ZALMERIOEngine.Managers.EventManager.instance, SDKManager.LOGIN_COMPLETE, _OnSdkLoginComplete);
        GameConfig.nIsGameBegin = true;

        SDKManager.SDKLoginInfo loginInfo = args[0] as SDKManager.SDKLoginInfo;

        // Stays null when the SDK gives no login info, and AccountState then receives a null
        // request.
        CenterAccountLoginReq req = null;
        SettingManager.instance.Init();

        if (loginInfo != null)
        {
            req = new CenterAccountLoginReq();

            req.account_name = loginInfo.userName;
            req.password = loginInfo.passWord;
            req.login_key = loginInfo.loginKey;
            req.platform = ManagerTemplate<ConfigManager>.instance.GetValue("SDK", "Platform");

            // For the four lj platforms the SDK password is also kept on SDKManager.
            if (req.platform == "lj" || req.platform == "lj_lx" || req.platform == "lj_jy" || req.platform == "lj_bz")
            {
                ManagerTemplate<SDKManager>.instance.passwordLj = loginInfo.passWord;
            }

            req.agent_id = loginInfo.agentID;
            SettingManager.instance.accountData.LocalAccount = loginInfo.userName;
        }

        HttpUtil.MarkLoginProgress("SDKLoginSuc", string.Empty);

        ChangeState<AccountState>(req);
    }
}
