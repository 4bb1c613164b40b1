/*
 * Mirrors the player's Up value as a row of child objects, showing the first N children and hiding
 * the rest. A coroutine started on enable polls every 0.3 seconds. It finds the Player-tagged
 * object on demand, caches its CharLife, and writes Health only when the count of active children
 * differs from Up. The visible children are therefore both the output and the value the poll
 * compares against.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Character
{
    public class UpHUD : MonoBehaviour
    {
        CharLife _palyer;
        const string _tagPlayer = "Player";
        /// <summary>
        /// One WaitForSeconds is kept and yielded on every poll rather than creating a new one each
        /// loop.
        /// </summary>
        YieldInstruction _waitWaitForSeconds = new WaitForSeconds(0.3f);
        int _lastUp;
        private void OnEnable()
        {
            StartCoroutine(UpdateUI());
        }
        private IEnumerator UpdateUI()
        {
            while (true)
            {
                if (IsFindingPlayer())
                {
                    if (Health != _palyer.Up)
                    {
                        Health = _palyer.Up;
                    }
                }
                yield return _waitWaitForSeconds;
            }
        }
        private bool IsFindingPlayer()
        {
            // The tag search runs only while nothing is cached; a destroyed CharLife compares
            // equal to null in Unity, so a new search starts after the player is destroyed.
            if (_palyer == null)
            {
                var player = GameObject.FindWithTag(_tagPlayer);
                if (player)
                {
                    _palyer = player.GetComponent<CharLife>();
                }
            }
            return _palyer != null;
        }
        public int Health
        {
            get { return GetActiveObjects(); }
            set {
                var amount = value;
                for (int i = 0; i < transform.childCount; i++)
                {
                    // Child i is active when i < amount. With 5 children and amount 3, children 0
                    // to 2 show and 3 to 4 hide; amount 0 or less hides all of them.
                    transform.GetChild(i).gameObject.SetActive(i <= amount - 1);
                }
            }   
        }
        /// <summary>
        /// Counts activeSelf, the same flag the setter toggles, so a parent being hidden does not
        /// change the result.
        /// </summary>
        int GetActiveObjects()
        {
            var childCount = transform.childCount;
            var total = 0;
            for (int i = 0; i < childCount; i++)
            {
               if( transform.GetChild(i).gameObject.activeSelf)
                {
                    total++;
                }
            }
            return total;
        }
    }
}
