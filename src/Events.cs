/*
 * Keeps one static counter per event type. xSend increments the counter for a type, and xCatch
 * reads it, resets it to zero and reports whether it was above zero. Counts therefore pile up
 * across any number of sends until the next catch, and each batch of sends is seen by one catch
 * only. noEvent and any value outside the listed types are ignored by xSend and make xCatch return
 * false.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Events
{
    public enum EventsTypes
    {
        /// <summary>
        /// Has no counter, so xCatch returns false for it and xSend does nothing.
        /// </summary>
        noEvent,
        enemyLaunched,
        enemyChargeLaunched,
        enemyCombined,
        enemyCleared,
        enemyUncleared,
        enemyOverloaded,
        enemyHitPlayer,
        tenCreated,
        playerCharged,
        playerDashed,
        playerChargeDashed,
        playerMelee,
        playerChargeMelee,
    }

    /// <summary>
    /// The ranges noted on these counters depend on callers, because xSend increments any counter
    /// without limit.
    /// </summary>
    private static int enemyLaunched = 0;   //0 or 1
    private static int enemyChargeLaunched = 0; //0 or 1
    private static int enemyCombined = 0;   //0 to infinity
    private static int enemyCleared = 0;    //0 to infinity
    private static int enemyUncleared = 0;  //should always be 0 or 1. This is for new cleared enemies
    private static int enemyOverloaded = 0; //0 to infinity
    private static int enemyHitPlayer = 0;  //0 to enemycount
    private static int tenCreated = 0;  //should always be 0 or 1 until reset
    private static int playerCharged = 0;   //0 or 1 until reset
    private static int playerDashed = 0;    //0 or 1 until reset
    private static int playerChargeDashed = 0;  //0 to infinity. Can change direction
    private static int playerMelee = 0; //0 or 1 until reset
    private static int playerChargeMelee = 0;   //0 to infinity. Can side-step another meleeswing



    public static bool xCatch(Events.EventsTypes toCatch)
    {
        // Holds the value read before the reset, so the result covers sends since the previous
        // catch; three xSend calls followed by xCatch give true, and a second xCatch gives false.
        int toReturn = 0;
        switch (toCatch)
        {
            case Events.EventsTypes.enemyLaunched:
                toReturn = enemyLaunched;
                enemyLaunched = 0; break;
            case Events.EventsTypes.enemyChargeLaunched:
                toReturn = enemyChargeLaunched;
                enemyChargeLaunched = 0; break;
            case Events.EventsTypes.enemyCombined:
                toReturn = enemyCombined;
                enemyCombined = 0; break;
            case Events.EventsTypes.enemyCleared:
                toReturn = enemyCleared;
                enemyCleared = 0; break;
            case Events.EventsTypes.enemyUncleared:
                toReturn = enemyUncleared;
                enemyUncleared = 0; break;
            case Events.EventsTypes.enemyOverloaded:
                toReturn = enemyOverloaded;
                enemyOverloaded = 0; break;
            case Events.EventsTypes.enemyHitPlayer:
                toReturn = enemyHitPlayer;
                enemyHitPlayer = 0; break;
            case Events.EventsTypes.tenCreated:
                toReturn = tenCreated;
                tenCreated = 0; break;
            case Events.EventsTypes.playerCharged:
                toReturn = playerCharged;
                playerCharged = 0; break;
            case Events.EventsTypes.playerDashed:
                toReturn = playerDashed;
                playerDashed = 0; break;
            case Events.EventsTypes.playerChargeDashed:
                toReturn = playerChargeDashed;
                playerChargeDashed = 0; break;
            case Events.EventsTypes.playerMelee:
                toReturn = playerMelee;
                playerMelee = 0; break;
            case Events.EventsTypes.playerChargeMelee:
                toReturn = playerChargeMelee;
                playerChargeMelee = 0; break;
            default:
                // Returns without touching any counter, for noEvent or an undefined cast value.
                return false;
        }
        // Only whether sends happened is reported; the count is discarded, so callers cannot tell
        // 1 from 5.
        if (toReturn > 0)
            return true;
        return false;
    }
    /// <summary>
    /// Each call adds one to the matching counter, and nothing is cleared until xCatch runs for
    /// that type.
    /// </summary>
    public static void xSend(Events.EventsTypes toSend)
    {
        switch (toSend)
        {
            case Events.EventsTypes.enemyLaunched:
                enemyLaunched++; break;
            case Events.EventsTypes.enemyChargeLaunched:
                enemyChargeLaunched++; break;
            case Events.EventsTypes.enemyCombined:
                enemyCombined++; break;
            case Events.EventsTypes.enemyCleared:
                enemyCleared++; break;
            case Events.EventsTypes.enemyUncleared:
                enemyUncleared++; break;
            case Events.EventsTypes.enemyOverloaded:
                enemyOverloaded++; break;
            case Events.EventsTypes.enemyHitPlayer:
                enemyHitPlayer++; break;
            case Events.EventsTypes.tenCreated:
                tenCreated++; break;
            case Events.EventsTypes.playerCharged:
                playerCharged++; break;
            case Events.EventsTypes.playerDashed:
                playerDashed++; break;
            case Events.EventsTypes.playerChargeDashed:
                playerChargeDashed++; break;
            case Events.EventsTypes.playerMelee:
                playerMelee++; break;
            case Events.EventsTypes.playerChargeMelee:
                playerChargeMelee++; break;
            // noEvent and unlisted values are dropped without effect.
            default: break;
        }
    }
}
