/*
 * Trail point that, every timeToMove seconds, jumps to where nextPoint was one interval earlier,
 * so each link lags the one ahead by that interval.
 */
using UnityEngine;

public class UITrackPoint : MonoBehaviour {

	[SerializeField] float timeToMove;

	float currentTime = 0;

	Vector3 nextPointPrevPosition = Vector3.zero;

	public Transform nextPoint {get; set;}

	void Update () 
	{
		currentTime += Time.deltaTime;
		if (currentTime > timeToMove) {
			currentTime = 0;
			// A zero vector counts as no sample yet, so the first tick only records a position.
			if (nextPointPrevPosition != Vector3.zero) {
				transform.position = nextPointPrevPosition;
			}
			nextPointPrevPosition = nextPoint.transform.position;
		}
	}
}
