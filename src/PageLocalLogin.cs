/*
 * Local account login page. The button checks both inputs against the same character rule, hides
 * the page and remembers the name and password in SettingManager. It then fires the
 * CenterAccountLogin state event with a request whose login key and agent id are empty.
 * UpdatePageLocalLogin refills the inputs from those remembered values.
 */
using UnityEngine;
using NetProtocol;

public class PageLocalLogin : MonoBehaviour
{
    public UIInput inputAccountName;
    public UIInput inputAccountPW;
    public UIButton btnEnterCenterServer;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnEnterCenterServer).onClick = OnClickbtnEnterCenterServer;
    }

    void OnClickbtnEnterCenterServer(GameObject go)
    {
        // Invalid input only logs and returns, leaving the page open with no message to the
        // player.
        if (!isMatchRule(inputAccountName.value) || !isMatchRule(inputAccountPW.value))
        {
            JZLog.Log("------ Not Match Rule ------");
            return;
        }

        gameObject.SetActive(false);

        CenterAccountLoginReq req = new CenterAccountLoginReq();

        req.account_name = inputAccountName.value;
        req.password = inputAccountPW.value;
        req.login_key = string.Empty;
        req.platform = ManagerTemplate<ConfigManager>.instance.GetValue("SDK", "Platform");
        req.agent_id = string.Empty;

        SettingManager.instance.accountData.LocalAccount = inputAccountName.value;
        SettingManager.instance.accountData.LocalPW = inputAccountPW.value;

        StateMachine.Instance.Event("CenterAccountLogin", req);
    }

    /// <summary>
    /// 规则是4-12字符，字母、数字和“@”、“_”、“-”
    /// </summary>
    private bool isMatchRule(string name)
    {
        if (name.Length < 4 || name.Length > 12)
        {
            return false;
        }

        for (int i = 0; i < name.Length; i++)
        {
            char item = name[i];

            // Digits pass through this 1-9 range together with the separate '0' check below.
            if (item >= '1' && item <= '9')
                continue;
            if (item >= 'a' && item <= 'z')
                continue;
            if (item >= 'A' && item <= 'Z')
                continue;
            if (item == '@')
                continue;
            if (item == '_')
                continue;
            if (item == '-')
                continue;
            if (item == '0')
                continue;
            return false;
        }
        return true;
    }

    public void UpdatePageLocalLogin()
    {
        // Refills only when a local account was stored; the password field is refilled along with
        // it.
        if (SettingManager.instance.accountData.LocalAccount != string.Empty)
        {
            inputAccountName.value = SettingManager.instance.accountData.LocalAccount;
            inputAccountPW.value = SettingManager.instance.accountData.LocalPW;
        }
    }
}
