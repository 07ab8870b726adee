/*
 * Holds the account's local login data and server history. Init loads them from PlayerPrefs as
 * JSON under "AccountData", and Save writes them back.
 */
using System.Collections.Generic;
using NetProtocol;
using UnityEngine;

public class SettingManager : ManagerTemplate<SettingManager>
{
    public class AccountData
    {
        public string LocalAccount = "";
        public string LocalPW = "";
        public ServerInfo lastServerInfo = new ServerInfo();
        public List<RoleSnapshot> serverHistoryList = new List<RoleSnapshot>();
    }

    public AccountData accountData = new AccountData();
    public string tempAccountName;

    public void Init()
    {
        string json = PlayerPrefs.GetString("AccountData");
        // GetString returns an empty string when the key is absent, which gives fresh defaults.
        // Otherwise JsonUtility fills in the fields it finds.
        accountData = json == string.Empty ? new AccountData() : JsonUtility.FromJson<AccountData>(json);
    }

    public void Save()
    {
        PlayerPrefs.SetString("AccountData", JsonUtility.ToJson(accountData));
    }

    /// <summary>
    /// The account's role on that server, or null.
    /// </summary>
    public RoleSnapshot LastServerRole(ServerInfo info)
    {
        // Matches on server_id only, so if a server has several entries the first one wins. info
        // must not be null.
        return accountData.serverHistoryList.Find(e => e.server_id == info.server_id);
    }
}
