/*
 * Level-select window that enables only the buttons whose child index is at most the saved
 * IndexLevel. The debug actions rewrite that save and call Start again to refresh the buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowSelectLevel : MonoBehaviour {

    [SerializeField] private Transform _panelButtons = null;

    public void Start()
    {
        int level = PlayerPrefs.GetInt("IndexLevel", 0);

        for(int i = 0, count = _panelButtons.transform.childCount; i < count; i++)
        {
            // With IndexLevel 2, buttons 0, 1 and 2 are clickable and all later ones are locked.
            _panelButtons.GetChild(i).GetComponent<Button>().interactable = i <= level;
        }
    }

    public void DebuggerUnlockAllLevels()
    {
        PlayerPrefs.SetInt("IndexLevel", 5);
        PlayerPrefs.Save();
        this.Start();
    }

    public void DebuggerNewgame()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        this.Start();
    }
}
