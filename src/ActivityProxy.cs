/*
 * As a PureMVC proxy, it wraps each activity request in its protocol message and sends it through
 * SocketManager. The constructor registers one socket listener that forwards each rank reply as a
 * notification with the reply as its body, so every proxy instance created adds another forward.
 */
using System;
using NetProtocol;
using PureMVC.Patterns;
using ZALMERIOEngine.Managers;

/// <summary>
/// Sends the activity requests to the server; a rank reply goes on as "ACTIVITY_UPDATE_RANK_VIEW".
/// </summary>
public class ActivityProxy : Proxy
{
    public static string NAME = "ActivityProxy";

    public ActivityProxy() : base(NAME)
    {
        EventManager.instance.AddEventListener(SocketManager.instance, "ActiveGetRankDataResp", args => Facade.SendNotification("ACTIVITY_UPDATE_RANK_VIEW", args[0]));
    }

    public void reqActivityRank(object type)
    {
        ActiveGetRankDataReq req = new ActiveGetRankDataReq();
        // Convert.ToInt32 accepts a boxed number or a numeric string and throws for other text.
        req.type = Convert.ToInt32(type);
        SocketManager.instance.Send(req);
    }

    public void reqOnlineActivityReward()
    {
        SocketManager.instance.Send(new OnlineActivityRewardReq());
    }

    public void reqWifiActivityReward()
    {
        SocketManager.instance.Send(new WifiActivityRewardReq());
    }

    public void reqNewReward(ExchangeActivityRewardReq req)
    {
        SocketManager.instance.Send(req);
    }

    public void reqGrowUpGiftGetReward(byte type)
    {
        GrowUpGiftRewardReq req = new GrowUpGiftRewardReq();
        req.type = type;
        SocketManager.instance.Send(req);
    }

    public void reqAccumulativeActivityReward(ExchangeAccumulationRewardReq req)
    {
        SocketManager.instance.Send(req);
    }

    public void reqNewAccumulativeActivityReward(AcumulativeConsumeRewardReq req)
    {
        SocketManager.instance.Send(req);
    }
}
