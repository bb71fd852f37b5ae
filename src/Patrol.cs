using System.Collections;
using UnityEngine;

/// <summary>
/// Enemy walker. It turns at "Invisible" markers, and halts to attack once the player stays in its
/// trigger for requiredTime.
/// </summary>
public class Patrol : MonoBehaviour
{
    public float speed;
    private bool moveRight;
    public Transform groundDetection;
    public Transform mainCharacter;
    public GameObject Checkpoint1;
    public GameObject Checkpoint2;
    public Animator animator;

    private Rigidbody2D rb;

    /// <summary>
    /// False while the enemy stands and attacks. CheckTimeInsideTrigger clears it and
    /// ActAfterSeconds sets it again.
    /// </summary>
    bool canMove = true;

    public Transform attackPoint;
    public float attackRange = 0.5f;
    public LayerMask playerLayers;
    public int attackDamage = 10;
    public float attackRate = 2f;
    float nextAttack;

    bool isInsideTrigger;
    public float requiredTime = 1f; // The time the player needs to stay inside the collider to stop the enemy's movement

    public float goTime = 1f;
    Coroutine stayCoroutine;
    Coroutine callCoroutine;

    private void Start()
    {
        moveRight = true;
        rb = GetComponent<Rigidbody2D>();
    }

    void Attack()
    {
        Collider2D[] hitPlayers = Physics2D.OverlapCircleAll(attackPoint.position, attackRange, playerLayers);

        foreach (Collider2D player in hitPlayers)
        {
            // Every collider found on playerLayers must carry a CharacterHealth.
            player.GetComponent<CharacterHealth>().TakeDamage(attackDamage);
        }
    }

    void OnDrawGizmosSelected()
    {
        if (attackPoint == null)
            return;

        Gizmos.DrawWireSphere(attackPoint.position, attackRange);
    }

    private void Update()
    {
        if (canMove)
        {
            // Translate works in local space, so the 180-degree turn about y reverses the walk.
            // With speed 1 the enemy moves 3 units per second.
            transform.Translate(Vector2.right * speed * 3 * Time.deltaTime);
        }

        // Translate leaves the body's velocity at zero, so while walking the walk speed stands in
        // for it.
        Vector2 velocity = canMove ? Vector2.right * speed * 3 : rb.velocity;

        animator.SetFloat("Speed", velocity.magnitude);

        // The ray is cast upward from groundDetection. The direction flips on each frame its first
        // hit is tagged "Invisible".
        RaycastHit2D groundInfo = Physics2D.Raycast(groundDetection.position, Vector2.up, 100f);

        if (groundInfo.collider != null && groundInfo.collider.CompareTag("Invisible"))
        {
            if (moveRight)
            {
                transform.eulerAngles = new Vector3(0, -180, 0);
                moveRight = false;
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 0, 0);
                moveRight = true;
            }
        }

        if (!canMove)
        {
            // With attackRate 2, the enemy strikes every 0.5 s while halted.
            if (Time.time >= nextAttack)
            {
                Attack();
                animator.SetTrigger("isAttack");
                nextAttack = Time.time + 1f / attackRate;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // Re-entering cancels a pending resume, so the enemy stays halted.
            if (callCoroutine != null)
            {
                StopCoroutine(callCoroutine);
            }
            isInsideTrigger = true;
            // Start a coroutine to check if the player stays inside for the required time
            stayCoroutine = StartCoroutine(CheckTimeInsideTrigger());
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // Player has exited the collider, stop the coroutine
            isInsideTrigger = false;
            // Leaving before requiredTime cancels the halt.
            if (stayCoroutine != null)
            {
                StopCoroutine(stayCoroutine);
            }

            // start coroutine if the character is outside the trigger
            callCoroutine = StartCoroutine(ActAfterSeconds());

        }
    }

    public void Disable()
    {
        this.enabled = false;
    }

    /// <summary>
    /// Halts only if the player is still inside after requiredTime, since an exit in between clears
    /// isInsideTrigger.
    /// </summary>
    private IEnumerator CheckTimeInsideTrigger()
    {
        // Wait until the required time has passed
        yield return new WaitForSeconds(requiredTime);

        // If the player stays inside for the required time, trigger the desired action
        if (isInsideTrigger)
        {
            canMove = false;
        }
    }

    private IEnumerator ActAfterSeconds()
    {
        yield return new WaitForSeconds(goTime);
        // Forces the walk animation at once instead of waiting for Animator transitions.
        animator.Play("Enemy1_Walk");
        canMove = true;
    }
}
