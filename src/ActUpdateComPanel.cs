/*
 * Builds a tabbed post panel with one button for each entry in the activity post label table, and
 * shows the chosen entry in the post view. _FirstInit clones the button template once per table
 * row, sets each clone's click to RefreshContent, and then calls Refresh. Refresh also runs on
 * every enable: it selects the first tab, shows or hides tabs through HideAct, and fills the post
 * view with the first entry. btnList and _actcfg.data share their indices, so button i always
 * shows data[i]. Closing the panel reopens the daily activity panel only when that function is
 * open for the player.
 */
using UnityEngine;
using System.Collections.Generic;
using ZALMERIOEngine.GameFramework.BaseClass;



public class ActUpdateComPanel:Panel {
	public UIButton nCloseBt;
	public GameObject btnTmplet;
	public UIGrid btnGrid;
	public ActUpdatePostView nPostView;

    /// <summary>
    /// Set once in _FirstInit. Its data list lines up index for index with btnList.
    /// </summary>
    Config.ActivityPostLabelConfigTbl _actcfg;

	/// <summary>
	/// Filled only in _FirstInit, so it stays empty until the panel's first init. Refresh skips all
	/// its work while the list is empty.
	/// </summary>
	List<UIButton> btnList = new List<UIButton>();

	void ClickCloseBt( GameObject go){
		ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
		// The panel is closed first. The daily activity panel is shown afterwards, and only when
		// the player has that function open.
		if(ManagerTemplate<PlayerManager>.instance.isOpenUI(FunctionOpenTemplate.Function.DAILYACTIVITY)){
			ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/DailyActivity/DailyActivityPanel",true,"0");
		}
	}

    protected override void _FirstInit()
    {
        // A null table or an empty data list creates no buttons. Refresh and HideAct then do
        // nothing, because btnList stays empty.
        _actcfg = ManagerTemplate<ActivityManager>.instance._actposttpl;
        if(_actcfg != null && _actcfg.data.Count>0)
        {
            for (int i = 0; i < _actcfg.data.Count; i++)
            {
                GameObject gb = NGUITools.AddChild(btnGrid.gameObject, btnTmplet);
                gb.GetComponent<UIButton>().SetButtonLabel(_actcfg.data[i].postTitle, true);
                btnList.Add(gb.GetComponent<UIButton>());
                // Every tab shares one handler, which finds the clicked button's position in
                // btnList to choose its data row.
                Pool.GetComponent<UIEventListener>(gb).onClick = RefreshContent;
            }
        }
        // The template sits under the grid. Cloning goes on while it is still active, and it is
        // hidden only once all buttons exist.
        btnTmplet.SetActive(false);
        btnGrid.Reposition();
        // Shows the first entry right away. OnEnable can fire before _FirstInit, when btnList is
        // still empty and Refresh does nothing.
        Refresh();
        Pool.GetComponent<UIEventListener>(nCloseBt).onClick = ClickCloseBt;
    }

    void RefreshContent( GameObject go){
		// Matches by GameObject. A click from any object that is not one of the tab buttons gives
		// -1 and is ignored.
		int index = btnList.FindIndex(e=> e.gameObject == go);
        if (index != -1)
        {
            nPostView.SetInfo(_actcfg.data[index]);
        }
    }

	void OnEnable(){
		Refresh ();
	}



	void Refresh(){
		if(btnList.Count>0){
			// Turns on the first tab's toggle so the highlighted tab matches the content shown by
			// the RefreshContent call below.
			btnList[0].GetComponent<UIToggle>().value = true;
            HideAct();
			RefreshContent(btnList[0].gameObject);
			// Lays the grid out again after HideAct has changed which tabs are active.
			btnGrid.Reposition();
        }
    }

