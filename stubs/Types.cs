// Stands in for the Unity engine: its value types, services and the plain components the scripts use.
using System;
using System.IO;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 forward = new Vector3(0, 0, 1);
		public static Vector3 up = new Vector3(0, 1, 0);

		public Vector3(float x, float y, float z)
		{
			this.x = x; this.y = y; this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		// A zero vector stays zero.
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : new Vector3(0, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 step = target - current;
			return step.magnitude <= maxDistanceDelta ? target : current + step.normalized * maxDistanceDelta;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r; this.g = g; this.b = b; this.a = a;
		}
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r; this.g = g; this.b = b; this.a = a;
		}

		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public static class Mathf
	{
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		// The int form leaves out max; the float form takes both ends.
		public static int Range(int min, int max) { return min < max ? random.Next(min, max) : min; }
		public static float Range(float min, float max) { return min + (max - min) * (float)(random.Next(int.MaxValue) / (double)(int.MaxValue - 1)); }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x; this.y = y; this.width = width; this.height = height;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			// The size changes at once, while Unity applies a resolution change only when the
			// current frame ends.
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("Debug.Log: " + message); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// Takes effect at the start of the next frame.
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static float GetFloat(string key) { return HasKey(key) ? (float)values[key] : 0f; }
		public static int GetInt(string key, int defaultValue) { return HasKey(key) ? (int)values[key] : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	// Reads the Resources folder beside the running program.
	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load<GameObject>(path);
		}

		public static T Load<T>(string path) where T : Object
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string name = Path.GetFileName(path);
			if (!Directory.Exists(folder) || Directory.GetFiles(folder, name + ".*").Length == 0) return null;
			// The asset is an empty object (or a fresh instance of another type) named after the
			// file, and nothing in the file is read, unlike Unity, which loads the asset's
			// contents.
			Object asset = typeof(T) == typeof(GameObject) ? new GameObject(name, false) : (Object)Activator.CreateInstance(typeof(T));
			asset.name = name;
			return (T)asset;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		// The enabled camera tagged MainCamera.
		public static Camera main {
			get {
				foreach (GameObject o in Engine.objects) {
					Camera c = o.GetComponent<Camera>();
					if (o.tag == "MainCamera" && o.activeInHierarchy && c != null && c.enabled) return c;
				}
				return null;
			}
		}
	}

	public enum TextAnchor { UpperLeft }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	// Draws nothing: says what it would show.
	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style)
		{
			Console.WriteLine("GUI.Label: \"" + text + "\" at font size " + style.fontSize);
		}
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Collider2D : Behaviour { }

	public class PolygonCollider2D : Collider2D { }

	public class Sprite : Object { }

	public class AudioClip : Object { }

	// Plays nothing: says what it would play.
	public class AudioSource : Behaviour
	{
		public float pitch = 1f;

		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("AudioSource: played " + (clip != null ? clip.name : "no clip") + " at pitch " + pitch.ToString("0.00"));
		}
	}

	public class ExecuteInEditMode : Attribute { }
}
