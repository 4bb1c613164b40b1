/*
 * A world-space indicator for one target. It floats 2.5 units above the target and turns to face
 * the main camera. Its fill image tracks the target AICharacter's stateProgress, and its images
 * are tinted yellow, or red once progress passes 0.95. ContrAttackTargetManager spawns it and
 * sends SetTarget.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public class ContrAttackCharImage : MonoBehaviour 
{
	private Transform _target;
	private AICharacter _aiCharacter;
	private GTAThirdPersonCharacter _characterController;
	public Image _fillebleImage;
	public Image[] _paintedImage = new Image[0];
	private float _progress = 0;

	public void SetTarget(Transform target){
		_target = target;
		if(_target == null) return;
		_characterController = (_target).GetComponent<GTAThirdPersonCharacter>();

		_aiCharacter = (_target).GetComponent<AICharacter>();
		FillProgress(0);
		Repaint(Color.yellow);
	}
	// Update is called once per frame
	void Update () {

		// The indicator destroys itself as soon as its target drops out of the manager's
		// IdicatebleTargets list, so it lives exactly as long as the manager keeps listing it.
		if(_target == null || !ContrAttackTargetManager.IdicatebleTargets.Contains(_target)){
			Destroy(gameObject);
			return;
		}

		if( _aiCharacter.stateProgress > 0.95f){
			Repaint(Color.red);
			FillProgress(1);
		}else if(_aiCharacter) FillProgress(_aiCharacter.stateProgress);

		// At zero progress the images turn fully transparent, and the position and facing update
		// is skipped for that frame.
		if(_progress <= 0){
			Repaint( new Color(0,0,0,0));
			return;
		}else if(_aiCharacter){
			Color color = Color.yellow;
			if( _aiCharacter.stateProgress > 0.95f){
				color = Color.red;
			}
			Repaint(color);
		}

		transform.position = _target.position + Vector3.up*2.5f;
		transform.LookAt(Camera.main.transform);
	}

	void Repaint(Color color){
		foreach( var img in _paintedImage){
			img.color = color;
		}
	}

	void FillProgress(float volue){
		_progress = volue;
		if(_fillebleImage)
		_fillebleImage.fillAmount = volue;
	}
}
