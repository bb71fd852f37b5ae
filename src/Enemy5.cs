/*
 * Holds an enemy's health. Start fills it to maxHealth and sets the bar. TakeDamage, called from
 * the player's attack, lowers it, updates the bar, plays the hurt sound and shows the floating
 * health bar for three seconds. At zero or below, Die plays the death animation, calls Disable on
 * the Patrol5 component, takes the body out of physics and deactivates the object five seconds
 * later.
 */
using System.Collections;
using UnityEngine;

public class Enemy5 : MonoBehaviour
{
    public int maxHealth = 100;
    int currentHealth;

    public Animator animator;
    public HealthBar healthBar;

    public GameObject enemyHealthBar;

    Coroutine callCoroutine;

    SoundEffectsManager soundEffectsManager;

    void Awake()
    {
        // Get the SoundEffectsManager component
        soundEffectsManager = GameObject.FindGameObjectWithTag("SFX").GetComponent<SoundEffectsManager>();
    }

    // Start is called before the first frame update
    void Start()
    {
        currentHealth = maxHealth;
        healthBar.SetMaxHealth(maxHealth);
    }
    public void TakeDamage(int damage)
    {
        currentHealth -= damage;
        healthBar.SetHealth(currentHealth);
        soundEffectsManager.PlaySFX(soundEffectsManager.monsterHurt);

        if (callCoroutine != null)
        {
            StopCoroutine(callCoroutine);
        }

        callCoroutine = StartCoroutine(DeactivateAfterSeconds());

        // Health may go negative: with 40-damage hits, 100 becomes 60, 20, then -20, and that hit
        // calls Die.
        if (currentHealth <= 0)
        {
            Die();
        }
    }

    void Die()
    {
        animator.SetBool("isDead", true);
        GetComponent<Patrol5>().Disable();
        GetComponent<Rigidbody2D>().simulated = false;

        StartCoroutine(DisableAfterSeconds(5f)); // wait for the animation and deactivate when already outside the camera
    }

    IEnumerator DisableAfterSeconds(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        gameObject.SetActive(false);
        this.enabled = false;
    }

    IEnumerator DeactivateAfterSeconds()
    {
        enemyHealthBar.SetActive(true);
        yield return new WaitForSeconds(3f);
        enemyHealthBar.SetActive(false);
    }
}
