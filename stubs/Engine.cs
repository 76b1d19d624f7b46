// Stands in for the Unity engine: its scene objects, components and the frame loop that the host runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// The host's part: the scenes it can lay out and the frames it plays.
	public static class Engine
	{
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyed = new List<Object>();
		internal static List<Routine> routines = new List<Routine>();
		internal static string pendingLevel;
		internal static int frameCount;
		internal static double time, fixedTime;
		const float fixedStep = 0.02f;
		const double slack = 1e-4;

		// Clears every object, routine and timer, as a fresh start of the program.
		public static void Reset()
		{
			objects.Clear(); destroyed.Clear(); routines.Clear();
			pendingLevel = null; frameCount = 0; time = fixedTime = 0;
			Application.loadedLevelName = null;
		}

		public static void Frame(float deltaTime)
		{
			frameCount++;
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				objects.RemoveAll(o => !o.kept);
				Application.loadedLevelName = level;
				Scenes[level]();
			}
			time += deltaTime;
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray()) {
				foreach (Component c in o.components.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || !b.enabled || !o.activeInHierarchy) continue;
					if (!b.started) {
						b.started = true;
						b.Call("Start", null);
					}
					live.Add(b);
				}
			}
			for (fixedTime += deltaTime; fixedTime >= fixedStep - slack; fixedTime -= fixedStep) {
				Time.deltaTime = fixedStep;
				foreach (MonoBehaviour b in live) b.Call("FixedUpdate", null);
			}
			Time.deltaTime = deltaTime;
			foreach (MonoBehaviour b in live) b.Call("Update", null);
			foreach (Routine r in routines.ToArray()) {
				if (!objects.Contains(r.owner.gameObject)) routines.Remove(r);
				else if (r.frame < frameCount && time + slack >= r.due) r.Step();
			}
			foreach (MonoBehaviour b in live) b.Call("OnGUI", null);
			foreach (Object o in destroyed) {
				GameObject g = o as GameObject;
				if (g != null) objects.RemoveAll(x => x.IsUnder(g));
				else ((Component)o).gameObject.components.Remove((Component)o);
			}
			destroyed.Clear();
		}
	}

	// A coroutine, or a repeated invoke when method is set.
	internal class Routine
	{
		public MonoBehaviour owner;
		public IEnumerator body;
		public string method;
		public float rate;
		public int frame;
		public double due;

		public void Step()
		{
			frame = Engine.frameCount;
			if (method != null) {
				owner.Call(method, null);
				due += rate;
			}
			else if (!body.MoveNext()) Engine.routines.Remove(this);
			else {
				WaitForSeconds wait = body.Current as WaitForSeconds;
				due = Engine.time + (wait != null ? wait.seconds : 0);
			}
		}
	}

	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate(Object original)
		{
			// Only the top object's own components are copied, and the clone's Transform starts at
			// the origin with no parent, whereas Unity's Instantiate copies the whole hierarchy
			// with its placement; a non-GameObject argument throws an InvalidCastException here.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				if (clone is MonoBehaviour) {
					((MonoBehaviour)clone).started = false;
					((MonoBehaviour)clone).Call("Awake", null);
				}
			}
			return copy;
		}

		// The object leaves the scene at the end of the frame.
		public static void Destroy(Object obj)
		{
			Engine.destroyed.Add(obj);
		}

		/// <summary>
		/// Takes only a GameObject, while Unity also accepts a component and keeps that component's
		/// object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).keep = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keep;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, true) { }

		// An asset from Resources is not part of the scene.
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			if (inScene) Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool kept {
			get { return keep || (transform.parent != null && transform.parent.gameObject.kept); }
		}

		internal bool IsUnder(GameObject root)
		{
			return this == root || (transform.parent != null && transform.parent.gameObject.IsUnder(root));
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) {
				if (c is T) return (T)(object)c;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			// Awake runs here even when the object is inactive, while Unity delays it until the
			// object becomes active.
			if (behaviour != null) behaviour.Call("Awake", null);
			return component;
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null) b.Call(methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			// Inactive children are searched too, unlike Unity's GetComponentInChildren, which
			// skips them by default.
			foreach (Transform child in transform) {
				if (found == null) found = child.GetComponentInChildren<T>();
			}
			return found;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// Messages are found by name, private ones too; an argument goes only to a method that takes one.
		internal object Call(string methodName, object value)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return null;
			return method.Invoke(this, method.GetParameters().Length == 1 ? new object[] { value } : null);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine(methodName, null, 0);
		}

		public void StartCoroutine(string methodName, object value)
		{
			StartCoroutine(methodName, value, 1);
		}

		// Unlike a message, a coroutine starts only when given as many arguments as it takes;
		// it then runs up to its first yield at once.
		void StartCoroutine(string methodName, object value, int count)
		{
			int takes = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetParameters().Length;
			if (takes != count) {
				Console.WriteLine("Coroutine " + methodName + " of " + GetType().Name + " takes " + takes + " arguments, not " + count + "; it does not start.");
				return;
			}
			Routine r = new Routine { owner = this, body = (IEnumerator)Call(methodName, value) };
			Engine.routines.Add(r);
			r.Step();
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.routines.Add(new Routine { owner = this, method = methodName, rate = repeatRate, due = Engine.time + time, frame = Engine.frameCount });
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		List<Transform> children = new List<Transform>();
		Vector3 right = new Vector3(1, 0, 0), forward = Vector3.forward;
		/// <summary>
		/// A plain world position, so moving a parent leaves its children where they are, unlike
		/// Unity.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 up { get; private set; } = Vector3.up;

		public Transform parent {
			get { return _parent; }
			set {
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		// Turns about the object's own axes, y then x then z, as Unity's Euler order does.
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Turn(up, yAngle);
			Turn(right, xAngle);
			Turn(forward, zAngle);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			position = point + Turned(position - point, axis, angle);
			Turn(axis, angle);
		}

		void Turn(Vector3 axis, float angle)
		{
			right = Turned(right, axis, angle);
			up = Turned(up, axis, angle);
			forward = Turned(forward, axis, angle);
		}

		// Rodrigues' rotation of v by angle degrees about axis.
		static Vector3 Turned(Vector3 v, Vector3 axis, float angle)
		{
			Vector3 k = axis.normalized;
			double a = angle * Math.PI / 180;
			float cos = (float)Math.Cos(a), sin = (float)Math.Sin(a);
			float dot = k.x * v.x + k.y * v.y + k.z * v.z;
			Vector3 cross = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
			return v * cos + cross * sin + k * (dot * (1 - cos));
		}
	}
}
