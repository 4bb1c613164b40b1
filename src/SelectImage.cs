/*
 * Blinks an Image once. On enable it starts at the default color, eases toward _color2, holds
 * there for _timeClose seconds, then eases back and disables itself. Setting AccessTimeHide holds
 * the lit color for as long as it stays set, which PanelLamps uses for steps already reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectImage : MonoBehaviour
{
    private Color _temColor;

    [SerializeField]
    private float _speedBlink = 2f;

    [SerializeField]
    private Color _defaultColor = Color.white;

    [SerializeField]
    private Color _color2 = Color.white;

    [SerializeField]
    private float _timeClose = 2f;

    private StateOnceBlink _stateOnceBlink = StateOnceBlink.Start;

    enum StateOnceBlink
    {
        Start,
        End
    }

    private Image _mainImage;

    public float SpeedBlink
    {
        set { _speedBlink = value; }
    }

    public float TimeClose
    {
        set { _timeClose = value; }
    }

    private void Start()
    {
        _mainImage = GetComponent<Image>();
    }

    private void OnDisable()
    {
        _mainImage.color = _defaultColor;
    }

    private void OnEnable()
    {
        _mainImage = GetComponent<Image>();
        _mainImage.color = _defaultColor;
        _lastTime = 0;
        _stateOnceBlink = StateOnceBlink.Start;
    }

    bool stateColor;
    float _lastTime;
    private bool _accessTimeHide;

    public bool AccessTimeHide
    {
        get { return _accessTimeHide; }
        set { _accessTimeHide = value; }
    }

    private void Update()
    {
        switch (_stateOnceBlink)
        {
            case StateOnceBlink.Start:
                // Lerp with t = deltaTime * speed closes a fraction of the gap each frame and
                // never lands exactly, hence CompareColor's tolerance; for example, at 60 fps and
                // speed 2 each frame closes about 3% of the gap.
                _mainImage.color = Color.Lerp(_mainImage.color, _color2, Time.deltaTime * _speedBlink);
                if (CompareColor(_mainImage.color, _color2))
                {
                    // While AccessTimeHide is true the hold timer stops, so the image stays lit;
                    // clearing it resumes the count where it stopped.
                    if (!_accessTimeHide)
                    {
                        _lastTime += Time.deltaTime;
                        if (_lastTime >= _timeClose)
                        {
                            _lastTime = 0;
                            _stateOnceBlink = StateOnceBlink.End;
                        }
                    }
                }
                break;
            case StateOnceBlink.End:
                _mainImage.color = Color.Lerp(_mainImage.color, _defaultColor, Time.deltaTime * _speedBlink);
                if (CompareColor(_mainImage.color, _defaultColor))
                {
                    _lastTime += Time.deltaTime;
                    // Disabling also runs OnDisable, which sets the color exactly to the default.
                    enabled = false;
                    return;
                }
                break;
        }
    }

    private bool CompareColor(Color color1, Color color2)
    {
        // Each channel, alpha included, must be within 0.02 of the target.
        return Mathf.Abs(color1.r - color2.r) <= 0.02f &
               Mathf.Abs(color1.g - color2.g) <= 0.02f &
               Mathf.Abs(color1.b - color2.b) <= 0.02f &
               Mathf.Abs(color1.a - color2.a) <= 0.02f;
    }

    [ContextMenu("FillDefaultColor")]
    public void FillDefaultColor()
    {
        // Context-menu helper that takes the Image's current color as the default.
        _defaultColor = GetComponent<Image>().color;
    }

    public void SetTime(float newTime)
    {
        _timeClose = newTime;
    }
}
