/*
 * Every 0.2 seconds, casts a one-unit ray up from the detection point and deals 20 damage to the
 * assigned character if it hits a Player-tagged collider.
 */
using UnityEngine;

public class SpikeDamage : MonoBehaviour
{
    public Transform detectionPoint;
    public GameObject character;
    private float timer = 0f;
    private float interval = 0.2f; // Interval in seconds


    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if (timer >= interval)
        {
            // A player who stays in the ray takes 20 damage about five times a second.
            timer = 0f;
            PerformRaycast();
        }
    }
    void PerformRaycast()
    {
        RaycastHit2D hit = Physics2D.Raycast(detectionPoint.position, Vector2.up, 1);

        if (hit.collider != null && hit.collider.CompareTag("Player"))
        {
            character.GetComponent<CharacterHealth>().TakeDamage(20);

        }
    }

    void OnDrawGizmos()
    {

        Gizmos.color = Color.red;
        Gizmos.DrawRay(detectionPoint.position, Vector2.up * 1);
    }

}
