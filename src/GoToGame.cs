/*
 * Starts loading the "Game" scene asynchronously when Go is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToGame : MonoBehaviour
{
    public void Go()
    {
        SceneManager.LoadSceneAsync("Game");
    }
}
