// A stand-in for the part of the Unity engine API that src/ calls, not the engine: the host (example/) runs the frames.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;
		public bool destroyed;

		/// <summary>
		/// Marks the object, and a GameObject's components, destroyed at once, so they test as null
		/// later in the same frame; Unity defers destruction until after the current update loop.
		/// </summary>
		public static void Destroy(Object obj) {
			obj.destroyed = true;
			GameObject gameObject = obj as GameObject;
			// ReferenceEquals, since == already counts the destroyed object as null.
			if (!ReferenceEquals(gameObject, null)) {
				foreach (Component component in gameObject.components) {
					component.destroyed = true;
				}
			}
			Console.WriteLine("destroy " + obj.name);
		}

		// As in Unity, a destroyed Object counts as null.
		public static implicit operator bool(Object obj) {
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}
		public static bool operator ==(Object a, Object b) {
			if (!a || !b) {
				return !a && !b;
			}
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}
		public override bool Equals(object other) {
			return base.Equals(other);
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}

	public class GameObject : Object {
		// Every GameObject of the scene, in the order they were made.
		public static List<GameObject> scene = new List<GameObject>();
		public int layer;
		public Transform transform;
		public List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.name = name;
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() where T : Component {
			foreach (Component component in components) {
				if (component is T) {
					return (T)component;
				}
			}
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		public static void print(object message) {
			Console.WriteLine(message);
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parentTransform;
		List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return parentTransform; }
			// Keeps localPosition, so the world position shifts with the new parent, a null value
			// throws and the old parent keeps the child; Unity keeps the world position, accepts
			// null and unlinks the old parent.
			set { parentTransform = value; value.children.Add(this); }
		}
		public Vector3 position {
			// Adds only the parent's position, while Unity also applies the parent's rotation and
			// scale.
			get { return parent ? parent.position + localPosition : localPosition; }
			set { localPosition = parent ? value - parent.position : value; }
		}
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}
		public void Translate(Vector3 translation) {
			localPosition += translation;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 up = new Vector3(0, 1, 0);
		public static Vector3 down = new Vector3(0, -1, 0);

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Distance(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { LayerMask mask; mask.value = value; return mask; }
	}

	public enum KeyCode { Space, J, DownArrow, Escape, Mouse0, Mouse1 }

	// The host sets this state each frame from its input line.
	public static class Input {
		public static float horizontal;
		public static List<KeyCode> down = new List<KeyCode>(), up = new List<KeyCode>(), held = new List<KeyCode>();

		/// <summary>
		/// Ignores the axis name and returns the raw value, while Unity reads the named axis and
		/// eases keyboard input through its axis settings.
		/// </summary>
		public static float GetAxis(string axisName) { return horizontal; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }
	}

	public static class Time {
		public static float deltaTime, time;
		public static float timeScale = 1;
	}

	public static class Screen {
		public static int width = 1024, height = 768;
	}

	public static class Application {
		// Left for the host, which switches scenes or ends after the frame.
		public static string levelToLoad;
		public static bool quitting;

		public static void LoadLevel(string name) {
			Console.WriteLine("load " + name);
			levelToLoad = name;
		}
		public static void Quit() {
			Console.WriteLine("quit");
			quitting = true;
		}
	}

	// There is no renderer: only Button does anything, against this frame's left click.
	public static class GUI {
		public static GUISkin skin;
		public static Vector2? click;

		public static void DrawTexture(Rect position, Texture image) { }
		public static void Box(Rect position, string text) { }
		public static bool Button(Rect position, Texture image) {
			return click != null && click.Value.x >= position.x && click.Value.x <= position.x + position.width
				&& click.Value.y >= position.y && click.Value.y <= position.y + position.height;
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object {
		public float length = 1;
	}
	public class GUISkin : Object { }
	public class GUIText : Behaviour { }

	public class Animator : Behaviour {
		public Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public bool GetBool(string name) {
			object value;
			return parameters.TryGetValue(name, out value) && (bool)value;
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1;

		// Unity's default force mode over one physics step of 0.02 s.
		public void AddForce(Vector2 force) {
			velocity += force * (0.02f / mass);
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 size = new Vector2(1, 1);

		// How far a point lies outside this box grown by margin on each side, per axis (0 inside).
		public Vector2 Gap(Vector2 point, Vector2 margin) {
			Vector3 centre = transform.position;
			return new Vector2(Math.Max(Math.Abs(point.x - centre.x) - size.x / 2 - margin.x, 0),
				Math.Max(Math.Abs(point.y - centre.y) - size.y / 2 - margin.y, 0));
		}
	}

	public class Collision2D {
		// The other object in the contact.
		public GameObject gameObject;
	}

	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0, -9.81f);

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) {
			foreach (GameObject gameObject in GameObject.scene) {
				foreach (Component component in gameObject.components) {
					Collider2D collider = component as Collider2D;
					if (collider && (layerMask & 1 << gameObject.layer) != 0) {
						Vector2 gap = collider.Gap(point, new Vector2(0, 0));
						if (gap.x * gap.x + gap.y * gap.y <= radius * radius) {
							return collider;
						}
					}
				}
			}
			return null;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		float end;

		public bool isPlaying { get { return Time.time < end; } }
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound " + clip.name); }
		/// <summary>
		/// The delay is ignored; Unity holds the start back by that many samples.
		/// </summary>
		public void Play(ulong delay) {
			end = Time.time + clip.length;
			Console.WriteLine("sound " + clip.name);
		}
	}

	public class RequireComponent : Attribute {
		/// <summary>
		/// Does nothing, so AddComponent never adds the required component as Unity does.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}

	public class ExecuteInEditMode : Attribute { }
}
