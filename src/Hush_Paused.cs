using UnityEngine;

/// <summary>
/// Lowers this audio source to the quiet volume whenever time is frozen, and restores it every
/// frame otherwise.
/// </summary>
public class Hush_Paused : MonoBehaviour
{
    public float quiet = .2f;
    public float normal = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//if the game is paused
		if(Time.timeScale == 0){
			//make this audio source quiet
			GetComponent<AudioSource>().volume = quiet;
		}
		//if the game is not paused
		else{
			//make this audio source loud
			GetComponent<AudioSource>().volume = normal;
		}
	}
}
