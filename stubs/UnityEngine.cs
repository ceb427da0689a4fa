// Stand-in for the Unity engine: not the engine, only the members the play-screen scripts call, plus
// the engine's own part that runs them (a flat scene of objects, scene loads, frames and messages).
// Its state is static, as the engine's is.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	/// <summary>
	/// Kept as Euler angles, wrapped into 0 to 360 as the engine reads them back.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
		}

		static float Wrap(float angle)
		{
			return (angle % 360f + 360f) % 360f;
		}

		public override string ToString()
		{
			return eulerAngles.ToString();
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class PlayerPrefs
	{
		// In memory only; like the engine's, it outlasts scene loads.
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return ints.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime
		{
			get { return Engine.frameLength * timeScale; }
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName;

		/// <summary>
		/// The load happens once the current frame or message returns, or at once outside them.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
			Engine.LoadPending();
		}
	}

	/// <summary>
	/// The engine's own part: the loaded scene's objects, its frames and the scenes it can load.
	/// </summary>
	public static class Engine
	{
		public const float frameLength = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();

		// The scene stand-ins by name; a name with none gives an empty scene.
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> { { "playscreen", playscreen.Build } };
		internal static string pendingLevel;
		internal static int depth;

		internal static void LoadPending()
		{
			if (depth > 0 || pendingLevel == null)
			{
				return;
			}
			Application.loadedLevelName = pendingLevel;
			pendingLevel = null;
			objects.Clear();
			if (scenes.TryGetValue(Application.loadedLevelName, out Action build))
			{
				build();
			}
		}

		/// <summary>
		/// One frame: Start for each component not yet started, then Update for the started ones.
		/// </summary>
		public static void Frame()
		{
			depth++;
			foreach (Component component in Active())
			{
				if (!component.started)
				{
					component.started = true;
					component.Call("Start", null);
				}
			}
			foreach (Component component in Active())
			{
				if (component.started)
				{
					component.Call("Update", null);
				}
			}
			depth--;
			LoadPending();
		}

		// The components of active objects, each object checked when its turn comes.
		static IEnumerable<Component> Active()
		{
			foreach (GameObject gameObject in objects.ToArray())
			{
				foreach (Component component in gameObject.components.ToArray())
				{
					if (gameObject.activeSelf)
					{
						yield return component;
					}
				}
			}
		}

		public static void Run(float seconds)
		{
			for (int frame = 0; frame < Math.Round(seconds / frameLength); frame++)
			{
				Frame();
			}
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		internal bool started;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		/// <summary>
		/// Calls the named method, private too, if this component has one; an exception in it is
		/// logged and play goes on, as in the engine.
		/// </summary>
		internal bool Call(string methodName, object value)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
			{
				return false;
			}
			try
			{
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
			return true;
		}
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	/// <summary>
	/// The scene is flat, with no parents, so localPosition is position.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;

		public Vector3 localPosition
		{
			get { return position; }
			set { position = value; }
		}

		public string name
		{
			get { return gameObject.name; }
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Animation : Component
	{
		public string playing;

		public void Play(string animation)
		{
			playing = animation;
		}
	}

	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(component => component is T);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>
		/// Active objects only, as in the engine.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.Find(gameObject => gameObject.activeSelf && gameObject.name == name);
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			Engine.depth++;
			foreach (Component component in components.ToArray())
			{
				received |= component.Call(methodName, value);
			}
			Engine.depth--;
			if (!received)
			{
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
			Engine.LoadPending();
		}

		public override string ToString()
		{
			return name;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Color color;
	}
}
