/*
 * Damages the linked character by 10 when a Player-tagged collider enters this trigger, then
 * destroys the arrow.
 */
using UnityEngine;

public class ArrowDamage : MonoBehaviour
{
    public GameObject character;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other != null)
        {
            if (other.CompareTag("Player"))
            {
                character.GetComponent<CharacterHealth>().TakeDamage(10);
                Destroy(gameObject);
            }
        }
    }

}
