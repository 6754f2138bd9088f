/*
 * Each test builds one level's objects as Play.Level's setup callback and plays it through Host
 * clicks, drags and timed runs, plus tilt values for level 50. Level 43 is a stone game on a 5x5
 * board where each player click is followed by the enemy's reply. Board seeds Unity's random
 * generator before building it, so the fixed move lists in its tests replay one game per seed.
 * Cell turns a cell id into its click point, and Moves clicks each id and waits 2.1 seconds for
 * the reply. Tap clicks components at their positions, which the other keypad and button levels
 * use.
 */
using UnityEngine;
using Xunit;

/// <summary>Levels 043 to 052: each is built as its scene holds it and played to its end.</summary>
public class Levels043to052Tests
{
    /// <summary>Clicks each object in turn, at its position.</summary>
    private static void Tap(params Component[] objects)
    {
        // Components are clicked in the order given, so the same one can appear twice for two
        // taps.
        foreach (Component c in objects) Host.Click(c.transform.position);
    }

    /// <summary>Level 43's board in a new game whose random numbers start from seed.</summary>
    private static Level043Field Board(int seed)
    {
        Play.NewGame();
        // The seed is set before the level is built; the move lists below are written for seeds 2,
        // 14 and 38.
        Random.InitState(seed);
        Level043Field field = null;
        Play.Level(43, level =>
        {
            field = Play.Add<Level043Field>("Field", -1.2f, 1.2f, level.transform);
            // The field's own collider is turned off.
            field.GetComponent<Collider2D>().enabled = false;
            field.emptyStock = Scenes.Sprite("Stock", new Vector3(4, 4, 0), level.transform).transform;
            field.black = new Sprite("Black");
            field.white = new Sprite("White");
            field.playerText = Scenes.Sprite("PlayerScore", new Vector3(-2, 3, 0), level.transform).AddComponent<TextMesh>();
            field.enemyText = Scenes.Sprite("EnemyScore", new Vector3(2, 3, 0), level.transform).AddComponent<TextMesh>();
        });
        return field;
    }

    /// <summary>
    /// Id % 5 gives the column and id / 5 the row, in steps of 0.595 from (-1.2, 1.2); id 18 is
    /// column 3, row 3, at (0.585, -0.585).
    /// </summary>
    private static Vector2 Cell(int id) => new Vector2(-1.2f + id % 5 * 0.595f, 1.2f - id / 5 * 0.595f);

    /// <summary>Clicks level 43's cells in turn, each followed by the enemy's move.</summary>
    private static void Moves(params int[] ids)
    {
        foreach (int id in ids)
        {
            Host.Click(Cell(id));
            // 2.1 seconds give the enemy time to reply before the next click.
            Host.Run(2.1f);
        }
    }

    [Fact]
    public void Level043IsWonWithMoreBlackStonesAndAClickOnTheEnemysTurnIsIgnored()
    {
        Level043Field field = Board(2);
        Host.Click(Cell(18));
        // This click comes before the enemy's turn has run, so cell 19 is asserted still empty;
        // the same cell is then played for real as the first of the moves.
        Host.Click(Cell(19));
        Assert.True(field.cells[19].IsEmptyCell());
        Host.Run(2.1f);
        Moves(19, 17, 10, 3, 12, 21, 7, 23, 4, 6);

        Assert.True(field.IsComplete);
        // The player's text shows WIN at the end.
        Assert.Equal("WIN", field.playerText.text);
        Assert.True(Play.Passed(43));
    }

    [Fact]
    public void Level043IsScoredWhenThePlayerFillsTheLastCell()
    {
        Level043Field field = Board(14);
        // With seed 14 the thirteenth player move fills the last empty cell, and the game is still
        // scored and passed.
        Moves(24, 23, 22, 21, 20, 16, 12, 11, 9, 6, 4, 3, 1);
        Assert.True(field.IsComplete);
        Assert.True(Play.Passed(43));
    }

    [Fact]
    public void Level043EnemyPlaysBesideCellZeroWhenItsRandomPickIsCellZero()
    {
        Level043Field field = Board(38);
        Moves(24, 23, 22, 21, 19, 18, 14);
        // With seed 38 the turn has come back to the player, and at least one of cells 1 and 5,
        // the neighbours of cell 0, is taken.
        Assert.Equal(Turn.PLAYER, field.turn);
        Assert.False(field.cells[1].IsEmptyCell() && field.cells[5].IsEmptyCell());
    }

