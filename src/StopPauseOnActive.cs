using UnityEngine;

public class StopPauseOnActive : MonoBehaviour {
	
	/// <summary>
	/// Runs in Awake so pausing is disabled before any Start or Update in the scene.
	/// </summary>
	void Awake () {
		Pause.canPause = false;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
