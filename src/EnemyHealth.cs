/*
 * Subtracts damage from the enemy's health on each hit. At zero or below, it hands the body from
 * navigation to physics, knocks it away, plays the death animation and removes the object three
 * seconds later.
 */
using UnityEngine;


public class EnemyHealth : MonoBehaviour {

    public int startingHealth = 1;
    public int currentHealth;

    int deathDramaticFactor = 1000;
    bool isDead;

    AudioSource audioSource;
    Animator anim;

	void Awake()
    {
        currentHealth = startingHealth;
        isDead = false;
        // The body stays kinematic while alive. die clears this so the knock-back force can move
        // it.
        GetComponent<Rigidbody>().isKinematic = true;
        audioSource = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
    }

    public void takeHit(int amount, Vector3 colPoint)
    {
        audioSource.PlayOneShot(audioSource.clip);
		currentHealth -= amount;

        if(currentHealth<=0)
        {
            die(colPoint);
        }
    }

    public void die(Vector3 colPoint)
    {
        isDead = true;
        Debug.Log("Die()");

        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<NavMeshAgent> ().enabled = false;
        GetComponent<EnemyMovement>().enabled = false;
        
        // Bullet passes its normalized heading here, so the push is 1000 units along the shot
        // direction.
        GetComponent<Rigidbody>().AddForce(colPoint * deathDramaticFactor);

        Invoke("destroy",3f);
        anim.SetTrigger("Die");


    }

    private void destroy()
    {

        DestroyObject(gameObject);
    }



   

}
