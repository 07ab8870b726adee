/*
 * Drives the enter-game panel: picking a server, switching account, clearing local caches and
 * starting a normal or quick login. UpdatePlaceBegin sets the selected server and its labels, and
 * the connect and quick-login buttons then pass through a busy check and a click lock before
 * OnLogin. OnLogin sends whitelist or test servers (status 4 or 5) through an HTTP allowance check
 * first and others straight to DoLoginProcess. DoLoginProcess either fires the ConnectGameServer
 * state event or asks for a version update. Update releases the click lock after about 200 frames,
 * or OnEnable releases it when the panel is re-enabled.
 */
using System.Collections;
using System.Collections.Generic;
using NetProtocol;
using UnityEngine;
using ZALMERIOEngine.Managers;
using System.IO;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class EnterGameView : MonoBehaviour
{
    public UIButton btnSwitchAccount;
    public UIButton btnSelectServer;
    public UIButton btnConnectServer;
    public UIButton btnCleanCacheData;
    public UILabel txtCleanCacheTip;
    public UIButton btnQuickLogin;
    public UILabel txtSelectServer;

    public UILabel txtLastChar;
    public UILabel txtLastAccout;

    ServerInfo mServerInfo;

    /// <summary>
    /// Click lock: true from a login press until Update counts delayIndex past 200 or OnEnable
    /// resets it.
    /// </summary>
    bool IsClickedButton;
    int delayIndex;
    /// <summary>
    /// 0 means the next clean-cache click only asks for confirmation; any higher value makes it
    /// wipe data.
    /// </summary>
    int cleanCount;
    bool isQuickDefault;

    private long lastReqTime = 0;
    private string lastReqIP;

    // Use this for initialization
    void Start()
    {
        btnCleanCacheData.gameObject.SetActive(false);
        Pool.GetComponent<UIEventListener>(btnSelectServer).onClick = (e) => OnClickbtnSelectServer(null);
        Pool.GetComponent<UIEventListener>(btnConnectServer).onClick = (e) =>
        {
            // Plain connect accepts only statuses 1, 2, 3 and 6, so the status 4 and 5 allowance
            // path in OnLogin is reached only through quick login.
            if (mServerInfo != null && (mServerInfo.status == 2 || mServerInfo.status == 1 || mServerInfo.status == 3 || mServerInfo.status == 6))//2维护 1正常 3繁忙 6火爆
            {
                if (!IsServerBusy() && !IsClickedButton)
                {
                    IsClickedButton = true;
                    OnLogin(false);
                }
            }
        };
        Pool.GetComponent<UIEventListener>(btnCleanCacheData).onClick = OnbtnCleanCacheData;
        Pool.GetComponent<UIEventListener>(btnQuickLogin).onClick = (e) =>
        {
            if (!IsServerBusy() && !IsClickedButton)
            {
                IsClickedButton = true;
                OnLogin(true);
            }
        };
        Pool.GetComponent<UIEventListener>(btnSwitchAccount).onClick = (e) => OnClickbtnSwitchAccount(null);
    }

    private bool IsServerBusy()
    {
        // Status 7 blocks login and opens an OK alert asking the player to pick another server.
        if (mServerInfo != null && mServerInfo.status == 7)
        {
            GameObject obj = Pool.Get("UI/Prefab/ClosePanel/AlertPanel", Scene.Instance.uiLayer);
            obj.GetComponent<AlertPanel>().SetStyle("服务器爆满，请选择其他服务器！", "提示", AlertPanel.ViewStyle.OK);

            return true;
        }

        return false;
    }

    void Update()
    {
        if (IsClickedButton)
        {
            // Post-increment compares the old value, so the lock clears on the 201st frame: reads
            // of 0 to 199 pass, and the frame that reads 200 resets it to 0.
            if (delayIndex++ == 200)
            {
                delayIndex = 0;
                IsClickedButton = false;
            }
        }
    }

    void OnEnable()
    {
        delayIndex = 0;
        IsClickedButton = false;
    }

    void OnbtnCleanCacheData(GameObject go)
    {
        if (cleanCount == 0)
        {
            txtCleanCacheTip.text = OTManager.Get("clean_cache_data_comfirm");
            cleanCount++;
        }
        else
        {
            // The second click wipes PlayerPrefs, the asset cache and both the temporary and
            // persistent data folders, then re-runs SettingManager.Init so settings are rebuilt.
            PlayerPrefs.DeleteAll();
            Caching.CleanCache();

            if (Directory.Exists(Application.temporaryCachePath))
                Directory.Delete(Application.temporaryCachePath, true);
            if (Directory.Exists(Application.persistentDataPath))
                Directory.Delete(Application.persistentDataPath, true);

            SettingManager.instance.Init();
            txtCleanCacheTip.text = OTManager.Get("clean_cache_data_suc");
            cleanCount++;
        }
    }

    void OnClickbtnSwitchAccount(GameObject go)
    {
        IOSType type = (ZALMERIOEngine.ZALMERIOBaseEngine.instance as Engine).getIosType();
        if (type == IOSType.pp)
        {
            IOSJailbreakSDKHelper.instance.Setting();
        }
        else
        {
            StateMachine.Instance.Event("SwitchAccount");
        }
    }
    void OnLogin(bool isQuick)
    {
        if (mServerInfo == null)
        {
            return;
        }
        if (mServerInfo.status == 0) //0初始化 1正常 2维护 3繁忙 4白名单 5内测
        {
            return;
        }

        // Kept in a field because the whitelist path reaches DoLoginProcess later, from the
        // coroutine.
        isQuickDefault = isQuick;

        if (mServerInfo.status == 4 || mServerInfo.status == 5)//4白名单 5内测
        {            
            CheckAllowanceIP();
        }
        else
        {
            DoLoginProcess();
        }
    }

    private void CheckAllowanceIP()
    {
        // Throttle: a repeat for the same IP within 5 seconds sends no request and so does not log
        // in; e.g. a first press at t=100 requests, the same IP at t=103 is skipped, and at t=106
        // it requests again.
        if (lastReqIP != mServerInfo.ip || (ManagerTemplate<TimeManager>.instance.CurLocalTimeSec() - lastReqTime > 5))//避免密集请求，白名单请求可缓存
        {
            lastReqIP = mServerInfo.ip;
            lastReqTime = ManagerTemplate<TimeManager>.instance.CurLocalTimeSec();
            StartCoroutine(GET(ManagerTemplate<ConfigManager>.instance.GetLoginIPAllowanceCheckURL()));
        }
    }

    IEnumerator GET(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        if (www.isDone)
        {
            // Only a response body of exactly "true" continues the login; any other reply leaves
            // the click lock to expire on its own.
            if (www.text == "true")
            {
                DoLoginProcess();
            }
        }
    }

    void DoLoginProcess()
    {
        // Quick login needs a remembered role on this server; without one it falls back to a
        // normal connect.
        if (SettingManager.instance.LastServerRole(mServerInfo) == null)
        {
            isQuickDefault = false;
        }

        // Connect directly when versions match or the server is the last one used; otherwise ask
        // for a version update whose back action connects with the default connect type.
        if (ServerInfoManager.instance.IsVersionMatch(mServerInfo) || SettingManager.instance.accountData.lastServerInfo.server_id == mServerInfo.server_id)
        {
            GameState.ConnectGameServerType type = GameState.ConnectGameServerType.Normal;
            if (isQuickDefault)
            {
                HttpUtil.MarkLoginProgress("QuickLogin");
                type = GameState.ConnectGameServerType.Quick;
            }

            StateMachine.Instance.Event("ConnectGameServer", mServerInfo, type);
        }
        else
        {
            VersionUpdateParam param = new VersionUpdateParam();
            param.serverInfo = mServerInfo;
            param.backAction = (versionParam) =>
            {
                StateMachine.Instance.Event("ConnectGameServer", versionParam.serverInfo);
            };
            Facade.Instance.SendNotification("ACCOUNTLOGIN_NEED_VERSION_UP", param);
        }

        ManagerTemplate<PlayerManager>.instance.playerServerInfo = mServerInfo;
    }

    void OnClickbtnSelectServer(GameObject go)
    {
        ServerInfoManager.instance.ShowServerList();
    }

    public void UpdatePlaceBegin(ServerInfo info)
    {
        cleanCount = 0;
        txtCleanCacheTip.text = "清除缓存";
        // Labels are rebuilt only when a different server is given; servers on the test list get a
        // district prefix.
        if (mServerInfo != info)
        {
            mServerInfo = info;

            if (mServerInfo != null && ServerInfoManager.instance.IsInTestServerList(mServerInfo.server_id))
            {
                txtSelectServer.text = OTManager.instance.GetOT("COMMON_DISTRIBUTION", info.district) + info.server_name + OTManager.instance.GetOT("SERVER_STATUS_" + info.status);
            }
            else
            {
                txtSelectServer.text = info.server_name + OTManager.instance.GetOT("SERVER_STATUS_" + info.status);
            }
        }

        if (SettingManager.instance.LastServerRole(info) != null)
        {
            RoleSnapshot roleInfo = SettingManager.instance.LastServerRole(info);

            txtLastChar.text = "LV" + roleInfo.level + "  " + roleInfo.user_name + "  " + OTManager.instance.GetOT("career" + roleInfo.career);
        }
        else
        {
            txtLastChar.text = string.Empty;
        }

        txtLastAccout.text = SettingManager.instance.tempAccountName;
    }
}
