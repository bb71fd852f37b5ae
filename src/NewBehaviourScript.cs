/*
 * Drives the player. Update reads the movement axes and the space key. FixedUpdate turns that
 * input into impulses for walking, jumping and slopes. The trigger callbacks set isJumping from
 * Platform and Slope contacts. Attack damages enemy colliders near attackPoint, routing by tag to
 * the matching enemy class. Disable turns the component off, which stops both Update and
 * FixedUpdate.
 */
using UnityEngine;


public class NewBehaviourScript : MonoBehaviour
{
    // RIGID BODY
    private Rigidbody2D rb2D;

    // MOVEMENT
    private float moveSpeed;
    private float jumpForce;
    private bool isJumping;

    // INPUT
    private float moveHorizontal;
    private float moveVertical;

    // FLIP
    private bool facingRight = true;

    // GROUND CHECK COMPONENTS
    public Transform groundCheck;

    // ANIMATION
    public Animator animator;

    // ATTACK
    public Transform attackPoint;
    public float attackRange = 0.5f;
    public LayerMask enemyLayers;
    public int attackDamage = 40;
    public float attackRate = 2f;
    /// <summary>
    /// Time.time before which attacks are ignored; it starts at 0, so the first attack is allowed
    /// at once.
    /// </summary>
    float nextAttack;

    // COINS AMOUNT
    public int coins;

    // SLOPE
    public LayerMask slopeLayer;

    // Initializer
    void Start()
    {
        rb2D = gameObject.GetComponent<Rigidbody2D>();
        moveSpeed = 1.3f;
        jumpForce = 35f;
        isJumping = false;
    }

    void Attack()
    {
        Collider2D[] hitEnemies = Physics2D.OverlapCircleAll(attackPoint.position, attackRange, enemyLayers);

        foreach (Collider2D enemy in hitEnemies)
        {
            // Each collider is matched by tag to one enemy class; a collider with none of these
            // tags is skipped.
            if (enemy.CompareTag("Enemy1"))
            {
                enemy.GetComponent<Enemy>().TakeDamage(attackDamage);
            }
            else if (enemy.CompareTag("Enemy2"))
            {
                enemy.GetComponent<Enemy2>().TakeDamage(attackDamage);
            }
            else if (enemy.CompareTag("Enemy3"))
            {
                enemy.GetComponent<Enemy3>().TakeDamage(attackDamage);
            }
            else if (enemy.CompareTag("Enemy4"))
            {
                enemy.GetComponent<Enemy4>().TakeDamage(attackDamage);
            }
            else if (enemy.CompareTag("Enemy5"))
            {
                enemy.GetComponent<Enemy5>().TakeDamage(attackDamage);
            }
        }
    }

    void OnDrawGizmosSelected()
    {
        if (attackPoint == null)
            return;

        Gizmos.DrawWireSphere(attackPoint.position, attackRange);
    }

    void Update()
    {
        moveHorizontal = Input.GetAxisRaw("Horizontal");
        animator.SetFloat("Speed", Mathf.Abs(moveHorizontal));

        moveVertical = Input.GetAxisRaw("Vertical");

        if (Time.time >= nextAttack)
        {
            // Attacks only while standing still, since Speed holds the absolute horizontal input
            // and any held direction blocks it.
            if (Input.GetKeyDown("space") && animator.GetFloat("Speed") < 0.01)
            {
                animator.SetBool("isAttack", true);
                Attack();
                // attackRate is attacks per second, so at 2 the next attack opens 0.5 seconds
                // later.
                nextAttack = Time.time + 1f / attackRate;
            }
        }

        if (Input.GetKeyUp("space"))
        {
            animator.SetBool("isAttack", false);
        }
    }

    void FixedUpdate()
    {
        // Input inside the 0.1 dead zone is ignored. Each physics step adds a further impulse, so
        // velocity builds while the key is held instead of being set directly.
        if (moveHorizontal > 0.1f || moveHorizontal < -0.1f)
        {
            rb2D.AddForce(new Vector2(moveHorizontal * moveSpeed, 0), ForceMode2D.Impulse);
        }

        // facingRight records the current direction, so Flip runs only when the input sign
        // changes.
        if (moveHorizontal > 0 && !facingRight)
        {
            Flip();
        }
        else if (moveHorizontal < 0 && facingRight)
        {
            Flip();
        }

        // isJumping false means grounded. A full press pushes up by 35 and repeats each step until
        // leaving the Platform trigger sets isJumping.
        if (!isJumping && moveVertical > 0.1f)
        {
            rb2D.AddForce(new Vector2(0, moveVertical * jumpForce), ForceMode2D.Impulse);
        }

        RaycastHit2D slopeHit = Physics2D.Raycast(groundCheck.position, Vector2.down, 2f, slopeLayer);


        // slopeHit counts as true when the ray hit a collider. On a slope whose normal has x
        // beyond ±0.1, the body is pushed against that x: a normal of (0.5, 0.87) gives (-0.65,
        // -0.975).
        if (isJumping && slopeHit && Mathf.Abs(slopeHit.normal.x) > 0.1f)
        {
            rb2D.AddForce(new Vector2(-slopeHit.normal.x * moveSpeed, -slopeHit.normal.x * moveSpeed * 1.5f), ForceMode2D.Impulse);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Platform")
        {
            isJumping = false;
        }

        // Entering a Slope counts as airborne, which blocks jumping and enables the slope push
        // above.
        if (collision.gameObject.tag == "Slope")
        {
            isJumping = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Platform")
        {
            isJumping = true;
        }
    }

    private void Flip()
    {
        facingRight = !facingRight;
        Vector3 scaler = transform.localScale;
        // Negating the x scale mirrors the sprite, for example from 1 to -1.
        scaler.x *= -1;
        transform.localScale = scaler;
    }

    public void Disable()
    {
        this.enabled = false;
    }
}
