// Stand-in for Unity (not Unity itself): the player loop, time, input, saved values and level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// The player loop. Reset empties the scene; each Frame is 0.02 s: for the scripts of active
	/// objects Awake and then Start the first time, FixedUpdate, the trigger check, Update, then the
	/// due Invoke calls and coroutines; then the one-frame input ends.
	/// </summary>
	public static class Engine
	{
		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float due;
			public float repeatRate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static int frameCount;
		static HashSet<(BoxCollider2D, BoxCollider2D)> overlapping = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		public static void Reset()
		{
			objects.Clear();
			timers.Clear();
			overlapping.Clear();
			frameCount = 0;
			PlayerPrefs.values.Clear();
			Input.Reset();
			Application.loadedLevelName = null;
		}

		public static void Frame()
		{
			foreach (MonoBehaviour script in All<MonoBehaviour>().Where(script => !script.awoken).ToList())
			{
				script.awoken = true;
				script.Call("Awake");
			}
			foreach (MonoBehaviour script in All<MonoBehaviour>().Where(script => !script.started).ToList())
			{
				script.started = true;
				script.Call("Start");
			}
			CallAll("FixedUpdate");
			CheckTriggers();
			CallAll("Update");
			// Half a frame of margin keeps float rounding from putting a due call a frame late.
			foreach (Timer timer in timers.Where(timer => timer.due <= Time.time + Time.deltaTime / 2).ToList())
			{
				if (timer.routine != null)
				{
					Resume(timer);
					continue;
				}
				if (timer.repeatRate < 0)
				{
					timers.Remove(timer);
				}
				else
				{
					timer.due += timer.repeatRate;
				}
				timer.owner.Call(timer.method);
			}
			Input.EndFrame();
			frameCount++;
		}

		static void CallAll(string methodName)
		{
			foreach (MonoBehaviour script in All<MonoBehaviour>().ToList())
			{
				script.Call(methodName);
			}
		}

		internal static IEnumerable<T> All<T>()
		{
			return objects.Where(found => found.activeInHierarchy).SelectMany(found => found.components.OfType<T>());
		}

		/// <summary>Runs a coroutine to its next yield; a WaitForSeconds sets when it goes on, anything else waits a frame.</summary>
		internal static void Resume(Timer timer)
		{
			timers.Remove(timer);
			if (timer.routine.MoveNext())
			{
				WaitForSeconds wait = timer.routine.Current as WaitForSeconds;
				timer.due = Time.time + (wait == null ? Time.deltaTime : wait.seconds);
				timers.Add(timer);
			}
		}

		/// <summary>OnTriggerEnter2D goes to both objects when two enabled boxes, one a trigger, start to overlap.</summary>
		static void CheckTriggers()
		{
			List<BoxCollider2D> boxes = All<BoxCollider2D>().Where(box => box.enabled).ToList();
			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider2D a = boxes[i], b = boxes[j];
					Vector3 distance = a.transform.position - b.transform.position;
					if ((a.isTrigger || b.isTrigger) && Math.Abs(distance.x) < (a.size.x + b.size.x) / 2 && Math.Abs(distance.y) < (a.size.y + b.size.y) / 2)
					{
						now.Add((a, b));
						if (!overlapping.Contains((a, b)))
						{
							a.gameObject.SendToScripts("OnTriggerEnter2D", b);
							b.gameObject.SendToScripts("OnTriggerEnter2D", a);
						}
					}
				}
			}
			overlapping = now;
		}
	}//Engine.

	public static class Time
	{
		public static float deltaTime => 0.02f;
		public static float smoothDeltaTime => deltaTime;
		public static float fixedDeltaTime => deltaTime;
		public static float time => Engine.frameCount * deltaTime;
	}//Time.

	public enum KeyCode
	{
		Escape = 27
	}//KeyCode.

	/// <summary>The left button and the pointer; the host moves, presses and releases them.</summary>
	public static class Input
	{
		static bool held, down;
		static KeyCode? keyDown;
		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetButton(string buttonName) => buttonName == "Fire1" && held;
		public static bool GetKeyDown(KeyCode key) => keyDown == key;

		public static void MovePointer(float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
		}

		/// <summary>Held until released; GetMouseButtonDown is true in the next frame only.</summary>
		public static void PressButton()
		{
			held = down = true;
		}

		public static void ReleaseButton()
		{
			held = false;
		}

		public static void PressKey(KeyCode key)
		{
			keyDown = key;
		}

		internal static void EndFrame()
		{
			down = false;
			keyDown = null;
		}

		internal static void Reset()
		{
			EndFrame();
			held = false;
			mousePosition = new Vector3();
		}
	}//Input.

	/// <summary>Kept in memory; a missing key reads 0.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			values.TryGetValue(key, out int value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}//PlayerPrefs.

	/// <summary>Scenes are not written: loading one records and prints its name.</summary>
	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Console.WriteLine("level: " + name);
		}
	}//Application.
}
