using UnityEngine;
using UnityEngine.AI;

#if UNITY_EDITOR
using UnityEditor;
#endif
using System.Collections.Generic;
using System.Collections;
using System;

using UnityStandardAssets.Characters.ThirdPerson;


/// <summary>
/// AICharacterBoss - Simple AI for Boss.
/// </summary>
public class AICharacterBoss : MonoBehaviour
{
    public enum DebugMode
    {
        none,
        blocking,
        explosingKick,
        explosingJump
    }

    public DebugMode debugMode = DebugMode.none;

    private ButtonMovesMainHero _buttonMovesMainHero;

    private TypeMovesBoss _typeMovesBoss;
    private Transform _trPlayer;

    private bool _stateAttackBoss;

    private bool _closeCoroutine;

    [SerializeField]
    private bool isSuperBoss;

    [System.Serializable]
    public class EventAttackBoss : UnityEngine.Events.UnityEvent<TypeMovesBoss>
    {
    }

    public EventAttackBoss onAttackBoss;

    /// <summary>
    /// The tpc - self character
    /// </summary>
    GTAThirdPersonCharacter tpc;
    /// <summary>
    /// The char life - self life
    /// </summary>
    CharLife charLife;

    /// <summary>
    /// The ragdoll - self ragdoll
    /// </summary>
    RagdollHelper ragdoll;

    Transform attackTarget = null;
    Transform _followTarget = null;
    Vector3 _followPoint = Vector3.zero;

    /// <summary>
    /// The tform - self transform
    /// </summary>
    Transform tform;

    [SerializeField]
    float _fightIdleTime = 0.5f;

    public bool _attakePlayer;



    NavMeshAgent _navMeshAgent;

    Animator _animator;

    Coroutine _mainCorutine;

    CharLife playerCharLife;
    float _timeSuperAttack;

    int cycle;

    /// <summary>
    /// The tag player
    /// </summary>
    const string tagPlayer = "Player";

    /// <summary>
    /// The mask
    /// </summary>
    [SerializeField]
    LayerMask _mask;

    [SerializeField]
    public float KnockDownProbability;

    [SerializeField]
    public float StunProbability;

    public int isHands;
    public int isExplosion;

    int _walkableMask = 9;

    bool _isRunning;
    bool _runningBossForward;

    bool onCollisionWall;
    const string nameWall = "Stage";

    float _lastTime;
    Vector3 lastPosition;

    private void BossAttack(TypeMovesBoss typeMovesBoss)
    {
        _typeMovesBoss = typeMovesBoss;

        if (_trPlayer == null)
        {
            GameObject go = GameObject.FindGameObjectWithTag(tagPlayer);
            _trPlayer = go.transform;
        }
    }

    public bool IsSuperAttackTime()
    {
        return _typeMovesBoss != TypeMovesBoss.None;
    }

    public void OnCloseNearEnemy(Collider targetColliderNpc)
    {
        if (IsSuperAttackTime())
        {
        }
    }

    public void OnCloseFarEnemy(Collider targetColliderNpc)
    {
        if (IsSuperAttackTime())
        {
        }
    }

