/*
 * Runs one bomb's defusing sequence. When the player enters its trigger, input is frozen, the
 * player turns toward the bomb and kneels through a swapped animator. When the kneel ends, a panel
 * loaded from Resources is shown with this bomb's options. Solving the panel stands the player up
 * and marks the bomb inactive, and once no active bomb remains in the scene the scene's BaseQuest
 * is completed. Damage, quest completion and quest timeout each close the panel and either stand
 * the player up or snap the animator back, with an explosion on failure. A non-null _UIGame means
 * the panel is open.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityStandardAssets.Characters.ThirdPerson;

public class BombDemining : MonoBehaviour
{
    [SerializeField]
    public Options[] _options;
    [SerializeField]
    private GameObject _prefabBigExplosion;
    [SerializeField]
    private GameObject _bomb;
    [SerializeField]
    private RuntimeAnimatorController _runtimeAnimatorController;

    [SerializeField]
    private UnityEvent _onComplete = new UnityEvent();

    [SerializeField]
    private UnityEvent _onOut = new UnityEvent();

    [SerializeField]
    private string _nameresource = "CanvasSimonGame";

    private GameObject _UIGame;
    private BombDeminingSwitchAnimatorControler _bombDeminingSwitchAnimatorControler;
    /// <summary>
    /// True from trigger entry until the kneel finishes, and again after standing up;
    /// OnDamagePlayer uses it to tell whether the kneel is still playing.
    /// </summary>
    private bool _sitting;
    private bool _isDamage;
    private bool _isActive = true;

    private void OnEnable()
    {
        GTAQuestSystem.OnQuestCompleted += OnQuestComplete;
        // Needs a current event quest at enable time, and the same instance must still be current
        // in OnDisable for the unsubscribe to match.
        EventQuestSystem.Instance.CurrentBaseEventQuest.OnTimeOut += CurrentBaseEventQuestOnOnTimeOut;
    }

    private void CurrentBaseEventQuestOnOnTimeOut()
    {
        
        // With no panel open the player is not defusing this bomb, so the timeout only spawns the
        // explosion, which is removed after two seconds.
        if (_UIGame == null)
        {
            Destroy(Instantiate(_prefabBigExplosion, _bomb.transform.position, transform.rotation).gameObject, 2f);
            return;
        }
        CloseGameWindow();
        _bomb.SetActive(false);
        // FastBackSwitch restores the previous controller and pose at once, skipping the stand-up
        // animation, so the component can be destroyed right away.
        _bombDeminingSwitchAnimatorControler.FastBackSwitch();
        Destroy(_bombDeminingSwitchAnimatorControler);
        SetStateInputController(true);
        _onComplete.Invoke();
    }

    private void OnDisable()
    {
        GTAQuestSystem.OnQuestCompleted -= OnQuestComplete;
        EventQuestSystem.Instance.CurrentBaseEventQuest.OnTimeOut -= CurrentBaseEventQuestOnOnTimeOut;
    }

    private void CloseGameWindow()
    {
        if (_UIGame)
        {
            _UIGame.SetActive(false);
            Destroy(_UIGame);
        }
    }

    public int GetActiveBomb()
    {
        // Counts every BombDemining found in the scene, this one included; for example, three
        // bombs with two solved gives 1.
        var bombs = FindObjectsOfType<BombDemining>();
        var retVal = 0;
        foreach (var bomb in bombs)
        {
            if(bomb._isActive) retVal++;
        }
        return retVal;
    }

    private void OnSimonGameComplete()
    {
        if (_UIGame == null)
        {
            return;
        }

        CloseGameWindow();
        _bombDeminingSwitchAnimatorControler.StendingUp();
        _isActive = false;

        // Only the last bomb solved completes the quest; earlier ones just stand the player up.
        if (GetActiveBomb() <= 0)
        {
            var quest = FindObjectOfType<BaseQuest>();
            if (quest) quest.Completed(true);
        }
    }

    private void OnQuestComplete(bool state)
    {
        // Both branches return early when no panel is open, so _onComplete fires only for a bomb
        // the player was working on.
        if (state)
        {
            if (_UIGame == null)
            {
                return;
            }
            CloseGameWindow();
            _bombDeminingSwitchAnimatorControler.StendingUp();
            // The delay leaves time for the stand-up animation to play.
            Destroy(_bombDeminingSwitchAnimatorControler, 3f);
        }
        else
        {
            if (_UIGame == null)
            {
                Destroy(Instantiate(_prefabBigExplosion, _bomb.transform.position, transform.rotation).gameObject, 2f);
                return;
            }
            
            CloseGameWindow();
            _bomb.SetActive(false);
            _bombDeminingSwitchAnimatorControler.FastBackSwitch();
            Destroy(_bombDeminingSwitchAnimatorControler);
            SetStateInputController(true);
            Destroy(Instantiate(_prefabBigExplosion, _bomb.transform.position, transform.rotation).gameObject, 2f);
        }

        _onComplete.Invoke();
    }

    private void SetStateInputController(bool state)
    {
        var player = GameObject.FindGameObjectWithTag("Player");
        player.GetComponent<GTAThirdPersonUserControl>().enabled = state;
        player.GetComponent<GTAThirdPersonCharacter>().enabled = state;
        // Disabled control scripts and a kinematic rigidbody keep input and physics from moving
        // the player while the animator drives the kneel.
        player.GetComponent<Rigidbody>().isKinematic = !state;
    }

    public void OnTriggerEnterPlayer(Transform model)
    {
        // An open panel means defusing is under way, so repeated trigger entries are ignored.
        if (_UIGame != null)
        {
            return;
        }
        GetComponent<IndicateObjOnMap>().enabled = false;
        SetStateInputController(false);
        // A controller already on the animator object is reused as is, so the field keeps its
        // earlier value and no new callbacks are set.
        if (!model.GetComponentInParent<Animator>().gameObject.GetComponent<BombDeminingSwitchAnimatorControler>())
        {
            _bombDeminingSwitchAnimatorControler =
                model.GetComponentInParent<Animator>().gameObject.AddComponent<BombDeminingSwitchAnimatorControler>();
            _bombDeminingSwitchAnimatorControler.SwitchAnimator(_runtimeAnimatorController, OnSitDownKnee,
                OnStandingUp);
        }

        var player = GameObject.FindGameObjectWithTag("Player");
        // Turns the player toward the bomb during the kneel; OnSitDownKnee removes it.
        player.AddComponent<AroundToTarget>().SetTarget(_bomb.transform, 10);

        _sitting = true;
        _isDamage = false;

    }

    private void OnSitDownKnee()
    {
        _UIGame = Instantiate(Resources.Load<GameObject>(_nameresource));
        var quest = FindObjectOfType<BaseQuest>();
        // The panel's countdown starts from the quest's time field, so a BaseQuest must be in the
        // scene.
        var time = quest.time;
        var timerBomb = _UIGame.GetComponentInChildren<TimerBomb>();
        timerBomb.SetNewTime(time);

        var player = GameObject.FindGameObjectWithTag("Player");
        Destroy(player.GetComponent<AroundToTarget>());
        // Replaces the saved bone rotations with the kneeling pose; the position and angles saved
        // in SwitchAnimator stay unchanged.
        _bombDeminingSwitchAnimatorControler.SaveBones();

        var simonGame = _UIGame.GetComponentInChildren<SimonGame>();

        simonGame.onGameComplete.AddListener(OnSimonGameComplete);

        simonGame.SetOptions(_options);
        _sitting = false;
        // Damage during the kneel animation only marks _isDamage; it is acted on here by closing the
        // panel just opened and standing up fast.
        if (_isDamage)
        {
            CloseGameWindow();
            _bombDeminingSwitchAnimatorControler.StendingUp(true);
        }
    }

    private void OnStandingUp()
    {
        _bombDeminingSwitchAnimatorControler.SaveBones();
        Destroy(_bombDeminingSwitchAnimatorControler);
        SetStateInputController(true);
        // _onOut fires only when damage caused the stand-up, not after a solved panel.
        if (_isDamage)
        {
            _onOut.Invoke();
        }

        _sitting = true;
        _isDamage = false;
    }

    public void OnDamagePlayer()
    {
        CloseGameWindow();
        if (_sitting)
        {
            // Speed 100 fast-forwards the kneel so OnSitDownKnee runs almost at once and acts on
            // the flag.
            if(_bombDeminingSwitchAnimatorControler) _bombDeminingSwitchAnimatorControler.GetComponentInParent<Animator>().speed = 100;
            _isDamage = true;
        }
        else
        {
            _isDamage = true;
            if (_bombDeminingSwitchAnimatorControler)
            {
                // The player is already kneeling, so they stand up at speed 5, and OnStandingUp
                // then invokes _onOut.
                _bombDeminingSwitchAnimatorControler.StendingUp(true);
            }
        }
    }

    [Serializable]
    public class Options
    {
        [SerializeField]
        private int _countCombinations;

        [SerializeField]
        private float _timeCombinations;

        public int CountCombinations
        {
            get
            {
                return _countCombinations;
            }
        }

        public float TimeCombinations
        {
            get
            {
                return _timeCombinations;
            }
        }
    }
}
