using UnityEngine;

/// <summary>
/// Kills the player: 100 damage on every frame in which the first collider on a 200-unit leftward
/// ray is tagged "Player".
/// </summary>
public class FalloffDetection2: MonoBehaviour
{
    public Transform detectionPoint;
    public GameObject character;

    void Update()
    {
        PerformRaycast();
    }

    void PerformRaycast()
    {
        // Cast a ray to the left
        RaycastHit2D hit = Physics2D.Raycast(detectionPoint.position, Vector2.left, 200);

        // Check if the ray hits something
        if (hit.collider != null)
        {
            // Check if the hit object has the tag 'Player'
            if (hit.collider.CompareTag("Player"))
            {
                // 100 matches CharacterHealth's default maxHealth. Repeated hits are absorbed by
                // its isDead guard.
                character.GetComponent<CharacterHealth>().TakeDamage(100);
            }
        }
    }

    void OnDrawGizmos()
    {
        // Draw a ray in the Scene editor to visualize the raycast
        Gizmos.color = Color.red;
        Gizmos.DrawRay(detectionPoint.position, Vector2.left * 200);
    }
}
