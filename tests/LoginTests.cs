/*
 * Covers the login page: SDK login, the missing-network tip, the local name and password rules,
 * the enter-game page texts and the address of the version file. Each test drives the scene
 * through LoginScene clicks, typing and frames. It then checks the requests GameServer recorded,
 * the AccountData saved in PlayerPrefs and the state machine.
 */
using System.Net;
using NetProtocol;
using UnityEngine;
using Xunit;

public class LoginTests
{
    [Fact]
    public void SdkLoginSendsTheSdkAccountAndKeepsTheLjPassword()
    {
        if (Fresh.Run(this)) return;
        Play.Config("Platform=local", "Platform=lj");
        PlatformSdk.userName = "test01";
        PlatformSdk.passWord = "pw01";
        PlatformSdk.agentID = "7";
        // AddComponent runs Engine's Awake at once; the two frames that follow run Start and
        // Update, first showing the network check and then finishing loading.
        LoginScene.Build().AddComponent<Engine>();
        LoginScene.Frames(1);
        Assert.Equal("检查网络连接", Play.Text("LoadingView/txtDesc"));
        LoginScene.Frames(1);
        Assert.DoesNotContain("LoadingView", LoginScene.Screen());

        CenterAccountLoginReq req = (CenterAccountLoginReq)GameServer.received[0];
        Assert.Equal("test01 pw01 lj 7", req.account_name + " " + req.password + " " + req.platform + " " + req.agent_id);
        // The SDK password is sent in the request and also kept on SDKManager.
        Assert.Equal("pw01", SDKManager.instance.passwordLj);
        Assert.Equal("AccountState", StateMachine.Instance.CurrentState);
        Assert.Equal("欢迎来到新服，每日10点开放新区！", Play.Text("txtNotice"));
    }

    [Fact]
    public void WithoutNetworkTheRestartTipStartsAgain()
    {
        if (Fresh.Run(this)) return;
        // Set before start, so the network check fails while still in SdkState. Reachability is
        // restored before confirming, so the retry reaches the login page.
        Application.internetReachability = NetworkReachability.NotReachable;
        LoginScene.Start();
        Assert.Equal("网络连接异常", Play.Text("ClosePanel/txtContent"));
        Assert.Equal("SdkState", StateMachine.Instance.CurrentState);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        LoginScene.Click("ClosePanel/btnConfirm");
        LoginScene.Frames(2);
        Assert.DoesNotContain("ClosePanel", LoginScene.Screen());
        Assert.Contains("inputAccountName", LoginScene.Screen());
    }

    [Fact]
    public void LocalLoginKeepsToTheNameRuleAndRemembersTheAccount()
    {
        if (Fresh.Run(this)) return;
        LoginScene.Start();
        // Each pair must be rejected: a 3-letter name, a password with a space, an empty password
        // and a 13-letter name; the page stays and nothing is sent.
        foreach (string[] pair in new[] { new[] { "abc", "pass01" }, new[] { "test01", "pass 01" }, new[] { "test01", "" }, new[] { "abcdefghijklm", "pass01" } })
        {
            LoginScene.Type("inputAccountName", pair[0]);
            LoginScene.Type("inputAccountPW", pair[1]);
            LoginScene.Click("btnEnterCenterServer");
            Assert.Contains("inputAccountName", LoginScene.Screen());
        }
        Assert.Empty(GameServer.received);

        // A name mixing case, underscore, at sign, digits and hyphen must be accepted.
        LoginScene.Type("inputAccountName", "Te_st@0-9");
        LoginScene.Type("inputAccountPW", "pass01");
        LoginScene.Click("btnEnterCenterServer");
        Assert.DoesNotContain("inputAccountName", LoginScene.Screen());
        Assert.Equal("Te_st@0-9", ((CenterAccountLoginReq)GameServer.received[0]).account_name);
        Assert.Contains("\"LocalPW\":\"pass01\"", PlayerPrefs.GetString("AccountData"));

        // LocalAccount is emptied, yet after switching both fields are expected to refill with the
        // last name and password.
        SettingManager.instance.accountData.LocalAccount = "";
        StateMachine.Instance.Event("SwitchAccount");
        LoginScene.Frames(2);
        Assert.Contains("inputAccountName: [Te_st@0-9]", LoginScene.Screen());
        Assert.Contains("inputAccountPW: [pass01]", LoginScene.Screen());
    }

    [Fact]
    public void EnterGameViewShowsTheLastServerItsRoleAndTheNewServers()
    {
        if (Fresh.Run(this)) return;
        PlayerPrefs.SetString("AccountData", "{\"lastServerInfo\":{\"server_id\":30012}}");
        Play.ToEnterGame();
        Assert.Equal("12服[正常]", Play.Text("txtSelectServer"));
        Assert.Equal("LV35  剑心  战士", Play.Text("txtLastChar"));
        Assert.Equal("test01", Play.Text("txtLastAccout"));
        Assert.Equal("[u]22服", Play.Text("NewServerItem[0]/LabServerName"));
        Assert.Equal("今日开启", Play.Text("NewServerItem[0]/LabToDay"));
        Assert.Equal("明日开启", Play.Text("NewServerItem[1]/LabToDay"));
    }

    [Fact]
    public void NoticeControlFetchesTheVersionFileFromItsSetting()
    {
        if (Fresh.Run(this)) return;
        // With the version address moved to port 8097, a local listener answers one request with
        // an empty version element; the path it was asked for must be /version.xml.
        Play.Config("127.0.0.1:8088/version.xml", "127.0.0.1:8097/version.xml");
        HttpListener server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:8097/");
        server.Start();
        System.Threading.Tasks.Task<HttpListenerContext> request = server.GetContextAsync();
        request.ContinueWith(t => { using (System.IO.StreamWriter w = new System.IO.StreamWriter(t.Result.Response.OutputStream)) w.Write("<version/>"); });
        LoginScene.Start();
        server.Stop();
        Assert.Equal("/version.xml", request.Result.Request.Url.AbsolutePath);
    }
}
