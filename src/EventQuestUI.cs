using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the start and end texts of quests that are not story quests, for a few seconds each.
/// </summary>
public class EventQuestUI : MonoBehaviour
{
	public static EventQuestUI Instance;

	[SerializeField]
	private Text _text;

	[SerializeField]
	private float _showTime = 3f;

	private float _hideTime;

	void Awake()
	{
		Instance = this;
		_text.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the text (a localization key) in place of the one shown, for _showTime seconds.
	/// </summary>
	public void ShowTextUI(string text)
	{
		_text.text = XLocalization.Get(text);
		_text.gameObject.SetActive(true);
		_hideTime = Time.time + _showTime;
	}

	void Update()
	{
		if (_text.gameObject.activeSelf && Time.time >= _hideTime)
			_text.gameObject.SetActive(false);
	}
}
