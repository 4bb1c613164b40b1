/*
 * End-of-game window that pauses the game by setting Time.timeScale to 0 while it is enabled and
 * sets it back to 1 when it is disabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WindowEndGame : MonoBehaviour {

    public GameObject endlessGameMode;

    void OnEnable()
    {
        Time.timeScale = 0f;
    }

    void OnDisable()
    {
        Time.timeScale = 1f;
    }
    /// <summary>
    /// Кнопка [продолжить игру]
    /// </summary>
    public void OnButtonClickContinueGame()
    {
        endlessGameMode.SetActive(true);
        GameMenu.Instance.OnBack();
    }
    /// <summary>
    /// Кнопка [Новая игра]
    /// </summary>
    public void OnButtonClickNewGame()
    {
        // A new game wipes every saved PlayerPrefs key and then reloads the scene at build index
        // 0.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        SceneManager.LoadScene(0);
    }
}
