/*
 * Each frame casts a 15-unit ray down from the detection point, and a hit on a Player-tagged
 * collider activates the spike ball and destroys it five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpikeBallDrop : MonoBehaviour
{
    public Transform detectionPoint;
    public GameObject character;
    public GameObject spikeBall;



    // Update is called once per frame
    void Update()
    {
        PerformRaycast();
    }
    void PerformRaycast()
    {
        RaycastHit2D hit = Physics2D.Raycast(detectionPoint.position, Vector2.down, 15f);

        // Once the ball is destroyed this check fails, but until then every frame with a hit
        // starts another coroutine.
        if (spikeBall!= null && hit.collider != null && hit.collider.CompareTag("Player"))
        {
            StartCoroutine(DeactivateAfterSeconds());
        }
    }

    void OnDrawGizmos()
    {

        Gizmos.color = Color.green;
        Gizmos.DrawRay(detectionPoint.position, Vector2.down * 15f);
    }

    private IEnumerator DeactivateAfterSeconds()
    {
        spikeBall.SetActive(true);
        yield return new WaitForSeconds(5f); // Wait for 5 seconds
        Destroy(spikeBall); // Destroy the spike ball
    }

}
