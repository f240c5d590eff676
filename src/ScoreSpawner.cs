/*
 * Spawns one motionless, harmless circle enemy at this spawner's position, whose value is a saved
 * score. It does this once, on Start.
 */
using UnityEngine;

public class ScoreSpawner : MonoBehaviour {
	
	public string ScoreType;
	public int DefaultScore;
	public GameObject EnemyPrefab;
	
	public Enemy_Controller controller;

	void Start () {
		EnemyPrefab.GetComponent<Enemy_Behavior>().myShape = Enemy_Behavior.enemyShape.Circle;
		EnemyPrefab.GetComponent<Enemy_Behavior>().Speed = 0.00f;
		// Reads the PlayerPrefs key named by ScoreType, falling back to DefaultScore when that key
		// is absent.
		EnemyPrefab.GetComponent<Enemy_Behavior>().Value = PlayerPrefs.GetInt(ScoreType, DefaultScore);
		EnemyPrefab.GetComponent<Enemy_Behavior>().rotationMultiplier = 0.0f;
		EnemyPrefab.GetComponent<Enemy_Behavior>().scaleMultiplier = controller.enemyScaleMultiplier;
		EnemyPrefab.GetComponent<Enemy_Behavior>().speedMultiplier = 0.0f;
		EnemyPrefab.GetComponent<Enemy_Behavior>().damage = 0.0f;
		EnemyPrefab.GetComponent<Enemy_Behavior>().negMultiplier = controller.enemyNegMultiplier;
		EnemyPrefab.GetComponent<Enemy_Behavior>().deathValue = int.MaxValue;
		
		EnemyPrefab.GetComponent<Enemy_Behavior>().controller = controller;
		
		// All settings are written onto EnemyPrefab itself before Instantiate, so the new copy
		// carries them and appears at this spawner's position.
		EnemyPrefab.transform.position = transform.position;
		Instantiate(EnemyPrefab);
	}
	
	void Update () {
	
	}
}
