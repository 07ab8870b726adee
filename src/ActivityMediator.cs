/*
 * Connects activity notifications and ActivityManager events to whichever activity panels are
 * currently open. The three view properties ask UIManager for a panel by prefab path on every
 * access and return null when that panel is not open, so each handler checks for null before
 * touching UI. OnRegister adds the listeners for the two ActivityManager events and OnRemove
 * removes the same two. The seven-day page is redrawn from ActivityManager data when its
 * server-info event fires. The new-activity red point is updated even when its panel is closed.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using ZALMERIOEngine.Managers;
using ZALMERIOEngine.EventListener;


public class ActivityMediator : Mediator
{
    private ActivityScene _scene;
    public static string NAME = "ActivityMediator";
    ActivityView _UI
    {
        // Looked up again on every access, never cached, so a panel closed and reopened is still
        // found.
        get { return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Activity/ActivityPanel") as ActivityView; }
    }
	OnlineActivityView _OnlineUI
	{
		get { return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Activity/OnlineActivityPanel") as OnlineActivityView; }
	}
	OpenServiceComPanel _NewActivityView
	{
		get { return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/ExcitingAct/OpenServiceComPanel") as OpenServiceComPanel; }
	}
    public ActivityMediator(object data) : base(NAME)
    {

    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("ACTIVITY_REF_PANEL");
        list.Add("ACTIVITY_JUMP_LIMITED_SALES");
        list.Add("ACTIVITY_UPDATE_RANK_VIEW");
        list.Add("ACTIVITY_GET_ONLINE_REWARD_SUCCESS");
		list.Add("ACTIVITY_UPDATE_NEW_ACTIVITY_PANEL");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "ACTIVITY_REF_PANEL":
                // Only requests the seven-day data here. The page is redrawn later, in
                // _OnSevenDaysServerInfoUpdate, when ActivityManager raises its update event.
                ManagerTemplate<ActivityManager>.instance.ReqSevenActivityServerData();
                break;
            case "ACTIVITY_JUMP_LIMITED_SALES":
                OnJumpLimitedSales();
                break;
            case "ACTIVITY_UPDATE_RANK_VIEW":
                OnActivityUpdateRankView((ActiveGetRankDataResp)notification.Body);
                break;
            case "ACTIVITY_GET_ONLINE_REWARD_SUCCESS":
                OnGetOnlineRewardSuccess();
                break;
			case "ACTIVITY_UPDATE_NEW_ACTIVITY_PANEL":
				// Body must be exactly a List of these tuples. Any other type throws on the cast.
				OnUpdateNewActivity((List<Tuple<NewActivityManager.ActivityType,bool,bool>>)notification.Body);
					break;
           
        }
        
    }
	private void OnUpdateNewActivity(List<Tuple<NewActivityManager.ActivityType,bool,bool>> list){
		bool top = false;
		list.ForEach(e=>{
			// The red point is lit when any tuple has both Item2 and Item3 true. For example,
			// (true,false) and (true,true) light it, while (true,false) and (false,true) do not.
			top = top ||(e.Item2 && e.Item3);
		});
		int show = 0;
		if(top){show = 1;}
		// The red point is set before the view check, so it still changes while the panel is
		// closed.
		ManagerTemplate<RedPointManager>.instance.updateFuncUnitNode(FunctionOpenTemplate.Function.NEWACTIVITY, show);
		if(_NewActivityView == null){
			return;
		}
		_NewActivityView.UpdatePanel(list);
	}
	
    private void OnRefPanel()
    {
        if (_UI != null)
        {
            _UI.sevenDaysPage.gameObject.SetActive(true);
            _UI.timeSalesPage.gameObject.SetActive(false);
            ActiveOpenServerInfo actOpenServerInfo = ManagerTemplate<ActivityManager>.instance.GetCurActivityServerInfo();
            // type is the current activity day. It picks the config and, less one, the title tab
            // to select, so type 1 selects tab 0.
            Config.Activitycfg cfg = ManagerTemplate<ActivityManager>.instance.GetActivityDataByDay(actOpenServerInfo.type);
            _UI.sevenDaysPage.UpdateSevenDaysPage(cfg, actOpenServerInfo);
            UIToggle toggle = _UI.sevenDaysPage.btnActivityTitleList[actOpenServerInfo.type - 1].gameObject.GetComponent<UIToggle>();
            toggle.value = true;
            // After the current day is drawn, the status of every day tab is refreshed from the
            // full server info list.
            _UI.sevenDaysPage.UpdateActivityStatus(ManagerTemplate<ActivityManager>.instance.ActivityServerInfoList);
        }
    }

    private void OnJumpLimitedSales()
    {
        if (_UI != null)
        {
            _UI.sevenDaysPage.gameObject.SetActive(false);
            _UI.timeSalesPage.gameObject.SetActive(true);
            _UI.timeSalesPage.UpdateTimeSalesPage();
        }
        
    }

    private void OnActivityUpdateRankView(ActiveGetRankDataResp rankdata)
    {
        if (_UI != null)
        {
            _UI.sevenDaysPage.activityrank.gameObject.SetActive(true);
            _UI.sevenDaysPage.activityrank.UpdateRankView(rankdata);
        }
        
    }
	
	private void OnGetOnlineRewardSuccess()
    {

    }
	

	public override void OnRegister()
    {
        // These listeners must stay paired with the removals in OnRemove, using the same target,
        // event name and handler.
        EventManager.instance.AddEventListener(ManagerTemplate<ActivityManager>.instance, "ACTIVITY_ONLINE_REWARD_UPDATE", _OnOnlineRewardUpdate);
        EventManager.instance.AddEventListener(ManagerTemplate<ActivityManager>.instance, "ACTIVITY_SEVEN_DAYS_SERVER_INFO_UPDATE", _OnSevenDaysServerInfoUpdate);
    }

    public override void OnRemove()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<ActivityManager>.instance, "ACTIVITY_ONLINE_REWARD_UPDATE", _OnOnlineRewardUpdate);
        EventManager.instance.RemoveEventListener(ManagerTemplate<ActivityManager>.instance, "ACTIVITY_SEVEN_DAYS_SERVER_INFO_UPDATE", _OnSevenDaysServerInfoUpdate);
    }
	
	private void _OnSevenDaysServerInfoUpdate(params object[] args)
    {
        if (_UI != null)
        {
            OnRefPanel();
        }
    }

    private void _OnOnlineRewardUpdate(params object[] args)
    {
        // Does nothing unless the online activity panel is open at that moment.
        if (_OnlineUI != null)
        {
			_OnlineUI.CheckOnlineRewardStatus();
        }
    }
}
