/*
 * MonoBehaviour for the account login screen that holds references to its title, input fields and
 * child pages. Start adapts the UI to the screen aspect and stops music, and Init hides the local
 * login, account and notice pages when they are assigned. OnEnable rewinds every TweenPosition
 * under the title so its intro animation replays, and OnDisable hides the title and parks it at
 * (0, 120, 0). Clear nulls the references and stops music.
 */
using UnityEngine;

public class AccountLoginView : MonoBehaviour
{
    public GameObject GameTitle;

    //账号密码登陆
    public UIInput AccountName;
    public UIInput AccountPass;

    private int btType = 0;

    public AccountView accountView;

    public PageLocalLogin pageLocalLogin;
    public PageCheckUpdate pageCheckUpdate;
    public PageNotice pagePlatformNotice;

    private string ACCOUNTNAME = "ACCOUNTNAME";
    private string SERVENAMEEX = "SERVENAMEEX";
    private string PORT = "PORT";
    private string KEEPPASS = "KEEPPASS";
    private string SERVERPASS = "SERVERPASS";

    public void Clear()
    {
        GameTitle = null;

        AccountName = null;
        AccountPass = null;

        accountView = null;

        pageLocalLogin = null;
        pageCheckUpdate = null;
        pagePlatformNotice = null;

        MusicManager.instance.ClearMusic();
    }

    void Start()
    {
        AspectUtility.AdaptiveUI();

        MusicManager.instance.ClearMusic();
    }

    /// <summary>
    /// 初始化页面
    /// </summary>
    public void Init()
    {
        if (pageLocalLogin != null)
        {
            pageLocalLogin.gameObject.SetActive(false);
        }

        if (accountView != null)
        {
            this.accountView.gameObject.SetActive(false);
        }

        if (pagePlatformNotice != null)
        {
            this.pagePlatformNotice.gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        TweenPosition[] components = GameTitle.GetComponentsInChildren<TweenPosition>();

        foreach (TweenPosition item in components)
        {
            item.ResetToBeginning();
        }
    }

    void OnDisable()
    {
        if (GameTitle != null)
        {
            GameTitle.SetActive(false);
            GameTitle.transform.localPosition = new Vector3(0, 120, 0);
        }
    }

    /// <summary>
    /// Accepts 4 to 12 characters, each an ASCII letter, a digit (1-9 plus the separate '0' check)
    /// or one of @ _ -; for example "ab_12" passes and "ab 12" fails on the space.
    /// </summary>
    private bool isMatchRule(string name)
    {
        if (name.Length < 4 || name.Length > 12)
        {
            return false;
        }
        for (int i = 0; i < name.Length; i++)
        {
            char item = name[i];

            if (item >= '1' && item <= '9')
                continue;

            if (item >= 'a' && item <= 'z')
                continue;

            if (item >= 'A' && item <= 'Z')
                continue;

            if (item == '@')
                continue;

            if (item == '_')
                continue;

            if (item == '-')
                continue;

            if (item == '0')
                continue;

            return false;
        }
        return true;
    }
}
