/*
 * Keeps one sound-effects player alive across scene loads, and callers play its clips through the
 * static instance.
 */
using UnityEngine;

public class SoundEffectsManager : MonoBehaviour
{
    public AudioSource SFX; // The AudioSource component for sound effects
    public AudioClip coinCollection;
    public AudioClip monsterHurt;
    public AudioClip teleport;
    public AudioClip gameOver;
    public AudioClip win;

    public static SoundEffectsManager instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // Any later copy, such as one placed in a reloaded scene, destroys itself so the first
            // one stays.
            Destroy(gameObject);
        }
    }

    public void PlaySFX(AudioClip clip)
    {
        SFX.PlayOneShot(clip);
    }



}
