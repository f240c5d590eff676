using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs one wave: counts clears to a target, tracks the enemy cap and shows overload when any shape
/// exceeds deathValue.
/// </summary>
public class Enemy_Controller : MonoBehaviour
{
	public AudioClip a_clearGood;
	public AudioClip a_clearBad;

    //how long there is between each enemy is spawned
    public float spawnRate_seconds = 6.0f;
    //the parent wave controller
    public WaveParent wController;
    //the speed of each enemy
    public float enemySpeed;
    //the speed of each enemy when clearing to make it more difficult
    public float enemySpeedMultiplier;
    //how long it has until it is cleared
    public float enemiesToKill = -1; //only < 0 if using wave controller
    //how much an enemy rotates based on its speed
    public float enemyRotationMultiplier = .5f;
    //how much an enemy grows based on how big it is
    public float enemyScaleMultiplier = 1f;

	//the damage the player takes when an enemy hits it
    public float enemyDamage = 10;
	//the multiplier for enemies of negative value
	public float enemyNegMultiplier = 2f;

    //the minimum min and maximum value of randomized enemies
    public int enemyValMin;
    public int enemyValMax;

	//the size multipliers for different enemy shapes
	public float enemyZEROsize = 2f;
	public float enemySquareSize = 1.2f;
	public float enemyTriangleSize = 2f;
	public float enemyCircleSize = 1.5f;

	//the limit of when enemies overload
    public int deathValue = 10;

	//how fast the spinner should spin during overload
	public float spinnerOverflowSpeed = 2.0f;

	//the components that are modified during overload
    public Rotate spinner;
	public TextMesh counterText;
	public TextMesh subText;

	//os the old textmesh sub text for reseting after overload
	string subTextOld;

	//old text colors for reseting after overload
	Color counterColorOld;
	Color subColorOld;

	//counter for reseting the overload
	float overflowCounter;
	bool turnOffCounter;

	//the color to make the counter for overload
    public Color overflowCounterColor = Color.red;
	//the color to make the text for overload
    public Color overflowSubColor = Color.red;

	//the text to display for overload
    public string overflowText = "OVERFLOW";
	//the symbol to replace the kill count with for overload
    public string overflowSymbol = "!";

	//how long the overload also lasts
    public float overflowTime = 1.0f;
	
	//weather or not to spawn negative enemies
    public bool spawnNegatives;
	//how often to spawn negatives
    public float negativeRate = 1f;
    
	//the type of groups to spawn
	public enum ShapeGroups {Squ, Tri, Cir, SquTri, SquCir, TriCir, All};
    public ShapeGroups shapeTypes = ShapeGroups.All;

	//the enemy cap and turning off/on spawning
	public int enemyCap = -1;
    public bool canSpawn = true;

	//weird enemy creation effects
    public float enemyCreationTime = 1.0f;
    public float enemyCreationAlpha = .5f;
    public float enemyCreationScale = 1.5f;

	//turning the high score logging off and on
	public bool toLogClears = true;

	//the current enemy count
	int enemyCount;
	//weher there is a cap
	bool noCap;

	// Use this for initialization
	void Start () {
		//check if there is a cap
        updateNoCap();
		//set the text colors for our overload
        if(counterText){
            counterText.text = enemiesToKill.ToString();
            counterColorOld = counterText.color;
        }
        if (subText){
			subTextOld = subText.text;
            subColorOld = subText.color;
        }
	}
	
	// Update is called once per frame
	void Update () {
		//decrement the overload counter
        overflowCounter -= Time.deltaTime;
		//if it is overloaded and it is below zero and above where it was last frame
        if (overflowCounter <= 0 && overflowCounter + Time.deltaTime > 0 || turnOffCounter){
			//set the overload to false
            turnOffCounter = false;
			//set the overload to zero
            overflowCounter = 0;
			//set the counter text back to normal
            if (counterText){
                counterText.text = enemiesToKill.ToString();
                counterText.color = counterColorOld;
            }
			//undo the text changes
            if (subText){
				subText.text = subTextOld;
                subText.color = subColorOld;
            }
        }
	}

    void FixedUpdate() {
    }

	/// <summary>
	/// Only -1 means no cap; any other value, including 0 or other negatives, is a cap.
	/// </summary>
	public void updateNoCap(){
		//if the enemy cap is -1
        if (enemyCap == -1){
			//set no cap
            noCap = true;
        }
        else {
			//set it to not be no cap
            noCap = false;
        }
    }
	
	//test if we need to overload
	public void testValues(){
		//get the highest
        int highest = 0;
		//get squares edition
        GameObject[] listSquares = GameObject.FindGameObjectsWithTag("Square");
        for (int i = 0; i < listSquares.Length; i++)
        {
            int val = listSquares[i].GetComponent<Enemy_Behavior>().Value;
            if (val > highest)
            {
                highest = val;
            }
        }
		//get triangle edition
        GameObject[] listTriangles = GameObject.FindGameObjectsWithTag("Triangle");
        for (int i = 0; i < listTriangles.Length; i++)
        {
            int val = listTriangles[i].GetComponent<Enemy_Behavior>().Value;
            if (val > highest)
            {
                highest = val;
            }
        }
		//get circle edition
        GameObject[] listCircles = GameObject.FindGameObjectsWithTag("Circle");
        for (int i = 0; i < listCircles.Length; i++){
            int val = listCircles[i].GetComponent<Enemy_Behavior>().Value;
            if (val > highest){
                highest = val;
            }
        }

		//if the highest value is greater that the overload point
        if (highest > deathValue){
			//if spawnNegatives isnt already set to true
            if (!spawnNegatives){
				//if there is a spinner component
                if (spinner){
					//increment the spin of the spinner by a multiple of previous speed
                    spinner.speed *= spinnerOverflowSpeed;
                }
				//start the overload counter
                overflowCounter = overflowTime;
				//set the counter color
                if (counterText){
                    counterText.text = overflowSymbol;
                    counterText.color = overflowCounterColor;
                }
				//set the sub color
                if (subText){
                    subText.text = overflowText;
                    subText.color = overflowSubColor;
                }
            }
			//toggle event
			if(!spawnNegatives)
				EventManager.HardThrow("enemyOverloaded");

			//set spawn negatives to be true
            spawnNegatives = true;
        }
		//if it is not overloaded
        else {
			//end any overload still going on
			endOverload();
        }
	}
	
