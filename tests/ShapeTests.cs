/*
 * Checks the Game scene's enemy shapes: launching by hitboxes, fading in, turning at walls, the
 * value sums that clear, unclear or zero a shape, damage to the player, and what the spawners
 * produce. Most tests start with Game, which keeps the scene's Enemy_Controller in a static field.
 * The parent test instead builds bare objects through Play.Arrange. Solid makes a shape and waits
 * until it can collide, and Spawned gathers new shapes frame by frame.
 */
using UnityEngine;
using Xunit;
using Square = Enemy_Behavior.enemyShape;

public class ShapeTests
{
    static Enemy_Controller controller;

    // The Game scene once its first break is over and the controller runs.
    static void Game()
    {
        Play.Load("Game");
        Engine.Run(1.6f);
        controller = Play.Find<Enemy_Controller>();
    }

    /// <summary>
    /// Waits 1.1 seconds after Play.Shape. By the fade-in test, that leaves the shape fully opaque,
    /// at scale 1 and with its collider on, so hits register.
    /// </summary>
    static Enemy_Behavior Solid(Square kind, int value, float x, float y)
    {
        Enemy_Behavior shape = Play.Shape(kind, value, x, y);
        Engine.Run(1.1f);
        return shape;
    }

    [Fact]
    public void AHitboxLaunchesAShapeTintedAndLoudThenLetsItGo()
    {
        Game();
        Enemy_Behavior shape = Solid(Square.Square, 3, 3, 0);
        SpriteRenderer look = shape.GetComponentInChildren<SpriteRenderer>();
        Color start = look.color;
        Play.Aim(20, 0);
        Engine.Frame();
        Play.Press("Fire1");
        Engine.Run(0.1f);
        Launchable launch = shape.GetComponent<Launchable>();
        // A plain swing aimed along +x sends the square at 25 along x, tinted and playing the
        // light clip. After 0.6 seconds more, the launch ends and the starting colour returns.
        Assert.True(launch.isLaunched);
        Assert.Equal(25, shape.GetComponent<Rigidbody2D>().velocity.x, 1);
        Assert.NotEqual(start, look.color);
        Assert.Equal("light", shape.GetComponent<AudioSource>().clip.name);
        Assert.True(EventManager.Pass("enemyLaunched"));
        Assert.False(EventManager.Pass("enemyChargeLaunched"));
        Engine.Run(0.6f);
        Assert.False(launch.isLaunched);
        Assert.Equal(start, look.color);
        Assert.False(EventManager.Pass("enemyLaunched"));
    }

    [Fact]
    public void AChargedSwingLaunchesHeavy()
    {
        Game();
        Enemy_Behavior shape = Solid(Square.Triangle, 3, 6, 0);
        Play.Aim(20, 0);
        Play.Press("Fire1", 1.1f);
        Engine.Frame();
        Assert.Equal("heavy", shape.GetComponent<AudioSource>().clip.name);
        Assert.True(EventManager.Pass("enemyChargeLaunched"));
    }

    [Fact]
    public void AHitboxNeverLaunchesItsParent()
    {
        // Owner and Other sit at x 0 and 0.5 in reach of the box. The box names Owner as its
        // parent, so after one frame only Other is launched.
        Launchable owner = null, other = null;
        Play.Arrange(() =>
        {
            owner = Body("Owner", 0);
            other = Body("Other", 0.5f);
            HitBox_Code box = new GameObject("Box").AddComponent<HitBox_Code>();
            box.gameObject.AddComponent<Collider2D>().isTrigger = true;
            box.Parent = owner.gameObject;
            box.Launch_Direction = Vector2.right;
            box.Launch_Speed = 5;
            box.Launch_Time = 1;
        });
        Engine.Frame();
        Assert.False(owner.isLaunched);
        Assert.True(other.isLaunched);
    }

