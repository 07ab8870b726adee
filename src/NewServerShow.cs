/*
 * On start shows the platform notice and adds one NewServerItem row per server from
 * GetStayOpenServerList under the grid, skipping null entries. It then repositions the grid once
 * all rows exist. The notice panel's depth is forced to 110.
 */
using System.Collections.Generic;
using NetProtocol;
using UnityEngine;

public class NewServerShow : MonoBehaviour
{
    public UIGrid newServerList;
    public UILabel LabNotice;
    public GameObject newServerItem;

    void Start()
    {
        LabNotice.text = ServerInfoManager.instance.platformnotice;
        initNewServerList();

        LabNotice.transform.parent.gameObject.GetComponent<UIPanel>().depth = 110;
    }

    void initNewServerList()
    {
        List<ServerInfo> serverList = ServerInfoManager.instance.GetStayOpenServerList();

        serverList.ForEach(e =>
        {
            createNewServerItem(e);
        });

        newServerList.Reposition();
    }

    void createNewServerItem(ServerInfo info)
    {
        if (info == null)
        {
            return;
        }
        GameObject numObj = NGUITools.AddChild(newServerList.gameObject, newServerItem);
        NewServerItem script = numObj.GetComponent<NewServerItem>();
        script.setServerInfo(info);
    }
}
