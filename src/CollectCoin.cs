/*
 * When a Player-tagged collider enters the trigger, plays the coin sound, adds one to the
 * character's coin count, shows the total in the label and destroys the coin.
 */
using TMPro;
using UnityEngine;

public class CollectCoin : MonoBehaviour
{
    public GameObject character;
    public TextMeshProUGUI amount;
    SoundEffectsManager soundEffectsManager;

    void Awake()
    {
        // Get the SoundEffectsManager component
        soundEffectsManager = GameObject.FindGameObjectWithTag("SFX").GetComponent<SoundEffectsManager>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            soundEffectsManager.PlaySFX(soundEffectsManager.coinCollection);
            character.GetComponent<NewBehaviourScript>().coins += 1;
            // The label shows the count after an x, so 3 coins display as x3.
            amount.text = "x" + character.GetComponent<NewBehaviourScript>().coins.ToString();
            Destroy(gameObject);
        }
    }

}
