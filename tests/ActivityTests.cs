/*
 * Checks the activity features end to end through the PureMVC facade. Each test starts the login
 * scene and drives ActivityCommand and the activity mediator with notifications. It feeds server
 * responses in through GameServer.Push. It then reads back the requests GameServer.received
 * recorded and the texts of the open panels. Panels are opened through Show, so what the mediator
 * updates depends on which panels are open when a response is pushed.
 */
using System;
using System.Collections.Generic;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;
using ZALMERIOEngine.GameFramework.BaseClass;

public class ActivityTests
{
    /// <summary>
    /// Every test opens panels through this helper, so they all pass the same ShowUIPanel
    /// arguments; callers cast the returned Panel to the view type the prefab carries.
    /// </summary>
    static Panel Show(string path)
    {
        return UIManager.instance.ShowUIPanel(path, true, "0");
    }

    [Fact]
    public void EachActivityCommandTypeReachesTheServerWithItsBody()
    {
        // Returns true in the outer run once the body has run in its own load context, so the
        // lines below run only inside that copy, with static state new.
        if (Fresh.Run(this)) return;
        LoginScene.Start();
        ExchangeActivityRewardReq exchange = new ExchangeActivityRewardReq();
        ExchangeAccumulationRewardReq accumulation = new ExchangeAccumulationRewardReq();
        AcumulativeConsumeRewardReq consume = new AcumulativeConsumeRewardReq();
        // Sent in this order so that the indices of GameServer.received below match. The rank type
        // 3 and the grow gift type 2 go in as bodies and must reappear in the built requests. The
        // three prepared requests must be forwarded as the very same objects.
        Facade.Instance.SendNotification(ActivityCommand.NAME, 3, "ACTIVITY_REQ_RANK_DATA");
        Facade.Instance.SendNotification(ActivityCommand.NAME, null, "ACTIVITY_GET_ONLINE_REWARD");
        Facade.Instance.SendNotification(ActivityCommand.NAME, null, "ACTIVITY_GET_WIFI_REWARD");
        Facade.Instance.SendNotification(ActivityCommand.NAME, exchange, "NEW_ACTIVITY_REQ_REWARD");
        Facade.Instance.SendNotification(ActivityCommand.NAME, (byte)2, "GROW_GIFT_GET_REWARD");
        Facade.Instance.SendNotification(ActivityCommand.NAME, accumulation, "GET_ACCUMULATION_REWARD");
        Facade.Instance.SendNotification(ActivityCommand.NAME, consume, "NEW_GET_ACCUMULATION_REWARD");

        Assert.Equal(3, ((ActiveGetRankDataReq)GameServer.received[0]).type);
        Assert.IsType<OnlineActivityRewardReq>(GameServer.received[1]);
        Assert.IsType<WifiActivityRewardReq>(GameServer.received[2]);
        Assert.Same(exchange, GameServer.received[3]);
        Assert.Equal(2, ((GrowUpGiftRewardReq)GameServer.received[4]).type);
        Assert.Same(accumulation, GameServer.received[5]);
        Assert.Same(consume, GameServer.received[6]);
    }

    [Fact]
    public void TheMediatorUpdatesOpenPanelsOnly()
    {
        if (Fresh.Run(this)) return;
        LoginScene.Start();
        PlayerManager.instance.playerServerInfo = new ServerInfo();
        PlayerManager.instance.playerServerInfo.open_time = DateTimeOffset.Now.AddDays(-1).ToUnixTimeSeconds();
        SevenActivityServerDataResp seven = new SevenActivityServerDataResp();
        seven.infos = new List<ActiveOpenServerInfo>();
        // Day d gets status d mod 3, so days 1 to 7 give 1 2 0 1 2 0 1, which is the txtStatus
        // line asserted below.
        for (int day = 1; day <= 7; day++) seven.infos.Add(new ActiveOpenServerInfo { type = (byte)day, status = (byte)(day % 3) });
        OnlineActivityRewardResp online = new OnlineActivityRewardResp();
        online.status = 4;
        // Pushed while no activity panel is open; after the refresh, the first request the server
        // has recorded must be the seven-day data request.
        GameServer.Push(seven);
        GameServer.Push(online);

        Facade.Instance.SendNotification("ACTIVITY_REF_PANEL");
        Assert.IsType<SevenActivityServerDataReq>(GameServer.received[0]);
        ActivityView view = (ActivityView)Show("UI/Prefab/Activity/ActivityPanel");
        // Pushed again once ActivityPanel is open, so this time the seven-day page fills its
        // title, selects the second toggle and writes the status line.
        GameServer.Push(seven);
        Assert.Equal("坐骑进阶", view.sevenDaysPage.txtTitle.text);
        Assert.True(view.sevenDaysPage.btnActivityTitleList[1].GetComponent<UIToggle>().value);
        Assert.Equal("1:1 2:2 3:0 4:1 5:2 6:0 7:1", view.sevenDaysPage.txtStatus.text);

        Facade.Instance.SendNotification("ACTIVITY_JUMP_LIMITED_SALES");
        Assert.False(view.sevenDaysPage.gameObject.activeSelf);
        Assert.True(view.timeSalesPage.gameObject.activeSelf);
        ActiveGetRankDataResp rank = new ActiveGetRankDataResp();
        rank.rank_list = new[] { "1 剑心", "2 月影" };
        GameServer.Push(rank);
        // The rank view belongs to the seven-day page and is expected active even after the jump
        // made the time-limited sales page the visible one.
        Assert.True(view.sevenDaysPage.activityrank.gameObject.activeSelf);
        Assert.Equal("1 剑心\n2 月影", view.sevenDaysPage.activityrank.txtRank.text);

        OnlineActivityView onlineView = (OnlineActivityView)Show("UI/Prefab/Activity/OnlineActivityPanel");
        GameServer.Push(online);
        Assert.Equal("4", onlineView.txtStatus.text);

        List<Tuple<NewActivityManager.ActivityType, bool, bool>> list = new List<Tuple<NewActivityManager.ActivityType, bool, bool>>();
        list.Add(Tuple.Create(NewActivityManager.ActivityType.OpenService, true, false));
        Facade.Instance.SendNotification("ACTIVITY_UPDATE_NEW_ACTIVITY_PANEL", list);
        // With a single entry whose last flag is false the red point count is 0; once a GuildPk
        // entry with true, true is added it becomes 1.
        Assert.Equal(0, RedPointManager.instance.funcUnitNodes[FunctionOpenTemplate.Function.NEWACTIVITY]);
        OpenServiceComPanel openService = (OpenServiceComPanel)Show("UI/Prefab/ExcitingAct/OpenServiceComPanel");
        list.Add(Tuple.Create(NewActivityManager.ActivityType.GuildPk, true, true));
        Facade.Instance.SendNotification("ACTIVITY_UPDATE_NEW_ACTIVITY_PANEL", list);
        Assert.Equal(1, RedPointManager.instance.funcUnitNodes[FunctionOpenTemplate.Function.NEWACTIVITY]);
        Assert.Equal("OpenService True False\nGuildPk True True", openService.txtList.text);

        // With the mediator removed, the pushed status 5 must not reach the view, so the label
        // keeps the 4 from before.
        Facade.Instance.RemoveMediator(ActivityMediator.NAME);
        online.status = 5;
        GameServer.Push(online);
        Assert.Equal("4", onlineView.txtStatus.text);
    }

