using UnityEngine;
using UnityEngine.UI;

namespace UIMarker
{
	/// <summary>
	/// An on-screen pointer to a world target: it sits where the target shows on the screen, drawn
	/// reduceDistance pixels nearer the screen's centre, and kept on the screen when the target is off it.
	/// </summary>
	public class UITargetMarker : MonoBehaviour
	{
		[SerializeField] private Transform _target;

		[SerializeField] private float _reduceDistance;

		public Transform Target
		{
			get { return _target; }
			set { _target = value; }
		}

		/// <summary>
		/// A new marker of the colour under parent, pointing at target.
		/// </summary>
		public static UITargetMarker SpawnMarker(Transform parent, Transform target, float reduceDistance, UITargerMarkerColor color)
		{
			GameObject go = new GameObject("UITargetMarker", typeof(RectTransform));
			go.transform.SetParent(parent, false);
			go.AddComponent<Image>().color = color == UITargerMarkerColor.red ? Color.red : color == UITargerMarkerColor.green ? Color.green : Color.yellow;
			UITargetMarker marker = go.AddComponent<UITargetMarker>();
			marker._target = target;
			marker._reduceDistance = reduceDistance;
			return marker;
		}

		private void LateUpdate()
		{
			Camera camera = Camera.main;
			if (_target == null || camera == null)
			{
				return;
			}
			Vector3 point = camera.WorldToScreenPoint(_target.position);
			Vector3 centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
			Vector3 offset = new Vector3(point.x, point.y, 0f) - centre;
			// Behind the camera the projection is mirrored, so the pointer turns back to the target's side.
			if (point.z < 0f)
			{
				offset = -offset;
			}
			float length = Mathf.Max(offset.magnitude - _reduceDistance, 0f);
			offset = offset.normalized * length;
			float fit = Mathf.Max(Mathf.Abs(offset.x) / centre.x, Mathf.Abs(offset.y) / centre.y, 1f);
			transform.position = centre + offset / fit;
			transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg);
		}
	}
}
