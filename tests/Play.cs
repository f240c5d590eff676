/*
 * Gives tests a common starting state and small helpers. Load and Arrange both call Fresh, then
 * build either a named game scene through Scenes.Build or whatever the test's callback creates.
 * Find, All and Named search Engine.SceneObjects in its order; Press and Aim feed input; Shape
 * copies an enemy from the spawner's prefab.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The scripts keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from the engine's first state, in a scene the example builds or in a small
/// arrangement of the project's classes.
/// </summary>
static class Play
{
    /// <summary>
    /// Resets the engine first, then the state the scripts hold: the mouse at mid-screen, a fixed
    /// random seed so draws repeat from run to run, no events, no shake, pausing allowed and zeroed
    /// record counters.
    /// </summary>
    static void Fresh()
    {
        Engine.Reset();
        Input.mousePosition = new Vector3(Camera.screenWidth / 2, Camera.screenHeight / 2, 0);
        Random.InitState(7);
        EventManager.SceneChange();
        ScreenShake.SetShake(0, true);
        Pause.canPause = true;
        RecordData.waveCur = 0;
        RecordData.totalTens = 0;
        RecordData.overloadsSurvived = 0;
        RecordData.newRecord = false;
    }

    public static void Load(string scene)
    {
        Fresh();
        // The builder stays set, so later Engine.Load calls in the same test also build real
        // scenes.
        Engine.sceneBuilder = Scenes.Build;
        Engine.Load(scene);
    }

    public static void Arrange(System.Action build)
    {
        Fresh();
        // With no builder, a test that loads another scene afterwards must set sceneBuilder
        // itself, as EventTests does.
        Engine.sceneBuilder = null;
        Engine.Build(build);
    }

    /// <summary>
    /// Returns the component from the first object in scene order that has one, or default(T), null
    /// for class types, when none does.
    /// </summary>
    public static T Find<T>()
    {
        foreach (GameObject go in Engine.SceneObjects())
            if (go.GetComponent<T>() != null)
                return go.GetComponent<T>();
        return default(T);
    }

    public static List<T> All<T>()
    {
        List<T> found = new List<T>();
        foreach (GameObject go in Engine.SceneObjects())
            found.AddRange(go.GetComponents<T>());
        return found;
    }

    public static GameObject Named(string name)
    {
        // List.Find gives the first object with that name, or null when there is none.
        return Engine.SceneObjects().Find(go => go.name == name);
    }

    /// <summary>
    /// Holds the button for the given engine time, releases it, and runs one more frame so scripts
    /// see the release.
    /// </summary>
    public static void Press(string button, float seconds = 0.02f)
    {
        Input.SetButton(button, true);
        Engine.Run(seconds);
        Input.SetButton(button, false);
        Engine.Frame();
    }

    public static void Aim(float x, float y)
    {
        // Needs a main camera, which turns the world point into the screen position given to the
        // mouse.
        Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
    }

    /// <summary>
    /// A still shape copied from the spawners' prefab as Enemy_Spawner sets it up.
    /// </summary>
    public static Enemy_Behavior Shape(Enemy_Behavior.enemyShape kind, int value, float x, float y)
    {
        // Both lookups expect the game scene; without an Enemy_Controller or Enemy_Spawner, Find
        // returns null and the next access throws.
        Enemy_Controller controller = Find<Enemy_Controller>();
        GameObject prefab = Find<Enemy_Spawner>().EnemyPrefab;
        Enemy_Behavior behavior = prefab.GetComponent<Enemy_Behavior>();
        // The fields are written on the prefab itself, so the copy carries them and the prefab
        // keeps them for later copies. A speed and multiplier of 0 keep the shape in place.
        behavior.myShape = kind;
        behavior.Value = value;
        behavior.Speed = 0;
        behavior.speedMultiplier = 0;
        behavior.damage = controller.enemyDamage;
        behavior.negMultiplier = controller.enemyNegMultiplier;
        behavior.deathValue = controller.deathValue;
        behavior.controller = controller;
        prefab.transform.position = new Vector3(x, y, 0);
        return ((GameObject)Object.Instantiate(prefab)).GetComponent<Enemy_Behavior>();
    }
}
