using System.Collections.Generic;
using NetProtocol;
using UnityEngine;

/// <summary>
/// The seven days page: the day's activity, a tab a day, the status of each day and the rank view.
/// </summary>
public class SevenDaysPage : MonoBehaviour
{
    public UILabel txtTitle;
    public UILabel txtStatus;
    public UIButton[] btnActivityTitleList;
    public ActivityRankView activityrank;

    public void UpdateSevenDaysPage(Config.Activitycfg cfg, ActiveOpenServerInfo info)
    {
        txtTitle.text = cfg.name;
    }

    public void UpdateActivityStatus(List<ActiveOpenServerInfo> list)
    {
        txtStatus.text = string.Join(" ", list.ConvertAll(e => e.type + ":" + e.status));
    }
}
