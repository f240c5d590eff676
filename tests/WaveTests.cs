/*
 * Checks wave progress in the Game scene, the tutorial steps, the results screen, the menu and the
 * cheat keys, by loading scenes and stepping time. Game(seconds) stores the scene's WaveGame and
 * its eController in statics, which tests that load other scenes never read. NextWave presses the
 * wave cheat and waits 1.6 seconds, the length of the break that the banner test measures as 0.1
 * plus 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Kind = Enemy_Behavior.enemyShape;

public class WaveTests
{
    static WaveGame game;
    static Enemy_Controller controller;

    static void Game(float seconds)
    {
        Play.Load("Game");
        Engine.Run(seconds);
        game = Play.Find<WaveGame>();
        controller = game.eController;
    }

    static string Shown(string name)
    {
        return Play.Named(name).GetComponent<TextMesh>().text;
    }

    static void NextWave()
    {
        Play.Press("CHEATwave");
        Engine.Run(1.6f);
    }

    [Fact]
    public void AClearCountsTowardTheTargetAndTheLastWipesTheWave()
    {
        // The square at 6, solid after 1.1 seconds, is shifted to 10 and meets the target of 1
        // shown by Counter. One frame later every shape is gone, wave 2 has begun with the
        // controller off, and one clear is saved.
        Game(1.6f);
        Assert.Equal("1", Shown("Counter"));
        Enemy_Behavior clearing = Play.Shape(Kind.Square, 6, 8, 8);
        Enemy_Behavior other = Play.Shape(Kind.Triangle, 2, -8, -8);
        Engine.Run(1.1f);
        clearing.setValue(4, true);
        Engine.Frame();
        Assert.False(other);
        Assert.Empty(Play.All<Enemy_Behavior>());
        Assert.Equal(2, game.waveCur);
        Assert.False(controller.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalClears", 0));
    }

    [Fact]
    public void AShapeAboveTenOverflowsUntilItComesBackDown()
    {
        Game(1.6f);
        // A value of 12 is over ten: Counter shows "!" and "OVERFLOW", the spinner runs at 60 and
        // negatives spawn. After 1.1 seconds the text shows the target again while the shape
        // remains.
        Enemy_Behavior big = Play.Shape(Kind.Square, 12, 8, 8);
        Object.Destroy(Play.Shape(Kind.Circle, 2, -8, -8).gameObject);
        Engine.Frame();
        Assert.Equal("!", Shown("Counter"));
        Assert.Equal("OVERFLOW", Shown("CounterText"));
        Assert.Equal(60, controller.spinner.speed);
        Assert.True(controller.spawnNegatives);
        Assert.True(EventManager.Pass("enemyOverloaded"));
        Engine.Run(1.1f);
        Assert.Equal("1", Shown("Counter"));
        Assert.Equal("TO CLEAR", Shown("CounterText"));

        // 12 − 5 = 7 brings the shape back under ten and ends the overload. Negatives stop, the
        // spinner returns to 30, and the survived overload is counted in PlayerPrefs and in
        // RecordData.
        big.setValue(-5, true);
        Object.Destroy(Play.Shape(Kind.Circle, 2, -8, -8).gameObject);
        Engine.Frame();
        Assert.False(controller.spawnNegatives);
        Assert.Equal(30, controller.spinner.speed);
        Assert.Equal(1, PlayerPrefs.GetInt("SurvivedOverloads", 0));
        Assert.Equal(1, RecordData.overloadsSurvived);
        Assert.False(EventManager.Pass("enemyOverloaded"));
    }

    [Fact]
    public void EachWaveAppliesItsSettingsAfterABreakBanner()
    {
        // At 0.1 seconds the first wave's settings are in place, but the banner is up, the central
        // wall is still and the controller is off. 1.5 seconds later the banner is empty, the wall
        // moves at 20 and the controller runs.
        Game(0.1f);
        Assert.Equal(1, controller.enemiesToKill);
        Assert.Equal(Enemy_Controller.ShapeGroups.Squ, controller.shapeTypes);
        Assert.Equal("NEXT WAVE", Shown("WaveText"));
        Assert.Equal(0, game.centralWall.speed);
        Assert.False(controller.gameObject.activeSelf);
        Engine.Run(1.5f);
        Assert.Equal("", Shown("WaveText"));
        Assert.Equal(20, game.centralWall.speed);
        Assert.True(controller.gameObject.activeSelf);

        // Without any frame in between, the cheat ends wave 1 and applies and shows wave 2's
        // settings: 2 to clear, squares and triangles, and a cap of 6.
        Play.Press("CHEATwave");
        Assert.True(EventManager.Pass("waveCleared"));
        Assert.Equal(2, controller.enemiesToKill);
        Assert.Equal(Enemy_Controller.ShapeGroups.SquTri, controller.shapeTypes);
        Assert.Equal(6, controller.enemyCap);
        Assert.Equal("2", Shown("Current"));
        Assert.Equal(2, RecordData.waveCur);
    }

    [Fact]
    public void PastTheListTheLastWaveRepeatsWithGrowingBoostsAndANewRecordIsSaved()
    {
        Game(1.6f);
        NextWave();
        NextWave();
        float speed = controller.enemySpeed;
        float rate = controller.spawnRate_seconds;
        // This is wave 4, past the list. It keeps 3 to clear, adds finalSpeedBoost to the speed
        // and takes finalSpawnBoost off the spawn interval.
        NextWave();
        Assert.Equal(speed + game.finalSpeedBoost, controller.enemySpeed, 3);
        Assert.Equal(rate - game.finalSpawnBoost, controller.spawnRate_seconds, 3);
        Assert.Equal(3, controller.enemiesToKill);
        Assert.False(RecordData.newRecord);

        // Reaching wave 6 sets FurthestWave and the Best text to 6 and sets newRecord, which was
        // still false at wave 4.
        NextWave();
        NextWave();
        Assert.Equal(6, game.waveCur);
        Assert.Equal(6, PlayerPrefs.GetInt("FurthestWave", 0));
        Assert.Equal("6", Shown("Best"));
        Assert.True(RecordData.newRecord);
    }

    [Fact]
    public void EachTutorialStepWaitsForItsOwnTrigger()
    {
        Play.Load("Tutorial");
        Engine.Frame();
        WaveTutorial tutorial = Play.Find<WaveTutorial>();
        Text box = tutorial.textBox;
        Assert.Equal(tutorial.scene1.text, box.text);
        Assert.False(tutorial.meleeCharge.activeSelf);
        // Unrelated events do not advance step 1, but a Fire1 press does. A 1.1 second press after
        // that reaches step 3.
        EventManager.Throw("playerChargeMelee");
        EventManager.Throw("enemyCleared");
        Engine.Run(0.1f);
        Assert.Equal(tutorial.scene1.text, box.text);

        Play.Press("Fire1");
        Engine.Frame();
        Assert.Equal(tutorial.scene2.text, box.text);
        Assert.True(tutorial.meleeCharge.activeSelf);
        Engine.Run(1);
        Play.Press("Fire1", 1.1f);
        Engine.Frame();
        Assert.Equal(tutorial.scene3.text, box.text);
        Assert.Equal(3, tutorial.eController.enemyValMin);

        TutorialScene[] steps = { tutorial.scene3, tutorial.scene4, tutorial.scene5, tutorial.scene6, tutorial.scene7, tutorial.scene8, tutorial.scene9 };
        TutorialScene[] next = { tutorial.scene4, tutorial.scene5, tutorial.scene6, tutorial.scene7, tutorial.scene8, tutorial.scene9, tutorial.scene10 };
        for (int i = 0; i < steps.Length; i++)
        {
            // tutorialCleared is saved once step 8 shows. At i = 5 this check follows step 7's
            // trigger, which moved the box to step 8.
            Assert.Equal(i >= 5 ? 1 : 0, PlayerPrefs.GetInt("tutorialCleared", 0));
            EventManager.Throw(steps[i].trigger);
            Engine.Run(0.1f);
            Assert.Equal(next[i].text, box.text);
            if (steps[i].trigger == "playerDashed")
            {
                Assert.True(tutorial.dashCharge.activeSelf);
                Assert.False(tutorial.eController.gameObject.activeSelf);
            }
        }
        Assert.Equal(2, tutorial.eController.enemyCap);
        Assert.True(tutorial.eController.gameObject.activeSelf);
    }

    [Fact]
    public void TheResultsScreenShowsTheRunAndTheMenuResetsIt()
    {
        Play.Load("Empty");
        // With newRecord set, Results shows Highscore and hides Records. Loading Menu then zeroes
        // these counts and clears the flag.
        RecordData.waveCur = 4;
        RecordData.totalTens = 9;
        RecordData.overloadsSurvived = 2;
        RecordData.newRecord = true;
        Engine.Load("Results");
        Engine.Frame();
        Assert.Equal("4", Play.Named("WaveReached").GetComponent<Text>().text);
        Assert.Equal("5", Play.Named("FurthestWave").GetComponent<Text>().text);
        Assert.Equal("9", Play.Named("Tens").GetComponent<Text>().text);
        Assert.Equal("2", Play.Named("Overloads").GetComponent<Text>().text);
        Assert.True(Play.Named("Highscore"));
        Assert.False(Play.Named("Records"));

        Engine.Load("Menu");
        Assert.Equal(0, RecordData.waveCur + RecordData.totalTens + RecordData.overloadsSurvived);
        Assert.False(RecordData.newRecord);
        Engine.Load("Results");
        Engine.Frame();
        Assert.False(Play.Named("Highscore"));
    }

    [Fact]
    public void SavedScoresRideOnStillHarmlessCirclesAndAMissingFlagChangesAText()
    {
        Play.Load("Empty");
        // With seven saved clears and no tutorialCleared flag, a circle valued 7 appears at (0,
        // 10) within 2 seconds. The player standing on it for 0.1 seconds leaves it in place.
        PlayerPrefs.SetInt("TotalClears", 7);
        Engine.Load("Menu");
        Engine.Frame();
        Assert.Equal("Tutorial: start here!", Play.Named("TutorialText").GetComponent<TextMesh>().text);
        Engine.Run(2);
        Enemy_Behavior seven = Play.All<Enemy_Behavior>().Find(s => s.Value == 7);
        Assert.Equal("Circle", seven.tag);
        Assert.Equal("7", seven.GetComponentInChildren<TextMesh>().text);
        Assert.Equal(new Vector3(0, 10, 0), seven.transform.position);
        Assert.Contains(Play.All<Enemy_Behavior>(), s => s.Value == 5);
        Play.Named("Player").transform.position = seven.transform.position;
        Engine.Run(0.1f);
        Assert.True(seven);

        PlayerPrefs.SetInt("tutorialCleared", 1);
        Engine.Load("Menu");
        Engine.Frame();
        Assert.Equal("Tutorial", Play.Named("TutorialText").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void CheatsRefillHealthAndClearTheRunningWave()
    {
        // At 0.5 seconds the wave cheat leaves the wave at 1. After 1.1 seconds more, the heal
        // cheat refills the bar to 100, and the wave cheat reaches wave 2 and switches the
        // controller off.
        Game(0.5f);
        Play.Press("CHEATwave");
        Assert.Equal(1, game.waveCur);
        Engine.Run(1.1f);
        Bar_Modifier health = Play.Named("HealthBar").GetComponent<Bar_Modifier>();
        health.AlterBar(-50);
        Play.Press("CHEATheal");
        Assert.Equal(100, health.GetCur());
        Play.Press("CHEATwave");
        Assert.Equal(2, game.waveCur);
        Assert.False(controller.gameObject.activeSelf);
    }
}
