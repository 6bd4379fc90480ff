// Stand-in for the Unity engine, which can't run here: a plain version of the members the scripts
// call, and a frame loop that a host drives with Application.LoadLevel and Application.PlayFrame.
// Nothing is drawn, no physics runs, and a transform turns about the vertical axis only.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Application.scene.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public static GameObject Find(string name)
		{
			return Application.scene.Find(o => o.name == name && o.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.children.Count; i++)
				found = transform.children[i].gameObject.GetComponentInChildren<T>();
			return found;
		}

		public void SendMessage(string methodName)
		{
			Send(methodName, new object[0]);
		}

		public void SendMessage(string methodName, object value)
		{
			Send(methodName, new object[] { value });
		}

		void Send(string methodName, object[] args)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour)
					received |= ((MonoBehaviour)c).Call(methodName, args);
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		static readonly List<KeyValuePair<double, KeyValuePair<MonoBehaviour, string>>> invokes =
			new List<KeyValuePair<double, KeyValuePair<MonoBehaviour, string>>>();

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new KeyValuePair<double, KeyValuePair<MonoBehaviour, string>>(
				Time.now + time, new KeyValuePair<MonoBehaviour, string>(this, methodName)));
		}

		// Finds the method by name, private ones included, and calls it with the arguments it takes.
		internal bool Call(string methodName, object[] args)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return false;
			method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
			return true;
		}

		internal static void RunDueInvokes()
		{
			for (int i = 0; i < invokes.Count; i++)
				if (invokes[i].Key <= Time.now)
				{
					KeyValuePair<MonoBehaviour, string> due = invokes[i].Value;
					invokes.RemoveAt(i);
					due.Key.Call(due.Value, new object[0]);
					i = -1;
				}
		}

		internal static void ClearInvokes()
		{
			invokes.Clear();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		float yaw;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 up { get { return Vector3.up; } }
		public Vector3 forward { get { return TransformDirection(Vector3.forward); } }

		/// <summary>
		/// Only the y angle is kept, as a turn about the vertical axis. Unity's Rotate also turns
		/// about x and z.
		/// </summary>
		public void Rotate(Vector3 eulerAngles)
		{
			yaw += eulerAngles.y;
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			double r = yaw * System.Math.PI / 180, cos = System.Math.Cos(r), sin = System.Math.Sin(r);
			return new Vector3((float)(direction.x * cos + direction.z * sin), direction.y, (float)(direction.z * cos - direction.x * sin));
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			// Aims only horizontally and ignores any height difference. A target straight above or
			// below leaves the yaw unchanged, whereas Unity would pitch the transform toward it.
			if (d.x != 0 || d.z != 0)
				yaw = (float)(System.Math.Atan2(d.x, d.z) * 180 / System.Math.PI);
		}

		public Transform FindChild(string name)
		{
			return children.Find(c => c.name == name);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 ClampMagnitude(Vector3 vector, float maxLength)
		{
			float length = vector.magnitude;
			return length > maxLength ? vector * (maxLength / length) : vector;
		}

		// The angle between the two directions in degrees, 0 to 180.
		public static float Angle(Vector3 from, Vector3 to)
		{
			float lengths = from.magnitude * to.magnitude;
			if (lengths == 0) return 0;
			double cos = (from.x * to.x + from.y * to.y + from.z * to.z) / lengths;
			return (float)(System.Math.Acos(System.Math.Max(-1, System.Math.Min(1, cos))) * 180 / System.Math.PI);
		}

		public override string ToString()
		{
			return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return System.Math.Abs(f);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}
	}

	public static class Time
	{
		internal static double now;
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get { return (float)now; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public Vector2 position;
		public int fingerId;
		public TouchPhase phase;
	}

	// The host sets the touches and the pointer for each frame.
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool leftButtonHeld;
		static bool leftButtonWasHeld;

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && leftButtonHeld && !leftButtonWasHeld;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && !leftButtonHeld && leftButtonWasHeld;
		}

		internal static void EndFrame()
		{
			leftButtonWasHeld = leftButtonHeld;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 800 by 480 screen. In Unity these give the current size of the screen or window.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		public static string loadedLevelName = "";
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		// Empties the scene and restarts level time; the host then builds the level's objects.
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			scene.Clear();
			MonoBehaviour.ClearInvokes();
			Time.now = 0;
		}

		// Plays one frame: Start once on each behaviour before its first Update, then Update on each
		// enabled behaviour whose object is active, then the Invokes that have come due.
		public static void PlayFrame(float seconds)
		{
			Time.deltaTime = seconds;
			Time.now += seconds;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					b.Call("Start", null);
				}
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy)
					b.Call("Update", null);
			MonoBehaviour.RunDueInvokes();
			Input.EndFrame();
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject o in scene.ToArray())
				foreach (Component c in o.components)
					if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
			return all;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory for this process only. Unity's PlayerPrefs persist between runs.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static int GetInt(string key)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : 0;
		}
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;

		// True where the point lies in the texture's screen rectangle: its viewport position times
		// the screen size, plus its pixelInset.
		public bool HitTest(Vector3 screenPosition)
		{
			float left = transform.position.x * Screen.width + pixelInset.x;
			float bottom = transform.position.y * Screen.height + pixelInset.y;
			return screenPosition.x >= left && screenPosition.x <= left + pixelInset.width
				&& screenPosition.y >= bottom && screenPosition.y <= bottom + pixelInset.height;
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class CharacterController : Component
	{
		/// <summary>
		/// Adds the motion with no collision checks and returns nothing. Unity's
		/// CharacterController.Move stops at colliders and returns CollisionFlags.
		/// </summary>
		public void Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
		}
	}

	public class AnimationClip : Object
	{
	}

	public class Animation : Behaviour
	{
		string playing;

		public bool isPlaying { get { return playing != null; } }

		/// <summary>
		/// Accepts any name, with no clip needed. Unity's Animation.Play returns false and plays
		/// nothing when the component has no clip of that name.
		/// </summary>
		public void Play(string animationName)
		{
			playing = animationName;
		}

		public void Stop(string animationName)
		{
			if (playing == animationName) playing = null;
		}

		public bool IsPlaying(string animationName)
		{
			return playing == animationName;
		}
	}

	public struct AnimatorStateInfo
	{
		internal string stateName;
		public float normalizedTime;

		public bool IsName(string name)
		{
			return stateName == name;
		}
	}

	// Keeps its parameters; the state and its normalizedTime are set by the host in place of the
	// animator controller asset.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		public string stateName = "";
		public float normalizedTime;

		public void SetInteger(string name, int value)
		{
			integers[name] = value;
		}

		public int GetInteger(string name)
		{
			int value;
			return integers.TryGetValue(name, out value) ? value : 0;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			// Every layerIndex gives the same state, whereas Unity keeps a state for each layer.
			return new AnimatorStateInfo { stateName = stateName, normalizedTime = normalizedTime };
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// Sets isPlaying and never clears it. Unity's isPlaying becomes false when the clip
			// ends or is stopped.
			isPlaying = true;
		}
	}
}
