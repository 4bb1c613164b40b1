/*
 * Rebuilds two static lists from CharLife.charls on every frame, but only while
 * FightningController has enemies. A character is listed in IdicatebleTargets when its AICharacter
 * is preparing a melee attack on a Player-tagged target and it is not the current enemy. Listed
 * characters whose stateProgress is above 0.95 also go into ContrAttackTargets and raise
 * OnAddTarget. Each newly listed target gets a ContrAttackCharImage spawned under this object, and
 * that indicator removes itself once the target is dropped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class ContrAttackTargetManager : MonoBehaviour 
{

	[SerializeField]
	private Transform _imagePrefub;

	// Use this for initialization
	void Start () {
	
	}

	private static List<Transform> _idicatebleTargets = new List<Transform>();
	private static List<Transform> _contrAttackTargets = new List<Transform>();
	public static event System.Action<GTAThirdPersonCharacter> OnAddTarget = null;

	public static List<Transform> IdicatebleTargets{
		get{ return _idicatebleTargets; }
		set{ _idicatebleTargets = value; }
	}
	public static List<Transform> ContrAttackTargets{
		get{ return _contrAttackTargets; }
	}
	
	// Update is called once per frame
	void Update () 
	{
		// With no enemies the early return leaves the previous lists in place rather than clearing
		// them.
		if( FightningController.Instance == null || FightningController.Instance.Enemies.Count == 0) return;
		List<Transform> contrAttackTargets = new List<Transform>();
		List<Transform> idicatebleTargets = new List<Transform>();

		foreach( var target in CharLife.charls )
		{
			var aichar = target.GetComponent<AICharacter>();
			var targetCharacter = target.GetComponent<GTAThirdPersonCharacter>();
			if(	
				aichar && 
				aichar.AttackTarget && aichar.AttackTarget.tag == "Player" && 
				aichar.PreperingMeleeAttackNow &&
				FightningController.Instance.CurrentEnemy != null && FightningController.Instance.CurrentEnemy.GetInstanceID() != targetCharacter.GetInstanceID()
				)
			{

				if(aichar && aichar.stateProgress > 0.95f){
					contrAttackTargets.Add(target);
					// This fires on every frame a target stays above 0.95, not only on the frame
					// it first crosses that value.
					if( OnAddTarget != null) OnAddTarget(targetCharacter); 
				}
				
				idicatebleTargets.Add(target);

				// The check compares against last frame's list, so a target gets one indicator for
				// each unbroken run of frames in which it stays listed.
				if(!_idicatebleTargets.Contains(target)){
					Instantiate(_imagePrefub,transform).SendMessage("SetTarget", target);
				}
			}
		}

		_contrAttackTargets = contrAttackTargets;
		_idicatebleTargets = idicatebleTargets;
	}
}   