	//alter the number of enemies and check if we can spawn new ones
	public void alterEnemyCount(int alteration){
		//increment the enemy count
		enemyCount += alteration;
		//if there isnt cap
		if(noCap){
			//set the ability to spawn to be true
			canSpawn = true;
			// Without a cap, spawning is always allowed whatever the count.
			return;
		}
		//check if the enemy count is equal too or greater than the cap
		if(enemyCount >= enemyCap)
			//set the ability to spawn to be false
			canSpawn = false;
		else
			//set the ability to spawn to be true
			canSpawn = true;

	}
	//increment the kill count
    public void addToKillCount(int addition){
		//if we are adding to the counter
		if(addition > 0){
			//play a good sound
			gameObject.GetComponent<AudioSource>().clip = a_clearGood;
			gameObject.GetComponent<AudioSource>().Play();
			//if we are logging clears
			if(toLogClears){
				//get the total number of clears
				int total = PlayerPrefs.GetInt("TotalClears", 0);
				//add to it
				PlayerPrefs.SetInt("TotalClears", total + addition);
				//add to the recorded version
				RecordData.totalTens ++;
			}
		}
		//if we are removing from the counter
		else if(addition < 0){
			//play a bad sound
			gameObject.GetComponent<AudioSource>().clip = a_clearBad;
			gameObject.GetComponent<AudioSource>().Play();
		}
		//decrement the remaining count
        enemiesToKill -= addition;
		//set the counter text
        if(counterText){
            counterText.text = enemiesToKill.ToString();
        }
        //if it is zero, it is a clear
        if (enemiesToKill == 0){
			
			//get all the enemies
            GameObject[] listSquares = GameObject.FindGameObjectsWithTag ("Square");
            // Each destroyed enemy calls back into the controller from OnDestroy, which rechecks
            // values and the count.
            for(int i = 0; i < listSquares.Length; i ++){
				//destroy them
                Destroy(listSquares[i]);
            }
            GameObject[] listTriangles = GameObject.FindGameObjectsWithTag ("Triangle");
            for(int i = 0; i < listTriangles.Length; i ++){
				//destroy them
                Destroy(listTriangles[i]);
            }
            GameObject[] listCircles = GameObject.FindGameObjectsWithTag ("Circle");
            for(int i = 0; i < listCircles.Length; i ++){
				//destroy them
                Destroy(listCircles[i]);
            }
            
			//end the overload
			endOverload();
			//set the overload stuff back to default
            turnOffCounter = false;
            overflowCounter = 0;
            if (counterText)
            {
                counterText.text = enemiesToKill.ToString();
                counterText.color = counterColorOld;
            }
            if (subText)
            {
                subText.text = subTextOld;
                subText.color = subColorOld;
            }
			
			//get the parent wave control and let it know a wave has been cleared
            wController.WaveCleared();
			
			//deactivate this controller
            this.gameObject.SetActive(false);
            
        }
    }

    /// <summary>
    /// Mutes remaining enemies so their sounds do not carry on after the controller is gone.
    /// </summary>
    private void OnDestroy() {
		//if there is still overload context changes
		if(spinner && spawnNegatives)
			spinner.speed /= spinnerOverflowSpeed;
		//set any sounds still playing to be 0
        GameObject[] listSquares = GameObject.FindGameObjectsWithTag ("Square");
        for(int i = 0; i < listSquares.Length; i ++){
            listSquares[i].GetComponent<AudioSource>().volume = 0;
        }
        GameObject[] listTriangles = GameObject.FindGameObjectsWithTag ("Triangle");
        for(int i = 0; i < listTriangles.Length; i ++){
            listTriangles[i].GetComponent<AudioSource>().volume = 0;
        }
        GameObject[] listCircles = GameObject.FindGameObjectsWithTag ("Circle");
        for(int i = 0; i < listCircles.Length; i ++){
            listCircles[i].GetComponent<AudioSource>().volume = 0;
        }
		GameObject[] listZero = GameObject.FindGameObjectsWithTag ("ZERO");
        for(int i = 0; i < listZero.Length; i ++){
			listZero[i].GetComponent<AudioSource>().volume = 0;
        }
    }

	//end the overload
	void endOverload(){
		//if there is still overload the the game is not over
		if(spawnNegatives && toLogClears && spinner && !EventManager.Pass("GameOver")){
			//add to the overloads survived count on high score
			int survived = PlayerPrefs.GetInt("SurvivedOverloads", 0);
			PlayerPrefs.SetInt("SurvivedOverloads", survived + 1);
			//add to the records
			RecordData.overloadsSurvived ++;
		}

		//undo the changes to the spinner if there was a spinner
		if(spinner && spawnNegatives)
			spinner.speed /= spinnerOverflowSpeed;
		//catch the overload signal
		EventManager.HardCatch("enemyOverloaded");
		//set the toggle to false
		spawnNegatives = false;
		//make it so the overload text can be set back to normal
		turnOffCounter = true;
	}
}
