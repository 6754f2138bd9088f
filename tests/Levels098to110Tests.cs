using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Levels 098 to 110, each played to its end through its own classes.</summary>
public class Levels098to110Tests
{
    private static SpriteRenderer Sprite(string name, float x, float y, Transform parent) =>
        Scenes.Sprite(name, new Vector3(x, y, 0), parent).GetComponent<SpriteRenderer>();

    /// <summary>An entity whose drop targets the scene would set: obj, or none (an empty objects list).</summary>
    private static Entity Piece(string name, float x, float y, Transform parent, Transform target)
    {
        Entity entity = Play.Add<Entity>(name, x, y, parent);
        entity.obj = target;
        entity.objects = new Transform[0];
        return entity;
    }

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
            controller.rocks = Enumerable.Range(0, 4).Select(i => Play.Add<Level099FlyRock>("Rock", i * 1.5f - 2.25f, 1, t)).ToArray();
            controller.secretPanel = Play.Add<Level099SecretPanel>("Panel", 3, -1, t);
            controller.pickEntity = Piece("Pick", -3, -4, t, null);
            controller.pickEntity.objects = controller.rocks.Select(r => r.transform).Append(controller.secretPanel.transform).ToArray();
            controller.keyEntity = key = Piece("Key", 3, -1.6f, t, null);
            key.GetComponent<Collider2D>().enabled = false;
            controller.secretPanel.key = key.GetComponent<Collider2D>();
            controller.chain = Sprite("Chain", -1.5f, 2, t).transform;
            controller.chain2 = Sprite("Chain2", 1.5f, 2, t).transform;
            controller.locker = locker = Sprite("Locker", 0, 4, t).transform;
        });

        Host.Drag(new Vector2(-3, -4), new Vector2(3, -1));
        Host.Run(0.6f);
        Host.Drag(new Vector2(3, -1.6f), new Vector2(0, 4));
        Host.Run(0.6f);
        Assert.False(Play.Passed(99));

        for (int i = 0; i < 4; i++)
        {
            Host.Drag(new Vector2(-3, -4), new Vector2(i * 1.5f - 2.25f, 1));
            Host.Run(0.6f);
        }
        Assert.True(GameObject.Find("Pick") == null);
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
            var door = Sprite("Door", 0, 4, level.transform).gameObject.AddComponent<Level100Door>();
            door.controller = level;
            door.pic_1 = door.pic_2 = door.pic1_1 = door.pic1_2 = new GameObject("Picture1").transform;
            door.pic2_1 = door.pic2_2 = door.pic3_1 = door.pic3_2 = new GameObject("Picture2").transform;
            door.controllers = new[] { new[] { 1, 2, 3, 4 }, new[] { 1, 1, 1, 1 } }.Select((values, i) =>
            {
                var slider = Play.Add<Level100Controller>("Slider", i * 2 - 1, 0, level.transform);
                slider.doorController = door;
                slider.values = values;
                slider.heigth = new float[7];
                return slider;
            }).ToArray();
        });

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
            var cells = Sprite("Cells", 0, 0, level.transform).gameObject.AddComponent<Level101Cells>();
            cells.controller = level;
            cells.cells = Enumerable.Range(0, 3).Select(i => new GameObject("Cell" + i).transform).ToArray();
            for (int i = 0; i < 3; i++) cells.cells[i].position = new Vector3(i * 2 - 2, 2, 0);
            cells.lightPoints = new[] { Sprite("Light", 0, 3, level.transform) };
            cells.startLaserRay = new GameObject("StartRay").transform;
            cells.firstLaserRay = new GameObject("FirstRay").transform;
            cells.endLaserRay = new GameObject("EndRay").transform;
            for (int i = 0; i < 3; i++)
            {
                var part = Play.Add<Level101DragPart>("Part" + i, i * 2 - 2, -3, cells.transform);
                part.cellsController = cells;
                part.validCell = cells.cells[i];
                part.laser = new GameObject("Laser").transform;
                part.laserLength = 1;
            }
        });

        Host.Drag(new Vector2(-2, -3), new Vector2(0, 2));
        Host.Drag(new Vector2(0, -3), new Vector2(-2, 2));
        Host.Drag(new Vector2(2, -3), new Vector2(2, 2));
        Host.Run(1.6f);
        Assert.False(Play.Passed(101));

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
            var bottle = Sprite("Bottle", 0, 0, t).gameObject.AddComponent<Level102Bottle>();
            bottle.controller = level;
            bottle.starLock = Scenes.Star(t);
            bottle.starKey = Scenes.Star(t);
            bottle.starTorch = Scenes.Star(t);
            bottle.starJar = Scenes.Star(t);
            foreach (string name in new[] { "bottleHeated", "jarWater", "glassShatters", "bottleCraked", "bottleTopPart" })
                typeof(Level102Bottle).GetField(name).SetValue(bottle, Sprite(name, 0, 0, t));
            var torch = Play.Add<Level102Torch>("Torch", -3, -3, t);
            torch.bottle = bottle;
            bottle.torch = torch.GetComponent<SpriteRenderer>();
            bottle.jarEntity = Piece("Jar", 3, -3, t, null);
            bottle.door = Sprite("Door", 0, 4, t).transform;
            bottle.steam = bottle.gameObject.AddComponent<ParticleSystem>();

            GameObject keyObject = Scenes.Sprite("Key", new Vector3(0, 0.5f, -0.1f), t);
            keyObject.AddComponent<PolygonCollider2D>();
            keyObject.AddComponent<BoxCollider2D>().enabled = false;
            keyObject.AddComponent<Rigidbody2D>();
            key = keyObject.AddComponent<Entity>();
            key.enabled = false;
            key.obj = bottle.door;
            bottle.keyEntity = key;
            Scenes.Sprite("BottleBottom", new Vector3(0, -0.6f, 0), t).AddComponent<BoxCollider2D>().size = new Vector2(2, 0.2f);
            var shake = Sprite("Phone", 5, 5, t).gameObject.AddComponent<Level102ShakePhone>();
            shake.bottleController = bottle;
            bottle.shakeController = shake;
            shake.keyController = keyObject.AddComponent<Level102Key>();
        });

        EventSystem.PointerDown(new Vector2(-3, -3));
        foreach (Vector2 p in new[] { new Vector2(-2.9f, -3), new Vector2(-1, -1), new Vector2(0.2f, 0.2f) })
        {
            EventSystem.PointerMove(p);
            Host.Frame();
        }
        Host.Run(2.3f);
        EventSystem.PointerUp();
        Host.Run(0.5f);

        Host.Drag(new Vector2(3, -3), new Vector2(0, 0));
        Host.Run(0.6f);
        Input.acceleration = new Vector3(0, 2, 0);
        Host.Frame();
        Input.acceleration = new Vector3(0, -1, 0);
        Host.Run(0.8f);
        Assert.Equal(RigidbodyType2D.Kinematic, key.GetComponent<Rigidbody2D>().bodyType);

        Host.Drag(key.transform.position, new Vector2(0, 4));
        Host.Run(0.3f);
        Assert.True(Play.Passed(102));
    }
}
