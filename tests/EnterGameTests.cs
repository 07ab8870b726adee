/*
 * Drives the enter-game page after login. Each test reaches the page through Play.ToEnterGame or
 * Play.Login and clicks named controls through LoginScene. It then checks the alert texts, the
 * state machine's current state and the GameLoginReq the GameServer recorded last. Servers are
 * picked with Select, which opens the list and loads two pages before looking the id up.
 */
using System.IO;
using System.Net;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

public class EnterGameTests
{
    /// <summary>
    /// Opens the server list, loads the first two pages and picks the server, as a unit's click does.
    /// </summary>
    static void Select(int id)
    {
        LoginScene.Click("btnSelectServer");
        // Pages 0 and 1 are both requested so that getServerInfoById can find ids from either
        // page.
        ServerInfoManager.instance.OnPageServerListReq(0);
        ServerInfoManager.instance.OnPageServerListReq(1);
        Facade.Instance.SendNotification("ACCOUNTLOGIN_SELECT_SERVER", ServerInfoManager.instance.getServerInfoById(id));
    }

    [Fact]
    public void StatusRulesDecideWhoGoesOn()
    {
        if (Fresh.Run(this)) return;
        Play.ToEnterGame();
        Select(30005);
        // Connecting to 30005 raises no alert; only the quick login that follows reports the
        // server as full.
        LoginScene.Click("btnConnectServer");
        Assert.DoesNotContain("AlertPanel", LoginScene.Screen());
        LoginScene.Click("btnQuickLogin");
        Assert.Equal("服务器爆满，请选择其他服务器！", Play.Text("AlertPanel/txtContent"));
        LoginScene.Click("AlertPanel/btnOK");
        Assert.DoesNotContain("AlertPanel", LoginScene.Screen());

        Select(30007);
        LoginScene.Click("btnConnectServer");
        // Status is set to 0 before 30021 is selected; its quick login must still leave the game
        // in AccountState after 200 frames.
        ServerInfoManager.instance.getServerInfoById(30021).status = 0;
        Select(30021);
        LoginScene.Click("btnQuickLogin");
        LoginScene.Frames(200);
        Assert.Equal("AccountState", StateMachine.Instance.CurrentState);

        Select(30003);
        LoginScene.Click("btnQuickLogin");
        // The last recorded request comes from 30003, with quick false, and the connection must go
        // to port 7003.
        GameLoginReq req = (GameLoginReq)GameServer.received[GameServer.received.Count - 1];
        Assert.Equal("test01 30003 False", req.account + " " + req.server_id + " " + req.quick);
        Assert.Equal("127.0.0.1:7003", GameServer.connectedIp);
    }

