/*
 * Holds the helicopter's sound clips and plays them on demand. Awake adds two AudioSources.
 * playSnd maps a sound type, together with the current passenger and place from
 * GameMgr.LandingInfo, to one clip, picking at random where a list is given. It plays the clip on
 * the first source unless that one is busy.
 */
using UnityEngine;
using System.Collections.Generic;

public class Helicopter : MonoBehaviour {
	
	public float maxPropellerSpeed;
	public float propellervolume;
	
	public AudioClip propellersClip;
	public AudioClip phonecallClip;
	public AudioClip mapDestReachedClip;
	public AudioClip heliDoorsOpenClip;
	public AudioClip heliDoorsCloseClip;
	/// <summary>
	/// The walking clips are an array; playSnd copies them into a list so that pick can choose one.
	/// </summary>
	public AudioClip[] passengerWalkingClips;
	
	public AudioClip hiFishClip;
	public AudioClip hiFoxClip;
	public AudioClip hiRobotClip;
	public AudioClip hiRoosterClip;
	public AudioClip hiDoctorClip;
	
	public AudioClip thxfishClip;
	public AudioClip thxfoxClip;
	public AudioClip thxrobotClip;
	public AudioClip thxroosterClip;
	public AudioClip thxdoctorClip;
	
	public List<AudioClip> goodbyeClips;
	public List<AudioClip> pickupPhoneClips;
	public List<AudioClip> answerPhoneClips;
	public List<AudioClip> fishermanCallClips;
	public List<AudioClip> foxCallClips;
	public List<AudioClip> robotCallClips;
	public List<AudioClip> roosterCallClips;
	public List<AudioClip> doctorCallClips;
	public List<AudioClip> confirmClips;
	public List<AudioClip> letsGoHomeClips;
	public List<AudioClip> landingClipsHome;
	public List<AudioClip> landingClipsHeli;
	public List<AudioClip> landingClipsBeach;
	public List<AudioClip> landingClipsHospital;
	public List<AudioClip> landingClipsPlayground;
	public List<AudioClip> landingClipsFactory;
	public List<AudioClip> generalGreetClips;
	
	float currentPropellerSpeed;
	bool isRotating;
	
	Transform topBlade;
	Transform backBlade;
	Transform leftDoor;
	Transform rightDoor;
	
	GameObject femalePilot;
	GameObject malePilot;
	
	AudioSource loopaudio;
	AudioSource audio1;
	AudioSource audio2;
	
	bool isVisible;
	bool doorsAreOpen;
	int soundId;
	
	enum Fade{
		In,		//0
		Out		//1
	};
	
	/// <summary>
	/// The first five values match AudioManager.e_sndtype by name and number.
	/// </summary>
	public enum e_sndtype{
		phonecall,				//0
		answercall1,			//1
		customerCall,			//2
		confirmpickup,			//3
		LandingHelp,			//4
		greetPassenger,			//5
		helidoors,				//6
		pickupphone,			//7
		HiPassenger,			//8
		thxpassenger,			//9
		goodbyepilots,			//10
		LandingAtHome,			//11
		letsgohome,				//12
		PassengerWalk,			//13
		MapDestinationReached	//14
	};
	
	void Awake(){
		// Both sources are added in Awake, so they exist before any Start in the scene can call
		// playSnd; two sources let a second sound overlap the first.
		audio1 = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		audio2 = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
	}
	
	/// <summary>
	/// Plays the clip, or one clip of the list, held for the sound type. Passengers 1 to 5 are the fisherman, fox,
	/// robot, rooster and doctor; places 1 to 5 are the heliport, beach, hospital, playground and factory.
	/// </summary>
	public void playSnd(e_sndtype type){
		// LandingInfo is read on every call, even for sounds that ignore it.
		GameMgr.landinginfo info = GameMgr.LandingInfo;
		// GameMgr counts passengers from 1; for example, passengerIndex 3 becomes 2 and picks the
		// robot's clips.
		int passenger = info.passengerIndex - 1;
		AudioClip clip = null;
		switch(type){
		case e_sndtype.phonecall:		clip = phonecallClip; break;
		case e_sndtype.answercall1:		clip = pick(answerPhoneClips); break;
		case e_sndtype.customerCall:	clip = pick(new List<AudioClip>[]{fishermanCallClips, foxCallClips, robotCallClips, roosterCallClips, doctorCallClips}[passenger]); break;
		case e_sndtype.confirmpickup:	clip = pick(confirmClips); break;
		// Places also count from 1: placeIndex 2 picks the beach list.
		case e_sndtype.LandingHelp:		clip = pick(new List<AudioClip>[]{landingClipsHeli, landingClipsBeach, landingClipsHospital, landingClipsPlayground, landingClipsFactory}[info.placeIndex - 1]); break;
		case e_sndtype.greetPassenger:	clip = pick(generalGreetClips); break;
		// The door clip alternates: the first call plays the opening clip, the next the closing
		// clip, and so on.
		case e_sndtype.helidoors:		clip = doorsAreOpen ? heliDoorsCloseClip : heliDoorsOpenClip; doorsAreOpen = !doorsAreOpen; break;
		case e_sndtype.pickupphone:		clip = pick(pickupPhoneClips); break;
		// Greetings and thanks are one fixed clip per passenger, not random picks.
		case e_sndtype.HiPassenger:		clip = new AudioClip[]{hiFishClip, hiFoxClip, hiRobotClip, hiRoosterClip, hiDoctorClip}[passenger]; break;
		case e_sndtype.thxpassenger:	clip = new AudioClip[]{thxfishClip, thxfoxClip, thxrobotClip, thxroosterClip, thxdoctorClip}[passenger]; break;
		case e_sndtype.goodbyepilots:	clip = pick(goodbyeClips); break;
		case e_sndtype.LandingAtHome:	clip = pick(landingClipsHome); break;
		case e_sndtype.letsgohome:		clip = pick(letsGoHomeClips); break;
		case e_sndtype.PassengerWalk:	clip = pick(new List<AudioClip>(passengerWalkingClips)); break;
		case e_sndtype.MapDestinationReached:	clip = mapDestReachedClip; break;
		}
		// A sound that comes while another plays goes to the second source.
		AudioSource source = audio1.isPlaying ? audio2 : audio1;
		source.clip = clip;
		source.Play();
	}
	
	AudioClip pick(List<AudioClip> clips){
		// The integer Random.Range excludes its upper bound, so a list of 4 gives indices 0 to 3.
		return clips[Random.Range(0, clips.Count)];
	}
	
}
