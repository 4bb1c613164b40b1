/*
 * Shows a CharLife's health on a Slider on the same object, refreshing every 0.2 seconds from a
 * timer built up from deltaTime. With _isPlayer set, it finds the Player-tagged object itself
 * while no target is cached. Otherwise the target comes from TargetCharLife.
 */
using UnityEngine;
using UnityEngine.UI;
public class SliderHealth : MonoBehaviour
{
    [SerializeField]
    public bool _isPlayer;
    CharLife _charLife;
    float lastTimeUpdate;
    Slider _sliderHealth;
    public float leftUIValueScale = 0.36f;

    private void Awake()
    {
        _sliderHealth = GetComponent<Slider>();
    }
    private void Update()
    {
        lastTimeUpdate += Time.deltaTime;
        if (lastTimeUpdate >= 0.2f)
        {
            // The timer is reset to zero rather than reduced by 0.2, so time past the threshold is
            // dropped.
            lastTimeUpdate = 0;
            if (_isPlayer && _charLife == null)
            {
                var go = GameObject.FindGameObjectWithTag("Player");
                if (go)
                {
                    _charLife = go.GetComponent<CharLife>();
                }
            }
            if (_charLife)
            {
                // maxValue is written before value, so a value above the old maximum is not clamped
                // to it.
                _sliderHealth.maxValue = _charLife.MaxHealth;
                _sliderHealth.value = _charLife.currentHealth;
            }
        }
    }
    public void TargetCharLife(CharLife charLige) {
        _charLife = charLige;
    }
}
