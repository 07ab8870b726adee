/*
 * Server selection screen. It shows recently used servers, page buttons of ten servers each, and
 * optional elite and test buttons. A page click draws the page from ServerInfoManager's cache when
 * that page's first server id is found there; otherwise it asks the server for the page.
 * UpdatePageData then draws the current page once the data has arrived. Server ids are built as
 * area id times 10000, plus page times 10, plus a slot from 1 to 10. currServerPage and
 * havePageData are shared by every click handler, and initPageList must run first because the
 * handlers deselect currServerPage.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using ZALMERIOEngine.GameFramework.BaseClass;

public class ServerListSelectView : UIViewBase
{
	public UIScrollView serverlistScrollView;

	public UIGrid lastServerList;
	public PoolViewItem serverList;
	public PoolViewItem pageBtnList;
    private ServerPageBtn currServerPage;

	public GameObject serverUnitPrefab;

    public UIScrollView pageBtnListScroll;
    public UIButton backBtn;

    /// <summary>
    /// False while the current page waits for a server reply, which lets UpdatePageData draw it
    /// later. The elite and test lists set it to true.
    /// </summary>
    private bool havePageData = false;

	// Use this for initialization
	void Start ()
	{
        Pool.GetComponent<UIEventListener>(backBtn).onClick = OnBackClick;
    }

    public void initView()
    {
        initLastServerList();
        initPageList();
    }

    public void initPageList() {
        pageBtnList.Init();


        // Each of the extra buttons is added only when its area id is zero or more and its list is
        // not empty.
        if(ManagerTemplate<ConfigManager>.instance.GetBestServerAreaID()>= 0)
        {
            InitBestServerList(); 
        }

        if (ManagerTemplate<ConfigManager>.instance.GetTestServerAreaID() >= 0)
        {
            InitTestServerList();
        }
        
        // Integer division of count - 1 gives the last page index; a count of 20 gives pages 0 to 1
        // and 25 gives pages 0 to 2.
        int allpages = (ServerInfoManager.instance.serverListResp.server_count - 1) / 10;
        int page_serv_num = 10;
        // Counts down from the highest page. That page is created first, and it becomes the
        // selected page that is loaded below. With a server_count of 0, (0 - 1) / 10 truncates to
        // 0, so one page-0 button is still made.
        for (int i = allpages; i >= 0; i--)
        {
            ServerPageBtn item = pageBtnList.Add<ServerPageBtn>();
            Pool.GetComponent<UIEventListener>(item).onClick = onPageBtnClick;
            item.page = i;
            // Page buttons sit 0 to allpages units down. The extra buttons use offsets of 1000 to
            // stay apart from them.
            item.transform.localPosition = (allpages - i) * Vector3.down;
            // Page i covers slots i*10+1 to (i+1)*10, so page 2 is labelled 21-30.
            item.label = "【" + (i * page_serv_num + 1) + "-" + ((i +1) * page_serv_num) + "】区";
            if (i == allpages)
            {
                currServerPage = item;
            }
        }
        currServerPage.selected = true;
        pageBtnList.Reposition(false);
        // Loads the newest page at once, using the same path as a user click.
        onPageBtnClick(currServerPage.gameObject);
    }

    private void InitTestServerList(){
        ServerInfo[] testServerList = ServerInfoManager.instance.testServerList;
        if (testServerList != null && testServerList.Length > 0)
        {
            ServerPageBtn item = pageBtnList.Add<ServerPageBtn>();
            Pool.GetComponent<UIEventListener>(item).onClick = onTestServerPageBtnClick;
            item.label = "【内测】区";
            item.transform.localPosition = 1000 * Vector3.down;
        }
    }

    private void InitBestServerList()
    {
        ServerInfo[] bestServerList = ServerInfoManager.instance.bestServerList;
        if (bestServerList != null && bestServerList.Length > 0)
        {
            ServerPageBtn item = pageBtnList.Add<ServerPageBtn>();
            Pool.GetComponent<UIEventListener>(item).onClick = onBestServerPageBtnClick;
            item.label = "【精英】区";
            item.transform.localPosition = 1000 * Vector3.up;
        }
    }

    private void onBestServerPageBtnClick(GameObject go)
    {
        serverPageBtnClick(ServerInfoManager.instance.bestServerList,go);
    }

    private void onTestServerPageBtnClick(GameObject go)
    {
        serverPageBtnClick(ServerInfoManager.instance.testServerList,go);
    }

    /// <summary>
    /// Draws a fixed list rather than a numbered page. Null entries are skipped, and each unit is
    /// named by its index in the list.
    /// </summary>
    private void serverPageBtnClick(ServerInfo[] serverInfoList , GameObject go){
        ServerPageBtn btn = go.GetComponent<ServerPageBtn>();
        currServerPage.selected = false;
        currServerPage = btn;
        currServerPage.selected = true;
        // Set before drawing so that a later UpdatePageData does not replace this list with a
        // numbered page.
        havePageData = true;
        serverList.Init();
        if (serverInfoList == null)
        {
            return;
        }
        for (int i = 0; i < serverInfoList.Length; i++)
        {
            ServerInfo serverinfo = serverInfoList[i];
            if (serverinfo != null)
            {
                ServerUnit su = serverList.Add<ServerUnit>();
                su.SetContent(serverinfo);
                
                su.name = i.ToString();
            }
        }
        serverList.Reposition(false);
    }

	public void initLastServerList()
	{
        // Only history entries whose server id is known to ServerInfoManager get a unit. Units are
        // added to lastServerList and are not cleared first.
        SettingManager.instance.accountData.serverHistoryList.ForEach((e) => {
            ServerInfo info = ServerInfoManager.instance.getServerInfoById(e.server_id);
            if (info != null)
            {
                GameObject su_go = NGUITools.AddChild(lastServerList.gameObject, serverUnitPrefab);
                ServerUnit su = su_go.GetComponent<ServerUnit>();
                su.SetContent(info);
                su.gameObject.SetActive(true);
            }
        });
        lastServerList.Reposition();
	}

    void onPageBtnClick(GameObject go)
    {
        serverList.Init();
        ServerPageBtn btn = go.GetComponent<ServerPageBtn>();
        currServerPage.selected = false;
        currServerPage = btn;
        currServerPage.selected = true;
        int page_serv_num = 10;
        // Checks the page's first server id. For area 3 and page 2 that is 30000 + 20 + 1 = 30021.
        havePageData = ServerInfoManager.instance.hasSerInfoPageBySerId(GetAreaStartID() + btn.page * page_serv_num + 1, btn.page);
        if (havePageData)
        {
            gotoPage(btn.page);
        }
        else {
            // Leaves the list empty until the reply arrives, when UpdatePageData draws the page.
            ServerInfoManager.instance.OnPageServerListReq(btn.page);        
        }
    }

    public void UpdatePageData()
    {
        // Does nothing once the current page has been drawn, so repeated calls leave the list
        // alone.
        if (!havePageData){
            havePageData = ServerInfoManager.instance.hasSerInfoPageBySerId(GetAreaStartID() + currServerPage.page * 10 + 1, currServerPage.page);
            if (havePageData)
            {
                gotoPage(currServerPage.page);
            }
        }
    }

    public int GetAreaStartID() {
        return ManagerTemplate<ConfigManager>.instance.GetServerAreaID() * 10000;
    }

    public void gotoPage(int page)
    {
        int page_serv_num = 10;
        int _start_serv_id = page_serv_num * page;
        serverList.Init();
        serverlistScrollView.ResetPosition();

        // Counts down so the page lists its highest id first. Page 0 in area 3 shows 30010 down to
        // 30001, and ids with no ServerInfo are skipped.
        for (int i = page_serv_num; i > 0; i--)
        {
            int serverId = GetAreaStartID() + i + _start_serv_id;
            ServerInfo sinfo = ServerInfoManager.instance.getServerInfoById(serverId);
            if (sinfo != null)
            {
                ServerUnit su = serverList.Add<ServerUnit>();
                su.SetContent(sinfo);      
            }
        }    
        serverList.Reposition(false);
    }

    public void ScrollUp()
    {
        // Moves the page-button list by a fixed step; ScrollDown uses the same step with the
        // opposite sign.
        pageBtnListScroll.Scroll(-1.58f);
    }

    public void ScrollDown()
    {
        pageBtnListScroll.Scroll(1.58f);
    }

    void OnBackClick(GameObject go)
    {
        // Sends the same notification name as ServerUnit does, but with no body.
        Facade.Instance.SendNotification("ACCOUNTLOGIN_SELECT_SERVER");
    }
}
