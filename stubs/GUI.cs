// Stand-in for the Unity engine (not rebuilt): immediate-mode GUI that records what each frame draws, so the
// host can print the screen's text.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class GUIStyle {
		public int fontSize;
		public GUIStyle() { }
	}
	public class GUIContent {
		public string text = "";
		public Texture image;
		public static GUIContent none { get { return new GUIContent(); } }
		public GUIContent() { }
	}

	public static class GUI {
		public class Drawn {
			public Rect position;
			public string text;
			public Texture image;
			public Color color;
			public int depth;
		}
		public static Color color = Color.white;
		public static int depth;
		// What the last OnGUI pass of the last frame drew, in order.
		public static List<Drawn> drawn = new List<Drawn>();
		static List<Drawn> pass = new List<Drawn>();
		internal static void Reset() { drawn = new List<Drawn>(); pass = new List<Drawn>(); color = Color.white; depth = 0; }
		internal static void BeginPass() { pass = new List<Drawn>(); }
		// Each script's OnGUI starts with the default colour and depth.
		internal static void BeginScript() { color = Color.white; depth = 0; }
		internal static void EndFrame() { drawn = pass; }
		// The text the screen shows now, one label a line, faded-out labels left out.
		public static string text { get { return string.Join("\n", drawn.Where(d => !string.IsNullOrEmpty(d.text) && d.color.a > 0).Select(d => d.text)); } }
		static void Record(Rect r, string text, Texture image) { pass.Add(new Drawn { position = r, text = text, image = image, color = color, depth = depth }); }

		public static void Label(Rect position, string text, GUIStyle style) { Record(position, text, null); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Record(position, content == null ? "" : content.text, content?.image); }
		public static void Label(Rect position, Texture image) { Record(position, null, image); }
		public static void DrawTexture(Rect position, Texture image) { Record(position, null, image); }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { Record(position, null, null); return value; }
		public static bool Toggle(Rect position, bool value, string text) { Record(position, text, null); return value; }
	}
}
