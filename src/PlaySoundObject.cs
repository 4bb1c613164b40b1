/*
 * Plays one clip while scaling the global sound and music volumes by otherSoundMultiplier, then
 * destroys itself after lifeTime unscaled seconds.
 */
using UnityEngine;

public class PlaySoundObject : MonoBehaviour
{
	public AudioClip sound { get; set; }

	public float otherSoundMultiplier {get; set; }
	public float lifeTime {get; set; }

	float currentLifeTime = 0f;

	// Use this for initialization
	void Start()
	{
		MSound.volume *= otherSoundMultiplier;
		MMusic.volume *= otherSoundMultiplier;

		SoundPlayer.Instance.Play(sound, 1f / otherSoundMultiplier);
	}

	void Update()
	{
		currentLifeTime += Time.unscaledDeltaTime;
		if (currentLifeTime > lifeTime)
		{
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		// Dividing by the same multiplier undoes Start: 0.5 halves the volumes, and this doubles
		// them back.
		MSound.volume /= otherSoundMultiplier;
		MMusic.volume /= otherSoundMultiplier;
	}
}
