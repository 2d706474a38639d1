// Stand-in for the game engine's built-in components and services (UnityEngine and its UI, scene and
// navigation parts): they hold what the game sets and answer what it asks, and print what a player would
// see or hear. Nothing is drawn, played or simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }
	public class CapsuleCollider : Collider { public Vector3 center; }
	public class CharacterController : Collider
	{
		// Moves by motion and stands on the ground, y 0, as the third-person character does.
		public void Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			transform.position = new Vector3(p.x, p.y < 0f ? 0f : p.y, p.z);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1f;

		// A push over one physics step.
		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
	}

	public struct ContactPoint { public Vector3 point; }

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public ContactPoint[] contacts;

		internal Collision(GameObject other)
		{
			gameObject = other;
			collider = other.GetComponent<Collider>();
			contacts = new[] { new ContactPoint { point = other.transform.position } };
		}
	}

	public class ControllerColliderHit
	{
		public GameObject gameObject;
		public Collider collider;

		internal ControllerColliderHit(GameObject other)
		{
			gameObject = other;
			collider = other.GetComponent<Collider>();
		}
	}

	public class Camera : Behaviour
	{
		// Casts from the camera along its forward, whatever the screen point.
		public Ray ScreenPointToRay(Vector3 pos) { return new Ray(transform.position, transform.forward); }
	}

	public class Animator : Behaviour
	{
		public string state = "";
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public readonly Dictionary<string, int> triggers = new Dictionary<string, int>();

		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetTrigger(string name) { triggers[name] = triggers.GetValueOrDefault(name) + 1; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		public AnimatorStateInfo(string state) { this.state = state; }
		public bool IsName(string name) { return name == state; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play() { isPlaying = true; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("sound " + clip.name + " at " + position); }
	}

	public class SkinnedMeshRenderer : Behaviour { }

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Application
	{
		public static void OpenURL(string url) { Console.WriteLine("open URL " + url); }
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadSceneAsync(name); }

		public static void Quit()
		{
			Console.WriteLine("application quit");
			World.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
	}

	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance) { return World.resources.GetValueOrDefault(path); }
	}

	public enum KeyCode { None, S }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return World.keysDown.Contains(key); }
	}

	// Nothing is drawn.
	public static class Gizmos
	{
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public int buildIndex; }

	public static class SceneManager
	{
		// The scene is built at the end of the frame.
		public static void LoadSceneAsync(string sceneName) { World.pendingScene = sceneName; }
		public static Scene GetActiveScene() { return new Scene { buildIndex = World.sceneIndex }; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour { public float fillAmount = 1f; }
	public class Button : Behaviour { public bool interactable = true; }
}

namespace UnityEngine.AI
{
	// While enabled, moves straight toward its destination at its speed and stops on it.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		public Vector3 destination;
		bool hasDestination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasDestination = true;
			return true;
		}

		void Update()
		{
			Vector3 to = destination - transform.position;
			if (!hasDestination || to.magnitude <= stoppingDistance) return;
			float step = speed * Time.deltaTime;
			transform.position = to.magnitude <= step ? destination : transform.position + to.normalized * step;
		}
	}
}
