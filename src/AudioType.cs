/// <summary>
/// Categories an audio source can be tagged with; Unknown is the default value 0.
/// </summary>
public enum AudioType {
	Unknown,	//0
	Music,		//1
	Voice,		//2
	Fx			//3
}
