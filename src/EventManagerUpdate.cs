using UnityEngine;

public class EventManagerUpdate : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // This component drives EventManager aging; without one in the scene, events never expire.
        EventManager.Update();
    }

    void OnLevelWasLoaded(int level)
    {
        // Clears scene-bound events whenever a level finishes loading.
        EventManager.SceneChange();
    }

}
