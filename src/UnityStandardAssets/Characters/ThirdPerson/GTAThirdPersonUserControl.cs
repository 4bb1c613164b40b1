/*
 * Turns player input into character actions. Update reads buttons each frame: with no state object
 * set on the character (TPCState null) it handles car entry, picking up, the shield, jumping or
 * starting flight, counters, attacks and weapon switching; with a state set it only forwards jump
 * as a command. FixedUpdate reads the axes and routes them to the car being driven, to movement
 * while holding an object, to free or fight movement with melee timing, or as forward, turn and up
 * commands to the active state. Scene scans for aim targets and fighting targets feed
 * BattleTarget, AimTargetPos and the attack paths.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class GTAThirdPersonUserControl : MonoBehaviour
    {
        private GTAThirdPersonCharacter m_Character; // A reference to the ThirdPersonCharacter on the object
        private Transform m_Cam;                  // A reference to the main camera in the scenes transform
        private Vector3 m_CamForward;             // The current forward direction of the camera
        private Vector3 m_Move;
        /// <summary>
        /// Held from the jump press until release and passed to each input-driven Move call in
        /// FixedUpdate.
        /// </summary>
        private bool m_Jump;

        /// <summary>
        /// Set by a Fire1 press and read in FixedUpdate's free-movement branch, which either spends
        /// it on an attack at the current enemy or drops it when no fight is on.
        /// </summary>
        private bool _attackButtonPressed = false;

        [SerializeField]
        private float _minDistanceAttake = 0.8f;

        private CharPickingUpObject _pickUpObjectController;
        private ShieldController _shieldController;

        private TPCCommandSender _commandSender;

        private Animator _animator;

        private const string _jump = "Jump";
        private const string _fire1 = "Fire1";
        private const string _fire2 = "Fire2";
        private const string _contrAttackBtn = "Fire3";
        private const string _nextWeapon = "NextWeapon";

        private const string _horizontal = "Horizontal";
        private const string _vertical = "Vertical";
        private const string _up = "Up";
        private const string _strafe = "Strafe";
        private const string _mouseX = "Mouse X";
        private const string _enterBtn = "Submit";
        private const string _pickUpObjectBtn = "PickUpObject";
        private const string _throwShieldBtn = "ThrowShield";

        /// <summary>
        /// The attacker locked by a Fire3 press; FixedUpdate spends it on a counter move and then
        /// clears it.
        /// </summary>
        private Transform _contrAttackTarget;
        /// <summary>
        /// Counts fight-time physics steps since the last Fire1 press; during the first
        /// _returnToPointTime (3) seconds of them a moving character gets a zero Move first.
        /// </summary>
        private float _returnToPointTimer;
        float _returnToPointTime = 3f;


        private int groundMask = -1;
        TargetableObject _aimAutoTarget;
        /// <summary>
        /// last_pos is resampled from the transform once per interval (1 second) while no state is
        /// set.
        /// </summary>
        float interval = 1f;
        float lastPosTimer;
        Vector3 last_pos;

        /// <summary>
        /// The aim target scan runs at most once per _aimAutoSearchInterval seconds;
        /// _aimAutoNormalZLimit is the least forward component of the unit direction to a target,
        /// and 0.8 is about 37 degrees off the facing.
        /// </summary>
        float _aimAutoNextSearchTime;
        const float _aimAutoSearchInterval = 1f;
        const float _aimAutoNormalZLimit = 0.8f;

        /// <summary>
        /// True when the last completed melee search found a character in front within 4 units.
        /// </summary>
        bool _fightingMode = false;
        Transform _targetFightingMode;
        GTAThirdPersonCharacter _targetFightingModeTPC;

        public Transform PreperingAttackMe
        {
            get { return _preperingAttackMe; }
        }

        private Transform _preperingAttackMe;

        /// <summary>
        /// Treats the first entry in ContrAttackTargetManager's list as the pending attacker,
        /// exposed through PreperingAttackMe; an empty list clears it.
        /// </summary>
        private void CheckContrAttack()
        {
            if (ContrAttackTargetManager.ContrAttackTargets.Count > 0)
            {
                _preperingAttackMe = ContrAttackTargetManager.ContrAttackTargets[0];
            }
            else
            {
                _preperingAttackMe = null;
            }
        }

        private void Start()
        {
            // The command sender builds every command that Update and FixedUpdate send to an
            // active state.
            _commandSender = new TPCCommandSender();
            _animator = GetComponent<Animator>();

            // get the transform of the main camera
            if (Camera.main != null)
            {
                m_Cam = Camera.main.transform;
            }
            else
            {
                Debug.LogWarning(
                    "Warning: no main camera found. Third person character needs a Camera tagged \"MainCamera\", for camera-relative controls.");
                // we use self-relative controls in this case, which probably isn't what the user wants, but hey, we warned them!
            }
            // get the third person character
            m_Character = GetComponent<GTAThirdPersonCharacter>();

            // A character component is added when missing, with a 1.6 fighting speed multiplier,
            // so m_Character is set before Update and FixedUpdate use it.
            if(m_Character == null )
            {
                m_Character = gameObject.AddComponent<GTAThirdPersonCharacter>();
                m_Character.FightingSpeedMultiplier = 1.6f;
            }

            last_pos = Vector3.zero;
        }

        private void OnEnable()
        {
            last_pos = Vector3.zero;
        }

        private void OnDisable()
        {
            
        }

        /// <summary>
        /// With a seat controller present, a press leaves the car only while the character is
        /// sitting. Without one it asks for a car within 3.5 units, needs that car to move slower
        /// than 1 unit per second and its root to hold a CarSeatsSystem below it, then seats the
        /// character at that root.
        /// </summary>
        private void OnPressCarEnterBtn()
        {
            if (m_Character.SitInCarController != null)
            {
                if (m_Character.SitInCarController.CurState == CharSitInCarController.CharState.sitting)
                {
                    m_Character.SitInCar(null);
                }
            }
            else
            {
                Transform outerCar = RCC_CarControllerV3.CompareDistanceToCar(transform.position, 3.5f);
                if (outerCar)
                {
                    float carVelocity = outerCar.GetComponentInParent<Rigidbody>().velocity.magnitude;
                    if (carVelocity < 1f)
                    {
                        if (outerCar.transform.root.GetComponentInChildren<CarSeatsSystem>())
                        {
                            m_Character.SitInCar(outerCar.transform.root);
                        }
                    }
                }
            }
        }

        private void OnPressThrowShieldBtn()
        {
            m_Character.ThrowShield();
        }

        /// <summary>
        /// With a controller held, a press drops the object only in the holding state; otherwise an
        /// object found within 3.5 units that moves slower than 1 unit per second is picked up, and
        /// the returned controller is kept.
        /// </summary>
        private void OnPressPickUpObjectBtn()
        {
            if (_pickUpObjectController != null)
            {
                if (_pickUpObjectController.PickingUpState == CharPickingUpObject.PickingState.holding)
                {
                    m_Character.PickUpObject(null);
                }
            }
            else
            {
                Transform pickableObject = PickableObject.CompareDistanceToPickableObjects(transform.position, 3.5f);
                if (pickableObject)
                {
                    float objVelocity = pickableObject.GetComponentInParent<Rigidbody>().velocity.magnitude;
                    if (objVelocity < 1f)
                    {
                        _pickUpObjectController = m_Character.PickUpObject(pickableObject);
                    }
                }
            }
        }

		private void Update()
        {
            if (Input.GetKeyDown(KeyCode.M))
            {
                AchievementsManager.AddGold(5000);
            }

            // Buttons are handled only while no state object drives the character; otherwise the
            // else branch handles jump alone.
            if (m_Character.TPCState == null)
            {
                UpdateAimTargetPos();

                // last_pos keeps the position from the most recent whole interval; with interval 1
                // it is refreshed about once per second.
                lastPosTimer += Time.deltaTime;
                if (lastPosTimer > interval)
                {
                    lastPosTimer = 0;
                    last_pos = transform.position;
                }

                if (CrossPlatformInputManager.GetButtonDown(_enterBtn))
                {
                    OnPressCarEnterBtn();
                }

                if(CrossPlatformInputManager.GetButtonDown(_pickUpObjectBtn))
                {
                    OnPressPickUpObjectBtn();
                }

                if (CrossPlatformInputManager.GetButtonDown(_throwShieldBtn))
                {
                    OnPressThrowShieldBtn();
                }

                // Jump is ignored while ragdolled; the lookup expects a RagdollHelper on this
                // object.
                if (CrossPlatformInputManager.GetButtonDown(_jump) && !GetComponent<RagdollHelper>().ragdolled)
                {
                    // A character that can fly enters FlyState instead of jumping, turned to face
                    // the camera's flattened forward, and PrevRotationY keeps that rotation.
                    if (m_Character.canFly)
                    {
                        FlyState fly = new FlyState(m_Character);
                        m_Character.TPCState = fly;
                        // calculate camera relative direction to move (without a camera, his own):
                        m_CamForward = Vector3.Scale(m_Cam != null ? m_Cam.forward : transform.forward, new Vector3(1, 0, 1)).normalized;
                        transform.forward = m_CamForward;
                        m_Character.PrevRotationY = transform.rotation;
                    }
                    else
                    {
                        m_Jump = true;
                    }
                }
                if (CrossPlatformInputManager.GetButtonUp(_jump))
                {
                    m_Jump = false;
                }

                if (Input.GetKeyDown(KeyCode.E))
                {
                    // Each E press flips the standable flag.
                    m_Character.SetIsStandable(!m_Character.GetIsStandable());
                }

                // Refreshed every frame so a Fire3 press locks the attacker that is current at
                // that moment.
                CheckContrAttack();
                if (_preperingAttackMe != null && CrossPlatformInputManager.GetButtonDown(_contrAttackBtn))
                {
                    _contrAttackTarget = _preperingAttackMe;
                }

                if (CrossPlatformInputManager.GetButtonDown(_fire1))
                {
                    // Fire1 attacks only with no pick-up controller; with one it goes to the
                    // pick-up handler, which drops the object when holding.
                    if (_pickUpObjectController == null)
                    {
                        _attackButtonPressed = true;
                        _returnToPointTimer = 0f;

                        // Updates _fightingMode and _targetFightingMode before the range check
                        // below.
                        SearchTargetFightingMode();

                        // A target 0.6 units away passes the 0.8 check and is attacked here; at 2
                        // units the flag stays set for FixedUpdate.
                        if (_fightingMode && _targetFightingMode && Vector3.Distance(transform.position, _targetFightingMode.position) <= _minDistanceAttake)
                        {
                            // The press is spent here, so FixedUpdate does not attack for it again.
                            _attackButtonPressed = false;
                            // A ranged weapon starts its own attack with the strength parameter;
                            // otherwise a melee hit goes at the fight controller's current enemy,
                            // or at no target.
                            if (m_Character.currentWeapon && m_Character.currentWeapon is RangedWeapon)
                            {
                                m_Character.currentWeapon.StartAttack(m_Character.strangthParam);
                            }
                            else if (FightningController.Instance && FightningController.Instance.CurrentEnemy)
                            {
                                m_Character.MeleeAttack(1f, FightningController.Instance.CurrentEnemy.transform);
                            }
                            else
                            {
                                m_Character.MeleeAttack(1f, null);
                            }
                        }
                    }
                    else
                    {
                        OnPressPickUpObjectBtn();
                    }
                }

                if (CrossPlatformInputManager.GetButtonDown(_fire2))
                {
                    if (FightningController.Instance)
                    {
                        // The heavy attack is a combo finisher: it fires only once ComboIndex has
                        // reached MaxComboIndex, and resets the combo first.
                        if (FightningController.Instance.ComboIndex >= FightningController.Instance.MaxComboIndex)
                        {
                            FightningController.Instance.ResetComboIndex();

                            m_Character.MeleeAttack(1.5f, null, true);
                        }
                    }
                }

                if (CrossPlatformInputManager.GetButtonUp(_fire1))
                {
                    // Releasing Fire1 ends any weapon attack begun by a press.
                    if (m_Character.currentWeapon)
                        m_Character.currentWeapon.StopAttack();
                }

                if(CrossPlatformInputManager.GetButtonDown(_nextWeapon))
                {
                    NextWeapon();
                }
            }
            else
            {
                if (CrossPlatformInputManager.GetButtonDown(_jump))
                {
                    // With a state set, jump becomes a jump command with value 1 for that state to
                    // handle.
                    TPCCommand command = _commandSender.CreateCommand(TPCCommandType.jump, 1);
                    m_Character.TPCState.ExecuteCommand(command);
                }
            }
        }

        // Fixed update is called in sync with physics
        private void FixedUpdate()
        {
            // Mirrors the split in Update: axes drive the character directly when no state is set,
            // and are sent as commands otherwise.
            if (m_Character.TPCState == null)
            {
                float h = CrossPlatformInputManager.GetAxis(_horizontal);
                float v = CrossPlatformInputManager.GetAxis(_vertical);
                bool crouch = false;

                // While a seat controller exists the axes drive the car, not the character.
                if (m_Character.SitInCarController != null)
                {
                    if (v != 0)
                    {
                        // Forward or back input while still entering cancels entry by destroying
                        // the seat controller.
                        if (m_Character.SitInCarController.CurState == CharSitInCarController.CharState.enteringTheCar)
                        {
                            Destroy(m_Character.SitInCarController);
                        }
                    }

                    if (m_Character.SitInCarController && m_Character.SitInCarController.Vehicle)
                    {
                        m_Character.SitInCarController.Vehicle.HorizontalAxis = h;

                        // if pressed forward
                        if (v > 0)
                        {
                            // increase the gas!
                            m_Character.SitInCarController.Vehicle.VerticalAxis = v;
                            m_Character.SitInCarController.Vehicle.BrakeAxis = 0;
                        }

                        // if pressed backward
                        else
                        {
                            // brake
                            m_Character.SitInCarController.Vehicle.VerticalAxis = 0;
                            // v = -0.5 gives brake 0.5; v = 0 also lands here, which releases both
                            // gas and brake.
                            m_Character.SitInCarController.Vehicle.BrakeAxis = -v;
                        }


                    }
                }
                else
                {
                    // An object being carried takes over movement.
                    if (_pickUpObjectController != null)
                    {
                        // Moving before anything is picked up abandons the pick-up; once
                        // destroyed, Unity's null comparison makes the field read null, and
                        // control returns to free movement.
                        if (v != 0)
                        {
                            if (_pickUpObjectController.PickingUpState == CharPickingUpObject.PickingState.preparingToPickUp)
                            {
                                if (_pickUpObjectController.PickedObject == null)
                                {
                                    Destroy(_pickUpObjectController);
                                }
                            }
                        }

                        if (_pickUpObjectController.PickingUpState == CharPickingUpObject.PickingState.holding)
                        {
                            // Self-relative movement is the fallback used while climbing or
                            // flying or without a camera; otherwise movement follows the camera.
                            m_Move = v * transform.forward + h * transform.right;

                            if (!m_Character.IsClimbing && !m_Character.IsFlying && m_Cam != null)
                            {
                                // calculate camera relative direction to move:
                                m_CamForward = Vector3.Scale(m_Cam.forward, new Vector3(1, 0, 1)).normalized;
                                // Unlike free movement below, sideways input is not halved while
                                // holding.
                                m_Move = v * m_CamForward + h * m_Cam.right;
                            }

                            m_Character.Move(m_Move, crouch, m_Jump);
                        }
                    }
                    else
                    {
                        // Pulling back drops the fighting target exposed through
                        // TargetFightingMode.
                        if (v < 0)
                        {
                            _targetFightingMode = null;
                        }

                        // Only h is clamped; v goes into m_Move as read.
                        h = Mathf.Clamp(h, -1f, 1f);

                        // calculate move direction to pass to character
                        m_Move = v * transform.forward + h * transform.right;

					    if (!m_Character.IsClimbing && !m_Character.IsFlying && m_Cam != null)
					    {
						    // calculate camera relative direction to move:
						    m_CamForward = Vector3.Scale(m_Cam.forward, new Vector3(1, 0, 1)).normalized;
						    // Sideways input is halved here: v = 1 and h = 1 give the flattened
						    // camera forward plus half the camera right.
						    m_Move = v * m_CamForward + h * m_Cam.right / 2f;
					    }

                        // Without a fighting controller there is no fight: the character only
                        // moves by the input.
                        if (FightningController.Instance == null)
                        {
                            m_Character.Move(m_Move, crouch, m_Jump);
                            return;
                        }
                        GTAThirdPersonCharacter enemy = FightningController.Instance.GetNearEnemy();

						// The fight logic runs only when CurrentEnemy and the near enemy are both
						// set and the near enemy is within 10 units; otherwise the character just
						// moves.
						if (FightningController.Instance.CurrentEnemy && enemy && Vector3.Distance(transform.position, enemy.transform.position) <= 10f)
                        {
                            // A counter takes priority over a normal attack: the character stops,
                            // the target's attack is stopped and interrupted in its animator, the
                            // attack-end message goes to this character, and the attack animation
                            // restarts from its first frame before the hit.
                            if (_contrAttackTarget)
                            {
                                m_Character.Move(Vector3.zero, false, false);

                                _contrAttackTarget.GetComponent<GTAThirdPersonCharacter>().StopMeleeAttack();
                                _contrAttackTarget.GetComponent<GTAThirdPersonCharacter>().melleAttackInProgress = false;

                                _contrAttackTarget.GetComponent<Animator>().SetBool("Attack", false);
                                _contrAttackTarget.GetComponent<Animator>().SetTrigger("InterruptAttack");
                                _animator.gameObject.SendMessage("OnEndAnimationAttack", SendMessageOptions.DontRequireReceiver);

                                m_Character.StopMeleeAttack();

                                m_Character.M_Animator.Play("FightingAttack", 0, 0);


                                // The counter hits the locked attacker, and a strength of 2 or
                                // more also stuns it.
                                m_Character.MeleeAttack(1f, _contrAttackTarget);
                                if (CharacterParameters.Strength >= 2)
                                {
                                    _contrAttackTarget.GetComponent<GTAThirdPersonCharacter>().SetStun(true, 3f, 0.5f);
                                }
                                // Cleared so one Fire3 press gives one counter; the return skips
                                // the Move at the end.
                                _contrAttackTarget = null;
                                return;
                            }
                            else if (_attackButtonPressed)
                            {
                                // A Fire1 press that was out of reach in Update attacks the
                                // current enemy here, with the character stopped.
                                m_Character.Move(Vector3.zero, false, false);

                                m_Character.MeleeAttack(1f, FightningController.Instance.CurrentEnemy.transform);

                                _attackButtonPressed = false;

                                // Attacking makes the character standable if it was not.
                                if (!m_Character.GetIsStandable())
                                {
                                    m_Character.SetIsStandable(true);
                                }
                                // Returns early so the later Move call does not override the stop.
                                return;
                            }
                            else
                            {
                                // The timer grows only in fight steps and restarts at zero on each
                                // Fire1 press; with a fixed step of 0.02, its 3 seconds take 150
                                // such steps.
                                if (_returnToPointTimer < _returnToPointTime )
                                {
                                    _returnToPointTimer += Time.fixedDeltaTime;


                                    if (m_Character.velocity.magnitude > 0f)
                                    {
                                        m_Character.Move(Vector3.zero, false, false);
                                    }
                                }

                                if (!m_Character.GetIsStandable())
                                {
                                    m_Character.SetIsStandable(true);
                                }
                            }
                        }

                        // A press with no fight on is dropped, so it attacks no enemy that comes later.
                        _attackButtonPressed = false;

                        // Reached after the stop branch too, so a Move with the input direction
                        // follows within the same step.
                        m_Character.Move(m_Move, crouch, m_Jump);                        
                    }
                }
            }
            else
            {
                float h = CrossPlatformInputManager.GetAxis(_horizontal);
                float v = CrossPlatformInputManager.GetAxis(_vertical);
                float u = CrossPlatformInputManager.GetAxis(_up);
                float s = CrossPlatformInputManager.GetAxis(_strafe);

                // Forward, turn and up commands go to the state in that order each physics step.
                TPCCommand commandForward = _commandSender.CreateCommand(TPCCommandType.forward, v);
                TPCCommand commandTurn = _commandSender.CreateCommand(TPCCommandType.turn, h);
                TPCCommand commandUp = _commandSender.CreateCommand(TPCCommandType.up, u);

                m_Character.TPCState.ExecuteCommand(commandForward);
                m_Character.TPCState.ExecuteCommand(commandTurn);
                m_Character.TPCState.ExecuteCommand(commandUp);

            }
        }

        public void NextWeapon()
        {
            // Weapon switching goes through TakeGun on the character.
            m_Character.TakeGun();
        }

        /// <summary>
        /// The aim point comes from the auto target when there is one, else from a camera ray.
        /// Without a ranged weapon, or with the character inactive, the auto target is dropped and
        /// AimTargetPos is left as it was.
        /// </summary>
        private void UpdateAimTargetPos()
        {
            if(!m_Character.currentWeapon || !(m_Character.currentWeapon is RangedWeapon) || !m_Character.isActiveAndEnabled)
            {
                _aimAutoTarget = null;
                return;
            }

			if (AimAutoSearchTarget ())
				return;

			if (groundMask == -1)
			{
				groundMask = LayerMask.GetMask(new string[] { "Default", "Vehicles", "Water" });
			}
			RaycastHit hit;
			// Uses the main camera; the ray starts 3 units ahead of it, so nothing within the
			// first 3 units along the view is hit.
			Transform cam = Camera.main.transform;
			if (Physics.Raycast (cam.position + cam.forward * 3, cam.forward, out hit, 100)) {
				m_Character.AimTargetPos = hit.point;
			} else {
				// With no hit within 100 units the aim point is 1000 units along the view.
				m_Character.AimTargetPos = cam.position + cam.forward * 1000;
			}
	    }

        /// <summary>
        /// The auto aim target's transform, or null; OutlineTargetingObject outlines it.
        /// </summary>
        public Transform BattleTarget
        {
            get
            {
                if(_aimAutoTarget != null)
                {
                    return _aimAutoTarget.transform;
                }
                return null;
            }
        }

        /// <summary>
        /// Every _aimAutoSearchInterval seconds it scans all TargetableObjects, skips those
        /// AimAutoCheckWalls rejects and keeps the nearest, starting from the current target, so a
        /// held target is replaced only by a closer one. Between scans the target is rechecked on
        /// each call and dropped when rejected. Returns true and sets AimTargetPos when a target
        /// remains.
        /// </summary>
        bool AimAutoSearchTarget()
        {
			if (Time.time > _aimAutoNextSearchTime) {
				TargetableObject[] targObjs = FindObjectsOfType<TargetableObject> ();

				foreach (TargetableObject targObj in targObjs) {
					if (AimAutoCheckWalls (targObj.transform))
						continue;
					if (_aimAutoTarget == null) {
						_aimAutoTarget = targObj;
					} else if (Vector3.Distance (transform.position, _aimAutoTarget.transform.position) > Vector3.Distance(transform.position, targObj.transform.position)) {
						_aimAutoTarget = targObj;
					}
				}
				_aimAutoNextSearchTime = Time.time + _aimAutoSearchInterval;
			}

			if (_aimAutoTarget != null && AimAutoCheckWalls(_aimAutoTarget.transform))
				_aimAutoTarget = null;

            if (_aimAutoTarget != null)
            {
                m_Character.AimTargetPos = _aimAutoTarget.transform.position;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when the target is unusable: local z outside 2 to 150, outside the forward
        /// cone, or behind something the ray hits. The ray starts 2 units out and covers the
        /// distance minus 3; a target at local (0,0,10) passes the cone with z 1 and is tested from
        /// 2 to 9 units, so the last unit before it is left out.
        /// </summary>
        bool AimAutoCheckWalls(Transform target)
        {
            Vector3 pos = transform.InverseTransformPoint(target.position);
			if (pos.z > 2f && pos.z < 150) {
				if (pos.normalized.z > _aimAutoNormalZLimit) {
					if (Physics.Raycast (transform.position + transform.TransformDirection(pos.normalized) * 2,
                        transform.TransformDirection(pos.normalized), pos.magnitude - 3))
                        return true;
                    return false;
				}
			}
            return true;
        }

        public bool FightingMode
        {
            get { return _fightingMode; }
        }

        public Transform TargetFightingMode
        {
            get { return _targetFightingMode; }
        }

        /// <summary>
        /// Without a weapon, or with a melee weapon on an active character, it picks the nearest
        /// character within 4 units with local z above 0, which rules out this character at local z
        /// 0. Each new nearest is registered with the fight controller, so closer ones found later
        /// are added too.
        /// </summary>
        void SearchTargetFightingMode()
        {
            // Other weapons, or an inactive character holding a melee weapon, return here and keep
            // the previous target and mode.
            if (m_Character.currentWeapon != null && (!(m_Character.currentWeapon is MeeleeWeapon) || !m_Character.isActiveAndEnabled))
            {
                return;
            }

			GTAThirdPersonCharacter[] chars = FindObjectsOfType<GTAThirdPersonCharacter> ();
			_targetFightingMode = null;

			foreach (GTAThirdPersonCharacter tpc in chars) {
				if (Vector3.Distance (transform.position, tpc.transform.position) < 4f) {
					if (transform.InverseTransformPoint (tpc.transform.position).z > 0f) {
						if (_targetFightingMode == null) {
							_targetFightingMode = tpc.transform;
                            _targetFightingModeTPC = tpc;

                            // Without a fight controller the scan stops at the first candidate,
                            // and the mode flag keeps its old value.
                            if(FightningController.Instance == null)
                            {
                                return;
                            }
                            FightningController.Instance.AddEnemy(tpc);
						} else if (Vector3.Distance (transform.position, tpc.transform.position) < Vector3.Distance (transform.position, _targetFightingMode.position)) {
							_targetFightingMode = tpc.transform;
                            _targetFightingModeTPC = tpc;
                            if (FightningController.Instance == null)
                            {
                                return;
                            }
                            FightningController.Instance.AddEnemy(tpc);
						}
					}
				}
			}

			if (_targetFightingMode != null) {
				_fightingMode = true; 
			} else {
				_fightingMode = false;
			}
        }

		/// <summary>
		/// Steering toward a target: when it is ahead, this returns the x of the unit direction in
		/// local space, from -1 to 1; when it is behind, it returns full lock to one side, so one
		/// behind and slightly left gives -1, and one straight behind also gives -1.
		/// </summary>
		float TurnToTarget(Transform target){
			Vector3 tPos = transform.InverseTransformPoint (target.position).normalized;
			if (tPos.z > 0) {
				return tPos.x;
			} else {
				if (tPos.x > 0) {
					return 1;
				} else {
					return -1;
				}
			}
		}

    }
}
