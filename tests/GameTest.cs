using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as player/ does, from empty PlayerPrefs, and drives it with the start's
/// commands.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        PurchaseHandler.paid = false;
        Input.held.Clear();
        Input.axes.Clear();
        Scenes.Register();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    protected static void Load(int scene)
    {
        Run("load " + scene, "wait 0.02");
    }

    protected static UIMANAGER ui { get { return UIMANAGER.instance; } }

    protected static T Get<T>() where T : MonoBehaviour
    {
        return (T)Engine.behaviours.Find(b => b is T && b);
    }
}
