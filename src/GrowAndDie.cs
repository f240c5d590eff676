/*
 * Grows an object uniformly by growthSize over lifeTime seconds and fades its SpriteRenderer or
 * TextMesh alpha to zero over the last part of that time. At the end it destroys the object, or,
 * when die is false, restores scale and alpha, resets the timer and deactivates the object for
 * reuse.
 */
using UnityEngine;

public class GrowAndDie : MonoBehaviour {
    
    public bool die = true;
    public float growthSize;
    public float startFadePercent;
    public float lifeTime;
    private float curTime;
    private Vector3 startScale;
    private float startAlpha;

	// Use this for initialization
	void Start () {
        // curTime counts down from lifeTime, so ratio = 1 - curTime / lifeTime runs from 0 to 1.
        curTime = lifeTime;
        startScale = transform.localScale;
        if (GetComponent<SpriteRenderer>())
            startAlpha = GetComponent<SpriteRenderer>().color.a;
        else if (GetComponent<TextMesh>())
            startAlpha = GetComponent<TextMesh>().color.a;
        
    }
	
	// Update is called once per frame
	void Update () {
        curTime -= Time.deltaTime;
        if (curTime <= 0)
        {
            if (die)
                Destroy(gameObject);
            else
            {
                curTime = lifeTime;
                if (GetComponent<SpriteRenderer>())
                {
                    Color tempC = GetComponent<SpriteRenderer>().color;
                    tempC.a = startAlpha;
                    GetComponent<SpriteRenderer>().color = tempC;
                }
                else if (GetComponent<TextMesh>())
                {
                    Color tempC = GetComponent<TextMesh>().color;
                    tempC.a = startAlpha;
                    GetComponent<TextMesh>().color = tempC;
                }
                transform.localScale = startScale;
                gameObject.SetActive(false);
            }
        }
        // After a reuse reset this runs with ratio 0, which leaves the scale at startScale.
        float ratio = 1 - (curTime / lifeTime);
        // With growthSize 2, a ratio of 0.5 adds 1 to each axis of startScale.
        transform.localScale = startScale + (growthSize * ratio * Vector3.one);
        if (ratio >= startFadePercent)
        {
            // If neither renderer is present, the computed color is discarded.
            Color tempColor = Color.black;
            if (GetComponent<SpriteRenderer>())
                tempColor = GetComponent<SpriteRenderer>().color;
            else if (GetComponent<TextMesh>())
                tempColor = GetComponent<TextMesh>().color;
            // Maps the fade span to 0..1; with startFadePercent 0.6, a ratio of 0.8 gives 0.5, so
            // alpha is half of startAlpha.
            float tempPercent = (ratio - startFadePercent) / (1 - startFadePercent);
            float newA = startAlpha * (1 - tempPercent);
            tempColor.a = newA;
            if (GetComponent<SpriteRenderer>())
                GetComponent<SpriteRenderer>().color = tempColor;
            else if (GetComponent<TextMesh>())
                GetComponent<TextMesh>().color = tempColor;
        }
	}
}
