using UnityEngine;

/// <summary>
/// Kills the player: 100 damage on every frame in which the first collider on a 200-unit rightward
/// ray is tagged "Player".
/// </summary>
public class FalloffDetection : MonoBehaviour
{
    public Transform detectionPoint;
    public GameObject character;

    void Update()
    {
        PerformRaycast();
    }

    void PerformRaycast()
    {
        // Cast a ray to the right
        RaycastHit2D hit = Physics2D.Raycast(detectionPoint.position, Vector2.right, 200);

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
        Gizmos.color = Color.green;
        Gizmos.DrawRay(detectionPoint.position, Vector2.right * 200);
    }
}
