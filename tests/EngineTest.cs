using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, as Unity's is: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty engine, with what the scripts log kept for reading.</summary>
public abstract class EngineTest : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected EngineTest()
    {
        EngineHost.Reset();
        GameConstant.sceneToLoad = "MainMenu";
        GameConstant.isRewardedLevel = false;
        GameConstant.selectedTukTuk = 1;
        Console.SetOut(log);
    }

    protected string Log => log.ToString();

    protected static string SceneAskedFor => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    public void Dispose()
    {
        Console.SetOut(console);
        EngineHost.Reset();
    }
}
