/*
 * Fills a room at start. It creates three enemy prefabs at the spawner's position and moves each
 * one's first child to its spawn point. It then creates a barrel or explosive barrel at each
 * marker object and hides that marker's sprite.
 */
using UnityEngine;

public class EnemySpawn : MonoBehaviour {
	public GameObject[] enemies;
	public GameObject barrel;
	public GameObject exploBarrel;
	private Transform enemyInitialPoint;
	public Transform spawnPoint1;
	public Transform spawnPoint2;
	public Transform spawnPoint3;
	public GameObject[] barrelSpawn;
	public GameObject[] exploBarrelSpawn;
	// Use this for initialization
	void Start ()
	{
		EnemySpawner ();
	}

	private void EnemySpawner()
	{
		// Indices 0 to 2 are read directly, so enemies needs at least three entries; a null entry
		// skips that enemy.
		if (enemies [0] != null) {
			GameObject spawn1 = Instantiate (enemies [0], transform.position, Quaternion.identity);
		
			// Only the first child is moved; the instantiated root stays at the spawner's
			// position.
			enemyInitialPoint = spawn1.gameObject.transform.GetChild 
		(0);
			enemyInitialPoint.transform.position = spawnPoint1.transform.position;
		}

		if (enemies [1] != null) {
			GameObject spawn2 = Instantiate (enemies [1], transform.position, Quaternion.identity);
			
			enemyInitialPoint = spawn2.gameObject.transform.GetChild 
				(0);
			enemyInitialPoint.transform.position = spawnPoint2.transform.position;
		}

		if (enemies [2] != null) {
			GameObject spawn3 = Instantiate (enemies [2], transform.position, Quaternion.identity);
			
			enemyInitialPoint = spawn3.gameObject.transform.GetChild 
				(0);
			enemyInitialPoint.transform.position = spawnPoint3.transform.position;
		}

		for (int i = 0; i < exploBarrelSpawn.Length; i++) {
			if (exploBarrelSpawn[i] != null) {
				Instantiate (exploBarrel, exploBarrelSpawn[i].transform.position, Quaternion.identity);
				exploBarrelSpawn[i].GetComponent<SpriteRenderer>().enabled = false;
			}
		}

		for (int i = 0; i < barrelSpawn.Length; i++) {
			if (barrelSpawn[i] != null) {
				Instantiate (barrel, barrelSpawn[i].transform.position, Quaternion.identity);
				barrelSpawn[i].GetComponent<SpriteRenderer>().enabled = false;
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{
			
	}
}
