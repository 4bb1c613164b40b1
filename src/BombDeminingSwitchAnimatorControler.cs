/*
 * Temporarily swaps a character's animator controller for a kneel-and-stand sequence and then puts
 * it back. SwitchAnimator stores the previous controller, the two callbacks and the current bone
 * rotations, position and euler angles, then installs the new controller and writes that pose
 * back. OnEndSitDownKnee and OnEndStendingUp run the stored callbacks. The end of the stand-up, or
 * a ragdoll seen in Update, restores the old controller and saved pose and destroys the component.
 * FastBackSwitch does the same restore without the animation or callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityStandardAssets.Characters.ThirdPerson;

public class BombDeminingSwitchAnimatorControler : MonoBehaviour
{
    [Serializable]
    public class DataBone
    {
        public HumanBodyBones humanBodyBones;
        public Quaternion localRotation;

        public DataBone(Transform transform, HumanBodyBones humanBodyBones)
        {
            this.humanBodyBones = humanBodyBones;
            // Stores the world rotation, whatever the field name says, and Set writes it back as
            // world rotation.
            localRotation = transform.rotation;
        }

        public void Set(Transform transform)
        {
            transform.rotation = localRotation;
        }
    }

    private RuntimeAnimatorController _lastAnimatorController;
    private UnityAction _onSitDownKnee;
    private UnityAction _onStandingup;
    private UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter _GTAThirdPersonCharacter;
    private List<DataBone> listBones = new List<DataBone>();
    private Vector3 _lastEulerangles;
    private Vector3 _lastPosition;

    public void SaveBones()
    {
        // A fresh list on each call, so only the latest snapshot is kept; bones the rig lacks come
        // back null and are skipped.
        listBones = new List<DataBone>();
        var animator = GetComponent<Animator>();
        var bones = Enum.GetValues(typeof(HumanBodyBones));
        for (int i = 0; i < bones.Length - 1; i++)
        {
            // Casting the index assumes the enum values run 0..N-1; the last entry (LastBone) is
            // no bone, which GetBoneTransform refuses, so the loop stops before it.
            var humanBodyBones = (HumanBodyBones) i;
            var transform = animator.GetBoneTransform(humanBodyBones);
            if (transform)
            {
                listBones.Add(new DataBone(transform, humanBodyBones));
            }
        }
    }

    private void RestoreBones()
    {
        var animator = GetComponent<Animator>();
        // Relies on the same Animator still resolving every saved bone.
        foreach (var dataBone in listBones)
        {
            var transform = animator.GetBoneTransform(dataBone.humanBodyBones);
            dataBone.Set(transform);
        }
    }

    private void SaveLastCoordinate()
    {
        SaveBones();
        _lastEulerangles = transform.eulerAngles;
        _lastPosition = transform.position;
    }

    private void RestoreLastCoordinate()
    {
        RestoreBones();
        transform.eulerAngles = _lastEulerangles;
        transform.position = _lastPosition;
    }

    public void SwitchAnimator(RuntimeAnimatorController animatorController, UnityAction onSitDownKnee, UnityAction onStandingup)
    {
        _onSitDownKnee = onSitDownKnee;
        _onStandingup = onStandingup;
        _lastAnimatorController = GetComponent<Animator>().runtimeAnimatorController;
        // The pose is captured before the controller swap and written back after it, so the
        // character starts the new controller from where it stood.
        SaveLastCoordinate();
        var animator = GetComponent<Animator>();
        animator.runtimeAnimatorController = animatorController;
        animator.speed = 1;
        RestoreLastCoordinate();
    }

    public void StendingUp(bool isFaster = false)
    {
        // Removal after five seconds as a fallback; OnEndStendingUp destroys the component sooner
        // when the animation finishes.
        Destroy(this, 5);
        var animator = GetComponent<Animator>();
        if (isFaster)
        {
            animator.speed = 5;
        }

        animator.SetTrigger("Standingup");
    }

    public void FastBackSwitch()
    {
        GetComponent<Animator>().runtimeAnimatorController = _lastAnimatorController;
        RestoreLastCoordinate();
    }

    public void OnEndSitDownKnee()
    {
        // Invokes the callback stored by SwitchAnimator, so this must come after that call.
        _onSitDownKnee();
    }

    public void OnEndStendingUp()
    {
        GetComponent<Animator>().speed = 1;
        GetComponent<Animator>().runtimeAnimatorController = _lastAnimatorController;
        RestoreLastCoordinate();
        _onStandingup();
        Destroy(this);
    }

    private void Update()
    {
        if (IsRagdolled())
        {
            var player = GameObject.FindGameObjectWithTag("Player");
            if (player)
            {
                Destroy(player.GetComponent<AroundToTarget>());
            }
            OnEndStendingUp();
            // Disabled so Update does not repeat the restore before the deferred Destroy takes
            // effect.
            enabled = false;
        }
    }

    private bool IsRagdolled()
    {
        if (!_GTAThirdPersonCharacter)
        {
            _GTAThirdPersonCharacter = GetComponent<GTAThirdPersonCharacter>();
        }
        // Without the character component the object is never treated as ragdolled.
        if (_GTAThirdPersonCharacter == null)
        {
            return false;
        }
        return !_GTAThirdPersonCharacter.GetIsStandable();
    }
}
