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
}
