using System;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// A state that takes over a character's control for a while (flying, stun, blocking); the
/// character holds it in TPCState and ticks it.
/// </summary>
public abstract class AbstractState
{
	protected GTAThirdPersonCharacter character;

	/// <summary>
	/// Raised by the base OnEndState.
	/// </summary>
	public event Action OnEndStateEvent;

	public AbstractState(GTAThirdPersonCharacter character)
	{
		this.character = character;
	}

	public virtual void OnStartState()
	{
	}

	public virtual void OnEndState()
	{
		if (OnEndStateEvent != null)
		{
			OnEndStateEvent();
		}
	}

	public virtual void ExecuteCommand(TPCCommand command)
	{
	}

	public virtual void Update(float deltaTime)
	{
	}

	public virtual void FixedUpdate(float deltaTime)
	{
	}

	public virtual void LateUpdate()
	{
	}

	public virtual void Stop()
	{
	}
}
