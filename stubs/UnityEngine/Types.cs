// A plain stand-in for the Unity engine (not Unity's code): math, time, input, log, scene loading
// and the plain components, with only the members that the game's scripts and the example use.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }
		public static float Distance(Vector2 a, Vector2 b) {
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return a * d; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
	}

	public static class Random {
		/// <summary>
		/// Seeded with 0, so every run draws the same numbers until InitState is called, unlike
		/// Unity, which seeds its generator with a different value at each start.
		/// </summary>
		static System.Random rng = new System.Random(0);
		public static void InitState(int seed) { rng = new System.Random(seed); }
		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) { return min < max ? rng.Next(min, max) : min; }
	}

	/// <summary>Fixed frames of 0.02 s.</summary>
	public static class Time {
		public static float deltaTime { get { return 0.02f; } }
	}

	public enum KeyCode { None, A, D, E, J, W, UpArrow, LeftArrow, RightArrow, Keypad1, Keypad2 }

	public static class Input {
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		/// <summary>True only in the first frame that the key is held.</summary>
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>Stand-in only: the host holds a key down.</summary>
		public static void Hold(KeyCode key) { if (held.Add(key)) down.Add(key); }
		/// <summary>Stand-in only: the host lets a key go.</summary>
		public static void Release(KeyCode key) { held.Remove(key); }
		internal static void EndFrame() { down.Clear(); }
		internal static void Reset() { held.Clear(); down.Clear(); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		internal static void LogException(Exception e) {
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n  at " + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name);
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.pendingLoad = index; }
		public static AsyncOperation LoadLevelAsync(int index) {
			Engine.loading = new AsyncOperation { level = index };
			return Engine.loading;
		}
	}

	public class AsyncOperation {
		internal int level;
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;
	}

	public class WaitForEndOfFrame { }

	public class AudioClip : Object { }
	public class Sprite : Object { }

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		/// <summary>
		/// Any name is stored here, unlike Unity, which sets only parameters that the animator's
		/// controller defines and logs a warning for any other name.
		/// </summary>
		public void SetBool(string name, bool value) { bools[name] = value; }
	}

	/// <summary>No sound is played.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public void Play() { }
	}

	/// <summary>Mass 1; falls at 9.81 times gravityScale.</summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		public void AddForce(Vector2 force) { velocity = velocity + force * Time.deltaTime; }
	}

	public class Collider2D : Behaviour { }

	/// <summary>A box of size world units around its object's position.</summary>
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D {
		internal Collision2D(Collider2D other) { collider = other; }
		public Collider2D collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public float fillAmount = 1;
		public Sprite sprite;
	}

	public class Text : Behaviour {
		public string text = "";
	}
}
