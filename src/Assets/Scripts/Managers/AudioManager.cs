/*
 * Plays the soundtrack and sound effects on audio sources that all live on one object created on
 * first use. The first source on that object is the looping soundtrack. Further sources are effect
 * voices kept in a pool: an idle one is reused, and a new one is added when all are busy. Volume
 * fades run as coroutines on that object. The two saved flags gate every new sound and stop what
 * is playing when they are turned off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Managers
{
	/*!
	 * \brief Plays the soundtrack and the sound effects on audio sources of its own object, as the saved sound settings allow
	 */
	public class AudioManager : MonoBehaviour
	{
		protected static AudioManager _instance;
		protected static AudioSource _soundtrackSource;
		/// <summary>
		/// The soundtrack's running fade, kept so that a new fade or a new track can stop it first.
		/// </summary>
		protected static IEnumerator _soundtrackFade;
		protected static List<AudioSource> _sfxSources = new List<AudioSource>();
		/// <summary>
		/// Clip names whose pitch stays at 1, matched exactly.
		/// </summary>
		protected static string[] _audioStringsToIgnorePitch;

		public static bool IsSoundTrack
		{
			get { return ApplicationManager.SavedData.IsSoundtrackSavDat; }
			set
			{
				ApplicationManager.SavedData.IsSoundtrackSavDat = value;
				if (!value && _soundtrackSource) _soundtrackSource.Stop();
			}
		}

		public static bool IsSoundFX
		{
			get { return ApplicationManager.SavedData.IsSoundFXSavDat; }
			set
			{
				ApplicationManager.SavedData.IsSoundFXSavDat = value;
				if (!value) StopAllSFX();
			}
		}

		protected static AudioManager Instance
		{
			get
			{
				// The soundtrack source is created before any effect source, which keeps it first
				// on the object. The pool is emptied because its sources belonged to the object
				// that is gone.
				if (!_instance)
				{
					_instance = new GameObject("AudioManager").AddComponent<AudioManager>();
					_soundtrackSource = _instance.gameObject.AddComponent<AudioSource>();
					_soundtrackSource.loop = true;
					_sfxSources.Clear();
				}
				return _instance;
			}
		}

		public static AudioSource PlaySFX(AudioClip clip, bool loop, float volume, float pitch = 1f, float fadeInTime = 0f)
		{
			if (!IsSoundFX || clip == null || TestDefs.TESTING_TURN_OFF_SOUND)
			{
				return null;
			}

			AudioSource source = null;
			foreach (AudioSource sfx in _sfxSources)
			{
				// The truth test skips sources that were destroyed; the first idle source found is
				// reused.
				if (sfx && !sfx.isPlaying) { source = sfx; break; }
			}
			if (source == null)
			{
				source = Instance.gameObject.AddComponent<AudioSource>();
				_sfxSources.Add(source);
			}

			source.clip = clip;
			source.loop = loop;
			source.pitch = IsPitchIgnored(clip) ? 1f : pitch;
			// With a fade, the sound starts silent and Fade raises it. For example, a volume of
			// 0.8 over 2 s reaches 0.2 after 0.5 s.
			source.volume = fadeInTime > 0f ? 0f : volume;
			source.Play();
			if (fadeInTime > 0f)
			{
				Instance.StartCoroutine(Fade(source, volume, fadeInTime, false));
			}
			return source;
		}

		public static void StopSFX(AudioSource source, float fadeOutTime, bool release)
		{
			if (!source)
			{
				return;
			}

			if (fadeOutTime > 0f && source.isPlaying)
			{
				Instance.StartCoroutine(Fade(source, 0f, fadeOutTime, true));
			}
			else
			{
				source.Stop();
			}
		}

		public static void StopAllSFX()
		{
			foreach (AudioSource sfx in _sfxSources)
			{
				if (sfx) sfx.Stop();
			}
		}

		public static void PlaySoundtrack(AudioClip clip, float volume, float fadeInTime)
		{
			if (!IsSoundTrack || TestDefs.TESTING_TURN_OFF_SOUND)
			{
				return;
			}
			AudioSource source = Instance.GetComponent<AudioSource>(); // the first source is the soundtrack's
			if (_soundtrackFade != null) Instance.StopCoroutine(_soundtrackFade); // a fade still running would lower or stop this track
			// If the same clip is still playing, it is not restarted, only faded from its present
			// volume to the new one. With a fadeInTime of 0, the Fade loop is skipped and the
			// volume is set at once.
			if (source.isPlaying && source.clip == clip)
			{
				Instance.StartCoroutine(_soundtrackFade = Fade(source, volume, fadeInTime, false));
				return;
			}

			source.clip = clip;
			source.volume = fadeInTime > 0f ? 0f : volume;
			source.Play();
			if (fadeInTime > 0f)
			{
				Instance.StartCoroutine(_soundtrackFade = Fade(source, volume, fadeInTime, false));
			}
		}

		public static void StopSoundtrack(float fadeOutTime)
		{
			if (!_soundtrackSource || !_soundtrackSource.isPlaying)
			{
				return;
			}

			if (fadeOutTime > 0f)
			{
				// Stopping a running fade-in keeps it from raising the volume against this
				// fade-out.
				if (_soundtrackFade != null) Instance.StopCoroutine(_soundtrackFade);
				Instance.StartCoroutine(_soundtrackFade = Fade(_soundtrackSource, 0f, fadeOutTime, true));
			}
			else
			{
				_soundtrackSource.Stop();
			}
		}

		public static void SetAudioStringsToIgnorePitch(string[] clipNames)
		{
			_audioStringsToIgnorePitch = clipNames;
		}

		public static void PitchAllAudio(float pitch)
		{
			foreach (AudioSource sfx in _sfxSources)
			{
				// Only playing effect voices change. The soundtrack and idle voices are left
				// alone, and PlaySFX sets the pitch again whenever a voice is reused.
				if (sfx && sfx.isPlaying && !IsPitchIgnored(sfx.clip)) sfx.pitch = pitch;
			}
		}

		protected static bool IsPitchIgnored(AudioClip clip)
		{
			if (_audioStringsToIgnorePitch == null || clip == null) return false;
			return System.Array.IndexOf(_audioStringsToIgnorePitch, clip.name) >= 0;
		}

		protected static IEnumerator Fade(AudioSource source, float toVolume, float time, bool stopAtEnd)
		{
			float fromVolume = source.volume;
			// Real time is used, not scaled game time, so fades still run while Time.timeScale is
			// 0.
			float startTime = Time.realtimeSinceStartup;
			while (source && Time.realtimeSinceStartup - startTime < time)
			{
				source.volume = Mathf.Lerp(fromVolume, toVolume, (Time.realtimeSinceStartup - startTime) / time);
				yield return null;
			}
			// The loop also ends if the source is destroyed, and then nothing more is touched.
			if (!source) yield break;
			source.volume = toVolume;
			if (stopAtEnd) source.Stop();
		}
	}
}
