using UnityEngine;


/// <summary>
/// Empty component, perhaps only a marker in the scene.
/// </summary>
public class StageGizmo : MonoBehaviour {




    void Start()
    {
    }

    // Update is called once per frame
    void Update () {
		
	}
}
