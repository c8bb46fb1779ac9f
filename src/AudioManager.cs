/*
 * Static audio helper built around one hidden instance. The static constructor finds or creates a
 * GameObject named AudioManager and gives it at least maxSources AudioSource components, and the
 * static methods act on those sources by index. After Destroy the instance is gone and every
 * method returns at once.
 */
using UnityEngine;
public class AudioManager {
	private const string objTag = "Audio";
	private const int maxSources = 3; //maximum number of sources
	private GameObject go;
	private AudioSource[] sources;
	public float musicVolume = .5f;
	public float voiceVolume = .5f;
	public float fxVolume = .5f;
	
	public enum e_sndtype{
		phonecall,		//0
		answercall1,		//1
		customerCall,	//2
		confirmpickup,	//3
		LandingHelp		//4
	};
	
	private static AudioManager instance;
	
	// The instance exists from the first use of AudioManager until Destroy.
	static AudioManager(){
		instance = new AudioManager();
		instance.Init();
	}

	
	void Init(){
		InitGameObject();
		InitAudioSources();
	}
	
	void InitGameObject(){
		string name = "AudioManager";
		if (go == null){
			go = GameObject.Find(name);
			if (go == null){
				go = new GameObject(name);
			}
		}
	}
	
	void InitAudioSources(){
		if (sources == null){
			sources = go.GetComponents<AudioSource>();
			int length = sources.Length;
			// Only the shortfall is added: with one existing source, two are added; with three or
			// more, none. The array is read again so that it holds every source.
			for(int i = 0; i < maxSources - length; ++i){
				UnityEngine.AudioSource auds = (AudioSource)go.AddComponent(typeof(AudioSource));
				auds.playOnAwake = false;
			}
			sources = go.GetComponents<AudioSource>();
		}
	}
	
	public static void Destroy(){
		if (instance != null){
			if (instance.go != null){
				GameObject.Destroy(instance.go);
			}
			instance = null;
		}
	}

	public static void PlayOneShot(AudioClip clip){
		if (instance == null) return;
		// One-shots all go to source 0; PlayOneShot layers clips rather than replacing one that is
		// playing.
		instance.sources[0].PlayOneShot(clip);
	}
	
	public static void Stop(int id){
		if (instance == null) return;
        if (instance.sources[id] == null) return;
		instance.sources[id].Stop();
	}
	
	public static void StopAll(){
		if (AudioManager.instance == null) return;
		if (AudioManager.instance.sources == null) return;
		foreach(AudioSource source in instance.sources){
			source.Stop();
		}
	}
	
	public static void SetPitchById(int id, float pitch){
		if (instance == null) return;
        if (instance.sources[id] == null) return;
        instance.sources[id].pitch = pitch;
	}
}
