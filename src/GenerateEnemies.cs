/*
 * Spawns a copy of the enemy prefab every fireRate seconds (2 by default). It uses the position
 * and rotation of the scene object named EnemyPosition.
 */
using UnityEngine;

public class GenerateEnemies : MonoBehaviour
{
    public GameObject enemy;
    internal float nextEnemy;
    private Transform position;
    internal float fireRate = 2f;

    // Use this for initialization
    void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
        // nextEnemy starts at 0, so the first enemy appears on the first frame after time zero.
        if (Time.time > nextEnemy)
        {
            nextEnemy = Time.time + fireRate;
            GameObject enemySpawnPosition = GameObject.Find("EnemyPosition");
            Instantiate(enemy, enemySpawnPosition.transform.position, enemySpawnPosition.transform.rotation);
        }
    }
}
