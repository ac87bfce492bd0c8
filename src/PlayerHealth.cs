/*
 * Applies damage to the player, with two seconds of immunity after each hit. A red overlay fades
 * out during that window. When health reaches zero, it plays the game-over sound and shows the
 * game-over object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{

    public int startingHealth;
    public int currentHealth;
    bool isDead;
    public GameObject hitFlash;
    public GameObject gameOver;
    AudioSource audioSource;
    public AudioClip gameOverSound;
    public AudioClip shootSound;
    bool inCoolDown;

    Color hitColor = new Color(1f, 0f, 0f, 0.7f);

    int fadeSpeed = 1;

    void Awake()
    {
        currentHealth = startingHealth;
        isDead = false ;
        inCoolDown = false;
        audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        // Each frame moves the overlay color a fadeSpeed*deltaTime fraction of the way toward
        // clear, so the fade is fast at first and then slows.
        if (inCoolDown)
        {
            //fade out the red cover
            hitFlash.GetComponentInChildren<Image>().color = Color.Lerp(hitFlash.GetComponentInChildren<Image>().color,
                    Color.clear, fadeSpeed * Time.deltaTime);
        }
    }

    public void takeHit(int amount)
    {
        Debug.Log("player health: " + currentHealth);

        // Hits are ignored while the player is dead or in the cooldown. coolDown clears the flag
        // after 2 seconds.
        if (!isDead && !inCoolDown)
        {
            currentHealth -= amount;
            inCoolDown = true;
            Invoke("coolDown", 2.0f);

            hitFlash.GetComponent<Image>().color = hitColor;
            hitFlash.SetActive(true);
            if (currentHealth <= 0)
            {
                die();
            }
        }
    }

    public void die()
    {
        audioSource.PlayOneShot(gameOverSound);
        isDead = true;
        gameOver.SetActive(true);
    }

    private void coolDown()
    {
        inCoolDown = false;
    }

}
