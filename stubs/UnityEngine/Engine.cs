// Stand-in for the Unity engine's objects and player loop: scene objects, components, transforms,
// coroutines, box triggers and scene loading, run frame by frame by the example.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(GameObject obj)
		{
			obj.destroyed = true;
			foreach (Transform child in obj.transform.children) Destroy(child.gameObject);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject copy = (original as GameObject ?? (original as Component).gameObject).Copy(null);
			return original is GameObject ? copy as T : copy.transform as T;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate(original);
			Transform transform = (copy as GameObject)?.transform ?? (copy as Component).transform;
			transform.position = position;
			transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		internal bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// No OnEnable or OnDisable is sent on a change, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() where T : class =>
			GetComponent<T>() ?? transform.children.Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);

		/// <summary>Calls the named method, private or public, on every script of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method that no script has is skipped silently; by default Unity's SendMessage logs
			// an error when nothing receives it.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray()) Engine.Send(script, methodName, value);
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		/// <summary>
		/// An undefined tag gives an empty array here, where Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

		internal GameObject Copy(Transform parent)
		{
			// The copy keeps the original's name, whereas Unity's Instantiate appends "(Clone)".
			GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.rotation = transform.rotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components.Where(c => !(c is Transform)))
			{
				Component clone = component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		internal virtual Component Clone() => (Component)MemberwiseClone();
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, started;
		List<KeyValuePair<IEnumerator, float>> routines = new List<KeyValuePair<IEnumerator, float>>();

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Engine.Flags).Invoke(this, null));
		}

		/// <summary>Runs the routine up to its first yield; the frame loop resumes it.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) routines.Add(new KeyValuePair<IEnumerator, float>(routine, Wait(routine)));
		}

		static float Wait(IEnumerator routine) => (routine.Current as WaitForSeconds)?.seconds ?? 0;

		internal void Resume(float deltaTime)
		{
			for (int i = 0; i < routines.Count; i++)
			{
				IEnumerator routine = routines[i].Key;
				float wait = routines[i].Value - deltaTime;
				if (wait > 1e-4f) routines[i] = new KeyValuePair<IEnumerator, float>(routine, wait);
				else if (routine.MoveNext()) routines[i] = new KeyValuePair<IEnumerator, float>(routine, Wait(routine));
				else routines.RemoveAt(i--);
			}
		}

		internal override Component Clone()
		{
			MonoBehaviour clone = (MonoBehaviour)base.Clone();
			clone.routines = new List<KeyValuePair<IEnumerator, float>>();
			clone.awake = clone.started = false;
			return clone;
		}
	}

	/// <summary>A position that follows the parent's, an angle about z in [0, 360), and a scale.</summary>
	public class Transform : Component
	{
		Transform mParent;
		float angle;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return mParent; }
			// The local position is kept, so the world position moves with the new parent; Unity's
			// parent setter keeps the world position.
			set { mParent?.children.Remove(this); mParent = value; value?.children.Add(this); }
		}

		public Vector3 position
		{
			// Children follow only the parent's position, while Unity also applies the parent's
			// rotation and scale.
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}

		public Quaternion rotation
		{
			get { return new Quaternion { eulerAngles = new Vector3(0, 0, angle) }; }
			set { angle = (value.eulerAngles.z % 360 + 360) % 360; }
		}

		public Transform GetChild(int index) => children[index];

		public void Rotate(Vector3 eulers) { rotation = new Quaternion { eulerAngles = new Vector3(0, 0, angle + eulers.z) }; }

		public void Translate(float x, float y, float z) { position += new Vector3(x, y, z); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>The loaded scene and the player loop, which the example drives at 60 frames a second.</summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string sceneToLoad;
		internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static float fixedTime;

		/// <summary>Takes an object and its children out of the scene, to be instantiated later.</summary>
		public static GameObject Prefab(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children) Prefab(child.gameObject);
			return prefab;
		}

		/// <summary>A new process: no scene, no stored values, time running, nothing pressed.</summary>
		public static void Reset()
		{
			objects.Clear();
			touching.Clear();
			sceneToLoad = null;
			fixedTime = 0;
			Time.timeScale = 1;
			PlayerPrefs.DeleteAll();
			Input.keys.Clear();
			Input.touching = false;
			Social.Active = null;
		}

		public static void Frame()
		{
			float deltaTime = Time.timeScale / 60f;
			// Awake waits for the next frame here; Unity runs it as soon as the object is created
			// or instantiated.
			Each(script => { if (!script.awake) { script.awake = true; Send(script, "Awake"); } });
			Each(script => { if (!script.started) { script.started = true; Send(script, "Start"); } });
			for (fixedTime += deltaTime; fixedTime > 0.02f - 1e-5f; fixedTime -= 0.02f)
			{
				Time.deltaTime = 0.02f;
				Each(script => { if (script.started) Send(script, "FixedUpdate"); });
				Triggers();
			}
			Time.deltaTime = deltaTime;
			Each(script => { if (script.started) Send(script, "Update"); });
			Each(script => script.Resume(deltaTime));
			objects.RemoveAll(o => o.destroyed);
			if (sceneToLoad != null)
			{
				objects.Clear();
				touching.Clear();
				scenes[sceneToLoad]();
				sceneToLoad = null;
			}
		}

		static void Each(Action<MonoBehaviour> call)
		{
			foreach (GameObject o in objects.ToArray())
				foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToArray())
					if (o.activeInHierarchy) call(script);
		}

		internal static void Send(MonoBehaviour script, string methodName, object value = null)
		{
			(Type, string) key = (script.GetType(), methodName);
			if (!methods.TryGetValue(key, out MethodInfo method)) methods[key] = method = script.GetType().GetMethod(methodName, Flags);
			method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
		}

		/// <summary>An object with a Rigidbody2D whose box starts to overlap another box: both get OnTriggerEnter2D.</summary>
		static void Triggers()
		{
			Collider2D[] boxes = objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider2D>()).Where(b => b != null).ToArray();
			foreach (Collider2D body in boxes.Where(b => b.GetComponent<Rigidbody2D>() != null))
				foreach (Collider2D other in boxes.Where(b => b != body))
				{
					Vector3 a = body.transform.position, b = other.transform.position;
					// Any two overlapping boxes count, with no trigger flag needed, and no
					// OnTriggerStay2D or OnTriggerExit2D is ever sent, unlike Unity.
					bool overlap = Mathf.Abs(a.x - b.x) < (body.size.x + other.size.x) / 2 && Mathf.Abs(a.y - b.y) < (body.size.y + other.size.y) / 2;
					if (!overlap) touching.Remove((body, other));
					else if (touching.Add((body, other)))
					{
						body.gameObject.SendMessage("OnTriggerEnter2D", other);
						other.gameObject.SendMessage("OnTriggerEnter2D", body);
					}
				}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>At the end of the frame the scene's objects go and the registered scene is built.</summary>
		public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }
	}
}
