/*
 * When a Player-tagged collider enters the trigger, plays the teleport sound and loads the
 * previous scene in build order through the linked scene controller.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Teleport2 : MonoBehaviour
{
    SoundEffectsManager soundEffectsManager;
    public GameObject sceneManager;

    private void Awake()
    {
        soundEffectsManager = GameObject.FindGameObjectWithTag("SFX").GetComponent<SoundEffectsManager>();
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            SoundEffectsManager.instance.PlaySFX(soundEffectsManager.teleport);
            sceneManager.GetComponent<SceneController>().PreviousScene();
        }
    }
}
