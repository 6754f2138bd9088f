/*
 * Each test starts a fresh game with Play.NewGame and builds one level through the Play.Level
 * callback. The callback creates the level's objects under the level transform and wires their
 * fields to each other, so the scene is fully linked before any input arrives. The test then plays
 * the level with Host drags and clicks, using Host.Run to let time pass between moves, and checks
 * Play.Passed both before and after the winning move. Locals declared before the callback and
 * assigned inside it let the later assertions reach objects made during setup. Input coordinates
 * repeat the positions given at creation, so each click or drag lands on a chosen object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Levels 004 to 012 (011 is the windows issue's): each played to its end by its moves.</summary>
public class Levels004to012Tests
{
    [Fact]
    public void Level004IsWonWhenBothLocksAreDraggedAside()
    {
        Play.NewGame();
        Play.Level(4, level =>
        {
            var door = Play.Add<Level004LocksController>("Door", 0, 0, level.transform);
            var top = Play.Add<Level004Lock>("LockTop", 0, 1.5f, level.transform);
            var bottom = Play.Add<Level004Lock>("LockBottom", 0, -1.5f, level.transform);
            // The links run both ways: the door's locks array holds both locks, and the loop below
            // points each lock's locksController back at the door.
            door.locks = new[] { top, bottom };
            foreach (Level004Lock l in door.locks)
            {
                // The drags below move each lock 1.9 units, 0.1 short of this distance, and the
                // test still expects them to clear the locks.
                l.distance = 2;
                l.limit = 0.3f;
                l.locksController = door;
            }
            // Only the top lock has the tutorial flag. After the first drag the test expects the
            // tutorial hand to be hidden.
            top.isShowTutorial = true;
        });

        // The first drag clears only the top lock. After 0.6 s the level must still be unpassed,
        // so one lock aside is not enough.
        Host.Drag(new Vector2(0, 1.5f), new Vector2(1.9f, 1.5f));
        Host.Run(0.6f);
        Assert.False(Play.Passed(4));
        Assert.False(TutorialController.Instance.hand.gameObject.activeSelf);

        Host.Drag(new Vector2(0, -1.5f), new Vector2(1.9f, -1.5f));
        Host.Run(0.6f);
        Assert.True(Play.Passed(4));
    }

    [Fact]
    public void Level005IsWonByTheKeyThatTurningThePhoneOverFrees()
    {
        Play.NewGame();
        Entity key = null;
        Play.Level(5, level =>
        {
            var lockScript = Play.Add<Level005Lock>("Lock", 0, 2, level.transform);
            // The key starts at the ball's position (0, -2), and its target is the lock's
            // transform.
            key = Play.Piece("Key", 0, -2, level.transform, lockScript.transform, false);
            lockScript.keyEntity = key;
            var ball = Play.Sprite("Ball", 0, -2, level.transform).gameObject.AddComponent<Level005GlassBall>();
            // The ball is given the key's collider. With the default acceleration, the first drag
            // below must leave the key exactly where it started.
            ball.key = key.GetComponent<Collider2D>();
            ball.water = Play.Sprite("Water", 0, -2, ball.transform).transform;
            Play.Add<Level005BallController>("Balls", 4, 4, level.transform).balls = new[] { ball };
        });

        Host.Run(3);
        Host.Drag(new Vector2(0, -2), new Vector2(0, 2));
        Assert.Equal(new Vector3(0, -2, 0), key.transform.position);

        // An acceleration of (0, 1, 0) points up the screen, the reverse of a phone held upright.
        // After 3 s the same drag reaches the lock, and the level passes with the "Unlock" sound.
        Input.acceleration = new Vector3(0, 1, 0);
        Host.Run(3);
        Host.Drag(new Vector2(0, -2), new Vector2(0, 2));
        Host.Run(1);
        Assert.True(Play.Passed(5));
        Assert.Contains("Unlock", Play.Sounds);
    }

    [Fact]
    public void Level006IsWonWhenEveryPartIsInPlaceAndAPartDroppedElsewhereGoesBack()
    {
        Play.NewGame();
        Entity left = null, right = null;
        Play.Level(6, level =>
        {
            var door = Play.Add<Level006PartController>("Door", 0, 3.5f, level.transform);
            door.door = door.GetComponent<SpriteRenderer>();
            door.handlePart = Play.Sprite("Handle", 0, 3, level.transform);
            var leftPart = Play.Add<Level006Part>("PartLeft", -1, 2, level.transform);
            var rightPart = Play.Add<Level006Part>("PartRight", 1, 2, level.transform);
            door.parts = new[] { leftPart, rightPart };
            // Each piece's target is its own part: the left piece belongs at (-1, 2) and the right
            // piece at (1, 2).
            leftPart.partEntity = left = Play.Piece("PieceLeft", -1, -2, level.transform, leftPart.transform);
            rightPart.partEntity = right = Play.Piece("PieceRight", 1, -2, level.transform, rightPart.transform);
            leftPart.partController = rightPart.partController = door;
        });

        // The left piece is dropped on the right part at (1, 2), which is not its target, so after
        // 0.6 s it is expected back at its start (-1, -2).
        Host.Drag(new Vector2(-1, -2), new Vector2(1, 2));
        Host.Run(0.6f);
        Assert.Equal(new Vector3(-1, -2, 0), left.transform.position);

        // With only the left piece in place the level stays unpassed. It passes once the right
        // piece is in place too.
        Host.Drag(new Vector2(-1, -2), new Vector2(-1, 2));
        Host.Run(1);
        Assert.False(Play.Passed(6));
        Host.Drag(new Vector2(1, -2), new Vector2(1, 2));
        Host.Run(1);
        Assert.True(Play.Passed(6));
    }

    [Fact]
    public void Level007IsWonByTheKeyThatTheSunFreesWhenItHasOpenedEveryHead()
    {
        Play.NewGame();
        Entity key = null;
        Play.Level(7, level =>
        {
            var lockScript = Play.Add<Level007Lock>("Lock", 0, 3, level.transform);
            lockScript.door = lockScript.transform;
            lockScript.closeHead = Play.Sprite("BigHeadClosed", 2, 3, level.transform);
            lockScript.openHead = Play.Sprite("BigHeadOpen", 2, 3, level.transform);
            // The key's target is the lock. The first drag below must leave the key at (-2, 3)
            // while the heads are still closed.
            lockScript.keyEntity = key = Play.Piece("Key", -2, 3, level.transform, lockScript.transform, false);

            var sun = Play.Add<Level007Sun>("Sun", 0, -3, level.transform);
            sun.startBorder = -3.5f;
            sun.endBorder = 2.5f;
            // The sun and each head carry 3D BoxColliders, the sun's set as a trigger. The trigger
            // component reads the sun's Collider2D separately.
            sun.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            var trigger = sun.gameObject.AddComponent<Level007Trigger>();
            trigger.sun = sun.GetComponent<Collider2D>();
            trigger.lockController = lockScript;
            trigger.heads = new Level007Head[2];
            for (int i = 0; i < 2; i++)
            {
                // Heads sit at y = 2*i - 1, that is -1 and 1. The sun starts at y -3, so the drag
                // to 1.8 carries it past both heads, within its borders of -3.5 and 2.5.
                SpriteRenderer head = Play.Sprite("Head" + i, 0, 2 * i - 1, level.transform);
                head.gameObject.AddComponent<BoxCollider>();
                trigger.heads[i] = head.gameObject.AddComponent<Level007Head>();
                trigger.heads[i].closeHead = head;
                trigger.heads[i].openHead = Play.Sprite("HeadOpen" + i, 0, 2 * i - 1, head.transform);
            }
        });

        Host.Drag(new Vector2(-2, 3), new Vector2(0, 3));
        Assert.Equal(new Vector3(-2, 3, 0), key.transform.position);

        // After the sun has passed the heads, 0.5 s is enough for the key's collider to be
        // enabled. The same key drag then passes the level.
        Host.Drag(new Vector2(0, -3), new Vector2(0, 1.8f));
        Host.Run(0.5f);
        Assert.True(key.GetComponent<Collider2D>().enabled);
        Host.Drag(new Vector2(-2, 3), new Vector2(0, 3));
        Assert.True(Play.Passed(7));
    }

    [Fact]
    public void Level008IsWonByTheKeyFromTheBoxThatThePlacedLeverOpens()
    {
        Play.NewGame();
        Play.Level(8, level =>
        {
            var box = Play.Add<Level008Box>("Box", 0, 1, level.transform);
            var lever = Play.Add<Level008Lever>("Lever", 1.5f, 1, level.transform);
            var door = Play.Add<Level008Door>("Door", 0, 3.5f, level.transform);
            door.door = door.transform;
            door.keyEntity = Play.Piece("Key", 0, -1, level.transform, door.transform, false);
            box.leverEntity = Play.Piece("LeverPiece", -2, -3, level.transform, box.transform);
            box.lever = lever.GetComponent<SpriteRenderer>();
            // The lever starts with its collider disabled, so the first click at (1.5, 1) must
            // change nothing, and the key's collider is still off 1.5 s later.
            lever.GetComponent<Collider2D>().enabled = false;
            lever.closedBox = box.GetComponent<SpriteRenderer>();
            lever.openedBox = Play.Sprite("BoxOpen", 0, 1, level.transform);
            lever.doll = Play.Sprite("Doll", 0, 1, level.transform);
            lever.key = door.keyEntity.GetComponent<SpriteRenderer>();
            // The lever shares the box's and the door's starBox and starKey references.
            lever.starBox = box.starBox;
            lever.starKey = door.starKey;
        });

        Host.Click(new Vector2(1.5f, 1));
        Host.Run(1.5f);
        Assert.False(GameObject.Find("Key").GetComponent<Collider2D>().enabled);

        // The lever piece is dragged onto the box at (0, 1), which makes the later click on the
        // lever take effect. Exactly one vibration call is expected, and the key can then be
        // dragged to the door at (0, 3.5).
        Host.Drag(new Vector2(-2, -3), new Vector2(0, 1));
        Host.Click(new Vector2(1.5f, 1));
        Host.Run(1.5f);
        Assert.Single(Vibration.calls);
        Host.Drag(new Vector2(0, -1), new Vector2(0, 3.5f));
        Assert.True(Play.Passed(8));
    }

    [Fact]
    public void Level009IsWonWhenBothFliesAreHeldAtOnceButNotOneAfterTheOther()
    {
        Play.NewGame();
        Level009Fly left = null;
        Play.Level(9, level =>
        {
            var flies = Play.Add<Level009FlyController>("Flies", 0, 3, level.transform);
            flies.leftFly = left = Play.Add<Level009Fly>("FlyLeft", -1.5f, 0, level.transform);
            flies.rightFly = Play.Add<Level009Fly>("FlyRight", 1.5f, 0, level.transform);
            foreach (Level009Fly fly in new[] { flies.leftFly, flies.rightFly })
            {
                fly.flyersController = flies;
                fly.animator = fly.gameObject.AddComponent<Animator>();
                fly.dustParticles = fly.gameObject.AddComponent<ParticleSystem>();
                // Each fly's dust sprite sits at y -1 and its wing at y 0.3, at the fly's own x.
                fly.dust = Play.Sprite("Dust", fly.transform.position.x, -1, fly.transform);
                fly.wing = Play.Sprite("Wing", fly.transform.position.x, 0.3f, fly.transform).transform;
            }
        });

        // A click starts the left fly's dust particles. After 1.1 s the left fly is no longer
        // active, so the right fly's click comes too late to hold both at once.
        Host.Click(new Vector2(-1.5f, 0));
        Assert.True(left.dustParticles.isPlaying);
        Host.Run(1.1f);
        Assert.False(left.IsActive);
        Host.Click(new Vector2(1.5f, 0));
        Host.Run(0.6f);
        Assert.False(Play.Passed(9));

        // The right fly was clicked only 0.6 s earlier, less than the 1.1 s after which the left
        // fly had gone inactive. So clicking the left fly now has both held together, and the
        // level passes.
        Host.Click(new Vector2(-1.5f, 0));
        Host.Run(0.6f);
        Assert.True(Play.Passed(9));
    }

    [Fact]
    public void Level010IsWonByTheKeyUnderTheShutterDraggedAside()
    {
        Play.NewGame();
        Play.Level(10, level =>
        {
            var door = Play.Add<Level010Door>("Door", 0, 3, level.transform);
            door.openDoor = Play.Sprite("DoorOpen", 0, 3, door.transform);
            door.keyEntity = Play.Piece("Key", 0, -2, level.transform, door.transform);
            var shutter = Play.Add<Level010Drag>("Shutter", 0, -2, level.transform);
            // A z of -1 puts the shutter in front of the key, which sits at the same x and y. The
            // first drag from (0, -2) must therefore move the shutter, as the position check
            // shows.
            shutter.transform.position = new Vector3(0, -2, -1);
            shutter.startBorder = -2;
            shutter.endBorder = 2;
        });

        // The drag ends at x 1.9, yet after 0.4 s the shutter is expected exactly at endBorder 2,
        // with its z of -1 kept.
        Host.Drag(new Vector2(0, -2), new Vector2(1.9f, -2));
        Host.Run(0.4f);
        Assert.Equal(new Vector3(2, -2, -1), GameObject.Find("Shutter").transform.position);
        // With the shutter aside, the same start point now grabs the key, which is dragged to the
        // door at (0, 3).
        Host.Drag(new Vector2(0, -2), new Vector2(0, 3));
        Assert.True(Play.Passed(10));
    }

    [Fact]
    public void Level012IsWonWhenTheCirclesBringEveryPartToItsPlace()
    {
        Play.NewGame();
        Transform y = null;
        Play.Level(12, level =>
        {
            var circles = Play.Add<Level012CircleController>("Circles", 0, 4, level.transform);
            var left = Play.Add<Level012Circle>("CircleLeft", -1, 0, level.transform);
            var right = Play.Add<Level012Circle>("CircleRight", 1, 0, level.transform);
            foreach (Level012Circle c in new[] { left, right })
            {
                c.circleController = circles;
                c.circle = Play.Sprite("Ring", c.transform.position.x, 0, c.transform).transform;
            }
            y = Play.Sprite("PartY", 0, 0, level.transform).transform;
            // The left circle's turn takes X onto the centre and Y, now there, above it; the right
            // circle's ring is full, so four turns of it bring everything back.
            circles.parts = new[]
            {
                Play.Sprite("PartX", -1, -1, left.transform).transform, y, Play.Sprite("PartZ", 1, 1, right.transform).transform,
                Play.Sprite("PartW", 2, 0, right.transform).transform, Play.Sprite("PartV", 1, -1, right.transform).transform,
            };
            // Places follow the order of the parts: X belongs at the centre (0, 0) and Y at (-1,
            // 1), while Z, W and V already stand on their places.
            var places = new[] { new Vector2(0, 0), new Vector2(-1, 1), new Vector2(1, 1), new Vector2(2, 0), new Vector2(1, -1) };
            // Array.ConvertAll turns each place into a marker sprite at that point, keeping the
            // array order that pairs place i with part i.
            circles.places = System.Array.ConvertAll(places, p => Play.Sprite("Place", p.x, p.y, level.transform).transform);
            circles.center = circles.places[0];
        });

        // The expected positions show each click turning a ring a quarter turn counter-clockwise.
        // The right circle is centred at (1, 0), so Y at offset (-1, 0) moves to offset (0, -1),
        // which is (1, -1).
        for (int i = 0; i < 4; i++)
        {
            Host.Click(new Vector2(1, 0));
            Host.Run(0.6f);
            if (i == 0)
            {
                Assert.Equal(new Vector2(1, -1), (Vector2)y.position, new PointComparer());
                Assert.False(Play.Passed(12));
            }
        }
        // The left circle at (-1, 0) moves Y from offset (1, 0) to offset (0, 1), which is (-1,
        // 1). It moves X from offset (0, -1) to (0, 0), so every part is in place.
        Host.Click(new Vector2(-1, 0));
        Host.Run(0.6f);
        Assert.Equal(new Vector2(-1, 1), (Vector2)y.position, new PointComparer());
        Assert.True(Play.Passed(12));
    }

    /// <summary>
    /// Rotated positions land within float error of the grid, so Equals accepts points less than
    /// 0.01 apart. GetHashCode returns 0 for every vector, which leaves each comparison to Equals.
    /// </summary>
    private sealed class PointComparer : System.Collections.Generic.IEqualityComparer<Vector2>
    {
        public bool Equals(Vector2 a, Vector2 b) => Vector2.Distance(a, b) < 0.01f;
        public int GetHashCode(Vector2 v) => 0;
    }
}