    /// <summary>
    /// Joins the first label text of each button under btnGrid, in child order and space-separated,
    /// so the tab list can be compared as one string.
    /// </summary>
    static string Buttons()
    {
        List<string> shown = new List<string>();
        foreach (UIButton button in LoginScene.Find("btnGrid").GetComponentsInChildren<UIButton>()) shown.Add(button.GetComponentsInChildren<UILabel>()[0].text);
        return string.Join(" ", shown);
    }

    [Fact]
    public void AnnouncementPanelShowsRunningPostsAndTheirEntries()
    {
        if (Fresh.Run(this)) return;
        LoginScene.Start();
        ActUpdateComPanel panel = (ActUpdateComPanel)Show("UI/Prefab/ActUpdate/ActUpdateComPanel");
        LoginScene.Frames(1);
        Assert.Equal("更新公告", Buttons());
        Assert.Equal("1.2.0版本更新", Play.Text("nHostTitle"));
        Assert.Equal("新增坐骑系统\n新增帮派战\n", Play.Text("nItem[0]/nContentText"));
        Assert.Equal("", Play.Text("nItem[0]/nTimeText"));
        // Entries are expected to be stacked 140 units apart, the second below the first.
        Assert.Equal(LoginScene.Find("nItem[0]").transform.localPosition.y - 140, LoginScene.Find("nItem[1]").transform.localPosition.y);

        GameServer.Push(new OpenServiceActivityResp());
        GameServer.Push(new MergeExpActivityResp { state = 0 });
        MountActivityInfoResp mount = new MountActivityInfoResp();
        mount.activity_infos = new List<MountActivityInfo> { new MountActivityInfo { a_state = 2 } };
        GameServer.Push(mount);
        UIManager.instance.CloseUIPanel(panel);
        Show("UI/Prefab/ActUpdate/ActUpdateComPanel");
        Assert.Equal("更新公告 开服活动 回馈活动", Buttons());
        // After this push, the reopened panel is expected to list one more tab, third of four.
        GameServer.Push(new TimeActivityResp { id = 1001 });
        UIManager.instance.CloseUIPanel(panel);
        Show("UI/Prefab/ActUpdate/ActUpdateComPanel");
        Assert.Equal("更新公告 开服活动 合服活动 回馈活动", Buttons());

        // btnTmplet[3] is the fourth tab in the list above; its post shows the activity-period
        // time text.
        LoginScene.Click("btnGrid/btnTmplet[3]");
        Assert.Equal("坐骑翅膀回馈", Play.Text("nHostTitle"));
        Assert.Equal("活动时间：活动期间", Play.Text("nItem/nTimeText"));

        LoginScene.Click("nCloseBt");
        // Closing with no role history opens nothing else; after a level-30 role is added to the
        // server history, closing opens DailyActivityPanel.
        Assert.Null(UIManager.instance.getPanel("UI/Prefab/ActUpdate/ActUpdateComPanel"));
        Assert.Null(UIManager.instance.getPanel("UI/Prefab/DailyActivity/DailyActivityPanel"));
        RoleSnapshot role = new RoleSnapshot();
        role.level = 30;
        SettingManager.instance.accountData.serverHistoryList.Add(role);
        PlayerManager.instance.playerServerInfo = new ServerInfo();
        Show("UI/Prefab/ActUpdate/ActUpdateComPanel");
        LoginScene.Click("nCloseBt");
        Assert.NotNull(UIManager.instance.getPanel("UI/Prefab/DailyActivity/DailyActivityPanel"));
    }
}
