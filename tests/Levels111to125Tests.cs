/*
 * Plays levels 111 to 125 one test each, building every level's objects in code and then driving
 * them with simulated pointer input until the level reports itself passed. Each test follows the
 * same order. Play.NewGame resets the game, and Play.Level opens the level and runs the setup
 * lambda, which creates sprites, pieces and level behaviours and wires their fields to each other.
 * Host.Click, Host.Drag and the EventSystem pointer calls then stand in for the player, while
 * Host.Run and Host.Frame advance time so that animations and delayed reactions can finish. Most
 * tests first try a wrong or early move and assert that the level refuses it, by checking that a
 * piece went back to its start, that an error sound was played or that the level has not passed
 * yet. Input.acceleration is static, so the value set in the level 124 test is still in place
 * after that test ends.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Levels 111 to 125, each played to its end through its own classes.</summary>
public class Levels111to125Tests
{
    /// <summary>A behaviour on a sprite without a collider (a controller or a drop target).</summary>
    private static T Make<T>(string name, float x, float y, Transform parent) where T : Component =>
        Scenes.Sprite(name, new Vector3(x, y, 0), parent).AddComponent<T>();

    /// <summary>Drags from a point to another and keeps moving there, a little back and forth, a frame each move.</summary>
    private static void Rub(Vector2 from, Vector2 at, int moves)
    {
        EventSystem.PointerDown(from);
        Host.Frame();
        // A short first step of 0.06 along the direction from the start point to the target is
        // sent before the pointer jumps to the target, so the pointer has already moved away from
        // the pressed point while it is still beside it.
        EventSystem.PointerMove(from + (at - from).normalized * 0.06f);
        Host.Frame();
        for (int i = 0; i < moves; i++)
        {
            // Each move lands 0.15 to the right or left of the target in turn. With an even count
            // the last move is odd-numbered, so the pointer is released at at.x - 0.15; for
            // example, 120 moves toward (0, 1) end at (-0.15, 1).
            EventSystem.PointerMove(at + new Vector2(i % 2 == 0 ? 0.15f : -0.15f, 0));
            Host.Frame();
        }
        EventSystem.PointerUp();
        Host.Frame();
    }

    [Fact]
    public void Level111IsWonByThreeWispsInTheLampAndTheLampOverTheFog()
    {
        Play.NewGame();
        Level111WillOWisp[] wisps = null;
        Play.Level(111, level =>
        {
            Transform t = level.transform;
            var lamp = Play.Add<Level111Lamp>("Lamp", 0, -3, t);
            lamp.GetComponent<Collider2D>().enabled = false;
            lamp.lampLight = Play.Sprite("Light", 0, -3, lamp.transform, 0);
            lamp.lampDoor = Play.Sprite("LampDoor", 0, -3, lamp.transform);
            lamp.fog = Play.Sprite("Fog", 0, 1, t);
            // The formula i * 2 - 2 places the three wisps at x -2, 0 and 2, all at y 3.5, and the
            // drags below use the same formula.
            wisps = Enumerable.Range(0, 3).Select(i => Play.Add<Level111WillOWisp>("Wisp", i * 2 - 2, 3.5f, t)).ToArray();
            foreach (var wisp in wisps) wisp.lamp = lamp;
        });

        // (-2, 0) is away from the lamp at (0, -3), so the test expects the wisp to be back at its
        // start once the 0.6 seconds have passed.
        Host.Drag(new Vector2(-2, 3.5f), new Vector2(-2, 0));
        Host.Run(0.6f);
        Assert.Equal(new Vector3(-2, 3.5f, 0), wisps[0].transform.localPosition);

        // Drag i starts on wisp i and drops it on the lamp.
        for (int i = 0; i < 3; i++) Host.Drag(new Vector2(i * 2 - 2, 3.5f), new Vector2(0, -3));
        Host.Run(0.5f);
        // With all three wisps in the lamp, the pointer is held down and rubbed from the lamp over
        // the fog at (0, 1) for 120 frames.
        Rub(new Vector2(0, -3), new Vector2(0, 1), 120);
        Host.Run(0.6f);
        Assert.True(Play.Passed(111));
    }

    [Fact]
    public void Level112IsWonByMendingTheBowAndThreeHitsAndAMissBringsTheArrowBack()
    {
        Play.NewGame();
        Level112Bow bow = null;
        Play.Level(112, level =>
        {
            Transform t = level.transform;
            var floor = Play.Add<Level112BowOnFloor>("BowOnFloor", 0, -2, t);
            floor.GetComponent<Collider2D>().enabled = false;
            floor.arrow = Play.Sprite("FloorArrow", 0, -2, floor.transform, 0);
            floor.bowString = Play.Sprite("FloorString", 0, -2, floor.transform, 0);
            // The arrow and rope pieces start on the floor at (-2, -4) and (2, -4), and both are
            // given the floor bow as their target.
            floor.arrowEntity = Play.Piece("Arrow", -2, -4, t, floor.transform);
            floor.ropeEntity = Play.Piece("Rope", 2, -4, t, floor.transform);
            bow = floor.bow = Play.Add<Level112Bow>("Bow", 0, -2, t);
            bow.GetComponent<Collider2D>().enabled = false;
            bow.bow = Play.Sprite("BowBody", 0, -2, bow.transform, 0);
            bow.bowString = Play.Sprite("String", 0, -2, bow.transform, 0);
            bow.tautBowString = Play.Sprite("TautString", 0, -2, bow.transform, 0);
            // All three bow arrows start at y -1.52, which is 0.48 above the bow at y -2.
            bow.arrows = Enumerable.Range(0, 3).Select(i => Play.Sprite("BowArrow", 0, -1.52f, bow.transform, 0)).ToArray();
            var area = Play.Add<Level112Targets>("Targets", 0, 3, t);
            area.GetComponent<BoxCollider2D>().size = new Vector2(5, 3);
            area.GetComponent<Collider2D>().enabled = false;
            area.bow = bow;
            bow.targets = area.GetComponent<Collider2D>();
            // The targets sit at x -1.5, 0 and 1.5 at y 3.5, each with a hit radius of 0.5, inside
            // the 5 by 3 area centred on (0, 3).
            area.targets = Enumerable.Range(0, 3).Select(i =>
            {
                var target = Play.Add<Level112Target>("Target", i * 1.5f - 1.5f, 3.5f, area.transform);
                target.GetComponent<Collider2D>().enabled = false;
                target.hitRadius = 0.5f;
                target.arrowScale = 0.6f;
                target.rune = Play.Sprite("Rune", i * 1.5f - 1.5f, 3.5f, target.transform, 0);
                return target;
            }).ToArray();
            // The mended bow starts inactive, and the test reaches it only after the floor bow has
            // been mended and clicked.
            bow.gameObject.SetActive(false);
        });

        // Each shot clicks the bow, waits 0.3 seconds, clicks the aim point and then allows one
        // second for the arrow's flight and its outcome.
        void Shoot(Vector2 at)
        {
            Host.Click(bow.transform.position);
            Host.Run(0.3f);
            Host.Click(at);
            Host.Run(1f);
        }

        // Mending is done by dropping both floor pieces onto the floor bow and then clicking it.
        Host.Drag(new Vector2(-2, -4), new Vector2(0, -2));
        Host.Drag(new Vector2(2, -4), new Vector2(0, -2));
        Host.Run(0.4f);
        Host.Click(new Vector2(0, -2));
        Host.Run(0.4f);

        // (0, 2) lies inside the area, which spans y 1.5 to 4.5, but it is 1.5 below the middle
        // target, three times the hit radius. The test expects a miss, with the first arrow back
        // at local y 0.48 and no HitWood sound.
        Shoot(new Vector2(0, 2));
        Assert.Equal(new Vector3(0, 0.48f, 0), bow.arrows[0].transform.localPosition);
        Assert.DoesNotContain("HitWood", Play.Sounds);

        // Shot i aims at target i, so three shots hit all three targets.
        for (int i = 0; i < 3; i++) Shoot(new Vector2(i * 1.5f - 1.5f, 3.5f));
        Host.Run(0.6f);
        Assert.True(Play.Passed(112));
    }

    [Fact]
    public void Level113IsWonByTheRunesInOrderAndAWrongRuneClearsTheGlow()
    {
        Play.NewGame();
        Level113Sign[] signs = null;
        Play.Level(113, level =>
        {
            var code = Play.Add<Level113Value>("Runes", 0, 3, level.transform);
            // The four signs carry the values 1 to 4 from left to right, and this string is the
            // order they must be pressed in.
            code.validValue = "3142";
            code.signs = signs = Enumerable.Range(0, 4).Select(i =>
            {
                // Sign i stands at x i - 1.5, which gives -1.5, -0.5, 0.5 and 1.5.
                var sign = Play.Add<Level113Sign>("Sign", i - 1.5f, 0, level.transform);
                // Every sign starts fully transparent, and the assertion further down checks that
                // they are transparent again after a wrong entry.
                sign.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                sign.value = (i + 1).ToString();
                sign.valueController = code;
                return sign;
            }).ToArray();
        });

        void Press(string digits)
        {
            foreach (char c in digits)
            {
                // The character is turned back into its sign's x. For example, '3' gives 2 - 1.5 =
                // 0.5, which is sign index 2 with the value "3".
                Host.Click(new Vector2(c - '1' - 1.5f, 0));
                Host.Run(0.4f);
            }
        }

        // "32" starts with the right rune, but the second rune should be 1. The test expects an
        // Error sound and every sign back to alpha 0.
        Press("32");
        Host.Run(0.3f);
        Assert.Contains("Error", Play.Sounds);
        Assert.All(signs, s => Assert.Equal(0, s.GetComponent<SpriteRenderer>().color.a));

        // After the clear, the whole code is entered from the beginning, and the passed level
        // leaves every sign's collider disabled.
        Press("3142");
        Assert.True(Play.Passed(113));
        Assert.All(signs, s => Assert.False(s.GetComponent<Collider2D>().enabled));
    }

    [Fact]
    public void Level114IsWonByFourBucketsInTheTubeAndTheKeyFromTheBall()
    {
        Play.NewGame();
        Play.Level(114, level =>
        {
            Transform t = level.transform;
            var tube = Play.Add<Level114Tube>("Tube", 1.5f, 1, t);
            // Seven water sprites are placed on the tube, while the loop below pours four buckets.
            tube.waterParts = Enumerable.Range(0, 7).Select(i => Play.Sprite("Water", 1.5f, 1, tube.transform, 0)).ToArray();
            var ball = Play.Add<Level114Ball>("Ball", 1.5f, 0.5f, tube.transform);
            ball.GetComponent<Collider2D>().enabled = false;
            tube.ball = ball.GetComponent<Collider2D>();
            ball.crackedBall = new Sprite("Cracked");
            ball.brokenBall = new Sprite("Broken");
            ball.door = Play.Sprite("Door", 0, 4, t).transform;
            ball.key = Play.Piece("Key", 1.5f, 0.5f, ball.transform, ball.door, false).GetComponent<SpriteRenderer>();
            ball.key.color = new Color(1, 1, 1, 0);

            var well = tube.wellController = Play.Add<Level114Well>("Well", -1.5f, -1, t);
            well.gameObject.AddComponent<Animator>();
            well.GetComponent<Collider2D>().enabled = false;
            well.tube = tube;
            well.emptyBucket = new Sprite("EmptyBucket");
            well.fullBucket = new Sprite("FullBucket");
            well.waterBucket = Play.Sprite("WaterBucket", 1.5f, 2, t, 0);
            Transform rope = Scenes.Sprite("Rope", new Vector3(-1.5f, 0.5f, 0), well.transform).transform;
            // The bucket hangs on a rope under the well with the tube as its target, and it stays
            // invisible until the floor bucket has been dragged onto the rope.
            well.bucket = Play.Piece("Bucket", -1.5f, 0.5f, rope, tube.transform, false).GetComponent<SpriteRenderer>();
            well.bucket.color = new Color(1, 1, 1, 0);
            well.bucketEntityOnFloor = Play.Piece("FloorBucket", -2, -4, t, well.bucket.transform);
        });

        // The floor bucket at (-2, -4) is dropped on the rope at (-1.5, 0.5).
        Host.Drag(new Vector2(-2, -4), new Vector2(-1.5f, 0.5f));
        Host.Run(0.7f);
        // Each round clicks near the well, waits 3.8 seconds, drags the bucket from the rope to
        // the tube at (1.5, 1) and waits 2.3 seconds. The four rounds pour four buckets.
        for (int i = 0; i < 4; i++)
        {
            Host.Click(new Vector2(-1.5f, -1.3f));
            Host.Run(3.8f);
            Host.Drag(new Vector2(-1.5f, 0.5f), new Vector2(1.5f, 1));
            Host.Run(2.3f);
        }
        Host.Run(1f);
        // The test expects one click at (0, -1.5) not to pass the level. It passes only after a
        // second click there and a drag from that point to the door at (0, 4).
        Host.Click(new Vector2(0, -1.5f));
        Host.Run(0.2f);
        Assert.False(Play.Passed(114));
        Host.Click(new Vector2(0, -1.5f));
        Host.Run(0.2f);
        Host.Drag(new Vector2(0, -1.5f), new Vector2(0, 4));
        Assert.True(Play.Passed(114));
    }

    [Fact]
    public void Level115IsWonByMixedPotionsPouredInOrderAndTwoLikePotionsSpoilTheGlass()
    {
        Play.NewGame();
        Level115EmptyGlass[] glasses = null;
        Play.Level(115, level =>
        {
            Transform t = level.transform;
            var kattle = Play.Add<Level115Kattle>("Kattle", 0, 2, t);
            // Glass 0 must be poured into the kettle first, and glass 1 second.
            kattle.validValue = "PG";
            kattle.kattleCap = Play.Button("Cap", 0, 3, kattle.transform, kattle.OpenKattle).transform;
            kattle.steam = Play.Sprite("Steam", 0, 2.5f, kattle.transform, 0);
            kattle.bubbles = Play.Sprite("Bubbles", 0, 2, kattle.transform, 0);
            kattle.steamParticles = kattle.gameObject.AddComponent<ParticleSystem>();
            // The glasses stand at x -1 and 1, and each has an empty list of Entity targets.
            kattle.glasses = glasses = new[] { -1, 1 }.Select(x =>
            {
                var glass = Play.Add<Level115EmptyGlass>("Glass", x, -1, t);
                glass.gameObject.AddComponent<Entity>().objects = new Transform[0];
                glass.mixture = Play.Sprite("Mixture", x, -1, glass.transform, 0);
                glass.kattle = kattle;
                return glass;
            }).ToArray();
            var types = new[] { Level115PotionType.RED, Level115PotionType.YELLOW, Level115PotionType.BLUE };
            // The formula i * 2 - 2 puts red at x -2, yellow at 0 and blue at 2, all at y -4, and
            // each potion's Entity accepts both glasses as targets.
            var potions = types.Select((type, i) =>
            {
                var potion = Play.Add<Level115Potion>("Potion", i * 2 - 2, -4, t);
                potion.potionType = type;
                potion.gameObject.AddComponent<Entity>().objects = glasses.Select(g => g.transform).ToArray();
                return potion;
            }).ToArray();
            kattle.potionStars = potions.Select(p => Scenes.Star(p.transform)).ToArray();
            kattle.allPotions = potions.Select(p => p.GetComponent<Collider2D>()).ToArray();
        });

        void Pour(float fromX, float fromY, float toX, float toY)
        {
            Host.Drag(new Vector2(fromX, fromY), new Vector2(toX, toY));
            Host.Run(0.6f);
        }

        // Pouring red into glass 0 twice must play Error and leave that glass with no potion type.
        Pour(-2, -4, -1, -1);
        Pour(-2, -4, -1, -1);
        Assert.Equal("Error", Play.Sounds.Last());
        Assert.Equal(Level115PotionType.NONE, glasses[0].potionType);

        // Red and blue are poured into glass 0, and yellow and blue into glass 1. The test expects
        // purple and green.
        Pour(-2, -4, -1, -1);
        Pour(2, -4, -1, -1);
        Pour(0, -4, 1, -1);
        Pour(2, -4, 1, -1);
        Assert.Equal(Level115PotionType.PURPLE, glasses[0].potionType);
        Assert.Equal(Level115PotionType.GREEN, glasses[1].potionType);

        // Clicking the cap at (0, 3) opens the kettle before anything is poured into it.
        Host.Click(new Vector2(0, 3));
        Host.Run(0.6f);
        // Purple from glass 0 alone does not pass the level. Adding green from glass 1 matches the
        // "PG" order and passes it.
        Pour(-1, -1, 0, 2);
        Assert.False(Play.Passed(115));
        Pour(1, -1, 0, 2);
        Assert.True(Play.Passed(115));
    }

    [Fact]
    public void Level116IsWonByTheChainOfWisps()
    {
        Play.NewGame();
        Play.Level(116, level =>
        {
            Transform t = level.transform;
            // This local helper makes a wisp whose collider is enabled only when asked. Only the
            // first wisp starts clickable, and each later wisp is reached through the chain.
            Level116Wisp Wisp(float x, float y, bool on)
            {
                var wisp = Play.Add<Level116Wisp>("Wisp", x, y, t);
                wisp.GetComponent<Collider2D>().enabled = on;
                return wisp;
            }
            var crow = Play.Add<Level116Crow>("Crow", 0, 3.5f, t);
            crow.GetComponent<Collider2D>().enabled = false;
            crow.flyingCrow = Play.Sprite("FlyingCrow", 0, 3.5f, crow.transform, 0);
            crow.firstWisp = Wisp(-2, 4, true);
            crow.crowWisp = Wisp(2, 4, false);
            var stone = Play.Add<Level116Stone>("Stone", -2, 0, t);
            // The stone and the fog are both given a distance of 2 and a limit of 0.3, and the fog
            // is flagged to work on the y axis.
            stone.distance = 2;
            stone.limit = 0.3f;
            crow.stone = stone.GetComponent<Collider2D>();
            crow.stone.enabled = false;
            crow.stoneWisp = stone.stoneWisp = Wisp(-2, -2, false);
            var fog = Play.Add<Level116Fog>("Fog", 1, -2, t);
            fog.isYAxis = true;
            fog.distance = 2;
            fog.limit = 0.3f;
            fog.fogParticles = fog.gameObject.AddComponent<ParticleSystem>();
            stone.fog = fog.GetComponent<Collider2D>();
            stone.fog.enabled = false;
            stone.fogWisp = fog.fogWisp = Wisp(1, -4, false);
            var last = Play.Add<Level116LastWisp>("LastWisp", -1, -4, t);
            last.GetComponent<Collider2D>().enabled = false;
            last.door = Play.Sprite("Door", 0, 1.5f, t).transform;
            fog.lastWisp = last;
        });

        // The first wisp is clicked, then the crow, and 1.2 seconds pass before the crow's wisp is
        // clicked.
        Host.Click(new Vector2(-2, 4));
        Host.Click(new Vector2(0, 3.5f));
        Host.Run(1.2f);
        Host.Click(new Vector2(2, 4));
        // The stone is dragged 2.2 units along x and its wisp is clicked. Then the fog is dragged
        // 2.2 units along y.
        Host.Drag(new Vector2(-2, 0), new Vector2(0.2f, 0));
        Host.Run(0.6f);
        Host.Click(new Vector2(-2, -2));
        Host.Drag(new Vector2(1, -2), new Vector2(1, 0.2f));
        Host.Run(0.6f);
        // Clicking the fog's wisp is not enough to pass. The level passes only after the last wisp
        // at (-1, -4) is clicked.
        Host.Click(new Vector2(1, -4));
        Assert.False(Play.Passed(116));
        Host.Click(new Vector2(-1, -4));
        Host.Run(0.3f);
        Assert.True(Play.Passed(116));
    }

    [Fact]
    public void Level117IsWonByPuttingOutTheFireAndMendingThePortraitAndThePokerWaitsForTheWater()
    {
        Play.NewGame();
        Entity poker = null;
        Play.Level(117, level =>
        {
            Transform t = level.transform;
            var water = Play.Add<Level117Water>("Water", -2, 3.5f, t);
            var fire = Play.Add<Level117Fireplace>("Fireplace", 0, 2, t);
            fire.fireplace = fire.GetComponent<SpriteRenderer>();
            fire.jarOnFire = Play.Sprite("JarOnFire", 0, 2, fire.transform, 0);
            fire.steamParticles = fire.gameObject.AddComponent<ParticleSystem>();
            fire.portraitPieceInFire = Play.Sprite("PieceInFire", 0, 1.5f, t);
            fire.openedPortraitPiece1 = Play.Sprite("Piece1", -1, -1, t, 0);
            fire.openedPortraitPiece2 = Play.Sprite("Piece2", -1, -1, t, 0);
            fire.framedPortrait = Play.Sprite("Framed", 2, 3.5f, t, 0);
            fire.portraitFixed = Play.Piece("PortraitFixed", 1, -1, t, fire.framedPortrait.transform, false).GetComponent<SpriteRenderer>();
            fire.portraitFixed.color = new Color(1, 1, 1, 0);
            // The empty jar goes to the water at (-2, 3.5). The jar of water starts invisible on
            // the floor at (-2, -2) with the fireplace as its target.
            water.jar = Play.Piece("Jar", -2, 0.5f, t, water.transform);
            water.jarOnFloor = fire.jarWithWaterEntity = Play.Piece("JarWithWater", -2, -2, t, fire.transform, false);
            water.jarOnFloor.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            // The poker piece has no target transform.
            poker = fire.pokerEntity = Play.Piece("Poker", 2, -4.5f, t, null);
            fire.needleOnFireplace = Play.Piece("NeedleOnFireplace", 1.5f, 1.5f, t, null, false);
            fire.needleOnFireplace.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            fire.needleOnFloor = Play.Piece("Needle", -1, -3, t, fire.needleOnFireplace.transform, false);
            var leaf = Play.Add<Level117Leaf>("Leaf", -2, -4, t);
            leaf.distance = 1.5f;
            leaf.limit = 0.3f;
            leaf.needle = fire.needleOnFloor.GetComponent<Collider2D>();
        });

        // Before any water, the poker dragged onto the fire must end back at (2, -4.5).
        Host.Drag(new Vector2(2, -4.5f), new Vector2(0, 1.5f));
        Host.Run(0.6f);
        Assert.True(poker.transform.position == new Vector3(2, -4.5f, 0));

        // The jar is filled and poured on the fire. Then the poker goes back to the fireplace, and
        // the leaf at (-2, -4) is dragged 2 units along x, more than its distance of 1.5.
        Host.Drag(new Vector2(-2, 0.5f), new Vector2(-2, 3.5f));
        Host.Run(1.1f);
        Host.Drag(new Vector2(-2, -2), new Vector2(0, 2));
        Host.Run(1.2f);
        Host.Drag(new Vector2(2, -4.5f), new Vector2(0, 1.5f));
        Host.Run(0.9f);
        Host.Drag(new Vector2(-2, -4), new Vector2(0, -4));
        Host.Run(0.6f);
        // The needle goes from the floor to the fireplace. From there it is dragged to the fixed
        // portrait at (1, -1), and that portrait is then dragged to the frame at (2, 3.5).
        Host.Drag(new Vector2(-1, -3), new Vector2(1.5f, 1.5f));
        Host.Run(0.4f);
        Host.Drag(new Vector2(1.5f, 1.5f), new Vector2(1, -1));
        Host.Run(0.5f);
        Host.Drag(new Vector2(1, -1), new Vector2(2, 3.5f));
        Host.Run(0.4f);
        Assert.True(Play.Passed(117));
    }

    [Fact]
    public void Level118IsWonByShakingTheSnowOffFourSnowflakesAndTheToysWakeTheLastPiles()
    {
        Play.NewGame();
        Entity[] flakes = null;
        Play.Level(118, level =>
        {
            Transform t = level.transform;
            var door = Play.Add<Level118Snowflake>("Door", 0, 3, t);
            // Four slots on the door sit 0.5 apart, from x -0.75 to 0.75. The snowflake pieces sit
            // 1.4 apart, from x -2.1 to 2.1, at y 0.
            door.snowflakesRend = Enumerable.Range(0, 4).Select(i => Play.Sprite("Slot", i * 0.5f - 0.75f, 3, door.transform, 0)).ToArray();
            door.snowflakesEntity = flakes = Enumerable.Range(0, 4)
                .Select(i => Play.Piece("Snowflake", i * 1.4f - 2.1f, 0, t, door.transform, false)).ToArray();
            for (int i = 0; i < 4; i++)
            {
                var snow = Make<Level118Snow>("Snow", i * 1.4f - 2.1f, 0, t);
                // Only the first two snow piles are active. The other two each get a toy below
                // them at y -3, at x 0.7 and 2.1.
                snow.isActive = i < 2;
                snow.snowflake = flakes[i].GetComponent<Collider2D>();
                if (i >= 2) Play.Add<Level118Toy>("Toy", i * 1.4f - 2.1f, -3, t).snow = snow;
            }
        });

        // The first shake frees only the snowflakes under active snow, so just the first two
        // colliders are enabled.
        Play.Shake();
        Host.Run(0.3f);
        Assert.Equal(new[] { true, true, false, false }, flakes.Select(f => f.GetComponent<Collider2D>().enabled));

        // The two toys are clicked, which the test expects to make the last two piles respond to
        // the second shake. All four snowflakes are then dragged to the door.
        Host.Click(new Vector2(0.7f, -3));
        Host.Click(new Vector2(2.1f, -3));
        Host.Run(0.6f);
        Play.Shake();
        Host.Run(0.3f);
        for (int i = 0; i < 4; i++) Host.Drag(new Vector2(i * 1.4f - 2.1f, 0), new Vector2(0, 3));
        Host.Run(0.6f);
        Assert.True(Play.Passed(118));
    }

    [Fact]
    public void Level119IsWonByFeedingTheBearTheFoxAndTheRabbit()
    {
        Play.NewGame();
        Play.Level(119, level =>
        {
            Transform t = level.transform;
            var animals = Play.Add<Level119AnimalsController>("Animals", 0, 5, t);
            var bear = animals.bear = Play.Add<Level119Bear>("Bear", -2, 2, t);
            bear.controller = animals;
            // The honey starts invisible at (-2, 4), and the shake below comes before it is
            // dragged.
            bear.honey = Play.Piece("Honey", -2, 4, t, bear.transform, false);
            bear.honey.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            bear.honeyOnBear = Play.Sprite("HoneyOnBear", -2, 2, bear.transform, 0);
            var fox = animals.fox = Play.Add<Level119Fox>("Fox", -1, 0, t);
            fox.controller = animals;
            Transform pond = Play.Sprite("Pond", 2, 3, t).transform;
            // The net is dragged to the pond, and the fish in the pond has the fox as its target.
            fox.netEntity = Play.Piece("Net", 0, -1.5f, t, pond);
            fox.fishEntity = Play.Piece("Fish", 2, 3, pond, fox.transform, false);
            fox.fishOnFox = Play.Sprite("FishOnFox", -1, 0, fox.transform, 0);
            var rabbit = animals.rabbit = Play.Add<Level119Rabbit>("Rabbit", 2, -3, t);
            rabbit.controller = animals;
            // The carrots lie at x -2, -1 and 0 on y -4.5, and all of them have the rabbit as
            // their target.
            rabbit.carrotsEntity = Enumerable.Range(0, 3).Select(i => Play.Piece("Carrot", i - 2, -4.5f, t, rabbit.transform)).ToArray();
            rabbit.carrotsRend = Enumerable.Range(0, 3).Select(i => Play.Sprite("CarrotOnRabbit", 2, -3, rabbit.transform, 0)).ToArray();
        });

        // After the shake, the honey goes to the bear and the net to the pond. After 0.7 seconds,
        // the fish is dragged from (2, 2.25) to the fox.
        Play.Shake();
        Host.Run(0.4f);
        Host.Drag(new Vector2(-2, 4), new Vector2(-2, 2));
        Host.Drag(new Vector2(0, -1.5f), new Vector2(2, 3));
        Host.Run(0.7f);
        Host.Drag(new Vector2(2, 2.25f), new Vector2(-1, 0));
        // The level must still be unpassed before each carrot drag, and it passes only after the
        // third carrot reaches the rabbit.
        for (int i = 0; i < 3; i++)
        {
            Assert.False(Play.Passed(119));
            Host.Drag(new Vector2(i - 2, -4.5f), new Vector2(2, -3));
        }
        Assert.True(Play.Passed(119));
    }

    [Fact]
    public void Level120IsWonByTheHammerAndTheLitJarAndTheMatchesWaitForTheKerosene()
    {
        Play.NewGame();
        Level120Jar jar = null;
        Play.Level(120, level =>
        {
            Transform t = level.transform;
            jar = Play.Add<Level120Jar>("Jar", 0, -2, t);
            jar.jarWithGas = new Sprite("JarWithGas");
            jar.jarWithFlame = new Sprite("JarWithFlame");
            jar.pouringKerosin = Play.Sprite("Pouring", 0, -1.5f, jar.transform, 0);
            // The three top icicles hang at x -1.5, 0 and 1.5 on y 3.5, and the loop at the end
            // reuses these positions.
            jar.topIcicles = Enumerable.Range(0, 3).Select(i => Play.Sprite("TopIcicle", i * 1.5f - 1.5f, 3.5f, t)).ToArray();
            jar.kerosinEntity = Play.Piece("Kerosene", -2, -4.5f, t, jar.transform);
            jar.matchesEntity = Play.Piece("Matches", 2, -4.5f, t, null);
            var bottom = jar.bottomIcicles = Make<Level120BottomIcicles>("BottomIcicles", 0, 1, t);
            bottom.jar = jar;
            bottom.brokenIcicles = Play.Sprite("Broken", 0, 0.5f, t, 0);
            bottom.hammerEntity = Play.Piece("Hammer", -2, -3.2f, t, null);
            // The hammer's targets are the four bottom icicles at x -1.95, -0.65, 0.65 and 1.95 on
            // y 1.
            bottom.hammerEntity.objects = Enumerable.Range(0, 4).Select(i => Play.Sprite("Icicle", i * 1.3f - 1.95f, 1, t).transform).ToArray();
        });

        // The test expects the jar's isComplete flag to be set already after the matches are
        // dropped on the jar before any kerosene.
        Host.Drag(new Vector2(2, -4.5f), new Vector2(0, -2));
        Host.Run(0.6f);
        Assert.True(jar.isComplete);

        // Kerosene and then matches go to the jar. The hammer is then dragged onto each bottom
        // icicle in turn, with 0.6 seconds after each.
        Host.Drag(new Vector2(-2, -4.5f), new Vector2(0, -2));
        Host.Run(1f);
        Host.Drag(new Vector2(2, -4.5f), new Vector2(0, -2));
        for (int i = 0; i < 4; i++)
        {
            Host.Drag(new Vector2(-2, -3.2f), new Vector2(i * 1.3f - 1.95f, 1));
            Host.Run(0.6f);
        }

        // The pointer is pressed on the jar and nudged by 0.1, then held on each top icicle for
        // 1.1 seconds without release. The level passes after the pointer is lifted.
        EventSystem.PointerDown(new Vector2(0, -2));
        EventSystem.PointerMove(new Vector2(0, -1.9f));
        for (int i = 0; i < 3; i++)
        {
            EventSystem.PointerMove(new Vector2(i * 1.5f - 1.5f, 3.5f));
            Host.Run(1.1f);
        }
        EventSystem.PointerUp();
        Host.Frame();
        Assert.True(Play.Passed(120));
    }

    [Fact]
    public void Level121IsWonByTurningTheRightClocks()
    {
        Play.NewGame();
        Play.Level(121, level =>
        {
            var clocks = Play.Add<Level121ClockController>("Clocks", 0, 3, level.transform);
            // The valid rotation states are 1, 0 and 1 for the clocks at x -1.5, 0 and 1.5.
            clocks.sandClocks = new[] { 1, 0, 1 }.Select((valid, i) =>
            {
                var clock = Play.Add<Level121SandClock>("SandClock", i * 1.5f - 1.5f, 0, level.transform);
                clock.validRotationState = valid;
                clock.secondClock = Play.Sprite("Flipped", i * 1.5f - 1.5f, 0, clock.transform, 0);
                clock.controller = clocks;
                return clock;
            }).ToArray();
        });

        // After the first and middle clocks get one click each, the level is not passed.
        foreach (float x in new[] { -1.5f, 0 })
        {
            Host.Click(new Vector2(x, 0));
            Host.Run(0.7f);
        }
        Assert.False(Play.Passed(121));
        // After the middle clock's second click and the third clock's first click, the counts are
        // 1, 2 and 1, and the level passes.
        foreach (float x in new[] { 0, 1.5f })
        {
            Host.Click(new Vector2(x, 0));
            Host.Run(0.7f);
        }
        Assert.True(Play.Passed(121));
    }

    [Fact]
    public void Level122IsWonBySweepingTheSnowAndEightStarsAndAStarWaitsForTheBroom()
    {
        Play.NewGame();
        Entity[] stars = null;
        Play.Level(122, level =>
        {
            Transform t = level.transform;
            var arrow = Play.Add<Level122Arrow>("Arrow", 0, 2, t);
            // The eight holes lie on a circle of radius 1.5 around (0, 2), 45 degrees apart. For
            // example, i = 2 gives (0, 3.5).
            arrow.starsOnFloor = Enumerable.Range(0, 8).Select(i =>
                Play.Sprite("Hole", 1.5f * Mathf.Cos(i * Mathf.PI / 4), 2 + 1.5f * Mathf.Sin(i * Mathf.PI / 4), t, 0)).ToArray();
            // The stars lie in two rows of four at x -2.1, -0.7, 0.7 and 2.1, with stars 0 to 3 on
            // y -3.5 and stars 4 to 7 on y -4.6.
            arrow.stars = stars = Enumerable.Range(0, 8)
                .Select(i => Play.Piece("StarPiece", (i % 4) * 1.4f - 2.1f, i < 4 ? -3.5f : -4.6f, t, null)).ToArray();
            var broom = Play.Add<Level122Broom>("Broom", -2, 0, t);
            broom.snow = Play.Sprite("Snow", 0, -1.5f, t);
            broom.arrow = arrow;
        });

        // Before the snow is swept, the first star dropped on the arrow must end back at its
        // start.
        Host.Drag(new Vector2(-2.1f, -3.5f), new Vector2(0, 2));
        Host.Run(0.6f);
        Assert.True(stars[0].transform.position == new Vector3(-2.1f, -3.5f, 0));

        // The broom is rubbed from (-2, 0) over the snow at (0, -1.5) for 140 frames. Then all
        // eight stars are dragged to the arrow at (0, 2).
        Rub(new Vector2(-2, 0), new Vector2(0, -1.5f), 140);
        Host.Run(0.4f);
        for (int i = 0; i < 8; i++) Host.Drag(new Vector2((i % 4) * 1.4f - 2.1f, i < 4 ? -3.5f : -4.6f), new Vector2(0, 2));
        Host.Run(0.6f);
        Assert.True(Play.Passed(122));
    }

    [Fact]
    public void Level123IsWonByBuildingTheSnowmanAndTheHatWaitsForTheHands()
    {
        Play.NewGame();
        Level123Snowball[] balls = null;
        Entity hat = null;
        Play.Level(123, level =>
        {
            Transform t = level.transform;
            var snowman = Make<Level123Snowman>("Snowman", 0, 2, t);
            snowman.controller = level;
            snowman.bottomSnowball = Play.Sprite("Bottom", 0, 1, t, 0);
            snowman.middleSnowball = Play.Sprite("Middle", 0, 2, t, 0);
            snowman.topSnowball = Play.Sprite("Top", 0, 3, t, 0);
            snowman.leftHand = Play.Sprite("LeftHand", -1, 2, t, 0);
            snowman.rightHand = Play.Sprite("RightHand", 1, 2, t, 0);
            snowman.broom = Play.Sprite("Broom", -1.8f, 1.5f, t, 0);
            snowman.hat = Play.Sprite("Hat", 0, 3.6f, t, 0);
            snowman.scarf = Play.Sprite("Scarf", 0, 2.5f, t, 0);
            snowman.face = Play.Sprite("Face", 0, 3, t, 0);
            snowman.nose = Play.Sprite("Nose", 0.2f, 3, t, 0);
            snowman.pondCrack = Play.Sprite("PondCrack", 0, -0.5f, t);
            Entity[] things = Enumerable.Range(0, 4).Select(i => Play.Piece("Thing", i * 1.4f - 2.1f, -3.2f, t, null)).ToArray();
            (snowman.broomEntity, snowman.hatEntity, snowman.scarfEntity, snowman.noseEntity) = (things[0], things[1], things[2], things[3]);
            hat = things[1];

            var snow = snowman.snowController = Make<Level123Snow>("SnowController", 0, 5, t);
            snow.snowman = snowman;
            SpriteRenderer field = Play.Sprite("SnowField", 0, -2, t);
            // Five lumps lie at x -2.4 to 2.4 in steps of 1.2. Each has the snow field as its
            // target.
            snow.snowballsCollider = Enumerable.Range(0, 5)
                .Select(i => Play.Piece("Lump", i * 1.2f - 2.4f, -4.5f, t, field.transform).GetComponent<Collider2D>()).ToArray();
            snow.snowballs = balls = Enumerable.Range(0, 3).Select(i =>
            {
                // Each snowball starts hidden at half scale on the field at (0, -2), with its
                // collider and Entity disabled and a ballSize of 1.
                GameObject go = Scenes.Sprite("Snowball", new Vector3(0, -2, -0.1f), t);
                go.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                go.transform.localScale = new Vector3(0.5f, 0.5f, 1);
                go.AddComponent<CircleCollider2D>().enabled = false;
                Entity entity = go.AddComponent<Entity>();
                entity.objects = new Transform[0];
                entity.enabled = false;
                var ball = go.AddComponent<Level123Snowball>();
                ball.ballSize = 1;
                ball.snow = field;
                ball.snowController = snow;
                return ball;
            }).ToArray();
            (snowman.bottomSnowballEntity, snowman.middleSnowballEntity, snowman.topSnowballEntity) =
                (balls[0].GetComponent<Entity>(), balls[1].GetComponent<Entity>(), balls[2].GetComponent<Entity>());
        });

        // Dropping the hat on the snowman before the hands are placed must send it back to (-0.7,
        // -3.2).
        Host.Drag(new Vector2(-0.7f, -3.2f), new Vector2(0, 3.6f));
        Host.Run(0.6f);
        Assert.True(hat.transform.position == new Vector3(-0.7f, -3.2f, 0));

        // Round i drops lump i on the field and rubs 45 frames beside it. It then drags snowball i
        // to y i + 1, so the bottom, middle and top balls go to 1, 2 and 3, matching the snowman
        // sprites.
        for (int i = 0; i < 3; i++)
        {
            Host.Drag(new Vector2(i * 1.2f - 2.4f, -4.5f), new Vector2(0, -2));
            Host.Run(0.4f);
            Rub(new Vector2(0, -2), new Vector2(0.5f, -2), 45);
            Host.Run(0.6f);
            Host.Drag(balls[i].transform.position, new Vector2(0, i + 1));
            Host.Run(0.4f);
        }
        // The two lumps left, at x 1.2 and 2.4, go to the hands at (-1, 2) and (1, 2).
        Host.Drag(new Vector2(1.2f, -4.5f), new Vector2(-1, 2));
        Host.Drag(new Vector2(2.4f, -4.5f), new Vector2(1, 2));
        // Each place matches the sprite of the thing with the same index: broom, hat, scarf and
        // nose.
        var places = new[] { new Vector2(-1.8f, 1.5f), new Vector2(0, 3.6f), new Vector2(0, 2.5f), new Vector2(0.2f, 3) };
        for (int i = 0; i < 4; i++) Host.Drag(new Vector2(i * 1.4f - 2.1f, -3.2f), places[i]);
        // The last drag does not pass the level at once. It passes after 1.1 seconds.
        Assert.False(Play.Passed(123));
        Host.Run(1.1f);
        Assert.True(Play.Passed(123));
    }

    [Fact]
    public void Level124IsWonByRollingTheApplesToThePlateOneAtATime()
    {
        Play.NewGame();
        // At the start the acceleration has no x or y part.
        Input.acceleration = new Vector3(0, 0, -1);
        Rigidbody2D[] bodies = null;
        Play.Level(124, level =>
        {
            Transform t = level.transform;
            var plate = Make<Level124Plate>("Plate", 0, -2.1f, t);
            plate.controller = level;
            plate.apples = Enumerable.Range(0, 3).Select(i =>
            {
                GameObject go = Scenes.Sprite("Apple", new Vector3(i * 1.5f - 1.5f, 1, 0), t);
                go.AddComponent<CircleCollider2D>();
                var body = go.AddComponent<Rigidbody2D>();
                body.bodyType = RigidbodyType2D.Static;
                body.gravityScale = 0; // only the phone's tilt rolls an apple
                var apple = go.AddComponent<Level124Apple>();
                apple.plate = plate;
                // Apple i gets an xPos of -0.5, 0 or 0.5.
                apple.xPos = i * 0.5f - 0.5f;
                // A thin partition sits 0.6 below each apple.
                GameObject partition = Scenes.Sprite("Partition", new Vector3(i * 1.5f - 1.5f, 0.4f, 0), t);
                partition.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.1f);
                apple.partition = partition.GetComponent<Collider2D>();
                return apple;
            }).ToArray();
            bodies = plate.apples.Select(a => a.GetComponent<Rigidbody2D>()).ToArray();
        });

        // With no tilt, the first clicked apple stays at (-1.5, 1). The second apple, clicked
        // while the first is still active, keeps a Static body.
        Host.Click(new Vector2(-1.5f, 1));
        Host.Run(0.5f);
        Assert.Equal(new Vector3(-1.5f, 1, 0), bodies[0].transform.position);
        Host.Click(new Vector2(0, 1));
        Assert.Equal(RigidbodyType2D.Static, bodies[1].bodyType);

        // With a downward tilt, the first apple gets three seconds. Then the other two are clicked
        // one at a time, with three seconds each, and the level is unpassed before each click.
        Input.acceleration = new Vector3(0, -1, 0);
        Host.Run(3f);
        for (int i = 1; i < 3; i++)
        {
            Assert.False(Play.Passed(124));
            Host.Click(new Vector2(i * 1.5f - 1.5f, 1));
            Host.Run(3f);
        }
        Assert.True(Play.Passed(124));
    }

    [Fact]
    public void Level125IsWonByTheRightColoursOnEachPartOfTheTree()
    {
        Play.NewGame();
        Play.Level(125, level =>
        {
            Transform t = level.transform;
            var tree = Make<Level125Tree>("Tree", 0, 0, t);
            tree.controller = level;
            tree.colors = new[] { new Sprite("Red"), new Sprite("Green"), new Sprite("Yellow") };
            // Each tuple gives a part's red, green and yellow toy counts and its y. The part at y
            // 2 needs one red and one green toy, and the part at y 0 needs two yellow toys.
            tree.parts = new[] { (1, 1, 0, 2f), (0, 0, 2, 0f) }.Select(p =>
            {
                var part = Make<Level125Part>("Part", 0, p.Item4, t);
                (part.redToys, part.greenToys, part.yellowToys) = (p.Item1, p.Item2, p.Item3);
                // Every part has two toys, at x -1 and 1 on its own y.
                part.toys = new[] { -1, 1 }.Select(x => Play.Add<Level125Toy>("Toy", x, p.Item4, t)).ToArray();
                foreach (var toy in part.toys) toy.tree = tree;
                return part;
            }).ToArray();
        });

        // The toy at (1, 2) gets one click, the toy at (-1, 0) gets two and the toy at (1, 0) gets
        // one, and the level is not passed yet.
        foreach (var (x, y) in new[] { (1, 2), (-1, 0), (-1, 0), (1, 0) })
        {
            Host.Click(new Vector2(x, y));
            Host.Run(0.3f);
        }
        Assert.False(Play.Passed(125));
        // A second click on the toy at (1, 0) gives both toys at y 0 two clicks each, and the
        // level passes.
        Host.Click(new Vector2(1, 0));
        Host.Run(0.3f);
        Assert.True(Play.Passed(125));
    }
}
