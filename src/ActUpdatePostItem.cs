/*
 * Fills one post entry's title, time and body labels, and moves the separator just below the drawn
 * body text. Through gap it returns the vertical step that ActUpdatePostView adds before placing
 * the next entry.
 */
using UnityEngine;

public class ActUpdatePostItem : MonoBehaviour {
	public UILabel nTitleText;
	public UILabel nContentText;
	public UILabel nTimeText;
	public GameObject nSpobj;

	public void SetInfo( Config.PostContentIdConfig cfg,out float gap)
	{
        nTitleText.text = cfg.contentTitle;
        nTimeText.text = string.Empty;
        // A contentTime of "0" leaves the time label empty. Any other value gets the fixed prefix.
        if (cfg.contentTime != "0") {
		     nTimeText.text = "活动时间：" + cfg.contentTime;
        }
		nContentText.text = string.Empty;
		for (int i = 0; i < cfg.detilContent.Count; i++)
		{
			// Every detail line ends with a newline, the last one included.
			nContentText.text += cfg.detilContent[i]+"\n";
		}
		Vector3 pos = nSpobj.transform.localPosition;
		// Places the separator 15 units past the y edge of the content label's drawingDimensions,
		// taken in the content label's local offset.
		pos.y = nContentText.gameObject.transform.localPosition.y + nContentText.drawingDimensions.y + 15;
		nSpobj.transform.localPosition = pos;
		// gap is the title's drawingDimensions.y minus the content's, plus 100. With a title y of
		// -20 and a content y of -180, gap is 260.
		gap = nTitleText.drawingDimensions.y - nContentText.drawingDimensions.y + 100;
	}
}
