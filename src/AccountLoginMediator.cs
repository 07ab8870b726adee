/*
 * Turns six login notifications into changes on the AccountLoginView it was built with: each case
 * activates the page or sub-view the notification names, then hands it the notification body or
 * data from ServerInfoManager. AccountState, in this document, sends three of them (local login,
 * notice and server selection). A page is activated before it is filled, so its update code runs
 * on an object that is already active.
 */
using System.Collections.Generic;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Joins the login notifications to the AccountLoginView, its AccountView and its pages.
/// </summary>
public class AccountLoginMediator : Mediator
{
    public static string NAME = "AccountLoginMediator";

    public AccountLoginMediator(AccountLoginView view) : base(NAME, view)
    {
    }

    AccountLoginView View
    {
        // The cast relies on the constructor, which only accepts an AccountLoginView.
        get { return (AccountLoginView)ViewComponent; }
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string> { "ACCOUNTLOGIN_SHOW_LOCAL_LOGIN", "ACCOUNTLOGIN_SHOW_NOTICE", "ACCOUNTLOGIN_SELECT_SERVER",
            "ACCOUNTLOGIN_SHOW_SERVER_LIST", "ACCOUNTLOGIN_UPDATE_SERVER_PAGE", "ACCOUNTLOGIN_NEED_VERSION_UP" };
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "ACCOUNTLOGIN_SHOW_LOCAL_LOGIN":
                // The view is reset before the local login page is shown and refreshed.
                View.Init();
                View.pageLocalLogin.gameObject.SetActive(true);
                View.pageLocalLogin.UpdatePageLocalLogin();
                break;
            case "ACCOUNTLOGIN_SHOW_NOTICE":
                View.pagePlatformNotice.gameObject.SetActive(true);
                View.pagePlatformNotice.txtNotice.text = ServerInfoManager.instance.platformnotice;
                break;
            case "ACCOUNTLOGIN_SELECT_SERVER":
                View.accountView.gameObject.SetActive(true);
                // The as-cast yields null when the body is missing or of another type.
                // AccountState sends the ServerInfo it picked, which is null when the server list
                // is empty.
                View.accountView.showEnterGameView(notification.Body as ServerInfo);
                break;
            case "ACCOUNTLOGIN_SHOW_SERVER_LIST":
                View.accountView.showServerList();
                break;
            case "ACCOUNTLOGIN_UPDATE_SERVER_PAGE":
                View.accountView.UpdateServerListPage();
                break;
            case "ACCOUNTLOGIN_NEED_VERSION_UP":
                View.pageCheckUpdate.gameObject.SetActive(true);
                // This is a direct cast, so a body that is not a VersionUpdateParam throws
                // InvalidCastException, unlike the as-cast above.
                View.pageCheckUpdate.ShowUpdateInfo((VersionUpdateParam)notification.Body);
                break;
        }
    }
}
