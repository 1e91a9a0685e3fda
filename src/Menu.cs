/*
 * Button handlers for the menu: PlayGame loads one of the next two scenes in build order at
 * random, and QuitGame exits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public void PlayGame()
    {
        // The int overload excludes 2, so rand is 0 or 1 with equal odds.
        int rand = Random.Range(0, 2);
        if (rand == 0)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        if (rand == 1)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 2);
        }

    }
    public void QuitGame()
    {
        Debug.Log("Quit");
        Application.Quit();
    }
}
