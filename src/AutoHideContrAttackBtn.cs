/*
 * Shows the contrAttackButton UI element while the player's control component reports
 * PreperingAttackMe, and hides it otherwise.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class AutoHideContrAttackBtn : MonoBehaviour 
{

	private GTAThirdPersonUserControl _player;

	[SerializeField] private ParticleSystem _showParticles;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( _player == null)
		{
			_player = FindObjectOfType<GTAThirdPersonUserControl>();
			// The frame that finds the player returns early, so the button is first shown or
			// hidden on the next frame.
			return;
		}
		if( _player.PreperingAttackMe )
		{
			GTAUIManager.Instance.ShowUIElement( UIElement.contrAttackButton);
		}else
		{
			GTAUIManager.Instance.HideUIElement( UIElement.contrAttackButton);
		}
	}
}
