// Stand-in for the Unity player around the scripts (not Unity API): it runs the lifecycle, coroutines,
// animation, triggers, scene loading and deferred destroys. Its public members are the host hooks that the
// example and the tests use in place of a device and a scene file; nothing else is public.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static bool loadingAsset;
		internal static double time;
		internal static float deltaTime;
		internal static int frameCount;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static Vector2[] touches = new Vector2[0];
		internal static string clickText;
		internal static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		internal static List<AsyncOperation> loading = new List<AsyncOperation>();
		static List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		// The objects that were there before the first level was built; they stay across loads.
		static HashSet<GameObject> kept;

		// Builds the objects of a scene index when Application.LoadLevelAsync has loaded it.
		public static Action<int> SceneBuilder;

		public static void SetPlatform(RuntimePlatform value) { platform = value; }
		public static void PressKey(KeyCode key) { pressed.Add(key); }
		public static void SetTouches(params Vector2[] positions) { touches = positions; }

		// Runs one OnGUI pass with the button of that text clicked; true when a script drew it.
		public static bool ClickButton(string text)
		{
			clickText = text;
			foreach (MonoBehaviour mb in Live()) if (IsLive(mb)) Call(mb, "OnGUI", null, false);
			bool clicked = clickText == null;
			clickText = null;
			return clicked;
		}

		// Clears the scene, the clock, input and PlayerPrefs; with keepSaved PlayerPrefs are read back from
		// what was saved, as at a new start.
		public static void Reset(bool keepSaved = false)
		{
			foreach (GameObject g in scene.ToArray()) Kill(g);
			scene.Clear();
			time = 0;
			deltaTime = 0;
			frameCount = 0;
			Time.timeScale = 1;
			pressed.Clear();
			keysDown.Clear();
			touches = new Vector2[0];
			clickText = null;
			platform = RuntimePlatform.LinuxPlayer;
			loading.Clear();
			doomed.Clear();
			touching.Clear();
			kept = null;
			SceneBuilder = null;
			Random.generator = new System.Random(0);
			Resources.Clear();
			if (!keepSaved) File.Delete(PlayerPrefs.file);
			PlayerPrefs.Reload();
		}

		public static void Step(float seconds)
		{
			deltaTime = seconds * Time.timeScale;
			// Through decimal, so that 0.02 adds up as 0.02 and not as the float nearest to it.
			time += (double)(decimal)deltaTime;
			frameCount++;
			keysDown = pressed;
			pressed = new HashSet<KeyCode>();
			foreach (AsyncOperation op in loading.ToArray())
			{
				// Progress rises by a fixed 0.25 each Step, so a load completes and its scene is
				// built on the fourth Step; Unity's progress follows the real loading.
				op.progress = Math.Min(1, op.progress + 0.25f);
				if (op.progress < 1) continue;
				loading.Remove(op);
				if (kept == null) kept = new HashSet<GameObject>(scene, ReferenceEqualityComparer.Instance);
				else foreach (GameObject g in scene.ToArray()) if (g.transform.parent == null && !kept.Contains(g)) DestroyNow(g);
				if (SceneBuilder != null) SceneBuilder(op.level);
				op.isDone = true;
			}
			foreach (MonoBehaviour mb in Live())
				if (!mb.started && IsLive(mb)) { mb.started = true; Call(mb, "Start", null, false); }
			Each("Update");
			foreach (MonoBehaviour mb in Active<MonoBehaviour>())
				foreach (Coroutine c in mb.coroutines.ToArray())
					if (mb.coroutines.Contains(c) && mb.go.activeInHierarchy && (c.operation != null ? c.operation.isDone : time >= c.resumeTime && frameCount >= c.resumeFrame) && !MoveNext(c))
						mb.coroutines.Remove(c);
			foreach (Animation a in Active<Animation>()) if (a.enabled) a.Advance(deltaTime);
			Each("LateUpdate");
			// Triggers are checked after LateUpdate; in Unity they come from the physics step,
			// before Update.
			Triggers();
			// One OnGUI call per frame, where Unity calls OnGUI for each GUI event, often several
			// times a frame.
			Each("OnGUI");
			foreach (KeyValuePair<Object, double> d in doomed.ToArray())
				if (d.Value <= time) { doomed.Remove(d); DestroyNow(d.Key); }
			keysDown.Clear();
		}

		// A behaviour that became active during the frame waits for its Start on the next one.
		static void Each(string method)
		{
			foreach (MonoBehaviour mb in Live()) if (mb.started && IsLive(mb)) Call(mb, method, null, false);
		}

		static List<T> Active<T>()
		{
			return scene.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
		}

		static List<MonoBehaviour> Live() { return Active<MonoBehaviour>().Where(IsLive).ToList(); }
		static bool IsLive(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.go.activeInHierarchy; }

		/// <summary>
		/// Sends OnTriggerEnter to both objects when the bounds of colliders on different active
		/// objects first overlap, checking bounds only and never sending OnTriggerStay or
		/// OnTriggerExit. Unity needs a trigger collider and a Rigidbody and sends all three
		/// messages.
		/// </summary>
		static void Triggers()
		{
			List<Collider> all = Active<Collider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.go == b.go || !a.go.activeInHierarchy || !b.go.activeInHierarchy || !a.bounds.Intersects(b.bounds)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					a.go.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
					b.go.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
				}
			touching = now;
		}

		internal static bool MoveNext(Coroutine c)
		{
			if (!c.routine.MoveNext()) return false;
			object current = c.routine.Current;
			c.operation = current as AsyncOperation;
			c.resumeFrame = frameCount + 1;
			c.resumeTime = current is WaitForSeconds w ? time + w.seconds : 0;
			return true;
		}

		static MethodInfo FindMethod(Type type, string name, bool withValue)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				List<MethodInfo> found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToList();
				if (found.Count > 0) return found.FirstOrDefault(m => m.GetParameters().Length == (withValue ? 1 : 0)) ?? found[0];
			}
			return null;
		}

		internal static object Invoke(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, value != null);
			return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { value } : null, null);
		}

		internal static bool Call(MonoBehaviour mb, string name, object value, bool withValue)
		{
			if (FindMethod(mb.GetType(), name, withValue && value != null) == null) return false;
			Invoke(mb, name, value);
			return true;
		}

		internal static void Activate(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake", null, false);
			}
			if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, "OnEnable", null, false);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (nowActive) Activate(mb);
				else
				{
					if (mb.enabled && mb.awoken) Call(mb, "OnDisable", null, false);
					mb.StopAllCoroutines();
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, nowActive);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj != null) doomed.Add(new KeyValuePair<Object, double>(obj, time + t));
		}

		/// <summary>
		/// OnDisable is called, but never OnDestroy, which Unity calls on each destroyed behaviour.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject g)
			{
				if (g.activeInHierarchy) ActivationChanged(g, false);
				Kill(g);
				g.transform.Detach();
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb && mb.enabled && mb.awoken && c.go.activeInHierarchy) Call(mb, "OnDisable", null, false);
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Kill(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			scene.Remove(g);
			foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
		}

		internal static Object Instantiate(Object original, Action<Transform> place)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			if (place != null) place(copy.transform);
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						f.SetValue(c, Remap(f.GetValue(c), map));
			if (copy.activeInHierarchy) ActivationChanged(copy, true);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(source.name) { self = source.self, layer = source.layer };
			g.components.Clear();
			map[source] = g;
			foreach (Component c in source.components.Where(c => !c.destroyed))
			{
				Component k = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
				k.go = g;
				k.OnCloned();
				g.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, map).transform.AttachClone(g.transform);
			return g;
		}

		// Inside the copied tree, references point at the copies; arrays and lists are copied, as Unity
		// serializes them by value.
		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) if (copy.GetValue(i) is Object) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
