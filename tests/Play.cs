using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds what a level's scene holds and plays it, for the tests: a new game has the first scene's
/// managers and fresh saved values; a level is its root with the next-level button, and the objects
/// that a test adds to it.
/// </summary>
public static class Play
{
    public static readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".json");

    public static void NewGame()
    {
        Host.Reset();
        PlayerPrefs.path = PrefsPath;
        PlayerPrefs.DeleteAll();
        GameAnalytics.events.Clear();
        Vibration.calls.Clear();
        Application.openedURLs.Clear();
        Host.sceneBuilder = Scenes.Build;
        Scenes.BuildManagers();
        Host.Frame();
    }

    /// <summary>Has GameManager load level id, and runs the frame that loads it and the one that starts it.</summary>
    public static void Load(int id)
    {
        GameManager.Instance.LoadLevel(id);
        Host.Frame();
        Host.Frame();
    }

    /// <summary>Builds level id as its scene would load: the root first, then what build adds; then runs a frame.</summary>
    public static LocationController Level(int id, Action<LocationController> build)
    {
        LocationController level = null;
        Host.BuildScene(() =>
        {
            level = Scenes.Location(id);
            build(level);
        });
        Host.Frame();
        return level;
    }

    /// <summary>A sprite without a collider: a picture that a level fades or moves; alpha 0 for one that waits hidden.</summary>
    public static SpriteRenderer Sprite(string name, float x, float y, Transform parent, float alpha = 1)
    {
        var rend = Scenes.Sprite(name, new Vector3(x, y, 0), parent).GetComponent<SpriteRenderer>();
        rend.color = new Color(1, 1, 1, alpha);
        return rend;
    }

    /// <summary>
    /// An object with a sprite, a box collider and the behaviour T under parent. Its empty hint-star
    /// fields get stars, and its empty LocationController field gets the level above it.
    /// </summary>
    public static T Add<T>(string name, float x, float y, Transform parent) where T : Component
    {
        GameObject go = Scenes.Sprite(name, new Vector3(x, y, 0), parent);
        go.AddComponent<BoxCollider2D>();
        T component = go.AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.GetValue(component) != null) continue;
            if (field.FieldType == typeof(TutorialStar)) field.SetValue(component, Scenes.Star(go.transform));
            if (field.FieldType == typeof(LocationController)) field.SetValue(component, go.GetComponentInParent<LocationController>());
        }
        return component;
    }

    /// <summary>
    /// A clickable object that calls a level's public method, as a button wired to it in the scene
    /// does.
    /// </summary>
    public class SceneButton : MonoBehaviour, IPointerClickHandler
    {
        public Action onClick;
        public void OnPointerClick(PointerEventData eventData) => onClick();
    }

    public static GameObject Button(string name, float x, float y, Transform parent, Action onClick)
    {
        var button = Add<SceneButton>(name, x, y, parent);
        button.onClick = onClick;
        return button.gameObject;
    }

    /// <summary>Presses the keypad's keys one by one, as its key buttons do.</summary>
    public static void Type(string keys)
    {
        foreach (char key in keys)
            UIKeyboardController.Instance.OnKeyClick(key.ToString());
    }

    /// <summary>
    /// An entity that is used when dropped on target (its objects list empty, as the scene leaves
    /// an unused list); with on false its collider is off until the level turns it on.
    /// </summary>
    public static Entity Piece(string name, float x, float y, Transform parent, Transform target, bool on = true)
    {
        Entity entity = Add<Entity>(name, x, y, parent);
        entity.obj = target;
        entity.objects = new Transform[0];
        entity.GetComponent<Collider2D>().enabled = on;
        return entity;
    }

    /// <summary>Turns off the object's collider, as for an object that is not clickable yet.</summary>
    public static T Off<T>(T component) where T : Component
    {
        component.GetComponent<Collider2D>().enabled = false;
        return component;
    }

    /// <summary>A quick jerk of the phone and back to upright, a frame each.</summary>
    public static void Shake()
    {
        Input.acceleration = new Vector3(2.5f, -1, 0);
        Host.Frame();
        Input.acceleration = new Vector3(0, -1, 0);
        Host.Frame();
    }

    public static bool Passed(int id) => PreferencesManager.Instance.GetPassState(id) > 0;

    public static List<string> Sounds => GameManager.Instance.GetComponent<AudioSource>().played;
}
