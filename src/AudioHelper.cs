using UnityEngine;
using System.Collections;

/// <summary>
/// This sets up and fades the game's audio sources.
/// </summary>
public static class AudioHelper {
	
	public const float FadeTimeInSeconds = 1.0f;
	
	/// <summary>
	/// Adds a source for the clip to the object. type and tag name the source's group; nothing reads them yet.
	/// </summary>
	public static AudioSource AddSourceWith(AudioClip clip, bool loop, bool playOnAwake, float volume, AudioType type, string tag, GameObject obj) {
		AudioSource source = (AudioSource)obj.AddComponent(typeof(AudioSource));
		source.clip = clip;
		source.loop = loop;
		source.playOnAwake = playOnAwake;
		source.volume = volume;
		return source;
	}
	
	/// <summary>
	/// The volume goes down to 0 over FadeTimeInSeconds, then the source is stopped.
	/// </summary>
	public static IEnumerator FadeOut(AudioSource source) {
		float from = source.volume;
		float start = Time.time;
		while (source.volume > 0f) {
			source.volume = from * (1f - Mathf.Clamp01((Time.time - start) / FadeTimeInSeconds));
			yield return null;
		}
		source.Stop();
	}
}
