/*
 * Deactivates its GameObject once vanishTime_seconds, counted down by frame time, reaches zero.
 */
using UnityEngine;

public class VanishOverTime : MonoBehaviour {

	public	float	vanishTime_seconds = 2.0f;
	

	// Use this for initialization
	void Start()
	{
	
	}
	

	void Update()
	{
		vanishTime_seconds -= Time.deltaTime;

		if (vanishTime_seconds <= 0.0f)
		{
			gameObject.SetActive(false);
		}
	}
}
