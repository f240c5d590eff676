/*
 * Runs the endless wave mode. Each WaveCleared call copies the next Wave's settings into the
 * Enemy_Controller, advances waveCur and updates the record. It also opens a break of
 * breakTime_seconds that shows the banner, and Update ends the break by restoring the UI and
 * re-enabling the controller. Once the list runs out, the last wave repeats with speed raised and
 * spawn delay lowered by one step per extra wave.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WaveGame : WaveParent
{
    public GameObject newRecord;
    public Color newRecordParticle;
    private Color normalParticle;
	public int defaultFurthestWave = 5;
    private int FurthestWave = 1;

    public GameObject highscoreText;
    public GameObject currentText;
    public Rotate centralWall;
    private float centralWallStartSpeed;
    public float breakTime_seconds = 1;
    private bool firstWave = true;

    public TextMesh textFurthest;
    public TextMesh textCurrent;
    public TextMesh waveNumber;
    public Color numColor;
    private Color oldNumColor;
	public string waveMessage;
	public TextMesh waveText;
    public Color textColor;
    private Color oldTextColor;
    private string oldText;
    private float timer;
    private bool toStartWave;

    public int waveCur;

    public float finalSpeedBoost = 1;
    public float finalSpawnBoost = 0.2f;
    private int finalWave;
	public ParticleBurstSettings particleNewWave;
	public int fontDecrease = 4;
	private bool spawnParticles = true;

    public List<Wave> waveList;

    // Start is called before the first frame update
	private void Start()
    {
		// The best wave is kept in PlayerPrefs and falls back to defaultFurthestWave.
		FurthestWave = PlayerPrefs.GetInt("FurthestWave", defaultFurthestWave);
		normalParticle = particleNewWave.color;
	    highscoreText.SetActive(false);
	    currentText.SetActive(false);
	    centralWallStartSpeed = centralWall.speed;
	    centralWall.speed = 0;
	    oldNumColor = waveNumber.color;
	    oldTextColor = waveText.color;
	    oldText = waveText.text;
        textCurrent.text = waveNumber.text;
        textFurthest.text = FurthestWave.ToString();
        RecordData.waveCur = 1;
	    // Lets a starting waveCur past the end of the list begin in the repeat phase: with 5 waves
	    // and waveCur 7, finalWave is 4 and the boosts apply twice.
	    if (waveCur >= waveList.Count)
	    {
		    finalWave = waveList.Count - 1;
		    eController.enemySpeed += finalSpeedBoost * (waveCur - 1 - finalWave);
		    eController.spawnRate_seconds -= finalSpawnBoost * (waveCur - 1 - finalWave);
	    }
	    eController.enemiesToKill = 0;
	    eController.addToKillCount(0);
    }

    // Update is called once per frame
    private void Update()
    {
		timer -= Time.deltaTime;
		// During the break the banner is rewritten every frame.
		if (toStartWave)
		{
			waveNumber.color = numColor;
			waveNumber.text = waveCur.ToString();
			waveText.color = textColor;
			waveText.text = waveMessage;
		}
	    if (timer <= 0 && toStartWave)
	    {
			toStartWave = false;
		    centralWall.speed = centralWallStartSpeed;
		    highscoreText.SetActive(true);
		    currentText.SetActive(true);
			waveNumber.color = oldNumColor;
			waveText.color = oldTextColor;
		    waveText.text = oldText;
		    eController.addToKillCount(0);
		    if (waveCur >= 10)
		    {
			    waveNumber.fontSize += fontDecrease;
		    }
		    eController.gameObject.SetActive(true);
	    }
    }

    public override void WaveCleared()
    {
	    base.WaveCleared();
	    // The first call only starts wave 1, so no waveCleared event is thrown for it.
	    if (!firstWave)
	    {
		    EventManager.Throw("waveCleared");
	    }
	    firstWave = false;	    
		timer = breakTime_seconds;
		toStartWave = true;

	    Wave newWave;
	    // finalWave stays 0 until the list is exhausted, so until then waveCur indexes the list
	    // directly.
	    if (finalWave == 0)
	    {
		    newWave = waveList[waveCur];
	    }
	    else
	    {
		    newWave = waveList[finalWave];
	    }
	    
	    eController.enemiesToKill = newWave.enemiesToKill;
	    eController.shapeTypes = newWave.shapeTypes;
	    eController.spawnRate_seconds = newWave.spawnRate_seconds;
	    eController.enemyCap = newWave.enemyCap;
	    eController.enemyDamage = newWave.enemyDamage;
	    eController.enemySpeed = newWave.enemySpeed;
	    eController.enemyValMin = newWave.enemyValMin;
	    eController.enemyValMax = newWave.enemyValMax;
	    eController.canSpawn = true;
	    eController.updateNoCap();

	    waveCur++;
	    RecordData.waveCur = waveCur;
	    // With 5 waves, clearing at waveCur 4 loads waveList[4] and moves to wave 5 with a boost
	    // factor of 0. The next clear reloads waveList[4], moves to wave 6, adds one
	    // finalSpeedBoost and subtracts one finalSpawnBoost.
	    if (waveCur >= waveList.Count)
	    {
		    finalWave = waveList.Count - 1;
			eController.enemySpeed += finalSpeedBoost * (waveCur - 1 - finalWave);
			eController.spawnRate_seconds -= finalSpawnBoost * (waveCur - 1 - finalWave);
	    }
		waveNumber.color = numColor;
        waveNumber.text = waveCur.ToString();
		waveText.color = textColor;
		waveText.text = waveMessage;
        textCurrent.text = waveCur.ToString();
	    if (waveCur > FurthestWave)
	    {
		    if (newRecord)
		    {
			    newRecord.SetActive(true);
				// The record colour stays on particleNewWave for later bursts.
				particleNewWave.color = newRecordParticle;
		    }
		    else
		    {
			    particleNewWave.color = normalParticle;
		    }
		    EventManager.Throw("newRecord");
            // The new best wave is written to PlayerPrefs as soon as it is reached.
            PlayerPrefs.SetInt("FurthestWave", waveCur);
		    textFurthest.text = waveCur.ToString();
		    RecordData.newRecord = true;
	    }
	    if (waveCur >= 10)
	    {
		    // Shrinks the wave number for waves 10 and above during the break; Update adds the
		    // size back when the break ends.
		    waveNumber.fontSize -= fontDecrease;
	    }
	    if (spawnParticles)
	    {
		    ParticleCreator.CreateBurst(particleNewWave, waveNumber.transform.parent.gameObject);
	    }
	}
}
