using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh save folder and an empty engine for each test: the game is all statics.
/// </summary>
public abstract class Fresh : IDisposable
{
    protected readonly string SaveHome;

    protected Fresh()
    {
        Engine.Reset();
        SaveHome = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(SaveHome, "data"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(SaveHome, "data"));
        Profile.Initialized = false;
        ScenesController.LastActiveScene = null;
    }

    /// <summary>The save file, where Profile puts it under LocalApplicationData.</summary>
    protected string SaveFile => Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + ProfileConstant.PathPC + "/" + ProfileConstant.FileName;

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(SaveHome, true);
    }
}
