// The host example: it does the engine's part for the game's scripts. It builds each scene when it is loaded, with
// blank placeholder art (textures with a size, clips with a length, prefabs registered as Resources), steps frames at a
// fixed time step and reads typed commands, one a line, printing what the game does. The README lists the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Host {
	/// <summary>
	/// Each frame advances Engine time by this many seconds, so "wait 1" steps Math.Round(1 / 0.02)
	/// = 50 frames.
	/// </summary>
	public const float FrameTime = 0.02f;
	/// <summary>
	/// These are the only names the load command accepts, and Build has a case for each of them.
	/// </summary>
	static readonly string[] sceneNames = { "intro", "main_menu", "helicopter_in_air", "phone_scene", "ground", "homeground", "EndScene" };

	/// <summary>Options: --camera WIDTHxHEIGHT gives the device a camera image of that size.</summary>
	public static void Main(string[] args) {
		int option = Array.IndexOf(args, "--camera");
		if (option >= 0) {
			// The value after --camera is split at 'x': "640x480" gives a 640 by 480 texture. If
			// the value is missing or has no 'x', this throws, and because Main has no catch, the
			// program ends.
			string[] size = args[option + 1].Split('x');
			// The image is stored before any scene is built, so it is already in place when the
			// first scene's scripts run.
			iOSDevice.cameraImage = Tex("camera_image", int.Parse(size[0]), int.Parse(size[1]));
		}
		// The session starts in the intro scene and reads commands from standard input.
		Run(Console.In, Console.Out, "intro");
	}

	/// <summary>Runs typed commands until the input ends; a bad one prints an error and the session goes on.</summary>
	public static void Run(TextReader input, TextWriter output, string firstScene = null) {
		// Every line that Engine.Record makes is printed as soon as it is recorded, so game events
		// appear between the outputs of commands.
		Engine.Recorded = output.WriteLine;
		// Engine.Load calls Build to make a scene's objects while it holds its loading flag, so no
		// script awakes until the whole scene is built.
		Engine.BuildScene = Build;
		// The prefabs are registered only once per process. Resources keeps a list for each path,
		// so a second Run would otherwise add duplicates to those lists, and LoadAll("GUI_Fonts")
		// would return eight textures.
		if (Resources.Load("heli_container") == null) Prefabs();
		if (firstScene != null) Engine.Load(firstScene);
		string line;
		while ((line = input.ReadLine()) != null) {
			// A quoted run counts as one word with its quotes stripped, so `send "Main Camera"
			// Foo` gives send, Main Camera and Foo.
			string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
			if (words.Length == 0) continue;
			try {
				Command(words, output);
			} catch (Exception e) {
				// Reflection calls wrap the game's exception in a TargetInvocationException, so
				// the inner message is the useful one. A missing word shows up here as an
				// index-out-of-range message.
				output.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	static void Command(string[] words, TextWriter output) {
		switch (words[0]) {
		case "load":
			if (!sceneNames.Contains(words[1])) throw new ArgumentException("no scene " + words[1]);
			Engine.Load(words[1]);
			break;
		case "wait":
			// The time is rounded to whole frames, so "wait 1" runs 50 frames. A zero or negative
			// time runs none.
			for (int frames = (int)Math.Round(Number(words[1]) / FrameTime); frames > 0; frames--) Engine.Step(FrameTime);
			break;
		case "tap":
			Engine.Tap(Number(words[1]), Number(words[2]));
			// Input.down is cleared at the end of each Step, so the tap is seen by exactly this
			// one frame.
			Engine.Step(FrameTime);
			break;
		case "tilt":
			// No frame is stepped here. The tilt stays in place until it is set again.
			Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
			break;
		case "send":
			Send(Find(words[1]), words[2], words.Length > 3 ? words[3] : null);
			break;
		case "call":
			Call(words[1], words.Skip(2).ToArray(), output);
			break;
		case "gui":
			foreach (string drawn in Engine.drawn) output.WriteLine(drawn);
			break;
		case "show":
			// The Find argument is evaluated before the query runs, so a name that matches no
			// object throws "no object". Every scene object with that name is shown, which covers
			// duplicate names.
			foreach (GameObject go in Engine.objects.Where(o => o.name == words[1]).DefaultIfEmpty(Find(words[1]))) Show(go, output);
			break;
		default:
			throw new ArgumentException("unknown command " + words[0]);
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same way on any locale.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>The argument takes the type of the receiving method's parameter.</summary>
	static void Send(GameObject target, string method, string argument) {
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		// The receiving method is looked up only to learn its parameter type. It matches by name
		// and by a parameter count of 0 or 1, across all of the object's scripts, including
		// non-public methods.
		MethodInfo receiver = target.GetComponents<MonoBehaviour>().SelectMany(b => b.GetType().GetMethods(flags))
			.FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (argument == null ? 0 : 1));
		if (receiver == null) throw new ArgumentException("no receiver " + method + " on " + target.name);
		target.SendMessage(method, argument == null ? null : Value(argument, receiver.GetParameters()[0].ParameterType));
	}

	static object Value(string text, Type type) {
		// Enums parse by member name. An AudioClip argument becomes a new 1-second clip with that
		// name. Anything else goes through Convert.ChangeType, so a type that is not IConvertible
		// throws.
		if (type.IsEnum) return Enum.Parse(type, text);
		if (type == typeof(AudioClip)) return new AudioClip(text, 1);
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static GameObject Find(string name) {
		// GameObject.Find is tried first, then an exact name match among all the scene's objects.
		GameObject go = GameObject.Find(name) ?? Engine.objects.FirstOrDefault(o => o.name == name);
		if (!go) throw new ArgumentException("no object " + name);
		return go;
	}

	/// <summary>A public static method, property or field of the game's or the engine's types; a value is printed.</summary>
	static void Call(string target, string[] arguments, TextWriter output) {
		// The split is at the last dot, so "Time.timeScale" gives type Time and member timeScale.
		// A target with no dot makes Substring throw.
		int dot = target.LastIndexOf('.');
		string typeName = target.Substring(0, dot), name = target.Substring(dot + 1);
		// The game's assembly is searched before the engine's. In each one the plain name is tried
		// first, then the same name with "UnityEngine." in front.
		Type type = new[] { typeof(GameMgr).Assembly, typeof(Engine).Assembly }
			.Select(a => a.GetType(typeName) ?? a.GetType("UnityEngine." + typeName)).FirstOrDefault(t => t != null);
		if (type == null) throw new ArgumentException("no type " + typeName);
		const BindingFlags flags = BindingFlags.Static | BindingFlags.Public;
		// Only a public static method whose parameter count equals the number of given arguments
		// is matched. A method takes precedence over a property or field of the same name.
		MethodInfo method = type.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments.Length);
		PropertyInfo property = type.GetProperty(name, flags);
		FieldInfo field = type.GetField(name, flags);
		string argument = arguments.FirstOrDefault();
		object result = null;
		// A method prints its result when it returns a value, while a property or field prints
		// only when it is read. "call Time.timeScale 0.5" sets the value silently, and "call
		// Time.timeScale" prints "Time.timeScale = 0.5".
		bool hasValue = method == null ? argument == null : method.ReturnType != typeof(void);
		if (method != null) result = method.Invoke(null, method.GetParameters().Select((p, i) => Value(arguments[i], p.ParameterType)).ToArray());
		else if (property != null && argument != null) property.SetValue(null, Value(argument, property.PropertyType));
		else if (property != null) result = property.GetValue(null);
		else if (field != null && argument != null) field.SetValue(null, Value(argument, field.FieldType));
		else if (field != null) result = field.GetValue(null);
		else throw new ArgumentException("no member " + target);
		if (!hasValue) return;
		// A game's data class shows its public fields.
		if (result != null && result.GetType().IsNested && !result.GetType().IsEnum)
			result = "{ " + string.Join(", ", result.GetType().GetFields().Select(f => f.Name + " = " + f.GetValue(result))) + " }";
		output.WriteLine(target + " = " + (result ?? "null"));
	}

	static void Show(GameObject go, TextWriter output) {
		Transform t = go.transform;
		// Position, rotation and scale are local, relative to the parent that is named after
		// "under".
		output.WriteLine("{0}{1}, under {2}: position {3} rotation {4} scale {5}", go.name, go.activeInHierarchy ? "" : " (inactive)",
			t.parent ? t.parent.gameObject.name : "-", t.localPosition, t.localRotation, t.localScale);
		foreach (Component c in go.GetComponents<Component>()) {
			string line = "  " + c.GetType().Name;
			if (c is Behaviour && !((Behaviour)c).enabled) line += " (off)";
			if (c is AudioSource) line += " " + ((AudioSource)c).clip + " vol " + ((AudioSource)c).volume.ToString("0.##") + " pitch " + ((AudioSource)c).pitch;
			if (c is Renderer) line += " " + ((Renderer)c).material.mainTexture + " " + ((Renderer)c).material.color;
			output.WriteLine(line);
		}
		// Only direct children are listed, by name. Use show on a child to see its own parts.
		for (int i = 0; i < t.childCount; i++) output.WriteLine("  child " + t.GetChild(i).gameObject.name);
	}

	static GameObject Obj(string name, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return (T)go.AddComponent(typeof(T)); }

	/// <summary>
	/// The texture is blank. Only its name and size, 256 by 256 unless given, appear in output.
	/// </summary>
	static Texture2D Tex(string name, int width = 256, int height = 256) {
		Texture2D texture = new Texture2D(width, height);
		texture.name = name;
		return texture;
	}

	/// <summary>
	/// This makes six textures, named name1 to name6.
	/// </summary>
	static Texture2D[] Frames(string name) { return Enumerable.Range(1, 6).Select(i => Tex(name + i)).ToArray(); }

	/// <summary>
	/// The source is only set up. Callers that want sound call Play on the returned source.
	/// </summary>
	static AudioSource Sound(GameObject go, string clip, float length, bool loop = false) {
		AudioSource source = Add<AudioSource>(go);
		source.clip = new AudioClip(clip, length);
		source.loop = loop;
		return source;
	}

	static Animation Anim(GameObject go, float length) {
		Animation animation = Add<Animation>(go);
		// The clip is named after the object, so the object's name identifies it in the record.
		animation.clip = new AnimationClip { name = go.name, length = length };
		return animation;
	}

	/// <summary>A helicopter with a blank clip in each of its clip fields, and two in each list.</summary>
	static Helicopter Heli(GameObject go) {
		Helicopter copter = Add<Helicopter>(go);
		// Every public field is visited, and only the three clip-holding field types are filled.
		// Clips are named after their field, with 1 and 2 appended for the two items of an array
		// or list.
		foreach (FieldInfo f in typeof(Helicopter).GetFields()) {
			if (f.FieldType == typeof(AudioClip)) f.SetValue(copter, new AudioClip(f.Name, 2));
			if (f.FieldType == typeof(AudioClip[])) f.SetValue(copter, new[] { new AudioClip(f.Name + 1, 2), new AudioClip(f.Name + 2, 2) });
			if (f.FieldType == typeof(List<AudioClip>)) f.SetValue(copter, new List<AudioClip> { new AudioClip(f.Name + 1, 2), new AudioClip(f.Name + 2, 2) });
		}
		return copter;
	}

	static void Prefabs() {
		// A prefab is built inactive, so that its scripts do not awake; once it is an asset, it stays out of the scene.
		GameObject heli = Obj("heli_container");
		heli.SetActive(false);
		Heli(heli);
		Add<Collider>(heli).radius = 1.5f;
		Add<BladeRotation>(Obj("top_blade", heli.transform));
		// Resources.Add takes the prefab and its child top_blade out of Engine.objects, so they
		// leave the scene.
		Resources.Add("heli_container", heli);
		// Once the prefab is active again, Engine.Wake still skips it, because it is no longer
		// among Engine.objects.
		heli.SetActive(true);
		// The five passengers are empty objects registered as passenger1 to passenger5.
		for (int i = 1; i <= 5; i++) Resources.Add("passenger" + i, Obj("passenger" + i));
		GameObject particles = Obj("clouds_particles");
		Add<Renderer>(particles);
		Resources.Add("clouds_particles", particles);
		// All four textures share the path GUI_Fonts. LoadAll returns them in this order, and Load
		// returns only gui1_help_a.
		foreach (string name in new[] { "gui1_help_a", "gui1_help_b", "gui2_help_a", "gui2_help_b" }) Resources.Add("GUI_Fonts", Tex(name));
	}

	static void Build(string scene) {
		// The device's camera view goes with the scene that showed it.
		iOSDevice.StopCameraCapture();
		switch (scene) {
		case "intro": Add<IntroSceneController>(Obj("intro")).movieLengthTimeInSeconds = 3; break;
		case "main_menu": Menu(); break;
		case "helicopter_in_air": Air(); break;
		case "phone_scene": Phone(); break;
		case "ground": Ground(); break;
		case "homeground": Home(); break;
		case "EndScene": End(); break;
		// A name the game passes through Application.LoadLevel is not checked against sceneNames.
		// An unknown one is recorded here and leaves the scene empty.
		default: Engine.Record("error: no scene " + scene); break;
		}
	}

	static void Menu() {
		GameObject menu = Obj("menu");
		Add<AudioSource>(menu);
		MenuSceneController controller = Add<MenuSceneController>(menu);
		controller.guiskin = new GUISkin();
		controller.BigTexture = Tex("menu_picture", 400, 700);
		controller.playButtonSound = new AudioClip("play_button", 1);
		controller.otherButtonSound = new AudioClip("other_button", 1);
		GameObject music = Obj("MusicObject");
		Add<AudioSource>(music);
		MusicManager manager = Add<MusicManager>(music);
		// The music has an 8-second intro clip and a 30-second loop clip.
		manager.introClip = new AudioClip("music_intro", 8);
		manager.musicLoop = new AudioClip("music_loop", 30);
	}

	static void Air() {
		AirbornSceneController flight = Add<AirbornSceneController>(Obj("flight"));
		flight.cameraGroup = Obj("camera_group").transform;
		GameObject camera = Obj("Main Camera", flight.cameraGroup);
		// The MainCamera tag is what lets Camera.main find this camera.
		camera.tag = "MainCamera";
		// The camera sits 10 units back inside camera_group.
		camera.transform.localPosition = new Vector3(0, 0, -10);
		Add<Camera>(camera);
		GameObject image = Obj("camera_image_target", flight.cameraGroup);
		Add<Renderer>(image);
		image.transform.localPosition = new Vector3(20, 0, 5);
		// The image target starts inactive, 20 units to the side of the camera group.
		image.SetActive(false);
		flight.cameraImageTarget = image.transform;
		Obj("clouds");
		GUIAirController gui = Add<GUIAirController>(Obj("gui_air_help"));
		gui.backdrop1 = Tex("backdrop1", 1024, 300);
		gui.backdrop2 = Tex("backdrop2", 1024, 400);
		gui.copterLeft = Tex("copter_icon", 200, 100);
		gui.aninimationFrames = Frames("air_help");
		// This is a single root object whose name contains a slash. It is not a child of Main
		// Camera.
		Heli(Obj("Main Camera/Heli_Anchor"));
		Sound(Obj("home_audio"), "home_ambience", 60, true).Play();
		Sound(Obj("distance_zero_flying_part_02_small"), "flying", 60, true).Play();
		Add<SkyDome>(Obj("SkyDome"));
		Add<Skybox>(Obj("Skybox"));
		GameObject fps = Obj("fps");
		Add<GUIText>(fps);
		Add<FPS>(fps);
		Obj("fluffyClouds(Clone)");
		Obj("clouds_pass");
	}

	static void Phone() {
		GameObject phone = Obj("phone");
		Add<PhonecallSceneController>(phone);
		Add<MotionDetector>(phone);
		Anim(phone, 4);
		Sound(Obj("ground_cloud_cast_shadow"), "cloud_shadow", 60, true).Play();
		Heli(Obj("heliContainer"));
		// This scene has two helicopter objects: heliContainer carries the Helicopter script, and
		// heli_container is empty.
		Obj("heli_container");
		Obj("MasterAudio");
		GameObject background = Obj("phone_background");
		Add<Renderer>(background);
		// The phone background gets two textures, phone_background0 and phone_background1.
		Add<PhoneBackground>(background).textureList = new List<Texture> { Tex("phone_background0"), Tex("phone_background1") };
	}

	static void Ground() {
		Add<GroundSceneController>(Obj("ground"));
		Add<GUIGroundController>(Obj("gui_groundHelp")).aninimationFrames = Frames("liftoff_help");
		// Two objects share this name: the first is empty and the second carries Effects.
		Obj("scene_groundPickup_geometry");
		Add<Effects>(Obj("scene_groundPickup_geometry"));
		Add<RandomRotation>(Obj("clouds"));
		Obj("shadow_plane");
		Obj("passengers_NPCs");
		Heli(Obj("heli_container"));
		Sound(Obj("ground_moving_cloud_cast_shadow"), "moving_cloud_shadow", 60, true).Play();
		Sound(Obj("home_audio"), "home_ambience", 60, true).Play();
		// The camera for the image target is a new, empty root object named ARCamera.
		Add<Image_target>(Obj("Image_target")).cameraObject = Obj("ARCamera");
	}

	static void Home() {
		GameObject home = Obj("home");
		home.tag = "GameController";
		Add<HomeSceneController>(home);
		GameObject wait = Obj("anim_wait");
		Anim(wait, 2);
		Add<AnimWait>(wait).waittime = 1;
		AnimTimer animations = Add<AnimTimer>(Obj("anim_timer"));
		// The timer runs over three objects, pilot, house and anim_wait. Each gets a 2-second
		// clip, and each is given a time of 1, 1 or 3 seconds at the same index.
		animations.objects = new List<GameObject> { Obj("pilot"), Obj("house"), wait };
		Anim(animations.objects[0], 2);
		Anim(animations.objects[1], 2);
		animations.animationClips = animations.objects.Select(o => o.animation.clip).ToList();
		animations.timerList = new List<float> { 1, 1, 3 };
		GameObject sounds = Obj("sound_timer");
		SoundTimer2 timer = Add<SoundTimer2>(sounds);
		timer.audioList = new List<AudioClip>();
		// The three 1-second clips, home_sound1 to home_sound3, sit on child objects named sound1
		// to sound3. Their sources are never played here, and only the clips go into audioList.
		for (int i = 1; i <= 3; i++) timer.audioList.Add(Sound(Obj("sound" + i, sounds.transform), "home_sound" + i, 1).clip);
		timer.timerList = new List<float> { 1, 1, 3 };
	}

	static void End() {
		GameObject end = Obj("end");
		Add<AudioSource>(end);
		EndSceneGUI gui = Add<EndSceneGUI>(end);
		GUIStyle button = new GUIStyle { fixedWidth = 300, fixedHeight = 100 };
		// Both custom styles are the same 300 by 100 style object.
		gui.guiskin = new GUISkin { customStyles = new[] { button, button } };
		gui.BackDrop = Tex("end_backdrop", 600, 400);
		gui.btnsnd = new AudioClip("button", 1);
		// The hierarchy is Main Camera, then camera_container, with a camera and GUIhelper as its
		// children.
		Transform container = Obj("camera_container", Obj("Main Camera").transform).transform;
		Add<Camera>(Obj("camera", container));
		Transform helper = Obj("GUIhelper", container).transform;
		for (int i = 1; i <= 2; i++) {
			GameObject part = Obj("helper" + i, helper);
			// The two helpers, helper1 and helper2, each get a 1-second animation and a
			// MeshRenderer.
			Anim(part, 1);
			Add<MeshRenderer>(part);
		}
	}
}
