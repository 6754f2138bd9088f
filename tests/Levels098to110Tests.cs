/*
 * Plays levels 98 to 110 end to end. Each test starts a new game and wires the level's objects
 * inside the Play.Level callback. Input then comes through Host, EventSystem, Input.acceleration
 * and Play.Type, and Play.Passed is checked before and after the deciding step. The keypad levels
 * (98, 103, 104) share one shape: click the keyboard, then type the code that the rest of the
 * level reveals. Level 107 fixes the Unity random seed before the level is built, so its random
 * draws repeat between runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Levels 098 to 110, each played to its end through its own classes.</summary>
public class Levels098to110Tests
{
    [Fact]
    public void Level099IsWonByBreakingTheRocksAndThePanelWithThePick()
    {
        Play.NewGame();
        Entity key = null;
        Transform locker = null;
        Play.Level(99, level =>
        {
            Transform t = level.transform;
            var rocks = new Level099RocksController[0];
            var controller = Play.Add<Level099RocksController>("Rocks", 0, 4, t);
            // Four rocks sit at x = -2.25, -0.75, 0.75 and 2.25, y = 1.
            controller.rocks = Enumerable.Range(0, 4).Select(i => Play.Add<Level099FlyRock>("Rock", i * 1.5f - 2.25f, 1, t)).ToArray();
            controller.secretPanel = Play.Add<Level099SecretPanel>("Panel", 3, -1, t);
            controller.pickEntity = Play.Piece("Pick", -3, -4, t, null);
            // The pick's targets are the four rocks followed by the panel, so it can be dropped on
            // any of the five.
            controller.pickEntity.objects = controller.rocks.Select(r => r.transform).Append(controller.secretPanel.transform).ToArray();
            controller.keyEntity = key = Play.Piece("Key", 3, -1.6f, t, null);
            // The key's collider starts disabled and is handed to the panel.
            key.GetComponent<Collider2D>().enabled = false;
            controller.secretPanel.key = key.GetComponent<Collider2D>();
            controller.chain = Play.Sprite("Chain", -1.5f, 2, t).transform;
            controller.chain2 = Play.Sprite("Chain2", 1.5f, 2, t).transform;
            controller.locker = locker = Play.Sprite("Locker", 0, 4, t).transform;
        });

        // Breaking only the panel and then dragging the key from (3, -1.6) to the locker at (0, 4)
        // does not pass the level.
        Host.Drag(new Vector2(-3, -4), new Vector2(3, -1));
        Host.Run(0.6f);
        Host.Drag(new Vector2(3, -1.6f), new Vector2(0, 4));
        Host.Run(0.6f);
        Assert.False(Play.Passed(99));

        // The pick is dropped on each rock in turn; after the fourth, no object named "Pick" is
        // left.
        for (int i = 0; i < 4; i++)
        {
            Host.Drag(new Vector2(-3, -4), new Vector2(i * 1.5f - 2.25f, 1));
            Host.Run(0.6f);
        }
        Assert.True(GameObject.Find("Pick") == null);
        // The key is dragged from its current position to the locker's.
        Host.Drag(key.transform.position, locker.position);
        Host.Run(0.3f);
        Assert.True(Play.Passed(99));
    }

    [Fact]
    public void Level100IsWonBySettingTheSlidersForEachPicture()
    {
        Play.NewGame();
        Play.Level(100, level =>
        {
            var door = Play.Sprite("Door", 0, 4, level.transform).gameObject.AddComponent<Level100Door>();
            door.controller = level;
            // Every picture field points at one of two shared objects, Picture1 or Picture2.
            door.pic_1 = door.pic_2 = door.pic1_1 = door.pic1_2 = new GameObject("Picture1").transform;
            door.pic2_1 = door.pic2_2 = door.pic3_1 = door.pic3_2 = new GameObject("Picture2").transform;
            // Two sliders sit at x = -1 and 1, holding values {1, 2, 3, 4} and {1, 1, 1, 1}.
            // heigth has seven slots.
            door.controllers = new[] { new[] { 1, 2, 3, 4 }, new[] { 1, 1, 1, 1 } }.Select((values, i) =>
            {
                var slider = Play.Add<Level100Controller>("Slider", i * 2 - 1, 0, level.transform);
                slider.doorController = door;
                slider.values = values;
                slider.heigth = new float[7];
                return slider;
            }).ToArray();
        });

        // The clicks go left, right, left, left, with the level checked unpassed before each. A
        // fifth click on the left slider wins after 1.2 s.
        foreach (float x in new[] { -1f, 1f, -1f, -1f })
        {
            Assert.False(Play.Passed(100));
            Host.Click(new Vector2(x, 0));
            Host.Run(0.4f);
        }
        Host.Click(new Vector2(-1, 0));
        Host.Run(1.2f);
        Assert.True(Play.Passed(100));
    }

    [Fact]
    public void Level101IsWonByPuttingEachLaserPartInItsCell()
    {
        Play.NewGame();
        Play.Level(101, level =>
        {
            var cells = Play.Sprite("Cells", 0, 0, level.transform).gameObject.AddComponent<Level101Cells>();
            cells.controller = level;
            // Three cells sit at x = -2, 0 and 2, y = 2.
            cells.cells = Enumerable.Range(0, 3).Select(i => new GameObject("Cell" + i).transform).ToArray();
            for (int i = 0; i < 3; i++) cells.cells[i].position = new Vector3(i * 2 - 2, 2, 0);
            cells.lightPoints = new[] { Play.Sprite("Light", 0, 3, level.transform) };
            cells.startLaserRay = new GameObject("StartRay").transform;
            cells.firstLaserRay = new GameObject("FirstRay").transform;
            cells.endLaserRay = new GameObject("EndRay").transform;
            // Part i starts at (i * 2 - 2, -3), directly below cell i, and cell i is its
            // validCell.
            for (int i = 0; i < 3; i++)
            {
                var part = Play.Add<Level101DragPart>("Part" + i, i * 2 - 2, -3, cells.transform);
                part.cellsController = cells;
                part.validCell = cells.cells[i];
                part.laser = new GameObject("Laser").transform;
                part.laserLength = 1;
            }
        });

        // Parts 0 and 1 are dropped in each other's cells and part 2 in its own, so with two parts
        // misplaced the level stays unpassed.
        Host.Drag(new Vector2(-2, -3), new Vector2(0, 2));
        Host.Drag(new Vector2(0, -3), new Vector2(-2, 2));
        Host.Drag(new Vector2(2, -3), new Vector2(2, 2));
        Host.Run(1.6f);
        Assert.False(Play.Passed(101));

        // Part 0 is dragged off cell 1 to (0, -1) and part 1 is moved onto cell 1. Part 0 is then
        // picked up again at its start (-2, -3), so the test expects a part dropped outside a cell
        // to be back there after 0.6 s.
        Host.Drag(new Vector2(0, 2), new Vector2(0, -1));
        Host.Drag(new Vector2(-2, 2), new Vector2(0, 2));
        Host.Run(0.6f);
        Host.Drag(new Vector2(-2, -3), new Vector2(-2, 2));
        Host.Run(1.6f);
        Assert.True(Play.Passed(101));
    }

    [Fact]
    public void Level102IsWonByHeatingCoolingAndShakingTheBottleOpen()
    {
        Play.NewGame();
        Entity key = null;
        Play.Level(102, level =>
        {
            Transform t = level.transform;
            var bottle = Play.Sprite("Bottle", 0, 0, t).gameObject.AddComponent<Level102Bottle>();
            bottle.controller = level;
            bottle.starLock = Scenes.Star(t);
            bottle.starKey = Scenes.Star(t);
            bottle.starTorch = Scenes.Star(t);
            bottle.starJar = Scenes.Star(t);
            // Five sprite fields are set by name through reflection. Type.GetField with no binding
            // flags finds only public fields, so each name must match a public field of
            // Level102Bottle.
            foreach (string name in new[] { "bottleHeated", "jarWater", "glassShatters", "bottleCraked", "bottleTopPart" })
                typeof(Level102Bottle).GetField(name).SetValue(bottle, Play.Sprite(name, 0, 0, t));
            var torch = Play.Add<Level102Torch>("Torch", -3, -3, t);
            torch.bottle = bottle;
            bottle.torch = torch.GetComponent<SpriteRenderer>();
            bottle.jarEntity = Play.Piece("Jar", 3, -3, t, null);
            bottle.door = Play.Sprite("Door", 0, 4, t).transform;
            bottle.steam = bottle.gameObject.AddComponent<ParticleSystem>();

            // The key sits in the bottle at (0, 0.5), slightly in front (z = -0.1). It has a
            // polygon collider, a disabled box collider, a Rigidbody2D and a disabled Entity. The
            // BottleBottom collider just below it is 2 wide and 0.2 high.
            GameObject keyObject = Scenes.Sprite("Key", new Vector3(0, 0.5f, -0.1f), t);
            keyObject.AddComponent<PolygonCollider2D>();
            keyObject.AddComponent<BoxCollider2D>().enabled = false;
            keyObject.AddComponent<Rigidbody2D>();
            key = keyObject.AddComponent<Entity>();
            key.enabled = false;
            key.obj = bottle.door;
            bottle.keyEntity = key;
            Scenes.Sprite("BottleBottom", new Vector3(0, -0.6f, 0), t).AddComponent<BoxCollider2D>().size = new Vector2(2, 0.2f);
            var shake = Play.Sprite("Phone", 5, 5, t).gameObject.AddComponent<Level102ShakePhone>();
            shake.bottleController = bottle;
            bottle.shakeController = shake;
            shake.keyController = keyObject.AddComponent<Level102Key>();
        });

        // This holds the torch at (-3, -3) and moves it one frame per step: a small first step to
        // (-2.9, -3), then (-1, -1) and (0.2, 0.2) near the bottle. It stays there 2.3 s before
        // release.
        EventSystem.PointerDown(new Vector2(-3, -3));
        foreach (Vector2 p in new[] { new Vector2(-2.9f, -3), new Vector2(-1, -1), new Vector2(0.2f, 0.2f) })
        {
            EventSystem.PointerMove(p);
            Host.Frame();
        }
        Host.Run(2.3f);
        EventSystem.PointerUp();
        Host.Run(0.5f);

        // Next, the jar from (3, -3) is dropped on the bottle at (0, 0).
        Host.Drag(new Vector2(3, -3), new Vector2(0, 0));
        Host.Run(0.6f);
        // A single frame with acceleration 2 on y, followed by the normal -1, is the shake. After
        // 0.8 s the key's body must be Kinematic.
        Input.acceleration = new Vector3(0, 2, 0);
        Host.Frame();
        Input.acceleration = new Vector3(0, -1, 0);
        Host.Run(0.8f);
        Assert.Equal(RigidbodyType2D.Kinematic, key.GetComponent<Rigidbody2D>().bodyType);

        Host.Drag(key.transform.position, new Vector2(0, 4));
        Host.Run(0.3f);
        Assert.True(Play.Passed(102));
    }

    [Fact]
    public void Level105IsWonByTiltingTheVaseJoiningItsShardsAndFillingBothFigures()
    {
        Play.NewGame();
        Entity finalPart = null;
        Play.Level(105, level =>
        {
            Transform t = level.transform;
            var vase = Play.Add<Level105Vase>("Vase", 0, 2, t);
            vase.dropPos = new Vector3(0, -1, 0);
            vase.angle = 90;
            vase.brokenVase = Play.Sprite("BrokenVase", 0, -1, t);
            // The shard at (-2, -3) starts with its collider disabled. The second shard at (2, -3)
            // targets it, and both yield the triangle piece placed at (5, 5).
            vase.part = Play.Piece("Shard", -2, -3, t, null);
            vase.part.GetComponent<Collider2D>().enabled = false;
            vase.secondPart = Play.Piece("SecondShard", 2, -3, t, vase.part.transform);
            vase.finalPart = finalPart = Play.Piece("Triangle", 5, 5, t, null);
            vase.part.resultEntity = vase.secondPart.resultEntity = finalPart;
            vase.secondPart.combineWithEntity = vase.part;
            var door = Play.Sprite("Door", 0, 4, t).gameObject.AddComponent<Level105Door>();
            door.controller = level;
            door.circleFigure = Play.Add<Level105DoorFigure>("CircleSlot", -1, 4, t);
            door.triangleFigure = Play.Add<Level105DoorFigure>("TriangleSlot", 1, 4, t);
            door.circleFigure.doorController = door.triangleFigure.doorController = door;
            // The circle piece at (-3, 0) targets the circle slot at (-1, 4), while the triangle's
            // target is the triangle slot.
            door.circleFigure.fullFigure = Play.Piece("Circle", -3, 0, t, door.circleFigure.transform);
            door.triangleFigure.fullFigure = finalPart;
            finalPart.obj = door.triangleFigure.transform;
        });

        // The circle goes in first. Then acceleration is tilted to (-0.7, -0.7) for 1 s and set
        // back upright, before the first shard is dragged onto the second.
        Host.Drag(new Vector2(-3, 0), new Vector2(-1, 4));
        Host.Run(0.6f);
        Input.acceleration = new Vector3(-0.7f, -0.7f, 0);
        Host.Run(1f);
        Input.acceleration = new Vector3(0, -1, 0);
        Host.Drag(new Vector2(-2, -3), new Vector2(2, -3));
        // Joining puts the triangle at the second shard's spot, (2, -3), but with the triangle
        // slot still empty the level is not passed.
        Assert.Equal(new Vector3(2, -3, 0), finalPart.transform.position);
        Assert.False(Play.Passed(105));

        Host.Drag(new Vector2(2, -3), new Vector2(1, 4));
        Host.Run(0.8f);
        Assert.True(Play.Passed(105));
    }

    [Fact]
    public void Level106IsWonByRepeatingTheColoursAndAWrongOneShowsThemAgain()
    {
        Play.NewGame();
        Level106Value code = null;
        Play.Level(106, level =>
        {
            code = Play.Sprite("Code", 0, 4, level.transform).gameObject.AddComponent<Level106Value>();
            code.controller = level;
            code.door = code.transform;
            code.validValue = "RGBY";
            // Pads R, G, B and Y sit at x = -2.25, -0.75, 0.75 and 2.25, y = -2, each with an
            // AudioSource.
            code.buttons = "RGBY".Select((c, i) =>
            {
                GameObject pad = Scenes.Sprite("Pad" + c, new Vector3(i * 1.5f - 2.25f, -2, 0), level.transform);
                pad.AddComponent<BoxCollider2D>();
                pad.AddComponent<AudioSource>();
                var button = pad.AddComponent<Level106Button>();
                button.value = c.ToString();
                button.valueController = code;
                button.star = Scenes.Star(pad.transform);
                return button;
            }).ToArray();
        });
        // In the first 3.2 s the pads play four clips in total.
        Host.Run(3.2f);
        Assert.Equal(4, code.buttons.Sum(b => b.GetComponent<AudioSource>().played.Count));

        // Pressing G first is wrong and gives "Error". played counts every clip since setup, so 9
        // after another 3.2 s means five more plays.
        Host.Click(new Vector2(-0.75f, -2));
        Assert.Equal("Error", Play.Sounds.Last());
        Host.Run(3.2f);
        Assert.Equal(9, code.buttons.Sum(b => b.GetComponent<AudioSource>().played.Count));

        // Pressing the pads from left to right enters R, G, B, Y in order.
        for (int i = 0; i < 4; i++)
            Host.Click(new Vector2(i * 1.5f - 2.25f, -2));
        Host.Run(0.8f);
        Assert.True(Play.Passed(106));
    }

    [Fact]
    public void Level107IsWonWhenTheCubesHaveShownEachColourTogether()
    {
        Play.NewGame();
        UnityEngine.Random.InitState(107);
        Level107BoxController box = null;
        Play.Level(107, level =>
        {
            box = Play.Sprite("Box", 0, 4, level.transform).gameObject.AddComponent<Level107BoxController>();
            box.controller = level;
            box.door = box.transform;
            box.lamps = Enumerable.Range(0, 4).Select(i => Play.Sprite("Lamp", i - 1.5f, 3, level.transform)).ToArray();
            // The four lamps at x = -1.5 to 1.5 start fully transparent; a lamp counts as lit once
            // its alpha passes 0.1.
            foreach (SpriteRenderer lamp in box.lamps) lamp.color = new Color(1, 1, 1, 0);
            box.cubes = Enumerable.Range(0, 3).Select(i =>
            {
                var cube = Play.Add<Level107Cube>("Cube", i * 2 - 2, -1, level.transform);
                cube.cubesController = box;
                cube.cubeFace1 = Play.Sprite("Face1", i * 2 - 2, -1, cube.transform);
                cube.cubeFace2 = Play.Sprite("Face2", i * 2 - 2, -1, cube.transform);
                // The three cubes start as colours 0, 1 and 2.
                cube.cubeColor = (Level107CubeColor)i;
                return cube;
            }).ToArray();
        });

        // Each turn, every cube is clicked round to the first colour whose lamp is still dark.
        var lit = new System.Collections.Generic.List<Level107CubeColor>();
        // The test allows at most 40 turns. target is the first of the four colours not yet lit.
        // Each cube is clicked, 0.4 s apart, until it shows target, and stops early if no cube
        // shows target any more or a new lamp has lit.
        for (int turn = 0; turn < 40 && !box.IsComplete; turn++)
        {
            Level107CubeColor target = Enumerable.Range(0, 4).Select(c => (Level107CubeColor)c).First(c => !lit.Contains(c));
            for (int i = 0; i < 3 && !box.IsComplete; i++)
                while (box.cubes[i].cubeColor != target && !box.IsComplete)
                {
                    Host.Click(new Vector2(i * 2 - 2, -1));
                    Host.Run(0.4f);
                    if (box.cubes.All(c => c.cubeColor != target) || box.lamps.Count(l => l.color.a > 0.1f) > lit.Count) break;
                }
            // lit is rebuilt from the lamps brighter than alpha 0.1, each mapped to a colour by
            // ColourOf.
            lit = box.lamps.Where(l => l.color.a > 0.1f).Select(l => ColourOf(l.color)).ToList();
        }
        Host.Run(0.5f);
        Assert.True(Play.Passed(107));

        // Yellow is tested first because it also has high red. (1, 1, 0) is yellow, (1, 0, 0) red,
        // (0, 0, 1) blue, and anything else, such as (0, 1, 0), counts as green.
        Level107CubeColor ColourOf(Color c) => c.r > 0.9f && c.g > 0.9f ? Level107CubeColor.YELLOW
            : c.r > 0.9f ? Level107CubeColor.RED : c.b > 0.9f ? Level107CubeColor.BLUE : Level107CubeColor.GREEN;
    }

    [Fact]
    public void Level108IsWonByTheKeyUnderTheTileOnceTheWoodIsPulledAway()
    {
        Play.NewGame();
        Play.Level(108, level =>
        {
            Transform t = level.transform;
            var tile = Play.Add<Level108Tile>("Tile", 2, -3, t);
            tile.door = Play.Sprite("Door", 0, 4, t).transform;
            var key = Play.Piece("Key", 2, -3.2f, t, null);
            key.GetComponent<Collider2D>().enabled = false;
            tile.key = key.GetComponent<Collider2D>();
            var wood = Play.Add<Level108DragWood>("Wood", -1, 2, t);
            // The wood at (-1, 2) has distance 2 and limit 0.3, and it holds the key and the
            // locker.
            wood.distance = 2;
            wood.limit = 0.3f;
            wood.holder = Play.Sprite("Holder", -1, 2, t);
            wood.key = key;
            wood.locker = Play.Sprite("Locker", 0, 4, t).transform;
            tile.woods = new[] { wood };
        });

        // Clicking the tile and dragging the key under it to the door fails while the wood is
        // still in place.
        Host.Click(new Vector2(2, -3));
        Host.Run(0.3f);
        Host.Drag(new Vector2(2, -3.2f), new Vector2(0, 4));
        Host.Run(0.6f);
        Assert.False(Play.Passed(108));

        // The wood is pulled 2 units right to (1, 2), matching its distance, and then the same key
        // drag wins.
        Host.Drag(new Vector2(-1, 2), new Vector2(1, 2));
        Host.Run(0.8f);
        Host.Drag(new Vector2(2, -3.2f), new Vector2(0, 4));
        Host.Run(0.3f);
        Assert.True(Play.Passed(108));
    }

    [Fact]
    public void Level109IsWonWhenEveryWispIsInItsLamp()
    {
        Play.NewGame();
        Play.Level(109, level =>
        {
            var wisps = new GameObject("Wisps").AddComponent<Level109WispsController>();
            wisps.controller = level;
            wisps.wisps = new[] { -2f, 2f }.Select(x =>
            {
                // Each wisp starts at (x, -3) and targets its own lamp at (x, 3), for x = -2 and
                // 2.
                Transform lamp = Play.Sprite("Lamp", x, 3, level.transform).transform;
                Entity entity = Play.Piece("Wisp", x, -3, level.transform, lamp);
                var wisp = entity.gameObject.AddComponent<Level109Wisp>();
                wisp.star = Scenes.Star(entity.transform);
                wisp.wispsController = wisps;
                return wisp;
            }).ToArray();
        });

        // One wisp in its lamp is not enough; the second one completes the level.
        Host.Drag(new Vector2(-2, -3), new Vector2(-2, 3));
        Host.Run(0.4f);
        Assert.False(Play.Passed(109));
        Host.Drag(new Vector2(2, -3), new Vector2(2, 3));
        Host.Run(0.4f);
        Assert.True(Play.Passed(109));
    }

    [Fact]
    public void Level110IsWonBySwappingShieldHalvesUntilEachCellHoldsOneShield()
    {
        Play.NewGame();
        Play.Level(110, level =>
        {
            var controller = new GameObject("Cells").AddComponent<Level110CellsController>();
            controller.controller = level;
            controller.door = Play.Sprite("Door", 0, 4, level.transform).transform;
            // Two cells sit at x = -2 and 2. Each tuple gives the cell's x and the ids of its left
            // and right halves, so the left cell holds ids 1 and 2 and the right cell 2 and 1.
            controller.cells = new[] { (-2f, 1, 2), (2f, 2, 1) }.Select(c =>
            {
                var cell = Play.Sprite("Cell", c.Item1, 0, level.transform).gameObject.AddComponent<Level110Cell>();
                cell.star = Scenes.Star(level.transform);
                foreach (var (state, id, dx) in new[] { (Level110ShieldPartState.LEFT, c.Item2, -0.25f), (Level110ShieldPartState.RIGHT, c.Item3, 0.25f) })
                {
                    // The halves sit 0.25 either side of the cell centre with colliders 0.5 wide,
                    // so the left cell's left half spans x = -2.5 to -2.
                    var part = Play.Add<Level110ShieldPart>(state.ToString(), c.Item1 + dx, 0, cell.transform);
                    part.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 1);
                    part.shieldState = state;
                    part.id = id;
                    part.cellsController = controller;
                }
                return cell;
            }).ToArray();
        });

        // Dragging the left cell's left half to (0, -3), away from both cells, is not a win. A
        // drag from the left cell's centre to the right cell's centre then is.
        Host.Drag(new Vector2(-2.25f, 0), new Vector2(0, -3));
        Host.Run(0.4f);
        Assert.False(Play.Passed(110));
        Host.Drag(new Vector2(-2, 0), new Vector2(2, 0));
        Host.Run(0.4f);
        Assert.True(Play.Passed(110));
    }

    [Fact]
    public void Level098IsWonByTheCodeOnItsKeypadAndAWrongCodeIsRefused()
    {
        Play.NewGame();
        // The whole level is one keypad at the origin with code "0998".
        Play.Level(98, level => Play.Add<Level098Keyboard>("Keyboard", 0, 0, level.transform).code = "0998");

        // After one click on the keypad, the wrong code gives "Error" and the right code, typed
        // next without another click, passes.
        Host.Click(Vector2.zero);
        Play.Type("1234");
        Assert.Equal("Error", Play.Sounds.Last());
        Play.Type("0998");
        Assert.True(Play.Passed(98));
    }

    [Fact]
    public void Level103IsWonByTheCodeTheTurnedGearsShow()
    {
        Play.NewGame();
        Level103Gears gears = null;
        Play.Level(103, level =>
        {
            gears = Play.Add<Level103Gears>("Gears", 0, -2, level.transform);
            gears.topGear = Play.Sprite("TopGear", 0, -1.5f, level.transform).transform;
            gears.bottomGear = Play.Sprite("BottomGear", 0, -2.5f, level.transform).transform;
            // The keypad at (0, 3) takes "270".
            Play.Add<Level103Keyboard>("Keyboard", 0, 3, level.transform).code = "270";
        });

        for (int i = 0; i < 2; i++)
        {
            Host.Click(new Vector2(0, -2));
            Host.Run(0.4f);
        }
        // Two clicks on the gears, 0.4 s apart, leave the top gear at 270 degrees, compared to two
        // decimal places, which matches the keypad code.
        Assert.Equal(270, gears.topGear.eulerAngles.z, 2);
        Host.Click(new Vector2(0, 3));
        Play.Type("270");
        Assert.True(Play.Passed(103));
    }

    [Fact]
    public void Level104IsWonByTheCodeOnTheTabletThatTheFullBasketDrops()
    {
        Play.NewGame();
        Level104Tablet tablet = null;
        Play.Level(104, level =>
        {
            Transform t = level.transform;
            var basket = Play.Sprite("Basket", 3, 0, t).gameObject.AddComponent<Level104Basket>();
            basket.starStones = Scenes.Star(t);
            basket.starBasket = Scenes.Star(t);
            // The stones at (-3, -4) and (-2, -4) both target the basket, which has two in-basket
            // stone sprites.
            basket.stonesEntity = new[] { -3f, -2f }.Select(x => Play.Piece("Stone", x, -4, t, basket.transform)).ToArray();
            basket.stonesOnBasket = new[] { Play.Sprite("StoneInBasket", 3, 0, t), Play.Sprite("StoneInBasket", 3, 0, t) };
            basket.tabletRope = new GameObject("TabletRope").transform;
            basket.basketRope = new GameObject("BasketRope").transform;
            tablet = Play.Add<Level104Tablet>("Tablet", -2, 3, t);
            // The tablet's collider starts disabled and the basket holds it.
            tablet.GetComponent<Collider2D>().enabled = false;
            tablet.tabletOnFloor = Play.Sprite("TabletOnFloor", -2, -1, t);
            basket.tablet = tablet.GetComponent<Collider2D>();
            Play.Add<Level104Keyboard>("Keyboard", 2, 3, t).code = "104";
        });

        // Clicking the tablet before the basket is full leaves its collider disabled.
        Host.Click(new Vector2(-2, 3));
        Assert.True(tablet.GetComponent<Collider2D>().enabled == false);
        // Both stones are dropped in the basket and the tablet is clicked. After 0.5 s the tablet
        // is at (-2, -1), where TabletOnFloor was placed.
        Host.Drag(new Vector2(-3, -4), new Vector2(3, 0));
        Host.Drag(new Vector2(-2, -4), new Vector2(3, 0));
        Host.Click(new Vector2(-2, 3));
        Host.Run(0.5f);
        Assert.Equal(new Vector3(-2, -1, 0), tablet.transform.position);

        // The keypad at (2, 3) then takes "104".
        Host.Click(new Vector2(2, 3));
        Play.Type("104");
        Assert.True(Play.Passed(104));
    }
}
