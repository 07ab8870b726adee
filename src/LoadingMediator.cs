/*
 * Shows the LoadingView for start and update notifications and hides it on end. Any body is passed
 * to the view as LoadingData.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class LoadingMediator : Mediator
{
    public static string NAME = "LoadingMediator";

    public LoadingMediator(LoadingView view) : base(NAME, view)
    {
    }

    LoadingView View
    {
        get { return (LoadingView)ViewComponent; }
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string> { "LOADING_START_LOAD", "LOADING_UPDATE_LOAD_STATIC", "LOADING_END_LOAD" };
    }

    public override void HandleNotification(INotification notification)
    {
        // Visibility is set before Show, so an end notification that has a body still fills the
        // hidden view.
        View.gameObject.SetActive(notification.Name != "LOADING_END_LOAD");
        if (notification.Body != null)
        {
            View.Show((LoadingData)notification.Body);
        }
    }
}
