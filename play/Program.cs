// The start: builds the scenes, then runs the commands read from standard input (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		// The PREFS_DIR environment variable wins when set; otherwise the folder is
		// .config/unity3d/DroneGame under the user's home.
		string prefs = Environment.GetEnvironmentVariable("PREFS_DIR")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "DroneGame");
		// An optional first argument picks the scene index to start in, 0 when it is absent; a
		// non-numeric argument makes int.Parse throw before anything runs.
		Game.Start(args.Length > 0 ? int.Parse(args[0]) : 0, prefs);
		// Running an empty command only flushes the buffer, so the log gathered while Start loaded
		// the scene is printed before any input is read.
		Console.Write(Game.Run(""));
		// From here on the host's lines go straight to the console as they are made, while Run
		// still returns the messages Game itself appends.
		Host.Output = Console.WriteLine;
		string line;
		// Stops at end of input or after a quit command.
		while (!Game.Quit && (line = Console.ReadLine()) != null)
			Console.Write(Game.Run(line));
	}
}

public static class Game {
	/// <summary>
	/// Shared buffer for everything a command run produces; Start also routes the host's lines into
	/// it, and Run hands it out and clears it.
	/// </summary>
	static readonly StringBuilder output = new StringBuilder();
	public static bool Quit { get; private set; }

	/// <summary>
	/// The host is reset before anything else, the prefs folder is set before UserPrefs.Load, and
	/// the scenes are registered before LoadScene needs them; a single frame follows the load.
	/// </summary>
	public static void Start(int scene, string prefsFolder) {
		Host.Reset();
		Host.PrefsFolder = prefsFolder;
		Host.Output = line => output.AppendLine(line);
		output.Clear();
		Quit = false;
		UserPrefs.Load();
		Scenes.Register();
		Host.LoadScene(scene);
		Host.Frame();
	}

