/*
 * After a delay, fades a child Image from startColor to transparent and then destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fade : MonoBehaviour
{
	public Color startColor;

	private Image image;

	private Color defaultColor;

	public float fadeDuration = 1f;

	public float initialDelay = 3f;

	private float timeLeft = 0.5f;

	private void Start()
	{
		image = GetComponentInChildren<Image>();
		timeLeft = fadeDuration;
		image.color = startColor;
		defaultColor = image.color;
	}

	private void Update()
	{
		if (initialDelay > 0f)
		{
			initialDelay -= Time.deltaTime;
		}
		else if (defaultColor.a > 0.05f)
		{
			// Alpha drops by fadeDuration per second, so at fadeDuration 1 it goes from 1 to the
			// 0.05 cutoff in about 0.95 s.
			defaultColor.a = Mathf.MoveTowards(defaultColor.a, 0f, Time.deltaTime * fadeDuration);
			image.color = defaultColor;
		}
		else
		{
			Object.Destroy(base.gameObject);
		}
	}
}
