// Stands in for the Unity engine: textures, materials, renderers, the immediate-mode GUI, audio and animation.
// Nothing is drawn or heard: what would be is recorded in Engine.log and Engine.drawn.
using System;

namespace UnityEngine {

public class Texture : Object {
	public int width, height;
	public override string ToString() { return name + " " + width + "x" + height; }
}

public class Texture2D : Texture {
	public Texture2D(int width, int height) { this.width = width; this.height = height; }
}

public class Material : Object {
	public Color color = Color.white;
	public Texture mainTexture;
	/// <summary>
	/// The property name is ignored and any texture becomes the main texture, unlike Unity, which
	/// sets the named property.
	/// </summary>
	public void SetTexture(string property, Texture texture) { mainTexture = texture; }
}

public class Renderer : Behaviour {
	public Material material = new Material();
	internal override Component Copy() {
		Renderer r = (Renderer)base.Copy();
		r.material = new Material { color = material.color, mainTexture = material.mainTexture };
		return r;
	}
}

public class MeshRenderer : Renderer { }

public class GUIText : Behaviour {
	public string text;
	public Material material = new Material();
}

public static class Graphics {
	public static void Blit(Texture source, Material destination) { Engine.drawn.Add("blit " + source); }
}

public class GUIStyle {
	public float fixedWidth, fixedHeight;
}

public class GUISkin : Object {
	public GUIStyle[] customStyles;
}

/// <summary>Each call is recorded as drawn; a button is pressed when this frame's tap lies in its rect.</summary>
public static class GUI {
	public static GUISkin skin;
	public static int depth;
	public static Color color = Color.white;

	static void Draw(string what, Rect rect, object content) { Engine.drawn.Add(what + " " + rect + " " + content + " " + color); }
	public static void Label(Rect rect, Texture image) { Draw("label", rect, image); }
	public static void DrawTexture(Rect rect, Texture image) { Draw("texture", rect, image); }
	public static bool Button(Rect rect, string text) { return Button(rect, text, "button"); }
	public static bool Button(Rect rect, string text, string style) {
		Draw("button", rect, style);
		return Input.down && rect.Contains(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0));
	}
}

public class AudioClip : Object {
	public float length;
	public AudioClip(string name, float length) { this.name = name; this.length = length; }
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public float pitch = 1;
	public bool loop, playOnAwake = true;
	float level = 1, heard = 1;
	double startTime = -1;

	/// <summary>A change of a tenth or more, or to silence, is recorded.</summary>
	public float volume {
		get { return level; }
		set {
			if (Engine.loading) heard = value;
			else if (Math.Abs(value - heard) >= .1f || (value == 0 && heard != 0)) {
				heard = value;
				Engine.Record("volume " + gameObject.name + (clip ? " " + clip.name : "") + " " + value.ToString("0.##"));
			}
			level = value;
		}
	}
	/// <summary>
	/// Pitch is not taken into account here. In Unity, pitch changes the playback speed and so
	/// changes when a clip ends.
	/// </summary>
	public bool isPlaying { get { return startTime >= 0 && (loop || !clip || Engine.now - startTime < clip.length); } }
	public void Play() {
		startTime = Engine.now;
		Played(clip, loop ? " loop" : "");
	}
	public void Stop() {
		if (isPlaying) Engine.Record("stop " + gameObject.name + " " + clip);
		startTime = -1;
	}
	public void PlayOneShot(AudioClip oneShot) { Played(oneShot, " once"); }
	void Played(AudioClip played, string how) { Engine.Record("play " + gameObject.name + " " + played + " vol " + level.ToString("0.##") + how); }
}

public class AnimationClip : Object {
	public float length;
}

public class Animation : Behaviour {
	public AnimationClip clip;
	double startTime = -1;
	public bool isPlaying { get { return startTime >= 0 && clip && Engine.now - startTime < clip.length; } }
	public void Play() {
		startTime = Engine.now;
		Engine.Record("animation " + gameObject.name + " play");
	}
	public void Stop() { startTime = -1; }
	public void Rewind() { Engine.Record("animation " + gameObject.name + " rewind"); }
}
}
