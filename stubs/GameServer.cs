// Stand-in for the center server and the game servers. It answers CenterAccountLoginReq with a
// ServerListResp and PageServerListReq with a PageServerListResp, both computed from GameServer.json
// (an open_time under 10^9 there means that many seconds from now), keeps every request it gets, and
// can push any message to the client. It answers nothing else.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NetProtocol;
using UnityEngine;
using ZALMERIOEngine.Managers;

public static class GameServer
{
    public class Data
    {
        public string notice;
        public ServerInfo[] servers;
        public ServerInfo[] best;
        public ServerInfo[] test;
        public Dictionary<string, RoleSnapshot[]> roles;
    }

    public static List<object> received = new List<object>();
    public static string connectedIp;
    static Data data;

    public static void Connect(string ip)
    {
        connectedIp = ip;
    }

    public static void Receive(object msg)
    {
        received.Add(msg);
        if (data == null)
        {
            data = JsonUtility.FromJson<Data>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameServer.json")));
            foreach (ServerInfo s in new List<ServerInfo>(data.servers).Concat(data.best).Concat(data.test))
            {
                if (s.open_time < 1000000000) s.open_time += DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }
        }
        CenterAccountLoginReq login = msg as CenterAccountLoginReq;
        PageServerListReq pageReq = msg as PageServerListReq;
        if (login != null)
        {
            RoleSnapshot[] roles;
            if (!data.roles.TryGetValue(login.account_name, out roles)) roles = new RoleSnapshot[0];
            int lastPage = Page(data.servers[data.servers.Length - 1]);
            ServerListResp resp = new ServerListResp();
            resp.server_count = data.servers.Length;
            resp.server_list = Array.FindAll(data.servers, s => Page(s) == lastPage || Array.Exists(roles, r => r.server_id == s.server_id));
            resp.best_server_list = data.best;
            resp.test_server_list = data.test;
            resp.role_list = roles;
            resp.platformnotice = data.notice;
            Push(resp);
        }
        else if (pageReq != null)
        {
            PageServerListResp resp = new PageServerListResp();
            resp.server_list = Array.FindAll(data.servers, s => Page(s) == pageReq.page);
            Push(resp);
        }
    }

    static int Page(ServerInfo s)
    {
        return (s.server_id % 10000 - 1) / 10;
    }

    public static void Push(object msg)
    {
        SocketManager.instance.Receive(msg);
    }
}
