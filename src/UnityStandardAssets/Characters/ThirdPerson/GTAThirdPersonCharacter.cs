using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
	/// <summary>
	/// The character motor of the hero and of every NPC: walks by its Rigidbody's velocity, turning
	/// toward the move, jumps, checks the ground below, and hosts a state (TPCState, such as flying
	/// or a stun) that takes over the control while it lasts.
	/// </summary>
	[RequireComponent(typeof(Rigidbody))]
	[RequireComponent(typeof(CapsuleCollider))]
	[RequireComponent(typeof(Animator))]
	public class GTAThirdPersonCharacter : MonoBehaviour
	{
		[SerializeField] private float m_WalkSpeed = 4f;
		[SerializeField] private float m_MovingTurnSpeed = 360f;
		[SerializeField] private float m_StationaryTurnSpeed = 180f;
		[SerializeField] private float m_JumpPower = 6f;
		[SerializeField] private float m_GroundCheckDistance = 0.2f;

		/// <summary>
		/// Scales the walking speed.
		/// </summary>
		public float m_MoveSpeedMultiplier = 1f;

		/// <summary>
		/// The forward speed of flight.
		/// </summary>
		public float m_FlySpeed = 20f;

		/// <summary>
		/// Scales the walking speed while a melee attack is in progress.
		/// </summary>
		public float FightingSpeedMultiplier = 1f;

		public bool canFly;

		public CharacterFraction characterFraction;

		public bool mClimbing;

		public bool melleAttackInProgress;

		/// <summary>
		/// Scales the damage of this character's melee hits.
		/// </summary>
		public float strangthParam = 1f;

		[SerializeField] private float m_MeleeDamage = 10f;
		[SerializeField] private float m_MeleeReach = 4f;
		[SerializeField] private float m_KnockDownTime = 1f;
		[SerializeField] private float m_BossHitMultiplier = 2f;
		private bool m_SuperAttack;

		public Weapon currentWeapon;

		public CharSitInCarController SitInCarController;

		/// <summary>
		/// The point a ranged weapon aims at.
		/// </summary>
		public Vector3 AimTargetPos;

		/// <summary>
		/// The character's rotation before a flight, kept by the flight's start and end.
		/// </summary>
		public Quaternion PrevRotationY { get; set; }

		/// <summary>
		/// The capsule's radius as the scene set it.
		/// </summary>
		public float _capsuleColliderRadius;

		private Rigidbody m_Rigidbody;
		private Animator m_Animator;
		public CapsuleCollider m_Capsule;
		private float m_CapsuleHeight;
		private Vector3 m_CapsuleCenter;
		private bool m_IsGrounded;
		private bool m_IsStandable = true;
		private float m_OrigGroundCheckDistance;
		private float m_TurnAmount;
		private float m_ForwardAmount;
		private AbstractState m_State;
		private float m_Stamina = 1f;

		/// <summary>
		/// Raised when the character falls down limp.
		/// </summary>
		public event Action OnRagdolled;

		/// <summary>
		/// Raised at the end of each LateUpdate, after the character's pose is final.
		/// </summary>
		public event Action charManualLateUpdateEvent;

		/// <summary>
		/// The character's energy, a share of the full energy; the hero's goes to the HUD's
		/// ControllerEnegryPlayer.
		/// </summary>
		public float staminaParam
		{
			get { return m_Stamina; }
			set
			{
				m_Stamina = Mathf.Clamp(value, 0f, 1f);
				if (CompareTag("Player"))
				{
					ControllerEnegryPlayer.SetEnergy(m_Stamina, 1f);
				}
			}
		}

		public Rigidbody M_Rigidbody
		{
			get { return m_Rigidbody; }
		}

		public Animator M_Animator
		{
			get { return m_Animator; }
		}

		public bool M_IsGrounded
		{
			get { return m_IsGrounded; }
			set { m_IsGrounded = value; }
		}

		public Vector3 velocity
		{
			get { return m_Rigidbody.velocity; }
		}

		public bool IsClimbing
		{
			get { return mClimbing; }
		}

		public bool IsFlying
		{
			get { return m_State is FlyState; }
		}

		/// <summary>
		/// The state that controls the character, or null for free control. Setting it ends the old
		/// state, then starts the new one, which may clear itself at once.
		/// </summary>
		public AbstractState TPCState
		{
			get { return m_State; }
			set
			{
				AbstractState old = m_State;
				m_State = null;
				if (old != null)
				{
					old.OnEndState();
				}
				if (old is FlyState)
				{
					// The flight hid the shield; it is back once the flight is over.
					HideShield(false);
				}
				m_State = value;
				if (value != null)
				{
					value.OnStartState();
				}
			}
		}

		void Awake()
		{
			m_Rigidbody = GetComponent<Rigidbody>();
			m_Animator = GetComponent<Animator>();
			m_Capsule = GetComponent<CapsuleCollider>();
			m_CapsuleHeight = m_Capsule.height;
			m_CapsuleCenter = m_Capsule.center;
			_capsuleColliderRadius = m_Capsule.radius;
			m_OrigGroundCheckDistance = m_GroundCheckDistance;
			PrevRotationY = transform.rotation;
		}

		void Update()
		{
			if (m_State != null)
			{
				m_State.Update(Time.deltaTime);
			}
		}

		void FixedUpdate()
		{
			if (m_State != null)
			{
				m_State.FixedUpdate(Time.fixedDeltaTime);
			}
		}

		void LateUpdate()
		{
			if (m_State != null)
			{
				m_State.LateUpdate();
			}
			if (charManualLateUpdateEvent != null)
			{
				charManualLateUpdateEvent();
			}
		}

		/// <summary>
		/// Walks by the move, in world space, while the character stands and no state controls it.
		/// </summary>
		public void Move(Vector3 move, bool crouch, bool jump)
		{
			if (m_State != null || !m_IsStandable)
			{
				return;
			}
			ForceMove(move, crouch, jump);
		}

		/// <summary>
		/// Walks by the move whatever controls the character: turns toward it and sets the
		/// Rigidbody's velocity to it; on the ground a jump leaves it, in the air it keeps its speed.
		/// </summary>
		public void ForceMove(Vector3 move, bool crouch, bool jump)
		{
			if (move.magnitude > 1f)
			{
				move.Normalize();
			}
			Vector3 local = transform.InverseTransformDirection(move);
			CheckGroundStatus();
			m_TurnAmount = Mathf.Atan2(local.x, local.z);
			m_ForwardAmount = local.z;
			float turnSpeed = Mathf.Lerp(m_StationaryTurnSpeed, m_MovingTurnSpeed, m_ForwardAmount);
			transform.Rotate(0f, m_TurnAmount * turnSpeed * Time.deltaTime, 0f);

			if (m_IsGrounded)
			{
				float speed = m_WalkSpeed * m_MoveSpeedMultiplier * (melleAttackInProgress ? FightingSpeedMultiplier : 1f);
				Vector3 v = move * speed;
				v.y = m_Rigidbody.velocity.y;
				if (jump && !crouch)
				{
					v.y = m_JumpPower;
					m_IsGrounded = false;
					m_GroundCheckDistance = 0.01f;
				}
				m_Rigidbody.velocity = v;
			}
			else
			{
				// Rising, the ray is kept short so the ground just left doesn't count.
				m_GroundCheckDistance = m_Rigidbody.velocity.y < 0f ? m_OrigGroundCheckDistance : 0.01f;
			}
			UpdateAnimator();
		}

		private void UpdateAnimator()
		{
			m_Animator.SetFloat("Forward", m_ForwardAmount);
			m_Animator.SetFloat("Turn", m_TurnAmount);
			m_Animator.SetBool("OnGround", m_IsGrounded);
			if (!m_IsGrounded)
			{
				m_Animator.SetFloat("Jump", m_Rigidbody.velocity.y);
			}
		}

		/// <summary>
		/// Whether ground is within reach of a ray down from the feet; M_IsGrounded follows it.
		/// </summary>
		public bool UpdateGroundStatus()
		{
			CheckGroundStatus();
			return m_IsGrounded;
		}

		public void PublicGroundStatus()
		{
			CheckGroundStatus();
		}

		private void CheckGroundStatus()
		{
			m_IsGrounded = Physics.Raycast(transform.position + Vector3.up * 0.1f, Vector3.down, 0.1f + m_GroundCheckDistance);
		}

		public bool GetIsStandable()
		{
			return m_IsStandable;
		}

		/// <summary>
		/// False knocks the character down limp (its RagdollHelper ragdolls); true stands it up.
		/// </summary>
		public void SetIsStandable(bool standable)
		{
			m_IsStandable = standable;
			RagdollHelper ragdoll = GetComponent<RagdollHelper>();
			if (ragdoll != null)
			{
				ragdoll.ragdolled = !standable;
			}
			if (!standable)
			{
				m_Rigidbody.velocity = new Vector3(0f, m_Rigidbody.velocity.y, 0f);
				if (OnRagdolled != null)
				{
					OnRagdolled();
				}
			}
		}

		/// <summary>
		/// Stuns the character for time seconds, after delay seconds; false ends a stun.
		/// </summary>
		public void SetStun(bool stun, float time, float delay)
		{
			if (!stun)
			{
				if (m_State is StunState)
				{
					TPCState = null;
				}
				return;
			}
			StartCoroutine(StunAfter(time, delay));
		}

		private IEnumerator StunAfter(float time, float delay)
		{
			if (delay > 0f)
			{
				yield return new WaitForSeconds(delay);
			}
			TPCState = new StunState(this, time);
		}

		/// <summary>
		/// Ends the current state, giving the control back.
		/// </summary>
		public void OnEndCurrentState()
		{
			TPCState = null;
		}

		/// <summary>
		/// Gives the capsule back its height, centre and radius from the scene.
		/// </summary>
		public void RenewCapsule()
		{
			m_Capsule.height = m_CapsuleHeight;
			m_Capsule.center = m_CapsuleCenter;
			m_Capsule.radius = _capsuleColliderRadius;
		}

		/// <summary>
		/// Hides (or shows again) the character's shield.
		/// </summary>
		public void HideShield(bool hide)
		{
			foreach (ShieldController shield in GetComponentsInChildren<ShieldController>(true))
			{
				shield.gameObject.SetActive(!hide);
			}
		}

		/// <summary>
		/// Takes the weapon from the inventory in hand; noWeapon puts the held one away.
		/// </summary>
		public void TakeWeapon(WeaponID id)
		{
			Inventory inventory = GetComponent<Inventory>();
			if (inventory != null)
			{
				SetCurrentWeapon(inventory.GiveWeapon(id));
			}
			else if (id == WeaponID.noWeapon)
			{
				SetCurrentWeapon(null);
			}
		}

		/// <summary>
		/// Holds the weapon (null: the empty hand); the one held before stops and is put away.
		/// </summary>
		public void SetCurrentWeapon(Weapon weapon)
		{
			if (currentWeapon != null && currentWeapon != weapon)
			{
				currentWeapon.StopAttack();
				currentWeapon.gameObject.SetActive(false);
			}
			currentWeapon = weapon;
		}

		/// <summary>
		/// Takes the next weapon of the inventory, the empty hand after the last.
		/// </summary>
		public void TakeGun()
		{
			Inventory inventory = GetComponent<Inventory>();
			if (inventory != null)
			{
				TakeWeapon(inventory.NextWeapon());
			}
		}

		/// <summary>
		/// Throws the shield at the current enemy (with none, straight ahead); it comes back by itself.
		/// </summary>
		public void ThrowShield()
		{
			ShieldController shield = GetComponentInChildren<ShieldController>();
			if (shield == null || m_State != null)
			{
				return;
			}
			FightningController fightning = GetComponent<FightningController>();
			shield.Throw(fightning != null && fightning.CurrentEnemy != null ? fightning.CurrentEnemy.transform : null);
		}

		/// <summary>
		/// Whether the melee attack in progress is a super attack.
		/// </summary>
		public bool IsSuperAttake
		{
			get { return melleAttackInProgress && m_SuperAttack; }
		}

		/// <summary>
		/// Swings a melee attack of the given strength at the target, or with none at the nearest
		/// character ahead (a super attack: at every other side's character around), unless a swing is
		/// in progress or the character is down or held by a state. What is within reach is hit at once;
		/// the hero's landed plain hits count toward its combo. The swing lasts until the animation's
		/// end (OnEndAnimationAttack) or StopMeleeAttack.
		/// </summary>
		public void MeleeAttack(float strength, Transform target, bool super = false)
		{
			if (melleAttackInProgress || m_State != null || !m_IsStandable)
			{
				return;
			}
			if (target != null)
			{
				Vector3 toTarget = Vector3.Scale(target.position - transform.position, new Vector3(1, 0, 1));
				if (toTarget != Vector3.zero)
				{
					transform.forward = toTarget.normalized;
				}
			}
			melleAttackInProgress = true;
			m_SuperAttack = super;
			m_Animator.SetBool("Attack", true);
			m_Animator.SetBool("SuperAttack", super);

			bool landed = false;
			foreach (Transform hit in MeleeTargets(target, super))
			{
				AddDamageToTransform(hit, strength, super);
				if (FightingFX.Instance != null)
				{
					if (super)
					{
						FightingFX.Instance.CreateSuperFX(hit.position);
					}
					else
					{
						FightingFX.Instance.CreateHitFX(hit.position + Vector3.up * 1.3f);
					}
				}
				landed = true;
			}
			FightningController fightning = GetComponent<FightningController>();
			if (landed && !super && fightning != null)
			{
				fightning.AddComboIndex();
			}
		}

		/// <summary>
		/// The living characters within melee reach that the swing hits.
		/// </summary>
		private List<Transform> MeleeTargets(Transform target, bool super)
		{
			List<Transform> hits = new List<Transform>();
			foreach (Transform t in CharLife.charls)
			{
				if (t == transform || (target != null && t != target) || Vector3.Distance(transform.position, t.position) > m_MeleeReach)
				{
					continue;
				}
				CharLife life = t.GetComponent<CharLife>();
				GTAThirdPersonCharacter other = t.GetComponent<GTAThirdPersonCharacter>();
				if (life.currentHealth <= 0f || (target == null && other != null && other.characterFraction == characterFraction))
				{
					continue;
				}
				if (target == null && !super)
				{
					if (transform.InverseTransformPoint(t.position).z <= 0f)
					{
						continue;
					}
					if (hits.Count > 0 && Vector3.Distance(transform.position, t.position) >= Vector3.Distance(transform.position, hits[0].position))
					{
						continue;
					}
					hits.Clear();
				}
				hits.Add(t);
			}
			return hits;
		}

		/// <summary>
		/// Damages the character at the transform by the melee damage (the held weapon's, if any) times
		/// this character's strength and the multiplier; a super hit knocks it down.
		/// </summary>
		public void AddDamageToTransform(Transform target, float multiplier, bool super)
		{
			CharLife life = target.GetComponent<CharLife>();
			if (life == null)
			{
				return;
			}
			float damage = (currentWeapon != null ? currentWeapon.damage : m_MeleeDamage) * strangthParam * multiplier;
			life.TakeDamage(damage, gameObject, super ? 1f : 0f, m_KnockDownTime);
		}

		/// <summary>
		/// The boss fight's heavy blow at the target (the boss's hand kick, the hero's counter): unless
		/// this character is down, a super hit at m_BossHitMultiplier that knocks the target down.
		/// </summary>
		public void MakeHitBoss(Transform target)
		{
			if (target == null || !m_IsStandable)
			{
				return;
			}
			AddDamageToTransform(target, m_BossHitMultiplier, true);
			if (FightingFX.Instance != null)
			{
				FightingFX.Instance.CreateSuperFX(target.position);
			}
		}

		/// <summary>
		/// The animation event at the end of an attack: the swing is over.
		/// </summary>
		public void OnEndAnimationAttack()
		{
			StopMeleeAttack();
		}

		public void StopMeleeAttack()
		{
			melleAttackInProgress = false;
			m_SuperAttack = false;
			m_Animator.SetBool("Attack", false);
			m_Animator.SetBool("SuperAttack", false);
		}

		/// <summary>
		/// Gets into the car at the root; null gets out.
		/// </summary>
		public void SitInCar(Transform carRoot)
		{
			if (carRoot == null)
			{
				if (SitInCarController != null)
				{
					Destroy(SitInCarController);
					SitInCarController = null;
				}
				return;
			}
			SitInCarController = gameObject.AddComponent<CharSitInCarController>();
			SitInCarController.GetIn(carRoot);
		}

		/// <summary>
		/// Drinks a potion: an energy potion gives back half of the full energy, a big one all of it.
		/// A health potion's health is given by the one who hands it over.
		/// </summary>
		public void DrinkConsumables(ItemInventory.TypeAction type)
		{
			if (type == ItemInventory.TypeAction.Energy)
			{
				staminaParam += 0.5f;
			}
			else if (type == ItemInventory.TypeAction.BigEnergy)
			{
				staminaParam = 1f;
			}
		}

		/// <summary>
		/// Starts picking up the object; null drops the one held.
		/// </summary>
		public CharPickingUpObject PickUpObject(Transform target)
		{
			CharPickingUpObject picking = GetComponent<CharPickingUpObject>();
			if (target == null)
			{
				if (picking != null)
				{
					Destroy(picking);
				}
				return null;
			}
			if (picking == null)
			{
				picking = gameObject.AddComponent<CharPickingUpObject>();
			}
			picking.PickUp(target);
			return picking;
		}
	}
}
