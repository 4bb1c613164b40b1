/*
 * Runs a Simon-style memory game on the child buttons of a panel. A nested Core class builds one
 * random button sequence and checks each click against it. It raises events that this component
 * turns into coroutines for playback, lamp progress and penalties. SetOptions must come before
 * StartGame, because Core reads the options array to size each stage. Each stage replays a longer
 * prefix of the same sequence. A wrong click takes time from the bomb timer and the quest, then
 * restarts from stage 0 with a fresh sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public class SimonGame : MonoBehaviour
{
    [SerializeField] public SelectImage[] _imagesButton;

    [SerializeField] private RectTransform _panelButtons;
    [SerializeField] private PanelLamps _panelLamps;

    private TimerBomb _timerBomb;
    private Core _game;
    /// <summary>
    /// Set when a stage's playback starts and cleared at its end; OnClick ignores input while it is
    /// true.
    /// </summary>
    private bool _workingCoroutine;
    /// <summary>
    /// Buttons of the current stage in playback order, used to detect running blinks and to detach
    /// listeners on destroy.
    /// </summary>
    private Transform[] _lastButtons;
    [SerializeField] private GameObject _panelHint;
    [SerializeField] private GameObject _panelLock;

    private List<UnityAction> _listActionOnCClick = new List<UnityAction>();

    private BombDemining.Options[] _options;
    /// <summary>
    /// Seconds taken from both the bomb timer and the quest on each wrong click.
    /// </summary>
    [SerializeField] private float _timeForfeit = 60;
    [SerializeField] private float _deleayStart = 1f;

    public UnityEvent onGameComplete = new UnityEvent();

    private class Core : Object
    {
        public class NextStageEvent : UnityEvent<Transform[]>
        {
        }

        public class NextItemEvent : UnityEvent<Transform>
        {
        }

        public UnityEvent onWinGame = new UnityEvent();

        public UnityEvent onGameOver = new UnityEvent();

        public NextStageEvent onNextStage = new NextStageEvent();

        public NextItemEvent onNextItem = new NextItemEvent();

        /// <summary>
        /// The popped stage; its top is the next button the player must click.
        /// </summary>
        private Stack<Transform> _sequenceCurrent;

        /// <summary>
        /// One stack per stage, with stage 0 on top.
        /// </summary>
        private Stack<Stack<Transform>> _sequenceStack = new Stack<Stack<Transform>>();

        private Transform lastTransform;

        private int _stage;
        public int Stage => _stage;

        public void StartGame(Transform panelButtons, BombDemining.Options[] options)
        {
            // The last option must have the largest count: the full sequence is built once at that
            // length, and every earlier stage reuses a prefix of it, so a larger earlier count
            // would index past its end.
            int countCombinations = options[options.Length - 1].CountCombinations;

            List<Transform> sequenceFull = new List<Transform>();
            for (int i = 0; i < countCombinations; i++)
            {
                Transform randomTransform;

                // Rerolls until the pick differs from the previous button, so no button appears
                // twice in a row; this requires at least two child buttons.
                do
                {
                    randomTransform = panelButtons.GetChild(Random.Range(0, panelButtons.childCount));
                } while (i >= 1 && sequenceFull[i - 1] == randomTransform);


                sequenceFull.Add(randomTransform);
            }

            // Stages are pushed last to first so stage 0 ends on top, and each stage's items are
            // pushed in reverse so Peek gives its first one. Example: counts 3 and 5 with sequence
            // A B C A D give stage 0 popping A, B, C and stage 1 popping A, B, C, A, D.
            for (int i = options.Length - 1; i >= 0; i--)
            {
                Stack<Transform> s = new Stack<Transform>();
                int countBuffer = options[i].CountCombinations;
                for (int j = countBuffer - 1; j >= 0; j--)
                    s.Push(sequenceFull[j]);
                _sequenceStack.Push(s);
            }

            _sequenceCurrent = _sequenceStack.Pop();
            // Stack.ToArray lists items in pop order, so the array matches both playback order and
            // the expected click order.
            onNextStage.Invoke(_sequenceCurrent.ToArray());
        }

        public void TryPlayerMove(Transform clickTransform)
        {
            if (_sequenceCurrent.Peek() == clickTransform)
            {
                _sequenceCurrent.Pop();
                if (_sequenceCurrent.Count <= 0)
                {
                    // _stage counts completed stages, so it is also the index of the stage loaded
                    // next into _sequenceCurrent.
                    _stage++;

                    if (_sequenceStack.Count == 0)
                    {
                        onWinGame.Invoke();
                        return;
                    }

                    _sequenceCurrent = _sequenceStack.Pop();
                    onNextStage.Invoke(_sequenceCurrent.ToArray());
                    return;
                }

                onNextItem.Invoke(_sequenceCurrent.Peek());
            }
            else
            {
                // A wrong click leaves the stacks as they are; the owner discards this Core and
                // builds a new one.
                onGameOver.Invoke();
            }
        }
    }

    [ContextMenu("Complete")]
    public void InspectorComplete()
    {
        OnWinGame();
    }

    public void SetOptions(BombDemining.Options[] options)
    {
        _options = options;
    }

    private void Start()
    {
        _timerBomb = FindObjectOfType<TimerBomb>();
        MakeActionsClick(_panelButtons);

        // With time scale 0, every WaitForSeconds in the coroutines stalls until
        // OnCliclTutorialBtn sets the scale back to 1.
        Time.timeScale = 0;
    }

    private void OnDestroy()
    {
        if (_lastButtons != null)
        {
            foreach (Transform t in _lastButtons)
            {
                Button button = t.GetComponent<Button>();

                if (button)
                    button.onClick.RemoveAllListeners();
            }
        }
    }

    public void StartGame()
    {
        // Core.StartGame raises onNextStage synchronously, so stage 0 playback is already started
        // when this method returns.
        _game = new Core();

        _game.onWinGame.AddListener(OnWinGame);
        _game.onGameOver.AddListener(OnGameOver);
        _game.onNextStage.AddListener(OnNextStage);
        _game.onNextItem.AddListener(OnNextItem);

        _game.StartGame(_panelButtons, _options);
    }

    private void OnWinGame()
    {
        StartCoroutine(ProgressUIUpdate(3, true));
    }

    private void OnGameOver()
    {
        StartCoroutine(ProcessGameOver());
    }

    private void OnNextStage(Transform[] buttons)
    {
        _lastButtons = buttons;
        // Blocks clicks until the playback coroutine clears this flag.
        _workingCoroutine = true;
        StartCoroutine(ProgressUIUpdate(_game.Stage, buttons));
    }

    private void OnNextItem(Transform button)
    {
    }

    private void SetLowSpeed()
    {
        SetSpeedBlink(8, .95f);
    }

    private void SetFastSpeed()
    {
        SetSpeedBlink(24, .316f);
    }

    public void SetSpeedBlink(float speed, float timeClose)
    {
        foreach (var imageButton in _imagesButton)
        {
            imageButton.SpeedBlink = speed;
            imageButton.TimeClose = timeClose;
        }
    }

    private void OnClick(Transform self)
    {
        bool isSelectingImg = false;
        // A blink still running on any button of the current stage blocks the next click, for
        // example the feedback from the previous click.
        foreach (var buttonTransform in _lastButtons)
        {
            if (buttonTransform.GetComponent<SelectImage>().enabled)
            {
                isSelectingImg = true;
                break;
            }
        }

        if (_workingCoroutine || !_timerBomb.StatusDoneCorutineTimer || isSelectingImg)
        {
            return;
        }

        SelectImage selectItem = self.GetComponent<SelectImage>();

        // Disabling first puts the component through an off/on cycle even when it is already
        // enabled.
        if (selectItem.enabled)
            selectItem.enabled = false;

        selectItem.enabled = true;

        _game.TryPlayerMove(self);
    }

    private void MakeActionsClick(Transform panelButtons)
    {
        int countItem = panelButtons.childCount;

        for (int i = 0; i < countItem; i++)
        {
            Button itemButton = panelButtons.GetChild(i).GetComponent<Button>();
            ButtonSender buttonSender = itemButton.gameObject.AddComponent<ButtonSender>();
            buttonSender.onCLick.AddListener(OnClick);
            // Blinking is driven by enabling SelectImage, so every button starts off until
            // playback or a click enables it.
            itemButton.gameObject.GetComponent<SelectImage>().enabled = false;
        }
    }

    private void DisableAllBlink()
    {
        int countItem = _panelButtons.childCount;

        for (int i = 0; i < countItem; i++)
        {
            _panelButtons.GetChild(i).GetComponent<SelectImage>().enabled = false;
        }
    }

    private IEnumerator ProgressUIUpdate(int stage, Transform[] buttons)
    {
        // Stage is 1 only after the first stage has been cleared, so the hint hides on the
        // player's first success.
        if (_game.Stage == 1 && _panelHint.activeSelf)
        {
            _panelHint.gameObject.SetActive(false);
        }

        if (stage > 0)
        {
            yield return new WaitForSeconds(.75f);
        }

        _panelLock.SetActive(true);

        bool someActiveButton = true;

        // Polls once per frame until no button of the stage is blinking, so playback never
        // overlaps the player's last feedback blink.
        do
        {
            someActiveButton = false;
            foreach (var buttonTransform in buttons)
            {
                if (buttonTransform.GetComponent<SelectImage>().enabled)
                {
                    someActiveButton = true;
                    break;
                }
            }

            yield return new WaitForEndOfFrame();
        } while (someActiveButton);

        DisableAllBlink();

        SetLowSpeed();

        // Lamp progress equals the stage index: 0 on the first stage; the win path sets it to 3.
        _panelLamps.Progress = stage;

        yield return new WaitForSeconds(1f);

        int indexBlinked = 0;

        while (indexBlinked <= buttons.Length - 1)
        {
            var blinkImage = buttons[indexBlinked].GetComponent<SelectImage>();
            // Each stage takes its blink time from the option with the same index. The loop waits
            // for SelectImage to disable itself before it lights the next button.
            blinkImage.SetTime(_options[stage].TimeCombinations);
            blinkImage.enabled = true;
            while (blinkImage.enabled)
            {
                yield return new WaitForEndOfFrame();
            }

            indexBlinked++;
        }

        yield return new WaitForSeconds(.5f);
        _panelLock.SetActive(false);

        yield return new WaitForSeconds(.5f);
        _workingCoroutine = false;

        // Slow blinking is used for playback and fast blinking for click feedback.
        SetFastSpeed();
    }

    private IEnumerator ProgressUIUpdate(int newValue, bool isWinner)
    {
        // Called with 3 on a win, which then raises onGameComplete after half a second, and with 0
        // after a game over only to reset the lamps.
        _panelLamps.Progress = newValue;
        yield return new WaitForSeconds(.5f);
        if (isWinner)
        {
            onGameComplete.Invoke();
        }
    }

    private IEnumerator ProcessGameOver()
    {
        bool someActiveButton = true;

        do
        {
            someActiveButton = false;
            foreach (var buttonTransform in _lastButtons)
            {
                if (buttonTransform.GetComponent<SelectImage>().enabled)
                {
                    someActiveButton = true;
                    break;
                }
            }

            yield return new WaitForEndOfFrame();
        } while (someActiveButton);


        // The penalty is applied to both the bomb timer and the quest, after the timer's
        // DecreaseTime result has been yielded.
        yield return _timerBomb.DecreaseTime(_timeForfeit);
        BaseQuest quest = FindObjectOfType<BaseQuest>();
        quest.DecreasedTime(_timeForfeit);
        Destroy(_game);

        // Restarting builds a new random sequence and starts stage 0 playback. The lamps are then
        // reset to 0.
        StartGame();

        yield return ProgressUIUpdate(0, false);
    }

    public void OnCliclTutorialBtn()
    {
        Time.timeScale = 1;
    }
}
