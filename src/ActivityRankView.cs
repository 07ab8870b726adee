/*
 * Shows a rank reply with each rank_list entry on its own line of one label.
 */
using NetProtocol;
using UnityEngine;

public class ActivityRankView : MonoBehaviour
{
    public UILabel txtRank;

    public void UpdateRankView(ActiveGetRankDataResp rankdata)
    {
        txtRank.text = string.Join("\n", rankdata.rank_list);
    }
}
