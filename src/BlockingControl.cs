/*
 * A timed character state: Update counts _lifeTime down by each frame's delta and, once it reaches
 * zero, asks the character to end its current state, while FixedUpdate calls the character's
 * PublicGroundStatus each physics step. CurrentState wraps any assigned sub-state with OnEndState
 * and OnStartState calls.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class BlockingControl : AbstractState
{
    private AbstractState currentState;
    [SerializeField]
    float _lifeTime = 3f;

    public BlockingControl(GTAThirdPersonCharacter character) : base(character){

    }

    public AbstractState CurrentState
    {
        get {
            return currentState;
        }
        set {
            if (currentState != null)
            {
                currentState.OnEndState ();
            }

            currentState = value;

            if (currentState != null)
            {
                currentState.OnStartState();
            }

        }
    }

    public override void Update(float deltaTime)
    {
        if(_lifeTime > 0f )
        {
            _lifeTime -= deltaTime;
        }
        else
        {
            character.OnEndCurrentState();
        }
    }

    public override void FixedUpdate(float deltaTime)
    {
        character.PublicGroundStatus();
    }
}
