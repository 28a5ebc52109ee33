// Stand-in for Unity (not Unity itself): the scene's objects, their components and scripts, with
// only the members that the game's scripts call and the scene builder needs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// A copy of a GameObject with copies of its components at that position. The copy is active,
		/// as an instance of a prefab is.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			foreach (Component component in source.components.Where(component => !(component is Transform)))
			{
				copy.Add(component.Copy());
			}
			copy.transform.position = position;
			return copy;
		}

		/// <summary>The components of that type on the active objects; Transform gives each active object once.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.All<Component>().Where(type.IsInstanceOfType).ToArray();
		}
	}//Object.

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public string tag;
		bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Collider2D collider2D => (Collider2D)GetComponent(typeof(Collider2D));
		public Rigidbody2D rigidbody2D => (Rigidbody2D)GetComponent(typeof(Rigidbody2D));

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(found => found.name == name && found.activeInHierarchy);
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Add(new T());
		}

		internal Component Add(Component component)
		{
			component.gameObject = this;
			if (component is MonoBehaviour script)
			{
				script.awoken = script.started = false;
			}
			components.Add(component);
			return component;
		}

		/// <summary>Calls the method on every script of this object and of its children.</summary>
		public void BroadcastMessage(string methodName, object value)
		{
			SendToScripts(methodName, value);
			foreach (GameObject child in Engine.objects.Where(child => child.transform.parent == transform).ToList())
			{
				child.BroadcastMessage(methodName, value);
			}
		}

		internal void SendToScripts(string methodName, params object[] args)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
			{
				script.Call(methodName, args);
			}
		}
	}//GameObject.

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));
		public Collider2D collider2D => gameObject.collider2D;
		public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		internal Component Copy()
		{
			return (Component)MemberwiseClone();
		}
	}//Component.

	/// <summary>Position only: no rotation or scale.</summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Transform parent;
		public Vector3 forward => Vector3.forward;

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
	}//Transform.

	/// <summary>A script: the player loop calls its messages by name, private ones included.</summary>
	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(new Engine.Timer { owner = this, routine = routine });
		}

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, -1);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Time.time + time, repeatRate = repeatRate });
		}

		internal void Call(string methodName, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && method.GetParameters().Length == args.Length)
			{
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}
	}//MonoBehaviour.

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}//WaitForSeconds.

	public class Renderer : Component
	{
		public bool enabled = true;
	}//Renderer.

	public class LineRenderer : Renderer
	{
		readonly Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			return positions[index];
		}
	}//LineRenderer.

	public class TextMesh : Component
	{
		public string text;
	}//TextMesh.

	/// <summary>Motion is not simulated: the velocity is only kept.</summary>
	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public Vector2 velocity;
	}//Rigidbody2D.

	public class AudioClip : Object
	{
	}//AudioClip.

	/// <summary>Nothing is heard: a played clip is printed by name.</summary>
	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound: " + clip.name);
		}
	}//AudioSource.
}
