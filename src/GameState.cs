/*
 * On entry, saves the chosen server as the last one and clears the login view and scene. It then
 * connects the socket to the server's ip and sends a game login for the account name AccountState
 * saved. It expects a ServerInfo first and an optional connect type second, and it handles no
 * events.
 */
using NetProtocol;
using UnityEngine;
using ZALMERIOEngine.Managers;

/// <summary>
/// Leaves the login scene and logs in to the chosen game server.
/// </summary>
public class GameState : State
{
    public enum ConnectGameServerType
    {
        Normal,
        Quick
    }

    protected override void OnInit(params object[] eventParams)
    {
        // No parameters throws IndexOutOfRangeException; a first parameter of another type throws
        // InvalidCastException.
        ServerInfo server = (ServerInfo)eventParams[0];
        ConnectGameServerType type = eventParams.Length > 1 ? (ConnectGameServerType)eventParams[1] : ConnectGameServerType.Normal;

        SettingManager.instance.accountData.lastServerInfo = server;
        SettingManager.instance.Save();

        Object.FindObjectOfType<AccountLoginView>().Clear();
        ((AccountLoginScene)Scene.Instance).ClearScene();

        SocketManager.instance.Connect(server.ip);
        GameLoginReq req = new GameLoginReq();
        req.account = SettingManager.instance.tempAccountName;
        req.server_id = server.server_id;
        // Only the Quick type sets quick; a missing type means Normal.
        req.quick = type == ConnectGameServerType.Quick;
        SocketManager.instance.Send(req);
    }

    protected override IEventResult OnEvent(string eventName, params object[] eventParams)
    {
        return null;
    }

    protected override void OnDispose()
    {
    }
}
