using NetProtocol;

public class PlayerManager : ManagerTemplate<PlayerManager>
{
    public ServerInfo playerServerInfo;

    /// <summary>
    /// True when the role on the player's server has reached the function's open level.
    /// </summary>
    public bool isOpenUI(FunctionOpenTemplate.Function function)
    {
        FunctionOpenTemplate row = ActivityManager.Load<Config.Tbl<FunctionOpenTemplate>>("FunctionOpenTemplate").data.Find(e => e.function == function.ToString());
        RoleSnapshot role = playerServerInfo == null ? null : SettingManager.instance.LastServerRole(playerServerInfo);
        return row != null && role != null && role.level >= row.level;
    }
}
