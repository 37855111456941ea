// Stand-in for the Unity engine: only the members that the game's scripts call, plus the
// Engine class through which a host plays the engine's part (frames, messages, scene loads).
// Nothing is drawn, simulated or heard: sounds print a line, physics only adds impulses.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	////////////////////
	// Objects
	////////////////////

	public class Object
	{
		public string name = "";
		internal bool m_destroyed;

		// False for null and for destroyed objects, as Unity's
		public static implicit operator bool(Object a_obj)
		{
			// Unlike Unity, == is not overloaded here, so a destroyed object still compares
			// unequal to null; only this bool test treats it as gone.
			return a_obj != null && !a_obj.m_destroyed;
		}

		// Carried out at the end of the frame
		public static void Destroy(Object a_obj)
		{
			if(a_obj && !Engine.s_toDestroy.Contains(a_obj))
				Engine.s_toDestroy.Add(a_obj);
		}

		public static void DontDestroyOnLoad(Object a_obj)
		{
			GameObject go = a_obj as GameObject ?? (a_obj as Component).gameObject;
			go.m_keep = true;
		}

		/// <summary>
		/// Only a Material or a GameObject can be copied here; a component as original throws an
		/// InvalidCastException, where Unity clones its whole GameObject and returns the copied
		/// component.
		/// </summary>
		public static Object Instantiate(Object a_original)
		{
			if(a_original is Material)
				return new Material((Material)a_original);

			GameObject copy = Copy((GameObject)a_original);
			copy.name = a_original.name + "(Clone)";
			return copy;
		}

		public static Object Instantiate(Object a_original, Vector3 a_position, Quaternion a_rotation)
		{
			GameObject copy = (GameObject)Instantiate(a_original);
			copy.transform.position = a_position;
			copy.transform.rotation = a_rotation;
			return copy;
		}

		// Copies a GameObject with its components and children
		static GameObject Copy(GameObject a_original)
		{
			GameObject copy = new GameObject(a_original.name);
			copy.tag = a_original.tag;
			copy.transform.position = a_original.transform.position;
			copy.transform.rotation = a_original.transform.rotation;
			copy.transform.localScale = a_original.transform.localScale;

			foreach(Component c in a_original.m_components)
			{
				if(!(c is Transform))
					copy.Attach(c.Copy());
			}

			foreach(Transform child in a_original.transform.m_children)
				Copy(child.gameObject).transform.parent = copy.transform;

			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> m_components = new List<Component>();
		internal bool m_keep;

		public GameObject(string a_name)
		{
			name = a_name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() where T : Component
		{
			return (T)m_components.Find(c => c is T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Unity runs Awake inside AddComponent before it returns; here Awake waits for the
			// next RunFrame.
			return (T)Attach(new T());
		}

		internal Component Attach(Component a_component)
		{
			a_component.gameObject = this;
			a_component.m_destroyed = false;
			m_components.Add(a_component);
			MonoBehaviour b = a_component as MonoBehaviour;

			// A new or copied script gets Awake and Start on the next frame
			if(b != null)
			{
				b.m_started = false;
				Engine.s_awaiting.Add(b);
			}

			return a_component;
		}

		public void SendMessage(string a_method)
		{
			Engine.Send(this, a_method, new object[0], true);
		}

		public void SendMessage(string a_method, object a_value)
		{
			Engine.Send(this, a_method, new object[] { a_value }, true);
		}

		public static GameObject FindWithTag(string a_tag)
		{
			// A tag that no object bears, or one never defined, gives null here, where Unity
			// throws for a tag not defined in the project.
			return Engine.objects.Find(go => go.tag == a_tag);
		}
	}

	////////////////////
	// Components
	////////////////////

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// MemberwiseClone is shallow: fields pointing at objects inside the copied hierarchy still
		/// point at the originals and collections are shared, whereas Unity's Instantiate remaps
		/// such references to the copies.
		/// </summary>
		internal virtual Component Copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_started;

		public static void print(object a_message)
		{
			Console.WriteLine(a_message);
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// Plain fields with no hierarchy math: moving or rotating a parent does not move its
		/// children, unlike Unity's world-space position.
		/// </summary>
		public Vector3 position;
		/// <summary>
		/// Starts as all zeros, not the identity rotation that Unity gives a new Transform.
		/// </summary>
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> m_children = new List<Transform>();
		Transform m_parent;

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if(m_parent != null)
					m_parent.m_children.Remove(this);

				m_parent = value;

				if(m_parent != null)
					m_parent.m_children.Add(this);
			}
		}

		public int childCount { get { return m_children.Count; } }

		public int GetChildCount()
		{
			return childCount;
		}

		public Transform GetChild(int a_index)
		{
			return m_children[a_index];
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		/// <summary>
		/// ForceMode.Force leaves the velocity unchanged here, where Unity applies it over the
		/// physics step.
		/// </summary>
		public void AddForce(Vector3 a_force, ForceMode a_mode)
		{
			// A mass of 1: an impulse is a change of velocity
			if(a_mode == ForceMode.Impulse)
				velocity = velocity + a_force;
		}
	}

	public enum ForceMode
	{
		Force,
		Impulse
	}

	public class Collision
	{
		public GameObject gameObject;

		public Collision(GameObject a_other)
		{
			gameObject = a_other;
		}
	}

	// The speaker's stand-in: a sound prints a line and plays for m_clipFrames frames
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public int m_clipFrames = 15;
		int m_framesLeft;

		public bool isPlaying { get { return m_framesLeft > 0; } }

		public void Play()
		{
			Console.WriteLine("sound: " + gameObject.name + " plays");
			m_framesLeft = m_clipFrames;
		}

		public void Stop()
		{
			if(isPlaying)
				Console.WriteLine("sound: " + gameObject.name + " stops");

			m_framesLeft = 0;
		}

		internal void Tick()
		{
			if(isPlaying && !loop)
				m_framesLeft--;
		}
	}

	////////////////////
	// Assets
	////////////////////

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		Dictionary<string, object> m_properties = new Dictionary<string, object>();

		public Material()
		{
		}

		public Material(Material a_source)
		{
			name = a_source.name + "(Clone)";
			m_properties = new Dictionary<string, object>(a_source.m_properties);
		}

		public Color GetColor(string a_name)
		{
			object value;
			return m_properties.TryGetValue(a_name, out value) ? (Color)value : new Color(0, 0, 0, 0);
		}

		public void SetColor(string a_name, Color a_color)
		{
			m_properties[a_name] = a_color;
		}

		public Texture GetTexture(string a_name)
		{
			object value;
			return m_properties.TryGetValue(a_name, out value) ? (Texture)value : null;
		}

		public void SetTexture(string a_name, Texture a_texture)
		{
			m_properties[a_name] = a_texture;
		}
	}

	////////////////////
	// Values
	////////////////////

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float a_x, float a_y, float a_z)
		{
			x = a_x;
			y = a_y;
			z = a_z;
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public Vector3 normalized
		{
			// Only an exactly zero vector comes back unchanged; Unity returns the zero vector for
			// any magnitude below a small epsilon.
			get { return magnitude > 0 ? this * (1f / magnitude) : this; }
		}

		public static Vector3 operator +(Vector3 a_a, Vector3 a_b)
		{
			return new Vector3(a_a.x + a_b.x, a_a.y + a_b.y, a_a.z + a_b.z);
		}

		public static Vector3 operator -(Vector3 a_a, Vector3 a_b)
		{
			return new Vector3(a_a.x - a_b.x, a_a.y - a_b.y, a_a.z - a_b.z);
		}

		public static Vector3 operator *(Vector3 a_v, float a_f)
		{
			return new Vector3(a_v.x * a_f, a_v.y * a_f, a_v.z * a_f);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float a_r, float a_g, float a_b, float a_a)
		{
			r = a_r;
			g = a_g;
			b = a_b;
			a = a_a;
		}
	}

	////////////////////
	// Services
	////////////////////

	public static class Time
	{
		public static float deltaTime = 1f / 30f;
		/// <summary>
		/// Changing timeScale does not change deltaTime here; in Unity a timeScale of 0 makes
		/// deltaTime 0.
		/// </summary>
		public static float timeScale = 1f;
		public static float realtimeSinceStartup;
	}

	public static class Random
	{
		static System.Random s_random = new System.Random();

		// Both ends included
		public static float Range(float a_min, float a_max)
		{
			return a_min + (a_max - a_min) * s_random.Next(1000001) / 1000000f;
		}

		// The max is left out
		public static int Range(int a_min, int a_max)
		{
			return s_random.Next(a_min, a_max);
		}
	}

	public static class Debug
	{
		public static void Log(object a_message)
		{
			Console.WriteLine(a_message);
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		internal static string s_levelToLoad;

		// Carried out at the end of the frame
		public static void LoadLevel(string a_name)
		{
			s_levelToLoad = a_name;
		}
	}

	// Kept in memory for the run
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_prefs = new Dictionary<string, object>();

		public static int GetInt(string a_key, int a_default = 0)
		{
			object value;
			return s_prefs.TryGetValue(a_key, out value) && value is int ? (int)value : a_default;
		}

		public static void SetInt(string a_key, int a_value)
		{
			s_prefs[a_key] = a_value;
		}

		public static string GetString(string a_key, string a_default = "")
		{
			object value;
			return s_prefs.TryGetValue(a_key, out value) && value is string ? (string)value : a_default;
		}

		public static void SetString(string a_key, string a_value)
		{
			s_prefs[a_key] = a_value;
		}

		public static bool HasKey(string a_key)
		{
			return s_prefs.ContainsKey(a_key);
		}

		public static void DeleteAll()
		{
			s_prefs.Clear();
		}
	}

	public enum iPhoneNetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class iPhoneSettings
	{
		public static readonly string uniqueIdentifier = Guid.NewGuid().ToString("N");
		// Set by the host
		public static iPhoneNetworkReachability internetReachability = iPhoneNetworkReachability.ReachableViaLocalAreaNetwork;
	}

	////////////////////
	// Engine: stand-in only, the host's side
	////////////////////

	public static class Engine
	{
		// Every GameObject in the scene
		public static readonly List<GameObject> objects = new List<GameObject>();
		// Called after a scene load so that the host builds the new scene
		public static Action<string> levelLoaded;
		internal static List<MonoBehaviour> s_awaiting = new List<MonoBehaviour>();
		internal static List<Object> s_toDestroy = new List<Object>();

		/// <summary>
		/// Runs one frame: Awake and Start on new scripts, Update, then time, destroys and a scene
		/// load. Returns true when a scene was loaded.
		/// </summary>
		public static bool RunFrame()
		{
			while(s_awaiting.Count > 0)
			{
				List<MonoBehaviour> added = new List<MonoBehaviour>(s_awaiting);
				s_awaiting.Clear();

				foreach(MonoBehaviour b in added)
				{
					if(b)
						Call(b, "Awake", new object[0]);
				}

				foreach(MonoBehaviour b in added)
				{
					// Start runs here even on a disabled script; Unity holds Start back until the
					// script is enabled.
					if(b && !IsDoomed(b))
						Call(b, "Start", new object[0]);

					b.m_started = true;
				}
			}

			foreach(Component c in AllComponents())
			{
				MonoBehaviour b = c as MonoBehaviour;

				if(b && b.m_started && b.enabled)
					Call(b, "Update", new object[0]);
			}

			Time.realtimeSinceStartup += Time.deltaTime;

			foreach(Component c in AllComponents())
			{
				if(c is AudioSource)
					((AudioSource)c).Tick();
			}

			foreach(Object o in s_toDestroy.ToArray())
				Kill(o);

			s_toDestroy.Clear();

			string level = Application.s_levelToLoad;

			if(level == null)
				return false;

			Application.s_levelToLoad = null;

			foreach(GameObject go in objects.ToArray())
			{
				if(go.transform.parent == null && !go.m_keep)
					Kill(go);
			}

			Application.loadedLevelName = level;

			if(levelLoaded != null)
				levelLoaded(level);

			return true;
		}

		/// <summary>
		/// Calls a message on every script of every object, as the engine does for
		/// OnApplicationPause and OnApplicationQuit
		/// </summary>
		public static void Broadcast(string a_method, params object[] a_args)
		{
			foreach(GameObject go in objects.ToArray())
				Send(go, a_method, a_args, false);
		}

		/// <summary>
		/// Ends the scene as a quit does, then empties it and the engine's state
		/// </summary>
		public static void Reset()
		{
			Broadcast("OnApplicationQuit");

			foreach(GameObject go in objects.ToArray())
				Kill(go);

			s_awaiting.Clear();
			s_toDestroy.Clear();
			levelLoaded = null;
			Application.s_levelToLoad = null;
			Application.loadedLevelName = "";
			Time.deltaTime = 1f / 30f;
			Time.realtimeSinceStartup = 0;
			iPhoneSettings.internetReachability = iPhoneNetworkReachability.ReachableViaLocalAreaNetwork;
		}

		/// <summary>
		/// Calls a method on each script of an object, as SendMessage does, with any number of values
		/// </summary>
		public static void Send(GameObject a_target, string a_method, object[] a_args, bool a_requireReceiver)
		{
			bool received = false;

			foreach(Component c in a_target.m_components.ToArray())
			{
				if(c is MonoBehaviour && Call(c, a_method, a_args))
					received = true;
			}

			if(!received && a_requireReceiver)
				Console.WriteLine("SendMessage " + a_method + " has no receiver!");
		}

		// Calls the method of that name whose parameters fit the values, optional ones taking their
		// defaults
		static bool Call(object a_target, string a_method, object[] a_args)
		{
			for(Type t = a_target.GetType(); t != null; t = t.BaseType)
			{
				foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] p = m.GetParameters();

					if(m.Name != a_method || a_args.Length > p.Length || (a_args.Length < p.Length && !p[a_args.Length].IsOptional))
						continue;

					object[] args = new object[p.Length];
					bool fits = true;

					for(int i = 0; i < p.Length; i++)
					{
						args[i] = i < a_args.Length ? a_args[i] : p[i].DefaultValue;
						fits &= args[i] == null || p[i].ParameterType.IsInstanceOfType(args[i]);
					}

					if(!fits)
						continue;

					// As the engine does, an exception is logged and the frame goes on
					try
					{
						m.Invoke(a_target, args);
					}
					catch(Exception e)
					{
						Console.WriteLine("Exception in " + t.Name + "." + a_method + ": " + (e.InnerException ?? e).Message);
					}

					return true;
				}
			}

			return false;
		}

		static List<Component> AllComponents()
		{
			List<Component> all = new List<Component>();

			foreach(GameObject go in objects)
				all.AddRange(go.m_components);

			return all;
		}

		static bool IsDoomed(Component a_component)
		{
			for(Transform t = a_component.transform; t != null; t = t.parent)
			{
				if(s_toDestroy.Contains(t.gameObject))
					return true;
			}

			return s_toDestroy.Contains(a_component);
		}

		static void Kill(Object a_obj)
		{
			// No OnDisable or OnDestroy message reaches the scripts of a killed object, unlike
			// Unity.
			a_obj.m_destroyed = true;
			Component component = a_obj as Component;

			if(component != null)
			{
				component.gameObject.m_components.Remove(component);
				return;
			}

			GameObject go = a_obj as GameObject;

			if(go == null)
				return;

			foreach(Transform child in go.transform.m_children.ToArray())
				Kill(child.gameObject);

			foreach(Component c in go.m_components)
				c.m_destroyed = true;

			go.transform.parent = null;
			objects.Remove(go);
		}
	}
}
