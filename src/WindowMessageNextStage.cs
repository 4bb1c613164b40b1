/*
 * Stage-retry window that pauses time while it is shown. Play spends one of the player's
 * continues, restarts the last stage through the scene's ManagerGameProgress, refills health to
 * MaxHealth and closes the menu. Discard resets the saved IndexLevel to 0 and reloads scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using ManagerGameProgress;

public class WindowMessageNextStage : MonoBehaviour {

    public void OnClickPlay()
    {
        CharLife charLife = GameObject.FindGameObjectWithTag("Player").GetComponent<CharLife>();

        charLife.Continues -= 1;

        ManagerGameProgress.ManagerGameProgress managerGameProgress = FindObjectOfType<ManagerGameProgress.ManagerGameProgress>();

        managerGameProgress.RestartLastStage();

        charLife.currentHealth = charLife.MaxHealth;

        GameMenu.Instance.OnBack();
    }

    public void OnClickDiscard()
    {
        PlayerPrefs.SetInt("IndexLevel", 0);
        PlayerPrefs.Save();
        SceneManager.LoadScene(0);
    }

  

    public void OnEnable()
    {
        Time.timeScale = 0f;
    }

    public void OnDisable()
    {
        Time.timeScale = 1f;
    }
}
