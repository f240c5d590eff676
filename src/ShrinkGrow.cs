/*
 * Pulses the object's x and y scale around their starting values, one rate step per physics tick.
 */
using UnityEngine;

public class ShrinkGrow : MonoBehaviour {

	public float rate = 0.0005f;
	public float offset = 0.01f;
	
	private Vector3 startScale;
	private bool toGrow;
	
	// Use this for initialization
	void Start () {
		startScale = transform.localScale;
	}
	
	void FixedUpdate () {
		Vector3 curScale = transform.localScale;
		// Direction flips only outside startScale.x ± offset. For example, start 1 and offset 0.01
		// make the object shrink below 0.99, then grow past 1.01. Z never changes.
		if (transform.localScale.x < startScale.x - offset)
			toGrow = true;
		else if (transform.localScale.x > startScale.x + offset)
			toGrow = false;
			
		if (toGrow == true){
			curScale.x += rate;
			curScale.y += rate;
		}
		else{
			curScale.x -= rate;
			curScale.y -= rate;
		}
		
		transform.localScale = curScale;
	}
}
