/*
 * Keeps a text label equal to the player's gold. The label is set on Awake and OnEnable, updated
 * on each onGoldChanged event, and also polled every 0.1 s of unscaled time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShowMoney : MonoBehaviour
{
    [SerializeField]
    private Text _moneyText;

    private int _currentMoney;

    private int _targetMoney;

    private float _lastTime;

    private void Awake()
    {
        this._moneyText.text = AchievementsManager.CurrentGold.ToString();
        // Subscribed in Awake and unsubscribed in OnDestroy, so the static event lets a destroyed
        // label go.
        AchievementsManager.onGoldChanged += new Action(this.OnGoldChangeEvent);
    }

    private void OnDestroy()
    {
        AchievementsManager.onGoldChanged -= new Action(this.OnGoldChangeEvent);
    }

    private void OnEnable()
    {
        this._moneyText.text = AchievementsManager.CurrentGold.ToString();
    }

    private void OnGoldChangeEvent()
    {
        // Unity's object test skips the write once the Text component has been destroyed.
        if (this._moneyText)
        {
            this._moneyText.text = AchievementsManager.CurrentGold.ToString();
        }
    }

    private void Update()
    {
        this._lastTime += Time.unscaledDeltaTime;
        // Unscaled time keeps the polling going while the game is paused.
        if (this._lastTime >= 0.1f)
        {
            this._lastTime = 0f;
            this._moneyText.text = AchievementsManager.CurrentGold.ToString();
        }
    }
}
