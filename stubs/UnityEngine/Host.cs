// Stand-in for Unity's player loop (Host), with Time, Input, Screen, Debug, Resources, Application and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	// The host's side, not Unity API: scenes, resources, frames, input and the log.
	public static class Host {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
		static int building, sceneToLoad = -1;
		public static readonly List<string> Errors = new List<string>();
		public static Action<string> Output;
		public static string PrefsFolder = ".";

		public static void RegisterScene(int index, Action build) { scenes[index] = build; }
		public static void RegisterPrefab(string path, Func<GameObject> build) { resources[path] = new Prefab { name = path, build = build }; }
		public static List<GameObject> Roots() => objects.Where(g => g.transform.parent == null).ToList();

		public static void LoadScene(int index) {
			Application.loadedLevel = index;
			Build(scenes[index]);
		}
		internal static void RequestLoad(int index) { sceneToLoad = index; }

		// Objects made while building wake together once the build is done, as a loaded scene does.
		internal static void Build(Action build) {
			building++;
			try {
				build();
			} catch (Exception e) {
				Exception(e);
			} finally {
				building--;
			}
			if (building == 0) {
				List<MonoBehaviour> woken = pending.ToList();
				pending.Clear();
				woken.ForEach(Refresh);
			}
		}

		internal static void Added(Component c) {
			if (!(c is MonoBehaviour m))
				return;
			behaviours.Add(m);
			if (building > 0)
				pending.Add(m);
			else
				Refresh(m);
		}

		// Brings a behaviour's Awake, OnEnable and OnDisable up to date with its object's state.
		internal static void Refresh(MonoBehaviour m) {
			if (building > 0 || m.destroyed)
				return;
			if (!m.gameObject.activeInHierarchy) {
				m.routines.Clear();
				if (m.live) {
					m.live = false;
					Call(m, "OnDisable");
				}
				return;
			}
			if (!m.awoken) {
				m.awoken = true;
				Call(m, "Awake");
			}
			if (m.enabled != m.live && !m.destroyed) {
				m.live = m.enabled;
				Call(m, m.live ? "OnEnable" : "OnDisable");
			}
		}

		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		// Calls a method by name, whatever its access, with the value when it takes one; false when there is none.
		internal static bool Call(MonoBehaviour m, string name, object value = null) {
			Type type = m.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo[] found)) {
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(i => i.Name == name && i.GetParameters().Length <= 1));
				methods[(type, name)] = found = list.ToArray();
			}
			if (found.Length == 0)
				return false;
			MethodInfo method = found.FirstOrDefault(i => (value == null) == (i.GetParameters().Length == 0)) ?? found[0];
			try {
				method.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Exception(e.InnerException);
			} catch (Exception e) {
				Exception(e);
			}
			return true;
		}

		internal static void Exception(Exception e) {
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
		}

		internal static void Write(string line, bool error) {
			if (error)
				Errors.Add(line);
			Output?.Invoke(line);
		}

		public static void Run(float seconds) {
			for (int i = Mathf.RoundToInt(seconds * 60); i > 0; i--)
				Frame();
		}

		public static void Frame() {
			// Every frame lasts exactly 1/60 s of unscaled time, unlike Unity, where the delta is
			// the measured frame time.
			Time.unscaledDeltaTime = 1 / 60f;
			Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
			foreach (MonoBehaviour m in behaviours.ToList())
				if (m.live && !m.started && !m.destroyed) {
					m.started = true;
					Call(m, "Start");
				}
			if (Time.timeScale > 0) {
				// FixedUpdate runs once per frame with the frame's delta, while Unity runs it on
				// its own fixed step, zero or more times a frame.
				Every("FixedUpdate");
				foreach (Rigidbody r in objects.ToList().SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
					r.Step(Time.deltaTime);
			}
			Every("Update");
			// Time.time moves on here, so invokes and LateUpdate see a later value than Update
			// did, whereas Unity keeps it fixed through a frame.
			Time.time += Time.deltaTime;
			Time.unscaledTime += Time.unscaledDeltaTime;
			foreach (MonoBehaviour m in behaviours.ToList()) {
				foreach (var i in m.invokes.ToList())
					if (!m.destroyed && i.at <= Time.time + 1e-4f && m.invokes.Remove(i)) {
						if (i.rate >= 0)
							m.invokes.Add((i.method, i.at + i.rate, i.rate));
						Call(m, i.method);
					}
				foreach (Coroutine c in m.routines.ToList())
					if (!c.done && c.Due && m.routines.Contains(c))
						c.Advance();
				m.routines.RemoveAll(c => c.done);
			}
			Every("LateUpdate");
			foreach (AudioSource a in objects.SelectMany(g => g.components.OfType<AudioSource>()))
				a.Tick();
			EndOfFrame();
			Time.frameCount++;
		}

		static void Every(string message) {
			foreach (MonoBehaviour m in behaviours.ToList())
				if (m.live && m.started && !m.destroyed)
					Call(m, message);
		}

		static void EndOfFrame() {
			while (destroyQueue.Count > 0) {
				List<Object> doomed = destroyQueue.Distinct().ToList();
				destroyQueue.Clear();
				Kill(doomed);
			}
			if (sceneToLoad >= 0) {
				int index = sceneToLoad;
				sceneToLoad = -1;
				Kill(Roots().Where(g => !g.keep).Cast<Object>().ToList());
				LoadScene(index);
			}
		}

		// Every OnDisable and OnDestroy runs while all the doomed objects still stand, then they go.
		static void Kill(List<Object> doomed) {
			List<GameObject> gone = doomed.OfType<GameObject>().Where(g => g).SelectMany(g => g.Tree(true)).Distinct().ToList();
			List<Component> parts = gone.SelectMany(g => g.components).Concat(doomed.OfType<Component>().Where(c => c)).Distinct().ToList();
			foreach (MonoBehaviour m in parts.OfType<MonoBehaviour>())
				if (m.live) {
					m.live = false;
					Call(m, "OnDisable");
				}
			foreach (MonoBehaviour m in parts.OfType<MonoBehaviour>())
				if (m.awoken)
					Call(m, "OnDestroy");
			foreach (Component c in parts) {
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour m) {
					behaviours.Remove(m);
					m.routines.Clear();
					m.invokes.Clear();
				}
			}
			foreach (GameObject g in gone) {
				g.destroyed = true;
				objects.Remove(g);
				if (!gone.Contains(g.transform.parent?.gameObject))
					g.transform.parent?.children.Remove(g.transform);
			}
		}

		public static void Touch(float x, float y) {
			Input.mousePosition = new Vector3(x, y, 0);
			if (!Input.held)
				Input.pressFrame = Time.frameCount;
			Input.held = true;
		}
		public static void Release() { Input.held = false; }
		public static void Tilt(float x) { Input.acceleration = new Vector3(x, Input.acceleration.y, Input.acceleration.z); }
		public static void Key(string key) { Input.keyFrames[key] = Time.frameCount; }

		// Clears every object and all engine state (tests start each scene afresh).
		public static void Reset() {
			foreach (GameObject g in objects)
				g.destroyed = true;
			foreach (MonoBehaviour m in behaviours)
				m.destroyed = true;
			objects.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
			pending.Clear();
			sceneToLoad = -1;
			Errors.Clear();
			Time.timeScale = 1;
			Time.time = 0;
			Input.held = false;
			Input.acceleration = Vector3.zero;
			PlayerPrefs.values = null;
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1;
	}

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public static class Input {
		internal static bool held;
		internal static int pressFrame = -1;
		internal static readonly Dictionary<string, int> keyFrames = new Dictionary<string, int>();
		public static Vector3 acceleration { get; internal set; }
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Always LandscapeLeft, whereas Unity reports the device's actual orientation.
		/// </summary>
		public static DeviceOrientation deviceOrientation => DeviceOrientation.LandscapeLeft;
		/// <summary>
		/// The button argument is ignored, so one touch stands for every button, where Unity tells
		/// the buttons apart.
		/// </summary>
		public static bool GetMouseButton(int button) => held;
		public static bool GetMouseButtonDown(int button) => held && pressFrame == Time.frameCount;
		public static bool GetKeyDown(string key) => keyFrames.TryGetValue(key, out int f) && f == Time.frameCount;
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1920×1080 and writable, whereas Unity's values are the real display size and
		/// read-only.
		/// </summary>
		public static int width = 1920, height = 1080;
	}

	public static class Debug {
		public static void Log(object message) { Host.Write(message?.ToString(), false); }
		public static void LogError(object message) { Host.Write("error: " + message, true); }
	}

	public static class Resources {
		public static Object Load(string path) => Host.resources.TryGetValue(path, out Object o) ? o : null;
		/// <summary>
		/// Does nothing and returns nothing, while Unity frees unreferenced assets and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		// As in Unity, the scene changes at the end of the frame.
		public static void LoadLevel(int index) { Host.RequestLoad(index); }
	}

	// Keeps the values in the file "prefs" of Host.PrefsFolder, a line "key=value" each.
	public static class PlayerPrefs {
		internal static Dictionary<string, string> values;
		static string File => Path.Combine(Host.PrefsFolder, "prefs");
		static Dictionary<string, string> Values => values ??= System.IO.File.Exists(File)
			? System.IO.File.ReadAllLines(File).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string s) && int.TryParse(s, out int v) ? v : defaultValue;
		/// <summary>
		/// Changes stay in memory until Save writes the file, while Unity also writes PlayerPrefs
		/// out when the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void Save() {
			Directory.CreateDirectory(Host.PrefsFolder);
			System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "=" + p.Value));
		}
	}
}
