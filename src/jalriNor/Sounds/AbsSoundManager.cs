using System.Collections.Generic;
using UnityEngine;
using jalriNor.Unity;

namespace jalriNor.Sounds
{
	/// <summary>
	/// Plays named sounds from Resources/Sounds. Clips are loaded once and cached (WarmUp loads
	/// ahead of time). Each effect has its own AudioSource on this object; music plays looping on
	/// sources of its own, which StopAllMusic stops.
	/// </summary>
	public class AbsSoundManager<T> : SingletonScript<T> where T : MonoBehaviour
	{
		private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip> ();
		private Dictionary<string, AudioSource> effectSources = new Dictionary<string, AudioSource> ();
		private Dictionary<string, AudioSource> musicSources = new Dictionary<string, AudioSource> ();

		/// <summary>Nothing to prepare here; a sound manager warms up its clips.</summary>
		public virtual void Awake ()
		{
		}

		/// <summary>Loads the clip now, so that its first play does not wait for it.</summary>
		public void WarmUp (string name)
		{
			GetClip (name);
		}

		/// <summary>
		/// Plays the effect on its own source; with restart, a play of it still going is stopped
		/// first.
		/// </summary>
		public virtual void PlayEffect (string name, bool restart = false)
		{
			AudioSource source = GetSource (effectSources, name, false);
			if (restart) {
				source.Stop ();
			}
			source.Play ();
		}

		/// <summary>Plays the effect as if heard at position (a 2D game: heard as it is).</summary>
		public virtual void PlayEffect (string name, Vector3 position)
		{
			AudioSource source = GetSource (effectSources, name, false);
			source.Play ();
		}

		/// <summary>Plays the music track in a loop until StopAllMusic.</summary>
		public virtual void PlayMusic (string name)
		{
			GetSource (musicSources, name, true).Play ();
		}

		public void StopAllMusic ()
		{
			foreach (AudioSource source in musicSources.Values) {
				source.Stop ();
			}
		}

		private AudioSource GetSource (Dictionary<string, AudioSource> sources, string name, bool loop)
		{
			AudioSource source;
			if (!sources.TryGetValue (name, out source) || source == null) {
				source = gameObject.AddComponent<AudioSource> ();
				source.clip = GetClip (name);
				source.loop = loop;
				sources [name] = source;
			}
			return source;
		}

		private AudioClip GetClip (string name)
		{
			AudioClip clip;
			if (!clips.TryGetValue (name, out clip)) {
				clip = Resources.Load ("Sounds/" + name) as AudioClip;
				if (clip == null) {
					clip = new AudioClip ();
					clip.name = name;
				}
				clips [name] = clip;
			}
			return clip;
		}
	}
}
