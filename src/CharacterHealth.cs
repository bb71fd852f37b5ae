using System.Collections;
using UnityEngine;

public class CharacterHealth : MonoBehaviour
{
    public GameObject player;
    public int maxHealth = 100;
    int currentHealth;

    public Animator animator;
    public HealthBar healthBar;
    public GameManager gameManager;

    bool isDead;

    // Start is called before the first frame update
    void Start()
    {
        currentHealth = maxHealth;
        healthBar.SetMaxHealth(maxHealth);
    }

    public void TakeDamage(int damage)
    {
        // Health is not clamped here and can go below zero. The Slider clamps what is displayed.
        currentHealth -= damage;
        healthBar.SetHealth(currentHealth);

        // isDead ensures Die and GameOver run once, even though the fall and lava rays keep
        // dealing damage.
        if (currentHealth <= 0 && !isDead)
        {
            isDead = true;
            Die();
            gameManager.GameOver();
        }
    }

    public void Die()
    {
        animator.SetBool("isDead", true);
        StartCoroutine(DisableAfterSeconds());
        GetComponent<NewBehaviourScript>().Disable(); // to disable the movement and attack of the player
    }

    IEnumerator DisableAfterSeconds()
    {
        // The half-second delay lets the death animation begin before the player's physics is
        // switched off.
        yield return new WaitForSeconds(0.5f);
        player.GetComponent<Rigidbody2D>().simulated = false; //to disable the collision of the character to other object
    }
}
