/*
 * Checks how long the game's named events live: plain ones from Throw, hard ones from HardThrow,
 * god ones from GodThrow, and the counter events of the separate Events type. Tests advance frames
 * or load scenes, then query with Pass, Catch and HardCatch; the results show which queries use an
 * event up and which only look at it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EventTests
{
    /// <summary>
    /// Arranges a scene holding only an EventManagerUpdate, which most tests need so the manager
    /// runs its per-frame work.
    /// </summary>
    static void Events()
    {
        Play.Arrange(() => new GameObject("Events").AddComponent<EventManagerUpdate>());
    }

    [Fact]
    public void AThrownEventLastsItsFrameWhileHardAndGodEventsStay()
    {
        Events();
        EventManager.Throw("plain");
        EventManager.HardThrow("hard");
        EventManager.GodThrow("god");
        // A plain event is seen on the frame after it is thrown and is gone one frame later.
        Engine.Frame();
        Assert.True(EventManager.Pass("plain"));
        Engine.Frame();
        Assert.False(EventManager.Pass("plain"));
        Engine.Run(1);
        Assert.True(EventManager.Pass("hard"));
        Assert.True(EventManager.Pass("god"));

        // The builder puts a new manager into the next scene. Loading it clears the hard event but
        // keeps the god event, which stays through Pass until HardCatch removes it.
        Engine.sceneBuilder = scene => new GameObject("Events").AddComponent<EventManagerUpdate>();
        Engine.Load("Next");
        Assert.False(EventManager.Pass("hard"));
        Assert.True(EventManager.Pass("god"));
        Assert.True(EventManager.HardCatch("god"));
        Assert.False(EventManager.Pass("god"));
    }

    [Fact]
    public void APlainEventIsOnlySeenWithinItsFrameTime()
    {
        // With no manager in the scene, a plain event is still expected to expire after its frame.
        Play.Arrange(() => { });
        EventManager.Throw("late");
        Engine.Frame();
        Assert.True(EventManager.Pass("late"));
        Engine.Frame();
        Assert.False(EventManager.Pass("late"));

        // With time frozen at scale 0, a plain event is still caught after one frame.
        Time.timeScale = 0;
        EventManager.Throw("paused");
        Engine.Frame();
        Assert.True(EventManager.Catch("paused"));
    }

    [Fact]
    public void EachCatchStepsAHardEventDownAndTheThirdRemovesIt()
    {
        Events();
        EventManager.HardThrow("hard");
        // A hard event answers three Catch calls, and the fourth finds nothing.
        Assert.True(EventManager.Catch("hard"));
        Assert.True(EventManager.Catch("hard"));
        Assert.True(EventManager.Catch("hard"));
        Assert.False(EventManager.Catch("hard"));

        // After a single Catch, two frames are enough for "aged" to be gone.
        EventManager.HardThrow("aged");
        EventManager.Catch("aged");
        Engine.Frame();
        Engine.Frame();
        Assert.False(EventManager.Pass("aged"));
    }

    [Fact]
    public void CounterEventsCountUntilCaughtOnce()
    {
        // global:: is needed because this class's Events() helper hides the Events type's name.
        Assert.False(global::Events.xCatch(global::Events.EventsTypes.enemyCombined));
        global::Events.xSend(global::Events.EventsTypes.enemyCombined);
        global::Events.xSend(global::Events.EventsTypes.enemyCombined);
        // Two sends are taken by one xCatch, after which nothing is left. noEvent is never caught,
        // even after it is sent.
        Assert.True(global::Events.xCatch(global::Events.EventsTypes.enemyCombined));
        Assert.False(global::Events.xCatch(global::Events.EventsTypes.enemyCombined));
        global::Events.xSend(global::Events.EventsTypes.noEvent);
        Assert.False(global::Events.xCatch(global::Events.EventsTypes.noEvent));
        Assert.False(global::Events.xCatch(global::Events.EventsTypes.playerDashed));
    }

    [Fact]
    public void TheHighestRewardShowsFadesInHoldsAndFadesOut()
    {
        Play.Load("Game");
        Engine.Frame();
        RewardText reward = Play.Find<RewardText>();
        // Both rewards arrive in the same frame, and only "CLEARED" shows, on both text layers. It
        // starts faint and is fully opaque green after 0.3 s.
        EventManager.Throw("enemyCombined");
        EventManager.Throw("enemyCleared");
        Engine.Frame();
        Assert.Equal("CLEARED", reward.textFront.text);
        Assert.Equal("CLEARED", reward.textBack.text);
        Assert.True(reward.GetComponent<AudioSource>().isPlaying);
        Assert.True(reward.textFront.color.a < 0.5f);
        Engine.Run(0.3f);
        Assert.Equal(1, reward.textFront.color.a);
        Assert.Equal(new Color(0, 1, 0, 1), reward.textFront.color);

        // A later lower reward does not replace "CLEARED", but "newRecord" does. After 1.6 s the
        // text is empty and the back layer is transparent.
        EventManager.Throw("enemyCombined");
        Engine.Frame();
        Assert.Equal("CLEARED", reward.textFront.text);
        EventManager.Throw("newRecord");
        Engine.Frame();
        Assert.Equal("NEW RECORD", reward.textFront.text);
        Engine.Run(1.6f);
        Assert.Equal("", reward.textFront.text);
        Assert.Equal(0, reward.textBack.color.a);
    }
}
