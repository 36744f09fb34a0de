using UnityEngine;
using Xunit;

/// <summary>
/// Tests that touch the engine's scene or the game's static singletons share this collection, so
/// they never run at the same time.
/// </summary>
[CollectionDefinition("game", DisableParallelization = true)]
public class GameCollection { }

/// <summary>
/// Each test starts and ends with an empty scene and clock, and keeps its PlayerPrefs in a folder
/// of its own.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string dir = Directory.CreateTempSubdirectory("slot-tests-").FullName;

    protected GameTest()
    {
        PlayerLoop.Reset();
        Application.persistentDataPath = dir;
    }

    public virtual void Dispose()
    {
        PlayerLoop.Reset();
        Directory.Delete(dir, true);
    }
}
