/*
 * Shows aim feedback while the Player-tagged character holds an enabled RangedWeapon. With no
 * BattleTarget the image shows and the line is collapsed; with a target the image hides and a
 * 30-unit line is drawn from the weapon's fireSpot. Work polls every 0.3 seconds and sets the
 * shared IsAimModeOn flag. ManualLateUpdate, called through charManualLateUpdateEvent, redraws the
 * line.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public class TargetImage : MonoBehaviour 
{
	private Image _image;
	private LineRenderer _line;

	private GTAThirdPersonCharacter _playerPersonal;
	private GTAThirdPersonUserControl _playerUserController;
	private Transform _fireSpot;
    /// <summary>
    /// Static, so all instances share one value, and whichever instance ran Work last decides it.
    /// </summary>
    static bool _isAimModeOn = false;

    public static bool IsAimModeOn {
        get { return _isAimModeOn; }
    }

	// Use this for initialization
	void Start () {
		_image = GetComponent<Image>();
		_line = GetComponent<LineRenderer>();

		InvokeRepeating("Work",0,0.3f);
	}

	void ManualLateUpdate(){

		// The line follows the fire spot only while Work has assigned one; otherwise it keeps the
		// zero points Work set.
		if(_fireSpot != null){;
			_line.SetPosition(0,_fireSpot.position);
			_line.SetPosition(1,_fireSpot.position + _fireSpot.forward * 30f);
		}
	}
	void Work(){

		if(_playerPersonal == null)
		{
			if(GameObject.FindGameObjectWithTag("Player") 
				&& GameObject.FindGameObjectWithTag("Player").GetComponent<GTAThirdPersonCharacter>())
			{
				_playerPersonal = GameObject.FindGameObjectWithTag("Player").GetComponent<GTAThirdPersonCharacter>();
				_playerPersonal.charManualLateUpdateEvent+=ManualLateUpdate;
				_playerUserController = _playerPersonal.GetComponent<GTAThirdPersonUserControl>();
			}
			return;
		}

		if( _playerPersonal.currentWeapon && _playerPersonal.currentWeapon is RangedWeapon 
			&& _playerPersonal.isActiveAndEnabled)
		{
			_isAimModeOn = true;
			if( _playerUserController.BattleTarget == null )
			{
				_image.enabled = true;

				_line.SetPosition(0,Vector3.zero);
				_line.SetPosition(1,Vector3.zero);
				_fireSpot = null;
			}else
			{
				_image.enabled = false;
				_fireSpot = (_playerPersonal.currentWeapon as RangedWeapon).fireSpot;
			}
		}else{
			_line.SetPosition(0,Vector3.zero);
			_line.SetPosition(1,Vector3.zero);
			_fireSpot = null;
			_image.enabled = false;
			_isAimModeOn = false;
		}
	}
}
