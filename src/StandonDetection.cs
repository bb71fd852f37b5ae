using UnityEngine;

public class StandonDetection : MonoBehaviour
{
    public Transform detectionPoint;
    public GameObject bridge;


    // Update is called once per frame
    void Update()
    {
        PerformRaycast();
    }
    void PerformRaycast()
    {
        RaycastHit2D hit = Physics2D.Raycast(detectionPoint.position, Vector2.up, 0.5f);

        if (bridge != null && hit.collider != null && hit.collider.CompareTag("Player"))
        {
            // Switching to Dynamic lets gravity drop the bridge.
            bridge.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            // Runs every frame the player stands here while the bridge stands; the bridge is gone
            // about 2 s after the first contact.
            Destroy(bridge, 2.0f);    
        }
    }

    void OnDrawGizmos()
    {

        Gizmos.color = Color.green;
        Gizmos.DrawRay(detectionPoint.position, Vector2.up * 0.5f);
    }



}
