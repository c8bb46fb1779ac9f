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
	/// The numbers in the comments equal the implicit enum values. Keep the order if values are
	/// stored or compared as ints. The first five match AudioManager.e_sndtype.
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
	
}
