/*
 * Moves this object's local position between the movePoints, looping from the last point back to
 * the first, linearly interpolating each leg over moveTime seconds and restarting the timer when a
 * leg ends.
 */
using UnityEngine;

public class UIMoveEffect : MonoBehaviour {

	[SerializeField]
	private float moveTime;
	[SerializeField]
	private Transform[] movePoints = new Transform[0];
	private float currentMoveTime;
	private int currentPointindex;

	private Vector3 moveFromPosition = Vector3.zero;
	// Use this for initialization
	void Start () {
		SetPosition(currentPointindex);
		ChooseNextPosition();
	}

	// Update is called once per frame
	void Update () {
		UpdateTime();
		UpdatePosition();


		if (currentMoveTime > moveTime) {
			ChooseNextPosition();
			SetPosition(currentPointindex);
			ChooseNextPosition();
		}
	}

	void SetPosition(int index){
		this.transform.localPosition = movePoints[index].localPosition;
	}
	void SetPosition(Vector3 position){
		this.transform.position = position;
	}

	void ChooseNextPosition(){
		moveFromPosition = movePoints[currentPointindex].localPosition;

		currentPointindex += 1;
		if (currentPointindex >= movePoints.Length) {
			// Wraps the index around the array, so with three points an index of 3 becomes 0.
			currentPointindex -=movePoints.Length;
		}

		currentMoveTime = 0;
	}

	void UpdateTime(){
		currentMoveTime += Time.deltaTime;
	}

	void UpdatePosition(){
		// The fraction currentMoveTime/moveTime runs from 0 at the start of a leg to 1 at its end;
		// Vector3.Lerp clamps it, so at 1.2 the object stays on the target point.
		Vector3 updatedPosition = Vector3.Lerp(moveFromPosition,movePoints[currentPointindex].localPosition,currentMoveTime/moveTime);
		this.transform.localPosition = updatedPosition;
	}


}
