/*
 * Version-update page. ShowUpdateInfo must run first: it stores the update parameters, shows the
 * update text and enables Enter Game only when the server allows entry. Update opens the APK
 * download URL, and Enter Game hides the page and calls the stored back action.
 */
using UnityEngine;
using NetProtocol;

public class PageCheckUpdate : MonoBehaviour
{
    public UIButton btnUpdateVersion;
    public UIButton btnEnterGame;
    public UILabel txtUpdateContent;
    public GameObject updateComponent;
    private VersionUpdateParam versionParam;

	// Use this for initialization
	void Start () {
        Pool.GetComponent<UIEventListener>(btnUpdateVersion).onClick = OnClickbtnUpdateVersion;
        Pool.GetComponent<UIEventListener>(btnEnterGame).onClick = OnClickbtnEnterGame;
    }

    void OnClickbtnEnterGame(GameObject go)
    {
        gameObject.SetActive(false);
        if (versionParam.backAction != null)
        {
            versionParam.backAction(versionParam);
        }
    }

    void OnClickbtnUpdateVersion(GameObject go)
    {
        updateComponent.SetActive(true);

        string pname = ManagerTemplate<SDKManager>.instance.GetPackageName().Replace('.','_');
        // E.g. package com.a.b, agent 7 and version 1.2.3 give com_a_b_7_1_2_3.apk, placed under
        // the configured APK base URL plus apk/.
        string filename = pname + "_" + ManagerTemplate<ConfigManager>.instance.GetValue("Agent", "AgentID") + "_" + versionParam.serverInfo.version.Replace(".", "_") + ".apk";
        string url = ManagerTemplate<ConfigManager>.instance.GetValue("APK", "Url") + "apk/" + filename;
        JZLog.LogError(url);
        Application.OpenURL(url);
    }

    public void ShowUpdateInfo(VersionUpdateParam param)
    {
        versionParam = param;
        txtUpdateContent.text = versionParam.serverInfo.update_content;
        btnEnterGame.isEnabled = ServerInfoManager.instance.CanEnterGame(versionParam.serverInfo);
    }
}
