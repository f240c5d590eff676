/*
 * Holds named events in one static list that other code throws, polls and consumes. Throw adds a
 * short-lived event, HardThrow adds one that stays until caught, and GodThrow adds one that also
 * survives scene changes. Update must run once per frame to age events, and SceneChange must run
 * on scene load. Searches share strToCompare and lastFound, so each search must be used right
 * away.
 */
using System.Collections.Generic;
using UnityEngine;

public static class EventManager
{
    public static void Update()
    {
        // A born event becomes dated on the first call and is removed on the second; immortal
        // events are kept.
        allEvents.RemoveAll(age);
    }

    public static void SceneChange()
    {
        allEvents.RemoveAll(sceneDie);
    }

    //events that die at the end of the turn
    public static void Throw(string toThrow)
    {
        allEvents.Add(new myEvent(toThrow, false, true));
    }
    public static void HardThrow(string toThrow)
    {
        allEvents.Add(new myEvent(toThrow, true, true));
    }
    //events won't be cleared on scene load
    public static void GodThrow(string toThrow)
    {
        allEvents.Add(new myEvent(toThrow, true, false));
    }
    public static bool Pass(string toPass)
    {
        strToCompare = toPass;
        if ( allEvents.Exists(searchName) )
            return true;
        return false;
    }

    public static bool HardCatch(string toCatch)
    {
        strToCompare = toCatch;
        if (allEvents.Exists(searchName))
        {
            allEvents.Remove(lastFound);
            return true;
        }
        return false;
    }

    public static bool Catch(string toCatch)
    {
        strToCompare = toCatch;
        if (allEvents.Exists(searchName))
        {
            // An immortal event becomes born and ages out over the next two Update calls; a born
            // one becomes dated, and a dated one is removed.
            if (lastFound.state == myEventStates.immortal)
            {
                lastFound.state = myEventStates.born;
            }
            else if (lastFound.state == myEventStates.born)
                lastFound.state = myEventStates.dated;
            else allEvents.Remove(lastFound);
            return true;
        }
        return false;
    }


    private static bool searchName(myEvent other)
    {
        if (strToCompare == other.name)
        {
            //Catch currently has a time window
            if (Time.realtimeSinceStartup > other.birthTime + Time.unscaledDeltaTime && other.state != myEventStates.immortal)
                return false;
            lastFound = other;
            return true;
        }
        return false;
    }

    private static bool age(EventManager.myEvent other)
    {
        if (other.state == myEventStates.born)
        {
            other.state = myEventStates.dated;
            return false;
        }
        else if (other.state == myEventStates.dated)
            return true;
        return false;
    }
    //only remove sceneDeleting events
    private static bool sceneDie(EventManager.myEvent other)
    {
        return other.clearOnScene;
    }


    private enum myEventStates {born, dated, immortal}
    private class myEvent
    {
        public myEvent(string name_, bool immortal = false, bool clearOnScene_ = true)
        {
            name = name_;
            if (immortal)
            {
                // The near-maximum birthTime keeps it matchable even after Catch makes it mortal.
                birthTime = float.MaxValue - Time.realtimeSinceStartup;
                state = myEventStates.immortal;
            }
            else birthTime = Time.realtimeSinceStartup;
            clearOnScene = clearOnScene_;
        }
        public string name;
        public myEventStates state;
        public float birthTime;
        public bool clearOnScene;
    }

    private static List<myEvent> allEvents = new List<myEvent>();

    //eases access to the last found event after a search
    private static string strToCompare;
    private static myEvent lastFound;
}
