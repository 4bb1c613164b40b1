/*
 * Spawns a PlaySoundObject from a prefab at start, hands it the clip, the volume multiplier and a
 * lifetime equal to the clip length, then removes this component.
 */
using UnityEngine;

public class PlaySoundEffect : MonoBehaviour
{

	[SerializeField] PlaySoundObject soundObjectPrefab;
	[SerializeField] AudioClip sound;


    [SerializeField] float otherSoundMultiplier = 0.5f;
	float lifeTime = 2f;

	// Use this for initialization
	void Start()
	{
		PlaySoundObject objectToPlay = Instantiate(soundObjectPrefab);
		lifeTime = sound.length;
		objectToPlay.sound = sound;
		objectToPlay.otherSoundMultiplier = otherSoundMultiplier;
		objectToPlay.lifeTime = lifeTime;
		Destroy(this);
	}
}