    /// <summary>
    /// Launches attack method "Stan"
    /// </summary>
    public void StanAttack()
    {
        GetComponent<Animator>().SetBool("SuperAttack", false);

        GTAThirdPersonCharacter _selfCharacter = GetComponent<GTAThirdPersonCharacter>();
        if (!_selfCharacter)
        {
            return;
        }

        if (!_selfCharacter.GetIsStandable())
        {
            return;
        }

        damagedCharacters.Clear();

        float damage = GetComponent<GTAThirdPersonCharacter>().currentWeapon.damage;

        if (gameObject.CompareTag(tagPlayer))
        {
            damage += damage * (CharacterParameters.Strength * 0.1f);
        }

        FightingFX.Instance.CreateSuperFX(transform.position);


        Collider[] hitColliders = Physics.OverlapSphere(transform.position, _radius, _mask.value);
        foreach (Collider hit in hitColliders)
        {

            if (hit.transform.root.gameObject.transform.GetInstanceID() != transform.GetInstanceID())
            {
                {
                    CharLife charlife = hit.transform.root.GetComponent<CharLife>();


                    if (charlife)
                    {

                        if (!damagedCharacters.Find(x => x.GetInstanceID() == charlife.GetInstanceID()))
                        {
                            GTAThirdPersonCharacter _targetCharacter = charlife.GetComponent<GTAThirdPersonCharacter>();

                            if (_targetCharacter)
                            {

                                if (_targetCharacter.characterFraction != _selfCharacter.characterFraction)
                                {
                                    damagedCharacters.Add(charlife);
                                    charlife.TakeDamage(damage, gameObject, KnockDownProbability, 1.0f);
                                    FightingFX.Instance.CreateHitFX(charlife.transform.position);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Super damage from boss hand pressing
    /// </summary>
    public void OnAnimationEventSuperDamageFromBossHand()
    {
        print("--->>> BossHand");

        GameObject player = GameObject
            .FindGameObjectWithTag(tagPlayer);

        GetComponent<GTAThirdPersonCharacter>()
            .MakeHitBoss(player.transform);

        _typeMovesBoss = TypeMovesBoss.None;

        if (_buttonMovesMainHero == null)
        {
            _buttonMovesMainHero = FindObjectOfType<ButtonMovesMainHero>();
        }

        _buttonMovesMainHero.ResetState();

        player.GetComponent<Animator>().SetBool("BodyBlocking", false);
        GameObject.FindGameObjectWithTag("Boss").GetComponent<BodyBlocking>().SetTarget(null, 1.0f);
        player.GetComponent<BodyBlocking>().SetTarget(null, 1.0f);
    }

    /// <summary>
    /// Super damage from boss explosion
    /// </summary>
    public void OnAnimationEventSuperDamageFromBossExplosion()
    {
        print("-->>> BossExplosion");

        _typeMovesBoss = TypeMovesBoss.None;
        if (_buttonMovesMainHero == null)
        {
            _buttonMovesMainHero = FindObjectOfType<ButtonMovesMainHero>();
        }

        _buttonMovesMainHero.ResetState();

        StanAttack();
    }

    /// <summary>
    /// Resets the boss super attake.
    /// </summary>
    public void ResetBossSuperAttake()
    {
        OnShortHitFromAnimation();
    }

    public bool IsSuperBoss
    {
        get
        {
            return isSuperBoss;
        }
    }

    public int WalkableMask
    {
        set
        {
            _walkableMask = value;
            if (GetComponent<NavMeshAgent>() != null)
            {
                GetComponent<NavMeshAgent>().areaMask = _walkableMask;
            }
        }
        get
        {
            return _walkableMask;
        }

    }

    [SerializeField]
    float _meleeMultiplier = 1.0f;

    public float FightIdleTime
    {
        get { return _fightIdleTime; }
    }

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        _animator = GetComponent<Animator>();

        tpc = GetComponent<GTAThirdPersonCharacter>();
        charLife = GetComponent<CharLife>();
        tform = transform;
        ragdoll = GetComponent<RagdollHelper>();

        _navMeshAgent = this.gameObject.GetComponent<NavMeshAgent>();

        _navMeshAgent.obstacleAvoidanceType = ObstacleAvoidanceType.LowQualityObstacleAvoidance;
        _navMeshAgent.updatePosition = false;
        _navMeshAgent.updateRotation = false;

        _navMeshAgent.speed = 1;
        _navMeshAgent.stoppingDistance = _stopDistance;

        _navMeshAgent.areaMask = WalkableMask;
    }

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
    {
        onAttackBoss.AddListener(BossAttack);

        _mainCorutine = StartCoroutine(MainAttackBehavior());

        GetComponent<CharLife>().OnHealthChanged += OnHealthChanged;
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    void OnDestroy()
    {
        onAttackBoss.RemoveAllListeners();
        GetComponent<CharLife>().OnHealthChanged -= OnHealthChanged;
    }

    void OnHealthChanged(float minHealth, float maxHealth)
    {
        if (isSuperBoss && !_closeCoroutine)
        {
            if (minHealth <= 0)
            {
                _typeMovesBoss = TypeMovesBoss.None;

                GameObject player = GameObject.FindGameObjectWithTag(tagPlayer);

                player.GetComponent<Animator>().SetBool("BodyBlocking", false);
                player.GetComponent<BodyBlocking>().SetTarget(null, 1.0f);
                GetComponent<BodyBlocking>().SetTarget(null, 1.0f);

                if (_buttonMovesMainHero == null)
                {
                    _buttonMovesMainHero = FindObjectOfType<ButtonMovesMainHero>();
                }

                _buttonMovesMainHero.ResetState();


                StopCoroutine(_mainCorutine);
                _runningBossForward = false;

                _closeCoroutine = true;
            }
        }
    }

    IEnumerator AttackPlayer()
    {
        GameObject goPlayer = GameObject.FindGameObjectWithTag(tagPlayer);


        while (goPlayer == null)
        {
            yield return new WaitForSecondsRealtime(0.4f);
            goPlayer = GameObject.FindGameObjectWithTag(tagPlayer);
        }

        Attack(goPlayer.transform);
    }

    TypeMovesBoss GetTypeMovesBoss()
    {
        TypeMovesBoss move = TypeMovesBoss.None;

        GameObject player = GameObject.FindGameObjectWithTag(tagPlayer);

        int category = UnityEngine.Random.Range(1, 3);
        if (category == 1)
        {
            isHands++;
            if (isHands > 3)
            {
                isHands = 0;
                isExplosion = 1;
                category = 2;

            }
        }
        else
        {
            isExplosion++;
            if (isExplosion > 3)
            {
                isHands = 1;
                isExplosion = 0;
                category = 1;

            }
        }

        if (_buttonMovesMainHero == null)
        {
            _buttonMovesMainHero = FindObjectOfType<ButtonMovesMainHero>();
        }

        if (debugMode == DebugMode.blocking)
        {
            move = UnityEngine.Random.Range(1, 3) == 1 ? TypeMovesBoss.KickLeftHand : TypeMovesBoss.KickRightHand;
            _buttonMovesMainHero.StartButton1();
        }
        else if (debugMode == DebugMode.explosingKick)
        {
            move = TypeMovesBoss.SuperExplosion;
            _buttonMovesMainHero.StartButton2();
        }
        else if (debugMode == DebugMode.explosingJump)
        {
            move = TypeMovesBoss.SuperExplosionJump;
            _buttonMovesMainHero.StartButton2();
        }
        else
        {
            switch (category)
            {
                case 1:
                    move = UnityEngine.Random.Range(1, 3) == 1 ? TypeMovesBoss.KickLeftHand : TypeMovesBoss.KickRightHand;
                    _buttonMovesMainHero.StartButton1();
                    break;
                case 2:
                    move = UnityEngine.Random.Range(1, 3) == 1 ? TypeMovesBoss.SuperExplosion : TypeMovesBoss.SuperExplosionJump;
                    _buttonMovesMainHero.StartButton2();
                    break;
                default:
                    break;
            }
        }

        return move;
    }


    [SerializeField]
    float _stopDistance = 0.5f;

    public float StopDistance
    {
        get { return _stopDistance; }
    }

    [SerializeField]
    float _radius = 3.0f;

    /// <summary>
    /// Main method, which realize AI action
    /// </summary>
    IEnumerator MainAttackBehavior()
    {

        if (playerCharLife == null)
        {
            GameObject goPlayer = GameObject.FindWithTag(tagPlayer);
            while (goPlayer == null)
            {
                yield return new WaitForSeconds(0.3f);
                goPlayer = GameObject.FindWithTag(tagPlayer);
            }

            playerCharLife = goPlayer.GetComponent<CharLife>();
        }

        _timeSuperAttack = Time.time + UnityEngine.Random.Range(5.0f, 10.0f);


        while (playerCharLife.currentHealth > 0)
        {
            print("Cycle: " + cycle);
            cycle++;

            yield return GoToPlayer(1.4f);

            Standing();

            yield return new WaitForSeconds(0.2f);
            _animator.SetBool("Attack", true);
            print("Attack simple");

            yield return new WaitForSeconds(2);
            _animator.SetBool("Attack", false);

            if (_typeMovesBoss == TypeMovesBoss.None)
            {
                if (Time.time > _timeSuperAttack - 2)
                {
                    _typeMovesBoss = GetTypeMovesBoss();
                }
            }

            if (Time.time > _timeSuperAttack)
            {
                print("Attack super");

                yield return SuperAttackPlayer(_typeMovesBoss);

                _timeSuperAttack = Time.time + UnityEngine.Random.Range(1.0f, 5.0f);
            }


            _runningBossForward = true;
            yield return new WaitForSeconds(3);
            _runningBossForward = false;

        }
        print("End while");
    }


    //for attack event keyframes
    public void OnShortHitFromAnimation()
    {
        AICharacter ai = GetComponent<AICharacter>();
        if(ai){
            if(playerCharLife && Vector3.Distance(playerCharLife.transform.position, transform.position)<ai.StopDistance+0.5f){
                GetComponent<GTAThirdPersonCharacter>().AddDamageToTransform(playerCharLife.transform,_meleeMultiplier,false);
                FightingFX.Instance.CreateHitFX(playerCharLife.transform.position + Vector3.up * 1.3f);    
                return;
            }
        }else{
            if(playerCharLife && Vector3.Distance(playerCharLife.transform.position, transform.position)<2.0f){
                GetComponent<GTAThirdPersonCharacter>().AddDamageToTransform(playerCharLife.transform,_meleeMultiplier,false);
                FightingFX.Instance.CreateHitFX(playerCharLife.transform.position + Vector3.up * 1.3f);    
                return;
            }
        }

        RaycastHit[] hits = Physics.RaycastAll(transform.position + Vector3.up, transform.forward, 1.0f);

        foreach (var item in hits)
        {
            if (item.transform.root.GetInstanceID() != transform.GetInstanceID())
            {
                if (item.transform.root.GetComponent<Rigidbody>() != null)
                    if (item.transform.root.GetInstanceID() != transform.GetInstanceID())
                    {

                        GetComponent<GTAThirdPersonCharacter>()
                            .AddDamageToTransform(item.transform.root, _meleeMultiplier, false);
                        FightingFX.Instance.CreateHitFX(item.transform.root.position);
                    }

                break;
            }
        }
    }

    IEnumerator SuperAttackPlayer(TypeMovesBoss typeMovesBoss)
    {

        if (typeMovesBoss == TypeMovesBoss.KickLeftHand ||
           typeMovesBoss == TypeMovesBoss.KickRightHand ||
           typeMovesBoss == TypeMovesBoss.SuperExplosion)
        {
            yield return GoToPlayer(1.6f);
        }


        if (typeMovesBoss == TypeMovesBoss.KickLeftHand ||
           typeMovesBoss == TypeMovesBoss.KickRightHand)
        {
            GameObject player = GameObject.FindGameObjectWithTag(tagPlayer);
            GetComponent<BodyBlocking>().SetTarget(player.transform, 20.0f);
        }


        switch (typeMovesBoss)
        {
            case TypeMovesBoss.KickLeftHand:
                _animator.SetTrigger("Boss_AttackHandLeft");
                yield return new WaitForSeconds(4f);
                break;

            case TypeMovesBoss.KickRightHand:
                _animator.SetTrigger("Boss_AttackHandRight");
                yield return new WaitForSeconds(4f);
                break;

            case TypeMovesBoss.SuperExplosion:
                _animator.SetTrigger("Boss_ShockWave");
                yield return new WaitForSeconds(3f);
                break;

            case TypeMovesBoss.SuperExplosionJump:
                _animator.SetTrigger("Boss_AttackJumpAttack");
                yield return new WaitForSeconds(4f);
                break;
        }



        GetComponent<BodyBlocking>()
                .SetTarget(null, 1.0f);
        print("End SuperAttackPlayer");
    }


    public bool IsRunning()
    {
        return _isRunning;
    }

    void FixedUpdate()
    {


        if (_runningBossForward)
        {
            MoveForward(1.0f);
        }
    }


    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.parent && collision.transform.parent.gameObject.name.Contains(nameWall))
        {
            print("onCollisionWall");
            onCollisionWall = true;
        }
    }

    IEnumerator GoToPlayer(float distance = 1.6f)
    {

        onCollisionWall = false;

        _lastTime = Time.time;
        lastPosition = transform.position;

        while (Vector3.Distance(playerCharLife.transform.position, transform.position) >= distance)
        {
            _isRunning = true;
            MoveToPoint(playerCharLife.transform.position, 1.0f);

            yield return new WaitForFixedUpdate();

            if (onCollisionWall)
            {
                break;
            }

            if (Time.time - _lastTime > 10)
            {
                _lastTime = Time.time;
                if (Vector3.Distance(transform.position, lastPosition) < 2)
                {
                    break;
                }
                lastPosition = transform.position;
            }
        }
        onCollisionWall = false;

        Standing();

        _isRunning = false;


        this.transform.LookAt(playerCharLife.transform, Vector3.up);
        Vector3 lastEuler = transform.eulerAngles;
        lastEuler.x = 0;
        lastEuler.z = 0;

        transform.eulerAngles = lastEuler;
    }

    public void Attack(Transform target)
    {
        if (target == transform)
        {
            return;
        }

        if (!target.GetComponent<GTAThirdPersonUserControl>())
        {
            return;
        }

        if (target.GetComponent<FightningController>().AddEnemy(tpc))
        {
            attackTarget = target;
        }
    }

    List<CharLife> damagedCharacters = new List<CharLife>();

    Vector3 CalculatePath(Vector3 targetPoint)
    {
        if (_navMeshAgent.isOnNavMesh)
            if (_navMeshAgent.SetDestination(targetPoint))
            {
                Vector3 pathTargetPoint = tform.position + _navMeshAgent.desiredVelocity;
                return pathTargetPoint;
            }

        return targetPoint;
    }

    void Standing()
    {
        _animator.SetFloat("JumpLeg", 0.5f);

        if (tpc)
        {
            tpc.Move(Vector3.zero, false, false);
        }

    }

    void MoveToPoint(Vector3 point, float speed)
    {
        if (point == Vector3.zero && tpc)
        {
            tpc.Move(Vector3.zero, false, false);
            return;
        }

        if (tform == null)
        {
            return;
        }


        _navMeshAgent.nextPosition = tform.position;

        point = CalculatePath(point);

        Vector3 dirVector = point - tform.position;

        if (tpc)
        {
            if (!tpc.GetIsStandable())
            {
                tpc.SetIsStandable(true);
            }

            if (tpc.SitInCarController) { return; }

            tpc.Move(dirVector.normalized * speed, false, false);
        }
    }

    void MoveForward(float speed)
    {
        if (tform == null)
        {
            return;
        }


        Vector3 point = tform.position + tform.forward;


        _navMeshAgent.nextPosition = point;

        Vector3 dirVector = point - tform.position;

        if (tpc)
        {
            if (!tpc.GetIsStandable())
            {
                tpc.SetIsStandable(true);
            }

            if (tpc.SitInCarController) { return; }

            tpc.Move(dirVector.normalized * speed, false, false);
        }
    }

    void OnNPCDied(GameObject damageSource, CharLife npcDead)
    {

    }

}
