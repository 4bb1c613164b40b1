// Stand-in for Unity's Camera: the main camera and its perspective projection onto the virtual Screen.
using System;
using StandIn;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>Unity's default vertical field of view, in degrees.</summary>
		private const float FieldOfView = 60f;

		/// <summary>The first enabled camera in the scene tagged "MainCamera", or null.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject root in Engine.Roots)
				{
					foreach (Camera camera in root.GetComponentsInChildren<Camera>())
					{
						if (camera.isActiveAndEnabled && camera.gameObject.CompareTag("MainCamera"))
						{
							return camera;
						}
					}
				}
				return null;
			}
		}

		/// <summary>Screen pixels from the lower left, with z the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = p.z * (float)Math.Tan(FieldOfView * Mathf.Deg2Rad / 2f);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			return new Vector3((p.x / halfWidth + 1f) / 2f * Screen.width, (p.y / halfHeight + 1f) / 2f * Screen.height, p.z);
		}
	}
}
