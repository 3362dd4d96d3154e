// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI), which can't run here: plain objects
// with only the members the game calls, one clock (Engine) that the host moves on, and no renderer,
// physics or sound device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public class SerializeField : Attribute {}

	/// <summary>
	/// The host's side of the engine: the clock that runs Invoke calls and tweens when they fall
	/// due, in time order, the messages that the engine sends to scripts, and the scene loader's
	/// setting of serialized fields.
	/// </summary>
	public class Engine {
		class Call {
			public float due;
			public Object owner;
			public string name;
			public Action action;
		}

		static List<Call> pending = new List<Call>();
		public static float time;

		public static void Schedule(Object owner, string name, float delay, Action action) {
			pending.Add(new Call {due = time + delay, owner = owner, name = name, action = action});
		}

		/// <summary>
		/// Drops the owner's pending calls of that name, or all of them when name is null.
		/// </summary>
		public static void Cancel(Object owner, string name) {
			pending.RemoveAll(call => call.owner == owner && (name == null || call.name == name));
		}

		public static void Advance(float seconds) {
			float end = time + seconds;
			while(true) {
				Call next = null;
				foreach(Call call in pending) {
					if(call.due <= end && (next == null || call.due < next.due))
						next = call;
				}
				if(next == null)
					break;
				pending.Remove(next);
				time = next.due;
				next.action();
			}
			time = end;
		}

		/// <summary>
		/// Calls the method on the script, or on each script of a GameObject, where it is written.
		/// </summary>
		public static void Send(Object target, string method) {
			GameObject gameObject = target as GameObject;
			if(gameObject != null) {
				foreach(Component component in gameObject.components.ToArray())
					Send(component, method);
				return;
			}
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(info != null)
				info.Invoke(target, null);
		}

		public static void Set(Object target, string field, object value) {
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
		}
	}

	public class Object {
		public string name;

		/// <summary>
		/// Only GameObjects are copied here: the copy has its own components and children.
		/// </summary>
		public static Object Instantiate(Object original) {
			return ((GameObject)original).Copy();
		}

		/// <summary>
		/// Destroys at once: OnDestroy runs on each script, children first, their pending calls are
		/// dropped, and the object leaves its parent.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject gameObject = (GameObject)obj;
			foreach(Transform child in gameObject.transform.children.ToArray())
				Destroy(child.gameObject);
			foreach(Component component in gameObject.components) {
				Engine.Send(component, "OnDestroy");
				Engine.Cancel(component, null);
			}
			Engine.Cancel(gameObject, null);
			gameObject.transform.SetParent(null, false);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
		}

		public Transform transform {get{return (Transform)components[0];}}

		public void SetActive(bool value) {
			if(active == value)
				return;
			active = value;
			Engine.Send(this, value ? "OnEnable" : "OnDisable");
		}

		public T GetComponent<T>() where T : Component {
			foreach(Component component in components) {
				if(component is T)
					return (T)component;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		internal GameObject Copy() {
			GameObject copy = new GameObject(name);
			copy.active = active;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			foreach(Component component in components) {
				if(component is Transform)
					continue;
				Component clone = component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach(Transform child in transform.children)
				child.gameObject.Copy().transform.SetParent(copy.transform, false);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {get{return gameObject.transform;}}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component Clone() {
			return (Component)MemberwiseClone();
		}
	}

	/// <summary>
	/// Positions are kept as they are set, with no parent space, so worldPositionStays changes
	/// nothing.
	/// </summary>
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		Transform parent;
		internal List<Transform> children = new List<Transform>();

		public void SetParent(Transform parent, bool worldPositionStays) {
			if(this.parent != null)
				this.parent.children.Remove(this);
			this.parent = parent;
			if(parent != null)
				parent.children.Add(this);
		}

		public Transform FindChild(string name) {
			foreach(Transform child in children) {
				if(child.gameObject.name == name)
					return child;
			}
			return null;
		}
	}

	public class MonoBehaviour : Component {
		public void Invoke(string methodName, float time) {
			Engine.Schedule(this, methodName, time, () => Engine.Send(this, methodName));
		}

		public void CancelInvoke(string methodName) {
			Engine.Cancel(this, methodName);
		}
	}

	public class Camera : Component {
		public static Camera main;
		public float orthographicSize = 5;
		public float aspect = 16f / 9;
	}

	/// <summary>
	/// There is no sound device here: a played clip is only kept in played.
	/// </summary>
	public class AudioSource : Component {
		public static List<string> played = new List<string>();

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			played.Add(clip.name);
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	public class Resources {
		/// <summary>
		/// Reads the asset from the Resources folder beside the program, whatever its extension.
		/// </summary>
		public static Object Load(string path) {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.GetFiles(folder, Path.GetFileName(path) + ".*")[0];
			return new TextAsset {text = File.ReadAllText(file)};
		}
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) {
			return ints.ContainsKey(key) ? ints[key] : defaultValue;
		}

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) {return new Vector3(v.x, v.y);}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);}
		public static Vector3 operator -(Vector3 a, Vector3 b) {return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);}
		public static Vector3 operator *(Vector3 a, float d) {return new Vector3(a.x * d, a.y * d, a.z * d);}
		public static implicit operator Vector2(Vector3 v) {return new Vector2(v.x, v.y);}
	}

	/// <summary>
	/// Keeps the angles it was made from; nothing here turns by it.
	/// </summary>
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler(Vector3 euler) {
			return new Quaternion {eulerAngles = euler};
		}
	}

	public struct Rect {
		public Vector2 position, size;

		public Rect(Vector2 position, Vector2 size) {
			this.position = position;
			this.size = size;
		}

		public float width {get{return size.x;}}
		public float height {get{return size.y;}}
	}

	public class Mathf {
		public const float PI = (float)Math.PI;

		public static float Cos(float f) {return (float)Math.Cos(f);}
		public static float Sin(float f) {return (float)Math.Sin(f);}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class InputField : Component {
		public string text;
	}

	public class Toggle : Component {
		public bool isOn;
	}
}
