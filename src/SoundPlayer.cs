using UnityEngine;

/// <summary>
/// Plays the game's one-shot sounds, and keeps the sound and music sources at the volumes of
/// MSound and MMusic.
/// </summary>
public class SoundPlayer : MonoBehaviour
{
	public static SoundPlayer Instance;

	[SerializeField] private AudioSource soundSource;

	[SerializeField] private AudioSource musicSource;

	void Awake()
	{
		Instance = this;
	}

	void LateUpdate()
	{
		soundSource.volume = MSound.volume;
		musicSource.volume = MMusic.volume;
	}

	/// <summary>
	/// Plays the clip once on the sound source.
	/// </summary>
	public void Play(AudioClip clip)
	{
		Play(clip, 1f);
	}

	/// <summary>
	/// Plays the clip once on the sound source, at volume times the source's volume.
	/// </summary>
	public void Play(AudioClip clip, float volume)
	{
		soundSource.PlayOneShot(clip, volume);
	}
}
