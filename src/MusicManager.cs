using UnityEngine;
using System.Collections;

public partial class MusicManager : MonoBehaviour {
	private const string objTag = "Music";
	public AudioClip introClip;
    public AudioClip musicLoop;

    public float musicVolume = 0.5f;
	
    private AudioSource introPlayer;
    private AudioSource loopPlayer;


	// Use this for initialization
	void Start () {
        // Both sources sit on this object and are not started on creation.
        introPlayer = AudioHelper.AddSourceWith(introClip, false, false, musicVolume, AudioType.Music, objTag, this.gameObject);
        loopPlayer  = AudioHelper.AddSourceWith(musicLoop, false, false, musicVolume, AudioType.Music, objTag, this.gameObject);
	}
	
    public void Play() {
			StartCoroutine(PlayClips(introPlayer, loopPlayer));
    }
	
    public void Stop() {
        // Fade out and stop
		if (introPlayer == loopPlayer) {
       	 	StartCoroutine(AudioHelper.FadeOut(introPlayer));
		} else {
        	StartCoroutine(AudioHelper.FadeOut(introPlayer));
        	StartCoroutine(AudioHelper.FadeOut(loopPlayer));
		}
    }
	
	// Both play at musicVolume again after a Stop. The loop starts once the intro has ended, unless Stop faded the
	// intro out.
	IEnumerator PlayClips(AudioSource intro, AudioSource loop) {
		intro.volume = musicVolume;
		loop.volume = musicVolume;
		intro.Play();
		while (intro.isPlaying)
			yield return null;
		if (intro.volume > 0) {
			loop.loop = true;
			loop.Play();
		}
	}
}
