// Stand-in for Unity's AudioClip and AudioSource: nothing is heard; a source plays its clip for the
// clip's length in time, as audio does, unscaled.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		private float seconds;

		/// <summary>The clip's length in seconds.</summary>
		public float length
		{
			get { return seconds; }
		}

		/// <summary>Makes a clip of lengthSamples samples at frequency samples a second.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, seconds = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		[SerializeField]
		private AudioClip m_audioClip;

		[SerializeField]
		private float m_Volume = 1f;

		[SerializeField]
		private float m_Pitch = 1f;

		[SerializeField]
		private float m_SpatialBlend;

		[SerializeField]
		private float m_MinDistance = 1f;

		[SerializeField]
		private float m_MaxDistance = 500f;

		[SerializeField]
		private bool m_PlayOnAwake = true;

		[SerializeField]
		private bool m_Loop;

		private float playedAt = float.NegativeInfinity;

		private readonly System.Collections.Generic.List<(AudioClip clip, float volumeScale, float at)> oneShots = new System.Collections.Generic.List<(AudioClip, float, float)>();

		public AudioClip clip
		{
			get { return m_audioClip; }
			set { m_audioClip = value; }
		}

		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = System.Math.Clamp(value, 0f, 1f); }
		}

		public float pitch
		{
			get { return m_Pitch; }
			set { m_Pitch = value; }
		}

		public float spatialBlend
		{
			get { return m_SpatialBlend; }
			set { m_SpatialBlend = System.Math.Clamp(value, 0f, 1f); }
		}

		public float minDistance
		{
			get { return m_MinDistance; }
			set { m_MinDistance = value; }
		}

		public float maxDistance
		{
			get { return m_MaxDistance; }
			set { m_MaxDistance = value; }
		}

		/// <summary>Plays the clip as soon as the source is enabled.</summary>
		public bool playOnAwake
		{
			get { return m_PlayOnAwake; }
			set { m_PlayOnAwake = value; }
		}

		/// <summary>Plays the clip over and over.</summary>
		public bool loop
		{
			get { return m_Loop; }
			set { m_Loop = value; }
		}

		/// <summary>Playing since Play, for the clip's length at the source's pitch (for ever when it loops), while the source is enabled.</summary>
		public bool isPlaying
		{
			get { return isActiveAndEnabled && clip != null && playedAt > float.NegativeInfinity && (loop || (Time.unscaledTime - playedAt) * pitch < clip.length); }
		}

		/// <summary>
		/// Stand-in only, for the host's show: the one-shots still sounding, each with its volume scale.
		/// </summary>
		public System.Collections.Generic.List<(AudioClip clip, float volumeScale)> OneShotsPlaying()
		{
			oneShots.RemoveAll(s => !isActiveAndEnabled || (Time.unscaledTime - s.at) * pitch >= s.clip.length);
			return oneShots.ConvertAll(s => (s.clip, s.volumeScale));
		}

		/// <summary>Plays the clip once, over whatever the source plays, at volumeScale times the source's volume.</summary>
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (isActiveAndEnabled)
			{
				oneShots.Add((clip, volumeScale, Time.unscaledTime));
			}
		}

		private void OnEnable()
		{
			if (playOnAwake)
			{
				Play();
			}
		}

		/// <summary>Plays the clip from its start; a disabled source doesn't play.</summary>
		public void Play()
		{
			if (isActiveAndEnabled)
			{
				playedAt = Time.unscaledTime;
			}
		}
	}
}
