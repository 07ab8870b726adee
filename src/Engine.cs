using System;
using PureMVC.Patterns;
using UnityEngine;
using ZALMERIOEngine;

/// <summary>
/// The start: registers the states and the PureMVC parts, creates the managers that listen for server
/// messages, then starts the login flow with SdkState.
/// </summary>
public class Engine : ZALMERIOBaseEngine
{
    void Start()
    {
        StateMachine.Instance.Register<SdkState>();
        StateMachine.Instance.Register<AccountState>();
        StateMachine.Instance.Register<GameState>();
        StateMachine.Instance.Attach(this);

        Facade.Instance.RegisterCommand(ActivityCommand.NAME, typeof(ActivityCommand));
        Facade.Instance.RegisterProxy(new ActivityProxy());
        Facade.Instance.RegisterMediator(new ActivityMediator(null));
        Facade.Instance.RegisterMediator(new LoadingMediator(FindObjectOfType<LoadingView>()));
        Facade.Instance.RegisterMediator(new AccountLoginMediator(FindObjectOfType<AccountLoginView>()));

        // Creating these managers registers their listeners for server messages.
        object[] managers = { UIManager.instance, ServerInfoManager.instance, ActivityManager.instance, NewActivityManager.instance, MountManager.instance };

        StateMachine.Instance.Init<SdkState>();
    }

    public IOSType getIosType()
    {
        return (IOSType)Enum.Parse(typeof(IOSType), ManagerTemplate<ConfigManager>.instance.GetValue("SDK", "IOSType"));
    }
}
