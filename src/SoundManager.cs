using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's sound player, called statically from every scene. It plays through AudioSources on
/// the "SoundManager" GameObject (made on first use, kept across scenes), whose Update drives the
/// fades.
/// Ids are 16-bit cue numbers: below 0x1000 is music (BGM: loops, one at a time, a new one
/// replaces the playing one), everything else is an effect (SE: one-shot, overlapping).
/// Each bank is a set of silent clips made on demand with AudioClip.Create and named by the id:
/// "16389" in bank 0 (new sounds), "old/16389" in bank 1 (old sounds).
/// </summary>
public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
	public enum ESE
	{
		Cursor = 0x4004,
		Enter = 0x4005,
		Cancel = 0x4050,
	}

#pragma warning disable CS8981	// the callers name it so
	public enum e
	{
		CURSOR_OK = 0x4005,
	}
#pragma warning restore CS8981

	const int BGMIdEnd = 0x1000;
	const float SELength = 0.5f;		// seconds an effect clip lasts
	const float BGMLength = 120.0f;		// seconds a music clip lasts (it loops)
	const int ClipFrequency = 44100;	// samples a second of the clips

	class Channel
	{
		public AudioSource m_Source;
		public SoundCategory m_Category;
		public SoundVolume m_Volume = new SoundVolume();	// the volume it was started with
		public SoundPan m_Pan = new SoundPan();
		public SoundVolume m_Fade = new SoundVolume();		// 1 while it plays, down to 0 when it stops
		public bool m_Stopping;
		public bool m_Paused;
		public bool isBusy { get { return m_Paused || m_Source.isPlaying; } }
		public bool In(uint mask) { return (mask & (1u << (int)m_Category)) != 0; }
	}

	bool m_Loading;
	bool m_Initialized;
	int m_BankNo;
	Dictionary<int, AudioClip> m_Clips = new Dictionary<int, AudioClip>();
	SoundVolume[] m_CategoryVolume = new SoundVolume[] { new SoundVolume(), new SoundVolume() };
	List<Channel> m_Channels = new List<Channel>();

	//---------------------------------------------------------
	// Static API
	//---------------------------------------------------------
	/// <summary>
	/// (Re)loads the banks: stops every sound and drops the clips; ready on the next frame.
	/// </summary>
	public static void Initialize()
	{
		SoundManager sm = instance;
		StopAll(0f);
		sm.m_Clips.Clear();
		sm.m_Initialized = false;
		sm.m_Loading = true;
	}

	public static bool IsInitialized()
	{
		return instance.m_Initialized;
	}

	/// <summary>
	/// 0 = new sounds, 1 = old sounds; applies to the sounds started after it.
	/// </summary>
	public static void SetSoundBankNo(int no)
	{
		instance.m_BankNo = no;
	}

	/// <summary>
	/// Category gain 0..1, multiplied with each sound's own volume, playing ones included.
	/// </summary>
	public static void SetCategoryVolume(SoundCategory category, float volume)
	{
		SoundManager sm = instance;
		sm.m_CategoryVolume[(int)category].Set(volume, 0f);
		foreach (Channel ch in sm.m_Channels) {
			if (ch.isBusy) sm.Apply(ch);
		}
	}

	public static void StartSound(ESE id)
	{
		StartSound((int)id);
	}

	public static void StartSound(e id)
	{
		StartSound((int)id);
	}

	public static void StartSound(int id)
	{
		StartSound(id, 0f, 1f);
	}

	/// <summary>
	/// Plays id with pan -1..1 and volume 0..1.
	/// </summary>
	public static void StartSound(int id, float pan, float volume)
	{
		SoundManager sm = instance;
		SoundCategory category = id < BGMIdEnd ? SoundCategory.BGM : SoundCategory.SE;
		if (category == SoundCategory.BGM) {
			StopCategories(1u << (int)SoundCategory.BGM, 0f);
		}
		Channel ch = sm.m_Channels.Find(x => !x.isBusy);
		if (ch == null) {
			ch = new Channel();
			ch.m_Source = sm.gameObject.AddComponent<AudioSource>();
			sm.m_Channels.Add(ch);
		}
		ch.m_Category = category;
		ch.m_Volume.Set(volume, 0f);
		ch.m_Pan.Set(pan, 0f);
		ch.m_Fade.Set(1f, 0f);
		ch.m_Stopping = false;
		ch.m_Source.clip = sm.GetClip(id, category);
		ch.m_Source.loop = category == SoundCategory.BGM;
		sm.Apply(ch);
		ch.m_Source.Play();
	}

	/// <summary>
	/// Fades every sound of the category out over seconds, then stops it (0 = at once).
	/// </summary>
	public static void StopByCategory(SoundCategory category, float seconds)
	{
		StopCategories(1u << (int)category, seconds);
	}

	public static void StopAll(float seconds)
	{
		StopCategories(uint.MaxValue, seconds);
	}

	/// <summary>
	/// Pauses or resumes the sounds of the categories in mask (bit 1 &lt;&lt; SoundCategory).
	/// Sounds started while paused play as usual.
	/// </summary>
	public static void PauseAll(bool pause, uint mask)
	{
		foreach (Channel ch in instance.m_Channels) {
			if (!ch.In(mask)) continue;
			if (pause && !ch.m_Paused && ch.m_Source.isPlaying) {
				ch.m_Source.Pause();
				ch.m_Paused = true;
			} else if (!pause && ch.m_Paused) {
				ch.m_Source.UnPause();
				ch.m_Paused = false;
			}
		}
	}

	//---------------------------------------------------------
	// The sound object
	//---------------------------------------------------------
	void Awake()
	{
		DontDestroyOnLoad(this);
		foreach (SoundVolume v in m_CategoryVolume) v.Set(1f, 0f);
	}

	void Update()
	{
		if (m_Loading) {
			m_Loading = false;
			m_Initialized = true;
		}
		foreach (Channel ch in m_Channels) {
			if (!ch.m_Stopping) continue;
			ch.m_Fade.Update(Time.deltaTime);
			if (ch.m_Fade.isFading) {
				Apply(ch);
			} else {
				Stop(ch);
			}
		}
	}

	static void StopCategories(uint mask, float seconds)
	{
		foreach (Channel ch in instance.m_Channels) {
			if (!ch.isBusy || !ch.In(mask)) continue;
			if (seconds <= 0f) {
				Stop(ch);
			} else {
				ch.m_Stopping = true;
				ch.m_Fade.Set(0f, seconds);
			}
		}
	}

	static void Stop(Channel ch)
	{
		ch.m_Source.Stop();
		ch.m_Paused = false;
		ch.m_Stopping = false;
	}

	void Apply(Channel ch)
	{
		ch.m_Source.volume = m_CategoryVolume[(int)ch.m_Category].value * ch.m_Volume.value * ch.m_Fade.value;
		ch.m_Source.panStereo = ch.m_Pan.value;
	}

	AudioClip GetClip(int id, SoundCategory category)
	{
		int key = (m_BankNo << 16) | (id & 0xFFFF);
		AudioClip clip;
		if (!m_Clips.TryGetValue(key, out clip)) {
			string name = m_BankNo == 0 ? id.ToString() : "old/" + id;
			float seconds = category == SoundCategory.BGM ? BGMLength : SELength;
			clip = AudioClip.Create(name, (int)(seconds * ClipFrequency), 1, ClipFrequency, false);
			m_Clips.Add(key, clip);
		}
		return clip;
	}
}
