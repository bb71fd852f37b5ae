using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Enemy that walks until it hits an "Invisible"-tagged marker, then turns, and stops to attack
/// once the player has stayed in its trigger for requiredTime.
/// </summary>
public class Patrol5 : MonoBehaviour
{
    public float speed;
    private bool moveRight;
    public Transform groundDetection;
    public Transform mainCharacter;
    public GameObject Checkpoint1;
    public GameObject Checkpoint2;
    public Animator animator;
    Rigidbody2D rb;

    public Transform attackPoint;
    public float attackRange = 0.5f;
    public LayerMask playerLayers;
    public int attackDamage = 10;
    public float attackRate = 2f;
    private float nextAttack = 0f;

    public float requiredTime = 1.0f; // How long the target must stay inside the trigger (seconds)
    public float goTime = 1.0f; // How long the target must be outside the trigger (seconds)     



    private bool isInsideTrigger = false;
    private Coroutine stayCoroutine;
    private Coroutine callCoroutine;

    private bool canMove = true;




    // Start is called before the first frame update
    void Start()
    {
        moveRight = true;    
        rb = GetComponent<Rigidbody2D>();
        // Starts in the walk state instead of the controller's default state.
        animator.Play("Enemy5_Walk");
    }

    void Attack()
    {
        Collider2D[] hitPlayers = Physics2D.OverlapCircleAll(attackPoint.position, attackRange, playerLayers);

        foreach (Collider2D hitPlayer in hitPlayers)
        {
            hitPlayer.GetComponent<CharacterHealth>().TakeDamage(attackDamage);

        }
    }



    void OnDrawGizmosSelected()
    {
        if (attackPoint == null)
        {
            return;
        }

        Gizmos.DrawWireSphere(attackPoint.position, attackRange);
    }
    // Update is called once per frame
    void Update()
    {
        if (canMove)
        {
            // Translate works in local space, so after the -180 Y turn this same right vector
            // moves the enemy left.
            transform.Translate(Vector2.right * speed * 3f * Time.deltaTime);
        }
        // Translate leaves the body's velocity at zero, so while walking the walk speed stands in
        // for it.
        Vector2 velocity = canMove ? Vector2.right * speed * 3f : rb.velocity;

        animator.SetFloat("Speed", velocity.magnitude);

        // The ray points up from groundDetection; only a collider tagged "Invisible" above that
        // point turns the enemy.
        RaycastHit2D checkInvisible = Physics2D.Raycast(groundDetection.position, Vector2.up, 100f);


        if (checkInvisible.collider != null && checkInvisible.collider.CompareTag("Invisible"))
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

        // Attacks only while stopped; with attackRate 2 the next attack is at least 1 / 2 = 0.5 s
        // later.
        if (!canMove && Time.time >= nextAttack)
        {
            Attack();
            animator.SetTrigger("isAttack");
            // A zero attackRate would make this interval infinite, so no second attack would
            // follow.
            nextAttack = Time.time + 1f / attackRate;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        

        // Check if the entering object is the target (e.g., player)
        if (other.CompareTag("Player"))
        {
            // Start the coroutine to check if the target stays inside the trigger for the required time
            if (callCoroutine != null)
            {
                StopCoroutine(callCoroutine);
            }
            isInsideTrigger = true;
            // stayCoroutine is overwritten without stopping an older run, so two entries start two
            // checks.
            stayCoroutine = StartCoroutine(CheckTimeInsideTrigger());
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        
        // Check if the exiting object is the target
        if (other.CompareTag("Player"))
        {
            isInsideTrigger = false;
            if (stayCoroutine != null)
            {
                StopCoroutine(stayCoroutine);
            }
            // Movement resumes only after goTime; re-entering before then stops this call.
            callCoroutine = StartCoroutine(ActAfterSeconds()); // When the player leaves, call for a new method

        }
    }

    public void Disable()
    {
        enabled = false;
    }

    private IEnumerator CheckTimeInsideTrigger()
    {
        yield return new WaitForSeconds(requiredTime);

        // After waiting for the required time, check if the target is still inside the trigger
        if (isInsideTrigger)
        {
            // canMove stays false until ActAfterSeconds finishes.
            canMove = false;
        }
    }

    private IEnumerator ActAfterSeconds()
    {
        yield return new WaitForSeconds(goTime);

        animator.Play("Enemy5_Walk");
        canMove = true;

    }


}
