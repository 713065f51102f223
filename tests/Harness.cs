// Shared set-up for the tests: a fresh game process (Game.Setup with a new save folder) whose
// scripts' exceptions fail the test, and the player's moves: taps, waits, SDK messages.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Harness : IDisposable
{
    protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "orchard-tests", Guid.NewGuid().ToString("N"));

    protected Harness()
    {
        Engine.ThrowOnError = true;
        Game.Setup(SaveDir);
    }

    public void Dispose()
    {
        Engine.Reset();
        try { Directory.Delete(SaveDir, true); } catch (IOException) { }
    }

    /// <summary>Starts mainScene from the start page and waits for the config to load.</summary>
    protected void StartMain()
    {
        Tap("Canvas/LoadPage/Start");
        Engine.Run(3);
    }

    /// <summary>A new game process on the same save folder (quit and start again).</summary>
    protected void Restart()
    {
        Game.Setup(SaveDir);
        StartMain();
    }

    protected static GameObject Find(string path)
    {
        GameObject go = Engine.FindPath(path);
        Assert.True(go != null, "no object " + path);
        return go;
    }

    protected static void Tap(string path)
    {
        Assert.True(Engine.Tap(Find(path)), "cannot tap " + path);
    }

    protected static string Text(string path)
    {
        return Find(path).GetComponent<Text>().text;
    }

    protected static bool Shown(string path)
    {
        return Find(path).activeInHierarchy;
    }

    protected static void Sdk(string json)
    {
        NorroBexCallback.Instance.callback(json);
        Engine.Frame();
    }

    protected static void Reward(string location)
    {
        Sdk("{\"type\":\"reward_close\",\"jsonData\":{\"location\":\"" + location + "\"}}");
    }

    protected static bool Called(string call)
    {
        return JavaSide.Calls.Contains(call);
    }

    protected static bool CalledStartingWith(string prefix)
    {
        return JavaSide.Calls.Any(c => c.StartsWith(prefix));
    }

    /// <summary>Ends the tutorial the way its last step does, for tests of the game after it.</summary>
    protected static void SkipTutorial()
    {
        DataManager.IsOverYinDao = true;
        PersonYinDao.Instance.transform.localPosition = new Vector3(0, 3000, 0);
        RecordJson.Instance.SaveToLocal();
    }
}
