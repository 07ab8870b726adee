using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The program's state is static: each test runs again in a load context of its own, with new copies
/// of the game, the example and the tests, and a data folder of its own.
/// </summary>
public class Fresh : AssemblyLoadContext
{
    protected override Assembly Load(AssemblyName name)
    {
        bool own = name.Name == "Game" || name.Name == "Example" || name.Name == "Tests";
        return own ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
    }

    /// <summary>
    /// Outside a fresh context: runs the calling test in a new one and returns true.
    /// </summary>
    public static bool Run(object test, [CallerMemberName] string method = "")
    {
        if (GetLoadContext(typeof(Fresh).Assembly) != Default) return false;
        Environment.SetEnvironmentVariable("GAME_DATA", Directory.CreateTempSubdirectory().FullName);
        Type type = new Fresh().LoadFromAssemblyName(typeof(Fresh).Assembly.GetName()).GetType(test.GetType().FullName);
        try
        {
            type.GetMethod(method).Invoke(Activator.CreateInstance(type), null);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        return true;
    }
}
