/*
 * Drives the Game scene with simulated axes, buttons and aiming, then checks the player's
 * movement, facing, weapon and dash actions, mana cost, damage and death. Every test first calls
 * Game, which reloads the scene and refills the static player, body and mana fields, so these
 * statics hold only the current test's objects. Engine.Frame and Engine.Run advance time between
 * the input steps and the asserts. Where Assert.Equal takes a third number, both values are
 * rounded to that many decimal places before they are compared.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    static GameObject player;
    static Rigidbody2D body;
    static Bar_Modifier mana;

    /// <summary>
    /// Loads the scene, looks up the player, its Rigidbody2D and the mana bar's Bar_Modifier, then
    /// steps one frame. No caller here passes a scene other than the default.
    /// </summary>
    static void Game(string scene = "Game")
    {
        Play.Load(scene);
        player = Play.Named("Player");
        body = player.GetComponent<Rigidbody2D>();
        mana = Play.Named("ManaBar").GetComponent<Bar_Modifier>();
        Engine.Frame();
    }

    /// <summary>
    /// Euclidean length of v, so (3, 4) gives 5. It compares the diagonal speed with the straight
    /// one.
    /// </summary>
    static float Speed(Vector2 v)
    {
        return Mathf.Sqrt(v.x * v.x + v.y * v.y);
    }

    [Fact]
    public void AxesPushThePlayerAndDiagonalsAreNoFaster()
    {
        Game();
        Input.SetAxis("Horizontal", 1);
        Engine.Run(1);
        float straight = body.velocity.x;
        Assert.True(straight > 10);
        Input.SetAxis("Vertical", 1);
        Engine.Run(2);
        // With both axes at 1, the total speed must round to the same whole number as the straight
        // speed, not √2 times it. A straight 14 would leave about 9.9 on each axis, and the next
        // line checks that the two axes are equal.
        Assert.Equal(straight, Speed(body.velocity), 0);
        Assert.Equal(body.velocity.x, body.velocity.y, 1);
    }

    [Fact]
    public void ChargingSlowsThePlayerButNotBelowTheMinimum()
    {
        Game();
        Input.SetAxis("Horizontal", 1);
        Input.SetButton("Fire1", true);
        Engine.Run(3);
        // speed_min 10 against drag 5 holds 2 units a second; unfloored it would near 1.
        Assert.Equal(2, body.velocity.x, 1);
    }

    [Fact]
    public void FacingFollowsTheTargetOrSnapsToEightDirections()
    {
        Game();
        Play.Aim(0, 10);
        Engine.Run(0.5f);
        Assert.Equal(90, body.rotation, 1);

        // With no target, facing comes from the axes: (−1, −1) gives −135 and (0, −1) gives −90.
        // Releasing both axes keeps the last facing of −90 instead of resetting it.
        player.GetComponent<Fractal_Movement>().target = null;
        Input.SetAxis("Horizontal", -1);
        Input.SetAxis("Vertical", -1);
        Engine.Frame();
        Assert.Equal(-135, body.rotation, 1);
        Input.SetAxis("Horizontal", 0);
        Engine.Frame();
        Assert.Equal(-90, body.rotation, 1);
        Input.SetAxis("Vertical", 0);
        Engine.Frame();
        Assert.Equal(-90, body.rotation, 1);
    }

    [Fact]
    public void ReleaseRunsTheStillActionOrTheFullyChargedOneSpendingMana()
    {
        Game();
        GameObject weapon = Play.Named("Weapon");
        Play.Press("Fire1");
        // A quick press takes 10 from the full bar of 100 and counts as the plain melee. The pause
        // test confirms the 100, since taking 90 there leaves 10.
        Assert.Equal(90, mana.GetCur(), 1);
        Assert.True(EventManager.Pass("playerMelee"));

        Engine.Run(3);
        Input.SetButton("Fire1", true);
        Engine.Run(1.2f);
        // Fully charged: the weapon is at half size and the charge sound plays.
        Assert.Equal(0.5f, weapon.transform.localScale.x, 2);
        Assert.Equal("charge", player.GetComponent<AudioSource>().clip.name);
        float before = mana.GetCur();
        Input.SetButton("Fire1", false);
        Engine.Frame();
        Assert.Equal(before - 30, mana.GetCur(), 0);
        Assert.True(EventManager.Pass("playerChargeMelee"));
    }

    [Fact]
    public void HalfChargeShrinksTheWeaponToThreeQuarters()
    {
        Game();
        Input.SetButton("Fire1", true);
        Engine.Run(0.5f);
        // By the test's name, half a charge gives 0.75, halfway between the resting scale of 1 and
        // the full-charge scale of 0.5.
        Assert.Equal(0.75f, Play.Named("Weapon").transform.localScale.x, 1);
    }

    [Fact]
    public void WithNoManaAPressGivesTheNoActSoundAndNoAction()
    {
        Game();
        mana.AlterBar(-100);
        Play.Press("Fire1");
        Assert.Equal("noAct", player.GetComponent<AudioSource>().clip.name);
        Assert.True(player.GetComponent<AudioSource>().isPlaying);
        Assert.False(EventManager.Pass("playerMelee"));
        Assert.Empty(Play.All<HitBox_Code>());
    }

    [Fact]
    public void AReleaseDuringPauseIsHandledOnceAfterIt()
    {
        Game();
        // Leaves 10 mana, the cost of one plain action, so a second answer to the same release
        // would find the bar empty.
        mana.AlterBar(-90);
        Input.SetButton("Fire1", true);
        Engine.Frame();
        // A release made with the time scale at 0 spends nothing, even across 0.5 seconds of
        // paused running.
        Time.timeScale = 0;
        Input.SetButton("Fire1", false);
        Engine.Run(0.5f);
        Assert.Equal(10, mana.GetCur(), 1);
        Time.timeScale = 1;
        Engine.Frame();
        // The action spent the last mana; later frames must not keep answering that release.
        Assert.Equal(0, mana.GetCur(), 1);
        Assert.True(EventManager.Pass("playerMelee"));
        Engine.Run(0.5f);
        Assert.NotSame(player.GetComponent<Perform_Action>().a_noAct, player.GetComponent<AudioSource>().clip);
    }

    [Fact]
    public void MeleeStretchesTheWeaponAndFiresARowOfHitboxesAlongTheFacing()
    {
        Game();
        Play.Aim(0, 20);
        Engine.Run(0.5f);
        Input.SetButton("Fire1", true);
        Engine.Run(1.1f);
        Input.SetButton("Fire1", false);
        Engine.Frame();
        // A charged release stretches the weapon to 4 along x and lays three hitboxes on x 0, at
        // 2, 4 and 6 units above the player. It counts only as a charged melee.
        Assert.Equal(4, Play.Named("Weapon").transform.localScale.x, 2);
        var boxes = Play.All<HitBox_Code>();
        Assert.Equal(3, boxes.Count);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(0, boxes[i].transform.position.x, 1);
            Assert.Equal(2 * (i + 1), boxes[i].transform.position.y - player.transform.position.y, 1);
        }
        Assert.True(EventManager.Pass("playerChargeMelee"));
        Assert.False(EventManager.Pass("playerMelee"));
        Engine.Run(0.2f);
        Assert.Empty(Play.All<HitBox_Code>());
        Assert.Equal(1, Play.Named("Weapon").transform.localScale.x, 2);
    }

    [Fact]
    public void DashPushesThePlayerTowardTheMouse()
    {
        Game();
        Play.Aim(10, 0);
        Play.Press("Fire2");
        Assert.True(EventManager.Pass("playerDashed"));
        Assert.False(EventManager.Pass("playerChargeDashed"));
        Engine.Frame();
        Assert.True(body.velocity.x > 20);
        Assert.Equal(0, body.velocity.y, 1);

        Engine.Run(2);
        Play.Press("Fire2", 1.1f);
        Assert.True(EventManager.Pass("playerChargeDashed"));
    }

    [Fact]
    public void HitsCostHealthOnceInTheInvulnerabilityWindowAndTint()
    {
        Game();
        Player_Controller controller = player.GetComponent<Player_Controller>();
        Bar_Modifier health = Play.Named("HealthBar").GetComponent<Bar_Modifier>();
        SpriteRenderer look = Play.Named("Body").GetComponent<SpriteRenderer>();
        // The second 30 lands inside the window opened by the first and is ignored, so health is
        // 70, not 40. After 1.1 seconds the tint is white again, and the third hit brings health
        // to 40.
        controller.lowerHealth(30);
        controller.lowerHealth(30);
        Assert.Equal(70, health.GetCur());
        Assert.Equal(controller.particleHurt.color, look.color);
        Assert.Equal("hurt", player.GetComponent<AudioSource>().clip.name);
        Engine.Run(1.1f);
        Assert.Equal(new Color(1, 1, 1), look.color);
        controller.lowerHealth(30);
        Assert.Equal(40, health.GetCur());
    }

    [Fact]
    public void DeathRemovesThePlayerAndShowsGameOverUnlessItCannotDie()
    {
        Game();
        Player_Controller controller = player.GetComponent<Player_Controller>();
        Bar_Modifier health = Play.Named("HealthBar").GetComponent<Bar_Modifier>();
        // With canDie false, a 150 hit stops at 1 health. UnityEngine.Object converts to false
        // once destroyed, which is what the player asserts test.
        controller.canDie = false;
        controller.lowerHealth(150);
        Assert.Equal(1, health.GetCur());
        Assert.True(player);

        Engine.Run(1.1f);
        controller.canDie = true;
        controller.lowerHealth(5);
        Engine.Frame();
        Assert.False(player);
        Assert.True(Play.Named("Fade"));
        Assert.False(Pause.canPause);
        Engine.Run(1.1f);
        Assert.Equal("Results", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
