using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its services in static fields, as Unity scripts do: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does (the scene's GameObject with ProjectConfig and GameStart),
/// from a clean save and with the stand-ins at their defaults unless told otherwise.
/// </summary>
static class TestGame
{
    public static GameObject Start(bool keepSave = false)
    {
        if (!keepSave)
        {
            PlayerPrefs.DeleteAll();
        }
        Store.answersPaid = false;
        VideoAds.ready = false;
        SocialNetwork.loggedIn = false;
        The.gameKind = GameKind.Default;
        GameObject scene = new GameObject("Game");
        scene.AddComponent<ProjectConfig>();
        scene.AddComponent<GameStart>();
        return scene;
    }

    public static T Popup<T>() where T : IngamePopup
    {
        return (T)PrefabLibrary.GetPreloadedPopup(typeof(T));
    }

    public static void Click(Component button)
    {
        button.gameObject.SendMessage("OnClick");
    }

    /// <summary>
    /// Runs the action and returns what it wrote to the console, output and errors both.
    /// </summary>
    public static string ConsoleOutput(Action action)
    {
        TextWriter output = Console.Out;
        TextWriter error = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        Console.SetError(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(output);
            Console.SetError(error);
        }
        return log.ToString();
    }
}
