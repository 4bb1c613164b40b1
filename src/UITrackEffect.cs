/*
 * Builds a fading trail behind a finger marker from trackPointAmount UITrackPoint copies. The
 * first copy follows fingerTouch and each later one follows the point before it. Disabling
 * destroys the points, and enabling again rebuilds them.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITrackEffect : MonoBehaviour {

	[SerializeField] UITrackPoint trackPrefab;

	[SerializeField] int trackPointAmount;

	[SerializeField] Transform fingerTouch;
	[SerializeField] Transform trackParent;

	[SerializeField] bool useAlphaReduction = true;

	UITrackPoint[] trackPoints = new UITrackPoint[0];

	void Start () 
	{
		trackPoints = new UITrackPoint[trackPointAmount];
		for (int i = 0; i < trackPointAmount; i++) {
			trackPoints [i] = Instantiate (trackPrefab, fingerTouch.position, Quaternion.identity, trackParent);
			if (i == 0) {
				trackPoints [i].nextPoint = fingerTouch;
			} else {
				trackPoints [i].nextPoint = trackPoints [i - 1].transform;
			}
			if (useAlphaReduction) {
				// Alpha falls linearly with the index; for example, four points get 1, 0.75, 0.5
				// and 0.25.
				float alpha = (float)(trackPointAmount - i) / (float)trackPointAmount;
				var img = trackPoints [i].GetComponent<Image> ();
				img.color = new Color (img.color.r, img.color.g, img.color.b, alpha);
			}
		}
		transform.SetAsLastSibling ();
	}

	/// <summary>
	/// Enabled again after OnDisable destroyed the points, makes them again.
	/// </summary>
	void OnEnable ()
	{
		// The first OnEnable comes before Start, while the array is still empty, so the first
		// build is left to Start.
		if (trackPoints.Length > 0) {
			Start ();
		}
	}

	void OnDisable () 
	{
		for (int i = 0; i < trackPoints.Length; i++) {
			Destroy (trackPoints [i].gameObject);
		}
	}
}
