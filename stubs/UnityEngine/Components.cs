// Stand-in for Unity's built-in components: physics, rendering, particles, audio, camera and canvas group.
using System;
using System.Linq;

namespace UnityEngine {
	[Flags]
	public enum RigidbodyConstraints {
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	// Moves by its velocity each fixed step; there is no gravity, and the host delivers contacts.
	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

		bool Frozen(RigidbodyConstraints c) => (constraints & c) != 0;
		internal void Step(float dt) {
			if (isKinematic || !gameObject.activeInHierarchy)
				return;
			velocity = new Vector3(Frozen(RigidbodyConstraints.FreezePositionX) ? 0 : velocity.x, Frozen(RigidbodyConstraints.FreezePositionY) ? 0 : velocity.y, Frozen(RigidbodyConstraints.FreezePositionZ) ? 0 : velocity.z);
			position += velocity * dt;
			// Freezing any one rotation axis stops all rotation here, whereas Unity freezes only
			// the axes named.
			if (Frozen(RigidbodyConstraints.FreezeRotation))
				angularVelocity = Vector3.zero;
			if (angularVelocity != Vector3.zero)
				rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * rotation;
		}
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger;
	}
	public class BoxCollider : Collider { }

	public struct ContactPoint {
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider thisCollider { get; set; }
		public Collider otherCollider { get; set; }
	}

	// Made by the host when it delivers a collision.
	public class Collision {
		public GameObject gameObject { get; set; }
		public Collider collider { get; set; }
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
		public Vector3 relativeVelocity { get; set; }
	}

	public struct LayerMask {
		public int value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		public static implicit operator int(LayerMask m) => m.value;
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		/// <summary>
		/// Only built-in layer names resolve and any other gives -1, where Unity also resolves
		/// layers named in the project settings.
		/// </summary>
		public static int NameToLayer(string layerName) => Array.IndexOf(builtIn, layerName);
	}

	public struct RaycastHit {
		public float distance { get; set; }
	}

	// No geometry stands here, so a ray hits nothing.
	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = default;
			return false;
		}
	}

	public class Texture : Object { }

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		Material[] mats = { new Material { name = "Default-Material" } };
		public bool enabled { get; set; } = true;
		/// <summary>
		/// Returns the stored material itself, while Unity's getter hands back a per-renderer copy
		/// the first time it is read.
		/// </summary>
		public Material material { get => mats[0]; set => mats[0] = value; }
		public Material[] materials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public bool enableEmission { get; set; } = true;
		public void Play() {
			isPlaying = true;
			Debug.Log("effect: " + name);
		}
	}

	public class AudioClip : Object {
		/// <summary>
		/// Every clip lasts one second unless set, where Unity's read-only length is the clip's
		/// real duration.
		/// </summary>
		public float length = 1;
	}

	// Plays nothing aloud: the log tells what sounds, and isPlaying what still does.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool mute, loop;
		public bool isPlaying { get; private set; }
		float end;

		public void Play() {
			if (!isActiveAndEnabled)
				return;
			isPlaying = true;
			end = loop || clip == null ? float.MaxValue : Time.unscaledTime + clip.length;
			Say(clip);
		}
		public void Stop() { isPlaying = false; }
		void Say(AudioClip c) {
			if (!mute && volume > 0)
				Debug.Log("sound: " + name + (c == null ? "" : "/" + c.name));
		}
		internal void Tick() {
			if (isPlaying && Time.unscaledTime >= end)
				isPlaying = false;
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

		public Vector3 WorldToViewportPoint(Vector3 p) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * l.z * 2, aspect = (float)Screen.width / Screen.height;
			return new Vector3(0.5f + l.x / (h * aspect), 0.5f + l.y / h, l.z);
		}
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
	}
}
