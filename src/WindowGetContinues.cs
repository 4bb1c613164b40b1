/*
 * Continue-offer window that pauses time while it is shown. Declining reloads scene 0. Accepting
 * logs an analytics click and asks for a rewarded video, whose success callback grants one
 * continue, spends it through UseContinues and closes the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class WindowGetContinues : MonoBehaviour {


    public void OnClickButtonDisacard()
    {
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

    public void OnClickButtonAccept()
    {
        MediatorUnityAnalytics.ClickButton("RVButton_onClick");
        // With no AdsManager instance, nothing happens and the window stays open.
        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.ShowRewardedVideo(ADHandleReplaySuccess);
        }
    }


    void ADHandleReplaySuccess()
    {
        GameObject go = GameObject.FindGameObjectWithTag("Player");
        CharLife charLife = go.GetComponent<CharLife>();
        charLife.Continues += 1;
        charLife.UseContinues();
        GameMenu.Instance.OnBack();
    }
}
