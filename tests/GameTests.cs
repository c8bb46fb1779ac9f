using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each part of the game, run through the host example.</summary>
public class GameTests {
	[Fact]
	public void IntroStartsTheGameAfterTheMovie() {
		// The movie's end falls between 2.9 and 3.1 s: nothing loads the menu by 2.9 s, and the
		// next 0.2 s, on the same clock, does.
		string output = Play.Run("load intro\nwait 2.9");
		Assert.DoesNotContain("level main_menu", output);
		Assert.Contains("level main_menu", Play.Run("wait 0.2"));
	}

	[Fact]
	public void MenuTurnsTheMusicDownDrawsThePictureAndFollowsItsButtons() {
		Play.Run("load main_menu\nwait 0.02");
		// One 0.02 s frame is enough for the menu to have set the music to 0.2.
		Assert.Equal(0.2f, Play.Get<AudioSource>("MusicObject").volume);
		// Draw records read as kind, (x, y, widthxheight), then the texture name.
		Assert.Contains(Engine.drawn, d => d.StartsWith("texture (250, 10, 502x748) menu_picture"));
		// The trailing newline makes this match only the bare site, not the parents page that the
		// next tap opens.
		Assert.Contains("open http://www.publisher.example\n", Play.Run("tap 900 300"));
		Assert.Contains("open http://www.publisher.example/parents", Play.Run("tap 100 300"));
		// A tap lower on the right side starts the flight.
		Assert.Contains("level helicopter_in_air", Play.Run("tap 900 500"));
	}

	[Fact]
	public void MusicPlaysTheIntroThenTheLoopAndStopFadesThemOut() {
		// The intro plays alone for just under 8 s after Play: at 7.9 s the loop has not started,
		// by 8.1 s it has.
		string output = Play.Run("load main_menu\nwait 0.02\nsend MusicObject Play\nwait 7.9");
		// The newline ending the line shows the intro is not looped; the loop line checked next
		// carries loop.
		Assert.Contains("play MusicObject music_intro vol 0.5\n", output);
		Assert.DoesNotContain("play MusicObject music_loop", output);
		Assert.Contains("play MusicObject music_loop vol 0.5 loop", Play.Run("wait 0.2"));
		output = Play.Run("send MusicObject Stop\nwait 1.1");
		Assert.Contains("stop MusicObject music_loop", output);
		// Every source after the first on the music object must have stopped by the end of the 1.1
		// s wait.
		Assert.All(GameObject.Find("MusicObject").GetComponents<AudioSource>().Skip(1), a => Assert.False(a.isPlaying));
	}

