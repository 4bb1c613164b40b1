/*
 * Bends the spine and shoulder bones toward an aim point given relative to the fire spot. The
 * angle offsets build up across calls, so the owner calls ManualUpdate repeatedly, and passing a
 * zero vector resets both offsets.
 */
using UnityEngine;

public class ThirdPersonalAimController
{
    Transform _boneSpine;
    Transform _boneLeftShoulder;
    Transform _boneRightShoulder;
    Transform _transform;

    float _curSpineAngleOffset = 0;
    float _curShouldersAngleOffset = 0;

    public ThirdPersonalAimController(Animator animator, Transform thisTrans)
    {
        _boneSpine = animator.GetBoneTransform(HumanBodyBones.Spine);
        _boneLeftShoulder = animator.GetBoneTransform(HumanBodyBones.LeftShoulder);
        _boneRightShoulder = animator.GetBoneTransform(HumanBodyBones.RightShoulder);

        _transform = thisTrans;
    }

    public void ManualUpdate(Vector3 pointRelativeFireSpot)
    {
        if(pointRelativeFireSpot == Vector3.zero)
        {
            _curSpineAngleOffset = 0;
            _curShouldersAngleOffset = 0;
            return;
        }
        
        pointRelativeFireSpot.Normalize();
        
        //Rotate Spine:
        _curSpineAngleOffset += pointRelativeFireSpot.x * 10;
        _curSpineAngleOffset = Mathf.Clamp(_curSpineAngleOffset, -45, 80);
        _boneSpine.Rotate(_transform.up, _curSpineAngleOffset, Space.World);

        //Rotate Shoulders:
        _curShouldersAngleOffset -= pointRelativeFireSpot.y * 10;
        _curShouldersAngleOffset = Mathf.Clamp(_curShouldersAngleOffset, -45, 45);
        _boneLeftShoulder.Rotate(_transform.right, _curShouldersAngleOffset, Space.World);
        _boneRightShoulder.Rotate(_transform.right, _curShouldersAngleOffset, Space.World);
    }
}
