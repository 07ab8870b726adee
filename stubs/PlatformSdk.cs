// Stand-in for the platform's sign-in SDK: init completes at once, login answers with the account that
// the caller's setup put here, and the pp user centre call is only counted.
using System;

public static class PlatformSdk
{
    public static string userName;
    public static string passWord;
    public static string loginKey;
    public static string agentID;
    public static int userCenterOpened;

    public static void Init(Action done)
    {
        done();
    }

    public static void Login(Action<string, string, string, string> done)
    {
        done(userName, passWord, loginKey, agentID);
    }

    public static void OpenUserCenter()
    {
        userCenterOpened++;
    }
}
