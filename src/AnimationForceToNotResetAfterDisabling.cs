/*
 * Stops an animator restarting when re-enabled: each frame records layer 0's normalized time, and
 * each enable plays "DoneAnimation" from that point, which is 0 on the first enable.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AnimationForceToNotResetAfterDisabling : MonoBehaviour {

	private Animator animator;
	private float progress;

	private void OnEnable() {
		animator = GetComponent<Animator>();
		LoadAnimationTime();
	}

	private void Update() {
		SaveAnimationTime();
	}

	private void SaveAnimationTime() {
		AnimatorStateInfo currentState = animator.GetCurrentAnimatorStateInfo(0);
		progress = currentState.normalizedTime;
	}

	private void LoadAnimationTime() {
		animator.Play("DoneAnimation", 0, progress);
	}
}
