// Stand-in for the Unity engine (not rebuilt): animation, audio, rendering, camera, light, particles, meshes
// and assets, as plain holders of what the game sets and reads; animation and audio advance with time.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState {
		public string name;
		public float time, speed = 1, length = 1, weight;
		public int layer;
		public bool enabled;
		public WrapMode wrapMode;
		public readonly List<Transform> mixingTransforms = new List<Transform>();
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
		public void AddMixingTransform(Transform mix) { mixingTransforms.Add(mix); }
		internal AnimationState Copy() { AnimationState s = (AnimationState)MemberwiseClone(); return s; }
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public WrapMode wrapMode;
		// Every clip name has a state, of length 1 until the host sets another.
		public AnimationState this[string name] {
			get {
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool IsPlaying(string name) { return states.TryGetValue(name, out AnimationState s) && s.enabled; }
		/// <summary>
		/// Returns true for any name, since every name has a state here; Unity returns false when
		/// there is no such clip to play.
		/// </summary>
		public bool Play(string name) {
			AnimationState s = this[name];
			foreach (AnimationState o in states.Values) if (o != s && o.layer == s.layer) { o.enabled = false; o.weight = 0; }
			if (!s.enabled) s.time = 0;
			s.enabled = true; s.weight = 1;
			return true;
		}
		public void CrossFade(string name) { Play(name); }
		/// <summary>
		/// fadeLength is ignored: the state switches at once with full weight, where Unity blends
		/// the weights over that time.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Rewind(string name) { if (states.TryGetValue(name, out AnimationState s)) s.time = 0; }
		public void Stop() { foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0; } }
		internal void Advance(float dt) {
			foreach (AnimationState s in states.Values) {
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				WrapMode w = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
				if ((w == WrapMode.Default || w == WrapMode.Once) && s.time >= s.length) { s.enabled = false; s.time = 0; }
			}
		}
		internal override void Cloned() {
			Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
			foreach (var p in states) copy[p.Key] = p.Value.Copy();
			states = copy;
		}
	}

	public class AudioClip : Object {
		public float length = 1;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1, maxDistance = 500, time;
		public bool loop, ignoreListenerPause, playing;
		// Every clip this source started, oldest first.
		public List<AudioClip> played = new List<AudioClip>();
		public bool isPlaying { get { return playing; } }
		public void Play() { time = 0; playing = clip != null; played.Add(clip); }
		public void Stop() { playing = false; time = 0; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		/// <summary>
		/// volumeScale is ignored and the clip is only recorded in played, unlike Unity, which
		/// plays the clip at the source's volume scaled by volumeScale.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { played.Add(clip); }
		internal void Advance(float dt) {
			if (!playing) return;
			time += dt * Math.Abs(pitch);
			if (clip == null || time >= clip.length) { if (loop && clip != null) time = 0; else playing = false; }
		}
		internal override void Cloned() { played = new List<AudioClip>(); }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Shader : Object {
		/// <summary>
		/// Any name gives a new shader in this stub; Unity gives null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object {
		public Color color = Color.white;
		public Shader shader;
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { color = source.color; shader = source.shader; name = source.name; }
	}

	public class Renderer : Component {
		Material[] shared = new Material[0];
		public bool enabled = true, castShadows = true, isVisible = true;
		// The same Material instances on every call; an empty renderer gets one material.
		public Material[] materials {
			get { if (shared.Length == 0) shared = new[] { new Material() }; return shared; }
			set { shared = value; }
		}
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		internal override void Cloned() {
			Material[] own = new Material[shared.Length];
			for (int i = 0; i < own.Length; i++) own[i] = shared[i] == null ? null : new Material(shared[i]);
			shared = own;
		}
	}

	public class MeshRenderer : Renderer { }

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum RenderingPath { UsePlayerSettings, VertexLit, Forward, DeferredLighting }
	public enum TransparencySortMode { Default, Perspective, Orthographic }

	public class Camera : Behaviour {
		public Color backgroundColor;
		public float farClipPlane = 1000, fieldOfView = 60, orthographicSize = 5, depth, aspect = 16f / 9f;
		public bool orthographic;
		public int cullingMask = -1;
		public RenderingPath renderingPath;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public TransparencySortMode transparencySortMode;
		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects)
					if (go.active && go.tag == "MainCamera") { Camera c = go.camera; if (c && c.enabled) return c; }
				return null;
			}
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		// x and y from 0 to 1 across the view, z the distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 p) {
			Vector3 v = transform.InverseTransformPoint(p);
			if (orthographic) return new Vector3(0.5f + v.x / (2 * orthographicSize * aspect), 0.5f + v.y / (2 * orthographicSize), v.z);
			float h = v.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(0.5f + v.x / (2 * h * aspect), 0.5f + v.y / (2 * h), v.z);
		}
	}

	public class Light : Behaviour {
		public float intensity = 1, range = 10;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component {
		public bool loop = true, enableEmission = true, isPlaying = true;
		public float emissionRate = 10, startSize = 1, duration = 1, startLifetime = 1, time;
		public int particleCount;
		public void Play() { isPlaying = true; time = 0; }
		public void Clear() { particleCount = 0; }
		// As Unity's IsAlive(withChildren: true): the systems below this one count too.
		public bool IsAlive() {
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p.isPlaying || p.time < p.duration + p.startLifetime) return true;
			return false;
		}
		internal void Advance(float dt) {
			time += dt;
			if (isPlaying && !loop && time >= duration) isPlaying = false;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic, freezeRotation;
	}

	public struct Matrix4x4 {
		public Vector3 position; public Quaternion rotation; public Vector3 scale;
		public Vector3 MultiplyPoint(Vector3 p) { return position + rotation * Vector3.Scale(scale, p); }
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		/// <summary>
		/// Only vertices are merged here, each moved by its instance's transform; triangles and
		/// colors stay as they were, while Unity merges the triangles too.
		/// </summary>
		public void CombineMeshes(CombineInstance[] combine) {
			List<Vector3> all = new List<Vector3>();
			foreach (CombineInstance c in combine) if (c.mesh != null) foreach (Vector3 v in c.mesh.vertices) all.Add(c.transform.MultiplyPoint(v));
			vertices = all.ToArray();
		}
	}
	public struct CombineInstance {
		public Mesh mesh;
		public Matrix4x4 transform;
	}
	public class MeshFilter : Component {
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Texture : Object { public int width = 1, height = 1; }
	public class Texture2D : Texture { }
	public class TextAsset : Object {
		public string text;
		public TextAsset() { }
		public TextAsset(string text) { this.text = text; }
	}
	public class GUITexture : Behaviour {
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}
	public class GUIText : Behaviour {
		public string text = "";
	}

	public static class RenderSettings {
		public static Color ambientLight, fogColor;
		public static float fogStartDistance, fogEndDistance = 300;
		internal static void Reset() { ambientLight = fogColor = default(Color); fogStartDistance = 0; fogEndDistance = 300; }
	}
}
