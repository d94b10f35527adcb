// Stand-in for the engine's player loop, which Unity itself runs: not part of UnityEngine's API.
// Frame() runs one frame: the trigger step, Start once, Update, animation time, then coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		internal static List<GameObject> objects = new List<GameObject>();
		static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingLevel;
		static bool inFrame;
		internal static int frameCount;

		// Builds the objects of a level by name; false when there is no such level. Set by the host.
		public static Func<string, bool> levelBuilder;

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		public static void Frame()
		{
			inFrame = true;
			frameCount++;
			// Every frame lasts exactly FrameTime times timeScale, and realtimeSinceStartup steps
			// by FrameTime too, unlike Unity, where both follow the real frame time.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.realtimeSinceStartup += FrameTime;
			TriggerStep();
			// Coroutines started in this frame's Updates have run to their first yield already.
			var running = coroutines.ToList();
			var behaviours = Live().OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
			foreach (var b in behaviours) {
				if (!b.started && !b.destroyed && b.gameObject.activeInHierarchy) {
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (var b in behaviours) {
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) {
					Call(b, "Update");
				}
			}
			foreach (var c in Live().ToList()) {
				c.Tick();
			}
			foreach (var pair in running) {
				if (coroutines.Contains(pair)) {
					Step(pair);
				}
			}
			inFrame = false;
			if (pendingLevel != null) {
				var level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
		}

		// Sends a message to every active object, as the engine does for OnApplicationPause.
		public static void Broadcast(string methodName, object value)
		{
			foreach (var c in Live().OfType<MonoBehaviour>().ToList()) {
				Call(c, methodName, value);
			}
		}

		internal static void LoadLevel(string level)
		{
			if (inFrame) {
				pendingLevel = level;
				return;
			}
			foreach (var go in objects.ToList()) {
				DestroyTree(go);
			}
			coroutines.Clear();
			touching.Clear();
			Application.loadedLevelName = level;
			if (levelBuilder == null || !levelBuilder(level)) {
				Debug.LogError("Level '" + level + "' couldn't be loaded");
			}
		}

		static IEnumerable<Component> Live()
		{
			return objects.ToList().Where(go => go.activeInHierarchy).SelectMany(go => go.components.ToList());
		}

		// Calls a message method by name on one component; true when it had one.
		internal static bool Call(Component target, string methodName, object value = null)
		{
			var method = Find(target.GetType(), methodName);
			if (method == null) {
				return false;
			}
			try {
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.ToString());
			}
			return true;
		}

		static MethodInfo Find(Type type, string methodName)
		{
			var key = type.FullName + ":" + methodName;
			MethodInfo found;
			if (!methods.TryGetValue(key, out found)) {
				for (var t = type; t != null && found == null; t = t.BaseType) {
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
				}
				methods[key] = found;
			}
			return found;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var pair = new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine);
			coroutines.Add(pair);
			Step(pair);
		}

		static void Step(KeyValuePair<MonoBehaviour, IEnumerator> pair)
		{
			// Only destruction ends a coroutine here, and deactivating the owner's object leaves
			// it running, unlike Unity, which stops coroutines when the object is deactivated.
			if (pair.Key.destroyed) {
				coroutines.Remove(pair);
				return;
			}
			var www = pair.Value.Current as WWW;
			if (www != null && !www.isDone) {
				return;
			}
			bool more;
			try {
				more = pair.Value.MoveNext();
			} catch (Exception e) {
				Debug.LogError(e.ToString());
				more = false;
			}
			if (!more) {
				coroutines.Remove(pair);
			}
		}

		// Circles that start to overlap send OnTriggerEnter to the collider's object and its parent.
		static void TriggerStep()
		{
			// Only enabled SphereColliders take part and no Rigidbody is needed, unlike Unity,
			// which needs one on either object. Leaving an overlap sends no OnTriggerExit.
			var colliders = Live().OfType<SphereCollider>().Where(c => c.enabled).ToList();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					var a = colliders[i];
					var b = colliders[j];
					var d = a.transform.position - b.transform.position;
					if (Math.Sqrt(d.x * d.x + d.y * d.y) >= a.worldRadius + b.worldRadius) {
						continue;
					}
					var key = Tuple.Create((Collider)a, (Collider)b);
					now.Add(key);
					if (!touching.Contains(key)) {
						Enter(a, b);
						Enter(b, a);
					}
				}
			}
			touching = now;
		}

		static void Enter(Collider self, Collider other)
		{
			if (self.destroyed || other.destroyed) {
				return;
			}
			self.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
			if (self.transform.parent != null) {
				self.transform.parent.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
			}
		}

		internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			copy.transform.localScale = source.transform.localScale;
			foreach (var c in source.components) {
				if (c is Transform) {
					continue;
				}
				var clone = (Component)c.CloneFields();
				clone.gameObject = copy;
				var behaviour = clone as MonoBehaviour;
				if (behaviour != null) {
					behaviour.started = false;
				}
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (var child in source.transform.children.ToList()) {
				Clone(child.gameObject, map).transform.SetParent(copy.transform);
			}
			return copy;
		}

		// Points references inside a clone at the clone's own parts, then wakes it.
		internal static void Relink(Dictionary<Object, Object> map)
		{
			foreach (var clone in map.Values.OfType<Component>().Where(c => !(c is Transform)).ToList()) {
				for (var t = clone.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						var value = field.GetValue(clone) as Object;
						if (value != null && map.ContainsKey(value)) {
							field.SetValue(clone, map[value]);
						}
					}
				}
				// Awake runs for every cloned component even when its object is inactive, unlike
				// Unity, which waits until the object becomes active.
				Call(clone, "Awake");
			}
		}

		internal static void DestroyTree(GameObject go)
		{
			foreach (var child in go.transform.children.ToList()) {
				DestroyTree(child.gameObject);
			}
			// No OnDestroy message is sent, unlike Unity.
			go.destroyed = true;
			foreach (var c in go.components) {
				c.destroyed = true;
			}
			objects.Remove(go);
		}
	}
}
