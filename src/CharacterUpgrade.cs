using UnityEngine;

/// <summary>
/// Adds no behaviour at runtime, because Start and Update are empty.
/// </summary>
public class CharacterUpgrade : MonoBehaviour {

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
