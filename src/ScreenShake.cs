using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shakes the camera it sits on: timed shakes that add up while they overlap, plus a lasting shake
/// that stays until it is taken back.
/// </summary>
public class ScreenShake : MonoBehaviour
{
	//how far the camera moves for each unit of shake
	public float shakeScale = 0.01f;
	//how long a shake given without a time lasts
	public static float defaultTime = 0.3f;

	private static float lastingShake;
	private static List<float> shakeForces = new List<float>();
	private static List<float> shakeTimes = new List<float>();

	//where the camera would be without the shake, and where the shake last put it
	private Vector3 restPos;
	private Vector3 shakenPos;

	// Use this for initialization
	void Start () {
		// A new camera starts still, so a shake left from another scene is not carried over.
		SetShake(0, true);
		restPos = transform.position;
		shakenPos = restPos;
	}

	// Update is called once per frame
	void Update () {
		float total = lastingShake;
		// Each timed shake counts down on its own and ends at its own time.
		for (int i = shakeTimes.Count - 1; i >= 0; i--)
		{
			shakeTimes[i] -= Time.deltaTime;
			if (shakeTimes[i] <= 0)
			{
				shakeTimes.RemoveAt(i);
				shakeForces.RemoveAt(i);
			}
			else total += shakeForces[i];
		}
		// Anything else that moved the camera since the last shake sets the new resting place.
		if (transform.position != shakenPos)
			restPos = transform.position;
		Vector3 offset = Vector3.zero;
		if (total != 0)
			offset = Random.insideUnitCircle * total * shakeScale;
		shakenPos = restPos + offset;
		transform.position = shakenPos;
	}

	/// <summary>
	/// A shake of force for time seconds, on top of any others.
	/// </summary>
	public static void AddShake(float force, float time)
	{
		shakeForces.Add(force);
		shakeTimes.Add(time);
	}

	public static void AddShake(float force)
	{
		AddShake(force, defaultTime);
	}

	/// <summary>
	/// Adds to the lasting shake; the same amount taken off ends it.
	/// </summary>
	public static void permaShake(float force)
	{
		lastingShake += force;
	}

	/// <summary>
	/// Sets the lasting shake; clear also ends every timed shake.
	/// </summary>
	public static void SetShake(float force, bool clear)
	{
		lastingShake = force;
		if (clear)
		{
			shakeForces.Clear();
			shakeTimes.Clear();
		}
	}
}
