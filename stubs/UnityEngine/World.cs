// Stand-in for the game engine's player loop (UnityEngine): it builds scenes that the host registered,
// wakes objects, runs frames of 0.02 s (Start, Update, coroutines, LateUpdate, destruction, scene loads)
// and delivers messages, trigger contacts, keys and axes. This is the small API that the console host and
// the tests drive; it is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class World
	{
		public const float FrameLength = 0.02f;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public double wakeAt;
			public int frame;
			public bool done;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object target, double at)> destroyQueue = new List<(Object, double)>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<(GameObject a, GameObject b)> contacts = new List<(GameObject, GameObject)>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		public static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static double time, realtime;
		static int frame;
		internal static bool building;
		internal static string pendingScene;
		internal static int sceneIndex = -1;
		public static bool quit;

		/// <summary>The objects of the scene, active or not, parents before their children.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

		/// <summary>Makes an object outside the scene (a prefab or an asset): it never runs and no Find sees it.</summary>
		public static T Prefab<T>(Func<T> make)
		{
			bool was = building;
			int start = objects.Count;
			building = true;
			T made = make();
			building = was;
			for (int i = objects.Count - 1; i >= start; i--)
			{
				objects[i].inScene = false;
				objects.RemoveAt(i);
			}
			return made;
		}

		/// <summary>Removes every object not kept by DontDestroyOnLoad, builds the scene, then wakes it.</summary>
		public static void LoadScene(string name)
		{
			int index = scenes.FindIndex(s => s.name == name);
			if (index < 0)
			{
				Debug.LogError("Scene '" + name + "' is not in the build");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keep) Kill(go);
			sceneIndex = index;
			int start = objects.Count;
			building = true;
			scenes[index].build();
			building = false;
			foreach (GameObject go in objects.Skip(start).Where(g => g.transform.parent == null && g.active).ToArray()) Wake(go);
		}

		public static void Step(float seconds)
		{
			for (int n = (int)Math.Round(seconds / FrameLength); n > 0 && !quit; n--) Frame();
		}

		static void Frame()
		{
			frame++;
			Time.deltaTime = FrameLength * Time.timeScale;
			time += Time.deltaTime;
			realtime += FrameLength;
			keysDown = keysNext;
			keysNext = new HashSet<KeyCode>();
			if (Time.timeScale > 0f)
			{
				foreach (var contact in contacts.ToArray())
				{
					if (!contacts.Contains(contact)) continue;
					SendAll(contact.a, "OnTriggerStay", contact.b);
					SendAll(contact.b, "OnTriggerStay", contact.a);
				}
			}
			foreach (Behaviour b in Running())
			{
				if (b.started || !Runs(b)) continue;
				b.started = true;
				Send(b, "Start");
			}
			foreach (Behaviour b in Running()) if (b.started && Runs(b)) Send(b, "Update");
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.dead || !r.owner.gameObject.activeInHierarchy) r.done = true;
				else if (!r.done && frame > r.frame && time + 1e-6 >= r.wakeAt) Advance(r);
			}
			routines.RemoveAll(r => r.done);
			foreach (Behaviour b in Running()) if (b.started && Runs(b)) Send(b, "LateUpdate");
			foreach (var due in destroyQueue.Where(d => d.at <= time + 1e-6).ToArray())
			{
				destroyQueue.Remove(due);
				if (due.target is GameObject go) Kill(go);
				else if (due.target is Component c && !c.destroyed)
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
		}

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.activeInHierarchy); }

		static Behaviour[] Running()
		{
			return Object.FindObjectsOfType<Behaviour>().Where(b => b.awoken).ToArray();
		}

		static bool Runs(Behaviour b) { return !b.dead && b.isEnabled && b.gameObject.inScene && b.gameObject.activeInHierarchy; }

		// Awake once, then OnEnable, on an object that has just become active, and on its active children.
		internal static void Wake(GameObject go)
		{
			if (building || !go.inScene) return;
			Transform[] children = go.transform.children.Where(c => c.gameObject.active).ToArray();
			foreach (Component c in go.components.ToArray()) WakeComponent(c);
			foreach (Transform child in children) Wake(child.gameObject);
		}

		internal static void WakeComponent(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Send(c, "Awake");
			}
			if (!(c is Behaviour b) || b.isEnabled) Send(c, "OnEnable");
		}

		// An object that goes inactive ends its coroutines and its trigger contacts.
		internal static void Sleep(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b && b.isEnabled && b.awoken) Send(c, "OnDisable");
			Drop(go);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.active) Sleep(child.gameObject);
		}

		static void Drop(GameObject go)
		{
			foreach (Routine r in routines) if (r.owner.gameObject == go) r.done = true;
			contacts.RemoveAll(c => c.a == go || c.b == go);
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
			go.transform.parent = null;
			go.destroyed = true;
			objects.Remove(go);
			Drop(go);
		}

		internal static T Instantiate<T>(T original, Vector3? position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, map);
			foreach (var pair in map)
			{
				if (!(pair.Key is Component from)) continue;
				foreach (FieldInfo field in from.GetType().GetFields())
					if (!field.IsInitOnly) field.SetValue(pair.Value, Remap(field.GetValue(from), map));
			}
			copy.name = source.name + "(Clone)";
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			if (!building && copy.activeInHierarchy) Wake(copy);
			return (T)map[original];
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				var made = (Component)Activator.CreateInstance(c.GetType());
				made.gameObject = copy;
				if (c is Behaviour b) ((Behaviour)made).isEnabled = b.isEnabled;
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children) Copy(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}

		// References into the copied object point at the copy, as the engine does.
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (!(value is Array array)) return value;
			Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
			for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
			return copy;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var r = new Routine { owner = owner, routine = routine };
			routines.Add(r);
			Advance(r);
			return new Coroutine();
		}

		// Only the very enumerator that was started stops; a fresh one stops nothing.
		internal static void StopCoroutine(IEnumerator routine)
		{
			foreach (Routine r in routines) if (r.routine == routine) r.done = true;
		}

		// WaitForSeconds waits in scaled time; anything else waits for the next frame.
		static void Advance(Routine r)
		{
			try
			{
				if (!r.routine.MoveNext())
				{
					r.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Report(e, r.owner, "coroutine");
				r.done = true;
				return;
			}
			r.frame = frame;
			r.wakeAt = r.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
		}

		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo method)) return method;
			for (Type t = type; method == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[(type, name)] = method;
		}

		// Calls the message on the component if it has it; a method that returns IEnumerator runs as a coroutine.
		// An argument that the method cannot take is the sender's error and is thrown to it, not reported as the game's.
		internal static bool Send(Component c, string name, object arg = null)
		{
			MethodInfo method = Method(c.GetType(), name);
			if (method == null) return false;
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = parameters.Length == 0 ? null : new[] { Convert(arg, parameters[0].ParameterType) };
			try
			{
				object result = method.Invoke(c, args);
				if (result is IEnumerator routine && c is MonoBehaviour owner) StartCoroutine(owner, routine);
			}
			catch (Exception e)
			{
				Report(e is TargetInvocationException t ? t.InnerException : e, c, name);
			}
			return true;
		}

		static void Report(Exception e, Component c, string where)
		{
			Console.WriteLine("error: " + e.GetType().Name + " in " + c.GetType().Name + "." + where + " on " + c.name + ": " + e.Message);
		}

		// A message's argument: a number, a bool, or an object (by name from the host) given as the type the method takes.
		static object Convert(object arg, Type type)
		{
			if (arg is string text)
			{
				if (type == typeof(bool)) return bool.Parse(text);
				if (type.IsPrimitive) return System.Convert.ChangeType(float.Parse(text, CultureInfo.InvariantCulture), type);
				arg = GameObject.Find(text) ?? throw new ArgumentException("no active object named " + text);
			}
			if (arg is GameObject go)
			{
				if (type == typeof(Collider)) return go.GetComponent<Collider>();
				if (type == typeof(Collision)) return new Collision(go);
				if (type == typeof(ControllerColliderHit)) return new ControllerColliderHit(go);
			}
			return arg != null && type.IsPrimitive ? System.Convert.ChangeType(arg, type) : arg;
		}

		static int SendAll(GameObject target, string name, object arg)
		{
			return target.components.ToArray().Count(c => Send(c, name, arg));
		}

		/// <summary>The engine's message to every component of the object that has the method; returns how many had it.</summary>
		public static int SendMessage(GameObject target, string method, object arg = null) { return SendAll(target, method, arg); }

		/// <summary>A trigger contact begins: OnTriggerEnter on both now, OnTriggerStay on both each frame.</summary>
		public static void BeginContact(GameObject a, GameObject b)
		{
			contacts.Add((a, b));
			SendAll(a, "OnTriggerEnter", b);
			SendAll(b, "OnTriggerEnter", a);
		}

		/// <summary>The contact ends: OnTriggerExit on both. False when there was none.</summary>
		public static bool EndContact(GameObject a, GameObject b)
		{
			if (!contacts.Remove((a, b)) && !contacts.Remove((b, a))) return false;
			SendAll(a, "OnTriggerExit", b);
			SendAll(b, "OnTriggerExit", a);
			return true;
		}

		/// <summary>The key is down in the next frame.</summary>
		public static void Press(KeyCode key) { keysNext.Add(key); }

		public static void SetAxis(string name, float value) { axes[name] = value; }

		/// <summary>A fresh world: no scenes, objects, saved progress, time or input.</summary>
		public static void Reset()
		{
			objects.Clear();
			destroyQueue.Clear();
			routines.Clear();
			contacts.Clear();
			scenes.Clear();
			resources.Clear();
			axes.Clear();
			keysNext.Clear();
			PlayerPrefs.DeleteAll();
			pendingScene = null;
			sceneIndex = -1;
			quit = false;
			time = realtime = 0;
			Time.timeScale = 1f;
		}
	}
}