    /// <summary>
    /// Rows whose postFunctionId is 9999 are always shown. The ids 58, 78 and 76 each switch their
    /// tab by one check: isOpenServiceAct, isCombineAct or isFeedbackAct. For any other id the tab
    /// keeps its current active state. Relies on btnList having one button per data row.
    /// </summary>
    void HideAct()
    {
        for (int i = 0; i < _actcfg.data.Count; i++)
        {
            if (_actcfg.data[i].postFunctionId != 9999)
            {
                if( _actcfg.data[i].postFunctionId == 58)
				{
					if(isOpenServiceAct()){
						btnList[i].gameObject.SetActive(true);
					}else{
						btnList[i].gameObject.SetActive(false);
					}
				}
                else if (_actcfg.data[i].postFunctionId == 78)
                {
                    if (isCombineAct())
                    {
                        btnList[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        btnList[i].gameObject.SetActive(false);
                    }
                }
				else if (_actcfg.data[i].postFunctionId == 76)
				{
					if (isFeedbackAct())
					{
						btnList[i].gameObject.SetActive(true);
					}
					else
					{
						btnList[i].gameObject.SetActive(false);
					}
				}
            }
            else
            {
                btnList[i].gameObject.SetActive(true);
            }
        }
    }

	bool isOpenServiceAct(){
		bool flag = false;
		// Returns true as soon as any one of the six responses held by NewActivityManager is
		// non-null. It is false only when all six are null.
		if(ManagerTemplate<NewActivityManager>.instance.openserviceResp == null 
		   && ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp(4) == null
		   && ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp(6) == null
			&& ManagerTemplate<NewActivityManager>.instance.nGuildPkInfoResp == null
		   && ManagerTemplate<NewActivityManager>.instance.nTeamworkActResp == null
		   && ManagerTemplate<NewActivityManager>.instance.nGuildPowerActResp == null)
		{
			flag = false;
		}else{
			flag = true;
		}
		return flag;
	}

    bool isCombineAct() {
        bool flag = false;
        // True when the merge response exists with state 1, or when a time-activity response for
        // id 1001 exists. Otherwise false.
        if(ManagerTemplate<NewActivityManager>.instance.nMergeExpResp != null && ManagerTemplate<NewActivityManager>.instance.nMergeExpResp.state == 1){
            return true;
        }
        if (ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp(1001) != null)
        {
            return true;
        }
        return flag;
    }
    bool isFeedbackAct() {
        NetProtocol.WingActInfoResp wingresp = ManagerTemplate<MountManager>.instance.nWingActResp;
        bool flag1 = false;
        if (wingresp != null)
        {
            foreach (NetProtocol.MountActivityInfo tm in wingresp.activity_infos)
            {
                // Each response list counts as active when any one entry has a_state 2 or 3. The
                // loop stops at the first such entry.
                if (tm.a_state == 2 || tm.a_state == 3)
                {
                    flag1 = true;
                    break;
                }
            }
        }

        NetProtocol.MountActivityInfoResp mountresp = ManagerTemplate<MountManager>.instance.nMountActResp;
        bool flag2 = false;
        if (mountresp != null)
        {
            foreach (NetProtocol.MountActivityInfo tm in mountresp.activity_infos)
            {
                if (tm.a_state == 2 || tm.a_state == 3)
                {
                    flag2 = true;
                    break;
                }
            }
        }

        NetProtocol.GemstoneActivityInfoResp stoneresp = ManagerTemplate<MountManager>.instance.nStoneActResp;
        bool flag3 = false;
        if (stoneresp != null)
        {
            foreach (NetProtocol.MountActivityInfo tm in stoneresp.activity_infos)
            {
                if (tm.a_state == 2 || tm.a_state == 3)
                {
                    flag3 = true;
                    break;
                }
            }
        }

        NetProtocol.KillBossActivityInfoResp mKillBossInfoResp = ManagerTemplate<NewActivityManager>.instance.mKillBossInfoResp;
        bool flag4 = false;
        if (mKillBossInfoResp != null)
        {
            foreach (NetProtocol.MountActivityInfo tm in mKillBossInfoResp.activity_infos)
            {
                if (tm.a_state == 2 || tm.a_state == 3)
                {
                    flag4 = true;
                    break;
                }
            }
        }

        NetProtocol.KillSpecialBossActivityInfoResp mKillSpecialBossInfoResp = ManagerTemplate<ActivityManager>.instance.nKillSpecialBossInfoResp;
        bool flag5 = false;
        if (mKillSpecialBossInfoResp != null)
        {
            // This response has one status, not a list, and it uses the same 2-or-3 test as the
            // lists above.
            if(mKillSpecialBossInfoResp.status == 2 || mKillSpecialBossInfoResp.status == 3){
                flag5 = true;
            }
        }

        // The tab is shown when any one of the five sources is active. Null responses count as
        // inactive.
        return flag1 || flag2 || flag3 || flag4 || flag5;
    }

}
