/*
 * Fills one new-server row with open time, underlined name and a day label; clicking the name
 * sends the show-server-list notification.
 */
using System;
using ZALMERIOEngine.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

class NewServerItem : MonoBehaviour
{
    public UILabel LabOpenServerTime;
    public UILabel LabServerName;
    public UILabel LabToDay;

    ServerInfo _info;

    public void setServerInfo(ServerInfo info)
    {
        _info = info;
        DateTime openTime = TimeManager.GetTime(info.open_time.ToString());
        DateTime now = ManagerTemplate<TimeManager>.instance.CurrentTime();
        // Whole calendar days from today to the open date; e.g. opening tomorrow gives 1, today 0,
        // yesterday -1.
        int day = (openTime.Date - now.Date).Days;

        LabOpenServerTime.text = openTime.ToString("MM/dd HH:mm");
        LabServerName.text = "[u]" + info.server_name;

        // Only status 5 servers opening today or later get a per-day key such as
        // NEWSERVERITEM_DAY_1; all others share the f1 key.
        if (info.status == 5 && day > -1) //5内测
        {
            LabToDay.text = OTManager.instance.GetOT("NEWSERVERITEM_DAY_" + day);
        }
        else
        {
            LabToDay.text = OTManager.instance.GetOT("NEWSERVERITEM_DAY_f1");
        }
    }

    public void OnServerNameClick()
    {
        Facade.Instance.SendNotification("ACCOUNTLOGIN_SHOW_SERVER_LIST");
    }
}
