using UnityEngine;

/// <summary>
/// Every 0.2 s, two opposing 16-unit rays are checked. Each ray that finds the player deals 50
/// damage.
/// </summary>
public class LavaDamage : MonoBehaviour
{
    public GameObject character;
    public Transform detectionPoint;
    public Transform detectionPoint2;

    float interval = 0.2f;
    float timer = 0;

    void Update()
    {
        timer += Time.deltaTime;

        // Check if the interval has passed
        if (timer >= interval)
        {
            // Resetting to zero instead of subtracting drops the overshoot, so checks come
            // slightly less often than every 0.2 s.
            timer = 0;
            PerformRaycast();
        }
    }

    void PerformRaycast()
    {
        // Cast a ray to the right
        RaycastHit2D hit = Physics2D.Raycast(detectionPoint.position, Vector2.right, 16);

        // Check if the ray hits something
        if (hit.collider != null)
        {
            // Check if the hit object has the tag 'Player'
            if (hit.collider.CompareTag("Player"))
            {
                character.GetComponent<CharacterHealth>().TakeDamage(50);
            }
        }

        // Both rays can hit in the same check, dealing 100 in one tick. With the default maxHealth
        // of 100, two hits are fatal.
        RaycastHit2D hit2 = Physics2D.Raycast(detectionPoint2.position, Vector2.left, 16);

        if (hit2.collider != null)
        {
            if (hit2.collider.CompareTag("Player"))
            {
                character.GetComponent<CharacterHealth>().TakeDamage(50);
            }
        }
    }

    void OnDrawGizmos()
    {
        // Draw a ray in the Scene editor to visualize the raycast
        Gizmos.color = Color.green;
        Gizmos.DrawRay(detectionPoint.position, Vector2.right * 16);
    }
}