    [Fact]
    public void WithNoServerConnectAndQuickLoginDoNothing()
    {
        if (Fresh.Run(this)) return;
        Play.Login();
        // With an empty server list, neither button may write anything to standard error, which is
        // where Debug.LogError reports caught exceptions.
        ServerInfoManager.instance.serverListResp.server_list = new ServerInfo[0];
        LoginScene.Click("btnClosePlatformNotice");
        LoginScene.Frames(30);
        TextWriter console = System.Console.Error;
        StringWriter errors = new StringWriter();
        System.Console.SetError(errors);
        LoginScene.Click("btnConnectServer");
        LoginScene.Click("btnQuickLogin");
        System.Console.SetError(console);
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void WhitelistServersGoOnOnlyWhenTheCheckSaysTrue()
    {
        if (Fresh.Run(this)) return;
        Play.ToEnterGame();
        string url = ConfigManager.instance.GetLoginIPAllowanceCheckURL();
        HttpListener allowance = AllowanceServer.Start(url);
        Select(30007);
        LoginScene.Click("btnQuickLogin");
        LoginScene.Frames(200);
        allowance.Stop();
        Assert.Equal("AccountState", StateMachine.Instance.CurrentState);

        allowance = AllowanceServer.Start(url, "127.0.0.1");
        Select(30022);
        LoginScene.Click("btnQuickLogin");
        LoginScene.Frames(1);
        allowance.Stop();
        Assert.Equal("GameState", StateMachine.Instance.CurrentState);
    }

    [Fact]
    public void TheLastServerGoesOnDespiteItsVersionAndQuickWithItsRole()
    {
        if (Fresh.Run(this)) return;
        // Saved account data names 30012 as the last server; quick login from it must set quick,
        // keep that id saved and leave no scene and an empty screen.
        PlayerPrefs.SetString("AccountData", "{\"lastServerInfo\":{\"server_id\":30012}}");
        Play.ToEnterGame();
        LoginScene.Click("btnQuickLogin");
        Assert.True(((GameLoginReq)GameServer.received[GameServer.received.Count - 1]).quick);
        Assert.Contains("\"server_id\":30012", PlayerPrefs.GetString("AccountData"));
        Assert.Null(Scene.Instance);
        Assert.Equal("", LoginScene.Screen());
    }

    [Fact]
    public void AnotherVersionShowsTheUpdatePage()
    {
        if (Fresh.Run(this)) return;
        Play.ToEnterGame();
        // 30016 is expected to need another version: the update text shows, btnEnterGame is
        // disabled and clicking it stays in AccountState.
        Select(30016);
        LoginScene.Click("btnConnectServer");
        Assert.Equal("1.3.0：新版本，请下载更新", Play.Text("txtUpdateContent"));
        Assert.Contains("btnEnterGame (button, disabled)", LoginScene.Screen());
        LoginScene.Click("btnEnterGame");
        Assert.Equal("AccountState", StateMachine.Instance.CurrentState);

        LoginScene.Frames(200);
        Select(30014);
        LoginScene.Click("btnConnectServer");
        Assert.Contains("btnEnterGame (button)", LoginScene.Screen());
        // Standard output is captured because Application.OpenURL only prints the URL it is given.
        TextWriter console = System.Console.Out;
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        LoginScene.Click("btnUpdateVersion");
        System.Console.SetOut(console);
        Assert.Contains("OpenURL http://127.0.0.1:8090/apk/com_zalmerio_client_1001_1_2_3.apk", output.ToString());
        LoginScene.Click("btnEnterGame");
        // For 30014 the enter button is enabled, and clicking it sends a login request for that
        // server.
        Assert.Equal(30014, ((GameLoginReq)GameServer.received[GameServer.received.Count - 1]).server_id);
    }

    [Fact]
    public void CleanCacheAsksFirstThenDeletes()
    {
        if (Fresh.Run(this)) return;
        Play.ToEnterGame();
        Directory.CreateDirectory(Application.persistentDataPath);
        Directory.CreateDirectory(Application.temporaryCachePath);
        // The button starts inactive; SendMessage still reaches its OnClick because it calls every
        // component without checking activity.
        GameObject clean = Object.FindObjectOfType<EnterGameView>().btnCleanCacheData.gameObject;
        Assert.False(clean.activeSelf);
        clean.SendMessage("OnClick");
        Assert.Equal("再次点击将清除全部缓存", Play.Text("txtCleanCacheTip"));
        Assert.NotEqual("", PlayerPrefs.GetString("AccountData"));
        // The first click only shows the warning and keeps the account data; the second clears
        // PlayerPrefs and deletes both data folders.
        clean.SendMessage("OnClick");
        Assert.Equal("缓存已清除", Play.Text("txtCleanCacheTip"));
        Assert.Equal("", PlayerPrefs.GetString("AccountData"));
        Assert.False(Directory.Exists(Application.persistentDataPath) || Directory.Exists(Application.temporaryCachePath));
    }

    [Fact]
    public void SwitchAccountGoesBackToTheLoginPage()
    {
        if (Fresh.Run(this)) return;
        Play.ToEnterGame();
        LoginScene.Click("btnSwitchAccount");
        LoginScene.Frames(2);
        // Two frames after the switch, the login page is back with the remembered account name
        // filled in.
        Assert.Contains("inputAccountName: [test01]", LoginScene.Screen());
    }

    [Fact]
    public void SwitchAccountOnPpOpensTheUserCentre()
    {
        if (Fresh.Run(this)) return;
        // With the pp iOS type, switching account must open the user centre exactly once and stay
        // in AccountState.
        Play.Config("IOSType=none", "IOSType=pp");
        Play.ToEnterGame();
        LoginScene.Click("btnSwitchAccount");
        Assert.Equal(1, PlatformSdk.userCenterOpened);
        Assert.Equal("AccountState", StateMachine.Instance.CurrentState);
    }
}
