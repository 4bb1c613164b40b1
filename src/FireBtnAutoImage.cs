/*
 * Switches the button Image between _fireIcon and _fistIcon. It shows _fireIcon only when the
 * Player-tagged character holds a RangedWeapon and is active and enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public class FireBtnAutoImage : MonoBehaviour 
{

	[SerializeField] 
	private Sprite _fistIcon;

	[SerializeField] 
	private Sprite _fireIcon;

	private GTAThirdPersonCharacter _playerPersonal;
	private Image _btnImage;
	// Use this for initialization
	void Start () 
	{
		_btnImage = GetComponent<Image>();
		// Random.value puts the first call between 0 and 1 second after Start; after that, Work
		// runs every 0.5 seconds.
		InvokeRepeating("Work",Random.value,0.5f);
	}

	void Work()
	{
		if(_playerPersonal == null)
		{
			if(GameObject.FindGameObjectWithTag("Player") 
				&& GameObject.FindGameObjectWithTag("Player").GetComponent<GTAThirdPersonCharacter>() )
			{
				_playerPersonal = GameObject.FindGameObjectWithTag("Player").GetComponent<GTAThirdPersonCharacter>();
			}
			// The call that finds the player does not update the sprite, so the icon first changes
			// on the next tick.
			return;
		}

		if( _playerPersonal.currentWeapon  && Condition() && _playerPersonal.isActiveAndEnabled)
		{
			_btnImage.sprite = _fireIcon;
		}else{
			_btnImage.sprite = _fistIcon;
		}
	}
	bool Condition(){

		bool res = false;

		if(_playerPersonal.currentWeapon is RangedWeapon){
			res=  true;
		}

		return res;
	}
}
