// A plain stand-in for the Unity engine, written from the calls that src/ and its SoundManager make:
// AudioSource and AudioClip. Nothing is heard; starting a clip writes `sound <clip name>` to the event log.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		/// A silent clip of lengthSamples samples at frequency samples a second.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip(name, (float)lengthSamples / frequency);
		}

		AudioClip(string name, float length) { this.name = name; this.length = length; }

		public float length { get; private set; }
	}

	/// Plays by the clock: a clip counts as playing until its length has passed (at once for length 0)
	/// unless it loops; Pause holds the position.
	public sealed class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Volume = 1f, m_PanStereo;
		[SerializeField] bool m_Loop;
		bool m_Playing, m_Paused;
		float m_StartTime, m_PausedAt;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public float panStereo { get { return m_PanStereo; } set { m_PanStereo = Mathf.Clamp(value, -1f, 1f); } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }

		float Length { get { return m_Clip ? m_Clip.length : 0f; } }

		float Elapsed { get { return m_Paused ? m_PausedAt : Time.time - m_StartTime; } }

		public bool isPlaying
		{
			get
			{
				if( !m_Playing || m_Paused || !m_Clip ) { return false; }
				if( m_Loop ) { return true; }
				return Elapsed < Length;
			}
		}

		/// Starts the clip from the beginning (an inactive or disabled source does not play).
		public void Play()
		{
			if( !m_Clip || !isActiveAndEnabled ) { return; }
			m_Playing = true;
			m_Paused = false;
			m_StartTime = Time.time;
			EngineHost.Log("sound " + m_Clip.name);
		}

		public void Stop() { m_Playing = false; m_Paused = false; }

		public void Pause()
		{
			if( !m_Playing || m_Paused ) { return; }
			m_PausedAt = Elapsed;
			m_Paused = true;
		}

		public void UnPause()
		{
			if( !m_Paused ) { return; }
			m_Paused = false;
			m_StartTime = Time.time - m_PausedAt;
		}
	}
}
