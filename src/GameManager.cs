/*
 * Gathers end-of-game and menu actions. GameOver and Win show their panels and play a sound, and
 * Win also hides the character. Help and Close toggle the help panel. Restart and MainMenu go
 * through the SceneController on sceneManager, and Quit exits the application. Awake must find the
 * SFX-tagged object first, because GameOver and Win read their clips from it.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public GameObject gameOverUI;
    public GameObject winUI;
    public GameObject helpUI;
    public GameObject sceneManager;
    SoundEffectsManager soundEffectsManager;

    public GameObject character;

    void Awake()
    {
        // Get the SoundEffectsManager component
        soundEffectsManager = GameObject.FindGameObjectWithTag("SFX").GetComponent<SoundEffectsManager>();
    }

    public void GameOver()
    {
        gameOverUI.SetActive(true);
        SoundEffectsManager.instance.PlaySFX(soundEffectsManager.gameOver);
    }

    public void Help()
    {
        helpUI.SetActive(true);
    }

    public void Close()
    {
        helpUI.SetActive(false);
    }

    public void Win()
    {
        winUI.SetActive(true);
        SoundEffectsManager.instance.PlaySFX(soundEffectsManager.win);
        character.SetActive(false);
    }

    public void Restart()
    {
        sceneManager.GetComponent<SceneController>().RestartScene();
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void MainMenu()
    {
        sceneManager.GetComponent<SceneController>().LoadScene("MainMenu");
    }
}
