/*
 * Spawns enemies on three separate timers. Each timer first fires after spawnTime seconds and then
 * repeats every spawnTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyManager : MonoBehaviour {

    public Transform[] spawnPoints;
    public GameObject[] enemy;
    public float spawnTime = 3f;

    // Use this for initialization

    void Start () {
        // Each spawner uses a fixed index, so enemy and spawnPoints need at least three matching
        // entries: entry 0 spawns at point 0, and so on.
        InvokeRepeating("SpawnDos", spawnTime, spawnTime);
        InvokeRepeating("SpawnHipster", spawnTime, spawnTime);
        InvokeRepeating("SpawnCatLady", spawnTime, spawnTime);
    }

    private void SpawnDos()
    {
        Instantiate(enemy[0], spawnPoints[0].position, spawnPoints[0].rotation);
    }
    private void SpawnHipster()
    {
        Instantiate(enemy[1], spawnPoints[1].position, spawnPoints[1].rotation);
    }

    private void SpawnCatLady()
    {
        Instantiate(enemy[2], spawnPoints[2].position, spawnPoints[2].rotation);
    }
}
