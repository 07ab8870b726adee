/*
 * Shows one line per entry: the ActivityType name, then both bools as True or False, separated by
 * spaces.
 */
using System;
using System.Collections.Generic;
using ZALMERIOEngine.GameFramework.BaseClass;

public class OpenServiceComPanel : Panel
{
    public UILabel txtList;

    public void UpdatePanel(List<Tuple<NewActivityManager.ActivityType, bool, bool>> list)
    {
        txtList.text = string.Join("\n", list.ConvertAll(e => e.Item1 + " " + e.Item2 + " " + e.Item3));
    }
}
