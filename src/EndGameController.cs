/*
 * Keeps two saved flags, end-game-plus and traffic enable, in PlayerPrefs and switches scene
 * objects on or off to match them. On Start, the single instance may spawn an NPC from spawnPoint,
 * then applies both flags. The static methods forward to that instance and return null, an empty
 * string or false when there is none. Setting a flag writes PlayerPrefs and then re-applies the
 * status, so the objects change at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGameController : MonoBehaviour
{
    #region SerializeField
    [SerializeField] private GameObject endGamePoint;
    [SerializeField] private GameObject Traffic;
    [SerializeField] private Sprite DefaultIcon;
    [SerializeField] private string DefaultName;
    [SerializeField] private string DefaultLink;
    #endregion
    #region static
    /// <summary>
    /// Set only in Start, so static calls made before any Start has run take the fallback path.
    /// </summary>
    private static EndGameController Instance;
    #endregion
    #region private
    /// <summary>
    /// The spawned NPC's GameObject. It stays null when spawnPoint is unassigned, and then
    /// Show/Hide do nothing.
    /// </summary>
    private GameObject bomj;
    #endregion
    #region
    public SpawnPointNPCAsset spawnPoint;
    #endregion
    #region keys
    /// <summary>
    /// PlayerPrefs keys for the saved flags; changing a string makes previously saved values
    /// unreadable.
    /// </summary>
    private string keyEndGamePlus = "end_game_plus";
    private string keyTrafficEnable = "traffic_enable";
    #endregion

    private void Start()
    {
        // The first instance becomes the one the static methods use. Any later one destroys its
        // own GameObject and does nothing more.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        // The NPC is spawned before ChangeCurrentStatus runs, so the saved end-game flag decides
        // at once whether it is shown.
        if (spawnPoint)
        {
            bomj = spawnPoint.SpawnNpc().gameObject;
        }

        ChangeCurrentStatus();
        ChangeCurrentStatusTraffic();
    }
    #region static
    public static void HideBomjStatic()
    {
        if (Instance)
        {
            Instance.HideBomj();
        }
    }

    public static void ShowBomjStatic()
    {
        if (Instance)
        {
            Instance.ShowBomj();
        }
    }

    private void ShowBomj()
    {
        if (bomj)
        {
            bomj.SetActive(true);
        }
    }

    private void HideBomj()
    {
        if (bomj)
        {
            bomj.SetActive(false);
        }
    }

    public static void SetActivateEndGame(bool isSave)
    {
        if (Instance)
        {
            Instance.SetNewGamePlus(isSave);
        }
    }

    public static void SetActivateTraffic()
    {
        if (Instance)
        {
            Instance.SetEnableTraffic();
        }
    }

    public static Sprite GetIconAppStatic()
    {
        if (Instance)
        {
            return Instance.GetIconApp();
        }
        return null;
    }

    public static string GetNameAppStatic()
    {
        if (Instance)
        {
            return Instance.GetNameApp();
        }
        return string.Empty;
    }

    public static string GetLinkAppStatic()
    {
        if (Instance)
        {
            return Instance.GetLinkApp();
        }
        return string.Empty;
    }
    #endregion
    #region base
    public Sprite GetIconApp()
    {
        return DefaultIcon;
    }

    public string GetNameApp()
    {
        return DefaultName;
    }

    public string GetLinkApp()
    {
        return DefaultLink;
    }

    /// <summary>
    /// A false isSave never clears the flag; it only re-applies the stored state. Nothing in this
    /// class ever writes false back.
    /// </summary>
    public void SetNewGamePlus(bool isSave)
    {
        if (isSave)
        {
            isNewGamePlus = true;
        }
        ChangeCurrentStatus();
    }

    /// <summary>
    /// One-way: traffic can be enabled here, but this class never disables it again.
    /// </summary>
    public void SetEnableTraffic()
    {
        isTrafficEnable = true;
        ChangeCurrentStatusTraffic();
    }

    /// <summary>
    /// Stored as 1 or 0. A missing key reads as 0, so false, and any stored value other than 1 also
    /// reads as false.
    /// </summary>
    private bool isNewGamePlus
    {
        get
        {
            return PlayerPrefs.GetInt(keyEndGamePlus, 0) == 1;
        }
        set
        {
           PlayerPrefs.SetInt(keyEndGamePlus, value ? 1 : 0);
        }
    }

    private bool isTrafficEnable
    {
        get
        {
            return PlayerPrefs.GetInt(keyTrafficEnable, 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(keyTrafficEnable, value ? 1 : 0);
        }
    }
    #endregion
    #region private
    /// <summary>
    /// A true flag shows both the end-game point and the NPC, and a false one hides both. The
    /// static Show/Hide calls override the NPC only until this runs again.
    /// </summary>
    private void ChangeCurrentStatus()
    {
        if (isNewGamePlus)
        {
            ActivateEndGamePoint();
            ShowBomj();
        }
        else
        {
            DisableEndGamePoint();
            HideBomj();
        }
    }

    private void ActivateEndGamePoint()
    {
        if (endGamePoint)
        {
            endGamePoint.SetActive(true);
        }
    }

    private void DisableEndGamePoint()
    {
        if (endGamePoint)
        {
            endGamePoint.SetActive(false);
        }
    }

    /// <summary>
    /// Called from Start and after SetEnableTraffic, so Traffic follows the stored flag each time.
    /// </summary>
    private void ChangeCurrentStatusTraffic()
    {
        if (isTrafficEnable)
        {
            ActivateTrafic();
        }
        else
        {
            DisableTraffic();
        }
    }

    private void ActivateTrafic()
    {
        if (Traffic)
        {
            Traffic.SetActive(true);
        }
    }

    private void DisableTraffic()
    {
        if (Traffic)
        {
            Traffic.SetActive(false);
        }
    }
    #endregion

    /// <summary>
    /// Returns false when no instance exists, even if PlayerPrefs holds 1 for the flag.
    /// </summary>
    public static bool IsNewGame()
    {
        if (Instance)
        {
            return Instance.isNewGamePlus;
        }
        return false;
    }
}
