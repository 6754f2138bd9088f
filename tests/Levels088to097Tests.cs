/*
 * Plays levels 88 to 97 end to end. Each test starts a new game and wires the level's objects by
 * hand inside the Play.Level callback. It then drives clicks, drags, swipes, tilts and typed codes
 * through Host, EventSystem and Input, and checks Play.Passed before and after the deciding step.
 * Objects the assertions need later, such as lamps, the stone or the monocle, are captured into
 * locals from inside that callback, so they stay null until the callback has run. Most tests first
 * make a wrong or partial move and assert that it is refused, and only then make the winning one.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Levels 088 to 097, each played to its end through its own classes.</summary>
public class Levels088to097Tests
{
    /// <summary>A quick swipe: the pointer goes down, past the drag threshold, and up within a frame.</summary>
    private static void Swipe(Vector2 from, Vector2 to)
    {
        // Press, half-way move, end move and release all happen before the single Host.Frame, so
        // the level gets the whole gesture in one update. The half-way point gives the pointer a
        // step between start and end.
        EventSystem.PointerDown(from);
        EventSystem.PointerMove(Vector2.Lerp(from, to, 0.5f));
        EventSystem.PointerMove(to);
        EventSystem.PointerUp();
        Host.Frame();
    }

    [Fact]
    public void Level088IsWonByThreePatternsTheLastDoubleTappedAndTheButtonInTheBox()
    {
        Play.NewGame();
        Level088ButtonInFrontOfBox[] buttons = null;
        Level088ButtonInBox inBox = null;
        Level088Lamp[] lamps = null;
        Play.Level(88, level =>
        {
            Transform t = level.transform;
            // Three buttons sit at x = -1, 0 and 1 on y = -2. Each has its own on and off lamp
            // sprites just above it at y = -1, so digit i of a pattern maps to a click at x = i -
            // 1.
            buttons = Enumerable.Range(0, 3).Select(i =>
            {
                var b = Play.Add<Level088ButtonInFrontOfBox>("Button" + i, i - 1, -2, t);
                b.lampOn = Play.Sprite("On", i - 1, -1, t);
                b.lampOff = Play.Sprite("Off", i - 1, -1, t);
                return b;
            }).ToArray();
            var red = Play.Add<Level088RedButton>("Red", 0, 1.5f, t);
            red.buttons = buttons;
            // The same lamp array is handed to the red button and kept for the final assertion.
            // Lamp i sits at (i - 1, 3), with its on and off sprites at the same spot.
            red.lamps = lamps = Enumerable.Range(0, 3).Select(i =>
            {
                var lamp = Play.Sprite("Lamp" + i, i - 1, 3, t).gameObject.AddComponent<Level088Lamp>();
                lamp.onLamp = Play.Sprite("On", i - 1, 3, t);
                lamp.offLamp = Play.Sprite("Off", i - 1, 3, t);
                return lamp;
            }).ToArray();
            // There is one string per pattern, one digit per button, and the test enters them in
            // this same order.
            red.validValues = new[] { "100", "011", "111" };
            inBox = Play.Add<Level088ButtonInBox>("ButtonInBox", 3, -4, t);
            // The box button starts with its collider disabled, and the red button is given that
            // collider. The last click at (3, -4) is aimed at this button.
            inBox.GetComponent<Collider2D>().enabled = false;
            red.buttonInBox = inBox.GetComponent<Collider2D>();
            // The red button and the box button share the same two door transforms.
            red.leftDoor = inBox.leftDoorOnGround = new GameObject("LeftDoor").transform;
            red.rightDoor = inBox.rightDoorOnGround = new GameObject("RightDoor").transform;
            inBox.box = new GameObject("Box").transform;
        });

        // Pressing red with no button down must be refused: the last sound is "Error" and the
        // first lamp stays off.
        Host.Click(new Vector2(0, 1.5f));
        Host.Run(0.3f);
        Assert.Equal("Error", Play.Sounds.Last());
        Assert.False(lamps[0].IsActive);

        // For example, "011" clicks x = 0 and x = 1, skips x = -1, then presses red at (0, 1.5),
        // waiting 0.3 s after each pattern.
        foreach (string pattern in new[] { "100", "011", "111" })
        {
            for (int i = 0; i < 3; i++)
                if (pattern[i] == '1') Host.Click(new Vector2(i - 1, -2));
            Host.Click(new Vector2(0, 1.5f));
            if (pattern == "111") Host.Click(new Vector2(0, 1.5f)); // a double tap
            Host.Run(0.3f);
        }
        // After all three patterns and a further 1.2 s, the box button at (3, -4) is clicked. The
        // level then counts as passed with every lamp active.
        Host.Run(1.2f);
        Host.Click(new Vector2(3, -4));
        Host.Run(3f);
        Assert.True(lamps.All(l => l.IsActive));
        Assert.True(Play.Passed(88));
    }

    [Fact]
    public void Level089IsWonBySlidingBothLinesToTheirWords()
    {
        Play.NewGame();
        Play.Level(89, level =>
        {
            // Builds one line with a 1 x 4 collider at (x, 0), one cell per letter, each with a
            // letter child moved onto the cell. Vertical lines stack cells downward from y = 1.5,
            // so "DAEC" gets y = 1.5, 0.5, -0.5 and -1.5. Horizontal lines keep y = 0 and step x
            // by 0.1 per cell.
            Level089Line Line(string name, float x, string letters, string valid, bool vertical)
            {
                var line = Play.Add<Level089Line>(name, x, 0, level.transform);
                line.GetComponent<BoxCollider2D>().size = new Vector2(1, 4);
                line.validValue = valid;
                line.cells = letters.Select((c, i) =>
                {
                    var cell = Play.Sprite("Cell", x + (vertical ? 0 : i * 0.1f), vertical ? 1.5f - i : 0, line.transform).gameObject.AddComponent<Level089Cell>();
                    Play.Sprite(c.ToString(), 0, 0, cell.transform).gameObject.AddComponent<Level089Letter>().value = c.ToString();
                    cell.transform.GetChild(0).localPosition = Vector3.zero;
                    return cell;
                }).ToArray();
                return line;
            }
            Level089Line v = Line("Vertical", -2, "DAEC", "ABCD", true);
            Level089Line h = Line("Horizontal", 2, "FGB", "EFG", false);
            // Each line names the other as enemyLine, and both get the same door sprite.
            v.enemyLine = h;
            h.enemyLine = v;
            v.door = h.door = Play.Sprite("Door", 0, 3, level.transform);
        });

        // A down swipe and then an up swipe on the vertical line at x = -2 do not pass the level.
        Swipe(new Vector2(-2, 0), new Vector2(-2, -1));
        Swipe(new Vector2(-2, 0), new Vector2(-2, 1));
        Assert.False(Play.Passed(89));

        // One more upward slide of the vertical line and a rightward slide of the horizontal line
        // at x = 2 win it.
        Swipe(new Vector2(-2, 0), new Vector2(-2, 1));
        Swipe(new Vector2(2, 0), new Vector2(3, 0));
        Assert.True(Play.Passed(89));
    }

    [Fact]
    public void Level090IsWonBySettingEachFramesWeight()
    {
        Play.NewGame();
        Level090Controller frame = null;
        Play.Level(90, level =>
        {
            frame = Play.Add<Level090Controller>("Frame", 0, 1, level.transform);
            var weight = Play.Add<Level090Weight>("Weight", 0, -2, level.transform);
            frame.weight = weight;
            weight.frameController = frame;
            weight.numberOfWeight = Play.Sprite("WeightNumber", 0, -2, level.transform);
            frame.numberOfFrame = Play.Sprite("FrameNumber", 0, 1, level.transform);
            // There are six digit sprites named "0" to "5". The value starts at all 2s and must
            // reach 3, 2, 2, 2, 2, 4, which differs only in the first and last slots.
            frame.numbers = Enumerable.Range(0, 6).Select(n => new Sprite(n.ToString())).ToArray();
            frame.value = new[] { 2, 2, 2, 2, 2, 2 };
            frame.validValue = new[] { 3, 2, 2, 2, 2, 4 };
            frame.screen = new GameObject("Screen").transform;
            frame.leftDoor = new GameObject("LeftDoor").transform;
            frame.rightDoor = new GameObject("RightDoor").transform;
            frame.particles = new[] { new GameObject("Sparks").AddComponent<ParticleSystem>() };
            // The dot sits on the frame at (0, 1), so clicks at that point go to the frame's dot.
            Play.Sprite("Dot", 0, 1, level.transform).gameObject.AddComponent<Level090Dot>().frameController = frame;
        });

        // This clicks the weight at (0, -2), then the frame spot at (0, 1) five times, then the
        // weight again. After 0.5 s that is still not a win.
        Host.Click(new Vector2(0, -2));
        for (int i = 0; i < 5; i++)
            Host.Click(new Vector2(0, 1));
        Host.Click(new Vector2(0, -2));
        Host.Run(0.5f);
        Assert.False(Play.Passed(90));

        // A third click on the weight and 2.5 s finish the level, and the frame reports
        // IsComplete.
        Host.Click(new Vector2(0, -2));
        Host.Run(2.5f);
        Assert.True(Play.Passed(90));
        Assert.True(frame.IsComplete);
    }

    [Fact]
    public void Level091IsWonByFillingEveryCircleWithItsElements()
    {
        Play.NewGame();
        Play.Level(91, level =>
        {
            var controller = new GameObject("Circles").AddComponent<Level091CirclesContoller>();
            controller.controller = level;
            controller.deactiveElements = new[] { new GameObject("Wall").transform };
            // There are two circles at x = -2 and 2, y = 2, and each owns three pieces at x - 1 +
            // i, y = -2 - |x| = -4. The left circle's pieces are at x = -3, -2, -1 and the right
            // one's at 1, 2, 3. Each piece's obj is its own circle.
            controller.circles = new[] { -2f, 2f }.Select(x =>
            {
                var circle = Play.Add<Level091Circle>("Circle", x, 2, level.transform);
                circle.circleController = controller;
                circle.elements = Enumerable.Range(0, 3).Select(i => Play.Sprite("Element", x, 2, circle.transform)).ToArray();
                circle.entityElements = Enumerable.Range(0, 3).Select(i =>
                {
                    var element = Play.Add<Entity>("Piece", x - 1 + i, -2 - Math.Abs(x), level.transform);
                    element.obj = circle.transform;
                    return element;
                }).ToArray();
                return circle;
            }).ToArray();
        });

        foreach (float x in new[] { -2f, 2f })
            for (int i = 0; i < 3; i++)
            {
                // This check runs before each of the six drags, so the level must stay unpassed
                // through the fifth piece. The sixth is only checked after the 0.4 s run.
                Assert.False(Play.Passed(91));
                Host.Drag(new Vector2(x - 1 + i, -2 - Math.Abs(x)), new Vector2(x, 2));
            }
        Host.Run(0.4f);
        Assert.True(Play.Passed(91));
    }

    [Fact]
    public void Level092IsWonByTurningTheShuffledItemsBack()
    {
        Play.NewGame();
        Level092Button[] buttons = null;
        Play.Level(92, level =>
        {
            var puzzle = new GameObject("Puzzle").AddComponent<Level092PuzzleController>();
            puzzle.controller = level;
            // Twelve cells sit at x = -6 to 5, y = 2, each holding its own item as validItem.
            puzzle.cells = Enumerable.Range(0, 12).Select(i =>
            {
                var cell = Play.Sprite("Cell", i - 6, 2, level.transform).gameObject.AddComponent<Level092Cell>();
                cell.validItem = Play.Sprite("Item" + i, i - 6, 2, cell.transform).transform;
                return cell;
            }).ToArray();
            puzzle.buttons = buttons = Enumerable.Range(0, 10).Select(k =>
            {
                var button = Play.Add<Level092Button>("Button" + k, k - 4.5f, -4, level.transform);
                button.controller = puzzle;
                // Button k sits at x = k - 4.5 and turns cells k to k + 3, wrapping past 11. For
                // example, button 9 gets cells 9, 10, 11 and 0.
                button.cells = Enumerable.Range(k, 4).Select(i => puzzle.cells[i % 12]).ToArray();
                // Every button starts with its collider disabled, and the test waits 5 s before
                // its first click.
                button.GetComponent<Collider2D>().enabled = false;
                return button;
            }).ToArray();
        });
        // After the wait, each digit is a button index, since k - '0' - 4.5 is button k's x; '7',
        // for instance, clicks x = 2.5. The digits are replayed last-first with three clicks each,
        // undoing those turns in reverse order.
        Host.Run(5f);

        // Each button turns four items one step round; three turns undo one.
        foreach (char k in "04721891061347850".Reverse())
            for (int i = 0; i < 3; i++)
                Host.Click(new Vector2(k - '0' - 4.5f, -4));
        Host.Run(0.5f);
        Assert.True(Play.Passed(92));
        // Once solved, button 0's component is disabled.
        Assert.False(buttons[0].enabled);
    }

    [Fact]
    public void Level093IsWonByFillingTheJarAtTheBeeAndFreeingTheKey()
    {
        Play.NewGame();
        Level093Stone stone = null;
        Play.Level(93, level =>
        {
            var jar = Play.Add<Level093Jar>("Jar", -3, -3, level.transform);
            jar.shadow = Play.Sprite("Shadow", -3, -3.5f, level.transform);
            // The jar's Entity starts disabled and is the stone's jarEntity. Its drop target is
            // the stone, while the key's target is the door at (0, 4).
            var jarEntity = jar.gameObject.AddComponent<Entity>();
            jarEntity.enabled = false;
            var bee = Play.Add<Level093Bee>("Bee", 3, 3, level.transform);
            bee.jar = jar;
            bee.particles = bee.gameObject.AddComponent<ParticleSystem>();
            stone = Play.Add<Level093Stone>("Stone", 0, 0, level.transform);
            stone.gameObject.AddComponent<Animator>();
            stone.jarEntity = jarEntity;
            jarEntity.obj = stone.transform;
            var key = Play.Add<Entity>("Key", 3, -3, level.transform);
            // The key's collider starts disabled and is handed to the stone.
            key.GetComponent<Collider2D>().enabled = false;
            stone.key = key.GetComponent<Collider2D>();
            stone.door = Play.Sprite("Door", 0, 4, level.transform).transform;
            key.obj = stone.door;
        });
        Host.Run(2.5f);

        // This clicks the bee at (3, 3), then holds the jar and carries it toward (3, 2.5), just
        // under the bee, one frame per step. t = 0.02 gives (-2.88, -2.89), 0.5 gives (0, -0.25)
        // and 1 gives (3, 2.5).
        Host.Click(new Vector2(3, 3));
        EventSystem.PointerDown(new Vector2(-3, -3));
        foreach (float t in new[] { 0.02f, 0.5f, 1f })
        {
            EventSystem.PointerMove(Vector2.Lerp(new Vector2(-3, -3), new Vector2(3, 2.5f), t));
            Host.Frame();
        }
        // The jar is held near the bee for 2.2 s before release, and afterwards its Entity must be
        // enabled.
        Host.Run(2.2f);
        EventSystem.PointerUp();
        Host.Run(0.6f);
        Assert.True(stone.jarEntity.enabled);

        // Dropping the jar on the stone and waiting 1.2 s comes before the key at (3, -3) is
        // dragged to the door.
        Host.Drag(new Vector2(-3, -3), stone.transform.position);
        Host.Run(1.2f);
        Host.Drag(new Vector2(3, -3), new Vector2(0, 4));
        Assert.True(Play.Passed(93));
    }

    [Fact]
    public void Level094IsWonByTurningTheSandClockTiltingThePhoneAndTheKey()
    {
        Play.NewGame();
        Level094Shield shield = null;
        Play.Level(94, level =>
        {
            var clock = Play.Add<Level094Clock>("Clock", -2, 0, level.transform);
            clock.sandParticles = clock.gameObject.AddComponent<ParticleSystem>();
            clock.clockLamp = Play.Sprite("Lamp", -2, 1, level.transform);
            clock.leftHolder = new GameObject("LeftHolder").transform;
            clock.rightHolder = new GameObject("RightHolder").transform;
            shield = Play.Sprite("Shield", 2, 2, level.transform).gameObject.AddComponent<Level094Shield>();
            shield.clockController = clock;
            shield.starBtn = Scenes.Star(shield.transform);
            var button = Play.Add<Level094Button>("Button", 2, 2, level.transform);
            // The button shares the shield's position (2, 2) and starts with its collider
            // disabled; the shield holds that collider.
            button.GetComponent<Collider2D>().enabled = false;
            shield.button = button.GetComponent<Collider2D>();
            button.hiddenSmallDoor = new GameObject("SmallDoor").transform;
            button.door = Play.Sprite("Door", 0, 4, level.transform).transform;
            button.hiddenElements = new[] { Play.Sprite("Hidden", 0, 4, level.transform) };
            var key = Play.Add<Entity>("Key", 2, -3, level.transform);
            // The key's collider also starts disabled and belongs to the button, and the key's
            // target is the door.
            key.GetComponent<Collider2D>().enabled = false;
            key.obj = button.door;
            button.key = key.GetComponent<Collider2D>();
        });

        // With acceleration pointing along +y, a short drag of the clock to the right does not
        // start the sand.
        Input.acceleration = new Vector3(0, 1, 0);
        Host.Run(0.5f);
        Host.Drag(new Vector2(-2, 0), new Vector2(-1, 0.2f));
        Host.Run(0.6f);
        Assert.False(shield.clockController.IsActiveSand);

        // The sequence is: tilt to -y, drag the clock down to (-2, -2), tilt back and wait. Then
        // the shield spot at (2, 2) is clicked and the key at (2, -3) goes to the door.
        Input.acceleration = new Vector3(0, -1, 0);
        Host.Drag(new Vector2(-2, 0), new Vector2(-2, -2));
        Host.Run(0.6f);
        Input.acceleration = new Vector3(0, 1, 0);
        Host.Run(1f);
        Host.Click(new Vector2(2, 2));
        Host.Run(1f);
        Host.Drag(new Vector2(2, -3), new Vector2(0, 4));
        Host.Run(0.3f);
        Assert.True(Play.Passed(94));
    }

    [Fact]
    public void Level095IsWonByMergingTilesToTheSeventhStageAndTheKeyAndNoSpawnLandsOnATile()
    {
        Play.NewGame();
        UnityEngine.Random.InitState(1); // a game where the spawn's draws once miss the last free cells
        // The resource path "Level095/FirstStage" is answered by this factory, which returns a
        // bare object with a SpriteRenderer and a Level095Item. It is registered before the level
        // is built.
        Host.RegisterResource("Level095/FirstStage", () =>
        {
            var item = new GameObject("FirstStage");
            item.AddComponent<SpriteRenderer>();
            item.AddComponent<Level095Item>();
            return item;
        });
        Level095CellsController grid = null;
        Play.Level(95, level =>
        {
            GameObject field = Scenes.Sprite("Grid", Vector3.zero, level.transform);
            field.AddComponent<BoxCollider2D>().size = new Vector2(4, 4);
            grid = field.AddComponent<Level095CellsController>();
            grid.controller = level;
            grid.starLock = Scenes.Star(level.transform);
            grid.starField = Scenes.Star(level.transform);
            grid.starKey = Scenes.Star(level.transform);
            // Sixteen cells form a 4 x 4 grid centred on the origin. i / 4 is integer division, so
            // cell 5 sits at (-0.5, 0.5) and cell 15 at (1.5, -1.5).
            for (int i = 0; i < 16; i++)
                Play.Sprite("Cell", i % 4 - 1.5f, 1.5f - i / 4, grid.transform).gameObject.AddComponent<Level095Cell>();
            // There are seven stage sprites, Stage0 to Stage6.
            grid.stages = Enumerable.Range(0, 7).Select(n => new Sprite("Stage" + n)).ToArray();
            grid.stackWrapper = new GameObject("Stack").transform;
            grid.seventhStagePartTwo = Play.Sprite("SeventhStagePartTwo", 0, 0, level.transform);
            grid.door = Play.Sprite("Door", 0, 4, level.transform).transform;
            grid.key = Play.Sprite("Key", 3, -4, level.transform);
            // The key draws with sorting order 1, gets a box collider, and its Entity's target is
            // the door.
            grid.key.sortingOrder = 1;
            grid.key.gameObject.AddComponent<BoxCollider2D>();
            grid.key.gameObject.AddComponent<Entity>().obj = grid.door;
        });

        // Corner play: down and left while they move anything, else right, else up.
        string Board() => string.Concat(grid.GetComponentsInChildren<Level095Cell>().Select(c => c.GetChild()?.itemType.ToString() ?? "-"));
        // Board writes each cell as its child's itemType, or "-" when the cell is empty. Comparing
        // two such strings tells whether a swipe changed anything.
        Vector2[] directions = { Vector2.down, Vector2.left, Vector2.right, Vector2.up };
        // The test plays at most 2000 rounds. In each round the directions are tried in order, and
        // the first one that changes the board or completes the grid ends the round. Up is only
        // swiped when down, left and right all leave the board unchanged.
        for (int move = 0; move < 2000 && !grid.IsComplete; move++)
            foreach (Vector2 direction in directions)
            {
                string before = Board();
                // Each swipe starts at the grid's centre and moves one unit in the chosen
                // direction.
                Swipe(Vector2.zero, direction);
                // After every swipe no cell may hold more than one child, which catches a tile
                // placed on an occupied cell.
                Assert.DoesNotContain(grid.GetComponentsInChildren<Level095Cell>(), c => c.transform.childCount > 1);
                if (Board() != before || grid.IsComplete) break;
            }
        Assert.True(grid.IsComplete);

        Host.Run(0.5f);
        // The key is dragged from wherever it is now to the door at (0, 4).
        Host.Drag(grid.key.transform.position, new Vector2(0, 4));
        Host.Run(0.3f);
        Assert.True(Play.Passed(95));
    }

    [Fact]
    public void Level097IsWonBySlowingTimeAndTakingTheKeyFromTheRabbit()
    {
        Play.NewGame();
        Level097Key key = null;
        Play.Level(97, level =>
        {
            var rabbit = Play.Sprite("Rabbit", 0, -2, level.transform).gameObject.AddComponent<Level097Rabbit>();
            rabbit.rabbit = rabbit.gameObject.AddComponent<Animator>();
            var clock = Play.Add<Level097Clock>("Clock", -3, 3, level.transform);
            clock.rabbitController = rabbit;
            rabbit.clock = clock.gameObject.AddComponent<Animator>();
            // The key is created under the rabbit's transform and starts with its collider
            // disabled; the rabbit holds it as keyEntity.
            key = Play.Add<Level097Key>("Key", 0.55f, -2, rabbit.transform);
            key.GetComponent<Collider2D>().enabled = false;
            rabbit.keyEntity = key;
            key.rabbit = rabbit.transform;
            key.main = level.transform;
            key.clockController = clock;
            key.door = Play.Sprite("Door", 3, 3, level.transform).transform;
            key.obj = key.door;
        });
        Host.Run(0.5f);

        // Dragging from the key's current position to the door at (3, 3) fails while the clock has
        // not been clicked.
        Host.Drag(key.transform.position, new Vector2(3, 3));
        Assert.False(Play.Passed(97));

        // After clicking the clock at (-3, 3) and waiting 0.3 s, the same drag passes the level.
        Host.Click(new Vector2(-3, 3));
        Host.Run(0.3f);
        Host.Drag(key.transform.position, new Vector2(3, 3));
        Host.Run(0.5f);
        Assert.True(Play.Passed(97));
    }

    [Fact]
    public void Level096IsWonByTheCodeThatTheAssembledMonocleRevealsAgainAfterMovingAway()
    {
        Play.NewGame();
        Level096Monocle monocle = null;
        Play.Level(96, level =>
        {
            Transform t = level.transform;
            monocle = Play.Add<Level096Monocle>("Monocle", 0, -3, t);
            monocle.GetComponent<Collider2D>().enabled = false;
            monocle.linz = Play.Sprite("Lens", 0, -3, t);
            monocle.stars = new TutorialStar[0];
            // Two part buttons, SmallMonocle at (-2, -4) and Glass at (2, -4), both call AddedPart
            // with their own transform.
            foreach (string part in new[] { "SmallMonocle", "Glass" })
            {
                GameObject button = Play.Button(part, part == "Glass" ? 2 : -2, -4, t, null);
                button.GetComponent<Play.SceneButton>().onClick = () => monocle.AddedPart(button.transform);
            }
            var keyboard = Play.Add<Level096Keyboard>("Keyboard", 0, 3, t);
            keyboard.code = "96";
            keyboard.monocle = monocle.gameObject;
            // The two numbers sit at x = -2 and 2, y = 0. Each has one Dot child and the monocle
            // as bigMonocle.
            keyboard.numbers = new[] { -2f, 2f }.Select(x =>
            {
                var number = Play.Sprite("Number", x, 0, t).gameObject.AddComponent<Level096Number>();
                number.bigMonocle = monocle;
                number.dots = new[] { Play.Sprite("Dot", x, 0, number.transform) };
                return number;
            }).ToArray();
        });

        // Glass before SmallMonocle is refused with "Error". The small monocle first and then the
        // glass is the accepted order.
        Host.Click(new Vector2(2, -4));
        Assert.Equal("Error", Play.Sounds.Last());
        Host.Click(new Vector2(-2, -4));
        Host.Run(0.6f);
        Host.Click(new Vector2(2, -4));
        Host.Run(0.6f);
        // The assembled monocle is dragged from (0, -3) onto the left number at (-2, 0). The
        // assertion holds only when the monocle now sits above y = -1 and the found Dot has alpha
        // 1.
        Host.Drag(new Vector2(0, -3), new Vector2(-2, 0));
        Host.Run(0.6f);
        Assert.Equal(1, monocle.GetComponent<Level096Monocle>().transform.position.y > -1 ? GameObject.Find("Dot").GetComponent<SpriteRenderer>().color.a : 0);
        // Moving the monocle away to (0, -1) makes the dot transparent (alpha 0), and bringing it
        // back makes it opaque again.
        Host.Drag(new Vector2(-2, 0), new Vector2(0, -1));
        Host.Run(0.6f);
        Assert.Equal(0, GameObject.Find("Dot").GetComponent<SpriteRenderer>().color.a);
        Host.Drag(new Vector2(0, -1), new Vector2(-2, 0));
        Host.Run(0.6f);
        Assert.Equal(1, GameObject.Find("Dot").GetComponent<SpriteRenderer>().color.a);

        // The keyboard at (0, 3) takes code 96, after which the monocle object is inactive.
        Host.Click(new Vector2(0, 3));
        Play.Type("96");
        Assert.True(Play.Passed(96));
        Assert.False(monocle.gameObject.activeSelf);
    }
}
