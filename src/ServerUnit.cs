/*
 * One row in a server list. SetContent colours the row by server status and shows either the name
 * or the opening date. It shows the district only for test servers, and shows the TuiJian marker
 * when special_status is 1. Clicking the row sends ACCOUNTLOGIN_SELECT_SERVER with the stored
 * ServerInfo.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
public class ServerUnit : MonoBehaviour
{
    public GameObject TuiJian;

    public UIButton btnServerUnit;
    public UILabel txtServerID;
    public UILabel txtServerName;
    public UILabel txtServerStatus;
    private ServerInfo mServerInfo;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnServerUnit).onClick = OnClickbtnServerUnit;
    }

    void OnClickbtnServerUnit(GameObject go)
    {
        // Rows that have never had a ServerInfo set send nothing on click.
        if (mServerInfo != null)
        {
            Facade.Instance.SendNotification("ACCOUNTLOGIN_SELECT_SERVER", mServerInfo);
        }
    }

    public void SetContent(ServerInfo info)
    {
        // Passing the same ServerInfo object again changes nothing.
        if (mServerInfo != info)
        {
            mServerInfo = info;
            string color = "[ffffff]";
			// A null info counts as status 0, which keeps the default white colour tag. Status 2
			// and status 4 each get their own tag.
			switch(mServerInfo == null ? 0 : mServerInfo.status)
			{
				case 2:
					color = "[fcf582]"; 
					break;
				case 4:
					color = "[b7b6b4]";
					break;
			}

            
            if (mServerInfo != null)
            {
                if (txtServerID != null && ServerInfoManager.instance.IsInTestServerList(mServerInfo.server_id))
                {
                    // Shown only for ids in ServerInfoManager's test list, where the district
                    // number is formatted through the COMMON_DISTRIBUTION text.
                    txtServerID.text = color + ZALMERIOEngine.Managers.OTManager.instance.GetOT("COMMON_DISTRIBUTION", mServerInfo.district) + "[-]";
                    txtServerID.gameObject.SetActive(true);
                }
                else if (txtServerID != null) {
                    txtServerID.gameObject.SetActive(false);
                }

                if (txtServerName != null)
                {
                    // Status 5 shows the opening date instead of the server name.
                    if (mServerInfo.status == 5)
                    {
                        txtServerName.text = color + ManagerTemplate<TimeManager>.instance.GetDateMD(mServerInfo.open_time) + "[-]";
                    }
                    else
                    {
                        txtServerName.text = color + mServerInfo.server_name + "[-]";
                    }
                }
                if (txtServerStatus != null)
                {
                    // The status text is looked up by key, so status 3 reads the text stored under
                    // SERVER_STATUS_3.
                    string status_ot = "SERVER_STATUS_" + mServerInfo.status.ToString();
                    txtServerStatus.text = ZALMERIOEngine.Managers.OTManager.instance.GetOT(status_ot);
                }



                if (TuiJian != null)
                {
                    if (mServerInfo.special_status == 1){
                        TuiJian.SetActive(true);
                    }else{
                        TuiJian.SetActive(false);
                    }    
                }
            }
        } 
    }
}
