/*
 * Plays the sound and particle effects for fighting: ordinary hits, super hits, stuns and
 * consumable use. Other code reaches one scene-wide component through Instance, which Awake sets
 * or which is found by a scene search on first access. Each effect spawns a temporary audio
 * object, a particle instance at the given point, or both, and schedules each one's destruction.
 * Callers keep no references, except to the stun effect, which is returned.
 */
using UnityEngine;

public class FightingFX : MonoBehaviour
{
    [SerializeField]
    private AudioClip[] _hitSounds;
    [SerializeField]
    private AudioClip _superHitSound;
    [SerializeField]
    private AudioClip _useConsumablesSound;
    [SerializeField]
    private ParticleSystem _hitParticles;
    [SerializeField]
    private ParticleSystem _superParticles;
    [SerializeField]
    private ParticleSystem _stunParticles;
    [SerializeField]
    private ParticleSystem _useHealthConsumablesParticles;
    [SerializeField]
    private ParticleSystem _useEnergyConsumablesParticles;
    private static FightingFX _instance;

    /// <summary>
    /// Returns the component recorded in Awake; if none is recorded yet, it searches the scene, and
    /// the result is null when no such component exists.
    /// </summary>
    public static FightingFX Instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<FightingFX>();
            return _instance;
        }
    }

	void Awake()
	{
		// Replaces any earlier instance, so the component that woke last wins.
		_instance = this;
	}

	void Start()
    {
        
    }

    public void CreateHitFX(Vector3 position)
    {
        AudioSource hitAudio = new GameObject("HitAudio").AddComponent<AudioSource>();
        // With int bounds, Random.Range leaves out the maximum, so it picks an index from 0 to
        // Length-1.
        hitAudio.clip = _hitSounds[Random.Range(0, _hitSounds.Length)];
        hitAudio.spatialBlend = 0.5f;
        hitAudio.minDistance = 10f;
        hitAudio.maxDistance = 30f;
        // A random pitch between 0.7 and 1.3 makes repeated hits sound different.
        hitAudio.pitch = Random.Range(0.7f, 1.3f);
        hitAudio.volume = MSound.volume;
        hitAudio.Play();
        // The audio object is removed after 3 seconds, whatever the clip's length.
        Destroy(hitAudio.gameObject, 3);
        ParticleSystem hitFX = Instantiate(_hitParticles, position, Quaternion.identity);
        // The particle object lives for the particle system's main duration.
        Destroy(hitFX.gameObject, hitFX.main.duration);
    }

    /// <summary>
    /// Works like CreateHitFX, but with the single super clip and the super particles.
    /// </summary>
    public void CreateSuperFX(Vector3 position)
    {
        AudioSource hitAudio = new GameObject("SuperHitAudio").AddComponent<AudioSource>();
        hitAudio.clip = _superHitSound;
        hitAudio.spatialBlend = 0.5f;
        hitAudio.minDistance = 10f;
        hitAudio.maxDistance = 30f;
        hitAudio.pitch = Random.Range(0.7f, 1.3f);
        hitAudio.volume = MSound.volume;
        hitAudio.Play();
        Destroy(hitAudio.gameObject, 3);
        ParticleSystem superFX = Instantiate(_superParticles, position, Quaternion.identity);
        Destroy(superFX.gameObject, superFX.main.duration);
    }

    public ParticleSystem CreateStunFX(Vector3 position, float lifeTime)
    {
        // Keeps the prefab's own rotation instead of identity, and the caller sets the lifetime;
        // the instance is returned to the caller.
        ParticleSystem stunFX = Instantiate(_stunParticles, position, _stunParticles.gameObject.transform.rotation);
        Destroy(stunFX.gameObject, lifeTime);
        return stunFX;
    }
    
    public void CreateUseConsumablesEffect(Vector3 position, ItemInventory.TypeAction consumableType)
    {
        // Energy particles are the default for any type not handled in the switch.
        ParticleSystem effectParticles = _useEnergyConsumablesParticles;

        switch (consumableType)
        {
            case ItemInventory.TypeAction.Health:
            case ItemInventory.TypeAction.BigHealth:
                effectParticles = _useHealthConsumablesParticles;
                break;
            case ItemInventory.TypeAction.Energy:
            case ItemInventory.TypeAction.BigEnergy:
                effectParticles = _useEnergyConsumablesParticles;
                break;
        }

        AudioSource useAudio = new GameObject("UseConsumablesAudio").AddComponent<AudioSource>();
        useAudio.clip = _useConsumablesSound;
        useAudio.spatialBlend = 0.5f;
        useAudio.minDistance = 10f;
        useAudio.maxDistance = 30f;
        useAudio.volume = MSound.volume;
        useAudio.Play();
        Destroy(useAudio.gameObject, 3);

        // A missing particle reference skips only the visual, because the sound has already
        // started.
        if (effectParticles != null)
        {
            ParticleSystem useEffect = Instantiate(effectParticles, position, Quaternion.identity);
            Destroy(useEffect.gameObject, useEffect.main.duration);
        }
    }
}
