/*
 * Drives a non-player character through a state machine. ChangeState picks an AIBehaviour object
 * for the current AICharacterState. FixedUpdate runs that behaviour each physics step, then steers
 * toward FollowPoint, using a NavMeshAgent only to plan the path and passing the resulting
 * direction to the GTAThirdPersonCharacter. Damage and car events from NPCEventMaster and
 * TrafficEventMaster become Attack, Escape or GetOutFromCar calls, chosen from FractionMap faction
 * relations. The behaviours receive this component and share its targets, follow point, speed and
 * melee-preparation flag. Event subscription is retried every frame until both event masters
 * exist.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using CharacterAIBehaviour;
using CharacterAIBehaviour.OnFixedUpdate;
using UnityStandardAssets.Characters.ThirdPerson;

public class AICharacter : MonoBehaviour {
    private AICharacterState currentState; //Current state of the AICharacter. Read-only
    public AICharacterState PreviousState {
        get { return previousState; }
    }
    private AICharacterState previousState; //The previous state of the AICharacter. Read-only

    private GTAThirdPersonCharacter tpc;
    public GTAThirdPersonCharacter TPC {
        get { return tpc; }
    }
    private CharLife charLife;
    private RagdollHelper ragdoll;
    public RagdollHelper CurrentRagdollHelper {
        get { return ragdoll; }
    }

    //The target transform that will be attacked when the state equals AICharacterState.Attack
    private Transform attackTarget; 

    //The target transform that will be followed when the state equals AICharacterState.FollowTarget
    private Transform _followTarget;                

    //The point in the world that will be followed when the state equals AICharacterState.FollowPoint
    private Vector3 _followPoint;

    [SerializeField]
    private bool _changeStateOnStart = true;
    [SerializeField]
    public AICharacterState startingState = AICharacterState.Neutral;   //The state that the AICharacter starting with.
    [Header("Base Parameters")]
    private float _currentSpeed = 0.5f;
    public float runSpeed = 0.95f;
    public float walkSpeed = 0.5f;
    //The current speed of the AICharacter.
    public float CurrentSpeed {
        get { return _currentSpeed; }
        set { _currentSpeed = value; }
    }
    //The radious in which we see the player if he is in stealth.
    public float visionRadius = 20.0f;

    [SerializeField]
    private float _fightIdleTime = 0f;
    /// <summary>
    /// Cleared by ChangeState whenever the state actually changes, so a pending melee preparation
    /// never carries into a new state.
    /// </summary>
    private bool _preperingMeleeAttackNow = false;

    //Distanse from npc where he starts to escape in random points if he in state Escape.
    public float escapeDistance = 30.0f;

    //Mask where our AI can walk.
    private int _walkableMask = 9;
    //Mask where our AI can walk.
    public int WalkableMask {
        get { return _walkableMask; }
        // InitComponents copies this value into the agent once at creation, so later changes reach
        // the agent's areaMask only through this setter.
        set {
            _walkableMask = value;
            if (GetComponent<NavMeshAgent>() != null)
                GetComponent<NavMeshAgent>().areaMask = _walkableMask;
        }
    }
    [SerializeField]
    private float _preperingMeleeAttackTime = 2f;
    [SerializeField]
    private float _damageMultiplier = 1f;
    public Transform FollowTarget {
        get { return _followTarget; }
    }
    public Vector3 FollowPoint {
        get { return _followPoint; }
        set { _followPoint = value; }
    }
    //Time while player is idle in Tactic Fight AI state
    public float FightIdleTime {
        get { return _fightIdleTime; }
    }
    public float PreperingMeleeAttackTime {
        get { return _preperingMeleeAttackTime; }
        set { _preperingMeleeAttackTime = value; }
    }
    public bool PreperingMeleeAttackNow {
        get { return _preperingMeleeAttackNow; }
        set { _preperingMeleeAttackNow = value; }
    }
    public float DamageMultiplier {
        get {
            return _damageMultiplier;
        }
        set {
            _damageMultiplier = value;
        }
    }
    /// <summary>
    /// The Range attribute limits this to 0..1 in the Inspector only; the setter below does not
    /// clamp.
    /// </summary>
    [Range(0, 1)] [SerializeField] private float _superAttackProbability;
    public float SuperAttackProbability {
        get { return _superAttackProbability; }
        set { _superAttackProbability = value; }
    }

    //Current AICharacter state. Read-only
    public AICharacterState CurrentState {
        get { return currentState; }
    }

    //Current attack target. Read-only
    public Transform AttackTarget {
        get { return attackTarget; }
    }

    private CharacterAIBehaviour.OnFixedUpdate.AIBehaviour _currentAIBehaviour;  //Current AIBehaviour selected from state

    private NavMeshAgent _navMeshAgent;

    /// <summary>
    /// ChangeState resets this to 0 on every real state change; nothing else in this class writes
    /// it.
    /// </summary>
    public float stateProgress;
    /// <summary>
    /// Used as the agent's stoppingDistance and exposed read-only through StopDistance.
    /// </summary>
    float _stopDistance = 0.5f;

    /// <summary>
    /// Set once the matching handlers are attached, so the per-frame SubscribeOnEvents call adds
    /// each pair at most once.
    /// </summary>
    bool subscribedToNPCEvents = false;
    bool subscribedToTrafficEvents = false;

    void Awake() {
        ChangeState(startingState);

        InitComponents();
    }

    /// <summary>
    /// ChangeState(startingState) is repeated here after Awake, once components are fetched and
    /// event subscription has been tried.
    /// </summary>
    void Start() {
        SubscribeOnEvents();

        ChangeState(startingState);
    }

    void OnDestroy() {
        UnsubscribeFromEvents();
    }

    /// <summary>
    /// Order each physics step: match the DrivingCar state to whether the character sits in a
    /// vehicle, freeze the character when stamina is low, run the current behaviour, then steer
    /// toward FollowPoint unless the state is None. The behaviour runs before MoveToPoint, so a
    /// FollowPoint or CurrentSpeed it sets takes effect in the same step.
    /// </summary>
    void FixedUpdate() {
        if (!tpc) return;

        // Entering a vehicle switches to DrivingCar; once SitInCarController is gone the character
        // drops back to Neutral.
        if (CurrentState != AICharacterState.DrivingCar) {
            if (tpc.SitInCarController && tpc.SitInCarController.Vehicle) {
                ChangeState(AICharacterState.DrivingCar);
            }
        } else {
            if (tpc.SitInCarController == null) {
                ChangeState(AICharacterState.Neutral);
            }
        }


        // With stamina under 0.1 the character gets a zero move, and neither the behaviour nor the
        // steering runs this step.
        if (tpc.staminaParam < 0.1f) {
            tpc.Move(Vector3.zero, false, false);
            return;
        }

        _currentAIBehaviour.OnFixedUpdate();

        if (currentState != AICharacterState.None) {
            MoveToPoint(FollowPoint, CurrentSpeed);
        }
    }
    
    void InitComponents() {
        // The agent is added fresh and configured only as a path planner: with updatePosition and
        // updateRotation off it never moves the transform, and MoveToPoint feeds it the real
        // position each step instead.
        _navMeshAgent = gameObject.AddComponent<NavMeshAgent>();
        if (_navMeshAgent == null) {

            return;
        }
        _navMeshAgent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
        _navMeshAgent.updatePosition = false;
        _navMeshAgent.updateRotation = false;
        _navMeshAgent.speed = 1;
        _navMeshAgent.stoppingDistance = _stopDistance;
        _navMeshAgent.areaMask = WalkableMask;

        tpc = GetComponent<GTAThirdPersonCharacter>();
        charLife = GetComponent<CharLife>();

        tform = transform;

        ragdoll = GetComponent<RagdollHelper>();
    }

    /// <summary>
    /// Returns a nearby waypoint on the navmesh path: the current position plus the agent's
    /// desiredVelocity. If the agent is off the navmesh or SetDestination fails, the raw target is
    /// returned, so the character heads straight at it. MoveToPoint uses only the direction of the
    /// result.
    /// </summary>
    private Vector3 CalculatePath(Vector3 targetPoint) {
        if (_navMeshAgent.isOnNavMesh && _navMeshAgent.SetDestination(targetPoint)) {
            return tform.position + _navMeshAgent.desiredVelocity;
        } else {
            return targetPoint;
        }
    }

    /// <summary>
    /// Vector3.zero means "no point": the character is stopped rather than steered, which is why
    /// Walk, Escape and the Transform overloads of Follow and FollowRun clear _followPoint.
    /// Otherwise the direction to the next waypoint is normalized and scaled by speed. For example,
    /// runSpeed 0.95 gives a move vector of length 0.95 whatever the distance.
    /// </summary>
    private void MoveToPoint( Vector3 point, float speed ) {
        if (tpc && tpc.SitInCarController) return;

        if (point == Vector3.zero && tpc) {
            tpc.Move(Vector3.zero, false, false);

            return;
        }

        if (tform == null) return;

        // The agent does not move itself, so its simulated position is reset to the real one
        // before planning; otherwise the path would start from a stale point.
        _navMeshAgent.nextPosition = tform.position;

        point = CalculatePath(point);

        Vector3 offset = point - tform.position;

        if (tpc) {
            if (!tpc.GetIsStandable())
                tpc.SetIsStandable(true);

            if (tpc.SitInCarController) return;

            tpc.Move(offset.normalized * speed, false, false);
        }
    }

    /// <summary>
    /// Either master may not exist yet when Start runs, so Update keeps calling this until both
    /// pairs of handlers are attached.
    /// </summary>
    void SubscribeOnEvents () {
        if (!subscribedToNPCEvents && NPCEventMaster.Instance != null) {
            subscribedToNPCEvents = true;
            NPCEventMaster.Instance.OnNPCDamaged += OnNPCDamaged;
            NPCEventMaster.Instance.OnNPCDied += OnNPCDied;
        }

        if (!subscribedToTrafficEvents && TrafficEventMaster.Instance != null) {
            subscribedToTrafficEvents = true;
            TrafficEventMaster.Instance.OnGetInTheCar += OnGetInTheCar;
            TrafficEventMaster.Instance.OnGetOutTheCar += OnGetOutTheCar;
        }
    }

    void Update () {
        SubscribeOnEvents();
    }

    /// <summary>
    /// Removing a handler that was never added has no effect on a C# event, so the subscription
    /// flags are not consulted here.
    /// </summary>
    void UnsubscribeFromEvents() {
        if (NPCEventMaster.Instance != null) {
            NPCEventMaster.Instance.OnNPCDamaged -= OnNPCDamaged;
            NPCEventMaster.Instance.OnNPCDied -= OnNPCDied;
        }

        if (TrafficEventMaster.Instance != null) {
            TrafficEventMaster.Instance.OnGetInTheCar -= OnGetInTheCar;
            TrafficEventMaster.Instance.OnGetOutTheCar -= OnGetOutTheCar;
        }
    }

    void OnNPCDied(GameObject damageSource, CharLife npcDead) {}

    /// <summary>
    /// Called for every damaged NPC, not only this one. A character already in Attack or FakeAttack
    /// ignores all damage. When the source is a character, the factions of victim and attacker and
    /// their FractionMap relations decide whether to attack the attacker, attack the victim or
    /// flee. When the source is not a character, only a Neutral character reacts, and only to a car
    /// with a human driver.
    /// </summary>
    void OnNPCDamaged(CharLife charLife, GameObject source, float damage) {
        if (currentState == AICharacterState.Attack || currentState == AICharacterState.FakeAttack)
            return;

        var sourceTPC = source.GetComponentInParent<GTAThirdPersonCharacter>();
        if (sourceTPC) {
            if (sourceTPC == tpc) return;

            // This character is the victim: it flees when its fear of the attacker's faction is
            // negative, otherwise it fights back.
            if (this.charLife == charLife) {
                var relation = FractionMap.Instance.GetRelation(tpc.characterFraction, sourceTPC.characterFraction);

                if (tpc.characterFraction == sourceTPC.characterFraction) return;

                if (relation.fear < 0)
                    Escape(sourceTPC.transform);
                else
                    Attack(sourceTPC.transform);
            } else {
                // Both lookups start from this character's faction: myRelationToHim is toward the
                // attacker's faction, and hisRelationToMe is toward the victim's faction.
                var myRelationToHim = FractionMap.Instance.GetRelation(tpc.characterFraction, sourceTPC.characterFraction);
                var hisRelationToMe = FractionMap.Instance.GetRelation(tpc.characterFraction, charLife.GetComponent<GTAThirdPersonCharacter>().characterFraction);

                // An attacker of this character's own faction is never turned on. If the victim
                // belongs to another faction, the victim is attacked when fear toward the victim's
                // faction and respect toward this faction are both positive.
                if (tpc.characterFraction == sourceTPC.characterFraction) { //Бью своего.
                    if (tpc.characterFraction == charLife.GetComponent<GTAThirdPersonCharacter>().characterFraction) {
                        return;
                    } else {
                        if (hisRelationToMe.fear > 0 && myRelationToHim.respect > 0)
                            Attack(charLife.transform);
                    }
                } else if (tpc.characterFraction == charLife.GetComponent<GTAThirdPersonCharacter>().characterFraction) {
                    if (myRelationToHim.fear > 0)
                        Attack(sourceTPC.transform);
                    else
                        Escape(sourceTPC.transform);
                } else {
                    // A bystander to two other factions takes the side of the one it respects
                    // more. For example, respect 0.2 toward the attacker and 0.6 toward the
                    // victim, with positive fear of the attacker, means attacking the attacker.
                    // Equal respect, or failing sign conditions, means no reaction.
                    if ((myRelationToHim.respect < hisRelationToMe.respect) && (hisRelationToMe.respect > 0) && (myRelationToHim.fear > 0))
                        Attack(sourceTPC.transform);
                    else if ((myRelationToHim.respect > hisRelationToMe.respect) && (myRelationToHim.respect > 0) && (hisRelationToMe.fear > 0))
                        Attack(charLife.transform);
                }
            }
        } else {
            if (CurrentState != AICharacterState.Neutral) return;

            var sourceCar = source.GetComponentInParent<CarLife>();
            if (sourceCar) {
                var vehicle = sourceCar.transform.GetComponent<GTAVehicleAdapter>();

                // Damage from a car with no human driver is ignored.
                if (sourceCar.transform.GetComponentInChildren<CarSeatsSystem>().HumanDriver == null) return;

                // With a ranged weapon it shoots at the driver in the car; otherwise it tries to drag
                // the driver out.
                if (RangedWeapon) 
                    Attack(sourceCar.transform.GetComponentInChildren<CarSeatsSystem>().HumanDriver);
                else
                    GetOutFromCar(vehicle);
            }
        }
    }
    private Transform tform;

    /// <summary>
    /// If the current attack target gets into a vehicle, the character switches to dragging that
    /// vehicle's driver out.
    /// </summary>
    void OnGetInTheCar(CharLife charLife, CarLife carLife) {
        if (currentState == AICharacterState.Attack
            && attackTarget
            && (charLife == attackTarget.GetComponent<CharLife>())
            ) {
            GetOutFromCar(carLife.GetComponent<GTAVehicleAdapter>());
        }
    }

    /// <summary>
    /// Ends the GetOutFromCar cycle: when a character leaves the car being followed, that character
    /// becomes the attack target.
    /// </summary>
    void OnGetOutTheCar(CharLife charLife, CarLife carLife) {
        if (currentState == AICharacterState.GetOutFromCar
            && _followTarget
            && (carLife == _followTarget.GetComponent<CarLife>())
            ) {
            Attack(charLife.transform);
        }
    }

    /********PUBLIC FUNCTIONS********/
    public void Stop() {
        ChangeState(AICharacterState.None);
    }

    public void Walk() {
        _followPoint = Vector3.zero;
        ChangeState(AICharacterState.Neutral);
    }

    /// <summary>
    /// Unlike Attack, this does no player check and no enemy registration; the target is simply
    /// stored.
    /// </summary>
    public void FakeAttack(Transform target) {
        if (target == transform) return;

        attackTarget = target;

        ChangeState(AICharacterState.FakeAttack);
    }

    //Attack the target
    public void Attack(Transform target) {
        // Self-targeting is ignored. Only targets with GTAThirdPersonUserControl are accepted, and
        // the target's FightningController must accept this character through AddEnemy; if it
        // refuses, the state and target stay unchanged.
        if (target == transform) return;

        if (target.GetComponent<GTAThirdPersonUserControl>() == false) return;

        if (target.GetComponent<FightningController>().AddEnemy(tpc) == false) return;

        attackTarget = target;

        ChangeState(AICharacterState.Attack);
    }

    //Follow the target's transform
    public void Follow(Transform target) {
        _followPoint = Vector3.zero;

        _followTarget = target;

        ChangeState(AICharacterState.Follow);
    }

    /// <summary>
    /// Only the point is set; _followTarget keeps whatever it held before.
    /// </summary>
    public void Follow(Vector3 point) {
        _followPoint = point;

        ChangeState(AICharacterState.Follow);
    }

    //Follow the target's transform
    public void FollowRun(Transform target) {
        _followPoint = Vector3.zero;

        _followTarget = target;

        ChangeState(AICharacterState.FollowRun);
    }

    //Follow the point
    public void FollowRun(Vector3 point) {
        _followPoint = point;

        ChangeState(AICharacterState.FollowRun);
    }

    public void GetOutFromCar(GTAVehicleAdapter target) {
        // The vehicle becomes the follow target and its human driver the attack target; the driver
        // survives ChangeState because GetOutFromCar is one of the states that keep attackTarget.
        _followTarget = target.transform;

        attackTarget = target.transform.GetComponentInChildren<CarSeatsSystem>().HumanDriver;

        ChangeState(AICharacterState.GetOutFromCar);
    }

    //Follow the target's transform to the opposite direction
    public void Escape(Transform target) {
        // The threat is kept in attackTarget, which ChangeState preserves for Escape. Clearing
        // _followPoint makes FixedUpdate stop the character until a new point is set.
        _followPoint = Vector3.zero;

        attackTarget = target;

        ChangeState(AICharacterState.Escape);
    }

    private bool RangedWeapon {
        // Fetches tpc on demand, so it also works before InitComponents has run; true only when
        // the current weapon is a RangedWeapon.
        get {
            if (!tpc) {
                tpc = GetComponent<GTAThirdPersonCharacter>();
            }
            if (!tpc || (tpc && !tpc.currentWeapon)) {
                return false;
            }

            return tpc.currentWeapon as RangedWeapon != null;
        }

    }

    /// <summary>
    /// Tracks only which state was last logged; the state machine itself uses currentState.
    /// </summary>
    AICharacterState lastState;

    //To change the AICharacter state, use this one
    public void ChangeState(AICharacterState state) {
        
        if (lastState != state) {
            lastState = state;
            print(gameObject.name);
        }
         

        // Only a real change records previousState and resets progress and the melee flag;
        // re-entering the same state keeps them.
        if (currentState != state) {
            previousState = currentState;

            PreperingMeleeAttackNow = false;

            stateProgress = 0;
        }

        // States that act on a target keep attackTarget; every other state clears it and stops a
        // ranged weapon's attack.
        if (
            state != AICharacterState.Attack 
            && state != AICharacterState.Escape 
            && state != AICharacterState.GetOutFromCar
            && state != AICharacterState.FakeAttack
            ) {
            attackTarget = null;
            if (RangedWeapon && tpc.currentWeapon)
                tpc.currentWeapon.StopAttack();
        }

        currentState = state;

        // A new behaviour object is created on each call, so per-behaviour progress restarts even
        // when the state is unchanged. The exception is Attack on a target tagged Player, where an
        // existing TacticFightStateAIBehaviour is reused. Neutral picks the criminal behaviour for
        // the Enemy faction and the sidewalk walker for every other faction.
        switch (currentState) {
            case AICharacterState.None:
                _currentAIBehaviour = new NothingBehaviour(this);
                break;
            case AICharacterState.Neutral:
                if (tpc.characterFraction == CharacterFraction.Enemy) {
                    _currentAIBehaviour = new CriminalNeutralStateAIBehaviour(this);
                } else {
                    _currentAIBehaviour = new WalkingOnSideWalkAIBehaviour(this);
                }
                break;
            case AICharacterState.Patrol:
                _currentAIBehaviour = new NothingBehaviour(this);
                break;
            case AICharacterState.Follow:
                _currentAIBehaviour = new FollowTargetAIBehaviour(this);
                break;
            case AICharacterState.Attack:
                if (attackTarget && attackTarget.gameObject.CompareTag("Player")) {
                    if (!(_currentAIBehaviour is TacticFightStateAIBehaviour)) {
                        _currentAIBehaviour = new TacticFightStateAIBehaviour(this);
                    }
                } else
                    _currentAIBehaviour = new AttackStateAIBehaviour(this);
                break;
            case AICharacterState.GetOutFromCar:
                _currentAIBehaviour = new GetOutFromCarAIBehaviour(this);
                break;
            case AICharacterState.Escape:
                _currentAIBehaviour = new EscapeAIBehaviour(this);
                break;
            case AICharacterState.DrivingCar:
                _currentAIBehaviour = new DrivingByRoadsAIBehaviour(this);
                break;
            case AICharacterState.FollowRun:
                _currentAIBehaviour = new FollowTargetAIBehaviourRunning(this);
                break;
            case AICharacterState.FakeAttack:
                _currentAIBehaviour = new FakeFightAIBehaviour(this);
                break;
            default:
                break;
        }
    }

    public float StopDistance {
        get { return _stopDistance; }
    }

    /// <summary>
    /// Draws a cube above the character, colored by the tactic-fight sub-state; Reposition uses
    /// Color.clear, so nothing visible is drawn then.
    /// </summary>
    void OnDrawGizmos() {
        if (_currentAIBehaviour is TacticFightStateAIBehaviour) {
            switch(((TacticFightStateAIBehaviour)_currentAIBehaviour).State) {
                case TacticFightAIState.Reposition:
                    Gizmos.color = Color.clear;
                    break;
                case TacticFightAIState.Idle:
                    Gizmos.color = Color.white;
                    break;
                case TacticFightAIState.PrepareToAttack:
                    Gizmos.color = Color.yellow;
                    break;
                case TacticFightAIState.GoToTarget:
                    Gizmos.color = Color.red;
                    break;
                case TacticFightAIState.Attack:
                    Gizmos.color = Color.magenta;
                    break;
            }

            Gizmos.DrawCube(transform.position + Vector3.up * 2, Vector3.one * 0.5f); 
        }
    }
}
