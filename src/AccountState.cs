/*
 * Runs the center-server login step of the state machine. On entry it listens for the server-list
 * reply, then either sends a login request handed over by the previous state or asks the view for
 * the local login page. A server-list reply shows the platform notice. "ShowSelectServer" events,
 * optionally delayed, pick the server to offer. "SwitchAccount" and "ConnectGameServer" move to
 * SdkState or GameState. OnDispose removes the listener with the same target, name and handler
 * that OnInit added.
 */
using NetProtocol;
using PureMVC.Patterns;
using ZALMERIOEngine.Managers;

/// <summary>
/// Logs in to the center server and leads to the server selection.
/// </summary>
public class AccountState : State
{
    protected override void OnInit(params object[] eventParams)
    {
        EventManager.instance.AddEventListener(SocketManager.instance, "ServerListResp", _OnServerListResp);
        // No parameters, or a first parameter that is not a CenterAccountLoginReq, count as no
        // request.
        CenterAccountLoginReq req = eventParams.Length > 0 ? eventParams[0] as CenterAccountLoginReq : null;
        if (req != null)
        {
            Login(req);
        }
        else
        {
            Facade.Instance.SendNotification("ACCOUNTLOGIN_SHOW_LOCAL_LOGIN");
        }
    }

    void Login(CenterAccountLoginReq req)
    {
        // The account name is saved before sending because GameState later reads tempAccountName
        // for its GameLoginReq.
        SettingManager.instance.tempAccountName = req.account_name;
        SettingManager.instance.Save();
        SocketManager.instance.Send(req);
    }

    void _OnServerListResp(params object[] args)
    {
        Facade.Instance.SendNotification("ACCOUNTLOGIN_SHOW_NOTICE");
    }

    protected override IEventResult OnEvent(string eventName, params object[] eventParams)
    {
        switch (eventName)
        {
            case "CenterAccountLogin":
                Login((CenterAccountLoginReq)eventParams[0]);
                break;
            case "ShowSelectServer":
                if (eventParams.Length > 0)
                {
                    // The delay must be a boxed float, or the unboxing cast throws. The event is
                    // triggered again with no parameters, which takes the other branch.
                    DelayTriggerEvent((float)eventParams[0], "ShowSelectServer");
                }
                else
                {
                    // Prefers the last server GameState saved. If that server is not in the
                    // current list, it falls back to the highest server_id: ids 3, 7, 5 give 7. An
                    // empty list leaves info null.
                    ServerInfo info = ServerInfoManager.instance.getServerInfoById(SettingManager.instance.accountData.lastServerInfo.server_id);
                    if (info == null)
                    {
                        foreach (ServerInfo e in ServerInfoManager.instance.serverListResp.server_list)
                        {
                            if (info == null || e.server_id > info.server_id)
                            {
                                info = e;
                            }
                        }
                    }
                    Facade.Instance.SendNotification("ACCOUNTLOGIN_SELECT_SERVER", info);
                }
                break;
            case "SwitchAccount":
                return EventResult<SdkState>.Create();
            case "ConnectGameServer":
                // The event parameters (a ServerInfo and an optional connect type) become
                // GameState.OnInit's parameters.
                return EventResult<GameState>.Create(eventParams);
        }
        return null;
    }

    protected override void OnDispose()
    {
        EventManager.instance.RemoveEventListener(SocketManager.instance, "ServerListResp", _OnServerListResp);
    }
}
