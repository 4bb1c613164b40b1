/*
 * Caches the button Image on start. Then, every half second from a random start within the first
 * second, it looks for a Player-tagged object with a GTAThirdPersonCharacter and caches it in
 * _playerPersonal.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public class TakeGunBtnImageSwitcher : MonoBehaviour 
{
	[SerializeField] 
	private Sprite _defIcon;
	[SerializeField] 
	private Sprite _knifeIcon;
	[SerializeField] 
	private Sprite _pistolIcon;
	[SerializeField] 
	private Sprite _shotgunIcon;
	[SerializeField] 
	private Sprite _automateIcon;
	[SerializeField] 
	private Sprite _rocketlunchIcon;
	[SerializeField] 
	private Sprite _molotovlunchIcon;

	private GTAThirdPersonCharacter _playerPersonal;
	private Image _btnImage;

	// Use this for initialization
	void Start () 
	{
		_btnImage = GetComponent<Image>();
		InvokeRepeating("Work",Random.value,0.5f);
	}

	void Work()
	{
		// Once the character is cached, Work returns nothing further and does no more work.
		if(_playerPersonal == null)
		{
			if(GameObject.FindGameObjectWithTag("Player") 
				&& GameObject.FindGameObjectWithTag("Player").GetComponent<GTAThirdPersonCharacter>() )
			{
				_playerPersonal = GameObject.FindGameObjectWithTag("Player").GetComponent<GTAThirdPersonCharacter>();
			}
			return;
		}
	}
}
