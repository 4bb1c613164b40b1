/*
 * Places an arrow under a carrier transform that points at a target, shows it after appearingTime,
 * can bob it along its forward axis, and fades it by horizontal distance. Start runs the same
 * steps as Update once so the arrow is set before its first frame; alpha is refreshed in
 * FixedUpdate.
 */
using UnityEngine;

[System.Serializable]
public class TargetArrowSettings
{
	public float minRange;
	public float maxRange;
	public float appearingTime;
}

public class TargetArrow : MonoBehaviour
	{
		const string arrowPrefabName = "TargetArrow";

		[SerializeField] float maxAmplitude = 1f;
		[SerializeField] float frequency = 1f;

		[SerializeField] bool animated;
		[SerializeField] float minAmplitude;
		float currentAmplitude;

		[SerializeField] float minRange = 20f;
		[SerializeField] float maxRange = 60f;

		[SerializeField] float appearingTime = 3f;
		float currentTime = 0;

		Transform target;

		[SerializeField] Transform arrow;

		Material arrowMaterial;
		MeshRenderer arrowMeshRenderer;

		[SerializeField] float closingSpeed = 0;

		public static TargetArrow SpawnTargetArrow(Transform target, Transform arrowCarrier, Vector3 carrierOffset, TargetArrowSettings settings = null)
		{
			// Loads the TargetArrow prefab from Resources and instantiates it under arrowCarrier
			// at carrierOffset; settings, when given, override the ranges and appearing time.
			var targetArrow = Resources.Load<TargetArrow>(arrowPrefabName);

			var arrow = Instantiate(targetArrow, arrowCarrier);
			arrow.transform.localPosition = carrierOffset;
			arrow.target = target;

			if (settings != null)
			{
				arrow.minRange = settings.minRange;
				arrow.maxRange = settings.maxRange;
				arrow.appearingTime = settings.appearingTime;
			}
			return arrow;
		}

		// Use this for initialization
		void Start()
		{
			arrowMeshRenderer = arrow.GetComponentInChildren<MeshRenderer>();
			arrowMaterial = arrowMeshRenderer.material;

			// Hidden until currentTime reaches appearingTime; with appearingTime 0 AppearArrow
			// shows it at once.
			arrowMeshRenderer.enabled = false;
			AppearArrow();
			SetDestinationToTarget();
			ApplyExtraFluctuations();
			RefreshAlphaRender();

		}

		void AppearArrow()
		{
			if(currentTime >= appearingTime)
			{
				arrowMeshRenderer.enabled = true;
			}
		}

		// Update is called once per frame
		void Update()
		{
			currentTime += Time.deltaTime;

			AppearArrow();
			SetDestinationToTarget();
			ApplyExtraFluctuations();
		}

		void FixedUpdate()
		{
			RefreshAlphaRender();
		}

		Vector3 prevDistanceToTargetWithoutHeight = Vector3.zero;

		void SetDestinationToTarget()
		{
			transform.forward = (target.position - transform.position).normalized;
		}

		void ApplyExtraFluctuations()
		{
			if (animated)
			{
				var distanceToTargetWithoutHeight = target.position - transform.position;
				distanceToTargetWithoutHeight.y = 0;

				var distanceMag = distanceToTargetWithoutHeight.magnitude;

				// Lerp clamps t, so amplitude stays at minAmplitude up to maxRange and reaches
				// maxAmplitude at twice maxRange; maxRange 60 and distance 90 give t 0.5.
				currentAmplitude = Mathf.Lerp(minAmplitude, maxAmplitude, 1f / maxRange * (distanceMag) - 1);

				float localPosZ = currentAmplitude * Mathf.Sin(currentTime * frequency);

				arrow.transform.localPosition = new Vector3(0, 0, localPosZ);
			}
		}

		void RefreshAlphaRender()
		{
			var distanceToTargetWithoutHeight = target.position - transform.position;
			distanceToTargetWithoutHeight.y = 0;

			var distanceMag = distanceToTargetWithoutHeight.magnitude;

			// Alpha is (distance - minRange) / (maxRange - minRange) clamped to 0..1; ranges 20
			// and 60 at distance 40 give 0.5.
			float targetAlpha = Mathf.Lerp(0, 1, (distanceMag) * (1f / (maxRange - minRange)) - (minRange) / (maxRange - minRange) );
			arrowMaterial.color = new Color(arrowMaterial.color.r, arrowMaterial.color.g, arrowMaterial.color.b, targetAlpha);


			// On the first call the previous distance is taken as the current one, so the check
			// below compares the distance with itself.
			if(prevDistanceToTargetWithoutHeight == Vector3.zero)
			{
				prevDistanceToTargetWithoutHeight = distanceToTargetWithoutHeight;
			}

			// Unless the horizontal distance shrank by at least closingSpeed times the fixed step
			// since the last call, alpha is forced to 1.
			if(prevDistanceToTargetWithoutHeight.magnitude < distanceToTargetWithoutHeight.magnitude + closingSpeed * Time.fixedDeltaTime)
			{
				arrowMaterial.color = new Color(arrowMaterial.color.r, arrowMaterial.color.g, arrowMaterial.color.b, 1);
			}

			prevDistanceToTargetWithoutHeight = distanceToTargetWithoutHeight;
		}
	}
