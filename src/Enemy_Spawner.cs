/*
 * Spawns enemies at random points inside its own area on a randomized timer taken from the parent
 * Enemy_Controller. Each spawn writes the controller's current wave settings, a chosen value and a
 * shape onto EnemyPrefab, then positions and instantiates it and reports the new enemy to the
 * controller. Spawning pauses while a Player-tagged collider is inside the trigger. The last
 * spawned shape is static, so every spawner shares one shape rotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy_Spawner : MonoBehaviour
{
    public GameObject EnemyPrefab;
    private float spawnDelay;
    private Enemy_Controller controller;
    private float timer;
	private bool setTimer;
    private bool toSpawn = true;
    private static Enemy_Behavior.enemyShape lastSpawned = 0;

    // Start is called before the first frame update
    void Start()
    {
        // The spawner's own sprite is hidden during play.
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
	    controller = transform.parent.gameObject.GetComponent<Enemy_Controller>();
    }

	void OnEnable ()
	{
		// OnEnable runs before Start on the first enable, so the timer is set in Update, after
		// controller has been assigned.
		setTimer = true;
	}

	void Update()
	{
		if (setTimer)
		{
			spawnDelay = controller.spawnRate_seconds;
			// The delay is spawnRate plus or minus half of it, minus enemyCreationTime for this
			// first spawn only: a rate of 4 and a creation time of 1 give a value between 1 and 5.
			timer = spawnDelay + Random.Range(-spawnDelay / 2, spawnDelay / 2) - controller.enemyCreationTime;
			setTimer = false;
		}
		timer -= Time.deltaTime;
	    // While the player blocks spawning the timer keeps falling, so a spawn follows on the
	    // first frame that toSpawn is true again.
	    if (timer <= 0 && toSpawn)
	    {
			Spawn();
			spawnDelay = controller.spawnRate_seconds;
			// The timer is reset even when Spawn did nothing because canSpawn was false.
			timer = spawnDelay + Random.Range(-spawnDelay / 2, spawnDelay / 2);
	    }
    }

    private void Spawn ()
    {
	    if (EnemyPrefab.GetComponent<Enemy_Behavior>() && controller.canSpawn)
	    {
		    // With integer bounds Random.Range excludes the maximum, so the +1 makes enemyValMax
		    // itself reachable.
		    EnemyPrefab.GetComponent<Enemy_Behavior>().Value = Random.Range(controller.enemyValMin, 
													   			controller.enemyValMax + 1);
		    if (controller.spawnNegatives && Random.Range(0, 1f) <= controller.negativeRate)
		    {
			    EnemyPrefab.GetComponent<Enemy_Behavior>().Value *= -1;
		    }
		    
		    //Which shapes can spawn
		    int eShape = 0;
		    switch (controller.shapeTypes)
		    {
				case Enemy_Controller.ShapeGroups.All:
					if (lastSpawned == Enemy_Behavior.enemyShape.Square)
						eShape = 1;
					else if (lastSpawned == Enemy_Behavior.enemyShape.Triangle)
						eShape = 2;
					else
						eShape = 0;
					break;
				case Enemy_Controller.ShapeGroups.Squ:
					eShape = 0;
					break;
				case Enemy_Controller.ShapeGroups.Tri:
					eShape = 1;
					break;
				case Enemy_Controller.ShapeGroups.Cir:
					eShape = 2;
					break;
				case Enemy_Controller.ShapeGroups.SquTri:
					if (lastSpawned == Enemy_Behavior.enemyShape.Square)
						eShape = 1;
					else 
						eShape = 0;
					break;
				case Enemy_Controller.ShapeGroups.SquCir:
					if (lastSpawned == Enemy_Behavior.enemyShape.Square)
						eShape = 2;
					else 
						eShape = 0;
					break;
				case Enemy_Controller.ShapeGroups.TriCir:
					if (lastSpawned == Enemy_Behavior.enemyShape.Triangle)
						eShape = 2;
					else 
						eShape = 1;
					break;
		    }
		    if (eShape == 0)
		    {
				EnemyPrefab.GetComponent<Enemy_Behavior>().myShape = Enemy_Behavior.enemyShape.Square;
				lastSpawned = Enemy_Behavior.enemyShape.Square;
		    }
		    else if (eShape == 1)
		    {
				EnemyPrefab.GetComponent<Enemy_Behavior>().myShape = Enemy_Behavior.enemyShape.Triangle;
				lastSpawned = Enemy_Behavior.enemyShape.Triangle;
		    }
		    else if (eShape == 2)
		    {
				EnemyPrefab.GetComponent<Enemy_Behavior>().myShape = Enemy_Behavior.enemyShape.Circle;
				lastSpawned = Enemy_Behavior.enemyShape.Circle;
		    }

		    EnemyPrefab.GetComponent<Enemy_Behavior>().Speed = controller.enemySpeed;
		    EnemyPrefab.GetComponent<Enemy_Behavior>().valMin = controller.enemyValMin;
		    EnemyPrefab.GetComponent<Enemy_Behavior>().valMax = controller.enemyValMax;
		    EnemyPrefab.GetComponent<Enemy_Behavior>().rotationMultiplier = controller.enemyRotationMultiplier;
		    EnemyPrefab.GetComponent<Enemy_Behavior>().scaleMultiplier = controller.enemyScaleMultiplier;
		    EnemyPrefab.GetComponent<Enemy_Behavior>().speedMultiplier = controller.enemySpeedMultiplier;
		    EnemyPrefab.GetComponent<Enemy_Behavior>().damage = controller.enemyDamage;
			EnemyPrefab.GetComponent<Enemy_Behavior>().negMultiplier = controller.enemyNegMultiplier;
			EnemyPrefab.GetComponent<Enemy_Behavior>().deathValue = controller.deathValue;
		    EnemyPrefab.GetComponent<Enemy_Behavior>().controller = controller;
		    // Picks a point within half the spawner's x scale of its centre.
		    Vector2 spawnDir = Random.insideUnitCircle;
		    spawnDir *= transform.localScale.x / 2;
		    Vector3 myPos = transform.position;
		    myPos.x += spawnDir.x;
		    myPos.y += spawnDir.y;
		    EnemyPrefab.transform.position = myPos;
		    Instantiate(EnemyPrefab);
		    controller.alterEnemyCount(1);
	    }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
	    if (other.gameObject.tag == "Player")
	    {
			toSpawn = false;
		    return;
	    }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
	    if (other.gameObject.tag == "Player")
	    {
			toSpawn = true;
		    return;
	    }
    }
}
