// Stand-in for the Unity engine's services and devices, only the members that src/ calls: Time,
// Input (set by the host), Physics over box-shaped colliders, Resources, PlayerPrefs (kept in a
// file), Application and SceneManager (a scene swap after the frame), Screen, Debug (prints a
// line), and plain audio, renderer, camera, particle and animation components. Nothing is drawn or
// heard: a played sound prints a line; an animation clip fires its named events and may drive one
// float field linearly. Leaves out rigid bodies, collisions, real rendering and audio mixing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float fixedTime { get { return (float)Engine.fixedTime; } }
		public static float timeScale = 1;
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public enum KeyCode { None, Tab, Escape, UpArrow, DownArrow }

	public class Gyroscope {
		public Quaternion attitude = Quaternion.identity;
		public bool enabled;
	}

	/// <summary>The device's input, set by the host: a pressed key is down for the next frame.</summary>
	public static class Input {
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		public static Vector3 acceleration { get; set; }
		public static Gyroscope gyro { get; private set; } = new Gyroscope();
		public static bool GetKey(KeyCode key) {
			return down.Contains(key);
		}
		public static bool GetKeyDown(KeyCode key) {
			return down.Contains(key);
		}
		public static void Press(KeyCode key) {
			pressed.Add(key);
		}
		internal static void NextFrame() {
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();
		}
		internal static void Reset() {
			pressed.Clear();
			down.Clear();
			acceleration = Vector3.zero;
			gyro = new Gyroscope();
		}
	}

	public static class SystemInfo {
		public static bool supportsGyroscope = true;
	}

	/// <summary>An axis-aligned box around the transform's position.</summary>
	public class Collider : Behaviour {
		internal virtual Vector3 half { get { return Vector3.zero; } }
		internal Vector3 min { get { return transform.position - half; } }
		internal Vector3 max { get { return transform.position + half; } }
		internal bool Overlaps(Collider o) {
			Vector3 aMin = min, aMax = max, bMin = o.min, bMax = o.max;
			return aMin.x <= bMax.x && aMax.x >= bMin.x && aMin.y <= bMax.y && aMax.y >= bMin.y && aMin.z <= bMax.z && aMax.z >= bMin.z;
		}
	}
	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
		internal override Vector3 half { get { return size / 2; } }
	}
	public class SphereCollider : Collider {
		public float radius = 0.5f;
		internal override Vector3 half { get { return new Vector3(radius, radius, radius); } }
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics {
		/// <summary>Every enabled collider that the ray meets, but those that hold its origin.</summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) {
			Vector3 d = direction.normalized;
			float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Engine.Live<Collider>().Where(c => c.enabled)) {
				Vector3 cMin = c.min, cMax = c.max;
				float[] lo = { cMin.x, cMin.y, cMin.z }, hi = { cMax.x, cMax.y, cMax.z };
				float near = 0, far = maxDistance;
				bool inside = true;
				for (int k = 0; k < 3; k++) {
					inside &= o[k] > lo[k] && o[k] < hi[k];
					if (Math.Abs(dir[k]) < 1e-8f) {
						far = o[k] < lo[k] || o[k] > hi[k] ? -1 : far;
					} else {
						float t1 = (lo[k] - o[k]) / dir[k], t2 = (hi[k] - o[k]) / dir[k];
						near = Math.Max(near, Math.Min(t1, t2));
						far = Math.Min(far, Math.Max(t1, t2));
					}
				}
				if (!inside && near <= far) {
					hits.Add(new RaycastHit { collider = c, point = origin + d * near });
				}
			}
			return hits.ToArray();
		}
	}

	public static class Resources {
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		/// <summary>The host's part: makes the object an asset that Load returns under that path.</summary>
		public static void Register(string path, GameObject asset) {
			asset.asset = true;
			assets[path] = asset;
		}
		public static Object Load(string path) {
			return assets.TryGetValue(path, out Object asset) ? asset : null;
		}
		/// <summary>Inactive objects and assets too.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type) {
			return Engine.FindAll(type, true);
		}
	}

	/// <summary>Integer settings, read from the file on first use and written by Save.</summary>
	public static class PlayerPrefs {
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> values;
		public static string path {
			get { return file; }
			set { file = value; values = null; }
		}
		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				}
				return values;
			}
		}
		public static bool HasKey(string key) {
			return Values.ContainsKey(key);
		}
		public static int GetInt(string key) {
			return Values.TryGetValue(key, out int v) ? v : 0;
		}
		public static void SetInt(string key, int value) {
			Values[key] = value;
		}
		public static void Save() {
			File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application {
		public static int targetFrameRate = -1;
		public static void LoadLevel(string name) {
			Engine.RequestLoad(name);
		}
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float time, volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() {
			isPlaying = true;
			Debug.Log("sound: " + clip?.name);
		}
		public void Stop() {
			isPlaying = false;
		}
		public void PlayOneShot(AudioClip oneShot) {
			Debug.Log("sound: " + oneShot?.name);
		}
	}

	public class Material : Object {
		public Color color = Color.white;
	}

	public class Renderer : Behaviour {
		Material shared;
		public Material material {
			get { return shared ?? (shared = new Material()); }
			set { shared = value; }
		}
	}

	public enum CameraClearFlags { Skybox, SolidColor, Depth, Nothing }

	public class Camera : Behaviour {
		public CameraClearFlags clearFlags;
		public Color backgroundColor;
		public int cullingMask = -1;
	}

	public class FlareLayer : Behaviour {
	}

	public class ParticleSystem : Component {
		public bool enableEmission;
	}

	/// <summary>A clip: its length, its named events, and optionally a float field run from 0 to 1.</summary>
	public class AnimationClip {
		public float length;
		public List<(float time, string function)> events = new List<(float, string)>();
		public string phaseField;
	}

	public class Animation : Behaviour {
		public readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		AnimationClip playing;
		float clock;
		int nextEvent;

		public void Play(string name) {
			playing = clips[name];
			clock = 0;
			nextEvent = 0;
		}
		internal void Tick(float dt) {
			if (playing == null || !enabled) {
				return;
			}
			AnimationClip clip = playing;
			clock += dt;
			if (clip.phaseField != null) {
				foreach (Component c in gameObject.components) {
					c.GetType().GetField(clip.phaseField)?.SetValue(c, Mathf.Clamp(clock / clip.length, 0, 1));
				}
			}
			while (playing == clip && nextEvent < clip.events.Count && clip.events[nextEvent].time <= clock + 1e-4f) {
				Engine.SendToObject(gameObject, clip.events[nextEvent++].function);
			}
			if (playing == clip && clock >= clip.length) {
				playing = null;
			}
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName) {
			Engine.RequestLoad(sceneName);
		}
	}
}
