/*
 * Each test starts a new game, builds one level's objects in the setup callback given to
 * Play.Level, then plays it with Host clicks, drags and timed runs or raw EventSystem pointer
 * events. It asserts on Play.Passed, the recorded Play.Sounds and the state of the level's
 * components. Box makes a sprite with a 1x1 collider that can start off, and Circle drags the
 * pointer round an arc, which the crank and wheel levels use. The fixed Host.Run waits between
 * inputs are part of each sequence, so an assert placed after a shorter wait can see a state that
 * is not yet reached.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Levels 031 to 042: each played to its end by its moves, and the wrong moves that their code checks.</summary>
public class Levels031to042Tests
{
    /// <summary>A plain sprite under parent with a 1x1 box collider, enabled or not.</summary>
    static GameObject Box(string name, float x, float y, Transform parent, bool enabled = true)
    {
        GameObject go = Scenes.Sprite(name, new Vector3(x, y, 0), parent);
        // The enabled flag goes straight to the new collider, so a Box made with false starts
        // unclickable; the safe level later asserts that such a cheese collider is still off.
        go.AddComponent<BoxCollider2D>().enabled = enabled;
        return go;
    }

    /// <summary>Presses on a circle round center at the first angle and moves along it through the others, 5 degrees a frame.</summary>
    static void Circle(Vector2 center, float radius, params float[] degrees)
    {
        // Maps an angle in degrees to a point on the circle, counterclockwise from the positive x
        // axis; for center (-2, 1), radius 0.45 and 90 degrees this gives about (-2, 1.45).
        Func<float, Vector2> at = d => center + new Vector2(Mathf.Cos(d * Mathf.Deg2Rad), Mathf.Sin(d * Mathf.Deg2Rad)) * radius;
        EventSystem.PointerDown(at(degrees[0]));
        // One frame runs after the press so it is handled before the first move.
        Host.Frame();
        // Each leg walks from the previous angle to the next, and the sign of the gap sets the
        // way: 0 to -360 is clockwise in 72 steps of 5 degrees, 0 to 1080 counterclockwise in 216
        // steps.
        for (int i = 1; i < degrees.Length; i++)
            for (float d = degrees[i - 1]; Mathf.Abs(degrees[i] - d) > 0.01f;)
            {
                // MoveTowards never passes the target, so a leg whose length is not a multiple of
                // 5 ends on a short step: 88 to -90 is 35 steps of 5 and one of 3. The loop stops
                // once within 0.01 degrees.
                d = Mathf.MoveTowards(d, degrees[i], 5);
                EventSystem.PointerMove(at(d));
                Host.Frame();
            }
        // One press and one release cover all the legs, so several direction changes happen inside
        // a single drag.
        EventSystem.PointerUp();
        Host.Frame();
    }

    [Fact]
    public void Level031IsWonByTheRightCodeOnTheKeypadAndAWrongCodeIsRefused()
    {
        // The keypad sits at the origin and the opened door sprite 3 above it.
        Play.NewGame();
        Level031Keyboard keyboard = null;
        Play.Level(31, level =>
        {
            keyboard = Play.Add<Level031Keyboard>("Keyboard", 0, 0, level.transform);
            keyboard.code = "1942";
            keyboard.openedDoor = Scenes.Sprite("OpenedDoor", new Vector3(0, 3, 0), level.transform).GetComponent<SpriteRenderer>();
        });

        // The click on the keypad comes first, before any digits are typed.
        Host.Click(new Vector2(0, 0));
        // 1924 swaps the last two digits of 1942, so the latest sound must be Error.
        Play.Type("1924");
        Assert.Equal("Error", Play.Sounds[^1]);
        Play.Type("1942");
        Assert.True(Play.Passed(31));
        // After the right code the keypad's own collider is off.
        Assert.False(keyboard.GetComponent<Collider2D>().enabled);
        Assert.Contains("Unlock", Play.Sounds);
    }

    [Fact]
    public void Level032IsWonByMovingTheBushPuttingTheCrankInTheWallAndCrankingTheDoorUp()
    {
        Play.NewGame();
        Level032Lever crank = null;
        Play.Level(32, level =>
        {
            Level032Bush bush = Play.Add<Level032Bush>("Bush", 1, -2, level.transform);
            // The bush and the Crank object share x 1 and y -2; only the bush is moved to z -1.
            bush.transform.position = new Vector3(1, -2, -1);
            bush.distance = 2;
            bush.limit = 0.3f;
            crank = Play.Add<Level032Lever>("CrankInWall", -2, 1, level.transform);
            // The crank in the wall starts unclickable; the assert after the bush and crank steps
            // checks that it has been turned on.
            crank.GetComponent<Collider2D>().enabled = false;
            crank.door = Scenes.Sprite("Door", new Vector3(2, 1.65f, 0), level.transform).transform;
            Level032Cellar cellar = Play.Add<Level032Cellar>("Crank", 1, -2, level.transform);
            cellar.cellarInWall = crank.GetComponent<SpriteRenderer>();
        });

        // The drag is 2 units to the right, equal to the bush's distance of 2.
        Host.Drag(new Vector2(1, -2), new Vector2(3, -2));
        Host.Run(0.6f);
        // A click at the spot the bush moved away from, where the Crank object stands.
        Host.Click(new Vector2(1, -2));
        Host.Run(1.4f);
        Assert.True(crank.GetComponent<Collider2D>().enabled);

        // One full clockwise turn on a 0.45 radius around the crank in the wall; the assert after
        // it finds the door still at y 1.65.
        Circle(new Vector2(-2, 1), 0.45f, 0, -360);
        Assert.Equal(1.65f, crank.door.localPosition.y);
        // Three full counterclockwise turns, 1080 degrees, win the level.
        Circle(new Vector2(-2, 1), 0.45f, 0, 1080);
        Assert.True(Play.Passed(32));
    }

    [Fact]
    public void Level033IsWonByStackingTheCheesesOnTheFirstPegAndRefusesABigOneOnASmallOne()
    {
        Play.NewGame();
        Level033Plase[] pegs = new Level033Plase[3];
        Level033Cheese middle = null;
        Play.Level(33, level =>
        {
            Level033PlaceController places = Play.Add<Level033PlaceController>("Places", 0, 3, level.transform);
            places.door = Scenes.Sprite("Door", new Vector3(0, 4, 0), level.transform).GetComponent<SpriteRenderer>();
            places.mouse = Scenes.Sprite("Mouse", new Vector3(0, 4, 1), level.transform).transform;
            for (int i = 0; i < 3; i++)
            {
                pegs[i] = Play.Add<Level033Plase>("Peg" + i, 2 * i - 2, -1, level.transform);
                pegs[i].placeController = places;
            }
            places.places = pegs;
            // All three cheeses start under the middle peg, added big, middle, small, each at that
            // peg's position.
            foreach (Level033Cheese.Type type in new[] { Level033Cheese.Type.BIG, Level033Cheese.Type.MIDDLE, Level033Cheese.Type.SMALL })
            {
                Level033Cheese cheese = Scenes.Sprite(type.ToString(), new Vector3(0, -1, 0), pegs[1].transform).AddComponent<Level033Cheese>();
                cheese.type = type;
                if (type == Level033Cheese.Type.MIDDLE) middle = cheese;
            }
        });
        // A move clicks the source peg, then the target; peg index 0, 1, 2 maps to x -2, 0, 2
        // through 2 * index - 2.
        Action<int, int> move = (from, to) => { Host.Click(new Vector2(2 * from - 2, -1)); Host.Click(new Vector2(2 * to - 2, -1)); };

        move(1, 0);
        // The second move from peg 1 to peg 0 is the refused one: the middle cheese's parent is
        // still peg 1 afterwards.
        move(1, 0);
        Assert.Equal(pegs[1].transform, middle.transform.parent);
        Host.Click(new Vector2(2, -1));
        move(0, 2);
        move(1, 0);
        move(2, 1);
        move(2, 0);
        // One move short of the full stack, the level is not passed.
        Assert.False(Play.Passed(33));
        move(1, 0);
        // The pass is only checked after 1.5 seconds of running.
        Host.Run(1.5f);
        Assert.True(Play.Passed(33));
    }

    [Fact]
    public void Level034IsWonByPressingTheThreeButtonsWithinASecond()
    {
        Play.NewGame();
        Play.Level(34, level =>
        {
            Level034BtnController buttons = Play.Add<Level034BtnController>("Buttons", 0, 4, level.transform);
            buttons.buttons = new Level034CheeseBtn[3];
            for (int i = 0; i < 3; i++)
            {
                buttons.buttons[i] = Play.Add<Level034CheeseBtn>("Button" + i, 2 * i - 2, 0, level.transform);
                buttons.buttons[i].btnController = buttons;
                buttons.buttons[i].cheeseRendUnderwater = Scenes.Sprite("Underwater" + i, new Vector3(2 * i - 2, -2, 0), level.transform).GetComponent<SpriteRenderer>();
            }
        });

        // The first button, then a 1.1 second wait, so the three presses below do not all fall
        // within one second and the level stays unpassed.
        Host.Click(new Vector2(-2, 0));
        Host.Run(1.1f);
        Host.Click(new Vector2(0, 0));
        Host.Click(new Vector2(2, 0));
        Assert.False(Play.Passed(34));
        // Pressing the first button again puts all three presses within the last second.
        Host.Click(new Vector2(-2, 0));
        Assert.True(Play.Passed(34));
    }

    /// <summary>Level 35 in a new game: two cheeses, at x -1 turned right once and at x 1 three times.</summary>
    private static void Level035Cheeses()
    {
        Play.NewGame();
        Play.Level(35, level =>
        {
            Level035Controller cheeses = Play.Add<Level035Controller>("Cheeses", 0, 4, level.transform);
            cheeses.door = Scenes.Sprite("Door", new Vector3(0, 3, 0), level.transform).transform;
            cheeses.cheeses = new[] { Play.Add<Level035Cheese>("Cheese0", -1, 0, level.transform), Play.Add<Level035Cheese>("Cheese1", 1, 0, level.transform) };
            cheeses.cheeses[0].validState = 1;
            cheeses.cheeses[1].validState = 3;
            foreach (Level035Cheese cheese in cheeses.cheeses) cheese.controller = cheeses;
        });
    }

    [Fact]
    public void Level035IsWonByTurningEachCheeseToItsPlace()
    {
        Level035Cheeses();
        // Cheese 0 at x -1 needs one turn; each click is followed by 0.8 seconds.
        Host.Click(new Vector2(-1, 0));
        Host.Run(0.8f);
        // Three turns for cheese 1 at x 1, its validState of 3.
        for (int i = 0; i < 3; i++)
        {
            Host.Click(new Vector2(1, 0));
            Host.Run(0.8f);
        }
        // Right after the last turn's 0.8 seconds the level is not passed yet; 1.2 more seconds
        // pass it.
        Assert.False(Play.Passed(35));
        Host.Run(1.2f);
        Assert.True(Play.Passed(35));
    }

    [Fact]
    public void Level035OpensOnceWhenTheLastTurnEndsAfterAnotherCheesesTurn()
    {
        Level035Cheeses();
        // Two of cheese 1's three turns, each allowed to finish.
        for (int i = 0; i < 2; i++) { Host.Click(new Vector2(1, 0)); Host.Run(0.8f); }
        Host.Click(new Vector2(-1, 0));
        // Only 0.2 seconds after cheese 0 is clicked, cheese 1 gets its third turn, so the last
        // turn to end is cheese 1's while cheese 0's has started before it.
        Host.Run(0.2f);
        Host.Click(new Vector2(1, 0));
        Host.Run(3);
        Assert.True(Play.Passed(35));
        // Exactly one Unlock sound, however the two turns overlapped.
        Assert.Single(Play.Sounds.FindAll(s => s == "Unlock"));
    }

    [Fact]
    public void Level036IsWonByOpeningTheSafeThatTheNumberLeadsToAndGivingTheCheeseToTheMouse()
    {
        Play.NewGame();
        // Seeding Unity's random generator before the level is built makes the number the level
        // shows repeat from run to run.
        UnityEngine.Random.InitState(36);
        Level036SafesController safes = null;
        Play.Level(36, level =>
        {
            safes = Play.Add<Level036SafesController>("Safes", 0, -4, level.transform);
            safes.redLight = Scenes.Sprite("RedLight", new Vector3(-1, 4, 0), level.transform).GetComponent<SpriteRenderer>();
            safes.greenLight = Scenes.Sprite("GreenLight", new Vector3(1, 4, 0), level.transform).GetComponent<SpriteRenderer>();
            safes.numbersRenderer = Scenes.Sprite("Number", new Vector3(0, 4, 0), level.transform).GetComponent<SpriteRenderer>();
            safes.numbers = new Sprite[10];
            for (int i = 0; i < 10; i++) safes.numbers[i] = new Sprite(i.ToString());
            safes.door = Scenes.Sprite("Door", new Vector3(0, 2.5f, 0), level.transform).transform;
            safes.safes = new Level036Safe[6];
            for (int i = 0; i < 6; i++)
            {
                // Safes 1 to 3 form the top row at y 1 and 4 to 6 the bottom row at y -1, with x
                // -2, 0, 2 from 2 * (i % 3) - 2.
                Level036Safe safe = safes.safes[i] = Play.Add<Level036Safe>("Safe" + (i + 1), 2 * (i % 3) - 2, i < 3 ? 1 : -1, level.transform);
                safe.id = i + 1;
                safe.safesController = safes;
                safe.openedSafe = Scenes.Sprite("Opened", safe.transform.position, safe.transform).GetComponent<SpriteRenderer>();
                GameObject cheese = Box("Cheese", safe.transform.position.x, safe.transform.position.y, safe.transform, false);
                // Each cheese sits 1 nearer the camera than its safe, starts unclickable and has
                // the door as its drag target.
                cheese.transform.position += Vector3.back;
                cheese.AddComponent<Entity>().obj = safes.door;
                safe.cheese = cheese.GetComponent<SpriteRenderer>();
            }
        });
        // Used only from 4 onward, next cycles through ids 1 to 6 as 4, 1, 3, 6, 2, 5 and back to
        // 4; entry 0 maps to itself and is never reached from 4.
        int[] next = { 0, 3, 5, 6, 1, 4, 2 };
        Func<int, int> shuffled = from =>
        {
            // Applies next as many times as the index of the shown number sprite; with numbers[2]
            // shown, shuffled(4) is next[next[4]] = next[1] = 3.
            for (int steps = Array.IndexOf(safes.numbers, safes.numbersRenderer.sprite); steps > 0; steps--) from = next[from];
            return from;
        };
        Func<int, Vector2> at = id => safes.safes[id - 1].transform.position;

        // The number is read only after 4 seconds of running.
        Host.Run(4f);
        int right = shuffled(4);
        // right % 6 + 1 is the id after right in the ring 1 to 6, with 6 going to 1, so this
        // clicks a neighbour of the right safe; with right 3 it is safe 4, and its cheese collider
        // must stay off.
        Host.Click(at(right % 6 + 1));
        Assert.False(safes.safes[right % 6].cheese.GetComponent<Collider2D>().enabled);
        Host.Run(4f);
        // The second round starts from the previous answer, not from 4.
        right = shuffled(right);
        Host.Click(at(right));
        // Click the right safe open, then drag its cheese from the safe onto the door at (0, 2.5).
        Host.Drag(at(right), new Vector2(0, 2.5f));
        Assert.True(Play.Passed(36));
    }

    [Fact]
    public void Level037IsWonByRingingTheBellsInOrderAndAWrongBellIsAnError()
    {
        Play.NewGame();
        Play.Level(37, level =>
        {
            Level037BtnController bells = Play.Add<Level037BtnController>("Bells", 0, 4, level.transform);
            // The code is 3121 over bells valued 1, 2, 3 at x -2, 0, 2.
            bells.validValue = "3121";
            bells.door = Scenes.Sprite("Door", new Vector3(0, 3, 0), level.transform).transform;
            bells.buttons = new Collider2D[3];
            for (int i = 0; i < 3; i++)
            {
                Level037Button button = Play.Add<Level037Button>("Bell" + (i + 1), 2 * i - 2, 0, level.transform);
                button.value = (i + 1).ToString();
                button.bell = button.transform;
                button.btnController = bells;
                bells.buttons[i] = button.GetComponent<Collider2D>();
            }
        });
        // 2 * bell - 4 turns bell 1, 2, 3 into x -2, 0, 2, and each ring waits 0.4 seconds.
        Action<int> ring = bell => { Host.Click(new Vector2(2 * bell - 4, 0)); Host.Run(0.4f); };

        // Bell 2 is not the first digit, so it sounds Error; the full code rung after it still
        // wins.
        ring(2);
        Assert.Contains("Error", Play.Sounds);
        ring(3); ring(1); ring(2);
        // Three of the four digits give no pass.
        Assert.False(Play.Passed(37));
        ring(1);
        Assert.True(Play.Passed(37));
    }

    [Fact]
    public void Level038IsWonByPayingTheMachineAndBringingTheCoffeeToTheLock()
    {
        Play.NewGame();
        Play.Level(38, level =>
        {
            Level038CoffeeMashine machine = Play.Add<Level038CoffeeMashine>("Machine", -2, 2, level.transform);
            machine.coinEntity = Play.Add<Entity>("Coin", -2, -3, level.transform);
            machine.coinEntity.obj = machine.transform;
            // The cup starts unclickable at (-2, 0), under the machine at (-2, 2).
            GameObject cup = Box("Coffee", -2, 0, level.transform, false);
            machine.cupOfCoffee = cup.GetComponent<SpriteRenderer>();
            Level038Lock lockOnDoor = Play.Add<Level038Lock>("Lock", 2, 1, level.transform);
            lockOnDoor.door = Scenes.Sprite("Door", new Vector3(2, 2, 1), level.transform).transform;
            lockOnDoor.coffeeEntity = cup.AddComponent<Entity>();
            lockOnDoor.coffeeEntity.obj = lockOnDoor.transform;
        });

        // The coin is dragged from its spot onto the machine, its Entity target, and a Coin sound
        // is asserted right after.
        Host.Drag(new Vector2(-2, -3), new Vector2(-2, 2));
        Assert.Contains("Coin", Play.Sounds);
        // 2.1 seconds pass before the cup is dragged to the lock at (2, 1); the pass is checked
        // 0.3 seconds after that.
        Host.Run(2.1f);
        Host.Drag(new Vector2(-2, 0), new Vector2(2, 1));
        Host.Run(0.3f);
        Assert.True(Play.Passed(38));
    }

    [Fact]
    public void Level039IsWonByDialingTheCodeEachDigitTurnedItsWay()
    {
        Play.NewGame();
        Play.Level(39, level =>
        {
            Level039Wheel wheel = Play.Add<Level039Wheel>("Wheel", 0, 0, level.transform);
            // A 3x3 collider so the radius 1 circles below stay inside the wheel.
            wheel.GetComponent<BoxCollider2D>().size = new Vector2(3, 3);
            wheel.validValue = "5261";
            wheel.arrow = Scenes.Sprite("Arrow", new Vector3(0, 2, 0), level.transform).transform;
            wheel.door = Scenes.Sprite("Door", new Vector3(0, 4, 0), level.transform).transform;
        });

        // A single counterclockwise drag from -5 to 225 degrees, with no change of direction,
        // gives no Beep.
        Circle(Vector2.zero, 1, -5, 225);
        Assert.DoesNotContain("Beep", Play.Sounds);
        // From 230 the legs run clockwise to 225 and on to -135, 365 degrees, then
        // counterclockwise 223 to 88, clockwise 178 to -90 and counterclockwise 135 to 45, all in
        // one press; four Beeps follow for the four digits of 5261.
        Circle(Vector2.zero, 1, 230, 225, -135, 88, -90, 45);
        Assert.Equal(4, Play.Sounds.FindAll(s => s == "Beep").Count);
        // 1.1 seconds pass before the level counts as passed.
        Host.Run(1.1f);
        Assert.True(Play.Passed(39));
    }

    [Fact]
    public void Level040IsWonBySlidingTheCandyIntoTheHoleAndTheKeyIntoTheLock()
    {
        Play.NewGame();
        Level040Candy candy = null;
        Play.Level(40, level =>
        {
            Transform cells = new GameObject("Cells").transform;
            cells.SetParent(level.transform);
            for (int row = 0; row < 8; row++)
                for (int column = 0; column < 6; column++)
                {
                    var cell = new GameObject("Cell").AddComponent<Level040Cell>();
                    cell.transform.SetParent(cells);
                    cell.transform.position = new Vector3(column - 2.5f, 3.5f - row, 0);
                    // An 8 by 6 grid with cell (column, row) at x column - 2.5 and y 3.5 - row;
                    // the wall is at column 4, row 0 and the hole at column 3, row 5.
                    cell.state = column == 4 && row == 0 ? Level040Cell.State.WALL : column == 3 && row == 5 ? Level040Cell.State.WHOLE : Level040Cell.State.EMPTY;
                }
            // The candy starts on cell column 0, row 0, at z -1.
            candy = Scenes.Sprite("Candy", new Vector3(-2.5f, 3.5f, -1), level.transform).AddComponent<Level040Candy>();
            candy.cellsWrapper = cells;
            candy.buttons = new Collider2D[4];
            for (int i = 0; i < 4; i++)
            {
                // Button i sits at x i - 1.5, so x 0.5 is button 2 and x 1.5 is button 3, with
                // direction taken from the enum by index.
                Level040Button button = Play.Add<Level040Button>("Button" + i, i - 1.5f, -4.5f, level.transform);
                button.direction = (Level040Button.Direction)i;
                button.candy = candy;
                candy.buttons[i] = button.GetComponent<Collider2D>();
            }
            Level040Lock lockOnDoor = Play.Add<Level040Lock>("Lock", 3.5f, 3, level.transform);
            lockOnDoor.keyEntity = Box("Key", 3.5f, -2, level.transform, false).AddComponent<Entity>();
            lockOnDoor.keyEntity.obj = lockOnDoor.transform;
            candy.key = lockOnDoor.keyEntity.GetComponent<SpriteRenderer>();
            candy.starKey = Scenes.Star(candy.key.transform);
        });

        Host.Click(new Vector2(0.5f, -4.5f));
        // This click comes with no frames run after the first; after 0.6 seconds the candy is at
        // column 3, row 0, the cell left of the wall.
        Host.Click(new Vector2(1.5f, -4.5f));
        Host.Run(0.6f);
        Assert.Equal((3, 0), (candy.column, candy.row));
        // The same button clicked again once the candy has stopped; the hole lies straight below
        // at column 3, row 5.
        Host.Click(new Vector2(1.5f, -4.5f));
        Host.Run(1.6f);
        // The key starts unclickable at (3.5, -2); after 1.6 seconds it is dragged up to the lock
        // at (3.5, 3).
        Host.Drag(new Vector2(3.5f, -2), new Vector2(3.5f, 3));
        Host.Run(1.2f);
        Assert.True(Play.Passed(40));
    }

    [Fact]
    public void Level041IsWonByOpeningTheCurtainsInOrderAndAWrongOneClosesThemAll()
    {
        Play.NewGame();
        Level041Button[] buttons = new Level041Button[4];
        Play.Level(41, level =>
        {
            Level041ButtonController curtains = Play.Add<Level041ButtonController>("Curtains", 0, 4, level.transform);
            curtains.validValue = "2413";
            for (int i = 0; i < 4; i++)
            {
                // Windows 1 to 4 sit at x -3, -1, 1, 3, all starting unclickable.
                buttons[i] = Play.Add<Level041Button>("Window" + (i + 1), 2 * i - 3, 0, level.transform);
                buttons[i].GetComponent<Collider2D>().enabled = false;
                buttons[i].value = (i + 1).ToString();
                buttons[i].controller = curtains;
                buttons[i].openedRend = Scenes.Sprite("Opened", buttons[i].transform.position, buttons[i].transform).GetComponent<SpriteRenderer>();
                buttons[i].closedRend = Scenes.Sprite("Closed", buttons[i].transform.position, buttons[i].transform).GetComponent<SpriteRenderer>();
            }
            curtains.buttons = buttons;
        });
        // 2 * window - 5 turns window 1 to 4 into x -3, -1, 1, 3.
        Action<int> open = window => Host.Click(new Vector2(2 * window - 5, 0));

        // 1.6 seconds pass before the first click on a window.
        Host.Run(1.6f);
        open(2);
        // Window 3 after window 2 breaks the code 2413 and sounds Error.
        open(3);
        Assert.Contains("Error", Play.Sounds);
        Host.Run(1.1f);
        // Window 2, the correct first pick, is closed again after 1.1 seconds: its closed renderer
        // is fully opaque.
        Assert.Equal(1f, buttons[1].closedRend.color.a);
        open(2); open(4); open(1); open(3);
        Assert.True(Play.Passed(41));
    }

    [Fact]
    public void Level042IsWonByTheClawCarryingTheKeyToTheShelfAndTheKeyToTheDoor()
    {
        Play.NewGame();
        Level042Chain chain = null;
        Play.Level(42, level =>
        {
            Transform machine = Scenes.Sprite("PlayingMachine", Vector3.zero, level.transform).transform;
            chain = Scenes.Sprite("Chain", new Vector3(0, 6.5f, 0), machine).AddComponent<Level042Chain>();
            // The chain moves between x -2 and 2 and y 4 and 7 in the machine's local space.
            chain.leftBorder = -2; chain.rightBorder = 2; chain.bottomBorder = 4; chain.topBorder = 7;
            chain.playingMashine = machine;
            chain.holdMechanism = new GameObject("HoldMechanism").transform;
            chain.holdMechanism.SetParent(chain.transform);
            // The hold mechanism hangs 5 below the chain, so the chain at (-1, 4.75) puts it level
            // with the key at (-1, -0.25).
            chain.holdMechanism.localPosition = new Vector3(0, -5, 0);
            chain.leftGrabHook = Scenes.Sprite("LeftHook", new Vector3(-0.2f, 1.5f, 0), chain.holdMechanism).transform;
            chain.rightGrabHook = Scenes.Sprite("RightHook", new Vector3(0.2f, 1.5f, 0), chain.holdMechanism).transform;
            chain.key = Box("Key", -1, -0.25f, machine, false).transform;
            Level042Lever lever = Play.Add<Level042Lever>("Lever", 0, -3.5f, level.transform);
            lever.chain = chain;
            lever.GetComponent<BoxCollider2D>().size = new Vector2(1, 2.4f);
            // The button's click calls the chain's ChangeStateHoldMechanism directly.
            GameObject button = Play.Button("Button", 2, -3.5f, level.transform, chain.ChangeStateHoldMechanism);
            chain.starBtn = Scenes.Star(button.transform);
            Level042Door door = Play.Add<Level042Door>("Door", 3.5f, 3, level.transform);
            door.keyEntity = chain.key.gameObject.AddComponent<Entity>();
            door.keyEntity.obj = door.transform;
        });
        // The pivot lies inside the lever's 1x2.4 collider centred at (0, -3.5); the pointer is
        // pressed there and moved off it in the direction to steer.
        var pivot = new Vector2(0, -2.6f);
        Action<Vector2, Func<bool>> steer = (way, until) =>
        {
            EventSystem.PointerMove(pivot + way);
            // Runs frames until the condition holds, at most 1000, so a chain that never gets
            // there ends the loop and the next assert fails.
            for (int i = 0; i < 1000 && !until(); i++) Host.Frame();
        };
        Action press = () => { Host.Click(new Vector2(2, -3.5f)); Host.Run(0.7f); };

        // One press before the claw is steered over the key.
        press();
        EventSystem.PointerDown(pivot);
        steer(Vector2.left, () => chain.transform.localPosition.x <= -1);
        steer(Vector2.down, () => chain.transform.localPosition.y <= 4.75f);
        EventSystem.PointerUp();
        Host.Run(0.6f);
        // This press leaves the key parented to the hold mechanism; the next gives an AxeHit
        // sound, and the one after still leaves the key held.
        press();
        Assert.Equal(chain.holdMechanism, chain.key.parent);
        press();
        Assert.Contains("AxeHit", Play.Sounds);
        press();
        Assert.Equal(chain.holdMechanism, chain.key.parent);

        EventSystem.PointerDown(pivot);
        // Up to chain y 5.5 first, then right to x 1.85, carrying the held key.
        steer(Vector2.up, () => chain.transform.localPosition.y >= 5.5f);
        steer(Vector2.right, () => chain.transform.localPosition.x >= 1.85f);
        EventSystem.PointerUp();
        Host.Run(0.6f);
        press();
        Assert.True(chain.isComplete);
        // The drag starts at (-0.33, 1.4) and ends on the door at (3.5, 3), the key Entity's
        // target.
        Host.Drag(new Vector2(-0.33f, 1.4f), new Vector2(3.5f, 3));
        Assert.True(Play.Passed(42));
    }
}
