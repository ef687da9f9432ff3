/*
 * Loads the scene named Game asynchronously when GameStart runs.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public void GameStart()
    {
        SceneManager.LoadSceneAsync("Game");
    }
}
