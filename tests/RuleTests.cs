/*
 * Tests the rules the scenes rest on: GameMgr's journey counting, read partly through its private
 * static order arrays, the alpha of the flight and ground GUI fades, the camera capture with its
 * skydome fallback, and two private helpers of AirbornSceneController called through Play.Call.
 * Like GameTests, each test runs commands on the shared static engine and game state, and the
 * clock carries on between Run calls.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules that the scenes rest on: the game's counting, the GUI fades and the camera capture.</summary>
public class RuleTests {
	/// <summary>
	/// Returns the array object itself, which lets Assert.Same tell whether it was drawn again.
	/// </summary>
	static int[] Order(string name) {
		return (int[])typeof(GameMgr).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
	}

	[Fact]
	public void GameCountsLandingsAndJourneysThenEnds() {
		Assert.Contains("level main_menu", Play.Run("call GameMgr.newGame\nwait 0.02"));
		int[] passengers = Order("randompassengerArray");
		// Both orders are permutations of 1 to 5.
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, passengers.OrderBy(p => p));
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Order("randomplaceArray").OrderBy(p => p));
		Assert.Contains(GameMgr.gui.texture1.name, new[] { "gui1_help_a", "gui2_help_a" });
		Assert.Equal("gui" + GameMgr.gui.texturecount + "_help_b", GameMgr.gui.texture2.name);
		// Each of the five journeys takes two landings: the pickup seats passenger n from the
		// drawn order without changing level, the dropoff goes home.
		for (int journey = 0; journey < 5; journey++) {
			Assert.True(GameMgr.LandingInfo.isPickup);
			Assert.Null(GameMgr.CurrentPassengerPrefab);
			Assert.DoesNotContain("level", Play.Run("call GameMgr.setEvent landed\nwait 0.02"));
			Assert.False(GameMgr.LandingInfo.isPickup);
			Assert.Equal("passenger" + passengers[journey], GameMgr.CurrentPassengerPrefab.gameObject.name);
			Assert.Contains("level homeground", Play.Run("call GameMgr.setEvent landed\nwait 0.02"));
		}
		// A sixth landing ends the game.
		Assert.Contains("level EndScene", Play.Run("call GameMgr.setEvent landed\nwait 0.02"));
		// init runs once: a new game keeps the orders that the game over drew.
		passengers = Order("randompassengerArray");
		// callfinished returns to the menu with the same order array, a pickup next and the fader
		// at 1.
		Assert.Contains("level main_menu", Play.Run("call GameMgr.setEvent callfinished\nwait 0.02"));
		Assert.Same(passengers, Order("randompassengerArray"));
		Assert.True(GameMgr.LandingInfo.isPickup);
		Assert.Equal(1f, new GameMgr.FaderAudioVariant().getValue());
	}

	[Fact]
	public void FlightGuiFadesInToTheFlightAndOutToThePhoneScene() {
		Play.Run("load helicopter_in_air\nwait 1.02");
		// The last number in a draw record is its alpha: 1 at 1.02 s, 0.5 at 2.02 s, and the help
		// is gone by 3.12 s.
		Assert.Contains(Engine.drawn, d => d.Contains("copter_icon") && d.EndsWith(", 1)"));
		Play.Run("wait 1");
		Assert.Contains(Engine.drawn, d => d.Contains("copter_icon") && d.EndsWith(", 0.5)"));
		Play.Run("wait 1.1");
		Assert.DoesNotContain(Engine.drawn, d => d.Contains("air_help"));
		// fadeOut 2 is half way after 1 s and loads the phone scene just after 2 s.
		Play.Run("send gui_air_help fadeOut 2\nwait 1");
		Assert.Contains(Engine.drawn, d => d.Contains("copter_icon") && d.EndsWith(", 0.5)"));
		Assert.Contains("level phone_scene", Play.Run("wait 1.02"));
	}

	[Fact]
	public void GroundGuiFadeRampsAndStopsAtItsEnds() {
		// drawn[0] ends in the alpha: 0.5 half way into each 2 s ramp, and 1 once it has passed
		// its end, whether fading out or in.
		Play.Run("load ground\nsend gui_groundHelp fadeOut 2\nwait 1");
		Assert.EndsWith(", 0.5)", Engine.drawn[0]);
		Play.Run("wait 2");
		Assert.EndsWith(", 1)", Engine.drawn[0]);
		Play.Run("send gui_groundHelp fadeIn 2\nwait 1");
		Assert.EndsWith(", 0.5)", Engine.drawn[0]);
		Play.Run("wait 1.1");
		Assert.EndsWith(", 1)", Engine.drawn[0]);
	}

	[Fact]
	public void CameraCaptureShowsTheImageOrFallsBackToTheSkydome() {
		Play.Run("load helicopter_in_air\nwait 0.1");
		Transform camera = Camera.main.transform;
		Assert.Equal("heli_container(Clone)", camera.parent.gameObject.name);
		// Without a camera image the camera stays on the cloned helicopter, camera_group is
		// absent, the skydome follows the camera and nothing is blitted.
		Assert.Null(GameObject.Find("camera_group"));
		Assert.Equal(camera, SkyDome.cameraTransform);
		Assert.DoesNotContain(Engine.drawn, d => d.StartsWith("blit"));
		iOSDevice.cameraImage = new Texture2D(640, 480);
		Play.Run("load helicopter_in_air\nwait 0.1");
		// Cleared right after the load, before any assertion, so no later test sees a camera.
		iOSDevice.cameraImage = null;
		Assert.Equal("(20, 0, 0)", GameObject.Find("camera_image_target").transform.localPosition.ToString());
		Assert.Equal("camera_group", Camera.main.transform.parent.gameObject.name);
	}

	[Fact]
	public void ValidSizeAndEqualityHaveTheirBounds() {
		Play.Run("load helicopter_in_air");
		AirbornSceneController flight = Play.Get<AirbornSceneController>("flight");
		// A texture is valid only with both sides over 1: 1x1 and 640x1 fail, 2x2 passes.
		Assert.False((bool)Play.Call(flight, "TextureHasValidSize", new Texture2D(1, 1)));
		Assert.False((bool)Play.Call(flight, "TextureHasValidSize", new Texture2D(640, 1)));
		Assert.True((bool)Play.Call(flight, "TextureHasValidSize", new Texture2D(2, 2)));
		// isEqual accepts values within 0.2 of 0.54: differences of 0.04 and 0.16 pass, 0.24 and
		// 0.21 fail.
		Assert.True((bool)Play.Call(flight, "isEqual", 0.5f, 0.54f, 0.2f));
		Assert.True((bool)Play.Call(flight, "isEqual", 0.7f, 0.54f, 0.2f));
		Assert.False((bool)Play.Call(flight, "isEqual", 0.3f, 0.54f, 0.2f));
		Assert.False((bool)Play.Call(flight, "isEqual", 0.75f, 0.54f, 0.2f));
	}
}
