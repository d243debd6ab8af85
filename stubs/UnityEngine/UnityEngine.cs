// Stand-in for the game engine (namespaces UnityEngine and UnityEngine.UI): only the members that
// src/ calls, and Frame, the frame step that the host's part calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Frame
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();
		static float time;

		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
		}

		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			List<IEnumerator> due = routines.Keys.Where(e => routines[e] <= time).ToList();
			foreach (GameObject o in objects.Where(o => o.activeSelf).ToList())
			{
				o.components.ToList().ForEach(c => c.Tick());
			}
			due.ForEach(Run);
		}

		internal static void Run(IEnumerator routine)
		{
			routines.Remove(routine);
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines[routine] = time + (wait == null ? 0 : wait.seconds);
			}
		}
	}

	public class Object
	{
		public static T FindObjectOfType<T>()
		{
			return Frame.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		List<GameObject> children = new List<GameObject>();

		/// <summary>
		/// Takes a parent here, where Unity's constructor takes a name.
		/// </summary>
		public GameObject(GameObject parent = null)
		{
			Frame.objects.Add(this);
			parent?.children.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		/// <summary>
		/// Only sets this flag. Unlike Unity, children stay active and running coroutines go on.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		internal IEnumerable<Component> Tree()
		{
			return components.Concat(children.SelectMany(c => c.Tree()));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		internal virtual void Tick()
		{
		}

		public T GetComponent<T>()
		{
			return gameObject.components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.Tree().OfType<T>().FirstOrDefault();
		}
	}

	public class MonoBehaviour : Component
	{
		bool started;

		/// <summary>
		/// Calls only Start, once, on the first step. Unlike Unity, this stub never calls Awake or
		/// Update.
		/// </summary>
		internal override void Tick()
		{
			if (!started)
			{
				started = true;
				GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
			}
		}

		List<IEnumerator> routines = new List<IEnumerator>();

		public void StartCoroutine(IEnumerator routine)
		{
			routines.Add(routine);
			Frame.Run(routine);
		}

		public void StopAllCoroutines()
		{
			routines.ForEach(r => Frame.routines.Remove(r));
			routines.Clear();
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public class WaitForEndOfFrame
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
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

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	public class RectTransform : Component
	{
		public Vector2 anchoredPosition, sizeDelta;
	}

	public class Sprite
	{
		public Vector2 size;
	}

	public class SpriteRenderer : Component
	{
		public Color color;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public int particleCount { get; private set; }

		/// <summary>
		/// Adds one particle per step while playing, with no emission rate or lifetime as Unity
		/// has.
		/// </summary>
		internal override void Tick()
		{
			particleCount += isPlaying ? 1 : 0;
		}

		List<ParticleSystem> WithChildren()
		{
			return gameObject.Tree().OfType<ParticleSystem>().ToList();
		}

		public void Play()
		{
			WithChildren().ForEach(p => p.isPlaying = true);
		}

		public void Stop()
		{
			WithChildren().ForEach(p => p.isPlaying = false);
		}

		public void Clear()
		{
			WithChildren().ForEach(p => p.particleCount = 0);
		}
	}

	public class ParticleSystemRenderer : Component
	{
		public Material material = new Material();
	}

	public class Material
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string name, Color color)
		{
			colors[name] = color;
		}

		public Color GetColor(string name)
		{
			colors.TryGetValue(name, out Color color);
			return color;
		}
	}

	public static class Debug
	{
		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Application
	{
		/// <summary>
		/// Prints the address instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine(url);
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Color color;
		public Sprite sprite;

		public void SetNativeSize()
		{
			GetComponent<RectTransform>().sizeDelta = sprite.size;
		}
	}
}
