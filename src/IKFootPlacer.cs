/*
 * Pins each foot IK goal to the ground below it during the animator's IK pass. The first call
 * stores the left toes' height relative to the left foot goal as an offset. Work is skipped
 * without a main camera or beyond 15 units from it, and each foot casts 0.4 units down from 0.4
 * above its goal.
 */
using UnityEngine;

public class IKFootPlacer {

    private Animator _animator;
    private bool _footInited;
    private AvatarIKGoal[] _foots = new AvatarIKGoal[2] {AvatarIKGoal.LeftFoot, AvatarIKGoal.RightFoot};
    private Vector3 _footOffset = Vector3.down * 0.15f;

    public IKFootPlacer(Animator animator)
    {
        _animator = animator;
    }

    public void OnAnimatorIK()
    {
        if(!_footInited)
        {
            _footOffset = Vector3.up * (_animator.GetBoneTransform(HumanBodyBones.LeftToes).position - _animator.GetIKPosition(AvatarIKGoal.LeftFoot)).y;
            _footInited = true;
        }

        if(Camera.main == null)
        {
            return;
        }

        if(Vector3.Distance(Camera.main.transform.position, _animator.transform.position) > 15)
        {
            return;
        }

        foreach (AvatarIKGoal goal in _foots)
        {
              RaycastHit hitFoot;
              Vector3 pointUpperCast = _animator.GetIKPosition(goal) + Vector3.up * 0.4f;
              if (Physics.Raycast(pointUpperCast, Vector3.down, out hitFoot, 0.4f))
              {
                // Toes 0.1 below the goal give an offset of (0,-0.1,0), so the goal lands 0.1
                // above the hit.
                _animator.SetIKPosition(goal, hitFoot.point - _footOffset);
                _animator.SetIKPositionWeight(goal, 1f);
              }

        }
    }
}
