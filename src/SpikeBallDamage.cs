/*
 * Deals 30 damage to the assigned character, not the entering collider, and only on the first
 * Player-tagged entry.
 */
using UnityEngine;

public class SpikeBallDamage : MonoBehaviour
{
    public GameObject character;
    private bool hasTriggered = false;


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && !hasTriggered)
        {
            character.GetComponent<CharacterHealth>().TakeDamage(30);
            hasTriggered = true;
            
        }
    }


}
