using UnityEngine;

/// <summary>
/// Spawns one arrow every 0.8 s while the first collider on a 12-unit rightward ray is tagged
/// "Player".
/// </summary>
public class InstantiateArrow : MonoBehaviour
{
    public Transform instantiatePoint;
    public Transform detectionPoint;
    public GameObject arrow;
    private float timer = 0;
    float interval = 0.8f;

    void Update()
    {
        // Increment the timer by the time passed since the last frame
        timer += Time.deltaTime;

        // Check if the interval has passed
        if (timer >= interval)
        {
            // Resetting to zero instead of subtracting drops the overshoot, so the real period
            // runs slightly above 0.8 s at low frame rates.
            timer = 0;
            PerformRaycast();
        }
    }

    void PerformRaycast()
    {
        // Cast a ray to the right
        RaycastHit2D hit = Physics2D.Raycast(detectionPoint.position, Vector2.right, 12);

        // Check if the ray hits something
        if (hit.collider != null)
        {
            // Check if the hit object has the tag 'Player'
            if (hit.collider.CompareTag("Player"))
            {
                GameObject newArrow = Instantiate(arrow, instantiatePoint.position, Quaternion.identity);

                // Activated explicitly, so the arrow template can stay inactive in the scene.
                newArrow.SetActive(true);
            }
        }
    }

    void OnDrawGizmos()
    {
        // Draw a ray in the Scene editor to visualize the raycast
        Gizmos.color = Color.green;
        Gizmos.DrawRay(detectionPoint.position, Vector2.right * 12);
    }
}
