/// <summary>
/// Flight as a character state that hands its work to a sub-state held in CurrentState, whose
/// setter ends the old sub-state and starts the new one. On start it leaves at once by clearing the
/// character's TPCState if the character cannot fly. Otherwise it subscribes EndState to the
/// ragdoll event, and when UpdateGroundStatus returns true it sets the FlyMode animator flag and
/// runs StartFlyState, switching to FlyingState when that raises its end event; if not, it goes
/// straight to FlyingState. Commands, Update, FixedUpdate, LateUpdate and Stop are all forwarded to
/// the sub-state, and OnEndState clears the flag, unsubscribes and ends the sub-state.
/// </summary>
public class FlyState : AbstractState {

	private int hashFlyModeAnimator;
	private const string animatorFlyModeParam = "FlyMode";

    private AbstractState currentState;
    
    float oneBar = 0.17f;

    public FlyState(UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter character) : base(character){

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

	public override void OnStartState ()
	{
        if (!character.canFly)
        {
            EndState();
            return;
        }

        character.OnRagdolled += EndState;
        AnimatorStringToHash ();
        if (character.UpdateGroundStatus ())
		{
			character.M_Animator.SetBool(hashFlyModeAnimator, true);
            CurrentState = new StartFlyState(character);
            CurrentState.OnEndStateEvent += SetFlying;
		} 
		else 
		{
            CurrentState = new FlyingState(character);
		}
	}

	public override void OnEndState ()
	{
		character.M_Animator.SetBool(hashFlyModeAnimator, false);
        character.OnRagdolled -= EndState;
        CurrentState = null;
	}

    public void EndState()
    {
        character.TPCState = null;
    }

	public override void ExecuteCommand (TPCCommand command)
	{
        CurrentState.ExecuteCommand(command);
	}

	public override void Update (float deltaTime)
	{
        CurrentState.Update(deltaTime);
    }

	public override void FixedUpdate (float deltaTime)
	{
        CurrentState.FixedUpdate(deltaTime);
    }

    void ShowLowEnergyAllert()
    {
        LowEnergyAllertPanel.ShowLowEnergyAllertPanelForce();
    }

	public override void LateUpdate ()
	{
        CurrentState.LateUpdate();
    }

    void SetFlying()
    {
        CurrentState.OnEndStateEvent -= SetFlying;
        CurrentState = new FlyingState(character);
    }

	void AnimatorStringToHash(){
		hashFlyModeAnimator = UnityEngine.Animator.StringToHash(animatorFlyModeParam);
	}

	public override void Stop ()
	{
        CurrentState.Stop();
    }

}
