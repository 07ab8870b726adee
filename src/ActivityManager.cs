/*
 * Loads three JSON activity tables from Resources/Config when the singleton is created, and keeps
 * the latest seven-day, online-reward and boss replies from the socket. The constructor's
 * listeners are keyed on SocketManager.instance. Two of them re-dispatch with this manager as the
 * target, so views listen on the manager rather than the socket. GetCurActivityServerInfo combines
 * the player server's open time with the current time to pick today's seven-day entry.
 */
using System.Collections.Generic;
using NetProtocol;
using UnityEngine;
using ZALMERIOEngine.Managers;

/// <summary>
/// The activity tables from Resources/Config and the activity replies the panels read.
/// </summary>
public class ActivityManager : ManagerTemplate<ActivityManager>
{
    /// <summary>
    /// Field initialisers run before the constructor, so the tables load before any listener is
    /// added. A missing asset makes the cast yield null and .text throw.
    /// </summary>
    public Config.ActivityPostLabelConfigTbl _actposttpl = Load<Config.ActivityPostLabelConfigTbl>("ActivityPostLabelConfig");
    List<Config.PostContentIdConfig> postContents = Load<Config.Tbl<Config.PostContentIdConfig>>("PostContentIdConfig").data;
    List<Config.Activitycfg> activitycfgs = Load<Config.Tbl<Config.Activitycfg>>("Activitycfg").data;

    public List<ActiveOpenServerInfo> ActivityServerInfoList = new List<ActiveOpenServerInfo>();
    public OnlineActivityRewardResp onlineRewardResp;
    public KillSpecialBossActivityInfoResp nKillSpecialBossInfoResp;

    public ActivityManager()
    {
        EventManager.instance.AddEventListener(SocketManager.instance, "SevenActivityServerDataResp", args =>
        {
            // Each reply replaces the whole list rather than merging into it.
            ActivityServerInfoList = ((SevenActivityServerDataResp)args[0]).infos;
            EventManager.instance.DispatchEvent(this, "ACTIVITY_SEVEN_DAYS_SERVER_INFO_UPDATE");
        });
        EventManager.instance.AddEventListener(SocketManager.instance, "OnlineActivityRewardResp", args =>
        {
            onlineRewardResp = (OnlineActivityRewardResp)args[0];
            EventManager.instance.DispatchEvent(this, "ACTIVITY_ONLINE_REWARD_UPDATE");
        });
        // No event follows this reply, so readers see the new value only by reading the field.
        EventManager.instance.AddEventListener(SocketManager.instance, "KillSpecialBossActivityInfoResp", args => nKillSpecialBossInfoResp = (KillSpecialBossActivityInfoResp)args[0]);
    }

    public static T Load<T>(string table)
    {
        return JsonUtility.FromJson<T>(((TextAsset)Resources.Load("Config/" + table)).text);
    }

    public Config.PostContentIdConfig GetDetilContentByID(int id)
    {
        // Find returns null when no row has the id.
        return postContents.Find(e => e.id == id);
    }

    public Config.Activitycfg GetActivityDataByDay(int day)
    {
        return activitycfgs.Find(e => e.day == day);
    }

    public void ReqSevenActivityServerData()
    {
        SocketManager.instance.Send(new SevenActivityServerDataReq());
    }

    /// <summary>
    /// Today's entry, counted from the open day of the player's server (its first day is 1).
    /// </summary>
    public ActiveOpenServerInfo GetCurActivityServerInfo()
    {
        System.DateTime open = TimeManager.GetTime(ManagerTemplate<PlayerManager>.instance.playerServerInfo.open_time.ToString());
        // Only dates are compared. Opened yesterday at 23:00 and now 01:00 gives 1 day, plus 1, so
        // day 2.
        int day = (ManagerTemplate<TimeManager>.instance.CurrentTime().Date - open.Date).Days + 1;
        // Picks the entry whose type equals the day number; null when none does.
        return ActivityServerInfoList.Find(e => e.type == day);
    }
}
