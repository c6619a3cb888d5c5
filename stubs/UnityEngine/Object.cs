// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and their attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		static int lastId;
		readonly int id = ++lastId;
		internal bool destroyed;
		public virtual string name { get; set; }
		public int GetInstanceID() => id;
		public override string ToString() => name;
		public override bool Equals(object o) => o is Object b ? this == b : o == null && !this;
		public override int GetHashCode() => id;

		public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;
		public static bool operator ==(Object a, Object b) {
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);

		// Takes effect at the end of the frame.
		public static void Destroy(Object o) {
			if (o)
				Host.destroyQueue.Add(o);
		}

		/// <summary>
		/// Only a Prefab works here, since the argument is cast to Prefab and its build delegate is
		/// run; Unity clones any object, component or GameObject.
		/// </summary>
		public static Object Instantiate(Object original) {
			GameObject made = null;
			Host.Build(() => made = ((Prefab)original).build());
			return made;
		}

		public static void DontDestroyOnLoad(Object o) {
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.transform.root.gameObject.keep = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object =>
			Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c => c).ToArray();
		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
	}

	// What Resources.Load hands out for a prefab the host registered; Instantiate builds it.
	public class Prefab : Object {
		internal Func<GameObject> build;
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true, keep;
		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws for a tag not
		/// defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => selfActive;
		public bool activeInHierarchy => selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			if (value == selfActive)
				return;
			bool was = activeInHierarchy;
			selfActive = value;
			if (was != activeInHierarchy)
				foreach (GameObject g in Tree(true))
					foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
						Host.Refresh(m);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null)
					AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Host.Added(c);
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			(includeInactive || activeInHierarchy ? Tree(includeInactive) : Enumerable.Empty<GameObject>()).SelectMany(g => g.components.OfType<T>()).ToArray();

		// This object and its descendants, depth first; inactive subtrees only when asked.
		internal IEnumerable<GameObject> Tree(bool includeInactive) {
			yield return this;
			foreach (Transform c in transform.children.ToList())
				if (includeInactive || c.gameObject.selfActive)
					foreach (GameObject g in c.gameObject.Tree(includeInactive))
						yield return g;
		}

		public bool CompareTag(string t) => tag == t;
		/// <summary>
		/// Only the whole name is matched here, whereas Unity also accepts a path with slashes and
		/// follows it down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

		// Calls the method on every MonoBehaviour of this object, whatever its access.
		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
				received |= Host.Call(m, methodName, value);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public bool CompareTag(string t) => gameObject.CompareTag(t);
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get => on;
			set {
				if (on == value)
					return;
				on = value;
				if (this is MonoBehaviour m)
					Host.Refresh(m);
			}
		}
		public bool isActiveAndEnabled => on && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, live, started;
		internal readonly List<Coroutine> routines = new List<Coroutine>();
		internal readonly List<(string method, float at, float rate)> invokes = new List<(string, float, float)>();

		// Runs to its first yield at once, as Unity does.
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine { owner = this, routine = routine };
			// For an inactive object Unity returns null, while this stub returns a Coroutine
			// already marked done.
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because " + name + " is inactive");
				c.done = true;
				return c;
			}
			routines.Add(c);
			c.Advance();
			return c;
		}

		public void Invoke(string methodName, float time) { invokes.Add((methodName, Time.time + time, -1)); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add((methodName, Time.time + time, repeatRate)); }
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		object waiting;
		float until;
		int frame;

		internal bool Due => waiting is Coroutine c ? c.done : waiting is WaitForSeconds ? Time.time + 1e-4f >= until : Time.frameCount > frame;

		internal void Advance() {
			try {
				if (!routine.MoveNext()) {
					done = true;
					return;
				}
			} catch (Exception e) {
				done = true;
				Host.Exception(e);
				return;
			}
			waiting = routine.Current is IEnumerator nested ? owner.StartCoroutine(nested) : routine.Current;
			if (waiting is WaitForSeconds w)
				until = Time.time + w.seconds;
			frame = Time.frameCount;
		}
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
	public sealed class HideInInspector : Attribute { }
}
