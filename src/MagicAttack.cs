/*
 * Spawns a magic ball at the caster's hands, keeps it there during the cast animation, and throws
 * it at a target. OnCreateMagicBall sets a CastType animator integer, then matches the current
 * state on animator layer 2 against the configured names to learn which hand or hands hold the
 * ball, and instantiates the prefab there. Update then moves the ball each frame toward that hand,
 * or toward the midpoint between both hands. OnThrowMagicBall launches the ball toward the
 * target's spine with the sideways part removed in the caster's local space, or along the caster's
 * forward when there is no target. It then drops the reference so Update stops following.
 */
using UnityEngine;

public class MagicAttack : RangedWeapon {

    /// <summary>
    /// Maps an animator state name to the hand or hands the ball follows during that cast.
    /// </summary>
    [System.Serializable]
    public class DataAniamtion {
        public string nameAnimation;
        public TypeAnimation typeAnimation;
    }
    public enum TypeAnimation {LEFT_HAND, RIGHT_HAND, BOTH_HANDS} //0,1,2
    [SerializeField]
    private DataAniamtion[] _dataAniamtions;

    private Animator _animator;

    public HumanBodyBones leftHand;
    public HumanBodyBones rightHand;
    MagicBall magicBall;

	DataAniamtion dataAniamtion;

    [SerializeField]
	private float _speedMagicBall = 3f;

    [SerializeField]
	public float _speedMagicBallInHands = 10f;

    [SerializeField]
	private float _magicBallLifeTime = 10f;

    public GameObject prefabBall;

    /// <summary>
    /// The CastType chosen by the previous cast; it starts at 0.
    /// </summary>
    int lastTypeAnimation;
    int countRepeat;

	void Update() {
        if(!magicBall) return;
        if(_animator == null) {
            _animator = transform.root.GetComponent<Animator>();
        }
		if(dataAniamtion != null && magicBall != null) {
			if(dataAniamtion.typeAnimation == TypeAnimation.BOTH_HANDS) {
                
                Vector3 righHand = _animator.GetBoneTransform(rightHand).position;
                Vector3 leftHand = _animator.GetBoneTransform(this.leftHand).position;

                // Finds the point halfway along the right-to-left hand segment. For hands at
                // (0,1,0) and (0.4,1,0), the direction is (0.4,0,0) and the distance 0.4, so
                // GetPoint(0.2) on the normalized ray gives (0.2,1,0).
                Vector3 direction = leftHand - righHand;
                Ray rightHandToLeftHand = new Ray(righHand, direction);
                var distToMiddle = Vector3.Distance(righHand, leftHand);

                Vector3 point = rightHandToLeftHand.GetPoint(distToMiddle / 2);
                // MoveTowards limits each frame's step to deltaTime times _speedMagicBallInHands.
                // At 10 units per second and 0.02 s per frame, the ball moves at most 0.2 units
                // toward the hands.
                magicBall.transform.position = Vector3.MoveTowards(magicBall.transform.position,  point, Time.deltaTime * _speedMagicBallInHands);
				
			}else{
			    Vector3 handPosition = _animator.GetBoneTransform(dataAniamtion.typeAnimation == TypeAnimation.RIGHT_HAND ? rightHand : leftHand).position;
                magicBall.transform.position = Vector3.MoveTowards(magicBall.transform.position, handPosition,  Time.deltaTime * _speedMagicBallInHands);
            }
        }
    }
	
    public void OnCreateMagicBall() {
        // Cleared first, so a failed lookup below leaves no stale mapping and OnThrowMagicBall
        // refuses to throw.
        dataAniamtion = null;
        if(_animator == null) {
            _animator = transform.root.GetComponent<Animator>();
        }

        // Random.Range with integer bounds excludes the upper bound, so only 0 or 1 is produced.
        int randomAnimation = Random.Range(0,2);
        while (true) {
            randomAnimation = Random.Range(0,2);
            // A value that differs from the previous cast is written to the animator and becomes
            // the new last value.
            if(lastTypeAnimation != randomAnimation) {
                _animator.SetInteger("CastType", randomAnimation);
                countRepeat = 0;
                lastTypeAnimation = randomAnimation;
                break;
            }
            countRepeat++;
            if(countRepeat <= 2) {
                break;
            }
        }
        
        // The first configured name that matches the current state on layer 2 decides which hands
        // the ball follows.
        for (int i = 0; i < _dataAniamtions.Length; i++)
        {
            if(_animator.GetCurrentAnimatorStateInfo(2).IsName(_dataAniamtions[i].nameAnimation)) {
                dataAniamtion = _dataAniamtions[i];
                break;
            }
        }

        // With no match the method returns before creating a ball, so any ball already held stays
        // in magicBall.
        if(dataAniamtion == null) {
            Debug.LogError("Not finding dataAniamtion!");
            return;
        }
        
		if(dataAniamtion.typeAnimation == TypeAnimation.BOTH_HANDS) {
			Vector3 righHand = _animator.GetBoneTransform(rightHand).position;
            Vector3 leftHand = _animator.GetBoneTransform(this.leftHand).position;
                    
            Vector3 direction = leftHand - righHand;
            Ray rightHandToLeftHand = new Ray(righHand, direction);
            var distToMiddle = Vector3.Distance(righHand, leftHand);

            Vector3 point = rightHandToLeftHand.GetPoint(distToMiddle / 2);
			// Creating a ball while one is held replaces the reference. The older ball is no
			// longer followed, and its own lifetime timer destroys it.
			magicBall = CreateMagicBall( point );
		}else {
			Vector3 handPosition = _animator.GetBoneTransform(dataAniamtion.typeAnimation == TypeAnimation.RIGHT_HAND ? rightHand : leftHand).position;
            magicBall = CreateMagicBall( handPosition );
		}
        
    }

