/*
 * Tests that play levels 78 to 87 through simulated input. Each test builds the level's objects
 * inside the callback it passes to Play.Level and wires the components' fields by hand. It then
 * sends clicks, drags, typed codes and tilt values, advancing time with Host.Run or Host.Frame
 * between steps, and ends by asserting Play.Passed for that level. Turn and CodeLock are shared
 * helpers: Turn makes one held pointer stroke frame by frame, and CodeLock builds a keypad level
 * and checks that a wrong code is refused before the caller types the right one. The input
 * coordinates are the positions set in the build callbacks, so moving a sprite means changing the
 * matching input points too.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Levels 078 to 087: each is played to its end by the moves a player makes.</summary>
public class Levels078to087Tests
{
    /// <summary>Holds the pointer on from and moves it 0.2 a frame of dt along dir for the given time, then lets go.</summary>
    static void Turn(Vector2 from, Vector2 dir, float seconds, float dt = 0.1f)
    {
        // A frame runs after the press and before the first move, so the press is handled at the
        // start point on its own.
        EventSystem.PointerDown(from);
        Host.Frame(dt);
        // The 1e-4 tolerance keeps the last step when float rounding puts i * dt just above
        // seconds. For example, seconds 1.2 with dt 0.1 gives i from 1 to 12, ending 2.4 units
        // along dir.
        for (int i = 1; i * dt <= seconds + 1e-4f; i++)
        {
            // The offset is measured from the start point each step, not added to the previous
            // point, so the stroke stays straight and its length is 0.2 times the step count.
            EventSystem.PointerMove(from + dir * (0.2f * i));
            Host.Frame(dt);
        }
        // Releasing the pointer and running one more frame lets the release be handled before the
        // caller's next input.
        EventSystem.PointerUp();
        Host.Frame();
    }

    /// <summary>
    /// Builds level id with a code lock of the level's own Keyboard class at (0, -3) and what build
    /// adds, opens the keypad with a click on the lock and types a wrong code, which is refused.
    /// </summary>
    static void CodeLock<T>(int id, string code, System.Action<Transform, T> build = null) where T : Keyboard
    {
        // A new game is started before the level is built, so each caller starts from that state.
        Play.NewGame();
        T keyboard = null;
        Play.Level(id, level =>
        {
            // The keypad is clicked at this same point (0, -3) right after the build.
            keyboard = Play.Add<T>("Keyboard", 0, -3, level.transform);
            keyboard.code = code;
            // build runs after the code is set, so it can wire extra parts to a keyboard that is
            // already configured.
            build?.Invoke(level.transform, keyboard);
        });
        Host.Click(new Vector2(0, -3));
        Assert.True(UIKeyboardController.Instance.keyboardPanel.activeSelf);
        // "0000" differs from every code used in these tests, so it must be refused. The last
        // recorded sound being "Error" and the level not yet passed show that a later pass comes
        // only from the right code.
        Play.Type("0000");
        Assert.Equal("Error", Play.Sounds[^1]);
        Assert.False(Play.Passed(id));
    }

    [Fact]
    public void Level078IsWonByTheCodeOnItsKeypad()
    {
        // The keypad is still open after the refused code, so the right code is typed straight
        // away.
        CodeLock<Level078Keyboard>(78, "1357");
        Play.Type("1357");
        Assert.True(Play.Passed(78));
    }

    [Fact]
    public void Level079IsWonByNightTheChestKeyOnThePillarAndThePillarKeyOnTheLock()
    {
        Play.NewGame();
        Level079TimeController time = null;
        Level079SlideButton sun = null;
        Transform door = null;
        // Every component field is set in this callback, and the variables captured outside it are
        // read by the asserts after input.
        Play.Level(79, level =>
        {
            Transform t = level.transform;
            door = Play.Sprite("Door", 0, 0, t).transform;
            time = Play.Add<Level079TimeController>("Time", 0, 6, t);
            time.nightParts = new[] { Play.Sprite("NightTree", 2, 5, t) };
            time.dayParts = new[] { Play.Sprite("DayTree", 2, 5, t) };
            time.nightBg = Play.Sprite("NightBg", 0, 7, t);
            time.sun = Play.Sprite("Sun", 1, 7, t);
            time.door = door;
            sun = time.leftBtn = Play.Add<Level079SlideButton>("SunButton", -2, 2, t);
            time.rightBtn = Play.Add<Level079SlideButton>("MoonButton", 2, 3.3f, t);
            foreach (var button in new[] { time.leftBtn, time.rightBtn })
            {
                button.timeController = time;
                // Each button's light is placed at y = 5.3 minus the button's y. The sun button at
                // y 2 gets its light at 3.3, the moon button's y, and the moon button at 3.3 gets
                // its light at 2, so the two mirror each other.
                button.secondLightPart = Play.Sprite("Light", button.transform.position.x, 5.3f - button.transform.position.y, t).transform;
            }
            sun.isSun = true;

            var chest = Play.Add<Level079Chest>("Chest", 0, -2, t);
            chest.openChest = Play.Sprite("OpenChest", 0, -2, t);
            // The chest key starts switched off on the chest, and its obj is the pillar, the spot
            // it is later dragged to. The pillar key's obj is the lock.
            var chestKey = Play.Off(Play.Add<Entity>("ChestKey", 0, -2, t));
            chestKey.obj = Play.Sprite("Pillar", -1.5f, 0, t).transform;
            var pillarKey = Play.Off(Play.Add<Entity>("PillarKey", -1.5f, 1, t));
            chest.key = chestKey.GetComponent<SpriteRenderer>();
            chest.keyOnChest = chestKey;
            chest.keyOnPillar = pillarKey.GetComponent<SpriteRenderer>();

            var lockScript = Play.Add<Level079Lock>("Lock", 1.5f, 0, t);
            lockScript.keyOnPillarEntity = pillarKey;
            lockScript.door = door;
            lockScript.timeController = time;
            pillarKey.obj = lockScript.transform;
        });

        // The sun button is dragged up from y 2 to 3.2, and the wait lets the change settle before
        // night and the door's x of -3.5 are checked.
        Host.Drag(new Vector2(-2, 2), new Vector2(-2, 3.2f));
        Host.Run(0.6f);
        Assert.False(time.isDay);
        Assert.Equal(-3.5f, door.localPosition.x, 3);

        // Clicking the chest and waiting comes before the chest key is dragged from the chest onto
        // the pillar at (-1.5, 0).
        Host.Click(new Vector2(0, -2));
        Host.Run(0.5f);
        Host.Drag(new Vector2(0, -2), new Vector2(-1.5f, 0));
        Host.Run(0.6f);
        // The pillar key is dragged from (-1.5, 1) onto the lock at (1.5, 0). That is the last
        // move, after which the level and the sun button both report complete.
        Host.Drag(new Vector2(-1.5f, 1), new Vector2(1.5f, 0));
        Host.Run(0.5f);

        Assert.True(Play.Passed(79));
        Assert.True(sun.isComplete);
    }

    [Fact]
    public void Level080IsWonByBothPocketsTheJoinedKeyAndTheSlidLock()
    {
        Play.NewGame();
        Level080TopPocket top = null;
        Play.Level(80, level =>
        {
            Transform t = level.transform;
            var lever = Play.Add<Level080Lever>("Lever", 0, 3, t);
            lever.lever = Play.Sprite("Handle", 0, 3, lever.transform).transform;
            var half1 = Play.Off(Play.Add<Entity>("KeyPart1", -1.5f, 0, t));
            var half2 = Play.Off(Play.Add<Entity>("KeyPart2", 1.5f, 0, t));
            var fullKey = Play.Add<Entity>("FullKey", 0, 6, t);
            // Each half names the other as its partner and both name fullKey as their result, so
            // dropping either half on the other is set up the same way.
            half1.combineWithEntity = half2;
            half2.combineWithEntity = half1;
            half1.resultEntity = half2.resultEntity = fullKey;
            lever.keyPart1 = half1;
            lever.keyPart2 = half2;
            lever.fullKey = fullKey;

            var down = lever.downPocket = Play.Add<Level080DownPocket>("DownPocket", -1.5f, 0, t);
            down.closedPocket = down.GetComponent<SpriteRenderer>();
            down.openedPocket = Play.Sprite("OpenedPocket", -1.5f, 0, t);
            down.key = half1.GetComponent<SpriteRenderer>();
            down.leverController = lever;
            top = lever.topPocket = Play.Add<Level080TopPocket>("TopPocket", 1.5f, 0, t);
            top.patch = Play.Sprite("Patch", 1.5f, 0, t).transform;
            top.key = half2.GetComponent<Collider2D>();
            top.leverController = lever;

            var slideLock = Play.Add<Level080SlideLock>("SlideLock", 0, -3, t);
            slideLock.openedButton = Play.Sprite("OpenedButton", 0, -3, t);
            slideLock.keyEntity = fullKey;
            slideLock.hiddenObjects = new[] { Play.Sprite("BoxLid", 0, -3.5f, t) };
            slideLock.box = Play.Sprite("Box", 0, -3.5f, t).transform;
        });

        Host.Drag(new Vector2(1.5f, 0), new Vector2(1.5f, 1)); // the lever is down: the top pocket stays shut
        Assert.False(top.IsOpened);

        // The down pocket is dragged aside and the lever at (0, 3) is clicked. Only then is the
        // top pocket dragged, which the earlier attempt showed stays shut while the lever is down.
        Host.Drag(new Vector2(-1.5f, 0), new Vector2(-2.5f, 0));
        Host.Click(new Vector2(0, 3));
        Host.Drag(new Vector2(1.5f, 0), new Vector2(1.5f, 1));
        Host.Run(0.5f);
        // Half one is dragged from the down pocket onto half two at (1.5, 0). Then the slide lock
        // is pulled down, and a drag from (1.5, 0) ends on the lock at (0, -3).
        Host.Drag(new Vector2(-1.5f, 0), new Vector2(1.5f, 0));
        Host.Drag(new Vector2(0, -3), new Vector2(0, -4));
        Host.Drag(new Vector2(1.5f, 0), new Vector2(0, -3));
        Host.Run(0.3f);

        Assert.True(Play.Passed(80));
    }

    [Fact]
    public void Level081IsWonByTheCodeOnItsKeypad()
    {
        CodeLock<Level081Keyboard>(81, "2468");
        Play.Type("2468");
        Assert.True(Play.Passed(81));
    }

    [Fact]
    public void Level082IsWonByTheCodeAndAPressedLineTakesNoOtherButton()
    {
        Play.NewGame();
        Level082Line[] lines = new Level082Line[2];
        Level082Button[,] buttons = new Level082Button[2, 2];
        Play.Level(82, level =>
        {
            var controller = Play.Add<Level082Controller>("Controller", 0, 6, level.transform);
            controller.validValue = "10";
            controller.lines = lines;
            for (int i = 0; i < 2; i++)
            {
                lines[i] = Play.Add<Level082Line>("Line", 0, 7, level.transform);
                lines[i].levelController = controller;
                lines[i].buttons = new Level082Button[2];
                for (int j = 0; j < 2; j++)
                {
                    var button = buttons[i, j] = lines[i].buttons[j] = Play.Add<Level082Button>("Button", 2 * j - 1, 1 - 2 * i, level.transform);
                    button.line = lines[i];
                    button.typeOfButton = (Level082TypeOfButton)j;
                }
            }
        });

        Host.Click(new Vector2(-1, 1));
        Host.Click(new Vector2(1, 1));
        Assert.Same(buttons[0, 0], lines[0].GetButton());
        Host.Click(new Vector2(-1, 1));
        Assert.Null(lines[0].GetButton());

        Host.Click(new Vector2(1, 1));
        Host.Click(new Vector2(-1, -1));

        Assert.True(Play.Passed(82));
    }

    [Fact]
    public void Level083IsWonByTheGearsTheValveTurnsThroughTheLever()
    {
        Play.NewGame();
        Level083Lever lever = null;
        Level083MovingButton moving = null;
        // At gives the point at the given angle on a circle of radius 2 around the origin. The box
        // sits at 82 degrees, the moving button's holder at 4, and a plain button at 20.
        Vector2 At(float degrees) => new Vector2(2 * Mathf.Cos(degrees * Mathf.Deg2Rad), 2 * Mathf.Sin(degrees * Mathf.Deg2Rad));
        Play.Level(83, level =>
        {
            Transform t = level.transform;
            lever = Play.Add<Level083Lever>("Lever", 0, 0, t);
            Transform gear = lever.mainGear = Play.Sprite("MainGear", 2, 0, lever.transform).transform;
            var valve = lever.value = Play.Add<Level083Valve>("Valve", 0, -3.5f, t);
            valve.gameObject.AddComponent<Animator>();
            valve.mainGear = gear;
            valve.lever = lever;

            var box = Play.Add<Level083Box>("Box", At(82).x, At(82).y, t);
            box.boxDoor = Play.Sprite("BoxDoor", At(82).x, At(82).y, box.transform).transform;
            var holder = Play.Sprite("Holder", At(4).x, At(4).y, t).transform;
            moving = Play.Add<Level083MovingButton>("MovingButton", At(4).x, At(4).y, holder);
            moving.isClosed = true;
            moving.switcherOn = Play.Sprite("SwitcherOn", 2, 0, moving.transform);
            moving.SwitcherOff = Play.Sprite("SwitcherOff", 2, 0, moving.transform);
            moving.box = box.transform;
            var gearEntity = Play.Off(Play.Add<Entity>("MovingGear", At(82).x, At(82).y, box.transform));
            gearEntity.transform.position += new Vector3(0, 0, -1);
            gearEntity.obj = moving.transform;
            moving.movingGearEntity = gearEntity;
            box.gearEntity = gearEntity.GetComponent<Collider2D>();
            box.movingButton = moving;

            var crate = Play.Add<Level083Crate>("CrateButton", 0, -2, t);
            crate.crate = Play.Sprite("Crate", 0.46f, 5, t).transform;
            crate.gears = new[] { Play.Sprite("G0", -1, 5, t).transform, Play.Sprite("G1", -1, 5, t).transform, Play.Sprite("G2", -1, 5, t).transform, Play.Sprite("G3", -1, 5, t).transform };

            // The order fixes the indices used later: 0 is the box, 1 the plain button, 2 the
            // moving button and 3 the crate. Each gets the same main gear and valve.
            lever.buttons = new Level083Button[] { box, Play.Add<Level083Button>("Button", At(20).x, At(20).y, t), moving, crate };
            foreach (Level083Button button in lever.buttons)
            {
                button.mainGear = gear;
                button.value = valve;
            }
        });
        // The lever points away from the finger: pulling the handle to -98 degrees turns it to 82.
        void LeverTo(float degrees) { Host.Drag(Vector2.zero, -1.5f * At(degrees) / 2); Host.Run(0.3f); }
        Vector2 valvePos = new Vector2(0, -3.5f);

        LeverTo(270); // the closed moving button keeps the lever out of the lower half
        // The lever stops at 4 degrees, the moving button's angle, checked to one decimal, and the
        // crate at index 3 is not used.
        Assert.Equal(4, lever.transform.eulerAngles.z, 1);
        Assert.False(lever.buttons[3].isUsed);

        LeverTo(82);
        // Turns the valve to the right for 1.2 s, that is 12 steps and 2.4 units, while the lever
        // points at the box.
        Turn(valvePos, Vector2.right, 1.2f);
        // The moving gear starts inside the box at At(82), and its obj is the moving button, so it
        // is dragged to the button at At(4).
        Host.Drag(At(82), At(4));
        LeverTo(4);
        // A 22-step, 4.4-unit turn to the left with the lever on the moving button switches that
        // button on. An 8-step turn back at the box then disables it.
        Turn(valvePos, Vector2.left, 2.2f);
        Assert.True(moving.isSwitcherOn);
        LeverTo(82);
        Turn(valvePos, Vector2.left, 0.8f);
        Assert.True(moving.isDisabled);
        LeverTo(270);
        // After the moving button is disabled, the lever is sent to 270 degrees and a 7-step turn
        // to the right finishes the level.
        Turn(valvePos, Vector2.right, 0.7f);

        Assert.True(Play.Passed(83));
    }

    [Fact]
    public void Level084IsWonByTheCodeThatTheLeverTurnsUpOnTheCards()
    {
        Level084Lever lever = null;
        Level084Cell cell = null;
        CodeLock<Level084Keyboard>(84, "3142", (t, keyboard) =>
        {
            keyboard.lever = lever = Play.Add<Level084Lever>("Lever", 0, 0, t);
            // One cell holds three cards, stacked at the same point under the cell.
            cell = Play.Sprite("Cell", 0, 3, t).gameObject.AddComponent<Level084Cell>();
            cell.cardCount = 3;
            cell.direction = 2;
            cell.mainCard = Play.Sprite("Card1", 0, 3, cell.transform).transform;
            cell.secondCard = Play.Sprite("Card2", 0, 3, cell.transform).transform;
            cell.thirdCard = Play.Sprite("Card3", 0, 3, cell.transform).transform;
            lever.cells = new[] { cell };
        });

        EventSystem.PointerDown(new Vector2(0, 0.4f)); // the handle turns half round, a frame a step
        for (int i = 1; i <= 30; i++)
        {
            // Step i is at angle i * 0.105 rad on a circle of radius 1.5. It starts near the top,
            // and i = 30 gives 3.15 rad, about (-0.01, -1.5), at the bottom.
            EventSystem.PointerMove(new Vector2(Mathf.Sin(i * 0.105f), Mathf.Cos(i * 0.105f)) * 1.5f);
            Host.Frame();
        }
        EventSystem.PointerUp();
        Host.Run(0.2f);
        Assert.Equal(0.03f, cell.mainCard.localPosition.z, 3); // the first card went behind

        // The keypad is opened again because CodeLock's wrong code came before the lever was
        // turned. After the pass, the lever's collider is off.
        Host.Click(new Vector2(0, -3));
        Play.Type("3142");
        Assert.True(Play.Passed(84));
        Assert.False(lever.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void Level085IsWonByTheStoneTheTiltTheButtonAndTheKey()
    {
        Play.NewGame();
        Level085TillPhone phone = null;
        Entity key = null;
        Play.Level(85, level =>
        {
            Transform t = level.transform;
            phone = Play.Add<Level085TillPhone>("Phone", 0, -0.3f, t);
            key = Play.Add<Entity>("Key", 0, -0.3f, phone.transform);
            // The key is a child of the phone, offset 0.04 lower in z, so it moves with the phone.
            key.transform.position += new Vector3(0, 0, -0.04f);
            key.objects = new Transform[0];
            phone.keyEntity = key;
            var stone = Play.Add<Level085DragStone>("Stone", 0, -2, t);
            stone.distance = 2;
            stone.limit = 0.3f;
            stone.tillController = phone;
            var button = Play.Off(Play.Add<Level085Button>("Button", -1.5f, 1, t));
            phone.button = button.GetComponent<Collider2D>();
            button.keyEntity = key;
            button.locker = Play.Sprite("Locker", -1.5f, 2.5f, t).transform;
            button.door = Play.Sprite("Door", -1.5f, 2.5f, t).transform;
            button.stoneDoorParts = new[] { Play.Sprite("S0", -1, 3, t).transform, Play.Sprite("S1", 1, 3, t).transform, Play.Sprite("S2", -1, 4, t).transform, Play.Sprite("S3", 1, 4, t).transform };
        });

        Input.acceleration = new Vector3(0.7f, -0.7f, 0); // the stone still holds the phone
        Host.Run(1.2f);
        // Acceleration is set back to straight down after each tilt run, so later runs do not tilt
        // further.
        Input.acceleration = new Vector3(0, -1, 0);
        Assert.Equal(0, phone.transform.localPosition.x, 3);
        Host.Drag(new Vector2(0, -0.3f), new Vector2(-1.5f, 2.5f)); // no door open yet: the key goes back
        Host.Run(0.6f);
        // The key returns to exactly its start position, z offset included.
        Assert.Equal(new Vector3(0, -0.3f, -0.04f), key.transform.position);

        // The stone is dragged 2 units right, as far as its distance field, and waited on. The
        // same tilt as before is then applied.
        Host.Drag(new Vector2(0, -2), new Vector2(2, -2));
        Host.Run(0.6f);
        Input.acceleration = new Vector3(0.7f, -0.7f, 0);
        Host.Run(1.2f);
        // The button starts switched off, and it is clicked only after the tilt with the stone
        // moved.
        Host.Click(new Vector2(-1.5f, 1));
        Host.Run(0.8f);
        // The drag starts at x 2.1 instead of the key's starting x of 0. This follows the key,
        // which rides on the phone that the tilt has moved, and ends at the door point (-1.5, 2.5)
        // that refused it earlier.
        Host.Drag(new Vector2(2.1f, -0.3f), new Vector2(-1.5f, 2.5f));

        Assert.True(Play.Passed(85));
    }

    [Fact]
    public void Level086IsWonBySwappedDiodesAndTheCodeTheyShow()
    {
        Level086Diod[] diods = new Level086Diod[2];
        CodeLock<Level086Keyboard>(86, "52", (t, keyboard) =>
        {
            var cells = Play.Sprite("Cells", 0, 6, t).gameObject.AddComponent<Level086Cells>();
            // The number sprites are named "1" to "5", and the asserts read those names to see
            // which digit each diode shows.
            cells.numbers = new[] { new Sprite("1"), new Sprite("2"), new Sprite("3"), new Sprite("4"), new Sprite("5") };
            cells.cells = new Level086Cell[2];
            var button = Play.Off(Play.Add<Level086Button>("Button", 0, 3, t));
            button.cellsController = cells;
            var curtain = Play.Add<Level086Curtain>("Curtain", 0, 3, t);
            curtain.distance = 2;
            curtain.limit = 0.3f;
            curtain.button = button.GetComponent<Collider2D>();
            for (int i = 0; i < 2; i++)
            {
                var cell = cells.cells[i] = Play.Sprite("Cell", 2 * i - 1, 0, t).gameObject.AddComponent<Level086Cell>();
                // Cell i has state i + 1. Diode i's valid state is 2 - i and its value is 5 - 3i,
                // so diode 0 (value 5) belongs in state 2 but starts in state 1, and diode 1
                // (value 2) belongs in state 1 but starts in state 2.
                cell.state = i + 1;
                var diod = diods[i] = Play.Add<Level086Diod>("Diod", 2 * i - 1, 0, cell.transform);
                diod.transform.localPosition = new Vector3(0, 0, -0.01f);
                diod.cellsController = cells;
                diod.validState = 2 - i;
                diod.validValue = 5 - 3 * i;
                diod.number = Play.Sprite("Number", 2 * i - 1, 0, diod.transform);
                diod.light = Play.Sprite("Light", 2 * i - 1, 0, diod.transform);
                diod.button = button;
            }
            keyboard.cellsController = cells;
        });

        // The curtain is dragged 2 units aside before the button it covers, at the same point, is
        // clicked.
        Host.Drag(new Vector2(0, 3), new Vector2(2, 3));
        Host.Run(0.6f);
        Host.Click(new Vector2(0, 3));
        Assert.Equal("2", diods[0].number.sprite.name); // misplaced, it shows the state it belongs in
        // Dragging diode 0 from (-1, 0) onto (1, 0) swaps the two diodes. Both then show their own
        // values, 5 and 2, which read in cell order give the code "52".
        Host.Drag(new Vector2(-1, 0), new Vector2(1, 0));
        Host.Run(0.3f);
        Assert.Equal(("5", "2"), (diods[0].number.sprite.name, diods[1].number.sprite.name));

        Host.Click(new Vector2(0, -3));
        Play.Type("52");
        Assert.True(Play.Passed(86));
        // After the pass, the diodes' colliders are off.
        Assert.False(diods[0].GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void Level087IsWonByTheDoorTheGearsTheLinesAndTheButtonBehindTheMonitor()
    {
        Play.NewGame();
        Play.Level(87, level =>
        {
            Transform t = level.transform;
            var monitor = Play.Add<Level087Monitor>("Monitor", 1, -1, t);
            // The monitor's icon sprites are named, and the exit button and gear button both start
            // switched off.
            monitor.icons = new[] { new Sprite("Unlock"), new Sprite("Door"), new Sprite("Lines") };
            monitor.pic = Play.Sprite("Pic", 1, -1, monitor.transform);
            monitor.holder = Play.Sprite("Holder", 1, -1, t);
            monitor.door = Play.Sprite("ExitDoor", 0, 4, t).transform;
            monitor.button = Play.Off(Play.Add<Level087Button>("ExitButton", 1, -3, t)).GetComponent<Collider2D>();
            var doorway = monitor.doorway = Play.Add<Level087Doorway>("Doorway", -1, 2, t);
            doorway.monitorController = monitor;
            doorway.openedDoor = Play.Sprite("OpenedDoor", -1, 2, t);
            doorway.gearAnimator = Play.Sprite("Gears", 0, 5, t).gameObject.AddComponent<Animator>();
            doorway.buttonOnDoor = Play.Off(Play.Add<Level087Button>("GearButton", -1, 2, t)).GetComponent<Collider2D>();
        });

        Host.Click(new Vector2(-1, 2));
        // Clicking the doorway first records only one sound, "Error".
        Assert.Equal(new[] { "Error" }, Play.Sounds);

        // The monitor is clicked and the doorway is clicked twice with waits between. The second
        // click falls on the gear button, which sits at the doorway's point.
        Host.Click(new Vector2(1, -1));
        Host.Click(new Vector2(-1, 2));
        Host.Run(0.5f);
        Host.Click(new Vector2(-1, 2));
        Host.Run(0.4f);
        Host.Click(new Vector2(1, -1));
        Host.Run(0.4f);
        // After another monitor click, the monitor is dragged from (1, -1) to (-1, -1). Then the
        // exit button at (1, -3) is clicked.
        Host.Drag(new Vector2(1, -1), new Vector2(-1, -1));
        Host.Run(0.6f);
        Host.Click(new Vector2(1, -3));
        Host.Run(0.4f);

        Assert.True(Play.Passed(87));
    }
}
