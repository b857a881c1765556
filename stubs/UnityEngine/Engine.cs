// A plain stand-in for the Unity engine (not Unity's code). Stand-in only: the world that a host
// drives, one frame at a time: life cycle, scenes, deferred destroys, coroutines and plain 2D physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>Scene builders by build index, filled by the host.</summary>
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static int? pendingLoad;
		internal static AsyncOperation loading;
		static bool building;
		static int frame;
		static double now;
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly List<Tuple<MonoBehaviour, IEnumerator, int>> routines = new List<Tuple<MonoBehaviour, IEnumerator, int>>();
		static HashSet<Tuple<Collider2D, Collider2D>> contacts = new HashSet<Tuple<Collider2D, Collider2D>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		const float Eps = 0.001f;

		/// <summary>The objects of the loaded scene and the kept ones, in creation order.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		/// <summary>An object kept out of the scene: no calls, no physics, never found.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name, null, true); }

		/// <summary>Back to an empty world with the fixed random seed.</summary>
		public static void Reset() {
			objects.Clear(); destroys.Clear(); routines.Clear(); contacts.Clear();
			pendingLoad = null; loading = null; frame = 0; now = 0;
			Application.loadedLevel = 0;
			Input.Reset();
			Random.InitState(0);
		}

		/// <summary>Every object but the kept ones goes, builder n makes the scene, then it is awoken.</summary>
		public static void Load(int n) {
			foreach (GameObject g in objects.ToArray()) if (!Root(g).keep) Remove(g);
			building = true;
			try { scenes[n](); } finally { building = false; }
			Application.loadedLevel = n;
			AwakePending();
		}

		/// <summary>Runs an action as a script callback: an exception is printed and play goes on.</summary>
		public static void Run(Action action) {
			try { action(); } catch (Exception e) { Debug.LogException(e); }
		}

		/// <summary>One frame: Starts due, the host's input (a click) if any, Updates, physics,
		/// coroutines, destroys due, a scene load due.</summary>
		public static void Frame(Action input = null) {
			for (int i = 0; i < objects.Count; i++)
				foreach (MonoBehaviour b in Scripts(objects[i]))
					if (b.awoken && !b.started && b.enabled && objects[i].activeInHierarchy) { b.started = true; Call(b, "Start"); }
			if (input != null) Run(input);
			int count = objects.Count;
			for (int i = 0; i < count; i++)
				foreach (MonoBehaviour b in Scripts(objects[i]))
					if (b.started && b.enabled && objects[i].activeInHierarchy) Call(b, "Update");
			Physics();
			foreach (var r in routines.ToArray()) {
				if (r.Item3 == frame) continue;
				bool more = false;
				if (!r.Item1.gameObject.destroyed)
					try { more = r.Item2.MoveNext(); } catch (Exception e) { Debug.LogException(e); }
				if (!more) routines.Remove(r);
			}
			if (loading != null) {
				if (loading.progress >= 0.9f && loading.allowSceneActivation) pendingLoad = loading.level;
				else loading.progress = Math.Min(0.9f, loading.progress + 0.1f);
			}
			foreach (var d in destroys.ToArray())
				if (d.Value <= now + 1e-6) { destroys.Remove(d); Remove(d.Key); }
			if (pendingLoad != null) {
				int n = pendingLoad.Value;
				pendingLoad = null; loading = null;
				Load(n);
			}
			Input.EndFrame();
			frame++;
			now += Time.deltaTime;
		}

		internal static void AwakePending() {
			if (building) return;
			for (int i = 0; i < objects.Count; i++)
				foreach (MonoBehaviour b in Scripts(objects[i]))
					if (!b.awoken && objects[i].activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) routines.Add(Tuple.Create(owner, routine, frame));
		}

		internal static void DestroyLater(Object obj, float t) {
			destroys.Add(new KeyValuePair<Object, double>(obj, now + t));
		}

		static GameObject Root(GameObject g) {
			return g.transform.parent == null ? g : Root(g.transform.parent.gameObject);
		}

		static MonoBehaviour[] Scripts(GameObject g) {
			return g.components.OfType<MonoBehaviour>().ToArray();
		}

		static void Remove(Object o) {
			if (o == null || o.destroyed) return;
			o.destroyed = true;
			Component c = o as Component;
			if (c != null) { c.gameObject.components.Remove(c); return; }
			GameObject g = (GameObject)o;
			objects.Remove(g);
			foreach (Transform child in g.transform.children.ToArray()) Remove(child.gameObject);
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
		}

		/// <summary>Private methods are found by name, as Unity does.</summary>
		static void Call(MonoBehaviour b, string name, object arg = null) {
			string key = b.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try { m.Invoke(b, arg == null ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		/// <summary>Clones a whole hierarchy into the scene: public fields copied, references inside
		/// the hierarchy pointed at the clones, private fields left at their defaults.</summary>
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = Copy(original, null, map);
			root.name = original.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			root.transform.position = position;
			root.transform.rotation = rotation;
			AwakePending();
			return root;
		}

		static GameObject Copy(GameObject o, GameObject parent, Dictionary<Object, Object> map) {
			GameObject g = new GameObject(o.name, parent, false) { tag = o.tag, active = o.active };
			map[o] = g;
			map[o.transform] = g.transform;
			g.transform.localPosition = o.transform.localPosition;
			g.transform.localScale = o.transform.localScale;
			g.transform.rotation = o.transform.rotation;
			foreach (Component c in o.components) {
				if (c is Transform) continue;
				Component k = (Component)Activator.CreateInstance(c.GetType());
				k.go = g;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in o.transform.children.ToArray()) Copy(child.gameObject, g, map);
			return g;
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			Object mapped;
			if (o != null) return map.TryGetValue(o, out mapped) ? mapped : o;
			IList list = value as IList;
			if (list == null || value is Array) return value;
			IList copy = (IList)Activator.CreateInstance(value.GetType());
			foreach (object item in list) copy.Add(Remap(item, map));
			return copy;
		}

		/// <summary>Bodies fall and move; a body is pushed out of colliders without a body along the
		/// shallower axis; colliders that start touching get OnCollisionEnter2D.</summary>
		static void Physics() {
			List<BoxCollider2D> boxes = new List<BoxCollider2D>();
			List<Rigidbody2D> bodies = new List<Rigidbody2D>();
			foreach (GameObject g in objects) {
				BoxCollider2D box = g.activeInHierarchy ? g.GetComponent<BoxCollider2D>() : null;
				if (box == null) continue;
				boxes.Add(box);
				bodies.Add(g.GetComponent<Rigidbody2D>());
			}
			for (int i = 0; i < boxes.Count; i++) {
				BoxCollider2D a = boxes[i];
				Rigidbody2D body = bodies[i];
				if (body == null) continue;
				body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
				a.transform.position += (Vector3)(body.velocity * Time.deltaTime);
				for (int j = 0; j < boxes.Count; j++) {
					if (bodies[j] != null) continue;
					BoxCollider2D b = boxes[j];
					Vector3 pa = a.transform.position, pb = b.transform.position;
					float ox = (a.size.x + b.size.x) / 2 - Math.Abs(pa.x - pb.x);
					float oy = (a.size.y + b.size.y) / 2 - Math.Abs(pa.y - pb.y);
					if (ox <= Eps || oy <= Eps) continue;
					if (ox < oy) {
						a.transform.position += new Vector3(pa.x < pb.x ? -ox : ox, 0, 0);
						body.velocity.x = 0;
					} else {
						a.transform.position += new Vector3(0, pa.y < pb.y ? -oy : oy, 0);
						body.velocity.y = 0;
					}
				}
			}
			HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();
			List<Tuple<Collider2D, Collider2D>> started = new List<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider2D a = boxes[i], b = boxes[j];
					if (bodies[i] == null && bodies[j] == null) continue;
					Vector3 pa = a.transform.position, pb = b.transform.position;
					if (Math.Abs(pa.x - pb.x) > (a.size.x + b.size.x) / 2 + Eps || Math.Abs(pa.y - pb.y) > (a.size.y + b.size.y) / 2 + Eps) continue;
					var pair = Tuple.Create<Collider2D, Collider2D>(a, b);
					touching.Add(pair);
					if (!contacts.Contains(pair)) started.Add(pair);
				}
			contacts = touching;
			foreach (var pair in started) {
				foreach (MonoBehaviour m in Scripts(pair.Item1.gameObject)) Call(m, "OnCollisionEnter2D", new Collision2D(pair.Item2));
				foreach (MonoBehaviour m in Scripts(pair.Item2.gameObject)) Call(m, "OnCollisionEnter2D", new Collision2D(pair.Item1));
			}
		}
	}
}
