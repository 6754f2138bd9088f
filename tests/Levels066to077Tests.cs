/*
 * Plays levels 66 to 77 through the scripted host. Each level is built in the Play.Level callback
 * and driven with clicks, drags, timed runs and, for tilting and shaking, writes to
 * Input.acceleration. Small helpers keep the setup short: On adds a level component to a plain
 * sprite and fills its empty hint-star and level fields, Hit makes a sprite a pointer can hit, and
 * Trigger wires a click to a method. Click and DragTo aim at an object's current position, so they
 * still find it after it has moved, and At checks a position to within 0.001. The asserts read
 * recorded sounds, animator triggers, played clips, vibration calls and Play.Passed.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Levels 066 to 077, each played to its end as its scene holds it.</summary>
public class Levels066to077Tests
{
    /// <summary>T on a new sprite without a collider; its empty hint-star and level fields are filled as Play.Add fills them.</summary>
    static T On<T>(string name, float x, float y, Transform parent) where T : Component
    {
        // The sprite gets no collider here, so tests that need one add it themselves or use Hit.
        T component = Play.Sprite(name, x, y, parent).gameObject.AddComponent<T>();
        // Only public instance fields are scanned. Value-type fields box to a non-null object and
        // are always skipped, and a reference field that is already set keeps its value.
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.GetValue(component) != null) continue;
            // The type checks are exact, so a field whose declared type derives from TutorialStar
            // or LocationController is left empty.
            if (field.FieldType == typeof(TutorialStar)) field.SetValue(component, Scenes.Star(component.transform));
            // GetComponentInParent searches this object and its ancestors, so the field is filled
            // only when the given parent already lies under a LocationController. Otherwise it
            // stays null.
            if (field.FieldType == typeof(LocationController)) field.SetValue(component, component.GetComponentInParent<LocationController>());
        }
        return component;
    }

    /// <summary>A sprite with a box collider, which a pointer can hit.</summary>
    static SpriteRenderer Hit(string name, float x, float y, Transform parent)
    {
        SpriteRenderer sprite = Play.Sprite(name, x, y, parent);
        // Callers that need another hit area set the collider's size afterwards.
        sprite.gameObject.AddComponent<BoxCollider2D>();
        return sprite;
    }

    /// <summary>
    /// Only x and y are compared, since converting to Vector2 drops z. On failure, the message
    /// shows the actual position.
    /// </summary>
    static void At(Vector2 expected, Component c) =>
        Assert.True(Vector2.Distance(expected, c.transform.position) < 1e-3f, "at " + c.transform.position);

    /// <summary>
    /// Gives an object a click action directly, for example the egg calling TapEgg. It is only used
    /// on sprites made with Hit, which carry a collider.
    /// </summary>
    static void Trigger(Component on, Action call) => on.gameObject.AddComponent<Play.SceneButton>().onClick = call;

    /// <summary>
    /// The position is read at call time, so a click follows an object that has moved.
    /// </summary>
    static void Click(Component c) => Host.Click(c.transform.position);

    static void DragTo(Component c, Vector2 to) => Host.Drag(c.transform.position, to);

    [Fact]
    public void Level066IsWonByTheCodeThatTheAppleTiltedOnTheWaterShowsAndAWrongCodeIsRefused()
    {
        Play.NewGame();
        Entity apple = null;
        Level066AppleOnWatter water = null;
        Play.Level(66, level =>
        {
            Transform root = level.transform;
            water = On<Level066AppleOnWatter>("AppleBody", 0, 1, root);
            // The apple body gets a 0.5 by 0.5 box and a body of mass 0.1 with gravity scale 0, so
            // Unity's gravity alone does not pull it.
            water.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
            Rigidbody2D body = water.gameObject.AddComponent<Rigidbody2D>();
            body.gravityScale = 0;
            body.mass = 0.1f;
            water.appleOnWater = Play.Sprite("AppleOnWater", 0, 1, water.transform);
            water.appleOnWater.gameObject.SetActive(false);
            water.water = Play.Sprite("Water", 0, 1, root);
            water.number = Play.Sprite("Number", 0, 3, root);
            // Banks at x ±2.5, 1 wide and 4 tall, leave a gap from -2 to 2. The bottom, 6 wide and
            // 1 tall at y 0, tops out at y 0.5, below the apple body's lower edge at 0.75.
            foreach (float x in new[] { -2.5f, 2.5f })
                Hit("Bank", x, 1, root).GetComponent<BoxCollider2D>().size = new Vector2(1, 4);
            Hit("Bottom", 0, 0, root).GetComponent<BoxCollider2D>().size = new Vector2(6, 1);
            // The apple piece starts at (-1.5, -3.5) and is targeted at the water sprite.
            apple = water.appleEntity = Play.Piece("Apple", -1.5f, -3.5f, root, water.water.transform);
            Play.Add<Level066Keyboard>("Door", 0, -3, root).code = "3170";
        });

        DragTo(apple, new Vector2(0, 1));
        Host.Run(1.5f); // held still, the apple rests on the bank
        Assert.DoesNotContain("Spell", Play.Sounds);
        foreach (float x in new[] { 1f, -1f, 1f })
        {
            // The device tilts right, left, right, one second each, with y -1 throughout. Only
            // after these tilts is the Spell sound expected.
            Input.acceleration = new Vector3(x, -1, 0);
            Host.Run(1f);
        }
        Assert.Contains("Spell", Play.Sounds);

        Host.Click(new Vector2(0, -3));
        // The wrong order "3710" comes first and must give Error. Then "3170", the door's code,
        // passes the level.
        foreach (string keys in new[] { "3710", "3170" })
            Play.Type(keys);
        Assert.Contains("Error", Play.Sounds);
        Assert.True(Play.Passed(66));
    }

    [Fact]
    public void Level067IsWonByStopperingAndShakingTheBarrelThenTheKeyOnTheDoor()
    {
        Play.NewGame();
        Level067Barell barrel = null;
        Entity cover = null, chop = null, key = null;
        Play.Level(67, level =>
        {
            Transform root = level.transform;
            barrel = Play.Off(Play.Add<Level067Barell>("Barrel", 0, 0, root));
            barrel.distance = 2;
            barrel.limit = 0.3f;
            Level067ShakeBarell shake = barrel.gameObject.AddComponent<Level067ShakeBarell>();
            shake.barell = barrel;
            shake.starKey = Scenes.Star(barrel.transform);
            barrel.shakeController = shake;
            barrel.power = Play.Sprite("Power", -2, 3, root);
            // The power bar starts at zero height.
            barrel.power.transform.localScale = new Vector3(0.65f, 0, 1);
            barrel.cover = Play.Sprite("Cover", 0, 0.5f, barrel.transform);
            barrel.chop = Play.Sprite("Chop", 0, 0.8f, barrel.transform);
            barrel.crow = Play.Sprite("Crow", -1.5f, 4.2f, root);
            barrel.crowKey = Play.Sprite("CrowKey", -1.5f, 4, root);
            Level067Door door = On<Level067Door>("Door", 1.5f, -4, root);
            // The key waits by the crow at (-1.5, 3.8), is targeted at the door, and is made with
            // false passed to Play.Piece.
            key = Play.Piece("Key", -1.5f, 3.8f, root, door.transform, false);
            door.keyEntity = barrel.keyEntity = key;
            barrel.key = key.GetComponent<SpriteRenderer>();
            // The cover is targeted at the barrel, while the chop's target is null.
            cover = barrel.coverEntity = Play.Piece("CoverItem", -2, -3, root, barrel.transform);
            chop = barrel.chopEntity = Play.Piece("ChopItem", 2, -3, root, null);
        });

        DragTo(chop, new Vector2(0, 0.8f)); // the chop before the cover has nowhere to go
        Host.Run(0.6f);
        At(new Vector2(2, -3), chop);

        DragTo(cover, Vector2.zero);
        DragTo(chop, new Vector2(0, 0.8f));
        Host.Run(0.4f);
        // 70 frames alternate x +1 on even frames and -1 on odd ones, giving 35 swings each way.
        // After 1.6 s more, the key must have dropped to (-1.5, -2).
        for (int i = 0; i < 70; i++)
        {
            Input.acceleration = new Vector3(i % 2 == 0 ? 1 : -1, -1, 0);
            Host.Frame();
        }
        Host.Run(1.6f);
        At(new Vector2(-1.5f, -2), key);

        // The barrel is dragged its full distance of 2 to the right before the key is carried to
        // the door at (1.5, -4).
        DragTo(barrel, new Vector2(2, 0));
        Host.Run(0.6f);
        DragTo(key, new Vector2(1.5f, -4));
        Assert.True(Play.Passed(67));
    }

    [Fact]
    public void Level068IsWonByTurningEveryDialToItsStateAndADialTurnedPastWrapsAround()
    {
        Play.NewGame();
        Level068LockPart[] parts = new Level068LockPart[3];
        Entity heater = null;
        Level068Head head = null;
        Play.Level(68, level =>
        {
            Transform root = level.transform;
            head = On<Level068Head>("Head", 0, 3, root);
            head.gameObject.AddComponent<AudioSource>();
            head.headAnimator = head.gameObject.AddComponent<Animator>();
            head.key = Play.Sprite("KeyOnHead", 1, 3, root);
            // The heater is targeted at the head, and the test expects the drop to set the Sneeze
            // trigger.
            heater = head.heatherEntity = Play.Piece("Heater", -2, 1, root, head.transform);
            Level068Locker locker = On<Level068Locker>("Locker", 0, -2, root);
            locker.parts = parts;
            // These are the valid states for the dials at x -1.5, 0 and 1.5.
            int[] valid = { 2, 1, 1 };
            for (int i = 0; i < 3; i++)
            {
                parts[i] = Play.Add<Level068LockPart>("Dial" + i, -1.5f + 1.5f * i, -3.5f, root);
                parts[i].lockerController = locker;
                parts[i].validState = valid[i];
            }
        });

        DragTo(heater, head.transform.position);
        Assert.Contains("Sneeze", head.headAnimator.triggers);

        // Clicks per dial: dial 0 twice, dial 1 once, dial 2 twice, against valid states 2, 1 and
        // 1.
        foreach (int i in new[] { 2, 2, 0, 0, 1 })
            Click(parts[i]);
        Host.Run(0.5f);
        Assert.False(Play.Passed(68)); // dial 2 went past its state

        // Two more clicks make four on dial 2, and the test expects that to bring it round to its
        // valid state.
        Click(parts[2]);
        Click(parts[2]);
        Host.Run(0.5f);
        Assert.True(Play.Passed(68));
    }

    [Fact]
    public void Level069IsWonByAnItemThatPaintsEveryFreeCellAndADropOffTheFreeCellsGoesBack()
    {
        Play.NewGame();
        Level069Item item = null;
        Play.Level(69, level =>
        {
            Level069CellsController cells = On<Level069CellsController>("Cells", 0, 0, level.transform);
            for (int column = 0; column < 5; column++)
                for (int row = 0; row < 5; row++)
                {
                    // The cell at column c, row r lies at (-2 + c, 2 - r).
                    Level069Cell cell = On<Level069Cell>("Cell", -2 + column, 2 - row, cells.transform);
                    // Only four cells are free: the column, row pairs (1, 2), (0, 3), (1, 3) and
                    // (2, 4), at (-1, 0), (-2, -1), (-1, -1) and (0, -2).
                    cell.isDisabled = !(column == 1 && row == 2 || column == 0 && row == 3 || column == 1 && row == 3 || column == 2 && row == 4);
                }
            item = Play.Add<Level069Item>("BlueItem", 1.5f, -3.5f, level.transform);
            item.cellsController = cells;
            item.state = Level069ColorState.BLUE;
            cells.items = new[] { item };
        });

        DragTo(item, new Vector2(1, 2)); // a disabled cell
        Host.Run(0.6f);
        // The refused drop must return the item to its start (1.5, -3.5) at unit scale.
        At(new Vector2(1.5f, -3.5f), item);
        Assert.Equal(Vector3.one, item.transform.localScale);
        Assert.False(Play.Passed(69));

        // (-1, 0) is the free cell at column 1, row 2. A drop there is expected to cover all four
        // free cells and pass the level.
        DragTo(item, new Vector2(-1, 0));
        Assert.True(Play.Passed(69));
    }

    [Fact]
    public void Level070IsWonByEveryPartOnTheDoorEachFreedByItsOwnMove()
    {
        Play.NewGame();
        Level070Part[] parts = new Level070Part[4];
        Level070Lever lever = null;
        Entity knife = null;
        Play.Level(70, level =>
        {
            Transform root = level.transform;
            Level070DoorController door = On<Level070DoorController>("Door", 0, 0, root);
            door.door = door.transform;
            door.parts = parts;
            door.hiddenElements = new[] { Play.Sprite("Chains", 0, 0.5f, root) };
            // Part spots: part 0 at (2, -3.5), part 1 at (-0.7, -3.5), part 2 at (1, 3), part 3 at
            // (-2, -3.5). Parts 1 to 3 start switched off.
            float[,] at = { { 2, -3.5f }, { -0.7f, -3.5f }, { 1, 3 }, { -2, -3.5f } };
            for (int i = 0; i < 4; i++)
            {
                parts[i] = Play.Add<Level070Part>("Part" + i, at[i, 0], at[i, 1], root);
                parts[i].doorController = door;
                // Each part's twin sits on the door at x -0.3 + 0.2i, as a child of the door.
                parts[i].partOnDoor = Play.Sprite("PartOnDoor" + i, -0.3f + 0.2f * i, 0, door.transform);
                if (i > 0) Play.Off(parts[i]);
            }
            lever = Play.Add<Level070Lever>("Lever", -2, 2, root);
            lever.distance = 1.5f;
            lever.limit = 0.3f;
            lever.doorCover = Play.Sprite("DoorCover", 0, 0, root).transform;
            // The lever holds part 1's collider. The steps drag the lever from (-2, 2) to (0, 2),
            // 2 units against a distance of 1.5, before part 1 is clicked.
            lever.twoEntity = parts[1].GetComponent<Collider2D>();
            Level070Gem gem = On<Level070Gem>("Gem", 0, 2.5f, root);
            gem.gem = gem.GetComponent<SpriteRenderer>();
            gem.ravenTree = Play.Sprite("RavenTree", 1, 4, root);
            gem.ravenFly = Play.Sprite("RavenFly", 1, 4, root);
            gem.threeEntiry = parts[2].GetComponent<SpriteRenderer>();
            knife = gem.knife = Play.Piece("Knife", 2, 0.5f, root, gem.transform);
            // The chest holds part 3's renderer. The steps open it with the x 3 acceleration.
            Level070ShakePhone chest = On<Level070ShakePhone>("Chest", -2, 0, root);
            chest.openedChest = Play.Sprite("OpenedChest", -2, -1.7f, root);
            chest.fourEntity = parts[3].GetComponent<SpriteRenderer>();
        });

        Click(parts[1]); // still behind the cover
        Assert.True(parts[1].enabled);

        // Order: part 0, the lever, part 1, the knife onto the gem, part 2, a shake, then part 3.
        Click(parts[0]);
        Host.Run(0.5f);
        DragTo(lever, new Vector2(0, 2));
        Host.Run(1.7f);
        Click(parts[1]);
        Host.Run(0.5f);
        DragTo(knife, new Vector2(0, 2.5f));
        Host.Run(0.8f);
        Click(parts[2]);
        Host.Run(0.5f);
        Input.acceleration = new Vector3(3, -1, 0);
        Host.Run(1f);
        // Exactly one vibration call is expected, with the single value 100.
        Assert.Equal(new long[] { 100 }, Assert.Single(Vibration.calls));
        Assert.False(Play.Passed(70));

        Click(parts[3]);
        Host.Run(0.5f);
        Assert.True(Play.Passed(70));
    }

    [Fact]
    public void Level071IsWonByTheCompassCodeAndAWrongPointErrs()
    {
        Play.NewGame();
        Level071CompassBtn[] buttons = new Level071CompassBtn[4];
        Play.Level(71, level =>
        {
            Level071CompassController compass = Play.Add<Level071CompassController>("Compass", 0, 0, level.transform);
            compass.validValue = "NSWE";
            string[] names = { "N", "E", "S", "W" };
            // The buttons N, E, S and W sit 2 units up, right, down and left of the centre.
            float[,] at = { { 0, 2 }, { 2, 0 }, { 0, -2 }, { -2, 0 } };
            for (int i = 0; i < 4; i++)
            {
                buttons[i] = Play.Add<Level071CompassBtn>(names[i], at[i, 0], at[i, 1], level.transform);
                buttons[i].controller = compass;
                buttons[i].value = names[i];
            }
        });

        // Indices 1, 0, 2, 3, 1 press E, N, S, W, E. The first E is wrong, and N, S, W, E then
        // enter the valid "NSWE".
        foreach (int i in new[] { 1, 0, 2, 3, 1 })
        {
            Click(buttons[i]);
            Host.Run(0.2f);
        }
        // The second recorded sound must be the Error.
        Assert.Equal("Error", Play.Sounds[1]);
        Assert.True(Play.Passed(71));
    }

    [Fact]
    public void Level072IsWonThroughTreeChestEggAndNeedleAndTheKeyBeforeTheChestGoesBack()
    {
        Play.NewGame();
        Level072Chest chest = null;
        Level072Table table = null;
        Entity key = null;
        Play.Level(72, level =>
        {
            Transform root = level.transform;
            chest = Play.Off(Play.Add<Level072Chest>("Chest", 1.5f, -1, root));
            chest.box = Play.Sprite("Box", 0, -3, root);
            chest.boxCover = Play.Sprite("BoxCover", 0, -2.6f, root);
            chest.boxEgg = Play.Off(Hit("BoxEgg", 0.8f, -3, root));
            chest.locker = Play.Sprite("Locker", -0.8f, -3, root).transform;
            Level072ShakePhone tree = On<Level072ShakePhone>("Tree", -1.5f, 3, root);
            tree.chestOnGround = chest.GetComponent<Collider2D>();
            tree.keyChain = Play.Sprite("KeyChain", -1.5f, 1.5f, root);
            // The key hangs under the key chain at (-1.5, 1.5), with a null target.
            key = chest.keyEntity = Play.Piece("Key", -1.5f, 1.5f, tree.keyChain.transform, null, false);
            tree.keyEntity = key.GetComponent<SpriteRenderer>();
            table = On<Level072Table>("Table", 0, 0, root);
            table.boxEgg = chest.boxEgg.GetComponent<Collider2D>();
            table.egg = Play.Off(Hit("Egg", 0, 1, table.transform)).GetComponent<Collider2D>();
            table.leftEggPart = Play.Sprite("LeftEggPart", -0.2f, 1, table.egg.transform).transform;
            table.rightEggPart = Play.Sprite("RightEggPart", 0.2f, 1, table.egg.transform).transform;
            table.nidle = Play.Off(Hit("Needle", 1.5f, 1, root));
            table.koshei = Play.Sprite("Koshei", 0, 4, root);
            table.crow = Play.Sprite("Crow", 2, 4, root);
            // Each of these three Hit sprites runs a table method when clicked.
            Trigger(chest.boxEgg, table.ShowTable);
            Trigger(table.egg, table.TapEgg);
            Trigger(table.nidle, table.TapNidle);
        });

        // Shaking with x 3 for 1.2 s comes first. The key dragged to the locker while the chest is
        // still shut must end at (-1.5, -2.4) with no Unlock sound.
        Input.acceleration = new Vector3(3, -1, 0);
        Host.Run(1.2f);
        DragTo(key, chest.locker.position); // the chest is still shut
        Host.Run(0.6f);
        At(new Vector2(-1.5f, -2.4f), key);
        Assert.DoesNotContain("Unlock", Play.Sounds);

        // Opening order: click the chest, key to the locker, the egg in the box, six taps on the
        // egg, then the needle.
        Click(chest);
        Host.Run(0.6f);
        DragTo(key, chest.locker.position);
        Host.Run(0.8f);
        Click(chest.boxEgg);
        Host.Run(0.4f);
        for (int i = 0; i < 6; i++)
        {
            Click(table.egg);
            Host.Run(0.4f);
        }
        Host.Run(0.5f);
        Click(table.nidle);
        Host.Run(0.8f);
        Assert.True(Play.Passed(72));
    }

    [Fact]
    public void Level073IsWonBySwipingTheCodeAndOpeningTheBoxAndAWrongCodeShowsTheBunny()
    {
        Play.NewGame();
        Level073Box box = null;
        Play.Level(73, level =>
        {
            Transform root = level.transform;
            box = Play.Add<Level073Box>("Box", 0, 0, root);
            // The box gets a 2 by 2 hit area centred on it, so swipes that start at (0, 0) begin
            // on the box.
            box.GetComponent<BoxCollider2D>().size = new Vector2(2, 2);
            box.box = box.GetComponent<SpriteRenderer>();
            box.frameBox = Play.Sprite("Frame", 0, 0, box.transform);
            box.closedDoor = Play.Sprite("ClosedDoor", 0, 0, box.transform);
            box.openedDoor = Play.Sprite("OpenedDoor", 0, 0, box.transform);
            box.bunny = Play.Sprite("Bunny", 0, 0, box.transform);
            box.valueController = On<Level073Value>("Code", 0, 3, root);
            box.valueController.box = box;
            box.valueController.validValue = "0110";
        });
        // These are swipes of 0.8 to either side from the box's centre.
        Vector2 left = new Vector2(-0.8f, 0), right = new Vector2(0.8f, 0);

        // One left swipe, then a click on the box must give only Error. The second click and a 0.7
        // s run come before the real code.
        Host.Drag(Vector2.zero, left);
        Host.Run(0.6f);
        Click(box);
        Assert.Equal(new[] { "Error" }, Play.Sounds);
        Click(box);
        Host.Run(0.7f);

        // Left, right, right, left is the sequence that matches "0110".
        foreach (Vector2 to in new[] { left, right, right, left })
        {
            Host.Drag(Vector2.zero, to);
            Host.Run(0.6f); // as a player swipes: an earlier flash ending early would let this release through as a click
        }
        Click(box);
        Assert.True(Play.Passed(73));
    }

    [Fact]
    public void Level074IsWonByTheButtonCodeAndTheKeyAndAWrongCodeLocksTheButtons()
    {
        Play.NewGame();
        Level074Button[] buttons = new Level074Button[3];
        Level074ButtonController code = null;
        Entity key = null;
        Level074Door door = null;
        Play.Level(74, level =>
        {
            Transform root = level.transform;
            code = On<Level074ButtonController>("Panel", 0, 3, root);
            code.validValue = "231";
            code.buttons = buttons;
            code.bunnyAnim = Play.Sprite("Bunny", 2, 3, root).gameObject.AddComponent<Animator>();
            for (int i = 0; i < 3; i++)
            {
                // Buttons 1, 2 and 3 sit at x -1.5, 0 and 1.5.
                buttons[i] = Play.Add<Level074Button>("Button" + (i + 1), -1.5f + 1.5f * i, 1, root);
                buttons[i].btnController = code;
                buttons[i].value = (i + 1).ToString();
            }
            door = On<Level074Door>("Door", 1, -3.5f, root);
            door.locker = Play.Sprite("Locker", 1, -3, root);
            key = door.keyEntity = Play.Piece("Key", -1, -1, root, door.locker.transform, false);
            code.key = key.GetComponent<SpriteRenderer>();
        });

        // Button 1 does not start "231", so the bunny's Show trigger must fire and the panel go
        // inactive.
        Click(buttons[0]);
        Assert.Contains("Show", code.bunnyAnim.triggers);
        Assert.False(code.IsActive);
        code.Activate(); // the end of the bunny's animation

        // Indices 1, 2, 0 press 2, 3, 1.
        foreach (int i in new[] { 1, 2, 0 })
            Click(buttons[i]);
        Host.Run(0.8f);
        // After 0.8 s, the key is dragged onto the door's locker.
        DragTo(key, door.locker.transform.position);
        Host.Run(0.8f);
        Assert.True(Play.Passed(74));
    }

    [Fact]
    public void Level075IsWonByTracingTheSymbolAndAnUnfinishedTraceStartsOver()
    {
        Play.NewGame();
        Level075DrowSymbol board = null;
        Level075Point[] points = new Level075Point[3];
        Play.Level(75, level =>
        {
            Transform root = level.transform;
            board = Play.Add<Level075DrowSymbol>("Board", 0, 0, root);
            board.GetComponent<BoxCollider2D>().size = new Vector2(4, 3);
            Level075Reference shape = new GameObject("Shape").AddComponent<Level075Reference>();
            shape.transform.SetParent(root);
            for (int i = 0; i < 3; i++)
                points[i] = Play.Sprite("Point" + i, i, 0, shape.transform).gameObject.AddComponent<Level075Point>();
            // Each point lists the points it links to: points 0 and 2 link only to 1, and point 1
            // links to both.
            points[0].direct = new[] { points[1], points[1] };
            points[1].direct = new[] { points[0], points[2] };
            points[2].direct = new[] { points[1], points[1] };
            shape.points = points;
            board.references = new[] { shape };
            board.sumbols = new[] { Play.Sprite("Symbol", 0, 3, root) };
            board.magicSick = Hit("MagicStick", 2, -3, root).transform;
            Trigger(board.magicSick, board.ClickMagicStick);
        });

        Click(board.magicSick);
        // Tracing from x -1 only as far as point 0 leaves the trace unfinished, and neither point
        // 0 nor point 1 may stay used.
        Host.Drag(new Vector2(-1, 0), Vector2.zero);
        Assert.False(points[0].IsUsed || points[1].IsUsed);
        Host.Run(0.5f);

        Click(board.magicSick);
        // The second trace runs from x -1 to 1.2, over points 0 and 1 but short of point 2 at x 2.
        // The test expects it to finish the symbol.
        Host.Drag(new Vector2(-1, 0), new Vector2(1.2f, 0));
        Host.Run(0.5f);
        Assert.True(Play.Passed(75));
    }

    [Fact]
    public void Level076IsWonByCuttingTheClothSawingMovingTheCrateAndTheKeyAndTheSawFirstGoesBack()
    {
        Play.NewGame();
        Level076Saw saw = null;
        Entity knife = null, sawItem = null, key = null;
        Level076DragCrate crate = null;
        Transform door = null;
        Play.Level(76, level =>
        {
            Transform root = level.transform;
            saw = Play.Off(Play.Add<Level076Saw>("Saw", 0, 2, root));
            saw.gameObject.AddComponent<AudioSource>();
            // holdY is set on the saw, and the strokes in the steps move only in x.
            saw.holdY = true;
            Level076Cloth cloth = Play.Add<Level076Cloth>("Cloth", 0, 2, root);
            cloth.cloth = cloth.GetComponent<SpriteRenderer>();
            cloth.saw = saw.transform;
            door = cloth.door = Play.Sprite("Door", 1.5f, -4, root).transform;
            knife = cloth.knifeEntity = Play.Piece("Knife", -2, -0.5f, root, cloth.transform);
            // One saw item is shared by the cloth and the saw, and it has no target of its own.
            sawItem = cloth.sawEntity = saw.sawEntity = Play.Piece("SawItem", 2, -0.5f, root, null);
            crate = Play.Add<Level076DragCrate>("Crate", -1, -2, root);
            crate.distance = 1.5f;
            crate.limit = 0.3f;
            key = cloth.keyEntity = Play.Piece("Key", -1, -3.5f, root, door, false);
            crate.keyEntity = key.GetComponent<Collider2D>();
            // The crate starts switched off, and the saw holds its collider.
            saw.crateRight = Play.Off(crate).GetComponent<Collider2D>();
        });

        DragTo(sawItem, saw.transform.position); // the cloth still hangs there
        Host.Run(0.6f);
        At(new Vector2(2, -0.5f), sawItem);

        DragTo(knife, new Vector2(0, 2));
        DragTo(sawItem, saw.transform.position);
        Host.Run(0.6f);
        // Eight back-and-forth pairs make 16 strokes of 0.8, each from the saw's current position
        // and 0.3 s apart.
        for (int i = 0; i < 8; i++)
            foreach (float dx in new[] { 0.8f, -0.8f })
            {
                DragTo(saw, saw.transform.position + new Vector3(dx, 0, 0));
                Host.Run(0.3f);
            }
        Host.Run(0.6f);
        // The crate is dragged from x -1 to 1, past its distance of 1.5. Then the key is carried
        // to the door.
        DragTo(crate, new Vector2(1, -2));
        Host.Run(0.6f);
        DragTo(key, door.position);
        Assert.True(Play.Passed(76));
    }

    [Fact]
    public void Level076CrateUnderAMovedParentSlidesToItsEndAndFreesTheKey()
    {
        Play.NewGame();
        Level076DragCrate crate = null;
        Play.Level(76, level =>
        {
            // The crate's parent is a shelf at x 2.
            crate = Play.Add<Level076DragCrate>("Crate", 1, -2, Play.Sprite("Shelf", 2, 0, level.transform).transform);
            crate.distance = 1.5f;
            crate.limit = 0.3f;
            crate.keyEntity = Play.Sprite("Key", 0, -3.5f, level.transform).gameObject.AddComponent<BoxCollider2D>();
            crate.keyEntity.enabled = false;
        });
        DragTo(crate, new Vector2(3, -2));
        Host.Run(0.6f);
        // Taking the x values given at setup as world positions, the crate starts at local x 1 - 2
        // = -1. Its distance of 1.5 ends it at local 0.5, short of the drag's world x 3.
        Assert.Equal(0.5f, crate.transform.localPosition.x, 3);
        // Reaching that end must enable the key's collider.
        Assert.True(crate.keyEntity.enabled);
    }

    [Fact]
    public void Level077IsWonByJoiningTheFairiesAndAnUnfinishedPathIsCleared()
    {
        Play.NewGame();
        Level077Cell[,] cells = new Level077Cell[7, 7];
        Play.Level(77, level =>
        {
            Level077Field field = On<Level077Field>("Field", 0, 0, level.transform);
            field.fieldRend = field.GetComponent<SpriteRenderer>();
            for (int row = 0; row < 7; row++)
                for (int column = 0; column < 7; column++)
                {
                    // The cell at (row, column) lies at (-2.4 + 0.8 column, 2.4 - 0.8 row).
                    Level077Cell cell = cells[row, column] = On<Level077Cell>("Cell", -2.4f + 0.8f * column, 2.4f - 0.8f * row, field.transform);
                    Play.Sprite("Line", cell.transform.position.x, cell.transform.position.y, cell.transform);
                    // Fairies sit only on row 0, at columns 0 and 2, both green. Every other cell
                    // is a plain pass.
                    cell.cellType = row == 0 && column % 2 == 0 && column < 4 ? Level077CellType.FAIRY : Level077CellType.PASS;
                    if (cell.cellType == Level077CellType.FAIRY)
                        Play.Add<Level077Fairy>("Fairy", cell.transform.position.x, cell.transform.position.y, cell.transform).fairyType = Level077Fairy.FairyType.GREEN;
                }
        });
        Vector2 start = cells[0, 0].transform.position;

        // A path from the fairy at column 0 that ends on column 1, which has no fairy, must err
        // and leave that cell unused.
        Host.Drag(start, cells[0, 1].transform.position);
        Assert.Contains("Error", Play.Sounds);
        Assert.False(cells[0, 1].IsUsedCell);

        // A path from column 0 to column 2 joins the two green fairies, and after 1.1 s the level
        // passes.
        Host.Drag(start, cells[0, 2].transform.position);
        Host.Run(1.1f);
        Assert.True(Play.Passed(77));
    }
}
