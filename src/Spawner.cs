/*
 * Spawns a random enemy prefab here every spawnTime seconds after an initial spawnDelay, and
 * replays every particle system under the spawner each time.
 */
using UnityEngine;

public class Spawner : MonoBehaviour 
{
	
	public GameObject[] enemies;
	public float spawnTime = 5f;
	public float spawnDelay = 3f;	
	void Start () 
	{
		InvokeRepeating("Spawn", spawnDelay, spawnTime);
	}
	void Spawn()
	{
		//chsosing random enemy
		int enemyIndex = Random.Range(0, enemies.Length);
		Instantiate(enemies[enemyIndex], transform.position, transform.rotation);
		foreach(ParticleSystem p in GetComponentsInChildren < ParticleSystem >())
        {
            p.Play();
        }
		
	}
	
}
