/*
 * Makes a UI Image's alpha bounce between alphaMin and alphaMax, rising at inSpeed and falling at
 * outSpeed per second. Start clamps the initial alpha into that range and picks the starting
 * direction. Update writes the color back each frame and calls switchFade at each limit;
 * subclasses may override switchFade and subStart.
 */
using UnityEngine;

public class FadePulse : MonoBehaviour {
    public float alphaMin;
    public float alphaMax = 0.5f;
    public float inSpeed;
    public float outSpeed;
    private Color myColor;
    private bool fadeIn = true;
    
	// Use this for initialization
	void Start () {
        myColor = gameObject.GetComponent<UnityEngine.UI.Image>().color;
        // Alpha above the max starts by fading out, while alpha inside the range keeps the default
        // fade-in.
        if (myColor.a > alphaMax)
        {
            myColor.a = alphaMax;
            fadeIn = false;
        }
        else if (myColor.a < alphaMin)
        {
            myColor.a = alphaMin;
            fadeIn = true;
        }

        subStart();
	}
	
    //used for a quick work around. Don't use
    public virtual void subStart()
    {

    }

	// Update is called once per frame
	void Update () {
        if (fadeIn)
        {
            myColor.a += inSpeed * Time.deltaTime;
            // An overshoot is clamped to the limit before the switch, so alpha stays within the
            // range.
            if (myColor.a >= alphaMax)
            {
                myColor.a = alphaMax;
                switchFade();
            }
            gameObject.GetComponent<UnityEngine.UI.Image>().color = myColor;
        }
        else
        {
            myColor.a -= outSpeed * Time.deltaTime;
            if (myColor.a <= alphaMin)
            {
                myColor.a = alphaMin;
                switchFade();
            }
            gameObject.GetComponent<UnityEngine.UI.Image>().color = myColor;
        }
	}

    public virtual void switchFade()
    {
        fadeIn = !fadeIn;
    }
}
