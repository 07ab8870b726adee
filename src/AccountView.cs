using UnityEngine;
using NetProtocol;

/// <summary>
/// Switches the account panel between the enter-game page with its new-server strip and a server
/// list page that is built on first use. Start labels the version from GameConfig.
/// </summary>
public class AccountView : MonoBehaviour {

    public ClonePrefab serverListClon;
    public EnterGameView enterGameView;
    ServerListSelectView serverListView;
    public NewServerShow newServerShowView;
    public UILabel txtVersion;

	// Use this for initialization
	void Start () {
        txtVersion.text = "version:" + GameConfig.GameVersion;
	}

    /// <summary>
    /// 显示进行游戏页面
    /// </summary>
    /// <param name="info">更新传入的服务器信息</param>
    public void showEnterGameView(ServerInfo info = null)
    {
        if (info != null)
        {
            enterGameView.UpdatePlaceBegin(info);
        }

        this.enterGameView.gameObject.SetActive(true);
        this.newServerShowView.gameObject.SetActive(true);
        if (serverListView != null)
        {
            serverListView.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示服务器列表页面
    /// </summary>
    public void showServerList()
    {
        // The list view comes from the clone prefab's instance and is initialised only once; later
        // calls just show it.
        if (serverListView == null)
        {
            serverListView = (ServerListSelectView)serverListClon.instance;
            serverListView.initView();
        }

        this.serverListView.gameObject.SetActive(true);
        this.enterGameView.gameObject.SetActive(false);
        this.newServerShowView.gameObject.SetActive(false);
    }

    /// <summary>
    /// 向更新服务器列表界面
    /// </summary>
    public void UpdateServerListPage()
    {
        // Needs showServerList to have run first, since serverListView stays null until then.
        serverListView.UpdatePageData();
    }
}
