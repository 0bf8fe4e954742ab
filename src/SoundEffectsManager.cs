/*
 * Plays the game's sound effects and music through one manager in the scene. Clip extension
 * methods send one-shots to a shared effects source and looping clips to a cached source per clip.
 * Music alternates between two looping sources: each new clip goes to the idle source and the two
 * crossfade. A real-time polling coroutine turns the enabled flags and volume fields into mixer
 * decibel values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public static class AudioClipExtensions
{
	/// <summary>
	/// Looping clips get their own source so each can be stopped alone; one-shots overlap on the
	/// shared source.
	/// </summary>
	public static void PlaySoundEffect(this AudioClip clip, bool looping = false)
	{
		if (looping)
		{
			Singleton<SoundEffectsManager>.Instance.PlayLoopingAudioClip(clip);
		}
		else
		{
			Singleton<SoundEffectsManager>.Instance.SoundEffectAudioSource().PlayOneShot(clip);
		}
	}

	public static void StopLoopingSoundEffect(this AudioClip clip)
	{
		Singleton<SoundEffectsManager>.Instance.StopLoopingAudioClip(clip);
	}
}

[System.Serializable]
public class AudioClipStore
{
	[Space(order = 0)]
	[Header("Effects", order = 1)]

	public AudioClip pickUpCoin;
	public AudioClip sawLoop;
	public AudioClip explosionDeath;
	public AudioClip normalDeath;
	public AudioClip sawNoBlood;
	public AudioClip sawExit;
	public AudioClip sawExhausted;
	public AudioClip sawStart;
	public AudioClip sawRecoveryLoop;
	public AudioClip superSawActivate;
	public AudioClip superSawDeactivate;
	public AudioClip speedBoost;
	public AudioClip superSawLoop;
	public AudioClip machineGunFire;
	public AudioClip goldRushActivate;
	public AudioClip goldRushDeactivate;
	public AudioClip menuButtonPress;
	public AudioClip featureUnlocked;
	public AudioClip bubbleShieldPopped;
	public AudioClip openToolbox;
	public AudioClip endGameCountup;
	public AudioClip missionAccomplished;
	public AudioClip nutPickup;
	public AudioClip checkpointCrossed;
	public List<AudioClip> splatSounds;

	[Space(order = 0)]
	[Header("Music", order = 1)]
	public AudioClip gameMusic;
	public AudioClip gameMusic2;
	public AudioClip gameMusic3;
	public AudioClip menuMusic;
}

public class SoundEffectsManager : Singleton<SoundEffectsManager>
{
	public delegate void AudioCallback();

	[Space(order = 0)]
	[Header("Mixers", order = 1)]
	public AudioMixer audioMixer;
	public AudioMixerGroup musicMixerGroup;
	public AudioMixerGroup sfxMixerGroup;

	public AudioClipStore audioClips;

	public bool soundEnabled;
	public bool musicEnabled;
	public bool sfxEnabled;

	/// <summary>
	/// Crossfade length in seconds. musicVolume is the level that music fades in to, and both
	/// volume fields also go to the mixer as normalized 0..1 values.
	/// </summary>
	public float musicFadeDuration;
	public float musicVolume;
	public float sfxVolume;

	/// <summary>
	/// Created in Awake. The two music sources swap roles on every PlayMusicClip call.
	/// </summary>
	AudioSource soundEffectsAudioSource;
	AudioSource previousMusicAudioSource;
	AudioSource currentMusicAudioSource;
	// The fade running on each music source; a new fade on a source stops the one before it.
	Dictionary<AudioSource, Coroutine> musicFades = new Dictionary<AudioSource, Coroutine>();

	private AudioClip currentGameplayMusic;

	//audio mixer values
	private float maxVolume;
	/// <summary>
	/// Silence level in decibels: normalized 0 maps here and normalized 1 maps to maxVolume.
	/// </summary>
	private float mutedVolume = -80f;
	/// <summary>
	/// Last decibel values written to the mixer, kept so unchanged values are not written again.
	/// </summary>
	private float musicMixerVolume;
	private float sfxMixerVolume;
	private float masterMixerVolume;

	/// <summary>
	/// One looping source per clip, created on first use and kept afterwards.
	/// </summary>
	private Dictionary<AudioClip, AudioSource> loopingEffectAudioSource = new Dictionary<AudioClip, AudioSource>();

	private AudioSource audioSourceForClip(AudioClip clip)
	{
		AudioSource source = null;
		// Any call for a clip, a stop included, creates and caches its source if it has none yet.
		if (loopingEffectAudioSource.ContainsKey(clip))
		{
			source = loopingEffectAudioSource[clip];
		}
		else
		{
			source = NewAudioSource();
			source.loop = true;
			source.clip = clip;
			source.outputAudioMixerGroup = sfxMixerGroup;
			loopingEffectAudioSource[clip] = source;
		}

		return source;
	}

	public void PlayLoopingAudioClipAfter(AudioClip looping, AudioClip oneShot)
	{
		//play one shot audio clip
		oneShot.PlaySoundEffect();
		// Delaying the loop by the intro's length makes it start as the one-shot ends. For
		// example, a 1.5 s start clip makes the loop begin 1.5 s later.
		PlayLoopingAudioClipDelayed(looping, oneShot.length);
	}
	public void PlayLoopingAudioClipDelayed(AudioClip clip, float delay)
	{
		AudioSource source = audioSourceForClip(clip);
		source.PlayDelayed(delay);
	}
	public void PlayLoopingAudioClip(AudioClip clip)
	{
		AudioSource source = audioSourceForClip(clip);
		source.Play();
	}
	public void StopLoopingAudioClip(AudioClip clip)
	{
		AudioSource source = audioSourceForClip(clip);
		source.Stop();
	}

	#region Unity LifeCycle Methods
	void Awake()
	{
		soundEffectsAudioSource = NewAudioSource();
		soundEffectsAudioSource.outputAudioMixerGroup = sfxMixerGroup;

		// Both music sources loop on the music mixer group, so whichever is current keeps
		// repeating its clip.
		currentMusicAudioSource = NewAudioSource();
		currentMusicAudioSource.loop = true;
		currentMusicAudioSource.outputAudioMixerGroup = musicMixerGroup;

		previousMusicAudioSource = NewAudioSource();
		previousMusicAudioSource.loop = true;
		previousMusicAudioSource.outputAudioMixerGroup = musicMixerGroup;

	}

	void Start()
	{
		soundEnabled = PersistenceController.SoundEnabled();
		musicEnabled = PersistenceController.MusicEnabled();
		// The flags are read from persistence first, so the polling coroutine applies the stored
		// settings on its first pass.
		StartCoroutine(UpdateVolumeValues());
	}

	public void ShuffleGameMusic()
	{
		List<AudioClip> gameSongs = new List<AudioClip>() {
			audioClips.gameMusic,audioClips.gameMusic2,audioClips.gameMusic3
		};

		var randomSong = gameSongs.PickRandom<AudioClip>();
		// Only stores the choice; PlayGameMusic plays it. Until this runs, currentGameplayMusic is
		// null.
		currentGameplayMusic = randomSong;

	}

	private float normalizedToDb(float normalized)
	{
		// maxVolume is not assigned in this class, so it stays 0. For example, 0.5 gives Lerp(-80,
		// 0, 0.5) = -40 dB.
		return Mathf.Lerp(mutedVolume, maxVolume, normalized);
	}

	void SetVolume(string volumeKey, float volume)
	{
		audioMixer.SetFloat(volumeKey, volume);
	}

	void SetMuted(string volumeKey)
	{
		audioMixer.SetFloat(volumeKey, mutedVolume);
	}

	void Unmute(string volumeKey)
	{
		audioMixer.SetFloat(volumeKey, 0);
	}

	void SetMasterVolume(float volume)
	{
		var dbVal = normalizedToDb(volume);

		// Writes to the mixer only when the decibel value differs from the cached one, so the
		// half-second poll does nothing while the settings are steady.
		if (dbVal != masterMixerVolume)
		{
			SetVolume("MasterVolume", dbVal);
			masterMixerVolume = dbVal;
		}
	}
	void SetMusicVolume(float volume)
	{
		var dbVal = normalizedToDb(volume);
		if (dbVal != musicMixerVolume)
		{
			SetVolume("MusicVolume", dbVal);
			musicMixerVolume = dbVal;
		}
	}

	void SetSFXVolume(float volume)
	{
		var dbVal = normalizedToDb(volume);
		if (dbVal != sfxMixerVolume)
		{
			SetVolume("SFXVolume", dbVal);

			sfxMixerVolume = dbVal;
		}
	}

	IEnumerator UpdateVolumeValues()
	{
		while (true)
		{
			// The master mute overrides the music and effects settings, which are left as they are
			// while sound is off.
			if (!soundEnabled)
			{
				SetMasterVolume(0);
			}
			else
			{
				SetMasterVolume(1);

				if (!musicEnabled)
				{
					SetMusicVolume(0);
				}
				else
				{
					SetMusicVolume(musicVolume);
				}

				if (!sfxEnabled)
				{
					SetSFXVolume(0);
				}
				else
				{
					SetSFXVolume(sfxVolume);
				}
			}
			// The realtime wait keeps volume changes applying while the time scale is zero.
			yield return new WaitForSecondsRealtime(0.5f);
		}
	}

	public AudioSource SoundEffectAudioSource()
	{
		return soundEffectsAudioSource;
	}

	#endregion

	AudioSource NewAudioSource()
	{
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.spatialBlend = 0.0f;	// 2D Audio Source
		return source;
	}

	void UpdateGameMusic()
	{
	}

	public void PlayMusicClip(AudioClip clip, bool fade)
	{
		// Swapping first makes the source that was playing the one to fade out, and the idle
		// source takes the new clip.
		var temp = previousMusicAudioSource;
		previousMusicAudioSource = currentMusicAudioSource;
		currentMusicAudioSource = temp;
		currentMusicAudioSource.clip = clip;

		// Without fade the duration is 0, which makes Fade set the end volume at once.
		var duration = fade ? musicFadeDuration : 0.0f;
		CrossFade(previousMusicAudioSource, currentMusicAudioSource, duration);
	}
	public void PlayGameMusic(bool fade)
	{

		PlayMusicClip(currentGameplayMusic, fade);
	}
	public void PlayMenuMusic(bool fade)
	{
		PlayMusicClip(audioClips.menuMusic, fade);
	}
	public void CrossFade(AudioSource fadingOutAudioSource, AudioSource fadingInAudioSource, float duration)
	{
		FadeOut(fadingOutAudioSource, duration);
		FadeIn(fadingInAudioSource, duration);

	}

	public void FadeIn(AudioSource audioSource, float duration)
	{
		// Volume is forced to 0 after Play, so the clip starts silent and rises to musicVolume.
		audioSource.Play();
		audioSource.volume = 0.0f;
		StartMusicFade(audioSource, Fade(audioSource, musicVolume, duration));
	}

	public void FadeOut(AudioSource audioSource, float duration)
	{
		// Stop runs only when this fade completes. A later fade started on the same source cancels
		// this one first.
		StartMusicFade(audioSource, Fade(audioSource, 0.0f, duration, () => {
			audioSource.Stop();
		}));
	}

	void StartMusicFade(AudioSource audioSource, IEnumerator fade)
	{
		Coroutine running;
		// Stopping the running fade keeps two fades from writing this source's volume at once, as
		// when music changes again in the middle of a crossfade.
		if (musicFades.TryGetValue(audioSource, out running) && running != null)
		{
			StopCoroutine(running);
		}
		musicFades[audioSource] = StartCoroutine(fade);
	}

	public IEnumerator Fade(AudioSource source, float endVolume, float duration, AudioCallback onComplete = null)
	{
		//needs Unscaled Time
		float startVolume = source.volume;
		float startTime = Time.realtimeSinceStartup;
		// A zero duration sets t to 1, so the loop, which divides by duration, never runs.
		float t = duration == 0 ? 1:0;

		while (t < 1.0f)
		{
			// Example: a 2 s fade from 1 to 0, at 0.5 s of real time, gives t = 0.25 and volume
			// 0.75. Mathf.Lerp clamps any t above 1.
			t = (Time.realtimeSinceStartup - startTime) / duration;
			source.volume = Mathf.Lerp(startVolume, endVolume, t);
			yield return null;
		}
		// Setting the exact end value covers the last frame's overshoot before the callback runs.
		source.volume = endVolume;
		if (onComplete != null)
		{
			onComplete();
		}
	}

	public void PlayEndGameVictory()
	{
		audioClips.endGameCountup.PlaySoundEffect();
	}

	public void PlayRandomSplat()
	{
		audioClips.splatSounds.PickRandom().PlaySoundEffect();
	}

	public void PlayStartSaw()
	{
		PlayLoopingAudioClipAfter(audioClips.sawLoop, audioClips.sawStart);
	}

	public void PlayStopSaw()
	{
		StopLoopingAudioClip(audioClips.sawLoop);
		audioClips.sawExit.PlaySoundEffect();
	}

	public void PlaySawExhausted()
	{
		StopLoopingAudioClip(audioClips.sawLoop);
		audioClips.sawExhausted.PlaySoundEffect();
	}

	public void PlayStartSuperSaw()
	{
		PlayLoopingAudioClipAfter(audioClips.superSawLoop, audioClips.superSawActivate);
	}
	public void StopSuperSaw()
	{
		StopLoopingAudioClip(audioClips.superSawLoop);
		audioClips.superSawDeactivate.PlaySoundEffect();
	}
	public void PlayMachineGun()
	{
		PlayLoopingAudioClip(audioClips.machineGunFire);
	}
	public void StopMachineGun()
	{
		StopLoopingAudioClip(audioClips.machineGunFire);
	}

	public void StopLoopingSawSounds()
	{
		// Each stop goes through audioSourceForClip, so a loop that never played still gets a
		// source created.
		var loopingClips = new List<AudioClip>() {
			audioClips.sawRecoveryLoop, 
			audioClips.sawLoop,
			audioClips.superSawLoop
		};
		foreach (var clip in loopingClips)
		{
			StopLoopingAudioClip(clip);
		}
	}

	#region Delayed Sound Callback
	public void PlaySoundWithCallback(AudioSource source, AudioClip clip, AudioCallback callback, float delay = 0)
	{
		// DelayedCallback plays the clip once the delay is over.
		StartCoroutine(DelayedCallback(source, clip, callback, delay));
	}

	IEnumerator DelayedCallback(AudioSource source, AudioClip clip, AudioCallback callback, float delay = 0)
	{
		// WaitForSeconds follows the scaled clock, so a time scale of zero holds both the delay
		// and the callback wait after the clip.
		yield return new WaitForSeconds(delay);
		source.PlayOneShot(clip);
		yield return new WaitForSeconds(clip.length);
		callback();
	}
	#endregion
}
