/*
 * Closes the notice page. The platform notice's close button also sends the ShowSelectServer event
 * to the state machine with the argument 1f. Either button may be left unassigned; Start then
 * skips its listener.
 */
using UnityEngine;
using ZALMERIOEngine.GameFramework.BaseClass;

public class PageNotice : MonoBehaviour
{
    public UIButton btnClose;
    public UIButton btnClosePlatformNotice;
    public UIPlayTween twNotice;
    public UILabel txtNotice;

    void Start()
    {
        if(btnClose != null)
        {
            Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickbtnClose;
        }
        if (btnClosePlatformNotice != null)
        {
            Pool.GetComponent<UIEventListener>(btnClosePlatformNotice).onClick = OnClickbtnClosePlatformNotice;
        }
    }

    void OnClickbtnClose(GameObject go)
    {
        gameObject.SetActive(false);
    }
    void OnClickbtnClosePlatformNotice(GameObject go)
    {
        gameObject.SetActive(false);
        // The page is hidden first, and then the state machine is told to move on to server
        // selection.
        StateMachine.Instance.Event("ShowSelectServer", 1f);
    }
}
