/*
 * Calls Win on the linked game manager once, on the first Player-tagged trigger entry.
 */
using UnityEngine;

public class Victory : MonoBehaviour
{
    public GameObject gameManager;
    private bool hasWon;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && !hasWon)
        {
            hasWon = true;
            gameManager.GetComponent<GameManager>().Win();
        }
    }
}
