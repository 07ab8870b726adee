/*
 * Listens on SocketManager for full and paged server lists and merges their arrays into one map
 * keyed by server_id. Lookups and the waiting-to-open list both read that map. A full list reply
 * resets the map and the account's server history. A page reply only adds servers, then notifies
 * the view through the PureMVC facade. Version checks compare a server's version string with
 * GameConfig.GameVersion.
 */
using System;
using System.Collections.Generic;
using NetProtocol;
using PureMVC.Patterns;
using ZALMERIOEngine.Managers;

/// <summary>
/// The center server's list and each page of servers that has come since.
/// </summary>
public class ServerInfoManager : ManagerTemplate<ServerInfoManager>
{
    public ServerListResp serverListResp;
    public ServerInfo[] bestServerList;
    public ServerInfo[] testServerList;
    public string platformnotice;
    /// <summary>
    /// Later arrays win on duplicate ids. In a full reply, entries in best and then test replace
    /// main-list entries with the same server_id.
    /// </summary>
    Dictionary<int, ServerInfo> servers = new Dictionary<int, ServerInfo>();

    public ServerInfoManager()
    {
        EventManager.instance.AddEventListener(SocketManager.instance, "ServerListResp", OnServerListResp);
        EventManager.instance.AddEventListener(SocketManager.instance, "PageServerListResp", OnPageServerListResp);
    }

    void OnServerListResp(params object[] args)
    {
        serverListResp = (ServerListResp)args[0];
        bestServerList = serverListResp.best_server_list;
        testServerList = serverListResp.test_server_list;
        platformnotice = serverListResp.platformnotice;
        // Clearing first drops servers from earlier pages. After a new full list, only its three
        // arrays are known until pages are requested again.
        servers.Clear();
        AddServers(serverListResp.server_list);
        AddServers(bestServerList);
        AddServers(testServerList);
        // The history is replaced in memory only and is not written to PlayerPrefs until
        // SettingManager.Save runs.
        SettingManager.instance.accountData.serverHistoryList = new List<RoleSnapshot>(serverListResp.role_list);
    }

    void OnPageServerListResp(params object[] args)
    {
        AddServers(((PageServerListResp)args[0]).server_list);
        // The notification is sent after the map is updated, so a view that reads it sees the new
        // page.
        Facade.Instance.SendNotification("ACCOUNTLOGIN_UPDATE_SERVER_PAGE");
    }

    void AddServers(ServerInfo[] list)
    {
        if (list != null)
        {
            Array.ForEach(list, e => servers[e.server_id] = e);
        }
    }

    public ServerInfo getServerInfoById(int id)
    {
        ServerInfo info;
        return servers.TryGetValue(id, out info) ? info : null;
    }

    public bool hasSerInfoPageBySerId(int id, int page)
    {
        return servers.ContainsKey(id);
    }

    public void OnPageServerListReq(int page)
    {
        PageServerListReq req = new PageServerListReq();
        req.page = page;
        SocketManager.instance.Send(req);
    }

    public void ShowServerList()
    {
        Facade.Instance.SendNotification("ACCOUNTLOGIN_SHOW_SERVER_LIST");
    }

    public bool IsInTestServerList(int id)
    {
        return testServerList != null && Array.Exists(testServerList, e => e.server_id == id);
    }

    /// <summary>
    /// The known servers that wait to open (status 5).
    /// </summary>
    public List<ServerInfo> GetStayOpenServerList()
    {
        // The values are copied into a list first so FindAll can run on it. The order follows the
        // dictionary's enumeration.
        return new List<ServerInfo>(servers.Values).FindAll(e => e.status == 5);
    }

    public bool IsVersionMatch(ServerInfo info)
    {
        // An exact string match, so "1.4.2" and "1.4.02" do not match.
        return info.version == GameConfig.GameVersion;
    }

    /// <summary>
    /// A version a.b.c may enter when only its last part differs from the client's.
    /// </summary>
    public bool CanEnterGame(ServerInfo info)
    {
        string[] server = info.version.Split('.');
        string[] client = GameConfig.GameVersion.Split('.');
        // For example, server 1.4.2 with client 1.4.7 passes, while 1.5.0 fails. A version with
        // only two parts fails on either side.
        return server.Length == 3 && client.Length == 3 && server[0] == client[0] && server[1] == client[1];
    }
}
