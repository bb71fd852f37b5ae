using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{
    //save as the scene controller script
    //drag all scenario button game objects to inspector
    //drag off a corresponding script with a corresponding onclick
    //choose what function you want to call from the scene controller

    public void NextScene()
    {
        // Relies on build order: the next level must sit at the following index in the build
        // settings.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void PreviousScene()
    {
        // At build index 0 this asks for index -1, which does not exist.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    public void RestartScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