	[Fact]
	public void FlightSceneSeatsThePassengerRingsAndAnswersThePhone() {
		// A new game and one landing put the game in its dropoff half, so a passenger is on board
		// for this flight, as RuleTests checks.
		Play.Run("call GameMgr.newGame\ncall GameMgr.setEvent landed");
		iOSDevice.cameraImage = new Texture2D(640, 480);
		try {
			string output = Play.Run("load helicopter_in_air\nwait 0.1");
			Transform target = GameObject.Find("camera_image_target").transform;
			// 0.75 is the camera image's aspect, 480 / 640.
			Assert.Equal(0.75f, target.localScale.z);
			Assert.Contains(Engine.drawn, d => d.StartsWith("blit"));
			// The passenger is looked for under camera_group, inactive children included, by a
			// name that starts with passenger.
			Assert.NotNull(GameObject.Find("camera_group").GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.gameObject.name.StartsWith("passenger")));
			// The fade-in log may come within the first 0.1 s or the next second, so both outputs
			// are searched.
			Assert.Contains("log fade in", output + Play.Run("wait 1"));
			// About 5.6 s in, the phone rings and the answer clips play on the cloned helicopter.
			output = Play.Run("wait 4.5");
			Assert.Contains("play heli_container(Clone) phonecallClip", output);
			Assert.Contains("play heli_container(Clone) answerPhoneClips", output);
		} finally {
			// cameraImage is static, so it is cleared even when an assertion fails, keeping later
			// tests without a camera.
			iOSDevice.cameraImage = null;
		}
	}

	[Fact]
	public void FlightGuiRunsTheJourneyAndEndsInThePhoneScene() {
		Play.Run("load helicopter_in_air");
		// A 10 s journey, set before the first frame runs, keeps the test short.
		Play.Get<GUIAirController>("gui_air_help").journeyDuration = 10;
		Play.Run("wait 0.5");
		Assert.Contains(Engine.drawn, d => d.Contains("air_help"));
		// The help is up at 0.5 s and the copter icon by 3.1 s.
		Play.Run("wait 2.6");
		Assert.Contains(Engine.drawn, d => d.Contains("copter_icon"));
		// The first tap at 512, 384 plays a landing clip, the second a confirmation.
		Assert.Contains("Heli_Anchor landingClips", Play.Run("tap 512 384"));
		Assert.Contains("Heli_Anchor confirmClips", Play.Run("tap 512 384"));
		// Within 9 s more the 10 s journey ends: the destination clip plays, the home ambience
		// drops to 0, the flying sound stops and the phone scene loads.
		string output = Play.Run("wait 9");
		Assert.Contains("Heli_Anchor mapDestReachedClip", output);
		Assert.Contains("volume home_audio home_ambience 0", output);
		Assert.Contains("stop distance_zero_flying_part_02_small", output);
		Assert.Contains("level phone_scene", output);
	}

	[Fact]
	public void PhoneSceneReseedsSetsItsAmbienceAndPosesTheHelicopter() {
		// Two landings take a new game through a whole journey and back to a pickup before the
		// phone scene loads.
		Play.Run("call GameMgr.newGame\ncall GameMgr.setEvent landed\ncall GameMgr.setEvent landed\nload phone_scene");
		// Both references are taken in the phone scene and read after the menu has loaded.
		AudioSource ambience = Play.Get<AudioSource>("ground_cloud_cast_shadow");
		Transform copter = GameObject.Find("heliContainer").transform;
		Assert.Contains("animation phone play", Play.Run("send phone OnStoppedMoving"));
		// NotifyAndLoadLevel logs its message before loading the named level.
		string output = Play.Run("send phone NotifyAndLoadLevel main_menu\nwait 0.02");
		Assert.Contains("log Time's up!", output);
		Assert.Contains("level main_menu", output);
		// The ambience volume is the fader variant's value, which this position puts below 1;
		// after a finished game it is 1, as RuleTests shows.
		Assert.Equal(new GameMgr.FaderAudioVariant().getValue(), ambience.volume);
		Assert.True(ambience.volume < 1);
		Assert.Equal("(5, 1.41, 2.6)", copter.position.ToString());
	}

	/// <summary>
	/// SendMessage reaches private methods, so OnStoppedMoving need not be public; stops counts
	/// each call.
	/// </summary>
	class StopListener : MonoBehaviour {
		public int stops;
		void OnStoppedMoving() { stops++; }
	}

	[Fact]
	public void MotionDetectorTellsItsObjectOnceTheDeviceStops() {
		foreach (bool nextGen in new[] { false, true }) {
			iOSDevice.nextGen = nextGen;
			// Each pass reloads the menu and levels the device before a fresh detector is built on
			// a new object.
			Play.Run("load main_menu\ntilt 0 0 0");
			GameObject phone = new GameObject("detector");
			phone.AddComponent(typeof(MotionDetector));
			StopListener listener = (StopListener)phone.AddComponent(typeof(StopListener));
			// A tilt of 0.5 is movement, so no stop is reported after 0.26 s.
			Play.Run("wait 0.1\ntilt 0.5 0 0\nwait 0.26");
			Assert.Equal(0, listener.stops);
			// A further 0.05 counts as still: the older device reports the stop within 0.26 s, the
			// next-gen one not yet.
			Play.Run("tilt 0.55 0 0\nwait 0.26");
			Assert.Equal(nextGen ? 0 : 1, listener.stops);
			// After another second both have reported it exactly once, so a stop is not repeated
			// while the device stays still.
			Play.Run("wait 1");
			Assert.Equal(1, listener.stops);
		}
		// Puts the static flag back for later tests.
		iOSDevice.nextGen = false;
	}

	[Fact]
	public void GroundSeatsThePickupByTheControllerAndTheDropoffInTheHelicopter() {
		// A new game starts at a pickup, so this ground scene is a pickup.
		Play.Run("call GameMgr.newGame\nload ground");
		// The passenger stands as child 0 of ground at (1.13, 0, 3.55), full size.
		Transform pickup = GameObject.Find("ground").transform.GetChild(0);
		Assert.Equal("(1.13, 0, 3.55)", pickup.localPosition.ToString());
		Assert.Equal(1f, pickup.localScale.x);
		// Engine.objects is in creation order, so Last picks the geometry this scene made most
		// recently.
		Assert.Equal(-5f, Engine.objects.Last(o => o.name == "scene_groundPickup_geometry").transform.position.y);
		Assert.Equal(0f, Play.Get<AudioSource>("home_audio").volume);
		Assert.Equal(1f, Play.Get<AudioSource>("ground_moving_cloud_cast_shadow").volume);
		// A pickup does not change level on its own within a frame.
		Assert.DoesNotContain("level", Play.Run("wait 0.02"));
		// The second load is the dropoff: the same passenger now sits in the helicopter at 0.4
		// scale, and the scene moves to homeground after one frame.
		Play.Run("load ground");
		Transform dropoff = GameObject.Find("heli_container").transform.GetChild(0);
		Assert.Equal(pickup.gameObject.name, dropoff.gameObject.name);
		Assert.Equal(0.4f, dropoff.localScale.x);
		Assert.Contains("level homeground", Play.Run("wait 0.02"));
	}

	[Fact]
	public void GroundGuiHoldsTheLastFrameAndAlternatesTheHelp() {
		Play.Run("call GameMgr.newGame\nload ground\nwait 0.02");
		GameMgr.guiinfo gui = GameMgr.gui;
		List<string> frames = new List<string>();
		// Frame i is recorded (i + 2) × 0.02 s after the load, counting the setup's first wait:
		// frame 90 is at 1.84 s.
		for (int i = 0; i < 450; i++) {
			Play.Run("wait 0.02");
			frames.Add(string.Join("|", Engine.drawn));
		}
		// Frames change every 0.25 s; the last one (from about 1.25 s) is held for about 5 s.
		int last = frames.FindIndex(f => f.Contains("liftoff_help6"));
		// Index 45 to 55 is 0.94 to 1.14 s; a hold of 250 to 290 frames is 5 to 5.8 s.
		Assert.InRange(last, 45, 55);
		Assert.InRange(frames.FindIndex(last, f => !f.Contains("liftoff_help6")) - last, 250, 290);
		// Hidden for 2 s, shown (texture2) for 2 s, hidden, then shown again with texture1.
		Assert.DoesNotContain(gui.texture2.name, frames[90]);
		Assert.Contains(gui.texture2.name, frames[110]);
		Assert.DoesNotContain("_help_", frames[250]);
		Assert.Contains(gui.texture1.name, frames[350]);
	}

	[Fact]
	public void HomeSceneGoesToThePhoneSceneAfterTheAnimationAndTheWaits() {
		// The phone scene follows between 7 and 7.2 s.
		string output = Play.Run("load homeground\nwait 7");
		Assert.DoesNotContain("level phone_scene", output);
		Assert.Contains("level phone_scene", Play.Run("wait 0.2"));
	}

	[Fact]
	public void EndSceneSoundsRewindsHidesAndOffersReplayAndHome() {
		string output = Play.Run("load EndScene\nwait 0.02");
		Assert.Contains("play end button vol 1 once", output);
		Assert.Contains("animation helper1 rewind", output);
		// First takes the earliest helper2 in Engine.objects; both its animation and its renderer
		// must be off.
		GameObject helper = Engine.objects.First(o => o.name == "helper2");
		Assert.False(((Animation)helper.GetComponent(typeof(Animation))).enabled);
		Assert.False(((MeshRenderer)helper.GetComponent(typeof(MeshRenderer))).enabled);
		Assert.Contains(Engine.drawn, d => d.StartsWith("label (212, 184, 600x400) end_backdrop"));
		// 200, 334 replays the flight and 200, 474 goes home; each tap leaves the end scene, so it
		// is loaded again before the second.
		Assert.Contains("level helicopter_in_air", Play.Run("tap 200 334"));
		Assert.Contains("level homeground", Play.Run("load EndScene\nwait 0.02\ntap 200 474"));
	}

	[Fact]
	public void HelicopterPlaysAClipForEverySoundType() {
		Play.Run("call GameMgr.newGame\nload phone_scene");
		Helicopter copter = Play.Get<Helicopter>("heliContainer");
		foreach (Helicopter.e_sndtype type in Enum.GetValues(typeof(Helicopter.e_sndtype))) {
			// count is taken before the call, so Engine.log[count] is the first line the call
			// adds: a play on heliContainer at volume 1 with a clip name of letters and at most
			// one digit.
			int count = Engine.log.Count;
			copter.playSnd(type);
			Assert.Matches("play heliContainer [a-zA-Z]+[0-9]? vol 1$", Engine.log[count]);
		}
	}

	[Fact]
	public void AudioManagerActsOnItsThreeSourcesUntilDestroyed() {
		Play.Run("load main_menu");
		// SetPitchById 2 reaches the third source, index 2.
		string output = Play.Run("call AudioManager.PlayOneShot beep\ncall AudioManager.SetPitchById 2 1.5");
		Assert.Contains("play AudioManager beep vol 1 once", output);
		AudioSource[] sources = GameObject.Find("AudioManager").GetComponents<AudioSource>();
		Assert.Equal(3, sources.Length);
		Assert.Equal(1.5f, sources[2].pitch);
		// Once destroyed the manager is gone from Find, and further calls print nothing and raise
		// nothing.
		Play.Run("call AudioManager.Destroy");
		Assert.Null(GameObject.Find("AudioManager"));
		Assert.Equal("", Play.Run("call AudioManager.PlayOneShot beep\ncall AudioManager.StopAll"));
	}

	[Fact]
	public void SoundTimerBuildsItsChorusThenPauses() {
		Play.Run("load homeground");
		// start is read after the load so play times are measured from it; each line begins with
		// its time in square brackets, which time parses.
		double start = Time.time;
		string[] plays = Play.Run("wait 4.1").Split('\n').Where(l => l.Contains("play sound")).ToArray();
		Func<string, double> time = l => double.Parse(l.Substring(1, l.IndexOf(']') - 1), System.Globalization.CultureInfo.InvariantCulture) - start;
		// The chorus grows one sound at a time, 1, then 1 2, then 1 2 3, before sound1 starts it
		// again.
		Assert.Equal(new[] { "sound1", "sound1", "sound2", "sound1", "sound2", "sound3", "sound1" }, plays.Select(l => l.Split(' ')[2]));
		// Plays 0 and 1 are about 0.4 s apart; the pause after the full chorus is about 3 s.
		Assert.InRange(time(plays[1]) - time(plays[0]), 0.39, 0.45);
		Assert.InRange(time(plays[6]) - time(plays[5]), 3, 3.05);
	}

	[Fact]
	public void AnimationTimerPlaysInOrderThenWaitsTheLastTimer() {
		Play.Run("load homeground");
		string[] round = { "animation pilot play", "animation house play", "animation anim_wait play" };
		// Each logged line loses its first word, the time stamp, leaving for example animation
		// pilot play.
		Func<string, string[]> plays = output => output.Split('\n').Where(l => l.Contains("animation")).Select(l => l.Substring(l.IndexOf(' ') + 1)).ToArray();
		Assert.Equal(round, plays(Play.Run("wait 3")));
		// The same round, pilot, house, anim_wait, starts again within 0.2 s.
		Assert.Equal(round, plays(Play.Run("wait 0.2")));
	}

	[Fact]
	public void CloudsFadeOutUnderTheHelicopterAndMoveOut() {
		// FadeOut 1.5 is checked at 0.76 s, about half way, where alpha is near 0.5, and after
		// 1.56 s, where it is 0.
		Play.Run("call GameMgr.newGame\nload ground\ncall Clouds.FadeOut 1.5\nwait 0.76");
		GameObject particles = GameObject.Find("heli_container/clouds_particles(Clone)");
		Assert.Equal("(0, -0.68, 0)", particles.transform.localPosition.ToString());
		Assert.InRange(particles.renderer.material.color.a, 0.45f, 0.55f);
		Play.Run("wait 0.8");
		Assert.Equal(0f, particles.renderer.material.color.a);
		// FadeIn runs on a background thread with a 5 s join so that, with no clouds to fade, a
		// call that never returned would fail the test instead of holding up the run.
		System.Threading.Thread fadeIn = new System.Threading.Thread(() => Clouds.FadeIn(2)) { IsBackground = true };
		fadeIn.Start();
		Assert.True(fadeIn.Join(5000), "FadeIn without clouds returns");
		// In the flight, FadeIn 2 puts clouds_pass near y 5 by 1.01 s and leaves the clouds at y
		// 10 after 2.11 s.
		Play.Run("load helicopter_in_air\ncall Clouds.FadeIn 2\nwait 1.01");
		Assert.InRange(GameObject.Find("clouds_pass").transform.position.y, 4.5f, 5.5f);
		Play.Run("wait 1.1");
		Assert.Equal(10f, GameObject.Find("fluffyClouds(Clone)").transform.position.y);
	}

	[Fact]
	public void DeviceSettingsReachTheDevice() {
		Play.Run("call iOS.LowpassAccelerationKernelWidthInSeconds 2\ncall iOS.DisableScreenAutorotation\ncall iOS.DisableScreenDimming");
		// A kernel width of 2 s is expected to give a filter factor of 1/120, compared to 5
		// decimal places.
		Assert.Equal(1f / 120, iPhoneSettings.accelerometerFilterFactor, 5);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.False(Screen.autorotateToPortrait || Screen.autorotateToLandscapeLeft);
		Play.Run("call iOS.EnableScreenDimming\ncall iOS.StartCameraCapture");
		Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
		// While capturing with no camera image the texture is the stub's blank 1x1; after stopping
		// it is null.
		Assert.Equal("iOS.ARTexture =  1x1", Play.Run("call iOS.ARTexture").Trim());
		Assert.Equal("iOS.ARTexture = null", Play.Run("call iOS.StopCameraCapture\ncall iOS.ARTexture").Trim());
	}

	[Fact]
	public void PhoneBackgroundFollowsTheGuiVariant() {
		HashSet<string> shown = new HashSet<string>();
		// Reloads until both backgrounds have shown, at most 40 times, each time matching the
		// texture to the gui variant's texture count.
		for (int i = 0; i < 40 && shown.Count < 2; i++) {
			Play.Run("load phone_scene");
			Renderer background = Play.Get<Renderer>("phone_background");
			Play.Run("wait 0.02");
			Assert.Equal(GameMgr.gui.texturecount == 1 ? "phone_background1" : "phone_background0", background.material.mainTexture.name);
			shown.Add(background.material.mainTexture.name);
		}
		Assert.Equal(2, shown.Count);
	}

	[Fact]
	public void FpsCounterShowsTheAverageInItsColour() {
		Play.Run("load helicopter_in_air");
		GUIText text = Play.Get<GUIText>("fps");
		foreach (float frame in new[] { 0.02f, 0.05f, 0.2f }) {
			// 30 equal steps make the average exact: 0.02 s gives 50.00 FPS in green, 0.05 s gives
			// 20.00 in yellow, 0.2 s gives 5.00 in red; the colour bounds are 0.03 and 0.1 s.
			for (int i = 0; i < 30; i++) Engine.Step(frame);
			Assert.Equal((1 / frame).ToString("0.00") + " FPS", text.text);
			Assert.Equal(frame < 0.03f ? Color.green : frame < 0.1f ? Color.yellow : Color.red, text.material.color);
		}
	}

	[Fact]
	public void BladesTurnByTheirSpeedsAndTheCloudsGetARandomYaw() {
		Play.Run("load helicopter_in_air\nwait 0.02");
		Transform blade = GameObject.Find("heli_container(Clone)/top_blade").transform;
		Play.Run("wait 1");
		// (0.707, 0, 0, 0.707) is a quarter turn about x after 1 s.
		Assert.Equal("(0.707, 0, 0, 0.707)", blade.localRotation.ToString());
		Play.Run("load ground\nwait 0.02");
		Quaternion yaw = GameObject.Find("clouds").transform.rotation;
		// The clouds' rotation is a pure yaw: only y is non-zero.
		Assert.True(yaw.x == 0 && yaw.z == 0 && yaw.y != 0);
	}
}
