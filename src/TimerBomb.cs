using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bomb's countdown on the mini-game's panel: it shows the seconds left as m:ss, counting down in
/// game time. A penalty runs the clock down over a moment, and the timer is busy until it is done.
/// </summary>
public class TimerBomb : MonoBehaviour
{
	[SerializeField]
	private Text _text;
	[SerializeField]
	private float _durationDecrease = 1f;

	private float _time;
	private bool _statusDoneCorutineTimer = true;

	/// <summary>
	/// False while a penalty is being taken off.
	/// </summary>
	public bool StatusDoneCorutineTimer
	{
		get { return _statusDoneCorutineTimer; }
	}

	public void SetNewTime(float time)
	{
		_time = time;
		ShowTime();
	}

	private void Update()
	{
		_time = Mathf.Max(0f, _time - Time.deltaTime);
		ShowTime();
	}

	/// <summary>
	/// Takes the seconds off over _durationDecrease, beside the countdown itself.
	/// </summary>
	public IEnumerator DecreaseTime(float seconds)
	{
		_statusDoneCorutineTimer = false;
		float left = seconds;
		while (left > 0f && _time > 0f)
		{
			float step = Mathf.Min(left, seconds * Time.deltaTime / _durationDecrease);
			left -= step;
			_time = Mathf.Max(0f, _time - step);
			ShowTime();
			yield return null;
		}
		_statusDoneCorutineTimer = true;
	}

	private void ShowTime()
	{
		int seconds = Mathf.CeilToInt(_time);
		_text.text = seconds / 60 + ":" + (seconds % 60).ToString("00");
	}
}
