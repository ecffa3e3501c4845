using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the host as a new player would (fresh PlayerPrefs and game state) and plays
/// through its commands; what the game prints is kept in output.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "RampDriveTests.txt");
        PlayerPrefs.DeleteAll();
        PluginsInitialization.isPluginInitialized = PluginsInitialization.isRemoveAds = PluginsInitialization.isRewarded = false;
        SteeringWheel.angle = 0;
        Console.SetOut(output);
        Host.Start();
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines)
            Host.Do(line);
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    /// <summary>Consents, and plays the given level once it is the highest unlocked.</summary>
    protected static GameManager Level(int level)
    {
        Do("Ok", "wait 5");
        PlayerPrefs.SetInt("Levels", level);
        Do("btnEvents Play", "btnSelect");
        return GameManager.instance;
    }

    /// <summary>Through both checkpoints of a two-checkpoint level, and over the finish.</summary>
    protected static void Finish()
    {
        Do("enter CheckPoint Player", "exit CheckPoint Player", "wait 1", "enter CheckPoint Player", "exit CheckPoint Player", "wait 1", "enter Finish Player");
    }
}