    /// <summary>
    /// Each throw passes the caster's root as owner, so the ball ignores colliders under that root.
    /// It also passes the configured speed and lifetime.
    /// </summary>
    public void OnThrowMagicBall(CharLife targetCharacterCharLife) {
        if(dataAniamtion == null) {
            Debug.LogError("Not finding dataAniamtion!");
            return;
        }
        if(!magicBall) return;
        if(_animator == null) {
            _animator = transform.root.GetComponent<Animator>();
        }
        // With no target, or one that has been destroyed, the ball flies straight along the
        // caster's forward.
        if(!targetCharacterCharLife) {
            magicBall.Throw(transform.root.forward, _speedMagicBall, transform.root, _magicBallLifeTime);
            magicBall = null;
            return;
        }

        if(dataAniamtion.typeAnimation == TypeAnimation.BOTH_HANDS) {
            Vector3 righHand = _animator.GetBoneTransform(rightHand).position;
            Vector3 leftHand = _animator.GetBoneTransform(this.leftHand).position;
                    
            Vector3 direction = leftHand - righHand;
            Ray rightHandToLeftHand = new Ray(righHand, direction);
            var distToMiddle = Vector3.Distance(righHand, leftHand);

            Vector3 point = rightHandToLeftHand.GetPoint(distToMiddle / 2);
            
            // The normalized vector runs from the hand or midpoint position, not from the ball's
            // current position, to the target's spine.
            Vector3 directionToTarget = (GetTargetPosition(targetCharacterCharLife.transform) - point).normalized;
			magicBall.Throw(SetVectorX(transform.root, directionToTarget), _speedMagicBall, transform.root, _magicBallLifeTime);
					
		}else{
			Vector3 handPosition = _animator.GetBoneTransform(dataAniamtion.typeAnimation == TypeAnimation.RIGHT_HAND ? rightHand : leftHand).position;
            Vector3 directionToTarget = (GetTargetPosition(targetCharacterCharLife.transform) - handPosition).normalized;
			magicBall.Throw(SetVectorX(transform.root, directionToTarget), _speedMagicBall, transform.root, _magicBallLifeTime);			
		}

        // Dropping the reference stops Update from pulling the thrown ball back to the hands.
        magicBall = null;
    }

    /// <summary>
    /// The target's root must carry an Animator with a spine bone. The method returns that bone's
    /// world position as a new vector.
    /// </summary>
    private Vector3 GetTargetPosition(Transform target) {
        Vector3 posTarget = target.root.GetComponent<Animator>().GetBoneTransform(HumanBodyBones.Spine).position;
        return new Vector3(posTarget.x, posTarget.y, posTarget.z);
    }

    private MagicBall CreateMagicBall(Vector3 pointCreate) {
		MagicBall magicBall = Instantiate(prefabBall).GetComponent<MagicBall>();
        magicBall.transform.position = pointCreate;
        return magicBall;
    }

    /// <summary>
    /// Removes the sideways part of the direction in the caster's local space. At unit scale, local
    /// (0.6,0,0.8) becomes (0,0,0.8) and is transformed back. The result is not renormalized, so
    /// the ball's effective speed drops by the same factor, here to 0.8 of _speedMagicBall.
    /// </summary>
    private Vector3 SetVectorX(Transform human, Vector3 directionToTarget) {
        Vector3 d = transform.root.InverseTransformVector(directionToTarget);
        d.x = 0;
        d = transform.root.TransformVector(d);
        return d;
    }

}
