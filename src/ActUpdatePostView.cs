/*
 * Shows the content items of one post tab in a scrolling list and reuses item objects between
 * calls. SetInfo first hides every pooled item. It then looks up each content id of the tab, uses
 * the item at that index or clones a new one from the template, and stacks the items downward
 * using the gap that each one returns. Finally it resets the scroll view to its start.
 */
using UnityEngine;
using System.Collections.Generic;
using ZALMERIOEngine.GameFramework.BaseClass;

public class ActUpdatePostView : MonoBehaviour {
	public GameObject nItem;
	public UIGrid nGrid;
	public UIScrollView nScroll;
	public UILabel nHostTitle;

	Config.ActivityPostLabelConfig cfginfo;

	/// <summary>
	/// Grows only; items are never destroyed. Extra items from a longer earlier tab stay hidden.
	/// </summary>
	List<ActUpdatePostItem> nItemList = new List<ActUpdatePostItem>();

	void Start(){
		// Hides the template so that only its clones are ever seen.
		nItem.SetActive(false);
	}

	public void SetInfo (Config.ActivityPostLabelConfig cfg) {
		foreach(ActUpdatePostItem it in nItemList)
		{
			it.gameObject.SetActive(false);
		}
		nHostTitle.text = cfg.postChildTitle;
		float posy = 0;
		for (int i = 0; i < cfg.postActId.Count; i++)
		{
            // Ids with no content config are skipped. No item is shown for them, and posy does not
            // grow.
            Config.PostContentIdConfig item = ManagerTemplate<ActivityManager>.instance.GetDetilContentByID(cfg.postActId[i]);
			if(item != null)
			{
				GameObject obj = null;
				ActUpdatePostItem itemobj = null;
				if(i >= nItemList.Count)
				{
					// Each clone takes the template's parent, scale and position, so item 0 stays
					// at the template's place.
					obj = Object.Instantiate(nItem) as GameObject;
					itemobj = obj.GetComponent<ActUpdatePostItem>();
					obj.transform.parent = nItem.transform.parent;
					obj.transform.localScale = nItem.transform.localScale;
					obj.transform.localPosition = nItem.transform.localPosition;
					nItemList.Add(itemobj);
				}
				else{
					obj = nItemList[i].gameObject;
					itemobj = nItemList[i];
				}
				obj.SetActive(true);
				if(i!= 0){
                    // Each later item is placed below item 0 by the sum of the gaps so far. With
                    // gaps of 120 and 80, item 1 sits at item 0's y minus 120 and item 2 at y
                    // minus 200.
                    Vector3 pos = nItemList[0].gameObject.transform.localPosition;
                    pos.y -= posy;
                    obj.transform.localPosition = pos;
				}
				float gap =0;
				itemobj.SetInfo(item,out gap);
				posy += gap;
			}
		}
		// Resets the scroll view after the list changes so it starts at the top of the new
		// content.
		nScroll.ResetPosition();
	}
}
