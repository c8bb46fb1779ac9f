/*
 * String constants naming game events: skipping the intro, play, flying, landing, the phone call,
 * and the home, replay and two link buttons.
 */
using UnityEngine;

public struct Event {
	public const string SkippedIntro = "skipped_intro";
	public const string PlayPressed = "play_pressed";
	public const string Flying = "flying";
	public const string Landing = "landing";
	public const string Phonecall = "phonecall";
	public const string HomePressed = "home_pressed";
	public const string ReplayPressed = "replay_pressed";
	public const string ForParentsLinkPressed = "for_parents_link_pressed";
	public const string DraleTraLinkPressed = "draletra_link_pressed";
}
