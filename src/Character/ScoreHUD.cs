/*
 * Shows a localized label followed by either the best or the most recent score on a Text component
 * of the same GameObject. On enable it fills the text from the PlayerPrefs keys that
 * ManagerGameProgress writes. It then subscribes to the manager event that matches scoreType, and
 * later values arrive through OnChangeLastScore or OnChangeTopScore. The Text reference is fetched
 * in Awake, which Unity runs before OnEnable on the same object, so the first write always has a
 * target.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Character
{
    public class ScoreHUD : MonoBehaviour
    {
        [SerializeField]
        private ScoreType scoreType;
        public enum ScoreType
        {
            TopScore,
            LastScore
        }
        Text _scoreText;
        
        [SerializeField]
        string _idScoreLanguageString="Top score:";

        void Awake()
        {
            _scoreText = GetComponent<Text>();
        }
       
        /// <summary>
        /// Reads the saved value first so the label is right before any score event fires; OnDisable
        /// removes the listener.
        /// </summary>
        private void OnEnable()
        {
            var manager = FindObjectOfType<ManagerGameProgress.ManagerGameProgress>();
            if (scoreType == ScoreType.LastScore)
            {
                manager.OnChangeLastScore.AddListener(OnChangeLastScore);
                int lastScore = PlayerPrefs.GetInt("Lost score", 0);              
                _scoreText.text =XLocalization.Get(_idScoreLanguageString) +" " + lastScore;
            }
            else if (scoreType == ScoreType.TopScore)
            {
                int topScore = PlayerPrefs.GetInt("Top score", 0);
                _scoreText.text =XLocalization.Get(_idScoreLanguageString) +" " + topScore;
                manager.OnChangeTopScore.AddListener(OnChangeTopScore);
            }

        }
        private void OnDisable()
        {
            // Both listeners are removed whatever scoreType is, and removal is skipped when no
            // manager is found.
            var manager = FindObjectOfType<ManagerGameProgress.ManagerGameProgress>();
            if (manager != null)
            {
                manager.OnChangeLastScore.RemoveListener(OnChangeLastScore);
                manager.OnChangeTopScore.RemoveListener(OnChangeTopScore);
            }
        }
        /// <summary>
        /// Formats exactly like the seeding in OnEnable, so the text looks the same whether it came
        /// from PlayerPrefs or from an event.
        /// </summary>
        public void OnChangeLastScore(int lastScore)
        {
            _scoreText.text =XLocalization.Get(_idScoreLanguageString) +" " + lastScore;
        }
        public void OnChangeTopScore(int topScore)
        {
            _scoreText.text =XLocalization.Get(_idScoreLanguageString) +" " + topScore;
        }
       
    }
}
