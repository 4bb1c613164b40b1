/*
 * Shows the player's continue count, or a plus icon in its place when the count is zero. Tapping
 * it plays a rewarded video whose success callback adds one continue. The player is found lazily
 * by tag, and Update polls the count so changes made elsewhere also refresh the display.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Character
{
    public class ContinuesHUD : MonoBehaviour
    {

        [SerializeField]
        private Image _plus;

        [SerializeField]
        private Text _continues;

        CharLife _palyer;

        const string _tagPlayer = "Player";

        int _lastContinues;

        /// <summary>
        /// Callback for a completed rewarded video; it looks the player up by tag again instead of
        /// using the cached reference.
        /// </summary>
        private void ADHandleReplaySuccess()
        {
            GameObject player = GameObject.FindGameObjectWithTag(_tagPlayer);
            CharLife palyer = player.GetComponent<CharLife>();

            palyer.Continues++;
            _lastContinues = palyer.Continues;

            _continues.text = _lastContinues.ToString();

            // Zero shows the plus and hides the number; for example 0 becomes 1 here, so the plus
            // is hidden and "1" is shown.
            bool hide = _lastContinues == 0;

            _plus.gameObject.SetActive(hide);
            _continues.gameObject.SetActive(!hide);
        }


        public void OnClickADS()
        {
            MediatorUnityAnalytics.ClickButton("RVButton_onClick");

            // With no ads manager present, the click only records the analytics event.
            if (AdsManager.Instance != null)
                AdsManager.Instance.ShowRewardedVideo(ADHandleReplaySuccess);
        }

        void OnEnable()
        {
            if (IsFindingPlayer())
            {
                _lastContinues = _palyer.Continues;

                _continues.text = _lastContinues.ToString();

                bool hide = _lastContinues == 0;

                _plus.gameObject.SetActive(hide);
                _continues.gameObject.SetActive(!hide);
            }
        }

        void Update()
        {
            if (IsFindingPlayer())
            {
                // Refreshing only when the count differs from the last shown value avoids
                // rewriting the text and toggling objects every frame.
                if (_lastContinues != _palyer.Continues)
                {
                    _lastContinues = _palyer.Continues;

                    _continues.text = _lastContinues.ToString();

                    bool hide = _lastContinues == 0;

                    _plus.gameObject.SetActive(hide);
                    _continues.gameObject.SetActive(!hide);
                }
            }
        }

        bool IsFindingPlayer()
        {
            // The tag search repeats on every call until a player with a CharLife is found.
            if (_palyer == null)
            {
                GameObject go = GameObject.FindWithTag(_tagPlayer);
                if (go)
                {
                    _palyer = go.GetComponent<CharLife>();
                }
            }

            return _palyer != null;
        }
    }
}
