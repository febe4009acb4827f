using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in engine is one world, as Unity's is: tests take turns in it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene, in English, with a save folder of its own.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Loop.Reset();
        Application.systemLanguage = SystemLanguage.English;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
    }
}
