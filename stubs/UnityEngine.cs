// Stand-in for the Unity engine, a host that is not rebuilt here: a plain scene of GameObjects, Unity's
// lifecycle calls made by reflection, coroutines, Invoke and a clock that only the host advances
// (Time.Advance). No renderer, physics or audio: what a person would see or hear is printed, a line each.
// Only the members that the scripts and the host's part use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		public static T[] FindObjectsOfType<T>() {
			return GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.Prepend<Object>(g)).OfType<T>().ToArray();
		}
	}
	public class SerializeField : Attribute {}
	public class Sprite : Object {}
	public class AudioClip : Object {}
	public class TextAsset : Object { public string text; }

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> comps = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name, params Type[] components) {
			this.name = name;
			activeSelf = true;
			scene.Add(this);
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			comps.Add(transform);
			foreach (Type t in components.Where(t => t != typeof(RectTransform))) AddComponent(t);
		}
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			comps.Add(c);
			if (activeSelf) Enable(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public T GetComponent<T>() { return comps.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return comps.OfType<T>().ToArray(); }
		public Component GetComponent(Type type) { return comps.FirstOrDefault(type.IsInstanceOfType); }
		public bool CompareTag(string tag) { return this.tag == tag; }
		public static GameObject Find(string name) { return FindObjectsOfType<GameObject>().FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// Unlike Unity, whose SendMessage by default logs an error when no script has the method,
		/// this stub silently skips scripts without it.
		/// </summary>
		public void SendMessage(string method, object value) {
			foreach (MonoBehaviour m in comps.OfType<MonoBehaviour>().ToArray()) Call(m, method, value);
		}
		public void SetActive(bool value) {
			if (value == activeSelf) return;
			activeSelf = value;
			if (!value) Time.routines.RemoveAll(r => r.owner.gameObject == this);
			foreach (MonoBehaviour m in comps.OfType<MonoBehaviour>().ToArray()) {
				if (value) Enable(m); else Call(m, "OnDisable");
			}
		}
		static void Enable(Component c) {
			MonoBehaviour m = c as MonoBehaviour;
			if (m == null) return;
			if (!m.awoken) {
				m.awoken = true;
				Call(m, "Awake");
				Time.starting.Add(m);
			}
			Call(m, "OnEnable");
		}
		// Calls a script's method by name, private allowed, as the engine's messages do; nothing when it has none.
		internal static object Call(object target, string method, params object[] args) {
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return info == null ? null : info.Invoke(target, info.GetParameters().Length == 0 ? null : args);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}
	public class MonoBehaviour : Component {
		internal bool awoken;
		public void StartCoroutine(IEnumerator routine) { Time.Run(this, null, routine); }
		public void StartCoroutine(string method) { Time.Run(this, method, (IEnumerator)GameObject.Call(this, method)); }
		public void StopCoroutine(string method) { Time.routines.RemoveAll(r => r.owner == this && r.name == method); }
		public void Invoke(string method, float time) { Time.Run(this, "Invoke " + method, Later(method, time)); }
		public void CancelInvoke() { Time.routines.RemoveAll(r => r.owner == this && r.name != null && r.name.StartsWith("Invoke ")); }
		IEnumerator Later(string method, float time) {
			yield return new WaitForSeconds(time);
			GameObject.Call(this, method);
		}
	}
	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator steps; public double at; }
		internal static List<Routine> routines = new List<Routine>();
		internal static List<MonoBehaviour> starting = new List<MonoBehaviour>();
		static double now;
		/// <summary>
		/// A fixed frame length here, 1/targetFrameRate or 1/30 when unset, where Unity measures
		/// each frame's real time.
		/// </summary>
		public static float deltaTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }
		/// <summary>Called each frame after the scripts: tweens hang on it.</summary>
		public static event Action frame;

		internal static void Run(MonoBehaviour owner, string name, IEnumerator steps) {
			Routine r = new Routine { owner = owner, name = name, steps = steps };
			routines.Add(r);
			Step(r);
		}
		static void Step(Routine r) {
			if (!r.steps.MoveNext()) {
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			// yield null resumes on the next frame, a wait on the first frame at or past its end.
			r.at = now + (wait == null ? deltaTime / 2 : wait.seconds - 1e-4);
		}
		internal static void Clear() {
			routines.Clear();
			starting.Clear();
			frame = null;
		}
		/// <summary>The host's call: game time passes by seconds, a frame of 1/targetFrameRate at a time, running
		/// what falls due (Start first, then Update, coroutines and Invoke, then tweens).</summary>
		public static void Advance(float seconds) {
			double end = now + seconds - 1e-4;
			while (true) {
				foreach (MonoBehaviour m in starting.ToArray()) {
					if (m.gameObject.activeInHierarchy && starting.Remove(m)) GameObject.Call(m, "Start");
				}
				if (now >= end) return;
				now += deltaTime;
				foreach (MonoBehaviour m in Object.FindObjectsOfType<MonoBehaviour>()) GameObject.Call(m, "Update");
				foreach (Routine r in routines.ToArray()) {
					if (r.at <= now && routines.Contains(r)) Step(r);
				}
				if (frame != null) frame();
			}
		}
	}

	public static class Application {
		public static int targetFrameRate;
		public static void OpenURL(string url) { Console.WriteLine("open " + url); }
		public static void Quit() {
			foreach (MonoBehaviour m in Object.FindObjectsOfType<MonoBehaviour>()) GameObject.Call(m, "OnApplicationQuit");
		}
	}
	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		/// <summary>
		/// NextDouble stays below 1, so this never returns max, while Unity's float Range can.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}
	/// <summary>Reads text assets from the folder that the host names.</summary>
	public static class Resources {
		public static string folder = "Resources";
		public static T Load<T>(string path) where T : Object {
			// Unity loads from the project's built assets; this stub reads the first disk file
			// named path, any extension, under folder, and yields only TextAsset.
			string file = Directory.GetFiles(Path.Combine(folder, Path.GetDirectoryName(path)), Path.GetFileName(path) + ".*").FirstOrDefault();
			return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator *(Vector2 v, float f) { return new Vector2(v.x * f, v.y * f); }
	}
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	}
	public class Transform : Component {
		/// <summary>
		/// A plain field here that parenting does not change, unlike Unity, where position is the
		/// world position derived through the parents.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public void SetParent(Transform value) {
			if (parent != null) parent.children.Remove(this);
			parent = value;
			if (value != null) value.children.Add(this);
		}
		public Transform GetChild(int index) { return children[index]; }
	}
	public class RectTransform : Transform {
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}
	public class SpriteRenderer : Component { public Sprite sprite; }
	public class AudioSource : Component {
		public float volume = 1;
		public void PlayOneShot(AudioClip clip, float volumeScale) {
			if (volume * volumeScale > 0) Console.WriteLine("sound " + clip.name);
		}
	}
	public class Animator : Component {
		public void SetTrigger(string name) { Console.WriteLine(gameObject.name + " animation " + name); }
	}
	public struct AnimatorStateInfo {}
	public abstract class StateMachineBehaviour {
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {}
	}
	public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4 }
	public class Rigidbody2D : Component {
		public RigidbodyConstraints2D constraints;
		public Vector2 force;
		public void AddForce(Vector2 force) { this.force = force; }
	}
	public class Collider2D : Component { public bool isTrigger; }
	public class CircleCollider2D : Collider2D {}
	public class Collision2D {
		public GameObject gameObject { get; private set; }
		public Collision2D(GameObject other) { gameObject = other; }
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text = ""; }
	public class Button : Component { public bool interactable = true; }
	public class Image : Component {
		public Sprite sprite;
		float fill = 1;
		public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {}
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>Set by the host: builds scene n.</summary>
		public static Action<int> loader;
		/// <summary>
		/// Unity loads a scene on the next frame; this stub clears all objects, routines and tweens
		/// and builds the new scene at once, inside the call.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex) {
			GameObject.scene.Clear();
			Time.Clear();
			Console.WriteLine("scene " + sceneBuildIndex + " loaded");
			loader(sceneBuildIndex);
		}
	}
}