	// Runs command lines; returns the log they made and what they printed.
	public static string Run(string commands) {
		// Trim also drops a trailing carriage return, so input with Windows line ends reads the
		// same.
		foreach (string line in commands.Split('\n').Select(l => l.Trim())) {
			// Lines after a quit in the same batch are ignored.
			if (Quit)
				break;
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			try {
				// Splits into at most four parts, and the fourth keeps the rest of the line with
				// its spaces: "send Drone SetName big red" gives send, Drone, SetName and "big
				// red".
				Execute(line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries));
			} catch (Exception e) {
				output.AppendLine("error: " + line + ": " + e.Message);
			}
		}
		string text = output.ToString();
		output.Clear();
		return text;
	}

	static void Execute(string[] a) {
		switch (a[0]) {
		case "wait": Host.Run(Number(a[1])); break;
		case "send": Send(a[1], a[2], a.Length > 3 ? a[3] : null); break;
		case "touch": Host.Touch(Number(a[1]), Number(a[2])); break;
		case "release": Host.Release(); break;
		case "tilt": Host.Tilt(Number(a[1])); break;
		case "key": Host.Key(a[1]); break;
		// The first active object of that name gets the rest of the line as its label text; when
		// none is active, First throws and Run logs the error.
		case "type": Named(a[1]).First(g => g.activeInHierarchy).GetComponent<UILabel>().text = string.Join(" ", a.Skip(2)); break;
		case "load": Application.LoadLevel(int.Parse(a[1])); Host.Frame(); Host.Frame(); break;
		case "show": Show(); break;
		case "quit": Quit = true; break;
		default: output.AppendLine("unknown command: " + a[0]); break;
		}
	}

	/// <summary>
	/// Invariant culture keeps "0.5" meaning a half whatever the machine's locale.
	/// </summary>
	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>
	/// Depth-first: each object comes before its children, and inactive ones are included.
	/// </summary>
	static IEnumerable<GameObject> Tree(GameObject go) =>
		new[] { go }.Concat(Enumerable.Range(0, go.transform.childCount).SelectMany(i => Tree(go.transform.GetChild(i).gameObject)));

	/// <summary>
	/// Every object with exactly this name under any root, in root order and then tree order,
	/// whether active or not.
	/// </summary>
	static IEnumerable<GameObject> Named(string name) =>
		Host.Roots().SelectMany(Tree).Where(g => g.name == name);

	// How many objects from the root down are active: an argument object is taken from the active part of the scene first.
	static int ActiveDepth(GameObject go) {
		// Walking up, an inactive object resets the count, so only the unbroken active run from
		// the root counts: root active, child inactive, go active gives 1; three active levels
		// give 3.
		int n = 0;
		for (Transform t = go.transform; t != null; t = t.parent)
			n = t.gameObject.activeSelf ? n + 1 : 0;
		return n;
	}

	static void Send(string name, string method, string arg) {
		// Only an object active in the hierarchy can take the message.
		GameObject go = Named(name).FirstOrDefault(g => g.activeInHierarchy);
		if (go == null) {
			output.AppendLine("no active object " + name);
			return;
		}
		if (arg == null) {
			go.SendMessage(method);
			return;
		}
		// The parameter type comes from the first one-parameter method with that name on any of
		// the object's behaviours or their base classes, public or not; it stays null when none
		// matches, and Value then guesses from the text.
		Type type = go.GetComponents<MonoBehaviour>().SelectMany(m => Methods(m.GetType()))
			.Where(m => m.Name == method && m.GetParameters().Length == 1).Select(m => m.GetParameters()[0].ParameterType).FirstOrDefault();
		go.SendMessage(method, Value(go, arg, type));
	}

	/// <summary>
	/// DeclaredOnly together with the walk up BaseType yields each class's own methods once, all
	/// the way up to System.Object.
	/// </summary>
	static IEnumerable<MethodInfo> Methods(Type t) {
		for (; t != null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				yield return m;
	}

	/// <summary>
	/// Tries the cases in order: number, bool, then an object named by the text. With no known
	/// type, "3" becomes int 3 and "3.5" float 3.5; an int parameter truncates "3.9" to 3; a
	/// Vector2 parameter turns "2" into (2, 0).
	/// </summary>
	static object Value(GameObject go, string arg, Type type) {
		bool number = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float f);
		if (number && (type == typeof(int) || type == null && !arg.Contains('.')))
			return (int)f;
		if (number && (type == typeof(float) || type == null))
			return f;
		if (number && type == typeof(Vector2))
			return new Vector2(f, 0);
		if (bool.TryParse(arg, out bool b) && (type == typeof(bool) || type == null))
			return b;
		// A string parameter never looks up objects; otherwise the object whose active chain from
		// the root is longest wins, and ties keep Named's order.
		GameObject other = type == typeof(string) ? null : Named(arg).OrderByDescending(ActiveDepth).FirstOrDefault();
		// Text that names no object is passed on as it is.
		if (other == null)
			return arg;
		if (type == typeof(Transform))
			return other.transform;
		if (type == typeof(Collision))
			return Hit(go, other);
		// Any Collider type gets the other object's first Collider, which is null if it has none.
		if (type != null && typeof(Collider).IsAssignableFrom(type))
			return other.GetComponent<Collider>();
		return other;
	}

	// What the physics engine would report to go on touching other.
	static Collision Hit(GameObject go, GameObject other) {
		// Either side may lack a collider or a rigidbody; a missing rigidbody counts as standing
		// still.
		Collider mine = go.GetComponent<Collider>(), theirs = other.GetComponent<Collider>();
		Rigidbody a = go.GetComponent<Rigidbody>(), b = other.GetComponent<Rigidbody>();
		// The contact sits at other's position, with the normal pointing from other to go: go at
		// (0,0,0) and other at (0,0,2) give (0,0,-1). Relative velocity is other's velocity minus
		// go's.
		return new Collision {
			gameObject = other, collider = theirs,
			contacts = new[] { new ContactPoint { point = other.transform.position, normal = (go.transform.position - other.transform.position).normalized, thisCollider = mine, otherCollider = theirs } },
			relativeVelocity = (b ? b.velocity : Vector3.zero) - (a ? a.velocity : Vector3.zero)
		};
	}

	static void Show() {
		// A first line with the game state and saved progress, then the tree.
		output.AppendLine("state " + GameManager.Instance.GetCurrentGameState() + " coins " + UserPrefs.totalCoins
			+ " episode " + UserPrefs.currentEpisode + " level " + UserPrefs.currentLevel);
		// Inactive roots are left out along with their subtrees.
		foreach (GameObject root in Host.Roots().Where(g => g.activeSelf))
			Print(root, 0);
	}

	static void Print(GameObject go, int depth) {
		// Two spaces of indent per depth level.
		StringBuilder s = new StringBuilder(new string(' ', depth * 2) + go.name);
		UILabel label = go.GetComponent<UILabel>();
		UISprite sprite = go.GetComponent<UISprite>();
		UIWidget widget = go.GetComponent<UIWidget>();
		UIPanel panel = go.GetComponent<UIPanel>();
		CanvasGroup group = go.GetComponent<CanvasGroup>();
		ArrowHandler arrow = go.GetComponent<ArrowHandler>();
		MyLapandPosition lap = go.GetComponent<MyLapandPosition>();
		Renderer renderer = go.GetComponent<Renderer>();
		if (label)
			s.Append(" \"" + label.text + "\"");
		if (sprite && sprite.spriteName != null)
			s.Append(" sprite " + sprite.spriteName);
		// Alpha comes from the first of widget, panel and canvas group that is present, or 1 with
		// none, and is printed only below 1, e.g. 0.333 as 0.33.
		float alpha = widget ? widget.alpha : panel ? panel.alpha : group ? group.alpha : 1;
		if (alpha < 1)
			s.Append(" alpha " + alpha.ToString("0.##", CultureInfo.InvariantCulture));
		// Position is shown only for bodies, cameras and world markers, to two decimals.
		if (go.GetComponent<Rigidbody>() || go.GetComponent<Camera>() || go.GetComponent<UIToWorldSpace>()) {
			Vector3 p = go.transform.position;
			s.Append(string.Format(CultureInfo.InvariantCulture, " at ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z));
		}
		if (arrow)
			s.Append(" target " + (arrow.target ? arrow.target.name : "none"));
		if (lap)
			s.Append(" checkpoint " + lap.Current_CheckPoint + " lap " + lap.Current_Lap);
		Vector3 r = go.transform.localEulerAngles;
		// Rotation is printed only when it is not zero, to one decimal per axis.
		if (r != Vector3.zero)
			s.Append(string.Format(CultureInfo.InvariantCulture, " turned ({0:0.#}, {1:0.#}, {2:0.#})", r.x, r.y, r.z));
		// Field of view is printed only when it differs from 60.
		if (go.GetComponent<Camera>() && go.GetComponent<Camera>().fieldOfView != 60)
			s.Append(" fov " + go.GetComponent<Camera>().fieldOfView.ToString("0.#", CultureInfo.InvariantCulture));
		if (renderer)
			s.Append(" material " + renderer.material.name + (renderer.enabled ? "" : " hidden"));
		// Only sources that are playing, unmuted and above zero volume are listed; a source
		// without a clip shows an empty name.
		foreach (AudioSource a in go.GetComponents<AudioSource>().Where(a => a.isPlaying && !a.mute && a.volume > 0))
			s.Append(" playing " + (a.clip ? a.clip.name : ""));
		output.AppendLine(s.ToString());
		// Children that are inactive themselves are skipped along with their subtrees.
		for (int i = 0; i < go.transform.childCount; i++)
			if (go.transform.GetChild(i).gameObject.activeSelf)
				Print(go.transform.GetChild(i).gameObject, depth + 1);
	}
}
