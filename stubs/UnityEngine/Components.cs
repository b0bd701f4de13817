// Stand-in for the Unity engine: built-in components (renderers and Material, particles, 2D physics values,
// audio, Animation/Animator, Camera). No rendering, sound or physics simulation happens.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Vector2 mainTextureOffset;
		public Material() { name = "Default-Material"; }
		public Material(Material source) {
			name = source.name;
			foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
			mainTextureOffset = source.mainTextureOffset;
		}
		public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : new Color(0, 0, 0, 0);
		public void SetColor(string propertyName, Color c) => colors[propertyName] = c;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		Material mat;
		[NonSerialized] Renderer matOwner;
		public Material material {
			get { if (matOwner != this) { mat = mat != null ? new Material(mat) { name = mat.name + " (Instance)" } : new Material(); matOwner = this; } return mat; }
		}
	}
	public class SpriteRenderer : Renderer { public Color color = Color.white; public Sprite sprite; }
	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }
	public class TrailRenderer : Renderer { }
	public class LineRenderer : Renderer {
		Vector3[] points = new Vector3[2];
		public void SetPosition(int index, Vector3 position) => points[index] = position;
		public Vector3 GetPosition(int index) => points[index];
	}

	public class ParticleSystem : Component {
		public float emissionRate = 10;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1, gravityScale = 1, drag;
		/// <summary>
		/// This changes velocity at once by force / mass * fixedDeltaTime, while Unity applies the
		/// force during its next physics step and its simulation then moves the body.
		/// </summary>
		public void AddForce(Vector2 force) => velocity += force / mass * Time.fixedDeltaTime;
	}
	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }
	public class EdgeCollider2D : Collider2D { }
	public class Collision2D {
		public Collision2D(GameObject other) {
			gameObject = other; transform = other.transform;
		}
		public GameObject gameObject { get; }
		public Transform transform { get; }
	}

	public class AudioSource : Behaviour {
		public float pitch = 1, volume = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, since no sound plays, while in Unity it turns false
		/// once the clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}
	public class AudioListener : Behaviour { public static float volume = 1; }

	public class AnimationClip : Object { public float length = 1; }
	public class AnimationState {
		public string name;
		public AnimationClip clip;
		public float time, speed = 1;
		public bool enabled;
		public float length => clip != null ? clip.length : 0;
	}
	public class Animation : Behaviour {
		readonly List<AnimationState> states = new List<AnimationState>();
		AnimationClip defaultClip;
		public bool playAutomatically = true;
		public AnimationClip clip { get => defaultClip ?? states.FirstOrDefault()?.clip; set => defaultClip = value; }
		public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);
		public void AddClip(AnimationClip clip, string newName) {
			var s = this[newName];
			if (s == null) states.Add(new AnimationState { name = newName, clip = clip }); else s.clip = clip;
		}
		public bool isPlaying => states.Any(s => s.enabled);
		public bool IsPlaying(string name) => this[name]?.enabled == true;
		public bool Play() {
			var c = clip;
			if (c == null) return false;
			var s = states.FirstOrDefault(x => x.clip == c);
			if (s == null) states.Add(s = new AnimationState { name = c.name, clip = c });
			return Play(s.name);
		}
		public bool Play(string animation) {
			var s = this[animation];
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (var x in states) x.enabled = false;
			s.enabled = true; s.time = 0;
			return true;
		}
		internal override void Tick(float dt) {
			foreach (var s in states.Where(s => s.enabled)) {
				s.time += dt * s.speed;
				if (s.time >= s.length) { s.time = s.length; s.enabled = false; }
			}
		}
		internal override void OnEngineEnable() { if (playAutomatically) Play(); }
	}
	public class Animator : Behaviour {
		public readonly List<string> triggers = new List<string>();
		/// <summary>
		/// This only appends the name to triggers, while Unity's Animator passes the trigger to its
		/// state machine.
		/// </summary>
		public void SetTrigger(string name) => triggers.Add(name);
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public float aspect { get => Screen.width / (float)Screen.height; }
		/// <summary>
		/// This treats the camera as orthographic and unrotated, while Unity uses the camera's real
		/// projection and rotation.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) {
			var c = transform.position; float h = orthographicSize, w = h * aspect;
			return new Vector3((p.x - c.x + w) / (2 * w) * Screen.width, (p.y - c.y + h) / (2 * h) * Screen.height, p.z - c.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) {
			var c = transform.position; float h = orthographicSize, w = h * aspect;
			return new Vector3(c.x + (s.x / Screen.width * 2 - 1) * w, c.y + (s.y / Screen.height * 2 - 1) * h, c.z + s.z);
		}
	}
}
