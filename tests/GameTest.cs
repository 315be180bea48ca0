using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A clean world with the start's scene for each test; taps as the start sends them, game time
/// through the engine stand-in's loop, and what the stand-ins print caught in Output.
/// </summary>
public abstract class GameTest
{
    private readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
    }

    /// <summary>Begins a new world whose saved progress holds these values, and loads the scene.</summary>
    protected void Load(params (string key, int value)[] prefs)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Scene.Load();
    }

    protected static GameManager Manager
    {
        get { return GameManager.Instance; }
    }

    protected static GameNavigationController.GameState State
    {
        get { return GameNavigationController.Instance.CurrentState; }
    }

    /// <summary>What the stand-ins printed since the last call.</summary>
    protected string Output()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected static void Tap(params string[] names)
    {
        foreach (string name in names) Assert.True(Scene.Tap(name), "no button " + name);
    }

    protected static void Wait(float seconds)
    {
        Engine.Advance(seconds);
    }

    protected static GameObject Find(string name)
    {
        return Scene.Objects(Scene.CurrentPanel).First(go => go.name == name);
    }

    protected static GameObject Button(string name)
    {
        return Scene.Objects(Scene.CurrentPanel).First(go => go.name == name && go.GetComponent<Button>() != null);
    }

    protected static T Screen<T>() where T : Component
    {
        return Scene.CurrentPanel.GetComponent<T>();
    }

    protected static string Text(string name)
    {
        return Find(name).GetComponent<UILabel>().text;
    }

    protected static List<GameObject> Children(GameObject parent)
    {
        return Enumerable.Range(0, parent.transform.childCount).Select(i => parent.transform.GetChild(i).gameObject).ToList();
    }

    /// <summary>The burger set that shows the order.</summary>
    protected static GameObject OrderSet()
    {
        return Scene.Objects(Scene.CurrentPanel).First(go => go.name.StartsWith("Order") && go.activeInHierarchy);
    }

    /// <summary>The order on show, as a player reads it: the layers bottom up, then the drinks.</summary>
    protected static (List<string> layers, List<string> drinks) Order()
    {
        GameObject set = OrderSet();
        var layers = new List<string> { "1" };
        layers.AddRange(Children(set.transform.Find("burger").gameObject).Select(go => go.name));
        layers.Add("2");
        return (layers, Children(set.transform.Find("drinks").gameObject).Select(go => go.name).ToList());
    }

    /// <summary>Builds the order on show and returns the points it is worth.</summary>
    protected static int ServeOrder()
    {
        var (layers, drinks) = Order();
        Tap(layers.ToArray());
        Tap(drinks.ToArray());
        return layers.Count + (drinks.Count > 0 ? 2 : 0);
    }

    /// <summary>Shows the scoreboard after a round of the given mode that scored score.</summary>
    protected static void ShowScoreBoard(GameManager.GameMode mode, int score, int target)
    {
        Manager.gameMode = mode;
        Manager.currScoreTimerMode = score;
        Manager.currTargetTimerMode = target;
        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.ScoreBoard);
        Wait(Engine.FrameTime);
    }

    /// <summary>Lets game time pass, a tenth of a second at a time, until the condition holds (at most five minutes), and one frame more.</summary>
    protected static void WaitUntil(Func<bool> condition)
    {
        for (int i = 0; i < 3000 && !condition(); i++) Wait(0.1f);
        Assert.True(condition());
        Wait(Engine.FrameTime);
    }
}
