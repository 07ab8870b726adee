/*
 * Drives the login scene through the server-list screen and checks the NGUI-coloured labels it
 * shows. Tests start with Fresh.Run(this) and return at once when it is true. Most tests then
 * reach the enter-game view through the Play helpers and click named objects. The first two tests
 * rely on the page-button order elite, newest, older ranges, then test area. They also rely on a
 * reply that supplies the newest page, while older pages arrive only after a PageServerListReq.
 */
using NetProtocol;
using UnityEngine;
using Xunit;

public class ServerListTests
{
    /// <summary>
    /// Reads the name label of the unit at the given index under a list path, such as
    /// "serverList/ServerUnit[2]/txtServerName".
    /// </summary>
    static string Unit(string list, int index)
    {
        return Play.Text(list + "/ServerUnit[" + index + "]/txtServerName");
    }

    [Fact]
    public void TheListShowsRecentServersPagesAndTheNewestPageAndAClickSelects()
    {
        if (Fresh.Run(this)) return;
        Play.ToEnterGame();
        LoginScene.Click("NewServerItem[0]/LabServerName/click");
        Assert.DoesNotContain("enterGameView", LoginScene.Screen());
        Assert.Equal("[ffffff]12服[-]", Unit("lastServerList", 0));
        Assert.Equal("[ffffff]1区 [-]", Play.Text("lastServerList/ServerUnit[1]/txtServerID"));
        ServerUnit unit = LoginScene.Find("lastServerList/ServerUnit[0]").GetComponent<ServerUnit>();
        // With the ID label reference cleared, SetContent with server 30021 must still fill in the
        // unit's name.
        unit.txtServerID = null;
        unit.SetContent(ServerInfoManager.instance.getServerInfoById(30021));
        Assert.Equal("[ffffff]21服[-]", Unit("lastServerList", 0));
        // Elite comes first and test area last, with numbered ranges newest first between them;
        // only the current page, index 1, uses a different colour.
        string[] pages = { "[8e6843]【精英】区[-]", "[febd7e]【21-30】区[-]", "[8e6843]【11-20】区[-]", "[8e6843]【1-10】区[-]", "[8e6843]【内测】区[-]" };
        for (int i = 0; i < pages.Length; i++) Assert.Equal(pages[i], Play.Text("ServerPageBtn[" + i + "]/uLabel"));
        // The newest page is the selected one, so its button alone is checked for the DL_BJ_51
        // normal sprite.
        Assert.Equal("DL_BJ_51", LoginScene.Find("ServerPageBtn[1]/uBtn").GetComponent<UIButton>().normalSprite);

        // The first unit of the newest page shows server 30023's opening date, formatted by
        // GetDateMD, in place of a name.
        Assert.Equal("[ffffff]" + TimeManager.instance.GetDateMD(ServerInfoManager.instance.getServerInfoById(30023).open_time) + "[-]", Unit("serverList", 0));
        Assert.Equal("[待开启]", Play.Text("serverList/ServerUnit[0]/txtServerStatus"));
        Assert.Equal("[ffffff]21服[-]", Unit("serverList", 2));
        // Exactly one message has reached the server, so showing the newest page sent no extra
        // page request.
        Assert.Single(GameServer.received);

        LoginScene.Click("serverList/ServerUnit[2]/btnServerUnit");
        LoginScene.Frames(1);
        Assert.DoesNotContain("serverList", LoginScene.Screen());
        Assert.Equal("21服[火爆]", Play.Text("txtSelectServer"));

        LoginScene.Click("btnSelectServer");
        LoginScene.Click("btnScrollUp");
        // One scroll-up click must leave the page list at exactly -1.58.
        Assert.Equal(-1.58f, LoginScene.Find("pageBtnListScroll").GetComponent<UIScrollView>().position);
        LoginScene.Click("backBtn");
        Assert.Contains("enterGameView", LoginScene.Screen());
    }

    [Fact]
    public void APageNotYetKnownIsRequestedAndShownWhenItArrives()
    {
        if (Fresh.Run(this)) return;
        Play.ToEnterGame();
        LoginScene.Click("btnSelectServer");
        LoginScene.Click("ServerPageBtn[3]");
        // The second message received is the page request, and button 3, the 1-10 range, asks for
        // page 0.
        Assert.Equal(0, ((PageServerListReq)GameServer.received[1]).page);
        Assert.Equal("[ffffff]10服[-]", Unit("serverList", 0));
        Assert.Equal("[b7b6b4]7服[-]", Unit("serverList", 3));
        Assert.Equal("[fcf582]3服[-]", Unit("serverList", 7));
        // A full page holds ten server units.
        Assert.Equal(10, LoginScene.Find("serverList").GetComponentsInChildren<ServerUnit>().Length);

        LoginScene.Click("ServerPageBtn[2]");
        Assert.True(LoginScene.Find("serverList/ServerUnit[0]/TuiJian").activeSelf);
        LoginScene.Click("ServerPageBtn[0]");
        Assert.Equal("[ffffff]精英1服[-]", Play.Text("serverList/ServerUnit/txtServerName"));
        LoginScene.Click("ServerPageBtn[4]");
        Assert.Equal("[ffffff]1区 [-]", Play.Text("serverList/ServerUnit/txtServerID"));
    }

    [Fact]
    public void PageButtonsFollowTheServerCountAndTheAreasInTheSettings()
    {
        if (Fresh.Run(this)) return;
        // Each pair replaces a setting with an empty string, so no elite or test-area button is
        // built.
        Play.Config("BestAreaID=9", "", "TestAreaID=8", "");
        Play.ToEnterGame();
        ServerListResp resp = ServerInfoManager.instance.serverListResp;
        resp.server_count = 20;
        GameServer.Push(resp);
        LoginScene.Click("btnSelectServer");
        // With 20 servers there are just two range buttons, and the newest range comes first.
        Assert.Contains("ServerPageBtn[1]", LoginScene.Screen());
        Assert.DoesNotContain("ServerPageBtn[2]", LoginScene.Screen());
        Assert.Equal("[febd7e]【11-20】区[-]", Play.Text("ServerPageBtn[0]/uLabel"));

        resp.server_count = 25;
        // After server_count changes, initPageList must be called again to rebuild the buttons,
        // which now run 21-30, 11-20 and 1-10.
        Object.FindObjectOfType<ServerListSelectView>().initPageList();
        Assert.Equal("[febd7e]【21-30】区[-]", Play.Text("ServerPageBtn[0]/uLabel"));
        Assert.DoesNotContain("ServerPageBtn[3]", LoginScene.Screen());
    }

    [Fact]
    public void ServerButtonSelectsOnlyWhenAsked()
    {
        if (Fresh.Run(this)) return;
        ServerBT button = LoginScene.Make<ServerBT>("ServerBT", null);
        ServerInfo info = new ServerInfo();
        info.server_name = "5服";
        button.setInfo(info, true);
        // setInfo without the flag must not switch the toggle back on.
        button.nToggle.value = false;
        button.setInfo(info);
        Assert.Equal("5服", button.lab.text);
        Assert.False(button.nToggle.value);
    }
}
