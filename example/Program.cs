using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game without the engine: builds the first scene, has GameManager load level 1, wins it
/// with a click on the control panel, goes on with the next-level button, wins level 2 by dragging
/// the key onto the door, and prints what the game reports after each step.
/// </summary>
public static class Program
{
    private static int soundsReported;

    public static void Main()
    {
        Host.sceneBuilder = Scenes.Build;
        Scenes.BuildManagers();
        Host.Frame();

        GameManager.Instance.LoadLevel(1);
        Host.Frame();
        Report("level 1 loaded");

        Host.Click(new Vector2(0, 0));
        Host.Run(0.5f);
        Report("clicked the control panel");

        Host.Click(new Vector2(3, -6));
        Host.Frame();
        Report("clicked the next-level button");

        Host.Drag(new Vector2(-2, -3), new Vector2(0, 2));
        Host.Run(0.5f);
        Report("dragged the key onto the door");
    }

    private static void Report(string step)
    {
        LocationController level = GameManager.Instance.currentLocationController;
        int id = level.GetLevelID();
        var sounds = GameManager.Instance.GetComponent<AudioSource>().played;
        Console.WriteLine(step + ":");
        Console.WriteLine("  level " + id + " (scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ")");
        Console.WriteLine("  completed: " + level.GetComponentInChildren<ButtonNextLevel>(true).gameObject.activeSelf);
        Console.WriteLine("  saved progress: " + string.Join(", ", Enumerable.Range(1, 2).Select(n => "level " + n + " passed " + PreferencesManager.Instance.GetPassState(n) + " times")));
        Console.WriteLine("  sounds played: " + string.Join(", ", sounds.Skip(soundsReported)));
        soundsReported = sounds.Count;
    }
}
