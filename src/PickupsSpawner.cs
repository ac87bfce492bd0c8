/*
 * Start runs as a coroutine that never ends. It places a pickup at a random x and z within the set
 * bounds, then waits TimeBetweenSpawnings seconds before the next one.
 */
using UnityEngine;
using System.Collections;

public class PickupsSpawner : MonoBehaviour {

    public GameObject PickupPrefab;
    public float TimeBetweenSpawnings;

    public float MinX, MaxX, MinZ, MaxZ;

    // Use this for initialization
    private IEnumerator Start()
    {
        while (true)
        {
            var x = UnityEngine.Random.Range(MinX, MaxX);
            var z = UnityEngine.Random.Range(MinZ, MaxZ);


            Instantiate(PickupPrefab, new Vector3(x, 0, z), Quaternion.identity);

            yield return new WaitForSeconds(TimeBetweenSpawnings);

        }

    }
}
