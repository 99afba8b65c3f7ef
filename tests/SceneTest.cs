using System;
using UnityEngine;
using Xunit;

// GameManager, PlayerPrefs, EventManager and the live objects are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: afterwards the scene is unloaded (its handlers leave with it) and the
/// saved and selected state is back to its start.
/// </summary>
public abstract class SceneTest : IDisposable
{
    public virtual void Dispose()
    {
        EngineLoop.Unload();
        PlayerPrefs.DeleteAll();
        GameManager.SelectedGameMode = GameModes.TimeTrials;
        GameManager.SelectedLevel = Levels.Baja;
        GameManager.SelectedTrack = 1;
    }
}
