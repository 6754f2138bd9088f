/*
 * Plays levels 53 to 65 from start to finish through the scripted host. Each test calls
 * Play.NewGame, builds the level's objects in the callback passed to Play.Level at fixed x, y
 * points, then clicks, drags and runs time at those same points. It then checks the recorded
 * sounds, positions and Play.Passed. Every input is aimed at a world point, so a coordinate
 * changed in the setup must also change in the steps. Locals declared before Play.Level are filled
 * inside the callback so that the steps and asserts can reach the built objects.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Levels 053 to 065, each played to its end.</summary>
public class Levels053to065Tests
{
    [Fact]
    public void Level053IsWonByPaintingTheStonesInOrderAndAWrongColourResetsThem()
    {
        Play.NewGame();
        Color32 red = new Color32(255, 0, 0, 255), green = new Color32(0, 255, 0, 255), blue = new Color32(0, 0, 255, 255);
        Level053Stones stones = null;
        Play.Level(53, level =>
        {
            stones = Play.Off(Play.Add<Level053Stones>("Stones", 0, 4, level.transform));
            stones.arrow = Play.Sprite("Arrow", -1, 4.6f, level.transform).transform;
            Color32[] valid = { green, red, blue };
            stones.stones = new Level053Stone[3];
            for (int i = 0; i < 3; i++)
            {
                // Stone i sits at x = i - 1, so the stones at x -1, 0 and 1 want green, red and
                // blue in that order. The arrow starts at x -1, above the first stone.
                stones.stones[i] = Play.Off(Play.Add<Level053Stone>("Stone", i - 1, 4, level.transform));
                stones.stones[i].validColor = valid[i];
            }
            Entity key = Play.Off(Play.Add<Entity>("Key", 2, 0, level.transform));
            var door = Play.Add<Level053Door>("Door", -2, -2, level.transform);
            door.keyEntity = key;
            key.obj = door.transform;
            stones.key = key.GetComponent<Collider2D>();
            stones.starKey = door.starKey;
            Color32[] colors = { red, blue, green };
            var paints = new Level053Paint[3];
            for (int i = 0; i < 3; i++)
            {
                // Paint i sits at x = 2i - 2 on row -4: red at -2, blue at 0, green at 2. Every
                // paint click in the steps aims at one of these three points.
                paints[i] = Play.Add<Level053Paint>("Paint", 2 * i - 2, -4, level.transform);
                paints[i].color = colors[i];
                paints[i].stonesController = stones;
            }
            // The green paint starts switched off and its collider goes to the shop door at (-2,
            // 2). The first click opens that door before green is ever used.
            Play.Add<Level053ShopDoor>("ShopDoor", -2, 2, level.transform).greenPaint = Play.Off(paints[2]).GetComponent<Collider2D>();
        });
        Host.Click(new Vector2(-2, 2));
        Host.Run(0.8f);

        // Three reds on the first stone, which wants green: each must sound Error and leave the
        // arrow at x -1.
        for (int i = 0; i < 3; i++) { Host.Click(new Vector2(-2, -4)); Host.Run(0.4f); }
        Assert.Contains("Error", Play.Sounds);
        Assert.Equal(-1, stones.arrow.localPosition.x, 3);

        // Blue while the arrow still moves to the last stone is dropped, so red there after it fails.
        Host.Click(new Vector2(2, -4)); Host.Run(0.4f);
        Host.Click(new Vector2(-2, -4)); Host.Click(new Vector2(0, -4)); Host.Run(0.4f);
        // Green on stone 0 and red on stone 1 were right, so the failure comes at the third stone,
        // which wants blue. After 1.1 s the key's collider must still be off.
        Host.Click(new Vector2(-2, -4)); Host.Run(1.1f);
        Assert.False(stones.key.enabled);

        // Green at x 2, red at x -2 and blue at x 0 follow the valid order green, red, blue. The
        // 1.1 s run comes before the drag that ends on the door at (-2, -2).
        foreach (float x in new[] { 2f, -2f, 0f }) { Host.Click(new Vector2(x, -4)); Host.Run(0.4f); }
        Host.Run(1.1f);
        Host.Drag(new Vector2(2, -2), new Vector2(-2, -2));
        Assert.True(Play.Passed(53));
    }

    [Fact]
    public void Level054IsWonWhenEveryPartIsTurnedBackToItsStartingState()
    {
        Play.NewGame();
        Play.Level(54, level =>
        {
            var controller = Play.Off(Play.Add<Level054Controller>("Door", 0, 3, level.transform));
            controller.door = controller.GetComponent<SpriteRenderer>();
            controller.parts = new Level054Part[2];
            for (int i = 0; i < 2; i++)
            {
                controller.parts[i] = Play.Add<Level054Part>("Part", 4 * i - 2, 0, level.transform);
                controller.parts[i].controller = controller;
                // Part 0 at x -2 starts at 300 degrees and part 1 at x 2 at 240. The test expects
                // one click on each not to be enough, while a second click on part 1 finishes the
                // level.
                controller.parts[i].transform.eulerAngles = new Vector3(0, 0, 300 - 60 * i);
            }
        });
        Host.Click(new Vector2(-2, 0));
        Host.Run(0.6f);
        Host.Click(new Vector2(2, 0));
        Host.Run(0.6f);
        Assert.False(Play.Passed(54));

        Host.Click(new Vector2(2, 0));
        Host.Run(0.6f);
        Assert.True(Play.Passed(54));
    }

    [Fact]
    public void Level055IsWonByTheButtonsInTheRightOrderAndAWrongOneIsAnError()
    {
        Play.NewGame();
        Play.Level(55, level =>
        {
            var value = Play.Off(Play.Add<Level055ButtonController>("Lock", 0, 4, level.transform));
            value.validValue = "312";
            value.buttons = new Level055Button[3];
            for (int i = 0; i < 3; i++)
            {
                value.buttons[i] = Play.Add<Level055Button>("Button", 2 * i - 2, 0, level.transform);
                // The buttons at x -2, 0 and 2 carry "1", "2" and "3", so the valid "312" is
                // entered by clicking x 2, then -2, then 0.
                value.buttons[i].value = (i + 1).ToString();
                value.buttons[i].controller = value;
            }
        });
        // Clicking x 0 first enters "2", which does not start "312", so it must give Error.
        Host.Click(new Vector2(0, 0));
        Host.Run(0.5f);
        Assert.Contains("Error", Play.Sounds);

        foreach (float x in new[] { 2f, -2f, 0f }) { Host.Click(new Vector2(x, 0)); Host.Run(0.5f); }
        Assert.True(Play.Passed(55));
    }

    [Fact]
    public void Level056IsWonWhenEveryLineThroughTheCentreSumsTo15()
    {
        Play.NewGame();
        // Row w holds the six values of wheel w. Wheel 0 is all 5s, so only wheels 1 and 2 can put
        // a line off 15.
        int[][] values = { new[] { 5, 5, 5, 5, 5, 5 }, new[] { 6, 1, 2, 3, 4, 5 }, new[] { 9, 8, 7, 6, 5, 4 } };
        var wheels = new Level056Wheel[3];
        Play.Level(56, level =>
        {
            for (int w = 0; w < 3; w++)
            {
                wheels[w] = new GameObject("Wheel").AddComponent<Level056Wheel>();
                wheels[w].transform.SetParent(level.transform);
                wheels[w].transform.position = new Vector3(0, 1, 0);
                wheels[w].values = new Level056Value[6];
                for (int k = 0; k < 6; k++)
                {
                    // Value k of wheel w lies at radius w + 1 around (0, 1), at 90 - 60k degrees.
                    // So k 0 is straight up and each next k is 60 degrees clockwise. Example: w 1,
                    // k 1 gives angle 30 and position (1.73, 2).
                    float angle = (90 - 60 * k) * Mathf.Deg2Rad;
                    GameObject go = Scenes.Sprite("Value", new Vector3((w + 1) * Mathf.Cos(angle), 1 + (w + 1) * Mathf.Sin(angle), 0), wheels[w].transform);
                    go.AddComponent<CircleCollider2D>().radius = 0.3f;
                    // Each value gets a child TextMesh attached with worldPositionStays false, so
                    // the text keeps a zero local offset on its value.
                    new GameObject("Text").AddComponent<TextMesh>().transform.SetParent(go.transform, false);
                    wheels[w].values[k] = go.AddComponent<Level056Value>();
                    wheels[w].values[k].value = values[w][k];
                }
            }
            var machine = Play.Off(Play.Add<Level056RotateButton>("Machine", 0, -5, level.transform));
            machine.wheels = wheels;
            machine.select = Play.Sprite("Select", 2.5f, 1.42f, level.transform).transform;
            // Next at (-2, -4) and Rotate at (2, -4) call the machine's NextWheel and RotateWheel
            // directly.
            Play.Button("Next", -2, -4, level.transform, machine.NextWheel);
            Play.Button("Rotate", 2, -4, level.transform, machine.RotateWheel);
        });
        // Two Nexts, then one Rotate. After this first round the level is not passed and wheel 1's
        // first value must not be valid.
        Host.Click(new Vector2(-2, -4));
        Host.Click(new Vector2(-2, -4));
        Host.Click(new Vector2(2, -4));
        Host.Run(0.6f);
        Assert.False(Play.Passed(56));
        Assert.False(wheels[1].values[0].IsValid());

        // The same three presses a second time finish the level.
        Host.Click(new Vector2(-2, -4));
        Host.Click(new Vector2(-2, -4));
        Host.Click(new Vector2(2, -4));
        Host.Run(0.6f);
        Assert.True(Play.Passed(56));
    }

    [Fact]
    public void Level057IsWonByBranchPestleVialPestleMortarAndDoorAndAnEarlyPestleGoesBack()
    {
        Play.NewGame();
        Entity pestle = null;
        Play.Level(57, level =>
        {
            var mortar = Play.Off(Play.Add<Level057Mortar>("Mortar", 0, 0, level.transform));
            mortar.branch = Play.Add<Entity>("Branch", -2, -3, level.transform);
            mortar.branch.obj = mortar.transform;
            pestle = mortar.pestle = Play.Add<Entity>("Pestle", 0, -3, level.transform);
            mortar.vial = Play.Off(Play.Add<Entity>("Vial", 2, -3, level.transform));
            // Pestle and vial get empty objects arrays. The patch is placed on the vial's spot (2,
            // -3) and holds the vial's collider, so clicking the patch comes before the vial can
            // be dragged.
            pestle.objects = mortar.vial.objects = new Transform[0];
            Play.Add<Level057Patch>("Patch", 2, -3, level.transform).vial = mortar.vial.GetComponent<Collider2D>();
            mortar.branchOnMortar = Play.Sprite("BranchOnMortar", 0, 0.3f, level.transform);
            mortar.posionOnMortar = Play.Sprite("Potion", 0, 0.3f, level.transform);
            mortar.blur = Play.Sprite("Blur", 0, 0, level.transform);
            mortar.branchWrapper = mortar.branchOnMortar.transform;
            GameObject door = Play.Button("Door", 0, 3, level.transform, mortar.OpenDoor);
            mortar.door = Play.Off(door.transform).GetComponent<Collider2D>();
        });
        // The pestle dropped on the mortar before the branch must return to its start at (0, -3).
        Host.Drag(new Vector2(0, -3), new Vector2(0, 0));
        Host.Run(0.6f);
        Assert.Equal(new Vector3(0, -3, 0), pestle.transform.position);

        // Winning order: branch, pestle, a click on the patch, vial, pestle again, a click on the
        // mortar. The door at (0, 3) is clicked only after the level is checked as not yet passed.
        Host.Drag(new Vector2(-2, -3), new Vector2(0, 0));
        Host.Run(0.4f);
        Host.Drag(new Vector2(0, -3), new Vector2(0, 0));
        Host.Run(0.6f);
        Host.Click(new Vector2(2, -3));
        Host.Run(0.6f);
        Host.Drag(new Vector2(2, -3), new Vector2(0, 0));
        Host.Run(0.5f);
        Host.Drag(new Vector2(0, -3), new Vector2(0, 0));
        Host.Click(new Vector2(0, 0));
        Host.Run(1.1f);
        Assert.False(Play.Passed(57));

        Host.Click(new Vector2(0, 3));
        Assert.True(Play.Passed(57));
    }

    [Fact]
    public void Level058IsWonWhenEveryDreamcatcherHangsOnItsCatcher()
    {
        Play.NewGame();
        Play.Level(58, level =>
        {
            var controller = Play.Off(Play.Add<Level058Controller>("Totems", 0, 4, level.transform));
            controller.leftTotem = Play.Sprite("LeftTotem", -1, 4, level.transform).transform;
            controller.rightTotem = Play.Sprite("RightTotem", 1, 4, level.transform).transform;
            controller.dreamcatchers = new Level058Dreamcatcher[2];
            for (int i = 0; i < 2; i++)
            {
                // The dreamcatchers sit at x -2 and 2 on row -3, each with its catcher straight
                // above at y 2.
                controller.dreamcatchers[i] = Play.Add<Level058Dreamcatcher>("Dreamcatcher", 4 * i - 2, -3, level.transform);
                controller.dreamcatchers[i].catcher = Play.Sprite("Catcher", 4 * i - 2, 2, level.transform);
                controller.dreamcatchers[i].controller = controller;
            }
        });
        // After a click and 1 s on each dreamcatcher the level is still not passed. The extra 1.1
        // s run is what lets it pass.
        Host.Click(new Vector2(-2, -3));
        Host.Run(1f);
        Host.Click(new Vector2(2, -3));
        Host.Run(1f);
        Assert.False(Play.Passed(58));

        Host.Run(1.1f);
        Assert.True(Play.Passed(58));
    }

    [Fact]
    public void Level059IsWonByLeadingTheSunToTheExitAcrossBothMazesAndWallsStopIt()
    {
        Play.NewGame();
        var fields = new Level059Field[2];
        Transform sun = null;
        Play.Level(59, level =>
        {
            // Maze 0 has walls at (1, 0) and (1, 1); maze 1 has a wall at (0, 0) and the exit at (2, 1).
            for (int f = 0; f < 2; f++)
            {
                fields[f] = new GameObject("Field").AddComponent<Level059Field>();
                fields[f].transform.SetParent(level.transform);
                for (int id = 0; id < 36; id++)
                {
                    var cell = new GameObject("Cell").AddComponent<Level059Cell>();
                    cell.transform.SetParent(fields[f].transform);
                    // Cell id maps to column id % 6 and row id / 6, 0.5 apart, starting from
                    // (-1.25, 4) at id 0. For example, id 8 is column 2, row 1 at (-0.25, 3.5).
                    cell.transform.position = new Vector3(id % 6 * 0.5f - 1.25f, 4 - id / 6 * 0.5f, 0);
                    if (f == 0 ? id == 1 || id == 7 : id == 0) cell.state = CellState.WALL;
                    if (f == 1 && id == 8) cell.state = CellState.EXIT;
                    if (cell.state == CellState.WALL) Play.Sprite("Wall", 0, 0, cell.transform).transform.localPosition = Vector3.zero;
                }
            }
            // The sun starts as a child of field 0's first child, cell id 0, at that cell's
            // position.
            sun = Play.Sprite("Sun", -1.25f, 4, fields[0].transform.GetChild(0)).transform;
            var switcher = Play.Add<Level059Switch>("Switch", 2, -4, level.transform);
            switcher.fields = fields;
            switcher.sprites = new[] { Play.Sprite("Maze0", 0, 2, level.transform), Play.Sprite("Maze1", 0, 2, level.transform) };
            switcher.sun = sun;
            var slide = Play.Add<Level059Sun>("SunArea", 0, -2, level.transform);
            slide.sun = sun;
            slide.switcher = switcher;
        });
        // Swiping the sun area right aims the sun at id 1, a wall in maze 0, so it must stay on
        // cell 0. Switching mazes there must then err, since cell 0 is a wall in maze 1.
        Host.Drag(new Vector2(0, -2), new Vector2(0.5f, -2));
        Assert.Equal(fields[0].cells[0].transform, sun.parent);
        Host.Click(new Vector2(2, -4));
        Assert.Contains("Error", Play.Sounds);

        // The sun moves down to id 6, the maze switches to maze 1, and two swipes right take the
        // sun through id 7 to the exit at id 8.
        Host.Drag(new Vector2(0, -2), new Vector2(0, -2.5f));
        Host.Click(new Vector2(2, -4));
        Host.Drag(new Vector2(0, -2), new Vector2(0.5f, -2));
        Host.Drag(new Vector2(0, -2), new Vector2(0.5f, -2));
        Host.Run(0.6f);
        Assert.Equal(fields[1].cells[8].transform, sun.parent);
        Assert.True(Play.Passed(59));
    }

    [Fact]
    public void Level060IsWonByOpeningThePairsAndAWrongPairIsCoveredAgain()
    {
        Play.NewGame();
        Level060Idol[] idols = new Level060Idol[4];
        Play.Level(60, level =>
        {
            var controller = Play.Off(Play.Add<Level060IdolsController>("Idols", 0, 4, level.transform));
            controller.idols = idols;
            for (int i = 0; i < 4; i++)
            {
                idols[i] = Play.Add<Level060Idol>("Idol", 2 * i - 3, 0, level.transform);
                // Ids alternate 0, 1, 0, 1 from x -3 to 3, so the matching pairs are x -3 with 1
                // and x -1 with 3.
                idols[i].id = i % 2;
                idols[i].emptyIdol = Play.Sprite("EmptyIdol", 2 * i - 3, 0, idols[i].transform);
                idols[i].glow = Play.Sprite("Glow", 2 * i - 3, 0, idols[i].transform);
                idols[i].idolsController = controller;
            }
        });
        // The 2.5 s run passes before any click. Then the mismatched pair at x -3 and -1 is
        // opened.
        Host.Run(2.5f);
        Host.Click(new Vector2(-3, 0));
        Host.Run(0.5f);
        Host.Click(new Vector2(-1, 0));
        Host.Run(0.5f);
        Host.Run(0.5f);
        // After the mismatch, idol 0's cover must be fully opaque again and the idol inactive.
        Assert.Equal(1f, idols[0].emptyIdol.color.a);
        Assert.False(idols[0].IsActive());

        foreach (float x in new[] { -3f, 1f, -1f, 3f }) { Host.Click(new Vector2(x, 0)); Host.Run(0.5f); }
        Assert.True(Play.Passed(60));
    }

    [Fact]
    public void Level061IsWonByRepeatingEveryRhythmAndAWrongBeatReplaysIt()
    {
        Play.NewGame();
        Level061Tamtam[] tamtams = new Level061Tamtam[2];
        Play.Level(61, level =>
        {
            var controller = Play.Off(Play.Add<Level061ButtonController>("Drums", 0, 4, level.transform));
            // There are two rhythms, "01" then "10". The tamtam at x -2 carries "0" and the one at
            // x 2 carries "1", each with its own named clip.
            controller.validValue = new[] { "01", "10" };
            controller.tamtams = tamtams;
            for (int i = 0; i < 2; i++)
            {
                tamtams[i] = Play.Add<Level061Tamtam>("Tamtam", 4 * i - 2, 0, level.transform);
                tamtams[i].gameObject.AddComponent<AudioSource>().clip = new AudioClip("Tamtam" + i);
                tamtams[i].value = i.ToString();
                tamtams[i].btnController = controller;
            }
        });
        // After 4.1 s, tamtam 0 must have played its clip exactly once. Clicking "1" at that
        // point, against the first rhythm's "0", must err.
        Host.Run(4.1f);
        Assert.Equal(new[] { "Tamtam0" }, tamtams[0].GetComponent<AudioSource>().played);
        Host.Click(new Vector2(2, 0));
        Assert.Contains("Error", Play.Sounds);

        // After the replay, "0" then "1" gives Magic. The 3.7 s run comes before "1", "0" for the
        // second rhythm.
        Host.Run(4.1f);
        Host.Click(new Vector2(-2, 0));
        Host.Click(new Vector2(2, 0));
        Assert.Contains("Magic", Play.Sounds);
        Host.Run(3.7f);
        Host.Click(new Vector2(2, 0));
        Host.Click(new Vector2(-2, 0));
        Assert.True(Play.Passed(61));
    }

    [Fact]
    public void Level062IsWonByOpeningTheBagDraggingOutTheKnifeAndCuttingTheTent()
    {
        Play.NewGame();
        Play.Level(62, level =>
        {
            var bag = Play.Add<Level062Bag>("Bag", -2, 0, level.transform);
            bag.openedBug = Play.Sprite("OpenedBag", -2, 0, level.transform);
            bag.closedBug = Play.Sprite("ClosedBag", -2, 0, level.transform);
            bag.coverBug = Play.Sprite("CoverBag", -2, 0, level.transform);
            var knife = Play.Off(Play.Add<Level062DragKnife>("Knife", -2, -3, level.transform));
            knife.distance = 2;
            knife.limit = 0.3f;
            knife.bag = bag;
            knife.door = Play.Sprite("Cut", 2, 2, level.transform);
            // A disabled Entity on the knife targets the cut sprite at (2, 2), where the last drag
            // in the steps ends.
            var entity = knife.gameObject.AddComponent<Entity>();
            entity.enabled = false;
            entity.obj = knife.door.transform;
            bag.knife = knife.GetComponent<SpriteRenderer>();
        });
        Host.Click(new Vector2(-2, 0));
        Host.Run(1.1f);
        // Dragging from x -2 to 0 covers the knife's distance of 2. The next drag starts from
        // where the knife stopped.
        Host.Drag(new Vector2(-2, -3), new Vector2(0, -3));
        Host.Run(0.6f);
        Host.Drag(new Vector2(0, -3), new Vector2(2, 2));
        Assert.True(Play.Passed(62));
    }

    [Fact]
    public void Level063IsWonWhenEveryPartIsOnTheDoor()
    {
        Play.NewGame();
        Play.Level(63, level =>
        {
            var door = Play.Off(Play.Add<Level063Door>("Door", 0, 4, level.transform));
            door.partsOnDoor = new SpriteRenderer[5];
            var parts = new Level063Part[5];
            for (int i = 0; i < 5; i++)
            {
                door.partsOnDoor[i] = Play.Sprite("PartOnDoor", i - 2, 4, level.transform);
                door.partsOnDoor[i].enabled = false;
                // Parts 0 to 3 sit on row 1 at x -2.4, -1.2, 0 and 1.2, and part 4 at (2, -2).
                // Each part's twin on the door is hidden at x i - 2 on row 4.
                parts[i] = Play.Off(Play.Add<Level063Part>("Part", i < 4 ? 1.2f * i - 2.4f : 2, i < 4 ? 1 : -2, level.transform));
                parts[i].partOnDoor = door.partsOnDoor[i];
                parts[i].doorController = door;
            }
            var knife = Play.Add<Level063Knife>("Knife", 0, -4, level.transform);
            knife.parts = new[] { Play.Sprite("Seat", -2.4f, -1, level.transform).transform, Play.Sprite("Tent", -1.2f, -1, level.transform).transform,
                Play.Sprite("Rope", 0, -1, level.transform).transform };
            // The knife's three targets on row -1 line up under parts 0 to 2, whose renderers it
            // is given in the same order.
            knife.partsRend = new[] { parts[0].GetComponent<SpriteRenderer>(), parts[1].GetComponent<SpriteRenderer>(), parts[2].GetComponent<SpriteRenderer>() };
            knife.seatPatch = Play.Sprite("SeatPatch", -2.4f, -1, level.transform);
            knife.tentPatch = Play.Sprite("TentPatch", -1.2f, -1, level.transform);
            knife.dreamcatcher = Play.Sprite("Dreamcatcher", 0, -0.5f, level.transform);
            // Clone gives the Entity its own array that holds the same three transforms as
            // knife.parts.
            knife.gameObject.AddComponent<Entity>().objects = (Transform[])knife.parts.Clone();

            var stone = Play.Add<Level063Stone>("Stone", 1.2f, 1, level.transform);
            // The stone shares part 3's x and y at (1.2, 1) but sits at z -1.
            stone.transform.position = new Vector3(1.2f, 1, -1);
            // A slide distance of 1.2 matches the drag from x 1.2 to 2.4 in the steps.
            stone.distance = 1.2f;
            stone.limit = 0.3f;
            stone.part = parts[3].GetComponent<Collider2D>();

            var cauldron = Play.Off(Play.Add<Level063Cauldron>("Cauldron", 2, -2, level.transform));
            cauldron.spoon = Play.Add<Entity>("Spoon", -2, -4, level.transform);
            cauldron.spoon.obj = cauldron.transform;
            cauldron.spoonWithPart = Play.Sprite("SpoonWithPart", 2, -1.5f, level.transform);
            cauldron.partRend = parts[4].GetComponent<SpriteRenderer>();
            cauldron.part = parts[4];
            cauldron.steam = Play.Sprite("Steam", 2, -1, level.transform);
            cauldron.cap = Play.Sprite("Cap", 2, -1.6f, level.transform).transform;
        });
        // The order is: knife onto seat, tent and rope in turn; a click on each of parts 0 to 2;
        // the stone slid off part 3 and part 3 clicked; then the spoon carried to the cauldron at
        // (2, -2).
        foreach (float x in new[] { -2.4f, -1.2f, 0f }) { Host.Drag(new Vector2(0, -4), new Vector2(x, -1)); Host.Run(0.6f); }
        foreach (float x in new[] { -2.4f, -1.2f, 0f }) Host.Click(new Vector2(x, 1));
        Host.Drag(new Vector2(1.2f, 1), new Vector2(2.4f, 1));
        Host.Run(0.6f);
        Host.Click(new Vector2(1.2f, 1));
        Host.Drag(new Vector2(-2, -4), new Vector2(2, -2));
        Host.Run(0.6f);
        Host.Run(1f);
        Assert.False(Play.Passed(63));

        // Part 4 sits on the cauldron's point, so this click reaches it, and the level passes
        // after 1 s.
        Host.Click(new Vector2(2, -2));
        Host.Run(1f);
        Assert.True(Play.Passed(63));
    }

    [Fact]
    public void Level064IsWonByTheRightCodeOnTheKeypadAndAWrongCodeIsRefused()
    {
        Play.NewGame();
        Level064Keyboard keyboard = null;
        Play.Level(64, level =>
        {
            keyboard = Play.Add<Level064Keyboard>("Keyboard", 0, 0, level.transform);
            keyboard.code = "739";
        });
        Host.Click(new Vector2(0, 0));
        // Clicking the keyboard must open the shared on-screen keypad panel.
        Assert.True(UIKeyboardController.Instance.keyboardPanel.activeSelf);
        Play.Type("731");
        // [^1] reads the latest sound, so the wrong code "731" must end in Error.
        Assert.Equal("Error", Play.Sounds[^1]);
        Assert.False(Play.Passed(64));

        Play.Type("739");
        Host.Run(0.4f);
        Assert.True(Play.Passed(64));
        // Once the level is won, the hint star must be hidden.
        Assert.False(keyboard.star.gameObject.activeSelf);
    }

    [Fact]
    public void Level065IsWonByTongsPotHammerAndKeyAndAnEarlyHammerGoesBack()
    {
        Play.NewGame();
        Entity hammer = null;
        Play.Level(65, level =>
        {
            var pot = Play.Off(Play.Add<Level065Pot>("Pot", 0, 1, level.transform));
            // The pot's distance is -1.5, and the steps slide it from x 0 to -1.5.
            pot.distance = -1.5f;
            pot.limit = 0.3f;
            pot.tongsEntity = Play.Add<Entity>("Tongs", 2, -4, level.transform);
            pot.tongsEntity.obj = pot.transform;
            hammer = pot.hammerEntity = Play.Add<Entity>("Hammer", 2, -2, level.transform);
            hammer.objects = new Transform[0];
            // The key starts switched off as a child of the pot, on the pot's point (0, 1).
            Entity key = Play.Off(Play.Add<Entity>("Key", 0, 1, pot.transform));
            pot.key = key.GetComponent<SpriteRenderer>();
            pot.brokenPot = Play.Sprite("BrokenPot", 0, 1, pot.transform);
            pot.tongsOnOven = Play.Sprite("TongsOnOven", 1, 1, level.transform);
            pot.tongsShadow = Play.Sprite("TongsShadow", 2, -4, level.transform);
            pot.hammerShadow = Play.Sprite("HammerShadow", 2, -2, level.transform);
            var door = Play.Add<Level065Door>("Door", 2, 3.5f, level.transform);
            door.keyEntity = key;
            key.obj = door.transform;
        });
        // The hammer dropped before the tongs must return to (2, -2).
        Host.Drag(new Vector2(2, -2), new Vector2(0, 1));
        Host.Run(0.6f);
        Assert.Equal(new Vector3(2, -2, 0), hammer.transform.position);

        // Winning order: tongs onto the pot, pot slid to x -1.5, hammer, then a drag from (-1.5,
        // -2.1) onto the door at (2, 3.5), which holds the key as its keyEntity.
        Host.Drag(new Vector2(2, -4), new Vector2(0, 1));
        Host.Run(0.4f);
        Host.Drag(new Vector2(0, 1), new Vector2(-1.5f, 1));
        Host.Run(1.1f);
        Host.Drag(new Vector2(2, -2), new Vector2(-1.5f, -2.1f));
        Host.Run(0.5f);
        Host.Drag(new Vector2(-1.5f, -2.1f), new Vector2(2, 3.5f));
        Assert.True(Play.Passed(65));
    }
}
