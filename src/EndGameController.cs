/// <summary>
/// These are the values that the ends of a flight and of a landing use.
/// </summary>
public class EndGameController {
	// The second ground geometry sits this far below the first.
	public const float PositionOffset = 5.0f;
	public const float FadeOutDurationInSeconds = 2.0f;
}
