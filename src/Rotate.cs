using UnityEngine;

public class Rotate : MonoBehaviour {
	
	public float speed;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Spins about the screen axis at speed degrees per second, independent of frame rate.
		transform.Rotate(Vector3.forward * Time.deltaTime * speed);	
	}
}
