/*
 * Tracks whether the player-tagged object is inside this enemy's trigger and, while it is, hits
 * the player for one point every frame.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour {

	GameObject player;
    PlayerHealth playerHealth;
    bool inRange;

	void Awake () 
    {
        player = GameObject.FindGameObjectWithTag (Tags.Player);
        playerHealth = player.GetComponent<PlayerHealth>();
    }

	void OnTriggerEnter(Collider other)
    {
        Debug.Log("collide "+other);
        if(other.gameObject == player)
        {
            inRange = true;
        }
    }

   

    void OnTriggerExit(Collider other)
    {
        if(other.gameObject == player)
        {
            inRange = false;
        }
    }

	void Update () {
        if(inRange)
        {
            // This runs on every frame while the player is in range. PlayerHealth's two-second
            // cooldown is what limits how often the damage actually lands.
            Attack();
        }	
	}

    void Attack()
    {
        Debug.Log("Take that!");
        playerHealth.takeHit(1);
    }

}