    static Launchable Body(string name, float x)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, 0, 0);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Collider2D>();
        go.AddComponent<AudioSource>();
        return go.AddComponent<Launchable>();
    }

    [Fact]
    public void AShapeFadesAndShrinksInThenMovesAtItsSpeed()
    {
        Game();
        Enemy_Behavior shape = Play.Shape(Square.Circle, 4, 8, 8);
        // Speed is set before the first frame. One frame in, the circle is half transparent,
        // cannot collide and is over twice its size. After 1.1 seconds all three have settled, and
        // it moves at speed 3 in some direction.
        shape.Speed = 3;
        Engine.Frame();
        Assert.Equal(0.5f, shape.GetComponentInChildren<SpriteRenderer>().color.a, 2);
        Assert.False(shape.GetComponent<Collider2D>().enabled);
        Assert.True(shape.transform.localScale.x > 2);
        Engine.Run(1.1f);
        Assert.Equal(1, shape.GetComponentInChildren<SpriteRenderer>().color.a, 2);
        Assert.True(shape.GetComponent<Collider2D>().enabled);
        Assert.Equal(1, shape.transform.localScale.x, 2);
        Vector2 v = shape.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(3, Mathf.Sqrt(v.x * v.x + v.y * v.y), 2);
    }

    [Fact]
    public void AShapeThatMeetsAWallTurnsBackWithTheBounceSound()
    {
        Game();
        Enemy_Behavior shape = Play.Shape(Square.Square, 3, 26, 0);
        shape.Speed = 5;
        Engine.Run(1.1f);
        Rigidbody2D body = shape.GetComponent<Rigidbody2D>();
        // The square, now solid, is pushed at 5 along +x from x 26. Within a second it must be
        // heading back at nearly that speed, stay short of 29.4 and have the bounce clip.
        body.velocity = new Vector2(5, 0);
        Engine.Run(1);
        Assert.True(body.velocity.x < -4.9f);
        Assert.True(shape.transform.position.x < 29.4f);
        Assert.Equal("bounce", shape.GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void TenClearsMinusTenUnclearsAndZeroBecomesAStillZero()
    {
        Game();
        // By the test's name, the true argument makes setValue shift the value: 6 by 4 reaches 10,
        // −6 by −4 reaches −10, and 3 by −3 reaches 0.
        Enemy_Behavior ten = Solid(Square.Square, 6, 8, 8);
        Enemy_Behavior minusTen = Play.Shape(Square.Square, -6, -8, -8);
        Enemy_Behavior zero = Solid(Square.Triangle, 3, 8, -8);
        controller.enemiesToKill = 5;

        // Unclearing raises the remaining count from 5 to 6, and clearing brings it back to 5. The
        // clear also records one clear in PlayerPrefs and one ten in RecordData.
        minusTen.setValue(-4, true);
        Assert.True(EventManager.Pass("enemyUncleared"));
        Assert.Equal(6, controller.enemiesToKill);
        ten.setValue(4, true);
        Assert.True(EventManager.Pass("enemyCleared"));
        Assert.Equal(5, controller.enemiesToKill);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalClears", 0));
        Assert.Equal(1, RecordData.totalTens);
        zero.setValue(-3, true);
        // After one frame the ten and the minus ten are destroyed, while the zero stays, retagged
        // ZERO, and stops within 0.5 seconds.
        Engine.Frame();
        Assert.False(ten);
        Assert.False(minusTen);
        Assert.True(zero);
        Assert.Equal("ZERO", zero.tag);
        Assert.Equal(Square.ZERO, zero.myShape);
        Assert.True(EventManager.Pass("zeroCreated"));
        Engine.Run(0.5f);
        Assert.Equal(Vector2.zero, (Vector2)zero.GetComponent<Rigidbody2D>().velocity, new VectorNear());
    }

    /// <summary>
    /// Vectors count as equal when each part differs by less than 0.001. The constant hash keeps
    /// every vector in one bucket, so near-equal vectors never disagree on their hash.
    /// </summary>
    class VectorNear : System.Collections.Generic.IEqualityComparer<Vector2>
    {
        public bool Equals(Vector2 a, Vector2 b) { return System.Math.Abs(a.x - b.x) < 1e-3 && System.Math.Abs(a.y - b.y) < 1e-3; }
        public int GetHashCode(Vector2 v) { return 0; }
    }

    [Fact]
    public void AShapeThatHitsThePlayerDealsItsValuePlusDamageAndGoes()
    {
        Game();
        Bar_Modifier health = Play.Named("HealthBar").GetComponent<Bar_Modifier>();
        // A shape placed at (0, 0) meets the player on the next frame: value 4 costs 4 + 10 = 14,
        // and the shape is removed.
        Enemy_Behavior positive = Solid(Square.Square, 4, 0, 0);
        Engine.Frame();
        Assert.False(positive);
        Assert.Equal(100 - 14, health.GetCur(), 1);

        Engine.Run(1.1f);
        // A −4 costs (4 + 10) × 2 = 28, twice the positive cost, while a 0 stays and costs
        // nothing. The 1.1 second waits outlast the hit window shown in the player tests.
        Enemy_Behavior negative = Solid(Square.Square, -4, 0, 0);
        Engine.Frame();
        Assert.Equal(100 - 14 - (4 + 10) * 2, health.GetCur(), 1);

        Engine.Run(1.1f);
        Enemy_Behavior zero = Solid(Square.Square, 0, 0, 0);
        Engine.Frame();
        Assert.True(zero);
        Assert.Equal(100 - 14 - 28, health.GetCur(), 1);
    }

    // Each shape the spawners make, where it first shows, in the order they were made.
    static System.Collections.Generic.List<(Enemy_Behavior shape, Vector3 at)> Spawned(float seconds)
    {
        var seen = new System.Collections.Generic.List<(Enemy_Behavior shape, Vector3 at)>();
        // Runs seconds / Engine.fixedStep frames, so 15 seconds at a step of 0.02 would be 750
        // frames. Shapes are matched by reference, and a shape destroyed later stays in the list.
        for (int i = 0; i < seconds / Engine.fixedStep; i++)
        {
            Engine.Frame();
            foreach (Enemy_Behavior shape in Play.All<Enemy_Behavior>())
                if (!seen.Exists(s => s.shape == shape))
                    seen.Add((shape, shape.transform.position));
        }
        return seen;
    }

    [Fact]
    public void SpawnersMakeShapesOfTheWaveInsideTheirAreasUpToTheCap()
    {
        Game();
        var spawned = Spawned(15);
        var areas = Play.All<Enemy_Spawner>();
        // Exactly four shapes in 15 seconds, with four alive at the end, show the cap holding.
        // Each is a square valued 2 to 5, first seen within 4 units of a spawner.
        Assert.Equal(4, spawned.Count);
        Assert.Equal(4, Play.All<Enemy_Behavior>().Count);
        foreach (var (shape, at) in spawned)
        {
            Assert.Equal("Square", shape.tag);
            Assert.InRange(shape.Value, 2, 5);
            Assert.Contains(areas, area => Vector3.Distance(at, area.transform.position) <= 4);
        }

        // A ZERO leaves the count once: a shape takes its place, and its removal frees none.
        Play.Named("Player").transform.position = new Vector3(500, 500, 0);
        spawned[0].shape.setValue(0);
        Engine.Run(8);
        Assert.Equal(5, Play.All<Enemy_Behavior>().Count);
        Object.Destroy(spawned[0].shape.gameObject);
        Engine.Run(8);
        Assert.Equal(4, Play.All<Enemy_Behavior>().Count);
    }

    [Fact]
    public void AllShapesTakeTurnsAndOverloadSpawnsNegatives()
    {
        Game();
        controller.shapeTypes = Enemy_Controller.ShapeGroups.All;
        controller.spawnNegatives = true;
        // With the cap at −1 and updateNoCap called, 12 seconds must yield at least four shapes.
        controller.enemyCap = -1;
        controller.updateNoCap();
        // Far from the shapes, so that none hits the player and ends the overload.
        Play.Named("Player").transform.position = new Vector3(500, 500, 0);
        var spawned = Spawned(12);
        Assert.True(spawned.Count >= 4);
        string[] order = { "Square", "Triangle", "Circle" };
        for (int i = 1; i < spawned.Count; i++)
            Assert.Equal(order[(System.Array.IndexOf(order, spawned[i - 1].shape.tag) + 1) % 3], spawned[i].shape.tag);
        Assert.All(spawned, s => Assert.True(s.shape.Value < 0));
    }

    [Fact]
    public void TwoShapeGroupsAlternate()
    {
        Game();
        controller.shapeTypes = Enemy_Controller.ShapeGroups.TriCir;
        var spawned = Spawned(10);
        Assert.True(spawned.Count >= 3);
        for (int i = 1; i < spawned.Count; i++)
            Assert.NotEqual(spawned[i - 1].shape.tag, spawned[i].shape.tag);
        Assert.DoesNotContain(spawned, s => s.shape.tag == "Square");
    }

    [Fact]
    public void NoSpawnWhileThePlayerStandsInTheArea()
    {
        Game();
        var areas = Play.All<Enemy_Spawner>();
        // With the player on the first spawner, every shape comes from the second. Once the player
        // moves to the origin, the first spawner produces again within 6 seconds.
        Play.Named("Player").transform.position = areas[0].transform.position;
        var spawned = Spawned(10);
        Assert.NotEmpty(spawned);
        Assert.All(spawned, s => Assert.True(Vector3.Distance(s.at, areas[1].transform.position) <= 4));
        Play.Named("Player").transform.position = Vector3.zero;
        Assert.Contains(Spawned(6), s => Vector3.Distance(s.at, areas[0].transform.position) <= 4);
    }
}
