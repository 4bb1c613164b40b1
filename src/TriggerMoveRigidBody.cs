using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Carries rigidbodies inside the trigger by this object's own movement since the last frame.
/// </summary>
public class TriggerMoveRigidBody : MonoBehaviour
{
	private Dictionary<Rigidbody, Collider> _bodys = new Dictionary<Rigidbody, Collider> ();
	private Vector3 _prevPosition = Vector3.zero;

	// Use this for initialization
	void Start () {
		_bodys = new Dictionary<Rigidbody, Collider> ();
		_prevPosition = transform.position;
	}

	void OnTriggerEnter(Collider c){	

		if( c.GetComponent<Rigidbody>() ){
			// A body entering again without leaving, as with a second collider on it, keeps one entry.
			_bodys[c.GetComponent<Rigidbody>()] = c;
		}
	}
	void OnTriggerExit(Collider c){
		if( c.GetComponent<Rigidbody>() ){
			_bodys.Remove(c.GetComponent<Rigidbody>());
		}
	}

	void Update(){
		var toRemove = new List<Rigidbody>();
		foreach( var r in _bodys.Keys){
			Collider c;
			if( _bodys.TryGetValue(r, out c) )
			{
				// Bodies destroyed, or whose collider was destroyed or disabled, are dropped. Removal
				// waits until after the loop, because changing a dictionary while it is enumerated
				// throws.
				if(!r || !c || !c.enabled){
					toRemove.Add(r);
					continue;
				}
				// Velocity is cleared so the body moves only by the platform offset.
				r.velocity = Vector3.zero;
				r.transform.position += transform.position - _prevPosition;
			}else{
				toRemove.Add(r);
			}
		}

		foreach( var k in toRemove){
			_bodys.Remove(k);
		}
		_prevPosition = transform.position;
	}
}
