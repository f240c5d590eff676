using UnityEngine;

[System.Serializable]
public struct Wave
{
	public int enemiesToKill;
	
	public Enemy_Controller.ShapeGroups shapeTypes;

	//spawn rate
	public float spawnRate_seconds;

	//how many enemies can be in the scene at the same time?
	public int enemyCap;
	
	//enemy variables
	public float enemyDamage;
	/// <summary>
	/// Enemy values are drawn between enemyValMin and enemyValMax.
	/// </summary>
	public float enemySpeed;
	public int enemyValMin;
	public int enemyValMax;
}