    [Fact]
    public void Level044IsWonByTheCodeAndAWrongButtonStartsItAgain()
    {
        Play.NewGame();
        Level044ButtonController code = null;
        var buttons = new Level044Button[3];
        Play.Level(44, level =>
        {
            code = Play.Add<Level044ButtonController>("Buttons", 0, 3, level.transform);
            // The code 312 uses buttons valued 1, 2, 3 at x -1.5, 0 and 1.5.
            code.validValue = "312";
            for (int i = 0; i < 3; i++)
            {
                buttons[i] = Play.Add<Level044Button>("Button" + (i + 1), i * 1.5f - 1.5f, 0, level.transform);
                buttons[i].value = (i + 1).ToString();
                buttons[i].btnController = code;
                buttons[i].gameObject.AddComponent<AudioSource>().clip = new AudioClip("Click");
            }
            code.buttons = buttons;
        });

        // 3, 1, 3 is wrong on its last digit, giving Error and no pass; the right code tapped next
        // still wins.
        Tap(buttons[2], buttons[0], buttons[2]);
        Assert.Contains("Error", Play.Sounds);
        Assert.False(Play.Passed(44));

        Tap(buttons[2], buttons[0], buttons[1]);
        Assert.True(Play.Passed(44));
        // Button 3 was tapped three times over both tries, and its AudioSource played once for
        // each tap, the wrong try included.
        Assert.Equal(3, buttons[2].GetComponent<AudioSource>().played.Count);
        Assert.False(buttons[0].GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void Level045IsWonByFillingEveryGlassAndABottleOnTheWrongGlassGoesBack()
    {
        Play.NewGame();
        var glasses = new Level045Glass[2];
        Play.Level(45, level =>
        {
            var bar = Play.Add<Level045Controller>("Bar", 0, 4, level.transform);
            bar.lights = new[] { Play.Add<Level045Light>("Lamp1", -2, 4, level.transform), Play.Add<Level045Light>("Lamp2", 2, 4, level.transform) };
            for (int i = 0; i < 2; i++)
            {
                glasses[i] = Play.Add<Level045Glass>("Glass" + i, i * 2 - 1, 1, level.transform);
                glasses[i].controller = bar;
                // Each glass gets a drink sprite at its own position, and a bottle 3 below it at y
                // -2 whose drag target is that glass.
                glasses[i].sprite = Scenes.Sprite("Drink" + i, new Vector3(i * 2 - 1, 1, 0), glasses[i].transform).GetComponent<SpriteRenderer>();
                glasses[i].item = Play.Add<Entity>("Bottle" + i, i * 2 - 1, -2, level.transform);
                glasses[i].item.obj = glasses[i].transform;
            }
            bar.glasses = glasses;
        });

        // Bottle 0 dropped on glass 1, its wrong glass; after 0.6 seconds it is back at (-1, -2,
        // 0).
        Host.Drag(new Vector2(-1, -2), new Vector2(1, 1));
        Host.Run(0.6f);
        Assert.Equal(new Vector3(-1, -2, 0), glasses[0].item.transform.position);

        Host.Drag(new Vector2(-1, -2), new Vector2(-1, 1));
        Host.Drag(new Vector2(1, -2), new Vector2(1, 1));
        // Both glasses filled, yet the pass comes only after 1 more second.
        Assert.False(Play.Passed(45));
        Host.Run(1f);
        Assert.True(Play.Passed(45));
    }

    [Fact]
    public void Level046IsWonWhenEveryButtonShowsItsSign()
    {
        Play.NewGame();
        Level046ButtonController panel = null;
        Level046Button left = null, right = null;
        Play.Level(46, level =>
        {
            panel = Play.Add<Level046ButtonController>("Panel", 0, 3, level.transform);
            // The three sprites are Circle, Square and Triangle, indexed 0, 1, 2.
            panel.sprites = new[] { new Sprite("Circle"), new Sprite("Square"), new Sprite("Triangle") };
            left = Play.Add<Level046Button>("Left", -1, 0, panel.transform);
            right = Play.Add<Level046Button>("Right", 1, 0, panel.transform);
            (left.validState, right.validState) = (2, 1);
            foreach (Level046Button b in new[] { left, right }) (b.controller, b.pic) = (panel, b.GetComponent<SpriteRenderer>());
            panel.buttons = new[] { left, right };
        });

        // One tap each is not enough to complete the panel.
        Tap(left, right);
        Assert.False(panel.isComplete);
        Tap(left);
        // After its second tap the left button shows Triangle, sprites[2].
        Assert.Equal("Triangle", left.pic.sprite.name);
        Tap(right);
        Assert.Equal(1, right.state);
        // With both buttons tapped twice the level passes 1 second later.
        Host.Run(1f);
        Assert.True(Play.Passed(46));
    }

    [Fact]
    public void Level047IsWonByTheRightCodeOnTheKeypadAndAWrongCodeIsRefused()
    {
        Play.NewGame();
        Play.Level(47, level => Play.Add<Level047Keyboard>("Keyboard", 0, 0, level.transform).code = "1947");

        Host.Click(new Vector2(0, 0));
        // 1974 swaps the last two digits of 1947, so the latest sound is Error and the level is
        // not passed.
        Play.Type("1974");
        Assert.Equal("Error", Play.Sounds[^1]);
        Assert.False(Play.Passed(47));

        Play.Type("1947");
        Assert.True(Play.Passed(47));
        // After the right code the shared keyboard panel is hidden.
        Assert.False(UIKeyboardController.Instance.keyboardPanel.activeSelf);
    }

    [Fact]
    public void Level048IsWonByTheWeightOnTheHookThePulledCurtainAndTheButton()
    {
        Play.NewGame();
        Level048Hook hook = null;
        Play.Level(48, level =>
        {
            hook = Play.Add<Level048Hook>("Hook", 0, 2, level.transform);
            (hook.isYAxis, hook.distance, hook.limit) = (true, -2, 0.3f);
            hook.GetComponent<Collider2D>().enabled = false;
            hook.weightEntity = Play.Add<Entity>("Weight", -2, -2, level.transform);
            hook.weightEntity.obj = hook.transform;
            hook.weight = Scenes.Sprite("HangingWeight", new Vector3(0, 1.6f, 0), hook.transform).GetComponent<SpriteRenderer>();
            hook.ropCurtain = Scenes.Sprite("Curtain", new Vector3(-3, 2.5f, 0), level.transform).transform;
            var button = Play.Add<Level048Button>("Button", 2, -3, level.transform);
            hook.button = button.GetComponent<Collider2D>();
            // The button and the hook both start unclickable.
            hook.button.enabled = false;
            hook.starButton = button.starButton;
        });

        // Before the weight is hung, the click on the button does not pass the level.
        Host.Click(new Vector2(2, -3));
        Assert.False(Play.Passed(48));

        // The weight is dragged from (-2, -2) onto the hook at (0, 2), its Entity target.
        Host.Drag(new Vector2(-2, -2), new Vector2(0, 2));
        Host.Run(0.6f);
        // A drag from just below the hook down to y -0.5; 0.6 seconds later the curtain, which
        // started at y 2.5, is above y 4.
        Host.Drag(new Vector2(0, 1.9f), new Vector2(0, -0.5f));
        Host.Run(0.6f);
        Assert.True(hook.ropCurtain.localPosition.y > 4f);
        Host.Click(new Vector2(2, -3));
        Assert.True(Play.Passed(48));
    }

    [Fact]
    public void Level049IsWonByTheKeyFoundByLampLightAndTheKeyCannotBeTakenInTheDark()
    {
        Play.NewGame();
        Entity key = null;
        Play.Level(49, level =>
        {
            var dark = Scenes.Sprite("Darkness", Vector3.zero, level.transform).AddComponent<Level049LampController>();
            (dark.rend, dark.controller) = (dark.GetComponent<SpriteRenderer>(), level);
            key = dark.keyEntity = Play.Add<Entity>("Key", 1, 2, level.transform);
            // The key Entity starts disabled, so the drag below leaves it at (1, 2, 0).
            key.enabled = false;
            key.obj = Scenes.Sprite("Lock", new Vector3(-1, 3, 0), level.transform).transform;
            var lamp = Play.Add<Level049Lamp>("Lamp", -2, -2, level.transform);
            var lamp1 = Play.Add<Level049Lamp>("Lamp1", 2, -2, level.transform);
            (lamp.key, lamp1.key, dark.lamp, dark.lamp1) = (key, key, lamp.transform, lamp1.transform);
        });

        Host.Drag(new Vector2(0.8f, 2.3f), new Vector2(-1.2f, 3.3f));
        Assert.Equal(new Vector3(1, 2, 0), key.transform.position);

        // A lamp dragged from (-2, -2) to (1.2, 1), near the key, enables the key's Entity.
        Host.Drag(new Vector2(-2, -2), new Vector2(1.2f, 1f));
        Assert.True(key.enabled);
        // The same drag onto the lock at (-1, 3) now works, and the level passes 0.6 seconds
        // later.
        Host.Drag(new Vector2(0.8f, 2.3f), new Vector2(-1.2f, 3.3f));
        Host.Run(0.6f);
        Assert.True(Play.Passed(49));
    }

    [Fact]
    public void Level050IsWonByTiltingTheWaterOntoTheFinishAndWaterBesideFireResetsTheField()
    {
        Play.NewGame();
        var items = new Level050Item[6];
        Play.Level(50, level =>
        {
            var grid = Scenes.Sprite("Cells", Vector3.zero, level.transform).AddComponent<Level050CellsController>();
            grid.arrow = Scenes.Sprite("Arrow", new Vector3(0, 3, 0), level.transform).transform;
            grid.controller = level;
            var cells = new Transform[6, 6];
            for (int row = 0; row < 6; row++)
                for (int col = 0; col < 6; col++)
                {
                    var cell = new GameObject("Cell") { tag = "Cell" };
                    cell.transform.SetParent(grid.transform);
                    // Cell (col, row) is at x -1.25 + 0.5 col and y 1.25 - 0.5 row; the array is
                    // indexed column first.
                    cell.transform.position = new Vector3(-1.25f + 0.5f * col, 1.25f - 0.5f * row, 0);
                    // Only columns 4 and 5 of row 5, the bottom row, are finish cells.
                    cell.AddComponent<Level050Cell>().finishCell = row == 5 && col >= 4;
                    cells[col, row] = cell.transform;
                }
            Level050Item Item(Level050Item.State state, int col, int row)
            {
                var item = Play.Add<Level050Item>(state.ToString(), 0, 0, cells[col, row]);
                (item.state, item.cellsController) = (state, grid);
                return item;
            }
            // Two waters at columns 3 and 2 of row 0, a fire at column 0 of row 3, and irons down
            // column 0 in rows 0 to 2.
            items[0] = Item(Level050Item.State.WATER, 3, 0);
            items[1] = Item(Level050Item.State.WATER, 2, 0);
            items[2] = Item(Level050Item.State.FIRE, 0, 3);
            for (int i = 0; i < 3; i++) items[3 + i] = Item(Level050Item.State.IRON, 0, i);
            grid.items = items;
        });

        // 7 seconds pass before any tilt is set.
        Host.Run(7f);
        // Input.acceleration stands for tilting the device; x -1 is a tilt left, and after 1.5
        // seconds a Steam sound has played.
        Input.acceleration = new Vector3(-1, 0, 0);
        Host.Run(1.5f);
        Assert.Contains("Steam", Play.Sounds);
        Input.acceleration = new Vector3(0, -1, 0);
        // After 9 seconds tilted down the level is still not passed.
        Host.Run(9f);
        Assert.False(Play.Passed(50));

        Input.acceleration = new Vector3(1, 0, 0);
        // A tilt right then passes it within 3 seconds.
        Host.Run(3f);
        Assert.True(Play.Passed(50));
    }

    [Fact]
    public void Level052IsWonByTheRightCodeAndTheLockThenTakesNoClicks()
    {
        Play.NewGame();
        Level052Keyboard keyboard = null;
        Play.Level(52, level => (keyboard = Play.Add<Level052Keyboard>("Keyboard", 0, 0, level.transform)).code = "852");
        // The keypad's star shows from the start.
        Assert.True(keyboard.star.gameObject.activeSelf);

        Host.Click(new Vector2(0, 0));
        // 825 swaps the last two digits of 852 and does not pass.
        Play.Type("825");
        Assert.False(Play.Passed(52));
        Play.Type("852");
        // 0.4 seconds after the right code the level has passed, the star is hidden and the keypad
        // takes no more clicks.
        Host.Run(0.4f);

        Assert.True(Play.Passed(52));
        Assert.False(keyboard.star.gameObject.activeSelf);
        Assert.False(keyboard.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void Level051IsWonWhenEveryPaneHasItsColour()
    {
        Play.NewGame();
        Level051GlassPart pane = null, flower = null;
        Play.Level(51, level =>
        {
            var window = Play.Add<Level051GlassesController>("Window", 0, 4, level.transform);
            window.doorElements = new[] { Scenes.Sprite("Door", new Vector3(0, -3, 0), level.transform).GetComponent<SpriteRenderer>() };
            pane = Play.Add<Level051GlassPart>("Pane", -1, 0, window.transform);
            flower = Play.Add<Level051GlassPart>("Flower", 1, 0, window.transform);
            (pane.validColor, pane.controller) = (Level051GlassPart.Colors.Pink, window);
            (flower.isFlower, flower.currentColor, flower.validColor, flower.controller) = (true, Level051GlassPart.Colors.Yellow, Level051GlassPart.Colors.Green, window);
            window.parts = new[] { pane, flower };
        });

        // Two taps on the pane and one on the flower still leave the level unpassed.
        Tap(pane, pane, flower);
        Assert.False(Play.Passed(51));
        Tap(flower);
        // A second tap on the flower, then 0.7 seconds, passes the level and turns the pane's
        // collider off.
        Host.Run(0.7f);
        Assert.True(Play.Passed(51));
        Assert.False(pane.GetComponent<Collider2D>().enabled);
    }
}
