/*
 * A flight state for GTAThirdPersonCharacter that is entered and left through character.TPCState.
 * On start it switches off gravity, drops any weapon, resizes the capsule and sets the FlyMode
 * animator flag; OnEndState restores gravity and the capsule. ExecuteCommand stores the forward,
 * up, strafe and turn inputs. Update eases the animator values toward those inputs, and
 * FixedUpdate turns the eased values into velocity, yaw, capsule radius, hovering and a landing
 * check. The state clears TPCState on a jump command, on ragdoll, or after more than 3 seconds of
 * pushing down near the ground.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class FlyingState : AbstractState 
{
    //  Params:
    private float paramForwardChangeSpeed = 2f;
    /// <summary>
    /// The up, strafe and turn animator values all ease at this per-second rate; forward uses
    /// paramForwardChangeSpeed.
    /// </summary>
    private float paramTurnChangeSpeed = 2f;
    /// <summary>
    /// Both raycasts reach this distance plus 1 from a point 1 unit above the pivot, so ground
    /// within 2 units below the pivot counts as near.
    /// </summary>
    private float distanceToTheSurface = 2f;
    private float alignSpeed = 3.5f;
    private float rollingAmplitude = 0.5f;
    private float rollingFrequency = 2f;

    //  Movement parametrs:
    private float forwardSpeed = 20f;
    /// <summary>
    /// turnSpeed is in degrees per second at full turn input; forwardSpeed is replaced by
    /// character.m_FlySpeed when the state starts.
    /// </summary>
    private float turnSpeed = 50f;
    private float strafeSpeed = 12f;
    private float upSpeed = 16f;

    //  Stamina params:
    private float staminaRestorationSpeed = 0.01f;
    private float staminaConsumptionSpeed = 0.005f;

    //  Jump params:
    private float maxPushingDownTime = 3f;

    //  Parameters from commands:
    private float forward;
    /// <summary>
    /// Raw command values are set by ExecuteCommand and zeroed by Stop, and the *Anim fields below
    /// trail them.
    /// </summary>
    private float up;
    private float strafe;
    private float turn;

    //  Parameters for animator:
    private float forwardAnim;
    private float upAnim;
    private float strafeAnim;
    private float turnAnim;

    //  CollidersParams:
    private float capsuleColliderHeight = 1.7f;
    private float capsuleColliderCenter = 0.8f;
    /// <summary>
    /// ChangeCollider scales this radius by 2 in fast straight flight and by 3.2 while turning.
    /// </summary>
    private float capsuleColliderNormalRadius;
    private float capsuleColliderStraightMoveRadiusMultiplier = 2f;
    private float capsuleColliderTurnMoveRadiusMultiplier = 3.2f;

    //  Animator params:
    private const string animatorForward = "Forward";
    private const string animatorTurn = "Turn";
    private const string animatorStrafe = "Strafe";
    private const string animatorUp = "UpAxis";
    private const string animatorFlyModeParam = "FlyMode";

    //  Another:
    private float time;
    /// <summary>
    /// Counts the seconds that downward input has been held near the ground, for UpdateLanding.
    /// </summary>
    private float pushingDownTime;
    /// <summary>
    /// This value is refreshed at the end of FixedUpdate, so StraightMovement reads the result from
    /// the previous physics step.
    /// </summary>
    private bool isGrounded;

    int hashAnimatorForward;
    int hashAnimatorTurn;
    int hashAnimatorStrafe;
    int hashAnimatorUp;
    int hashFlyModeAnimator;

    public FlyingState(GTAThirdPersonCharacter character)
     : base(character)
    {
        // The radius is saved once here, so ChangeCollider always scales the character's own
        // radius and never one it has already enlarged.
        capsuleColliderNormalRadius = character._capsuleColliderRadius;
    }

    public override void OnStartState()
    {
        // A character without canFly clears TPCState at once and skips all the flight setup.
        if (!character.canFly)
        {
            EndState();
            return;
        }
        if (character.IsClimbing) character.mClimbing = false;
        character.M_IsGrounded = false;
        // With gravity off and velocity zeroed, only the velocity written in StraightMovement
        // moves the body.
        character.M_Rigidbody.useGravity = false;
        character.M_Rigidbody.velocity = Vector3.zero;
        
        character.HideShield(true);
        character.TakeWeapon(WeaponID.noWeapon);

        AnimatorStringToHash();
        character.M_Animator.SetBool(hashFlyModeAnimator, true);

        character.m_Capsule.height = capsuleColliderHeight;
        character.m_Capsule.center = Vector3.up * capsuleColliderCenter;

        
        
        //  Set an events:
        character.OnRagdolled += EndState;
        forwardSpeed = character.m_FlySpeed;
    }
    public override void OnEndState()
    {
        // Undoes OnStartState. The ragdoll handler is also removed, so a later ragdoll cannot run
        // EndState and clear whatever state is current then.
        character.M_Rigidbody.useGravity = true;
        ClearAnimator();
        character.PrevRotationY = character.transform.rotation;
        character.RenewCapsule();

        //  unsubscribe from the events:
        character.OnRagdolled -= EndState;

    }

    public void EndState()
    {
        character.TPCState = null;
    }

    public override void ExecuteCommand(TPCCommand command)
    {
        switch(command.type)
        {
            case TPCCommandType.forward: forward = command.value; break;
            case TPCCommandType.up: up = command.value; break;
            case TPCCommandType.strafe: strafe = command.value; break;
            case TPCCommandType.turn: turn = command.value; break;
            // Jump leaves flight directly rather than being stored as an input.
            case TPCCommandType.jump: character.TPCState = null; break;
            default: break;
        }
    }
    public override void Update(float deltaTime)
    {
        UpdateParams(deltaTime);
        UpdateAnimator();
    }
    public override void FixedUpdate(float deltaTime)
    {
        StraightMovement(deltaTime);
        TurnMovement(deltaTime);
        ReduceSpeed();

        // Turn input alone counts as idle. Stamina use scales with the largest input magnitude:
        // forward 0.5 with up -1 consumes 0.005 × deltaTime × 1.
        if (forward == 0f && up == 0f && strafe == 0f)
        {
            AlignToTheSurface(deltaTime);
            RestoreStamina(staminaRestorationSpeed * deltaTime);
        }
        else ConsumeStamina(staminaConsumptionSpeed * deltaTime * Mathf.Max(Mathf.Abs(forward), Mathf.Abs(up), Mathf.Abs(strafe)));

        isGrounded = CheckGroundStatus();
        UpdateLanding(deltaTime, isGrounded);
    }
    /// <summary>
    /// This method reduce character speed, if it bigger than CurrentMax speed.
    /// </summary>
    private void ReduceSpeed()
    {
        // Clamping keeps the direction: a velocity of (30,0,40), with magnitude 50, becomes
        // (15,0,20) when CurrentMaxSpeed is 25.
        if(character.M_Rigidbody.velocity.magnitude > CharacterParameters.CurrentMaxSpeed)
        {
            character.M_Rigidbody.velocity = character.M_Rigidbody.velocity.normalized * CharacterParameters.CurrentMaxSpeed;
        }
    }

    private void UpdateParams(float deltaTime)
    {
        // Each value steps toward its input at a fixed rate and snaps to it once the gap is under
        // two steps. Example: input 1, rate 2, deltaTime 0.1 moves forwardAnim 0.2, 0.4, 0.6, 0.8,
        // then snaps to 1. Mathf.Sign(0) is 1, so a settled value steps up one step and is snapped
        // straight back.
        forwardAnim += Mathf.Sign(forward - forwardAnim) * paramForwardChangeSpeed * deltaTime;
        if (Mathf.Abs(forward - forwardAnim) < 2f * paramForwardChangeSpeed * deltaTime) forwardAnim = forward;

        upAnim += Mathf.Sign(up - upAnim) * paramTurnChangeSpeed * deltaTime;
        if (Mathf.Abs(up - upAnim) < 2f * paramTurnChangeSpeed * deltaTime) upAnim = up;

        strafeAnim += Mathf.Sign(strafe - strafeAnim) * paramTurnChangeSpeed * deltaTime;
        if (Mathf.Abs(strafe - strafeAnim) < 2f * paramTurnChangeSpeed * deltaTime) strafeAnim = strafe;

        turnAnim += Mathf.Sign(turn - turnAnim) * paramTurnChangeSpeed * deltaTime;
        if (Mathf.Abs(turn - turnAnim) < 2f * paramTurnChangeSpeed * deltaTime) turnAnim = turn;
    }
    private void StraightMovement(float deltaTime)
    {
        // Velocity is rebuilt from scratch each physics step along local axes, so outside forces
        // do not carry over. forwardAnim 0.5 × forwardSpeed 20 gives 10 units per second forward.
        Vector3 xzMovement = character.transform.forward * forwardAnim * forwardSpeed;
        Vector3 sideMovement = character.transform.right * strafeAnim * strafeSpeed;
        Vector3 yMovement = Vector3.zero;

        // Near the ground and with no up input, the vertical component stays zero, and height is
        // handled by AlignToTheSurface.
        if (up != 0f || !isGrounded) yMovement = character.transform.up * upAnim * upSpeed;

        character.M_Rigidbody.velocity = sideMovement + yMovement + xzMovement;
    }
    private void TurnMovement(float deltaTime)
    {
        if (turn != 0f)
        {
            // Above 3 units per second the character pivots around a point 1.5 units ahead along
            // its velocity, which swings it through an arc; when slower it spins in place.
            if (character.velocity.magnitude > 3f)
            {
                character.transform.RotateAround(character.transform.position + character.velocity.normalized * 1.5f, Vector3.up, turn * turnSpeed * deltaTime);
            }
            else
            {
                character.transform.Rotate(0f, turn * turnSpeed * Time.fixedDeltaTime, 0f);
            }
        }

        ChangeCollider();
    }
    /// <summary>
    /// This method change an character Capsule radius in collision with turn magnitude.
    /// </summary>
    private void ChangeCollider()
    {
        // The radius is set anew each step: doubled above half of CurrentMaxSpeed, normal
        // otherwise. An eased turn above 0.5 in magnitude overrides both. With a normal radius of
        // 0.3 this gives 0.6 or 0.96.
        if (character.M_Rigidbody.velocity.magnitude > CharacterParameters.CurrentMaxSpeed / 2f)
        {
            character.m_Capsule.radius = capsuleColliderNormalRadius * capsuleColliderStraightMoveRadiusMultiplier;
        }
        else
        {
            character.m_Capsule.radius = capsuleColliderNormalRadius;
        }

        if(Mathf.Abs(turnAnim) > 0.5f)
        {
            character.m_Capsule.radius = capsuleColliderNormalRadius * capsuleColliderTurnMoveRadiusMultiplier;
        }

        
    }

    private void AlignToTheSurface(float deltaTime)
    {
        // hit.distance - 1 is the pivot's height above the ground, and a miss counts as 100.
        int groundMask = LayerMask.GetMask("Default", "Vehicles");

        RaycastHit hit = new RaycastHit();
        float distance = 0f;
        if (Physics.Raycast(character.transform.position + Vector3.up, Vector3.down, out hit, distanceToTheSurface + 1f, groundMask))
        {
            distance = hit.distance - 1f;
        }
        else distance = 100f;

        // Any hit gives a height of at most 2, which is always below 3. So the character rises
        // whenever ground is within 2 units and resets the bob clock; otherwise it bobs.
        if (distance < distanceToTheSurface + 1f)
        {
            character.transform.position += Vector3.up * alignSpeed * deltaTime;
            time = 0f;
        }
        else ApplyExtraRolling(deltaTime);
    }

    /// <summary>
    /// Zeroes the raw inputs and the eased values together, so the character halts without easing
    /// down.
    /// </summary>
    public override void Stop()
    {
        forwardAnim = 0f;
        turnAnim = 0f;
        strafeAnim = 0f;
        upAnim = 0f;

        forward = 0f;
        turn = 0f;
        up = 0f;
        strafe = 0f;
    }
    /// <summary>
    /// Returns true exactly when the ray hits the Default or Vehicles layers, because a hit can
    /// never fail the distance test.
    /// </summary>
    private bool CheckGroundStatus()
    {
        bool isGroundedTemp = false;

        int groundMask = LayerMask.GetMask("Default", "Vehicles");

        RaycastHit hit = new RaycastHit();
        float distance = 0f;
        if (Physics.Raycast(character.transform.position + Vector3.up, Vector3.down, out hit, distanceToTheSurface + 1f, groundMask))
        {
            distance = hit.distance - 1f;
        }
        else distance = 100f;
        if (distance < distanceToTheSurface + 1f)
        {
            isGroundedTemp = true;
        }

        return isGroundedTemp;
    }
    private void UpdateLanding(float deltaTime, bool isGrounded)
    {
        // Leaving the ground or releasing downward input resets the timer, so only an unbroken
        // push of more than 3 seconds lands the character.
        if(isGrounded && up < 0)
        {
            pushingDownTime += deltaTime;
            if(pushingDownTime > maxPushingDownTime)
            {
                character.TPCState = null;
            }
        }
        else
        {
            pushingDownTime = 0f;
        }
    }

    private void ApplyExtraRolling(float deltaTime)
    {
        // Vertical speed is rollingAmplitude × sin(rollingFrequency × time), which gives a gentle
        // bob in the air. AlignToTheSurface resets time to 0.
        character.transform.position += Vector3.up * Mathf.Sin(time * rollingFrequency) * rollingAmplitude * deltaTime;
        time += deltaTime;
    }
    private void RestoreStamina(float amount) { }
    private void ConsumeStamina(float amount) { }
    private void ShowLowEnergyAllert() {
        LowEnergyAllertPanel.ShowLowEnergyAllertPanelForce();
    }

    /// <summary>
    /// OnStartState fills these hashes before any Update, so UpdateAnimator and ClearAnimator can
    /// rely on them.
    /// </summary>
    private void AnimatorStringToHash()
    {
        hashAnimatorForward =     Animator.StringToHash(animatorForward);
        hashAnimatorTurn =        Animator.StringToHash(animatorTurn);
        hashAnimatorStrafe =      Animator.StringToHash(animatorStrafe);
        hashAnimatorUp =          Animator.StringToHash(animatorUp);
        hashFlyModeAnimator =     Animator.StringToHash(animatorFlyModeParam);
    }
    private void UpdateAnimator()
    {
        character.M_Animator.SetFloat(hashAnimatorForward, forwardAnim);
        character.M_Animator.SetFloat(hashAnimatorTurn, turnAnim);
        character.M_Animator.SetFloat(hashAnimatorStrafe, strafeAnim);
        character.M_Animator.SetFloat(hashAnimatorUp, upAnim);
    }
    private void ClearAnimator()
    {
        character.M_Animator.SetFloat(hashAnimatorForward, 0f);
        character.M_Animator.SetFloat(hashAnimatorTurn, 0f);
        character.M_Animator.SetFloat(hashAnimatorStrafe, 0f);
        character.M_Animator.SetFloat(hashAnimatorUp, 0f);
        character.M_Animator.SetBool(hashFlyModeAnimator, false);
    }
}
