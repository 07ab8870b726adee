/*
 * Sends activity requests to ActivityProxy according to the notification's Type string. Each case
 * casts Body to the request object that the matching proxy method takes. A Type that is not listed
 * does nothing.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;

public class ActivityCommand : SimpleCommand
{
    public static string NAME = "ActivityCommand";

    enum ActivityGrowUpGiftType
    {
        UP_LEVEL = 1,
        ALL_STAR = 2
    }
    public override void Execute(INotification notification)
    {
        ActivityProxy proxy = Facade.RetrieveProxy(ActivityProxy.NAME) as ActivityProxy;
        // Switches on notification.Type, not Name, so senders must put these strings in the type
        // field.
        switch (notification.Type)
        {
            case "ACTIVITY_REQ_RANK_DATA":
                proxy.reqActivityRank(notification.Body);
                break;
            case "ACTIVITY_GET_ONLINE_REWARD":
                proxy.reqOnlineActivityReward();
                break;
            case "ACTIVITY_GET_WIFI_REWARD":
                proxy.reqWifiActivityReward();
                break;
            case "NEW_ACTIVITY_REQ_REWARD":
                proxy.reqNewReward((ExchangeActivityRewardReq)notification.Body);
                break;
			case "GROW_GIFT_GET_REWARD":
				// Body must be a boxed byte. Unboxing a boxed int as byte throws
				// InvalidCastException.
				proxy.reqGrowUpGiftGetReward((byte)notification.Body);
				break;
			case "GET_ACCUMULATION_REWARD":
				proxy.reqAccumulativeActivityReward((ExchangeAccumulationRewardReq)notification.Body);
                break;
            case "NEW_GET_ACCUMULATION_REWARD":
                proxy.reqNewAccumulativeActivityReward((AcumulativeConsumeRewardReq)notification.Body);
                break;
        }

    }
}
