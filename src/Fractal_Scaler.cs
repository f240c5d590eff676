/*
 * Stretches toScale along x for a while, then restores its starting scale and position once the
 * timer passed to Scale runs out.
 */
using UnityEngine;

public class Fractal_Scaler : MonoBehaviour
{
	public GameObject toScale;
	private Vector3 startScale;
	private Vector3 startPos;
	private float timeToReset;

	// Start is called before the first frame update
	private void Start()
    {
        startScale = toScale.transform.localScale;
        startPos = toScale.transform.localPosition;
    }

    // Update is called once per frame
    private void Update()
    {
	    if (timeToReset > 0)
	    {
		    timeToReset -= Time.deltaTime;
		    if (timeToReset <= 0)
		    {
			    toScale.transform.localScale = startScale;
			    toScale.transform.localPosition = startPos;
		    }
	    }
    }

    public void Scale(float Size, float Time)
    {
	    // Scaling starts from startScale, so calls never compound. Each call restarts the timer,
	    // which lets Perform_Action's 0.05 s calls on every frame hold the shape while charging.
	    Vector3 newScale = startScale;
	    newScale.x *= Size;
	    toScale.transform.localScale = newScale;
	    timeToReset = Time;
    }
}
