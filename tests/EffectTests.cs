/*
 * Checks the game's bars, camera, shakes, particle bursts, small effect scripts, music and bumper
 * sounds. Each test either loads the full game scene through Play.Load or builds a few objects
 * through Play.Arrange, then advances time with Engine.Frame and Engine.Run and asserts on
 * transforms, colors and component state. Grower keeps the repeated grower setup in one place.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests
{
    [Fact]
    public void ABarDrainsWaitsRefillsAndRefillsSlowerAfterEmptying()
    {
        // The frame lets the scene's scripts run their start-up before the bar is changed.
        Play.Load("Game");
        Engine.Frame();
        Bar_Modifier mana = Play.Named("ManaBar").GetComponent<Bar_Modifier>();
        Image image = mana.GetComponent<Image>();
        Color full = image.color;
        // The later refill reaches 100, and a drain of 30 from there leaves 70: the counter reads
        // "70", the x scale shrinks to 70/100 = 0.7, and the bar stays in the top color band.
        mana.AlterBar(-30);
        Assert.Equal("70", mana.text_counter.text);
        Assert.Equal(0.7f, mana.transform.localScale.x, 3);
        Assert.Equal(mana.topQ_color, image.color);
        // Each further drain of 30 (70 → 40 → 10) moves the color one band down, first to the
        // middle color and then to the low one.
        mana.AlterBar(-30);
        Assert.Equal(mana.midQ_color, image.color);
        mana.AlterBar(-30);
        Assert.Equal(mana.lowQ_color, image.color);
        // At 10 the bar holds still through 0.9 s. One more second brings it to between 30 and 34,
        // so refilling starts after a wait and then gains roughly 20 to 24.
        Engine.Run(0.9f);
        Assert.Equal(10, mana.GetCur());
        Engine.Run(1);
        Assert.InRange(mana.GetCur(), 30, 34);
        // Four more seconds reach the cap of 100, which brings back the starting color and leaves
        // the audio clip named "recharge".
        Engine.Run(4);
        Assert.Equal(100, mana.GetCur());
        Assert.Equal(full, image.color);
        Assert.Equal("recharge", mana.GetComponent<AudioSource>().clip.name);

        // Draining to exactly 0 takes the slower path: the image and the counter text both turn
        // the refill color, and the bar stays at 0 through 1.9 s, longer than the 0.9 s wait
        // above.
        mana.AlterBar(-100);
        Assert.Equal(mana.refill_color, image.color);
        Assert.Equal(mana.refill_color, mana.text_counter.color);
        Engine.Run(1.9f);
        Assert.Equal(0, mana.GetCur());
        Engine.Run(1.1f);
        // Half the refill rate: a second gives 12.5, not 25.
        Assert.InRange(mana.GetCur(), 11, 14);
        Assert.Equal(mana.refill_color, image.color);
    }

    [Fact]
    public void TheCameraZoomsAndLeadsTowardTheMouseWhileItsHueShifts()
    {
        Play.Load("Game");
        Camera camera = Camera.main;
        Color.RGBToHSV(camera.backgroundColor, out float hue, out float s, out float v);
        // The mouse aims 16 units right of the origin in world space. After a second the camera is
        // expected partway there (x between 1 and 8), still at y 0 since the aim has no vertical
        // part, and zoomed out to a size between 21 and 25.
        Play.Aim(16, 0);
        Engine.Run(1);
        Assert.InRange(camera.transform.position.x, 1, 8);
        Assert.Equal(0, camera.transform.position.y, 2);
        Assert.InRange(camera.orthographicSize, 21, 25);
        Color.RGBToHSV(camera.backgroundColor, out float later, out s, out v);
        // One second is expected to add 50 × 0.001 = 0.05 to the hue, to three decimal places.
        Assert.Equal(hue + 50 * 0.001f, later, 3);
    }

    [Fact]
    public void TimedShakesEndOnTimeLastingOnesWaitToBeTakenBack()
    {
        // ScreenShake is driven through static calls, so the test keeps the camera's transform to
        // read where the shake left it.
        Transform camera = null;
        Play.Arrange(() => camera = new GameObject("Camera").AddComponent<ScreenShake>().transform);
        Engine.Frame();
        // A shake of 10 lasting 0.5 s moves the camera off the origin by the next frame and puts
        // it back at exactly zero once the half second has run.
        ScreenShake.AddShake(10, 0.5f);
        Engine.Frame();
        Assert.NotEqual(Vector3.zero, camera.position);
        Engine.Run(0.5f);
        Assert.Equal(Vector3.zero, camera.position);

        // A lasting shake of 5 still moves the camera frame to frame after two seconds; adding -5
        // cancels it, and one frame later the camera is at zero.
        ScreenShake.permaShake(5);
        Engine.Run(2);
        Vector3 at = camera.position;
        Engine.Frame();
        Assert.NotEqual(at, camera.position);
        ScreenShake.permaShake(-5);
        Engine.Frame();
        Assert.Equal(Vector3.zero, camera.position);

        // SetShake(0, true) is expected to clear a lasting and a timed shake together in one call,
        // which is also how Play's reset stops shaking.
        ScreenShake.permaShake(5);
        ScreenShake.AddShake(10, 5);
        ScreenShake.SetShake(0, true);
        Engine.Frame();
        Assert.Equal(Vector3.zero, camera.position);
    }

    [Fact]
    public void ABurstTakesItsSettingsAtTheObjectOrAsItsChildAndGoesWhenDead()
    {
        GameObject parent = null;
        Play.Arrange(() =>
        {
            // Making the burst a prefab keeps it out of the scene objects, so the count of 2 below
            // counts only the copies CreateBurst makes.
            GameObject burst = Engine.Prefab(new GameObject("Burst"));
            burst.AddComponent<ParticleSystem>();
            burst.AddComponent<DieAfterUse>();
            new GameObject("Particles").AddComponent<ParticleCreator>().particleBurst = burst;
            parent = new GameObject("Parent");
            parent.transform.position = new Vector3(3, 4, 0);
        });
        ParticleBurstSettings settings = new ParticleBurstSettings { color = Color.red, speed = 7, lifetime = 0.5f, scale = 0.4f, count = 5 };
        // The same settings make both bursts. Setting isChild after the first call changes only
        // the second, which becomes a child of parent, while the first sits at (3, 4, 0) with no
        // parent.
        ParticleCreator.CreateBurst(settings, parent);
        settings.isChild = true;
        ParticleCreator.CreateBurst(settings, parent);
        var bursts = Play.All<ParticleSystem>();
        Assert.Equal(2, bursts.Count);
        Assert.Equal(new Vector3(3, 4, 0), bursts[0].transform.position);
        Assert.Null(bursts[0].transform.parent);
        Assert.Same(parent.transform, bursts[1].transform.parent);
        Assert.Equal(Color.red, bursts[0].startColor);
        Assert.Equal(7, bursts[0].startSpeed);
        Assert.Equal(0.4f, bursts[0].startSize);
        // With a lifetime of 0.5 s, both bursts still exist at 0.4 s and both are gone by 0.6 s,
        // removed through DieAfterUse.
        Engine.Run(0.4f);
        Assert.Equal(2, Play.All<ParticleSystem>().Count);
        Engine.Run(0.2f);
        Assert.Empty(Play.All<ParticleSystem>());
    }

    [Fact]
    public void EffectsPulseGrowBreatheVanishAndFollowTheCursor()
    {
        Image pulse = null;
        GrowAndDie dies = null, hides = null;
        ShrinkGrow breathe = null;
        GameObject vanish = null, cursor = null;
        Play.Arrange(() =>
        {
            // The cursor check at the end converts through Camera.main, and this is the only
            // camera in the arrangement.
            new GameObject("Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
            pulse = new GameObject("Pulse").AddComponent<Image>();
            pulse.color = new Color(1, 1, 1, 0.5f);
            FadePulse fade = pulse.gameObject.AddComponent<FadePulse>();
            fade.alphaMin = 0.2f;
            fade.alphaMax = 0.8f;
            fade.inSpeed = 1;
            fade.outSpeed = 1;
            // The two growers share every setting except die: one destroys its object at the end
            // of its life, the other only hides it.
            dies = Grower("Dies", true);
            hides = Grower("Hides", false);
            breathe = new GameObject("Breathe").AddComponent<ShrinkGrow>();
            breathe.rate = 0.01f;
            breathe.offset = 0.1f;
            vanish = new GameObject("Vanish");
            vanish.AddComponent<VanishOverTime>().vanishTime_seconds = 0.5f;
            cursor = new GameObject("Cursor");
            cursor.AddComponent<Follow_Mouse>();
        });
        // The mouse is set after Arrange because Play's reset puts it at mid-screen.
        Input.mousePosition = new Vector3(100, 200, 0);
        float low = 1, high = 0, small = 2, large = 0;
        // Over 100 frames the test records the lowest and highest pulse alpha and breathing scale.
        // The pulse must reach both 0.2 and 0.8, and the scale must swing to about 0.88–0.9 below
        // and 1.1–1.12 above.
        for (int i = 0; i < 100; i++)
        {
            Engine.Frame();
            low = System.Math.Min(low, pulse.color.a);
            high = System.Math.Max(high, pulse.color.a);
            small = System.Math.Min(small, breathe.transform.localScale.x);
            large = System.Math.Max(large, breathe.transform.localScale.x);
            if (i == 20)
                Assert.True(vanish.activeSelf);
            // By the 25th frame the grower with lifeTime 1 and growthSize 1 is expected to be
            // halfway through its life: scale 1 + 0.5 × 1 = 1.5, and alpha 1 − 0.5 = 0.5, since a
            // startFadePercent of 0 makes it fade from the start.
            if (i == 24)
            {
                Assert.Equal(1.5f, dies.transform.localScale.x, 1);
                Assert.Equal(0.5f, dies.GetComponent<SpriteRenderer>().color.a, 1);
            }
        }
        Assert.Equal(0.2f, low, 2);
        Assert.Equal(0.8f, high, 2);
        Assert.InRange(small, 0.88f, 0.9f);
        Assert.InRange(large, 1.1f, 1.12f);
        Assert.False(vanish.activeSelf);
        // The bool conversion of a destroyed object is false, so this checks that the dying grower
        // is gone.
        Assert.False(dies);
        Assert.False(hides.gameObject.activeSelf);
        Assert.Equal(1, hides.transform.localScale.x);
        Assert.Equal(1, hides.GetComponent<SpriteRenderer>().color.a);
        // The cursor is expected at the world point under screen position (100, 200), taken at
        // depth 100.
        Vector3 expected = Camera.main.ScreenToWorldPoint(new Vector3(100, 200, 100));
        Assert.Equal(expected, cursor.transform.position);
    }

    static GrowAndDie Grower(string name, bool die)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<SpriteRenderer>();
        GrowAndDie grow = go.AddComponent<GrowAndDie>();
        grow.die = die;
        grow.growthSize = 1;
        grow.startFadePercent = 0;
        grow.lifeTime = 1;
        return grow;
    }

    [Fact]
    public void ObjectsSwitchOnMirrorEventsAndDestroyTargets()
    {
        GameObject switched = null, mirror = null, target = null, destroyer = null;
        Play.Arrange(() =>
        {
            switched = new GameObject("Switched");
            switched.SetActive(false);
            // switched starts inactive, yet it is active right after Arrange and before any frame,
            // so ActiveOnActive switches it on while the arrangement is built.
            new GameObject("On").AddComponent<ActiveOnActive>().toActivate = switched;
            mirror = new GameObject("Mirror");
            ActiveOnEvent onEvent = new GameObject("OnEvent").AddComponent<ActiveOnEvent>();
            onEvent.toSet = mirror;
            onEvent.myEvent = "enemyCleared";
            target = new GameObject("Target");
            destroyer = new GameObject("Destroyer");
            destroyer.AddComponent<DestroyOnActive>().toDestroy = target;
            // The destroyer starts inactive, so target survives until the destroyer is switched
            // on.
            destroyer.SetActive(false);
        });
        Assert.True(switched.activeSelf);
        Engine.Frame();
        // A frame without the event leaves mirror inactive; once "enemyCleared" is thrown, the
        // next frame turns it on.
        Assert.False(mirror.activeSelf);
        EventManager.Throw("enemyCleared");
        Engine.Frame();
        Assert.True(mirror.activeSelf);
        Assert.True(target);
        destroyer.SetActive(true);
        Engine.Frame();
        Assert.False(target);
    }

    [Fact]
    public void OneMusicObjectStaysAcrossScenesUntilItsDeathScene()
    {
        Play.Load("Menu");
        GameObject music = Play.Named("Music");
        // Engine.Load is used without Play's reset, so the music object can carry over.
        // Assert.Single checks that the new scene did not add a second copy.
        Engine.Load("Game");
        Engine.Frame();
        Assert.True(music);
        Assert.Single(Engine.SceneObjects().FindAll(go => go.name == "Music"));
        // Loading Results destroys the music object, and loading Menu again makes a new one.
        Engine.Load("Results");
        Engine.Frame();
        Assert.False(music);
        Engine.Load("Menu");
        Assert.True(Play.Named("Music"));
    }

    [Fact]
    public void ABumperSoundsOnlyForThePlayer()
    {
        AudioSource sound = null;
        GameObject rock = null, player = null;
        Play.Arrange(() =>
        {
            GameObject bumper = new GameObject("Bumper");
            bumper.AddComponent<Collider2D>();
            sound = bumper.AddComponent<AudioSource>();
            // Bumper and rock both sit at the origin with the default radius of 0.5, so they
            // overlap from the first frame (distance 0 < 0.5 + 0.5). The player at x 9 is beyond
            // that reach of 1.
            bumper.AddComponent<Bump_Collide>().a_bounce = new AudioClip("bump", 1);
            rock = new GameObject("Rock");
            rock.AddComponent<Collider2D>();
            player = new GameObject("Player");
            player.tag = "Player";
            player.AddComponent<Collider2D>();
            player.transform.position = new Vector3(9, 0, 0);
        });
        // The bumper–rock touch begins on this frame and must stay silent.
        Engine.Frame();
        Assert.False(sound.isPlaying);
        // Moving the player onto the origin starts a touch on the next step, and only this touch,
        // with the "Player" tag, plays the sound.
        player.transform.position = Vector3.zero;
        Engine.Frame();
        Assert.True(sound.isPlaying);
    }
}
