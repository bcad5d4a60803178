// Stand-in for the Unity engine: the host's frame loop, input, time, logging and application calls.
// The start drives it through Host; src/ sees only the Unity members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Coroutine { public MonoBehaviour owner; public IEnumerator routine; public string name; public int frame; }
		internal class Invocation { public MonoBehaviour owner; public string name; public double due; }

		const double FrameTime = 1.0 / 60, FixedTime = 0.02;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<(Object obj, double due)> destroying = new List<(Object, double)>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool loading;
		internal static int frame;
		internal static double time, fixedTime;
		internal static string level, levelToLoad, lastGui;

		/// <summary>True once Application.Quit has been called.</summary>
		public static bool quit { get; internal set; }
		public static IEnumerable<GameObject> Scene { get { return objects.Where(o => o && o.activeInHierarchy); } }

		/// <summary>How Application.LoadLevel builds a level.</summary>
		public static void Register(string name, Action build) { levels[name] = build; }

		/// <summary>A fresh run: time, random and input from zero, then the level loaded.</summary>
		public static void Start(string name)
		{
			time = fixedTime = frame = 0;
			quit = false;
			lastGui = levelToLoad = null;
			Random.generator = new System.Random(1);
			Input.Clear();
			Input.position = Vector3.zero;
			Load(name);
		}

		public static void Key(KeyCode key) { Input.keysDown.Add(key); }

		public static void MoveMouse(float x, float y)
		{
			Input.axisX = (x - Input.position.x) * 0.1f;
			Input.axisY = (y - Input.position.y) * 0.1f;
			Input.position = new Vector3(x, y, 0);
		}

		public static void Click() { Input.buttonDown = Input.button = true; }

		public static void Frame()
		{
			frame++;
			time += FrameTime;
			// What a Start creates gets its own Start in the next frame.
			for (int i = 0, count = behaviours.Count; i < count; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (Runs(b) && !b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			while (fixedTime + FixedTime <= time + 1e-9)
			{
				fixedTime += FixedTime;
				Each("FixedUpdate");
				foreach (Rigidbody body in Scene.SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
					body.Step((float)FixedTime);
			}
			Each("Update");
			for (Invocation due; (due = invokes.Where(i => i.due <= time + 1e-9).OrderBy(i => i.due).FirstOrDefault()) != null; )
			{
				invokes.Remove(due);
				Call(due.owner, due.name);
			}
			foreach (Coroutine c in coroutines.Where(c => c.frame < frame).ToList())
				if (coroutines.Contains(c) && !Step(c)) coroutines.Remove(c);
			Each("LateUpdate");
			Each("OnGUI");
			foreach (var d in destroying.Where(d => d.due <= time + 1e-9).ToList()) DestroyNow(d.obj);
			destroying.RemoveAll(d => d.due <= time + 1e-9);
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.owner.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
			if (levelToLoad != null)
			{
				Print("load " + levelToLoad);
				Load(levelToLoad);
			}
			Input.Clear();
		}

		static void Load(string name)
		{
			foreach (GameObject o in objects.ToList()) DestroyNow(o);
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroying.Clear();
			level = name;
			levelToLoad = null;
			// Every Awake waits until the whole level is built and its fields set.
			loading = true;
			levels[name]();
			loading = false;
			foreach (GameObject o in objects.ToList()) WakeOne(o);
		}

		static bool Runs(MonoBehaviour b) { return b && b.woke && b.enabled && b.gameObject.activeInHierarchy; }

		static void Each(string message)
		{
			for (int i = 0; i < behaviours.Count; i++)
				if (Runs(behaviours[i]) && behaviours[i].started) Call(behaviours[i], message);
		}

		static bool Step(Coroutine c)
		{
			try { return c.routine.MoveNext(); }
			catch (Exception e) { Error(e); return false; }
		}

		static void DestroyNow(Object o)
		{
			if (o is GameObject go)
			{
				foreach (Transform t in go.transform.Hierarchy())
				{
					t.gameObject.destroyed = true;
					t.gameObject.components.ForEach(c => c.destroyed = true);
				}
				go.transform.parent?.children.Remove(go.transform);
				objects.RemoveAll(x => x.destroyed);
			}
			else if (o is Component c && !c.destroyed)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		internal static void Wake(GameObject go)
		{
			foreach (Transform t in go.transform.Hierarchy()) WakeOne(t.gameObject);
		}

		static void WakeOne(GameObject go)
		{
			foreach (Component c in go.components.ToList())
				if (go.activeInHierarchy) Wake(c);
		}

		internal static void Wake(Component c)
		{
			if (loading || c.woke || c.destroyed) return;
			c.woke = true;
			c.Wake();
		}

		/// <summary>Copies a hierarchy: every field copied, references inside it pointed at the copies.</summary>
		internal static GameObject Clone(GameObject original, bool wake = true)
		{
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
			if (wake) Wake(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			if (parent != null) copy.transform.Attach(parent);
			foreach (Component c in source.components.Skip(1))
			{
				Component k = c.Copy();
				k.gameObject = copy;
				k.woke = false;
				if (k is MonoBehaviour m)
				{
					m.started = false;
					behaviours.Add(m);
				}
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					if (value is Object o && map.TryGetValue(o, out Object mapped))
						f.SetValue(c, mapped);
					else if (value is Object[] array)
					{
						var copy = (Object[])array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy[i] is Object e && map.TryGetValue(e, out Object m)) copy[i] = m;
						f.SetValue(c, copy);
					}
				}
		}

		/// <summary>A method of that name with no arguments, public or private, in the class or its bases.</summary>
		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			return methods[(type, name)] = found;
		}

		/// <summary>Calls a message; like Unity, an exception is logged and the frame goes on.</summary>
		internal static bool Call(MonoBehaviour b, string name)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			try { m.Invoke(b, null); }
			catch (TargetInvocationException e) { Error(e.InnerException); }
			return true;
		}

		static void Error(Exception e) { Print("error " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim()); }

		internal static void Print(string line)
		{
			Console.Out.WriteLine(time.ToString("0.00", CultureInfo.InvariantCulture) + " " + line);
		}
	}

	public enum KeyCode { Return = 13, Escape = 27, Space = 32, Alpha1 = 49, Alpha2, Alpha3, Alpha4, Alpha5, E = 101, KeypadEnter = 271 }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static bool buttonDown, button;
		internal static Vector3 position;
		internal static float axisX, axisY;

		internal static void Clear()
		{
			keysDown.Clear();
			// Cleared after every frame, so GetMouseButton is true only in the frame of a click.
			// In Unity it stays true while the button is held.
			buttonDown = button = false;
			axisX = axisY = 0;
		}

		public static Vector3 mousePosition { get { return position; } }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// Only button 0 is kept; other buttons always give false here, unlike Unity, which reports
		/// the right and middle buttons too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
		public static bool GetMouseButton(int button) { return button == 0 && Input.button; }
		public static float GetAxis(string axisName) { return axisName == "Mouse X" ? axisX : axisName == "Mouse Y" ? axisY : 0; }
	}

	public static class Time
	{
		/// <summary>1/60 s of game time a frame, never the wall clock.</summary>
		public static float deltaTime { get { return 1f / 60; } }
		/// <summary>
		/// Always 1 and read-only here; in Unity timeScale can be set to slow or pause time.
		/// </summary>
		public static float timeScale { get { return 1; } }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 800 by 600, unlike Unity, where width and height are the size of the window.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}

	public static class Debug
	{
		public static void LogError(object message) { Host.Print("error " + message); }
		public static void LogWarning(object message) { Host.Print("warning " + message); }
	}

	public static class GUI
	{
		/// <summary>Prints its text when it differs from the last one drawn.</summary>
		public static void Box(Rect position, string text)
		{
			// The position is not used and nothing is drawn, unlike Unity, which draws the box in
			// that rectangle.
			if (text == Host.lastGui) return;
			Host.lastGui = text;
			Host.Print("gui " + text);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Host.level; } }
		/// <summary>
		/// Prints the address instead of opening it, unlike Unity, which opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Host.Print("url " + url); }

		/// <summary>The run ends after this frame.</summary>
		public static void Quit()
		{
			// Nothing closes here: the flag only makes Commands.Run and its waits stop. In Unity a
			// built player exits.
			Host.Print("quit");
			Host.quit = true;
		}

		/// <summary>At the end of the frame, the scene is destroyed and the level built again.</summary>
		public static void LoadLevel(string name) { Host.levelToLoad = name; }
	}
}
