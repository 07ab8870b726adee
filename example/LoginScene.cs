using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using ZALMERIOEngine.GameFramework.BaseClass;

/// <summary>
/// Unity's part: builds the objects that the login scene and the prefabs hold, runs frames, clicks and
/// types as a player would, and reads what the screen shows.
/// </summary>
public static class LoginScene
{
    static GameObject prefabs;
    static GameObject ui;

    /// <summary>
    /// A child with the component, its fields filled as Fill does.
    /// </summary>
    public static T Make<T>(string name, GameObject parent, bool active = true) where T : Component
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return Fill(go.AddComponent<T>());
    }

    /// <summary>
    /// Each empty public field of an engine or NGUI type gets a child named after it.
    /// </summary>
    public static T Fill<T>(T component) where T : Component
    {
        foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            if (f.GetValue(component) != null || !(t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) && (t.Namespace == "UnityEngine" || t.Namespace == null && t.Name.StartsWith("UI")))) continue;
            GameObject child = new GameObject(f.Name);
            child.transform.parent = component.transform;
            f.SetValue(component, t == typeof(GameObject) ? (object)child : t == typeof(Transform) ? child.transform : child.AddComponent(t));
        }
        return component;
    }

    static T Prefab<T>(string path) where T : Component
    {
        T component = Make<T>(path.Split('/').Last(), prefabs);
        Resources.Add(path, component.gameObject);
        return component;
    }

    static void Click(Component owner, string name, MonoBehaviour target, string method)
    {
        ClickTo click = Make<ClickTo>(name, owner.gameObject);
        click.target = target;
        click.method = method;
    }

    /// <summary>
    /// The login scene with its views, and the prefabs that the code loads by path or clones.
    /// </summary>
    public static GameObject Build()
    {
        prefabs = new GameObject("prefabs");
        prefabs.SetActive(false);
        Prefab<ClosePanel>("UI/Prefab/ClosePanel/ClosePanel");
        Prefab<AlertPanel>("UI/Prefab/ClosePanel/AlertPanel");
        Prefab<Panel>("UI/Prefab/DailyActivity/DailyActivityPanel");
        ActivityView activity = Prefab<ActivityView>("UI/Prefab/Activity/ActivityPanel");
        activity.timeSalesPage = Make<TimeSalesPage>("timeSalesPage", activity.gameObject);
        activity.sevenDaysPage = Make<SevenDaysPage>("sevenDaysPage", activity.gameObject);
        activity.sevenDaysPage.activityrank = Make<ActivityRankView>("activityrank", activity.sevenDaysPage.gameObject, false);
        activity.sevenDaysPage.btnActivityTitleList = Enumerable.Range(1, 7).Select(i => Make<UIButton>("day" + i, activity.sevenDaysPage.gameObject)).ToArray();
        Array.ForEach(activity.sevenDaysPage.btnActivityTitleList, b => b.gameObject.AddComponent<UIToggle>());
        Prefab<OnlineActivityView>("UI/Prefab/Activity/OnlineActivityPanel");
        Prefab<OpenServiceComPanel>("UI/Prefab/ExcitingAct/OpenServiceComPanel");
        ActUpdateComPanel post = Prefab<ActUpdateComPanel>("UI/Prefab/ActUpdate/ActUpdateComPanel");
        post.btnTmplet.AddComponent<UIButton>();
        post.btnTmplet.AddComponent<UIToggle>();
        Make<UILabel>("label", post.btnTmplet);
        post.nPostView = Make<ActUpdatePostView>("nPostView", post.gameObject);
        Fill(post.nPostView.nItem.AddComponent<ActUpdatePostItem>());

        GameObject root = new GameObject("LoginScene");
        root.SetActive(false);
        AccountLoginScene scene = Make<AccountLoginScene>("LoginScene", root);
        ui = scene.uiLayer;
        Make<NoticeControl>("NoticeControl", root);
        Make<LoadingView>("LoadingView", scene.uiLayer);
        AccountLoginView login = Make<AccountLoginView>("AccountLoginView", scene.uiLayer);
        Make<TweenPosition>("tween", login.GameTitle);
        login.AccountName.gameObject.SetActive(false);
        login.AccountPass.gameObject.SetActive(false);
        login.pageLocalLogin = Make<PageLocalLogin>("pageLocalLogin", login.gameObject, false);
        login.pageCheckUpdate = Make<PageCheckUpdate>("pageCheckUpdate", login.gameObject, false);
        login.pageCheckUpdate.updateComponent.SetActive(false);
        login.pagePlatformNotice = Make<PageNotice>("pagePlatformNotice", login.gameObject, false);
        AccountView account = login.accountView = Make<AccountView>("accountView", login.gameObject, false);
        account.enterGameView = Make<EnterGameView>("enterGameView", account.gameObject);
        account.newServerShowView = Make<NewServerShow>("newServerShow", account.gameObject);
        account.newServerShowView.gameObject.AddComponent<UIPanel>();
        NewServerItem item = Make<NewServerItem>("NewServerItem", prefabs);
        Click(item.LabServerName, "click", item, "OnServerNameClick");
        account.newServerShowView.newServerItem = item.gameObject;

        ServerListSelectView list = Make<ServerListSelectView>("ServerListSelectView", prefabs);
        list.serverUnitPrefab = Make<ServerUnit>("ServerUnit", prefabs).gameObject;
        list.serverList = Make<PoolViewItem>("serverList", list.gameObject);
        list.serverList.item = list.serverUnitPrefab;
        list.pageBtnList = Make<PoolViewItem>("pageBtnList", list.gameObject);
        list.pageBtnList.item = Make<ServerPageBtn>("ServerPageBtn", prefabs).gameObject;
        Click(list, "btnScrollUp", list, "ScrollUp");
        Click(list, "btnScrollDown", list, "ScrollDown");
        account.serverListClon = Make<ClonePrefab>("serverListClon", account.gameObject);
        account.serverListClon.prefab = list.gameObject;
        root.SetActive(true);
        return root;
    }

    /// <summary>
    /// Adds Engine, as Unity does when the scene loads, and runs the first frames.
    /// </summary>
    public static void Start()
    {
        Build().AddComponent<Engine>();
        Frames(2);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Application.RunFrame(0.05f);
    }

    /// <summary>
    /// The active objects under the uiLayer by path, siblings top first; a name that shown siblings
    /// share gets its index, as in "serverList/ServerUnit[2]".
    /// </summary>
    static void Walk(GameObject go, string path, List<KeyValuePair<string, GameObject>> nodes)
    {
        nodes.Add(new KeyValuePair<string, GameObject>(path, go));
        List<GameObject> children = Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject).Where(c => c.activeSelf).OrderBy(c => -c.transform.localPosition.y).ToList();
        foreach (GameObject child in children)
        {
            List<GameObject> same = children.FindAll(c => c.name == child.name);
            string name = same.Count > 1 ? child.name + "[" + same.IndexOf(child) + "]" : child.name;
            Walk(child, path == "" ? name : path + "/" + name, nodes);
        }
    }

    static List<KeyValuePair<string, GameObject>> Nodes()
    {
        List<KeyValuePair<string, GameObject>> nodes = new List<KeyValuePair<string, GameObject>>();
        if (ui.activeInHierarchy) Walk(ui, "", nodes);
        return nodes;
    }

    /// <summary>
    /// What the screen shows: the text of each visible label and input, and the buttons.
    /// </summary>
    public static string Screen()
    {
        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, GameObject> node in Nodes())
        {
            UILabel label = node.Value.GetComponent<UILabel>();
            UIInput input = node.Value.GetComponent<UIInput>();
            UIButton button = node.Value.GetComponent<UIButton>();
            if (label != null && label.text != "") lines.Add(node.Key + ": " + label.text.Replace("\n", " / "));
            if (input != null) lines.Add(node.Key + ": [" + input.value + "]");
            if (button != null || node.Value.GetComponent<ClickTo>() != null) lines.Add(node.Key + (button != null && !button.isEnabled ? " (button, disabled)" : " (button)"));
        }
        return string.Join("\n", lines);
    }

    /// <summary>
    /// The visible object whose path is, or ends with, the given one.
    /// </summary>
    public static GameObject Find(string path)
    {
        return Nodes().First(n => n.Key == path || n.Key.EndsWith("/" + path)).Value;
    }

    /// <summary>
    /// A click, a frame after the last one (a player can't tap what has just appeared), reaches the
    /// object unless it is a disabled button.
    /// </summary>
    public static void Click(string path)
    {
        Frames(1);
        GameObject go = Find(path);
        UIButton button = go.GetComponent<UIButton>();
        if (button == null || button.isEnabled) go.SendMessage("OnClick");
    }

    public static void Type(string path, string text)
    {
        Find(path).GetComponent<UIInput>().value = text;
    }
}
