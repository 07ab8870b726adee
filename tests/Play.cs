using UnityEngine;

/// <summary>
/// Steps a player takes in the tests, through the example's scene.
/// </summary>
public static class Play
{
    /// <summary>
    /// Replaces config.ini lines ("Platform=local" by "Platform=lj", say) before the start.
    /// </summary>
    public static void Config(params string[] replace)
    {
        string text = ((TextAsset)Resources.Load("config")).text;
        for (int i = 0; i < replace.Length; i += 2) text = text.Replace(replace[i], replace[i + 1]);
        TextAsset asset = new TextAsset();
        asset.text = text;
        Resources.Add("config", asset);
    }

    public static string Text(string path)
    {
        return LoginScene.Find(path).GetComponent<UILabel>().text;
    }

    /// <summary>
    /// Starts and logs in locally as test01: the notice shows.
    /// </summary>
    public static void Login()
    {
        LoginScene.Start();
        LoginScene.Type("inputAccountName", "test01");
        LoginScene.Type("inputAccountPW", "pass01");
        LoginScene.Click("btnEnterCenterServer");
    }

    /// <summary>
    /// Logs in and closes the notice: the enter-game view shows.
    /// </summary>
    public static void ToEnterGame()
    {
        Login();
        LoginScene.Click("btnClosePlatformNotice");
        LoginScene.Frames(30);
    }
}
