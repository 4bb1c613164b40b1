/*
 * Drives level and stage progression and the kill score. Children of this object are levels, each
 * level's children are stages, and _indexLevel and _indexStage pick the one active pair that
 * LoadLevel, NextStage, NextLevel and RestartLastStage switch on and off. The level index reached
 * is kept in PlayerPrefs under "IndexLevel". For scoring it listens to NPCEventMaster.OnNPCDied,
 * retrying from Update until that instance exists, and adds 10 per kill credited to a
 * Player-tagged source. It stores last and top score in PlayerPrefs and raises OnChangeTopScore
 * and OnChangeLastScore for listeners such as ScoreHUD.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ManagerGameProgress
{
    public class ManagerGameProgress : MonoBehaviour
    {
        /// <summary>
        /// Set only by LoadLevel, to the one-based level number.
        /// </summary>
        public static int currentLevel;

        [SerializeField]
        public WindowEndLevel _windowEndLevel;
        [SerializeField]
        private Text _logText;
        public ManagerGameProgress.EventChangeLevel onEventChangeLevel;
        private int _indexLevel;
        private int _indexStage;
        [SerializeField]
        private GameObject goPanelButtons;
        [SerializeField]
        private UnityEvent OnEndGame;
        [SerializeField]
        private GameMenu _gameMenu;
        private const string player = "Player";

        public ManagerGameProgress.EventScore OnChangeTopScore;
        public ManagerGameProgress.EventScore OnChangeLastScore;
        public int _lastScore;
        public int _topScore;

        [ContextMenu("DebugspawnCharactes")]
        public void DebugSpawnCharacters()
        {
            // Passing true includes inactive stages, so every stage under every level spawns, not
            // just the active one.
            var stages = GetComponentsInChildren<Stage>(true);
            foreach (var stage in stages) {
                var npcs = stage.Spawn();
                foreach (var npc in npcs) {
                    npc.SpawnNpc();
                }
            }
        }

        private void PrintLog(string text) {
            _logText.text += text + "\n\r";
        }

        [Serializable]
        public class EventChangeLevel : UnityEvent<int>
        {
        }
        [Serializable]
        public class EventScore : UnityEvent<int>
        {
        }

        public int Level
        {
            // One-based: _indexLevel 0 reports level 1.
            get { return _indexLevel + 1; }
        }

        void Start()
        {
            _indexLevel = PlayerPrefs.GetInt("IndexLevel");
        }

        public void LoadLevel(int indexLevel) {
            currentLevel = indexLevel + 1;
            // The old level and stage are hidden only when the index is a valid child; with 3
            // levels a saved index of 3 skips this step.
            if (_indexLevel <= transform.childCount - 1)
            {
                transform.GetChild(_indexLevel).gameObject.SetActive(false);
                transform.GetChild(_indexLevel).GetChild(_indexStage).gameObject.SetActive(false);
            }
            _indexLevel = indexLevel;
            // Progress is saved only when it grows: if 4 is stored and level 2 is loaded, 4 stays.
            if (PlayerPrefs.GetInt("IndexLevel", 0) < _indexLevel) {
                PlayerPrefs.SetInt("IndexLevel", _indexLevel);
                PlayerPrefs.Save();
            }
            _indexStage = 0;
                transform.GetChild(_indexLevel).gameObject.SetActive(true);
                transform.GetChild(_indexLevel).GetChild(_indexStage).gameObject.SetActive(true);
                // The player is moved after the new stage is active, so it lands on stage 0 of the
                // loaded level.
                StartCoroutine(MovePlayer(indexLevel));
            if (_gameMenu.state== GameMenu.State.Levels) {
                _gameMenu.OnBack();
            }
        }

        Transform FindChidlByName(Transform parent, string goName) {
            for (int i = 0; i < parent.childCount; i++)
            {
                // Each child must have at least one child of its own, because GetChild(0) is read
                // for every entry.
                if (parent.GetChild(i).GetChild(0).gameObject.name == goName)
                {
                    return parent.GetChild(i).GetChild(0);
                }
            }
            return null;
        }

        IEnumerator MovePlayer(int indexLevel)
        {
            GameObject goPlayer = GameObject.FindWithTag("Player");
            // Waits in real time, so a time scale of 0 does not stall the search.
            while (goPlayer == null)
            {
                yield return new WaitForSecondsRealtime(1f);
                goPlayer = GameObject.FindWithTag("Player");
            }
            Vector3 playerPosition = transform.GetChild(indexLevel).GetChild(_indexStage).transform.position;
            goPlayer.transform.position = playerPosition;
            // Rotation is reset as well as position, so the player always faces the same way on
            // arrival.
            goPlayer.transform.eulerAngles = Vector3.zero;
        }

                private void NextLevel()
        {
                // With 3 levels, index 2 is the last one: OnEndGame fires and the current level
                // and stage stay active.
                if (_indexLevel >= transform.childCount-1)
                {
                    //Final de juego
                    print("End Level");
                    OnEndGame.Invoke();
                    return;
                }
                transform.GetChild(_indexLevel).gameObject.SetActive(false);
                transform.GetChild(_indexLevel).GetChild(_indexStage).gameObject.SetActive(false);
                this._indexLevel++;
                // Unlike LoadLevel, the new index is written without comparing it to the stored
                // value.
                PlayerPrefs.SetInt("IndexLevel", _indexLevel);
                PlayerPrefs.Save();
                // Listeners receive the new zero-based index before its objects are activated.
                onEventChangeLevel.Invoke(_indexLevel);
                _indexStage = 0;
                transform.GetChild(_indexLevel).gameObject.SetActive(true);
                transform.GetChild(_indexLevel).GetChild(_indexStage).gameObject.SetActive(true);
                print("Next level "+_indexLevel);
        }

        [ContextMenu("NextStage")]
        public void NextStage() {
            transform.GetChild(_indexLevel).GetChild(_indexStage).gameObject.SetActive(false);
            _indexStage++;
            // With 3 stages, moving from index 2 to 3 gives 3+1 > 3. The decrement restores index
            // 2 so that NextLevel works on a valid child, and on the final level that index is
            // kept.
            if (_indexStage+1 > transform.GetChild(_indexLevel).childCount)
            {
                //Siguiente nivel
                _indexStage--;
                NextLevel();                
            }
            else
            {
                transform.GetChild(_indexLevel).GetChild(_indexStage).gameObject.SetActive(true);
            }
            print("Level "+_indexLevel+"Next stage "+_indexStage);
        }

        /// <summary>
        /// Only hides the current level and stage; the indices are left as they are and nothing is
        /// activated.
        /// </summary>
        public void FirstStage() {
            print("FirstStage");
            transform.GetChild(_indexLevel).gameObject.SetActive(false);
            transform.GetChild(_indexLevel).GetChild(_indexStage).gameObject.SetActive(false);
        }

        public void RestartLastStage() {
            print("RestartLastStage");
            transform.GetChild(_indexLevel).gameObject.SetActive(false);
            transform.GetChild(_indexLevel).GetChild(_indexStage).gameObject.SetActive(false);
            // Turning the objects off and on runs OnDisable and OnEnable on their components, such
            // as Stage's event subscriptions, but Start does not run again.
            transform.GetChild(_indexLevel).gameObject.SetActive(true);
            transform.GetChild(_indexLevel).GetChild(_indexStage).gameObject.SetActive(true);
        }

        void OnDisable()
        {
            if (NPCEventMaster.Instance)
            {
                NPCEventMaster.Instance.OnNPCDied -= OnNPCDied;
            }
            subscribe = false;
        }
        /// <summary>
        /// Records whether OnNPCDied is attached, so Update attaches it once at most after
        /// NPCEventMaster.Instance appears.
        /// </summary>
        bool subscribe;
        void OnEnable()
        {
            if(NPCEventMaster.Instance!=null){
                subscribe = true;
            NPCEventMaster.Instance.OnNPCDied += OnNPCDied;
            }
            LoadScore();
        }

        private void Update()
        {
            if (!subscribe&& NPCEventMaster.Instance != null)
            {
                subscribe = true;
                NPCEventMaster.Instance.OnNPCDied += OnNPCDied;
            }
        }

        /// <summary>
        /// Raising both events on enable lets listeners show the stored values even when no kill
        /// has happened yet.
        /// </summary>
        void LoadScore()
        {
            _lastScore = PlayerPrefs.GetInt("Lost score", 0);
            _topScore = PlayerPrefs.GetInt("Top score", 0);
            PlayerPrefs.Save();
            OnChangeTopScore.Invoke(_topScore);
            OnChangeLastScore.Invoke(_lastScore);
        }
        void SaveScore() {
            PlayerPrefs.SetInt("Lost score", _lastScore);
            PlayerPrefs.SetInt("Top score", _topScore);
            OnChangeTopScore.Invoke(_topScore);
            OnChangeLastScore.Invoke(_lastScore);
        }
        public void ResetLastScore()
        {
            // Only the last score is cleared; the top score is kept and both are raised again.
            _lastScore = 0;
            SaveScore();
        }
        const string _tagPlayer = "Player";
        public void OnNPCDied(GameObject damageSource, CharLife npcDead)
        {
            // Credit goes only when the damage source has a CharLife on a Player-tagged object;
            // kills by NPCs add nothing.
            var charLife = damageSource.GetComponent<CharLife>();
            if (charLife != null && charLife.CompareTag("Player"))
            {
                // Both scores are re-read from PlayerPrefs, so the stored values are the base.
                // Example: stored last 30 and top 35 give last 40, which beats 35, so top becomes
                // 40.
                _lastScore = PlayerPrefs.GetInt("Lost score", 0);
                _lastScore +=10;

                _topScore = PlayerPrefs.GetInt("Top score", 0);
                if (_lastScore > _topScore)
                {
                    _topScore = _lastScore;
                }
              
                SaveScore();
            }
        }

    }
}
