using System;

/// <summary>
/// Starts the client as Unity would, prints what the screen shows and what the server gets, and takes
/// "click PATH", "type PATH TEXT", "panel PATH" and "notify NAME [TYPE]" lines on standard input until
/// it ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        PlatformSdk.userName = "test01";
        PlatformSdk.passWord = "pass01";
        PlatformSdk.agentID = "1001";
        AllowanceServer.Start(ManagerTemplate<ConfigManager>.instance.GetLoginIPAllowanceCheckURL(), "127.0.0.1");
        LoginScene.Start();
        Console.WriteLine(LoginScene.Screen());
        string line;
        int seen = 0;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', 3);
            Console.WriteLine("> " + line);
            try
            {
                if (words[0] == "click") LoginScene.Click(words[1]);
                if (words[0] == "type") LoginScene.Type(words[1], words.Length > 2 ? words[2] : "");
                if (words[0] == "panel") UIManager.instance.ShowUIPanel(words[1], true, "0");
                if (words[0] == "notify") PureMVC.Patterns.Facade.Instance.SendNotification(words[1], null, words.Length > 2 ? words[2] : null);
            }
            catch (InvalidOperationException)
            {
                Console.WriteLine("nothing visible at " + words[1]);
            }
            LoginScene.Frames(30);
            Console.WriteLine(LoginScene.Screen());
            for (; seen < GameServer.received.Count; seen++) Console.WriteLine("GameServer got " + GameServer.received[seen].GetType().Name + " " + UnityEngine.JsonUtility.ToJson(GameServer.received[seen]));
        }
    }
}
