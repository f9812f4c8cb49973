// Stand-in for the Unity engine's input, screen, physics, GUI, sound, preferences and leaderboard service
// (no engine, device or account here): only what the game, the start and the tests call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { None, Return, A, D, LeftArrow, RightArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum RuntimePlatform { OSXEditor, WindowsEditor, LinuxPlayer, IPhonePlayer, Android }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// The start queues keys and clicks, a test touches too; each counts in the next frame only.
	public static class Input
	{
		static HashSet<KeyCode> downs = new HashSet<KeyCode>(), ups = new HashSet<KeyCode>();
		static List<Touch> began = new List<Touch>();
		static bool clicked;
		public static Vector3 mousePosition;
		public static Vector3 acceleration;

		public static bool GetKeyDown(KeyCode key) { return downs.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return ups.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && clicked; }
		public static int touchCount { get { return began.Count; } }
		public static Touch[] touches { get { return began.ToArray(); } }

		public static void KeyDown(KeyCode key) { downs.Add(key); }
		public static void KeyUp(KeyCode key) { ups.Add(key); }
		public static void Click(float x, float y) { clicked = true; mousePosition = new Vector3(x, y, 0); }
		public static void Tap(float x, float y) { began.Add(new Touch { position = new Vector2(x, y), phase = TouchPhase.Began }); }
		internal static void Clear() { downs.Clear(); ups.Clear(); began.Clear(); clicked = false; }
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int targetFrameRate;
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void OpenURL(string url) { Console.WriteLine("[Application] OpenURL " + url); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize;
		public static Camera main { get { return Engine.Live<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); } }
	}

	// A box about the transform's position; no rotation.
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center, size = new Vector3(1, 1, 1);
		internal Vector3 min { get { return transform.position + center - size * 0.5f; } }
		internal Vector3 max { get { return transform.position + center + size * 0.5f; } }

		internal bool Overlaps(Collider o, bool upright = true)
		{
			return min.x < o.max.x && o.min.x < max.x && min.z < o.max.z && o.min.z < max.z && (!upright || (min.y < o.max.y && o.min.y < max.y));
		}
	}

	public class CharacterController : Collider
	{
		// Moves the transform; a fall stops on the top of a solid collider beneath it.
		public void Move(Vector3 motion)
		{
			float bottom = min.y;
			transform.position += motion;
			if (motion.y < 0)
				foreach (Collider c in Engine.Live<Collider>())
					if (c != this && !c.isTrigger && c.max.y <= bottom + 0.001f && min.y < c.max.y && Overlaps(c, false))
						transform.position += new Vector3(0, c.max.y - min.y, 0);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// Rigidbodies move by their velocity; colliders that begin to overlap, one a trigger, are told.
		internal static void Step()
		{
			foreach (Rigidbody r in Engine.Live<Rigidbody>()) r.transform.position += r.velocity * Time.deltaTime;
			List<Collider> all = Engine.Live<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
					now.Add((a, b));
					now.Add((b, a));
					if (!touching.Contains((a, b))) { Tell(a, b); Tell(b, a); }
				}
			touching = now;
		}

		static void Tell(Collider self, Collider other)
		{
			foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (b.enabled) Engine.Send(b, "OnTriggerEnter", other);
		}
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Vector2 pixelOffset;
		public int fontSize;
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	// What OnGUI drew in the last frame, in OnGUI's space (origin top-left).
	public static class GUI
	{
		public static List<(string what, Rect position)> drawn = new List<(string, Rect)>();
		public static void Box(Rect position, string text) { drawn.Add(("Box " + text, position)); }
		public static void Label(Rect position, string text, GUIStyle style) { drawn.Add(("Label " + text, position)); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("[Audio] " + clip.name); }
	}

	public class Light : Behaviour { }

	public class Material : Object
	{
		public Vector2 mainTextureScale = new Vector2(1, 1), mainTextureOffset;
		public Material() { }
		public Material(Material source) { name = source.name; mainTextureScale = source.mainTextureScale; mainTextureOffset = source.mainTextureOffset; }
	}

	public class MeshRenderer : Component
	{
		public Material material;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission;
	}

	// Kept in a file, one key=value a line, so settings and scores survive a restart.
	public static class PlayerPrefs
	{
		public static string path = "playerprefs.txt";

		static Dictionary<string, int> Read()
		{
			return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static bool HasKey(string key) { return Read().ContainsKey(key); }
		public static int GetInt(string key) { return Read().TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> all = Read();
			all[key] = value;
			File.WriteAllLines(path, all.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	// The leaderboard and sign-in service: no account here; it prints what it is asked.
	public class LocalUser
	{
		public void Authenticate(Action<bool> callback)
		{
			Console.WriteLine("[Social] sign-in asked");
			callback(false);
		}
	}

	public static class Social
	{
		public static LocalUser localUser = new LocalUser();
		public static void ShowLeaderboardUI() { Console.WriteLine("[Social] leaderboard shown"); }
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Console.WriteLine("[Social] score " + score + " reported to " + board);
			callback(false);
		}
	}
}
