/*
 * Drives the tutorial as a numbered sequence of steps held in curWave. Each frame the current step
 * asks EventManager.Pass about its scene's trigger. When that returns true, it calls Pass on the
 * next scene's trigger, shows that scene's text, and may change Enemy_Controller settings or
 * enable a charge object. NextWave then plays a sound, flashes the text backing, and spins and
 * enlarges the stars for blinkTime before advancing curWave.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaveTutorial : WaveParent
{
	public AudioClip a_clear;
	public GameObject meleeCharge;
	public GameObject dashCharge;
	public Rotate StarL;
	public Rotate StarR;
	private float starLStartRotate;
	private float starRStartRotate;
	public float starRotateAlter = 8f;
	private Vector2 starStartScale;
	public float starScaleAlter = 2f;
	public Text textBox;
	public Image textBack;
	private Color oldColor;
	public float blinkTime = 0.1f;
	private float blinkingTimer;
	private bool isBlinking;
    public TutorialScene scene1;
    public TutorialScene scene2;
    public TutorialScene scene3;
    public TutorialScene scene4;
    public TutorialScene scene5;
    public TutorialScene scene6;
    public TutorialScene scene7;
    public TutorialScene scene8;
    public TutorialScene scene9;
    public TutorialScene scene10;

	// Start is called before the first frame update
	private void Start()
    {
	    // Step 1 setup: one enemy at a time, its value fixed at 2, and no spawn delay.
	    oldColor = textBack.color;
        EventManager.Pass(scene1.trigger);
        SetText(scene1.text);
	    curWave = 1;
	    eController.enemyCap = 1;
	    eController.enemyValMin = 2;
	    eController.enemyValMax = 2;
	    eController.spawnRate_seconds = 0;
		eController.gameObject.SetActive(true);
	    starLStartRotate = StarL.speed;
	    starRStartRotate = StarR.speed;
	    starStartScale = StarL.transform.localScale;
	}

    // Update is called once per frame
    private void Update()
    {
	    blinkingTimer -= Time.deltaTime;
	    // Ends the flash started in NextWave by restoring the backing colour and the stars' speed
	    // and scale.
	    if (blinkingTimer <= 0 && isBlinking)
	    {
		    isBlinking = false;
		    textBack.color = oldColor;
		    StarL.speed = starLStartRotate;
		    StarR.speed = starRStartRotate;
		    StarL.transform.localScale = starStartScale;
		    StarR.transform.localScale = starStartScale;
	    }
        switch (curWave)
		{
			case 1:
                if (EventManager.Pass(scene1.trigger))
                {
                    EventManager.Pass(scene2.trigger);
                    meleeCharge.SetActive(true);
                    SetText(scene2.text);
					NextWave();
				}
				break;
			case 2:
                if (EventManager.Pass(scene2.trigger))
                {
                    EventManager.Pass(scene3.trigger);
                    SetText(scene3.text);
					NextWave();
					// Setting the minimum and maximum equal fixes each enemy's value, here at 3
					// and in the next step at 5.
					eController.enemyValMin = 3;
					eController.enemyValMax = 3;
					eController.canSpawn = true;
				}
				break;
			case 3:
				if (EventManager.Pass(scene3.trigger))
				{
					EventManager.Pass(scene4.trigger);
					SetText(scene4.text);
					NextWave();
					eController.enemyValMin = 5;
					eController.enemyValMax = 5;
					eController.canSpawn = true;
				}
				break;
			case 4:
				if (EventManager.Pass(scene4.trigger))
				{
					EventManager.Pass(scene5.trigger);
					SetText(scene5.text);
					NextWave();
					eController.enemyDamage = 5;
					eController.enemyCap = 0;
					eController.canSpawn = true;
				}
				break;
			case 5:
				if (EventManager.Pass(scene5.trigger))
				{
					EventManager.Pass(scene6.trigger);
					SetText(scene6.text);
					NextWave();
				}
				break;
			case 6:
				if (EventManager.Pass(scene6.trigger))
				{
					EventManager.Pass(scene7.trigger);
					dashCharge.SetActive(true);
					SetText(scene7.text);
					NextWave();
					// Step 6 stops enemy spawning by disabling the controller until step 7 enables
					// it again.
					eController.gameObject.SetActive(false);
				}
				break;
			case 7:
				if (EventManager.Pass(scene7.trigger))
				{
					// Reaching step 7's trigger records the tutorial as cleared in PlayerPrefs.
					PlayerPrefs.SetInt("tutorialCleared", 1);
					eController.gameObject.SetActive(true);
                    EventManager.Pass(scene8.trigger);
                    SetText(scene8.text);
					NextWave();
                    eController.spawnRate_seconds = 2;
					eController.enemyCap = 2;
					eController.canSpawn = true;
				}
				break;
			case 8:
                if (EventManager.Pass(scene8.trigger))
				{
                    EventManager.Pass(scene9.trigger);
                    SetText(scene9.text);
					NextWave();
				}
				break;
			case 9:
                if (EventManager.Pass(scene9.trigger))
				{
                    // Step 9 does not call NextWave, so curWave stays 9 and later frames keep
                    // checking scene9's trigger.
                    EventManager.Pass(scene10.trigger);
                    SetText(scene10.text);
				}
				break;
			default:
				break;
		}
    }

    private void SetText(string newText)
    {
        if (textBox)
	    {
		    textBox.text = newText;
	    }
    }

    public override void WaveCleared()
    {
	    // Clearing a wave here only re-enables the enemy controller; steps advance only through
	    // scene triggers.
	    eController.gameObject.SetActive(true);
    }

    private void NextWave()
    {
	    GetComponent<AudioSource>().clip = a_clear;
	    GetComponent<AudioSource>().Play();
	    blinkingTimer = blinkTime;
	    // The backing takes the text colour for the flash, and Update restores oldColor after
	    // blinkTime.
	    textBack.color = textBox.color;
	    isBlinking = true;
	    // With the default starRotateAlter of 8 and starScaleAlter of 2, the stars spin eight
	    // times faster and double in size during the flash.
	    StarL.speed = starLStartRotate * starRotateAlter;
	    StarR.speed = starRStartRotate * starRotateAlter;
	    StarL.transform.localScale = starStartScale * starScaleAlter;
	    StarR.transform.localScale = starStartScale * starScaleAlter;
	    curWave++;
    }
}
