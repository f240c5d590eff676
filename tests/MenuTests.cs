/*
 * Drives the pause menu, confirmation menu, portals, fades and saved-data wipers. Tests press
 * inputs, invoke button scripts and advance frames, then check the time scale, which menu objects
 * exist and the active scene's name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Calls a public parameterless Push on every MonoBehaviour of the named object by reflection.
    /// Every script there must declare one, or GetMethod returns null and the call throws.
    /// </summary>
    static void Click(string name)
    {
        foreach (MonoBehaviour script in Play.Named(name).GetComponents<MonoBehaviour>())
            script.GetType().GetMethod("Push").Invoke(script, null);
    }

    static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    [Fact]
    public void PauseFreezesTimeShowsTheMenuAndHushesTheMusicUntilResumed()
    {
        Play.Load("Game");
        Engine.Frame();
        AudioSource music = Play.Named("Music").GetComponent<AudioSource>();
        // Time is frozen and the menu exists as soon as the press ends; the music drops to 0.2 a
        // frame later.
        Play.Press("Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Named("PauseMenu"));
        Engine.Frame();
        Assert.Equal(0.2f, music.volume);
        // Resume restores the time scale, removes the menu and plays the "push" sound; the music
        // is back at full volume on the next frame.
        Click("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Named("PauseMenu"));
        Assert.Equal("push", UI_Sounds.source.clip.name);
        Assert.True(UI_Sounds.source.isPlaying);
        Engine.Frame();
        Assert.Equal(1, music.volume);
    }

    [Fact]
    public void StopPauseOnActiveBlocksPausing()
    {
        Play.Load("Game");
        Engine.Frame();
        // With the player's game-over object showing, pressing Pause leaves time running and opens
        // no menu.
        Play.Named("Player").GetComponent<Player_Controller>().gameOver.SetActive(true);
        Play.Press("Pause");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Named("PauseMenu"));
    }

    [Fact]
    public void AConfirmedChoiceLoadsItsSceneAndNoBacksOut()
    {
        Play.Load("Game");
        Engine.Frame();
        Play.Press("Pause");
        // Leave swaps the pause menu for Confirm, and No swaps them back. Yes sets the time scale
        // back to 1, and Menu loads on the next frame.
        Click("Leave");
        Assert.False(Play.Named("PauseMenu"));
        Assert.True(Play.Named("Confirm"));
        Click("No");
        Assert.True(Play.Named("PauseMenu"));
        Assert.False(Play.Named("Confirm"));
        Click("Leave");
        Click("Yes");
        Assert.Equal(1, Time.timeScale);
        Engine.Frame();
        Assert.Equal("Menu", Scene());
    }

    [Fact]
    public void NoneStaysAndRestartReloadsTheScene()
    {
        Play.Load("Game");
        Engine.Frame();
        GameObject player = Play.Named("Player");
        Play.Press("Pause");
        Click("Leave");
        ConfirmationMenu confirmation = Play.Named("Confirm").GetComponent<ConfirmationMenu>();
        // "None" keeps the scene and leaves time frozen; "Restart" reloads Game, destroying the
        // old player and making a new one.
        confirmation.Scene = "None";
        Click("Yes");
        Engine.Frame();
        Assert.True(player);
        Assert.Equal(0, Time.timeScale);
        confirmation.Scene = "Restart";
        Click("Yes");
        Engine.Frame();
        Assert.Equal("Game", Scene());
        Assert.False(player);
        Assert.True(Play.Named("Player"));
    }

    [Fact]
    public void TouchingAPortalHandsItsSceneToTheFadeThatClearsThePlayerAndLoads()
    {
        Play.Load("Menu");
        Engine.Frame();
        GameObject player = Play.Named("Player");
        // Within 0.1 s of reaching GamePortal the player is destroyed and the fade holds "Game"
        // while Menu is still active; the load happens within the next second.
        player.transform.position = Play.Named("GamePortal").transform.position;
        Engine.Run(0.1f);
        Assert.False(player);
        Assert.Equal("Game", Play.Named("Fade").GetComponent<FogOut>().Scene);
        Assert.Equal("Menu", Scene());
        Engine.Run(1);
        Assert.Equal("Game", Scene());
    }

    /// <summary>
    /// Arranges a player and a portal, both at the origin with the default radius, so they touch on
    /// the first frame.
    /// </summary>
    static Scene_onCollide Portal(string scene)
    {
        Scene_onCollide portal = null;
        Play.Arrange(() =>
        {
            GameObject player = new GameObject("Player");
            player.tag = "Player";
            player.AddComponent<Collider2D>();
            portal = new GameObject("Portal").AddComponent<Scene_onCollide>();
            portal.gameObject.AddComponent<Collider2D>();
            portal.Scene = scene;
        });
        return portal;
    }

    [Fact]
    public void APortalWithoutAFadeLoadsQuitsOrStays()
    {
        // Without a fade the portal acts on the first frame. The test expects each Portal call's
        // reset to clear the earlier quit request, and a portal set to "None" to leave the
        // arranged scene, whose name is empty.
        Portal("Results");
        Engine.Frame();
        Assert.Equal("Results", Scene());
        Portal("Quit");
        Engine.Frame();
        Assert.True(Application.quitRequested);
        Portal("None");
        Engine.Frame();
        Assert.False(Application.quitRequested);
        Assert.Equal("", Scene());
    }

    [Fact]
    public void AFadeToQuitQuitsAndAFadeToNoneKeepsPulsing()
    {
        FogOut fade = null;
        Play.Arrange(() =>
        {
            fade = new GameObject("Fade").AddComponent<FogOut>();
            fade.gameObject.AddComponent<UnityEngine.UI.Image>().color = new Color(0, 0, 0, 0);
            fade.alphaMax = 1;
            fade.inSpeed = 2;
            fade.outSpeed = 2;
            fade.Scene = "None";
        });
        // Set to "None", the fade stays in the scene and is still below full alpha after 0.6 s;
        // switched to "Quit", it requests quit within a second.
        Engine.Run(0.6f);
        Assert.Equal("", Scene());
        Assert.True(fade.GetComponent<UnityEngine.UI.Image>().color.a < 1);
        fade.Scene = "Quit";
        Engine.Run(1);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void SavedDataIsWipedAlwaysOrOnlyInTheEditor()
    {
        GameObject wiper = null;
        Play.Arrange(() =>
        {
            // Outside the editor, DeletePrefsInEditor leaves the saved 3 and removes its own
            // object after a frame.
            PlayerPrefs.SetInt("TotalClears", 3);
            wiper = new GameObject("Wipe");
            wiper.AddComponent<DeletePrefsInEditor>();
        });
        Engine.Frame();
        Assert.Equal(3, PlayerPrefs.GetInt("TotalClears", 0));
        Assert.False(wiper);

        // Engine.Build runs without Play's reset. The editor flag is set before the wiper is
        // added, and the value is already 0 right after the build.
        Engine.Build(() =>
        {
            Application.isEditor = true;
            new GameObject("Wipe").AddComponent<DeletePrefsInEditor>();
        });
        Assert.Equal(0, PlayerPrefs.GetInt("TotalClears", 0));

        Engine.Build(() =>
        {
            // DeletePrefsAlways wipes the value outside the editor too and then removes its own
            // object.
            Application.isEditor = false;
            PlayerPrefs.SetInt("TotalClears", 3);
            wiper = new GameObject("Wipe");
            wiper.AddComponent<DeletePrefsAlways>();
        });
        Engine.Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("TotalClears", 0));
        Assert.False(wiper);
    }
}
