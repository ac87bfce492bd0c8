using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    Transform player;
    EnemyHealth enemyHealth;
    PlayerHealth playerHealth;
    NavMeshAgent navmesh;
    Transform mcamera;

    void Awake ()
    {
        player = GameObject.FindGameObjectWithTag (Tags.Player).transform;
        enemyHealth = GetComponent<EnemyHealth> ();
        navmesh = GetComponent <NavMeshAgent> ();
        // The camera must be tagged MainCamera and active when the enemy awakes.
        mcamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
    }
		

    void Update ()
    {
        // The enemy faces the camera every frame, even once dead.
        GetComponent<Transform>().LookAt(mcamera);
        // If the enemy has health left...
        if(enemyHealth.currentHealth > 0)
        {
            // ... set the destination of the nav mesh agent to the player.
            navmesh.SetDestination (player.position);
        }
        else
        {
            // Otherwise stop the nav mesh agent.
            navmesh.Stop ();
        }
    }
}
