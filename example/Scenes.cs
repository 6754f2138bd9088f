using System;
using UnityEngine;

/// <summary>
/// Does the engine's part that the scenes would do: makes the objects that each scene holds, with the
/// fields that the scene would set.
/// </summary>
public static class Scenes
{
    /// <summary>The names of the game's sounds, as the scripts ask for them.</summary>
    public static readonly string[] SoundNames =
    {
        "Tap", "Unlock", "AxeHit", "Spell", "Beep", "Blow", "Magic", "Leaves", "HitWood", "Error", "DragWood", "Steam",
        "OpeningShutters", "Water2", "Water", "Coin", "Wind", "Glass", "Crow", "CottonRip", "Bell", "Saw", "Iron",
        "DragPaper", "BreakBarrel", "Tamtam", "Snore", "Sneeze", "Mouse", "Matches", "Electricity", "Cork", "Broom", "Bird",
        "FreezeTime",
    };

    /// <summary>
    /// The first scene: the camera and the managers, on one object that outlives the scene loads.
    /// </summary>
    public static void BuildManagers()
    {
        Host.BuildScene(() =>
        {
            var managers = new GameObject("Managers");
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.transform.SetParent(managers.transform);
            camera.transform.position = new Vector3(0, 0, -10);
            camera.AddComponent<Camera>();

            managers.AddComponent<GameManager>();
            managers.AddComponent<PreferencesManager>();
            managers.AddComponent<AudioSource>();
            managers.AddComponent<AudioManager>().sounds = Array.ConvertAll(SoundNames, n => new AudioClip(n));
            managers.AddComponent<VibrateManager>();
            managers.AddComponent<ErrorsManager>();

            var hand = new GameObject("Hand");
            hand.transform.SetParent(managers.transform);
            hand.AddComponent<SpriteRenderer>();
            hand.SetActive(false);
            managers.AddComponent<TutorialController>().hand = hand.transform;

            // The keypad that a code lock opens; its panel waits hidden.
            var panel = new GameObject("KeypadPanel");
            panel.transform.SetParent(managers.transform);
            var keypad = managers.AddComponent<UIKeyboardController>();
            keypad.keyboardPanel = panel;
            keypad.inputText = panel.AddComponent<UnityEngine.UI.Text>();
            panel.SetActive(false);
        });
    }

    /// <summary>Builds the scene of that name, as SceneManager.LoadScene asks for it.</summary>
    public static void Build(string scene)
    {
        if (scene == "Level001") BuildLevel001();
        else if (scene == "Level002") BuildLevel002();
    }

    /// <summary>A level's root with its id, and the next-level button waiting inactive below it.</summary>
    public static LocationController Location(int id)
    {
        var root = new GameObject(string.Format("Level{0:D3}", id));
        var controller = root.AddComponent<LocationController>();
        controller.id = id;

        GameObject next = Sprite("ButtonNextLevel", new Vector3(3, -6, -1), root.transform);
        next.AddComponent<BoxCollider2D>();
        var effect = new GameObject("Effect");
        effect.transform.SetParent(next.transform, false);
        next.AddComponent<ButtonNextLevel>().effect = effect.transform;
        next.SetActive(false);
        return controller;
    }

    public static GameObject Sprite(string name, Vector3 position, Transform parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = position;
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        return go;
    }

    /// <summary>A hint star, hidden until the level shows it.</summary>
    public static TutorialStar Star(Transform parent)
    {
        GameObject star = Sprite("Star", parent.position + new Vector3(0.4f, 0.4f, -0.5f), parent);
        star.SetActive(false);
        return star.AddComponent<TutorialStar>();
    }

    /// <summary>Level 1: a control panel with a button; a click on it wins.</summary>
    public static void BuildLevel001()
    {
        LocationController controller = Location(1);
        GameObject panel = Sprite("ControlPanel", new Vector3(0, 0, 0), controller.transform);
        panel.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
        var script = panel.AddComponent<Level001ControlPanel>();
        script.controller = controller;
        script.tutorialStar = Star(panel.transform);
    }

    /// <summary>Level 2: a door and a key; the key dropped on the door wins.</summary>
    public static void BuildLevel002()
    {
        LocationController controller = Location(2);
        GameObject door = Sprite("Door", new Vector3(0, 2, 0), controller.transform);
        GameObject key = Sprite("Key", new Vector3(-2, -3, -1), controller.transform);
        key.AddComponent<BoxCollider2D>();
        var entity = key.AddComponent<Entity>();
        entity.obj = door.transform;

        var script = door.AddComponent<Level002Door>();
        script.keyEntity = entity;
        script.controller = controller;
        script.door = door.transform;
        script.starKey = Star(key.transform);
        script.starDoor = Star(door.transform);
    }
}
