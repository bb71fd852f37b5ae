using UnityEngine;

public class ArrowPath : MonoBehaviour
{
    public float speed = 5f;

    public Transform target;

    void Start()
    {
    }

    void Update()
    {
        // Calculate the distance to move this frame
        float step = speed * Time.deltaTime;

        // Move towards the target position
        transform.position = Vector3.MoveTowards(transform.position, target.position, step);

        // MoveTowards lands exactly on the target, so the equality check is met on arrival.
        if (transform.position == target.position)
        {
            Destroy(gameObject);
        }
    }
}
