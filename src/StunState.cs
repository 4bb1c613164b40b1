/*
 * A timed stun. On start it sets the Stun animator bool and attaches a stun effect to the head
 * bone. Each physics step it calls ForceMove with a zero vector. Once _lifeTime seconds (3 by
 * default) have run down in Update, it clears character.TPCState; OnEndState resets the Stun bool.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class StunState : AbstractState
{
    private Animator _animator;
    private int _stunAnimatorParameterHash;
    private const string _stunAnimatorParameterName = "Stun";

    private float _lifeTime;

    AbstractState currentState;

    public StunState(GTAThirdPersonCharacter character, float time = 3f) : base(character)
    {
        _lifeTime = time;

        _animator = character.M_Animator;
        _stunAnimatorParameterHash = Animator.StringToHash(_stunAnimatorParameterName);
    }

    /// <summary>
    /// The setter ends the outgoing state before starting the incoming one, and skips either call
    /// when it is null.
    /// </summary>
    public AbstractState CurrentState
    {
        get { return currentState; }
        set
        {
            if (currentState != null) currentState.OnEndState();
            currentState = value;
            if (currentState != null) currentState.OnStartState();
        }
    }

    public override void OnEndState()
    {
        _animator.SetBool(_stunAnimatorParameterHash, false);
    }
    public override void OnStartState()
    {
        _animator.SetBool(_stunAnimatorParameterHash, true);

        // The effect lives as long as the stun and is reparented to the head so it follows it.
        // SetParent keeps the world position by default, so the local pose is set afterwards.
        ParticleSystem fx = FightingFX.Instance.CreateStunFX(character.M_Animator.GetBoneTransform(HumanBodyBones.Head).position + Vector3.up * 0.3f, _lifeTime);
        fx.transform.SetParent(character.M_Animator.GetBoneTransform(HumanBodyBones.Head));
        fx.transform.localEulerAngles = new Vector3(90, 0, 0);
        fx.transform.localPosition = new Vector3(0, 0.3f, 0);
    }

    public override void Update(float deltaTime)
    {
        // The state ends on the first Update after _lifeTime reaches zero or below.
        if (_lifeTime > 0)
        {
            _lifeTime -= deltaTime;
        }
        else
        {
            EndState();
        }
    }
    public override void FixedUpdate(float deltaTime)
    {
        character.ForceMove(Vector3.zero, false, false);
    }

    public void EndState()
    {


        character.TPCState = null;
    }
}
