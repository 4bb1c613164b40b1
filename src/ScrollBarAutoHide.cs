/*
 * Fades a scrollbar image in when OnValueChange is called and back out after a short pause. Start
 * stores the designer colour and makes the image transparent. LerpColor blends toward
 * _targetColor, and a fully transparent target marks the hidden state that lets OnValueChange
 * begin a new fade-in.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScrollBarAutoHide : MonoBehaviour
{
    private Image _image;

    private Color _targetColor;

    private Color _startColor;

    private Color _defColor;

    private Coroutine _corutin;

    private float _waitTaim;

    private void Start()
    {
        if (this._image == null)
        {
            this._image = base.GetComponent<Image>();
            this._defColor = this._image.color;
        }
        this._targetColor = this._defColor;
        this._targetColor = new Color(0f, 0f, 0f, 0f);
        this._image.color = this._targetColor;
        this._startColor = this._targetColor;
    }

    private void Update()
    {
    }

    private IEnumerator LerpColor()
    {
        float t = 0f;
        while (t < 1f)
        {
            // t reaches 1 after about 1/3 s of real time, so each fade takes roughly a third of a
            // second, even while paused.
            t += Time.unscaledDeltaTime * 3f;
            this._image.color = Color.Lerp(this._startColor, this._targetColor, t);
            yield return new WaitForEndOfFrame();
        }
        if (this._image.color != new Color(0f, 0f, 0f, 0f))
        {
            // After a fade-in, the bar holds for 0.1 s before fading out; OnValueChange resets
            // this timer, so continued scrolling keeps the bar visible.
            this._waitTaim = 0.1f;
            while (this._waitTaim > 0f)
            {
                this._waitTaim -= Time.unscaledDeltaTime;
                yield return new WaitForEndOfFrame();
            }
            this._startColor = this._image.color;
            this._targetColor = new Color(0f, 0f, 0f, 0f);
            base.StartCoroutine("LerpColor");
        }
    }

    public void OnValueChange()
    {
        this._waitTaim = 0.1f;
        if (this._targetColor == new Color(0f, 0f, 0f, 0f))
        {
            this._startColor = this._image.color;
            this._targetColor = this._defColor;
            base.StartCoroutine("LerpColor");
        }
    }

    private void SetInvisible()
    {
        this._image.color = new Color(0f, 0f, 0f, 0f);
    }
}
