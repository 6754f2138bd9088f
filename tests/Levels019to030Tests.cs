/*
 * Levels are built in the Play.Level callback as in the other level tests, then played with
 * clicks, drags, simulated shakes, phone tilts through Input.acceleration, and typed codes. Most
 * tests first make a wrong or too-early move and check that it is refused or reset, then play the
 * right sequence. Besides Play.Passed, the tests check the sound names recorded in Play.Sounds,
 * collider enabled states, and object positions and rotations. Tilting tests restore the Upright
 * acceleration after each tilt, so later frames read no tilt. The card test seeds Random so its
 * shuffle repeats from run to run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Levels 019 to 030: each built as its scene holds it and played to its end.</summary>
public class Levels019to030Tests
{
    /// <summary>
    /// Unity reports (0, -1, 0) for a phone held upright in portrait, that is, gravity straight
    /// down the screen.
    /// </summary>
    private static readonly Vector3 Upright = new Vector3(0, -1, 0);

    [Fact]
    public void Level019IsWonByTheBirdsInTheirOrderAndAWrongBirdStartsAgain()
    {
        Play.NewGame();
        Level019Bird[] birds = new Level019Bird[3];
        Play.Level(19, level =>
        {
            var door = Play.Add<Level019BirdController>("Door", 0, 3, level.transform);
            // Bird i gets value i + 1 and stands at x = i - 1.5, so "2" is at -0.5, "1" at -1.5
            // and "3" at 0.5.
            door.validValue = "213";
            door.locker = Play.Sprite("Lock", 0, 2.5f, door.transform);
            door.birdOnDoor = Play.Sprite("BirdOnDoor", 0, 3.5f, door.transform);
            for (int i = 0; i < 3; i++)
            {
                birds[i] = Play.Add<Level019Bird>("Bird", i - 1.5f, -2, level.transform);
                birds[i].value = (i + 1).ToString();
                birds[i].birdController = door;
                birds[i].silentBird = birds[i].GetComponent<SpriteRenderer>();
                birds[i].singingBird = Play.Sprite("Singing", i - 1.5f, -2, birds[i].transform);
            }
            // The door holds each bird's collider. Once the level is passed, every one of them is
            // expected to be disabled.
            door.birds = birds.Select(b => b.GetComponent<Collider2D>()).ToArray();
        });

        Host.Click(new Vector2(0.5f, -2)); // the third bird first
        Assert.Contains("Error", Play.Sounds);
        // The test waits 1.3 s after the error before playing the right order.
        Host.Run(1.3f);
        // The x values -0.5, -1.5 and 0.5 click the birds valued "2", "1" and "3", which spell the
        // validValue "213".
        foreach (float x in new[] { -0.5f, -1.5f, 0.5f })
            Host.Click(new Vector2(x, -2));
        // The last click alone does not pass the level. It passes only after another 1.5 s.
        Assert.False(Play.Passed(19));
        Host.Run(1.5f);

        Assert.True(Play.Passed(19));
        Assert.Contains("Unlock", Play.Sounds);
        Assert.All(birds, b => Assert.False(b.GetComponent<Collider2D>().enabled));
    }

    [Fact]
    public void Level020IsWonBySwappingTheBooksIntoTheirSlotsAndADropElsewhereSettlesBack()
    {
        Play.NewGame();
        Level020Drag[] books = new Level020Drag[3];
        Play.Level(20, level =>
        {
            var shelf = Play.Add<Level020BooksController>("Shelf", 0, 3, level.transform);
            shelf.shadow = Play.Sprite("Shadow", 0, 3, shelf.transform);
            float[] slots = { 0, -1, 1 }; // the first two books stand swapped
            for (int i = 0; i < 3; i++)
            {
                // Books stand at x = i - 1, which is -1, 0 and 1, against the xPos values 0, -1
                // and 1. Book 0 and book 1 each belong on the other's place, and book 2 already
                // stands on its own.
                books[i] = Play.Add<Level020Drag>("Book", i - 1, 0, level.transform);
                books[i].xPos = slots[i];
                books[i].booksController = shelf;
            }
            shelf.books = books;
        });

        // Book 2 is dropped off its place at (1.5, 0.6) and is expected to settle back to (1, 0,
        // 0) after 0.6 s.
        Host.Drag(new Vector2(1, 0), new Vector2(1.5f, 0.6f));
        Host.Run(0.6f);
        Assert.Equal(new Vector3(1, 0, 0), books[2].transform.position);
        Assert.False(Play.Passed(20));

        // Dragging book 0 onto x 0 moves book 1 to -1 at once. Book 0 reaches 0 only after the 1.2
        // s run, when the level passes with the "HitWood" sound.
        Host.Drag(new Vector2(-1, 0), new Vector2(0, 0));
        Assert.Equal(new Vector3(-1, 0, 0), books[1].transform.position);
        Host.Run(1.2f);

        Assert.Equal(new Vector3(0, 0, 0), books[0].transform.position);
        Assert.True(Play.Passed(20));
        Assert.Contains("HitWood", Play.Sounds);
    }

    /// <summary>The shuffle animation: its event calls EndMix at the end of each pass, while it plays.</summary>
    private static void PlayShuffle(Level021CardController table)
    {
        Animator shuffle = table.GetComponent<Animator>();
        // The helper must be called while the shuffle animator is enabled.
        Assert.True(shuffle.enabled);
        // The loop ends only once the animator is disabled, which these tests expect EndMix to do
        // after some passes.
        while (shuffle.enabled)
        {
            Host.Run(0.5f);
            table.EndMix();
        }
    }

    [Fact]
    public void Level021IsWonByTheCardWithTheKeyAndAWrongCardShufflesAgain()
    {
        Play.NewGame();
        // A fixed seed makes the shuffle, and so keyState, the same on every run.
        Random.InitState(21);
        Level021CardController table = null;
        GameObject key = null;
        Play.Level(21, level =>
        {
            table = Play.Add<Level021CardController>("Table", 0, 4, level.transform);
            table.gameObject.AddComponent<Animator>();
            key = Play.Sprite("Key", 0, 4, level.transform).gameObject;
            table.key = key.transform;
            table.cards = new Level021Card[3];
            for (int i = 0; i < 3; i++)
            {
                // Cards stand at x = 1.5 * (i - 1), that is -1.5, 0 and 1.5, so card index k is
                // clicked at that same x.
                Level021Card card = table.cards[i] = Play.Add<Level021Card>("Card", 1.5f * (i - 1), 0, level.transform);
                card.cardController = table;
                card.emptyCard = Play.Sprite("Empty", 1.5f * (i - 1), 0, card.transform).gameObject;
            }
        });

        // After 1.6 s the shuffle animator is expected to be playing.
        Host.Run(1.6f);
        PlayShuffle(table);
        // Adding one modulo 3 always picks another card. For example, keyState 2 gives card 0,
        // clicked at x -1.5.
        int wrong = (table.keyState + 1) % 3;
        Host.Click(new Vector2(1.5f * (wrong - 1), 0));
        Host.Run(1f);
        Assert.True(key.activeSelf); // every card is open, the key shows under its own
        // The test waits another 1.6 s after the key shows. By then the key is hidden again and
        // the level is still unpassed, and the second shuffle must be playing.
        Host.Run(1.6f);
        Assert.False(key.activeSelf);
        Assert.False(Play.Passed(21));

        PlayShuffle(table);
        // The card at index keyState is the one with the key. The level passes within 2.5 s, with
        // the "Unlock" sound.
        Host.Click(new Vector2(1.5f * (table.keyState - 1), 0));
        Host.Run(2.5f);

        Assert.True(Play.Passed(21));
        Assert.Contains("Unlock", Play.Sounds);
    }

    [Fact]
    public void Level022IsWonByTheButtonsInTheirOrderAndAWrongOneTurnsThemOff()
    {
        Play.NewGame();
        Level022Button[] buttons = new Level022Button[3];
        Play.Level(22, level =>
        {
            var panel = Play.Add<Level022ButtonController>("Panel", 0, -3, level.transform);
            // Button i gets value i + 1 and stands at x = i - 1. The first click at -1 presses
            // "1", which does not start "312", so an error is expected.
            panel.validValue = "312";
            panel.door = Play.Sprite("Door", 0, 2, level.transform).transform;
            for (int i = 0; i < 3; i++)
            {
                buttons[i] = Play.Add<Level022Button>("Button", i - 1, 0, level.transform);
                buttons[i].value = (i + 1).ToString();
                buttons[i].btnController = panel;
            }
            panel.buttons = buttons;
        });

        Host.Click(new Vector2(-1, 0));
        Assert.Contains("Error", Play.Sounds);
        Host.Run(0.6f);
        // The test waits 0.6 s after the error, and the wrong button's collider is expected to be
        // enabled again.
        Assert.True(buttons[0].GetComponent<Collider2D>().enabled);

        // The x values 1, -1 and 0 press "3", "1" and "2", which spell the validValue.
        foreach (float x in new[] { 1f, -1f, 0f })
            Host.Click(new Vector2(x, 0));
        Host.Run(0.2f);

        Assert.True(Play.Passed(22));
        Assert.Contains("Unlock", Play.Sounds);
    }

    [Fact]
    public void Level023IsWonByTheRecordAShakeAndTheKeyAndAShakeBeforeTheRecordDoesNothing()
    {
        Play.NewGame();
        Collider2D keyCollider = null;
        Play.Level(23, level =>
        {
            Transform player = Play.Sprite("Player", 1.5f, 2, level.transform).transform;
            var record = Play.Add<Entity>("Record", -2, -3, level.transform);
            // An Entity's obj is where it is dragged to: the record goes to the player, and the
            // key goes to the door.
            record.obj = player;
            var sleeper = Play.Add<Level023ShakePhone>("Shaltai", 0, 0, level.transform);
            sleeper.sleepZzz = Play.Sprite("Zzz", 0.5f, 1, level.transform);
            sleeper.closedEyes = Play.Sprite("ClosedEyes", 0, 0.2f, level.transform);
            sleeper.shaltaiSits = sleeper.GetComponent<SpriteRenderer>();
            sleeper.shaltaiSleeps = Play.Sprite("ShaltaiSleeps", 0, -0.5f, level.transform);
            var key = Play.Add<Entity>("Key", 1, -2, level.transform);
            sleeper.key = key.GetComponent<SpriteRenderer>();
            keyCollider = key.GetComponent<Collider2D>();
            // The key's collider starts disabled, and a shake before the record is placed must
            // leave it that way.
            keyCollider.enabled = false;

            var music = Play.Add<Level023Vinil>("Music", 2, 4, level.transform);
            music.vinilEntity = record;
            music.vinilOn = Play.Sprite("VinilOn", 1.5f, 2, level.transform);
            music.openedEyes = Play.Sprite("OpenedEyes", 0, 0.2f, level.transform);
            music.closedEyes = sleeper.closedEyes;
            music.sleepZzz = sleeper.sleepZzz;
            music.player = player;
            music.shakeController = sleeper;

            var door = Play.Add<Level023Door>("Door", -1.5f, 2, level.transform);
            door.keyEntity = key;
            key.obj = door.transform;
        });

        Play.Shake();
        Host.Run(1f);
        Assert.False(keyCollider.enabled);

        // The record is dragged onto the player at (1.5, 2) and given 4 s. The shake after that
        // enables the key within 1.1 s and plays "Blow".
        Host.Drag(new Vector2(-2, -3), new Vector2(1.5f, 2));
        Host.Run(4f);
        Play.Shake();
        Host.Run(1.1f);
        Assert.True(keyCollider.enabled);
        Assert.Contains("Blow", Play.Sounds);

        // The key is dragged from (1, -2) to the door at (-1.5, 2), which passes the level with no
        // further Run.
        Host.Drag(new Vector2(1, -2), new Vector2(-1.5f, 2));

        Assert.True(Play.Passed(23));
        Assert.Contains("Unlock", Play.Sounds);
    }

    [Fact]
    public void Level024IsWonByTheRightCodeOnTheKeypadAndAWrongCodeIsRefused()
    {
        Play.NewGame();
        Level024Keyboard keyboard = null;
        Play.Level(24, level =>
        {
            keyboard = Play.Add<Level024Keyboard>("Keyboard", 0, 0, level.transform);
            keyboard.code = "1937";
            keyboard.door = Play.Sprite("Door", 0, 3, level.transform).transform;
        });

        Host.Click(new Vector2(0, 0));
        Host.Run(0.4f);
        // After the click on the keyboard and 0.4 s, the keyboard's star object is expected to be
        // inactive.
        Assert.False(keyboard.star.gameObject.activeSelf);
        Play.Type("1938");
        // The index ^1 reads the last recorded sound, so the wrong code must be the very latest
        // thing to sound "Error".
        Assert.Equal("Error", Play.Sounds[^1]);
        Assert.False(Play.Passed(24));

        // The right code passes the level at once, plays "Unlock" and hides the keyboard panel.
        Play.Type("1937");

        Assert.True(Play.Passed(24));
        Assert.Contains("Unlock", Play.Sounds);
        Assert.False(UIKeyboardController.Instance.keyboardPanel.activeSelf);
    }

    [Fact]
    public void Level025IsWonByTheBucketATiltAndTheLeverAndATiltBeforeTheBucketDoesNothing()
    {
        Play.NewGame();
        Level025Lever lever = null;
        Play.Level(25, level =>
        {
            var guard = Play.Add<Level025Gardian>("Gardian", 0, 0, level.transform);
            guard.bucketEntity = Play.Add<Entity>("Bucket", -2, -3, level.transform);
            guard.bucketEntity.obj = guard.transform;
            guard.puddle = Play.Sprite("Puddle", 0, -1, level.transform);
            guard.ballonText = Play.Sprite("Ballon", 1, 1.5f, level.transform);
            guard.fallenGardian = Play.Sprite("FallenGardian", 0, -0.5f, level.transform);

            lever = Play.Add<Level025Lever>("Lever", 0, 2, level.transform);
            // The lever starts with its collider disabled, and the tilt component is given that
            // collider.
            lever.GetComponent<Collider2D>().enabled = false;
            var tilt = guard.gameObject.AddComponent<Level025TillPhone>();
            tilt.lever = lever.GetComponent<Collider2D>();
            tilt.fallenGardian = guard.fallenGardian.transform;
            tilt.starLever = lever.starLever;
        });

        // The first tilt is (-0.8, -0.6), held for 0.6 s before the phone comes back upright. One
        // frame later the lever is still disabled, because no bucket has been placed yet.
        Input.acceleration = new Vector3(-0.8f, -0.6f, 0);
        Host.Run(0.6f);
        Input.acceleration = Upright;
        Host.Frame();
        Assert.False(lever.GetComponent<Collider2D>().enabled);

        // The bucket is dropped at (0.3, -0.2), close to the guard at the origin. The later tilt
        // of (0.8, -0.6), held for 0.6 s, is then expected to enable the lever.
        Host.Drag(new Vector2(-2, -3), new Vector2(0.3f, -0.2f));
        Host.Run(1.3f);
        Input.acceleration = new Vector3(0.8f, -0.6f, 0);
        Host.Run(0.6f);
        Input.acceleration = Upright;
        Assert.True(lever.GetComponent<Collider2D>().enabled);

        // Clicking the enabled lever passes the level within 0.5 s, with the "AxeHit" sound.
        Host.Click(new Vector2(0, 2));
        Host.Run(0.5f);

        Assert.True(Play.Passed(25));
        Assert.Contains("AxeHit", Play.Sounds);
    }

    [Fact]
    public void Level026IsWonWhenEveryPartIsTurnedUpright()
    {
        Play.NewGame();
        Play.Level(26, level =>
        {
            var door = Play.Add<Level026PartController>("Door", 0, 3, level.transform);
            // The two parts start at 90 and 270 degrees and stand at x -0.5 and 0.5.
            float[] angles = { 90, 270 };
            door.parts = new Level026Part[2];
            for (int i = 0; i < 2; i++)
            {
                door.parts[i] = Play.Add<Level026Part>("Part", i - 0.5f, 0, level.transform);
                door.parts[i].transform.eulerAngles = new Vector3(0, 0, angles[i]);
                door.parts[i].partController = door;
            }
        });

        // Each tap is a quarter turn, as the two-tap test shows by going from 90 to 270. Three
        // taps on the left part and one on the right bring both to their passing angle.
        for (int i = 0; i < 3; i++)
        {
            Host.Click(new Vector2(-0.5f, 0));
            Host.Run(0.7f);
        }
        Assert.False(Play.Passed(26));
        Host.Click(new Vector2(0.5f, 0));
        Host.Run(0.7f);
        // The level passes only after a further 1.2 s beyond the last turn's 0.7 s.
        Host.Run(1.2f);

        Assert.True(Play.Passed(26));
        Assert.Contains("Unlock", Play.Sounds);
    }

    [Fact]
    public void Level026TurnsAPartOnceForEachOfTwoQuickTaps()
    {
        Play.NewGame();
        Level026Part part = null;
        Play.Level(26, level =>
        {
            var door = Play.Add<Level026PartController>("Door", 0, 3, level.transform);
            part = Play.Add<Level026Part>("Part", 0, 0, level.transform);
            part.transform.eulerAngles = new Vector3(0, 0, 90);
            part.partController = door;
            door.parts = new[] { part };
        });

        // The two clicks come with no time between them. Both must count, taking the part from 90
        // to 270, and its scale must be back at one within 0.7 s.
        Host.Click(Vector2.zero);
        Host.Click(Vector2.zero);
        Host.Run(0.7f);
        Assert.Equal(270, part.transform.eulerAngles.z, 3);
        Assert.Equal(Vector3.one, part.transform.localScale);
    }

    [Fact]
    public void Level027IsWonByHammerWheelsAShakeAndTheKeyAndAShakeBeforeTheWheelsDoesNothing()
    {
        Play.NewGame();
        Collider2D keyCollider = null;
        Play.Level(27, level =>
        {
            var horse = Play.Add<Level027Horse>("Horse", -1.5f, 0, level.transform);
            horse.horse = horse.GetComponent<SpriteRenderer>();
            horse.brokenHorse = Play.Sprite("BrokenHorse", -1.5f, 0, level.transform);
            horse.hammerEntity = Play.Add<Entity>("Hammer", -2, -3, level.transform);
            horse.hammerEntity.obj = horse.transform;
            horse.hammerShadow = Play.Sprite("HammerShadow", -2, -3.5f, level.transform);
            var wheels = Play.Add<Entity>("Wheels", -1.5f, -1.5f, level.transform);
            // The wheels start with their collider disabled, so they cannot be dragged before the
            // hammer has been used on the horse.
            wheels.GetComponent<Collider2D>().enabled = false;
            horse.wheels = wheels.GetComponent<SpriteRenderer>();

            var throne = Play.Add<Level027Throne>("Throne", 1.5f, 0, level.transform);
            throne.whellsEntity = wheels;
            wheels.obj = throne.transform;
            throne.wheels = new[] { Play.Sprite("Wheel", 1.2f, -0.5f, level.transform), Play.Sprite("Wheel", 1.8f, -0.5f, level.transform) };
            throne.face = Play.Sprite("Face", 1.5f, 0.3f, level.transform);
            // The throne and the horse share the same starWheel reference.
            throne.starWheel = horse.starWheel;
            horse.throne = throne;

            var key = Play.Add<Entity>("Key", 1.5f, -3, level.transform);
            keyCollider = throne.key = key.GetComponent<Collider2D>();
            keyCollider.enabled = false;
            var door = Play.Add<Level027Door>("Door", 0, 3, level.transform);
            door.keyEntity = key;
            key.obj = door.transform;
        });

        // Before the wheels reach the throne, a shake must leave the key's collider disabled.
        Play.Shake();
        Host.Run(1f);
        Assert.False(keyCollider.enabled);

        // The hammer goes onto the horse, and after 1 s the wheels at (-1.5, -1.5) are dragged to
        // the throne at (1.5, 0). After the shake that follows, the key's collider is enabled
        // within 1.1 s.
        Host.Drag(new Vector2(-2, -3), new Vector2(-1.5f, 0));
        Host.Run(1f);
        Host.Drag(new Vector2(-1.5f, -1.5f), new Vector2(1.5f, 0));
        Host.Run(0.6f);
        Play.Shake();
        Host.Run(1.1f);
        Assert.True(keyCollider.enabled);

        // The key is dragged from (1.5, -3) to the door at (0, 3), which passes the level with the
        // "OpeningShutters" sound.
        Host.Drag(new Vector2(1.5f, -3), new Vector2(0, 3));

        Assert.True(Play.Passed(27));
        Assert.Contains("OpeningShutters", Play.Sounds);
    }

    [Fact]
    public void Level028IsWonByTiltingTheKeyOffItsShelfAndUsingItOnTheLock()
    {
        Play.NewGame();
        Level028Key key = null;
        Play.Level(28, level =>
        {
            var door = Play.Add<Level028Door>("Lock", 0, 3, level.transform);
            key = Play.Add<Level028Key>("Key", 0, 0, level.transform);
            // The box collider is switched off, so the polygon, a 0.4 by 1 rectangle, is the key's
            // only collider. Its bottom edge sits 0.5 below the key's centre.
            key.GetComponent<BoxCollider2D>().enabled = false;
            key.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0; // the phone's tilt is the key's gravity
            key.gameObject.AddComponent<PolygonCollider2D>().points = new[]
            {
                new Vector2(-0.2f, -0.5f), new Vector2(0.2f, -0.5f), new Vector2(0.2f, 0.5f), new Vector2(-0.2f, 0.5f),
            };
            var entity = key.gameObject.AddComponent<Entity>();
            // The key's Entity starts disabled, so the key cannot be dragged while it lies on the
            // shelf.
            entity.enabled = false;
            entity.obj = door.transform;
            door.keyEntity = entity;
            door.starKey = key.starKey;
            // The shelf is 2 by 0.5, centred at (0.85, -0.75), so it covers x from -0.15 to 1.85
            // and y from -1 to -0.5. Its top at -0.5 meets the key's bottom edge when the key's
            // centre is at y 0.
            Scenes.Sprite("Shelf", new Vector3(0.85f, -0.75f, 0), level.transform).AddComponent<BoxCollider2D>().size = new Vector2(2, 0.5f);
        });

        Host.Run(1f); // held upright, the key lies on its shelf
        Assert.Equal(0, key.transform.position.y, 2);
        Assert.False(key.GetComponent<Entity>().enabled);

        // A tilt of (-0.7, -0.7) for 3 s moves the key's centre below -1.25, clear of the shelf's
        // underside at -1. The key's Entity is then expected to be enabled.
        Input.acceleration = new Vector3(-0.7f, -0.7f, 0);
        Host.Run(3f);
        Input.acceleration = Upright;
        Host.Run(0.6f);
        Assert.True(key.GetComponent<Entity>().enabled);
        Assert.True(key.transform.position.y < -1.25f);

        // The drag starts from wherever physics left the key, not from a fixed point.
        Vector3 at = key.transform.position;
        Host.Drag(at, new Vector2(0, 3));

        Assert.True(Play.Passed(28));
        Assert.Contains("Unlock", Play.Sounds);
    }

    [Fact]
    public void Level029IsWonWhenEveryLampIsLit()
    {
        Play.NewGame();
        Level029Button[] lamps = new Level029Button[3];
        Play.Level(29, level =>
        {
            var panel = Play.Add<Level029Controller>("Panel", 0, 3, level.transform);
            panel.door = panel.transform;
            for (int i = 0; i < 3; i++)
            {
                lamps[i] = Play.Add<Level029Button>("Lamp", i - 1, 0, level.transform);
                lamps[i].btnController = panel;
            }
            // Each lamp's array is what a click on it switches. Clicking 0 lights 0 and 1,
            // clicking 2 puts out 1 and lights 2, and clicking 1 relights 1, so all three are lit.
            lamps[0].lamps = new[] { lamps[0], lamps[1] };
            lamps[1].lamps = new[] { lamps[1] };
            lamps[2].lamps = new[] { lamps[1], lamps[2] };
            panel.buttons = lamps;
        });

        Host.Click(new Vector2(-1, 0));
        Host.Click(new Vector2(1, 0)); // lights the third and puts out the second
        Assert.False(lamps[1].IsActive());
        Assert.False(Play.Passed(29));
        Host.Click(new Vector2(0, 0));

        Assert.True(Play.Passed(29));
        // Once the level is passed, every lamp's collider is expected to be disabled.
        Assert.All(lamps, l => Assert.False(l.GetComponent<Collider2D>().enabled));
    }

    [Fact]
    public void Level030IsWonByTheTenthMouseInTheTank()
    {
        Play.NewGame();
        Play.Level(30, level =>
        {
            GameObject aquarium = Scenes.Sprite("Aquarium", new Vector3(0, 3, 0), level.transform);
            var tank = Play.Add<Level030Tank>("Tank", 0, 3, aquarium.transform);
            tank.spriteOnMove = new Sprite("MouseRuns");
            tank.door = Play.Sprite("Door", 2, 3, level.transform).transform;
            for (int i = 0; i < 10; i++)
                Play.Add<Level030Mouse>("Mouse", i % 5 - 2, -2 - i / 5, level.transform).tankController = tank;
        });

        for (int i = 0; i < 10; i++)
        {
            // The level must stay unpassed before each click, so the first nine mice are not
            // enough.
            Assert.False(Play.Passed(30));
            Host.Click(new Vector2(i % 5 - 2, -2 - i / 5));
        }
        // After the tenth mouse and 0.2 s, the level is passed and "Mouse" has sounded once for
        // each of the ten.
        Host.Run(0.2f);

        Assert.True(Play.Passed(30));
        Assert.Equal(10, Play.Sounds.Count(s => s == "Mouse"));
    }
}
