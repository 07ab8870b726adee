/*
 * Caches the latest reply of each new-style activity as SocketManager dispatches it, so views can
 * read it later. The listeners are added in the constructor, which ManagerTemplate runs when
 * instance is first read, and replies dispatched before that are lost. Each single-reply activity
 * has one field, and the next reply overwrites it. Timed activities are kept per id instead.
 */
using System.Collections.Generic;
using NetProtocol;
using ZALMERIOEngine.Managers;

/// <summary>
/// Keeps the replies of the new activities as they arrive.
/// </summary>
public class NewActivityManager : ManagerTemplate<NewActivityManager>
{
    /// <summary>
    /// OpenServiceComPanel prints these members by name, so renaming one changes the text shown.
    /// </summary>
    public enum ActivityType
    {
        OpenService,
        GuildPk,
        Teamwork,
        GuildPower,
        MergeExp,
        KillBoss
    }

    public OpenServiceActivityResp openserviceResp;
    public GuildPkInfoResp nGuildPkInfoResp;
    public TeamworkActivityResp nTeamworkActResp;
    public GuildPowerActivityResp nGuildPowerActResp;
    public MergeExpActivityResp nMergeExpResp;
    public KillBossActivityInfoResp mKillBossInfoResp;
    /// <summary>
    /// Keyed by TimeActivityResp.id, and a reply with an id already present replaces the earlier
    /// one.
    /// </summary>
    Dictionary<int, TimeActivityResp> timeActivities = new Dictionary<int, TimeActivityResp>();

    public NewActivityManager()
    {
        EventManager.instance.AddEventListener(SocketManager.instance, "OpenServiceActivityResp", args => openserviceResp = (OpenServiceActivityResp)args[0]);
        EventManager.instance.AddEventListener(SocketManager.instance, "GuildPkInfoResp", args => nGuildPkInfoResp = (GuildPkInfoResp)args[0]);
        EventManager.instance.AddEventListener(SocketManager.instance, "TeamworkActivityResp", args => nTeamworkActResp = (TeamworkActivityResp)args[0]);
        EventManager.instance.AddEventListener(SocketManager.instance, "GuildPowerActivityResp", args => nGuildPowerActResp = (GuildPowerActivityResp)args[0]);
        EventManager.instance.AddEventListener(SocketManager.instance, "MergeExpActivityResp", args => nMergeExpResp = (MergeExpActivityResp)args[0]);
        EventManager.instance.AddEventListener(SocketManager.instance, "KillBossActivityInfoResp", args => mKillBossInfoResp = (KillBossActivityInfoResp)args[0]);
        EventManager.instance.AddEventListener(SocketManager.instance, "TimeActivityResp", args => timeActivities[((TimeActivityResp)args[0]).id] = (TimeActivityResp)args[0]);
    }

    /// <summary>
    /// The reply of the timed activity with that id, or null.
    /// </summary>
    public TimeActivityResp GetAllTimeActivityResp(int id)
    {
        TimeActivityResp resp;
        // TryGetValue returns null for an id that has never been received. Using the indexer would
        // throw KeyNotFoundException instead.
        return timeActivities.TryGetValue(id, out resp) ? resp : null;
    }
}
