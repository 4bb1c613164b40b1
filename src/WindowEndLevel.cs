/*
 * Level-complete window that shows itself three seconds after an NPC tagged Boss dies, pausing
 * time; the next-level button hides it and resumes time. It listens through NPCEventMaster,
 * subscribing in OnEnable or, if the hub did not exist yet, later in Update, while the subscribe
 * flag prevents a second handler.
 */
using UnityEngine;
using UnityEngine.UI;
using ManagerGameProgress;

public class WindowEndLevel : MonoBehaviour {

    public ManagerGameProgress.ManagerGameProgress _managerGameProgress;

    [SerializeField] private Text _textLevelComplete = null;
  
    [SerializeField] string _idLevelComplite = "LevelXComplete";

    [SerializeField] GameObject _goWindow = null;

    /// <summary>
    /// Set while subscribed to the hub, so Update does not subscribe again.
    /// </summary>
    bool subscribe = false;


    public void OnEnable()
    {
        if(NPCEventMaster.Instance)
        {
            subscribe = true;
            NPCEventMaster.Instance.OnNPCDied += OnNPCDied;
        }
    }

    public void OnDisable()
    {
        if(NPCEventMaster.Instance)
        {
            subscribe = false;
            NPCEventMaster.Instance.OnNPCDied -= OnNPCDied;
        }
    }
    private void Update()
    {
        if (!subscribe && NPCEventMaster.Instance)
        {
            subscribe = true;
            NPCEventMaster.Instance.OnNPCDied += OnNPCDied;
        }
    }
    public void OnButtonNextLevelClick()
    {
        _goWindow.SetActive(false);
        Time.timeScale = 1f;
    }
    public void OnNPCDied(GameObject go, CharLife charLife)
    {
        if (charLife.gameObject.CompareTag("Boss"))
        {
            // Invoke delays run on scaled time, so the three seconds pass in game time before
            // ShowWindow pauses everything.
            Invoke("ShowWindow", 3);
        }
    }
    void ShowWindow()
    {
        _goWindow.SetActive(true);
        Time.timeScale = 0f;
    }
    public void NewLevel(int level)
    {
        string text = XLocalization.Get(_idLevelComplite);
        string value = _managerGameProgress.Level.ToString();
        // Each capital X in the localized text becomes the level number; for example, "Level X
        // complete" with Level 4 gives "Level 4 complete".
        _textLevelComplete.text = text.Replace("X", value);
    }
}
